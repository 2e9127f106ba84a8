/*
 * Creates the "fly"-tagged button in the bottom-left corner, mirroring the brake button's position
 * across the vertical axis.
 */
using UnityEngine;

public class FlyButton : GameAreaButton
{
    public FlyButton(Sprite handBreak) : base(handBreak)
    {
    }

    protected override GameObject createGameObject()
    {
        return new GameObject("fly") { tag = "fly" };
    }

    protected override Vector3 initButtonPosition(Sprite sprite)
    {
        float targetRatio = (float)Screen.width / (float)Screen.height;
        float vertical = Camera.main.orthographicSize;
        float horizontal = vertical * targetRatio;
        // For example, size 5 at 16:9 with a 2-unit sprite gives (-7.89, -4, -2).
        return new UnityEngine.Vector3(-horizontal + sprite.bounds.size.x / 2f, -vertical + sprite.bounds.size.y / 2f, -2);
    }
}
