/*
 * Base for on-screen buttons. The constructor builds a camera-parented object carrying the sprite
 * and a trigger circle collider as wide as the sprite. It sets 0.7 alpha and places the object
 * where the subclass's initButtonPosition says. setBreakState only records the pressed state;
 * resolveHandBreakAlpha must be called to show it, at full alpha when down and 0.7 when up.
 */
using UnityEngine;

public abstract class GameAreaButton
{
    public enum ButtonState { BUTTON_DOWN, BUTTON_UP}

    private SpriteRenderer handBreakSpriteRenderer;

    private ButtonState buttonState = ButtonState.BUTTON_UP;

    public GameAreaButton(Sprite handBreak)
    {
        // The abstract overrides run inside this base constructor, before any subclass constructor
        // body, so they must not rely on subclass fields.
        handBreakSpriteRenderer = createBreak(handBreak);
    }

    protected abstract Vector3 initButtonPosition(Sprite sprite);

    protected abstract GameObject createGameObject();

    private SpriteRenderer createBreak(Sprite handBreakSprite)
    {
        GameObject breakObject = createGameObject();
        SpriteRenderer spriteRenderer = breakObject.AddComponent<SpriteRenderer>();
        CircleCollider2D circleCollider = breakObject.AddComponent<CircleCollider2D>();
        circleCollider.isTrigger = true;
        circleCollider.radius = handBreakSprite.bounds.size.x / 2f;
        spriteRenderer.sprite = handBreakSprite;
        breakObject.transform.position = initButtonPosition(handBreakSprite);
        breakObject.transform.SetParent(Camera.main.transform);
        ColorChanger.setAlpha(spriteRenderer, 0.7f);
        
        return spriteRenderer;
    }

    private void onBreakDown()
    {
        ColorChanger.setAlpha(handBreakSpriteRenderer, 1);
    }

    private void onBreakUp()
    {
        ColorChanger.setAlpha(handBreakSpriteRenderer, 0.7f);
    }

    public void resolveHandBreakAlpha()
    {
        if (buttonState == ButtonState.BUTTON_DOWN)
        {
            onBreakDown();
        } else
        {
            onBreakUp();
        }
    }

    public void setBreakState(ButtonState buttonState)
    {
        this.buttonState = buttonState;
    }
}
