/*
 * Creates the "break"-tagged hand-brake button and places it in the bottom-right corner, with the
 * sprite's edges flush with the screen edges.
 */
using UnityEngine;

public class BreakButton : GameAreaButton
{
    public BreakButton(Sprite handBreak) : base(handBreak)
    {
    }

    protected override GameObject createGameObject()
    {
        return new GameObject("handBreak") { tag = "break" };
    }

    protected override Vector3 initButtonPosition(Sprite sprite)
    {
        float targetRatio = (float)Screen.width / (float)Screen.height;
        float vertical = Camera.main.orthographicSize;
        // Half the view height times the aspect ratio gives half the view width; for example, size
        // 5 at 16:9 gives 8.89, so a 2-unit sprite sits at (7.89, -4, -2).
        float horizontal = vertical * targetRatio;
        return new UnityEngine.Vector3(horizontal - sprite.bounds.size.x / 2f, -vertical + sprite.bounds.size.y / 2f, -2);
    }
}
