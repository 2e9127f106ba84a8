/*
 * Inverts gravity for a stretch of the run. Pickup sets the controller, animator and rigidbody
 * gravity to -1 and freezes time with timeScale 0. It then starts a coroutine that turns the
 * player 180 degrees in 10-degree steps before restoring timeScale. Once the player is 20 units
 * past the pickup, onUpdate reverses all of this and turns the player back to 0. Both coroutines
 * share the rot field, so the return turn starts from wherever the first one stopped. The whole of
 * onUpdate is skipped while GameController.enableCouritine is false.
 */
using System.Collections;
using UnityEngine;

public class SwapGravity : PowerUp
{
    private const int LENGTH = 20;
    private const int HALF_ANGLE = 180;
    private const int ANGLE_TO_ADD = 10;
    private const int ONE = 1;
    private const int MINUS_ONE = -1;
    private const int ZERO = 0;
    private PlayerObstacleInteractionController playerController;
    private PlayerAnimator playerAnimator;
    private Transform player;
    private Rigidbody2D playerRigidbody;
    private float powerUpPosition;
    private int rot = 0;
    private bool enable = false;

    public SwapGravity(PlayerObstacleInteractionController playerController, PlayerAnimator playerAnimator, PowerUpBar powerUpBar) : base(powerUpBar)
    {
        this.playerController = playerController;
        this.playerAnimator = playerAnimator;
        this.player = playerController.getPlayer().transform;
        this.playerRigidbody = playerController.getPlayerRigidbody();
        this.powerUpEnum = PowerUpBar.PowerUpEnum.SWAP;
    }

    public override void onUpdate()
    {
        if (GameController.enableCouritine)
        {
            if (enable)
            {
                if (player.transform.position.x - powerUpPosition > LENGTH)
                {
                    SoundManager.instance.playOnce(SoundManager.AudioSourceType.SWAP_POWER_UP);
                    playerController.setPositiveGravity();
                    playerAnimator.changeGravitySwapFactor(ONE);
                    playerRigidbody.gravityScale = ONE;
                    // Physics motion stops at timeScale 0, but yield return null still resumes
                    // once per rendered frame, so the turn plays while the scene is frozen.
                    Time.timeScale = 0;
                    PlayerCollidersEvents.instance.StartCoroutine(swapPlayerAccordingToGravity());
                    GameController.getInstance.getGameAreaObjects().playerPubilcComponents.swapGravityLight.SetActive(false);
                    powerUpBar.disablePowerUp(powerUpEnum);
                    enable = false;
                    triggerAnimationOnce = false;
                    powerUpBar.turnOffAnimation(powerUpEnum);
                }
                else
                {
                    if (triggerAnimationOnce == false)
                    {
                        if (player.position.x - powerUpPosition > (LENGTH - triggerAnnimationBeforeTheEndDistance))
                        {
                            triggerAnimationOnce = true;
                            powerUpBar.turnOnAnimation(powerUpEnum);
                        }
                    }
                }
            }
        }        
    }

    public override void onPowerUp(GameObject powerUp)
    {
        GameController.getInstance.getGameAreaObjects().playerPubilcComponents.swapGravityLight.SetActive(true);
        powerUpPosition = powerUp.transform.position.x;
        playerController.setNegativeGravity();
        playerAnimator.changeGravitySwapFactor(MINUS_ONE);
        playerRigidbody.gravityScale = MINUS_ONE;

        // The coroutine's first step runs inside StartCoroutine, so rot is already 10 when time is
        // frozen on the next line.
        PlayerCollidersEvents.instance.StartCoroutine(swapPlayerOppositeToGravity());
        Time.timeScale = 0;
        powerUpBar.enablePowerUp(powerUpEnum);
        enable = true;      
    }

    public IEnumerator swapPlayerOppositeToGravity()
    {
        if (GameController.enableCouritine)
        {
            // do-while: rot goes 10, 20, up to 180, so the turn takes 18 frames and leaves the
            // player rotated 180 on both y and z.
            do {
                rot = rot + ANGLE_TO_ADD;
                player.rotation = Quaternion.Euler(new Vector3(ZERO, rot, rot));
                yield return null;
            }
            while (rot < HALF_ANGLE);

            Time.timeScale = ONE;
        }
    }

    public IEnumerator swapPlayerAccordingToGravity()
    {
        if (GameController.enableCouritine)
        {
            do
            {
                // Counts down from the current rot, so 180 returns to 0 in 18 frames.
                rot = rot - ANGLE_TO_ADD;
                player.rotation = Quaternion.Euler(new Vector3(ZERO, rot, rot));
                yield return null;
            }
            while (rot > ZERO);

            Time.timeScale = ONE;
        }
    }
}
