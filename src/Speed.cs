/*
 * Speed boost: pickup sets acceleration to 6 and top speed to 7 and marks the bar. onUpdate
 * restores the configured game-area values once the player is 30 units past the pickup's x,
 * starting the warning animation 6 units before that.
 */
using UnityEngine;

public class Speed : PowerUp
{
    private const float DISTANCE = 30;
    private PlayerBaseController playerController;
    private Transform player;
    private float powerUpPosition;
    private bool enable = false;

    public Speed(PlayerBaseController playerController, PowerUpBar powerUpBar) : base(powerUpBar)
    {
        this.playerController = playerController;
        this.player = playerController.getPlayer().transform;
        this.powerUpEnum = PowerUpBar.PowerUpEnum.SPEED;
    }

    public override void onPowerUp(GameObject powerUp)
    {
        // These fixed values replace whatever was set before; a second pickup while active only
        // resets the start position.
        playerController.setAccelerationX(6);
        playerController.setMaxSpeedX(7);
        // Measured from the pickup object's x; for example, a pickup at 50 starts the warning past
        // 74 and ends the boost beyond 80.
        powerUpPosition = powerUp.transform.position.x;
        powerUpBar.enablePowerUp(powerUpEnum);
        enable = true;
    }  

    public override void onUpdate()
    {
        if (enable)
        {
            if (player.position.x - powerUpPosition > DISTANCE)
            {
                playerController.setAccelerationX(GameController.getInstance.getGameAreaObjects().playerPubilcComponents.accelerationX);
                playerController.setMaxSpeedX(GameController.getInstance.getGameAreaObjects().playerPubilcComponents.maxSpeedX);
                powerUpBar.disablePowerUp(powerUpEnum);
                enable = false;
                triggerAnimationOnce = false;
                powerUpBar.turnOffAnimation(powerUpEnum);
            }
            else
            {
                if(triggerAnimationOnce == false)
                {
                    if (player.position.x - powerUpPosition > (DISTANCE - triggerAnnimationBeforeTheEndDistance))
                    {
                        triggerAnimationOnce = true;
                        powerUpBar.turnOnAnimation(powerUpEnum);
                    }
                }

            }
        }

    }
}
