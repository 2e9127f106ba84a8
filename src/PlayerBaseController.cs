/*
 * Moves the player through physics. onUpdate chooses a force from the enable and up flags, and
 * onFixedUpdate applies it to the Rigidbody2D and then clamps velocity. While enabled, the player
 * is pushed right at accelerationX. When up is also set, a fixed 35 pushes vertically, signed by
 * the gravity swap factor. While disabled, the player brakes toward zero. Power-ups change
 * acceleration, top speed and gravity direction through the public setters.
 */
using UnityEngine;

public class PlayerBaseController
{
    protected Rigidbody2D playerRigidbody;
    protected GameObject player;
    protected PlayerAnimator playerAnimator;
    protected Collider2D[] playerColliders;
    private float forceX;
    private float forceY;
    private bool up;
    private float accelerationY;
    private float accelerationX;
    private float maxSpeedX;
    private float maxSpeedY;
    private bool enable = true;

    /// <summary>
    /// 1 or -1; multiplies the up force so lift points away from inverted gravity.
    /// </summary>
    private int swapGravityFactor = 1;

    public PlayerBaseController(GameAreaObjects gameAreaObjects, PlayerAnimator playerAnimator)
    {
        player = gameAreaObjects.playerPubilcComponents.player;
        playerRigidbody = player.GetComponent<Rigidbody2D>();
        this.playerAnimator = playerAnimator;
        // Collected once here, so colliders added to the player afterwards are not touched by
        // setCollidersEnable.
        this.playerColliders = player.GetComponentsInChildren<Collider2D>();
        accelerationX = gameAreaObjects.playerPubilcComponents.accelerationX;
        accelerationY = 35;
        maxSpeedX = gameAreaObjects.playerPubilcComponents.maxSpeedX;
        maxSpeedY = gameAreaObjects.playerPubilcComponents.maxSpeedY;
    }

    public void onUpdate()
    {
        if (enable)
        {
            addForwardForce();
            if (up)
            {
                addUpForce();
            }
        }
        else
        {
            subtractForwardForce();
        }
    }

    public void onFixedUpdate()
    {
        resolvePlayerForce();
    }

    public void setEnable(bool enable)
    {
        this.enable = enable;
    }

    private void addForwardForce()
    {
        forceX = accelerationX;
        // Clearing forceY each update means lift lasts only while up stays set; addUpForce runs
        // after this and overrides it.
        forceY = 0;
    }

    private void addUpForce()
    {
        forceY = accelerationY * swapGravityFactor;
    }

    public void subtractForwardForce()
    {
        forceY = 0;
        // Above 0.2 a fixed -2 brakes; between -0.2 and 0.2 the force is proportional (velocity
        // 0.1 gives -0.7); at -0.2 or below forceX keeps its previous value.
        if (playerRigidbody.velocity.x > 0.2f)
        {
            forceX = -2;
        }
        else if (playerRigidbody.velocity.x > -0.2f)
        {
            forceX = playerRigidbody.velocity.x * -7;
        }
    }

    private void resolvePlayerForce()
    {
        Vector2 forceVector = new Vector2(forceX, getForceYAfterConsideringNoTouching(forceY));
        playerRigidbody.AddForce(forceVector);
        float velocityX = playerRigidbody.velocity.x;
        float velocityY = playerRigidbody.velocity.y;
        // Forward speed is capped at maxSpeedX and backward speed at 1; vertically only positive
        // speed is capped at maxSpeedY.
        if (velocityX >= maxSpeedX)
        {
            velocityX = maxSpeedX;
        }
        else if (velocityX <= -1)
        {
            velocityX = -1;
        }

        if (velocityY >= maxSpeedY)
        {
            velocityY = maxSpeedY;
        }
        playerRigidbody.velocity = new Vector2(velocityX, velocityY);
    }

    private float getForceYAfterConsideringNoTouching(float forceY)
    {
        // With up released, extra downward force is added: 1.5 when rising faster than a third of
        // maxSpeedY, 0.7 when moving down.
        if (!up)
        {
            if (playerRigidbody.velocity.y != 0)
            {
                if (playerRigidbody.velocity.y > maxSpeedY / 3)
                {
                    forceY -= 1.5f;
                }
                else if (playerRigidbody.velocity.y < 0)
                {
                    forceY -= 0.7f;
                }
                else if (playerRigidbody.velocity.y < -0.3f)
                {
                    forceY -= 0.4f;
                }
            }
        }
        return forceY;
    }

    public void setUp(bool up)
    {
        this.up = up;
    }

    public void setMaxSpeedX(float maxSpeedX)
    {
        this.maxSpeedX = maxSpeedX;
    }

    public void setAccelerationX(float accelerationX)
    {
        this.accelerationX = accelerationX;
    }

    public float getMaxSpeedX()
    {
        return maxSpeedX;
    }

    public float getAccelerationX()
    {
        return accelerationX;
    }

    public PlayerObstacleInteractionController getPlayerObstacleInteractionController()
    {
        // Returns null when this instance is not that subclass.
        return this as PlayerObstacleInteractionController;
    }

    public GameObject getPlayer()
    {
        return player;
    }

    public Rigidbody2D getPlayerRigidbody()
    {
        return playerRigidbody;
    }

    public void changeSwapGravityFactor()
    {
        swapGravityFactor = swapGravityFactor * -1;
    }

    public void setNegativeGravity()
    {
        swapGravityFactor = -1;
    }

    public void setPositiveGravity()
    {
        swapGravityFactor = 1;
    }

    public void setCollidersEnable(bool enable)
    {
        for (int i = 0; i < playerColliders.Length; i++)
        {
            playerColliders[i].enabled = enable;
        }
    }
}
