/*
 * Time pickup: shows the time light and passes it with DISABLE_AFTER_TIME to
 * CoroutineUtils.isActiveAfterTime. It calls substractTime on the time controller, plays the time
 * sound and marks the bar slot. It then schedules powerUpBar.disablePowerUp through callAfterTime
 * with 2, and has no per-frame work.
 */
using UnityEngine;

public class TimePowerUp : PowerUp
{
    private const float DISABLE_AFTER_TIME = 1.4F;
    private readonly TimeController timeController;

    public TimePowerUp(TimeController timeController, PowerUpBar powerUpBar) : base(powerUpBar)
    {
        this.timeController = timeController;
        this.powerUpEnum = PowerUpBar.PowerUpEnum.TIME;
    }

    public override void onPowerUp(GameObject powerUp)
    {
        GameController.getInstance.getGameAreaObjects().playerPubilcComponents.timeLight.SetActive(true);
        
        // The light coroutine runs on the player's collider-events object, while the bar callback
        // runs on GameController.
        PlayerCollidersEvents.instance.StartCoroutine(CoroutineUtils.isActiveAfterTime(GameController.getInstance.getGameAreaObjects().playerPubilcComponents.timeLight, DISABLE_AFTER_TIME));
        timeController.substractTime();
        powerUpBar.enablePowerUp(powerUpEnum);
        SoundManager.instance.playOnce(SoundManager.AudioSourceType.TIME_POWER_UP);
        GameController.getInstance.StartCoroutine(CoroutineUtils.callAfterTime(2, new CoroutineUtils.MyFunction(powerUpBar.disablePowerUp), powerUpEnum: powerUpEnum));
    }

    public override void onUpdate()
    {

    }
}
