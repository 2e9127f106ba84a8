/*
 * Handles the life pickup. It shows the player's life light and passes the light with
 * DISABLE_AFTER_TIME to CoroutineUtils.isActiveAfterTime, then adds one life. It marks the bar
 * slot and schedules powerUpBar.disablePowerUp through callAfterTime with 2. It has no per-frame
 * work.
 */
using UnityEngine;

public class LivePowerUp : PowerUp
{
    private const float DISABLE_AFTER_TIME = 1.4F;
    private readonly PlayerLive playerLive;

    public LivePowerUp(PlayerLive playerLive, PowerUpBar powerUpBar) : base(powerUpBar)
    {
        this.playerLive = playerLive;
        this.powerUpEnum = PowerUpBar.PowerUpEnum.LIFE;
    }

    public override void onPowerUp(GameObject powerUp)
    {
        GameController.getInstance.getGameAreaObjects().playerPubilcComponents.liveLight.SetActive(true);
        // This coroutine runs on the player's collider-events object, while the bar callback runs
        // on GameController.
        PlayerCollidersEvents.instance.StartCoroutine(CoroutineUtils.isActiveAfterTime(GameController.getInstance.getGameAreaObjects().playerPubilcComponents.liveLight, DISABLE_AFTER_TIME));
        playerLive.addLive();
        powerUpBar.enablePowerUp(powerUpEnum);
        GameController.getInstance.StartCoroutine(CoroutineUtils.callAfterTime(2, new CoroutineUtils.MyFunction(powerUpBar.disablePowerUp), powerUpEnum: powerUpEnum));
    }

    public override void onUpdate()
    {

    }
}
