using DefaultNamespace;
using UnityEngine;

/**
 * Level editor touch manager.
 * Placed items are roots (their editor colliders), so a touch that begins on a root drags it;
 * dropping it on the bin removes it. Other taps, on the stripes, tabs and arrows, are matched by name.
 * */
public class LevelEditorTouchManager
{
    private const string OBSTACLE_BAR = "obstacleBar";
    private const string POWER_UP_BAR = "powerUpBar";
    private const string COIN_BAR = "coinBar";
    private const string UP = "up";
    private const string DOWN = "down";
    private const string BIN = "bin";

    private ObstacleSelector obstacleSelector;
    private ObstacleMover obstacleMover;
    private GameObject[] sideStripes;
    private Transform dragged;

    public LevelEditorTouchManager(ObstacleSelector obstacleSelector, ObstacleMover obstacleMover, GameObject[] sideStripes)
    {
        this.obstacleSelector = obstacleSelector;
        this.obstacleMover = obstacleMover;
        this.sideStripes = sideStripes;
    }

    public void onUpdate()
    {
        for (int i = 0; i < Input.touchCount; i++)
        {
            Vector2 touchPosition = Camera.main.ScreenToWorldPoint(Input.GetTouch(i).position);
            RaycastHit2D hit = Physics2D.Raycast(touchPosition, Vector2.zero);
            switch (Input.GetTouch(i).phase)
            {
                case TouchPhase.Began:
                    if (hit && hit.transform.parent == null)
                    {
                        dragged = hit.transform;
                        obstacleMover.onTouchEnter(dragged, touchPosition);
                    }
                    break;
                case TouchPhase.Moved:
                    obstacleMover.onTouchMove(touchPosition);
                    break;
                case TouchPhase.Ended:
                    if (dragged == null)
                    {
                        if (hit && hit.transform.parent != null)
                        {
                            resolveOnClick(hit.transform);
                        }
                        break;
                    }
                    obstacleMover.onTouchEnd();
                    if (hit && hit.transform.name.Equals(BIN))
                    {
                        foreach (GameObject go in obstacleSelector.removeFromEditorObject(dragged.gameObject))
                        {
                            Object.Destroy(go);
                        }
                    }
                    else
                    {
                        EditorObject editorObject = obstacleSelector.getEditorObject(dragged.gameObject);
                        Debug.Log(dragged.name + " " + string.Join(" ", editorObject.propertyToValue));
                    }
                    dragged = null;
                    break;
            }
        }
    }

    private void resolveOnClick(Transform hit)
    {
        switch (hit.name)
        {
            case OBSTACLE_BAR:
                selectBar(Bar.OBSTACLE);
                break;
            case POWER_UP_BAR:
                selectBar(Bar.POWER_UP);
                break;
            case COIN_BAR:
                selectBar(Bar.COIN);
                break;
            case UP:
                obstacleSelector.onUp();
                break;
            case DOWN:
                obstacleSelector.onDown();
                break;
            case BIN:
                break;
            default:
                obstacleSelector.instantiateObjectWithProperties(hit.name, null);
                break;
        }
    }

    private void selectBar(Bar bar)
    {
        foreach (GameObject sideStripe in sideStripes)
        {
            sideStripe.SetActive(sideStripe == sideStripes[(int) bar]);
        }
        obstacleSelector.setCurrentBar(bar);
        obstacleSelector.setSideStripe(sideStripes[(int) bar]);
    }
}
