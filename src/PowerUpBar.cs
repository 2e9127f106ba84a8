/*
 * Shows six power-up icons whose look reflects their state: a grey tint marks an icon as
 * unavailable, white shows it in full colour, and each icon's Animator can be switched on and off.
 * The constructor takes the six SpriteRenderers, finds an Animator on each, and greys all six.
 * turnOnAnimation only enables the animator, so tint changes need enablePowerUp. turnOffAnimation
 * disables the animator, then greys the icon and resets its scale in one call.
 */
using UnityEngine;

public class PowerUpBar
{
    /// <summary>
    /// SpriteRenderer.color multiplies the sprite's pixels, so this factor darkens each channel to
    /// about 40% for disabled icons.
    /// </summary>
    private static float rgbFactor = 0.40234375f;
    /// <summary>
    /// Scale restored on x and y when an animation is turned off; z stays 1.
    /// </summary>
    private static float localSize = 0.35f;
    /// <summary>
    /// Each value selects one of the six renderer and animator pairs in every switch below.
    /// </summary>
    public enum PowerUpEnum
    {
        LIFE,
        TIME,
        MAGNES,
        SWAP,
        DESTROY,
        SPEED,
    }

    private SpriteRenderer life;
    private SpriteRenderer time;
    private SpriteRenderer magnes;
    private SpriteRenderer swapGravity;
    private SpriteRenderer destroy;
    private SpriteRenderer speed;
    
    /// <summary>
    /// Taken from the same GameObjects as the renderers; each must carry an Animator, or
    /// GetComponent returns null and the first toggle of that power-up throws.
    /// </summary>
    private Animator lifeAnimator;
    private Animator timeAnimator;
    private Animator magnesAnimator;
    private Animator swapGravityAnimator;
    private Animator destroyAnimator;
    private Animator speedAnimator;

    /// <summary>
    /// Shared by every disabled icon; Color is a struct, so assigning it gives each renderer its
    /// own copy.
    /// </summary>
    private Color color = new Color(rgbFactor, rgbFactor, rgbFactor);
    
    public PowerUpBar(AddOnsSpriteComponents addOnsSpriteComponents)
    {
        life = addOnsSpriteComponents.life;
        time = addOnsSpriteComponents.time;
        magnes = addOnsSpriteComponents.magnes;
        swapGravity = addOnsSpriteComponents.swapGravity;
        destroy = addOnsSpriteComponents.destroy;
        speed = addOnsSpriteComponents.speed;

        lifeAnimator = life.GetComponent<Animator>();
        timeAnimator = time.GetComponent<Animator>();
        magnesAnimator = magnes.GetComponent<Animator>();
        swapGravityAnimator = swapGravity.GetComponent<Animator>();
        destroyAnimator = destroy.GetComponent<Animator>();
        speedAnimator = speed.GetComponent<Animator>();
        
        // All six start greyed; animators are not touched here, so they keep whatever enabled
        // state the scene gave them.
        disablePowerUp(PowerUpEnum.LIFE);
        disablePowerUp(PowerUpEnum.TIME);
        disablePowerUp(PowerUpEnum.MAGNES);
        disablePowerUp(PowerUpEnum.SWAP);
        disablePowerUp(PowerUpEnum.DESTROY);
        disablePowerUp(PowerUpEnum.SPEED);
    }

    /// <summary>
    /// Starts the icon's animation without changing its tint or scale.
    /// </summary>
    public void turnOnAnimation(PowerUpEnum powerUpEnum)
    {
        switch (powerUpEnum)
        {
            case PowerUpEnum.DESTROY:
                destroyAnimator.enabled = true;
                break;
            case PowerUpEnum.LIFE:
                lifeAnimator.enabled = true;
                break;
            case PowerUpEnum.MAGNES:
                magnesAnimator.enabled = true;
                break;
            case PowerUpEnum.SPEED:
                speedAnimator.enabled = true;
                break;
            case PowerUpEnum.SWAP:
                swapGravityAnimator.enabled = true;
                break;
            case PowerUpEnum.TIME:
                timeAnimator.enabled = true;
                break;
        }
    }
    
    public void turnOffAnimation(PowerUpEnum powerUpEnum)
    {
        switch (powerUpEnum)
        {
            case PowerUpEnum.DESTROY:
                destroyAnimator.enabled = false;
                break;
            case PowerUpEnum.LIFE:
                lifeAnimator.enabled = false;
                break;
            case PowerUpEnum.MAGNES:
                magnesAnimator.enabled = false;
                break;
            case PowerUpEnum.SPEED:
                speedAnimator.enabled = false;
                break;
            case PowerUpEnum.SWAP:
                swapGravityAnimator.enabled = false;
                break;
            case PowerUpEnum.TIME:
                timeAnimator.enabled = false;
                break;
        }

        // A disabled Animator leaves the properties it animated where they stopped, so tint and
        // scale are reset right after it is switched off.
        disablePowerUp(powerUpEnum);
        setSize(powerUpEnum);
    }

    /// <summary>
    /// Can be called on its own to grey an icon while its animator keeps running.
    /// </summary>
    public void disablePowerUp(PowerUpEnum powerUpEnum)
    {
        switch (powerUpEnum)
        {
            case PowerUpEnum.DESTROY:
                destroy.color = color;
                break;
            case PowerUpEnum.LIFE:
                life.color = color;
                break;
            case PowerUpEnum.MAGNES:
                magnes.color = color;
                break;
            case PowerUpEnum.SPEED:
                speed.color = color;
                break;
            case PowerUpEnum.SWAP:
                swapGravity.color = color;
                break;
            case PowerUpEnum.TIME:
                time.color = color;
                break;
        }
    }

    /// <summary>
    /// White leaves the sprite's own colours unchanged, reversing disablePowerUp.
    /// </summary>
    public void enablePowerUp(PowerUpEnum powerUpEnum)
    {
        switch (powerUpEnum)
        {
            case PowerUpEnum.DESTROY:
                destroy.color = Color.white;
                break;
            case PowerUpEnum.LIFE:
                life.color = Color.white;
                break;
            case PowerUpEnum.MAGNES:
                magnes.color = Color.white;
                break;
            case PowerUpEnum.SPEED:
                speed.color = Color.white;
                break;
            case PowerUpEnum.SWAP:
                swapGravity.color = Color.white;
                break;
            case PowerUpEnum.TIME:
                time.color = Color.white;
                break;
        }
    }

    /// <summary>
    /// Reached only through turnOffAnimation, so the icon returns to its resting size of 0.35
    /// whenever its animation stops.
    /// </summary>
    private void setSize(PowerUpEnum powerUpEnum)
    {
        switch (powerUpEnum)
        {
            case PowerUpEnum.DESTROY:
                destroy.transform.localScale = new Vector3(localSize, localSize, 1);
                break;
            case PowerUpEnum.LIFE:
                life.transform.localScale = new Vector3(localSize, localSize, 1);
                break;
            case PowerUpEnum.MAGNES:
                magnes.transform.localScale = new Vector3(localSize, localSize, 1);
                break;
            case PowerUpEnum.SPEED:
                speed.transform.localScale = new Vector3(localSize, localSize, 1);
                break;
            case PowerUpEnum.SWAP:
                swapGravity.transform.localScale = new Vector3(localSize, localSize, 1);
                break;
            case PowerUpEnum.TIME:
                time.transform.localScale = new Vector3(localSize, localSize, 1);
                break;
        }
    }
}
