/*
 * Base for each power-up, holding the shared bar, its slot and the warning-animation flag and
 * distance; subclasses implement pickup and per-frame handling.
 */
using UnityEngine;

public abstract class PowerUp
{
    protected const int triggerAnnimationBeforeTheEndDistance = 6;
    protected bool triggerAnimationOnce = false;
    protected PowerUpBar powerUpBar;
    protected PowerUpBar.PowerUpEnum powerUpEnum;
    
    public PowerUp(PowerUpBar powerUpBar)
    {
        this.powerUpBar = powerUpBar;
    }

    public abstract void onPowerUp(GameObject powerUp);
    public abstract void onUpdate();
}
