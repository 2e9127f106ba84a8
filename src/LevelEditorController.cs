using UnityEngine;

/**
 * This class starts the level editor: the item selector, the item mover and the touch manager.
 * sideStripes line up with the Bar members.
 * */
public class LevelEditorController : MonoBehaviour
{
    public GameObject[] sideStripes;
    public GameObject guiElements;
    private LevelEditorTouchManager levelEditorTouchManager;

    private void Awake()
    {
        levelEditorTouchManager = new LevelEditorTouchManager(new ObstacleSelector(sideStripes[0]),
            new ObstacleMover(guiElements), sideStripes);
    }

    private void Update()
    {
        levelEditorTouchManager.onUpdate();
    }
}
