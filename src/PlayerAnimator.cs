/*
 * Drives the player's Animator from physics. Each onUpdate, while enabled, it classifies the
 * player as grounded or airborne by y position, then picks idle, run, fly or fall from velocity.
 * It maps the stored ground or air state to an Animator bool and switches the looping player
 * sound. Collision, glue and fire play once and then fall back to RUN or FLY. States pushed
 * through the setters only survive while setEnable(false) is in force, because proccessAnimation
 * overwrites both states before the switch. The gravity swap factor mirrors the ground and fly
 * tests when gravity is inverted.
 */
using UnityEngine;

public class PlayerAnimator
{
    public enum AnimState
    {
        IDLE, RUN, BRAKE, FLY, FALL, SHOCK, COLLISION, GLUE, FIRE, ROCKET
    }
    private const string FLY = "fly";
    private const string FALL = "fall";
    private const string RUN = "run";
    private const string BRAKE = "brake";
    private const string SHOCK = "shock";
    private const string COLLISION = "collision";
    private const string IDLE = "idle";
    private const string GLUE = "glue";
    private const string FIRE = "fire";
    private const string ROCKET = "rocket";

    private Animator animator;
    private bool ground;
    /// <summary>
    /// Name of the Animator bool currently set true; it starts as run, so the first RUN request
    /// changes nothing and starts no sound.
    /// </summary>
    private string lastState = RUN;
    private AnimState animStateGround = AnimState.RUN;
    private AnimState animStateAir = AnimState.FLY;
    private Rigidbody2D playerRigidbody;
    private bool enable = true;
    private Transform player;
    /// <summary>
    /// 1 for normal gravity, -1 when inverted; it flips both the ground and fly tests.
    /// </summary>
    private int gravitySwapFactor = 1;

    public PlayerAnimator(GameAreaObjects gameAreaObjects)
    {
        player = gameAreaObjects.playerPubilcComponents.player.transform;
        animator = player.GetComponent<Animator>();
        playerRigidbody = player.GetComponent<Rigidbody2D>();
    }

    public void onUpdate()
    {
        // Undoes the slowdown from the previous frame; proccessAnimation may lower the speed again
        // for slow running.
        if (animator.speed != 1)
        {
            animator.speed = 1;
        }

        if (enable)
        {
            proccessAnimation();
        }

        if (ground)
        {
            switch (animStateGround)
            {
                case AnimState.RUN:
                    resolveAnimation(RUN);
                    break;
                case AnimState.BRAKE:
                    resolveAnimation(BRAKE);
                    break;
                case AnimState.IDLE:
                    resolveAnimation(IDLE);
                    break;
                case AnimState.SHOCK:
                    resolveAnimation(SHOCK);
                    break;
                case AnimState.COLLISION:
                    resolveAnimation(COLLISION);
                    // One-shot ground state: it plays now, and the next update requests RUN unless
                    // another state is set first.
                    animStateGround = AnimState.RUN;
                    break;
                case AnimState.GLUE:
                    resolveAnimation(GLUE);
                    animStateGround = AnimState.RUN;
                    break;
                case AnimState.FIRE:
                    resolveAnimation(FIRE);
                    animStateGround = AnimState.RUN;
                    break;
                case AnimState.ROCKET:
                    resolveAnimation(ROCKET);
                    // ROCKET is kept rather than reset, so it stays until a setter changes it.
                    animStateGround = AnimState.ROCKET;
                    break;

            }
        }
        else
        {
            switch (animStateAir)
            {
                case AnimState.FLY:
                    resolveAnimation(FLY);
                    break;
                case AnimState.FALL:
                    resolveAnimation(FALL);
                    break;
                case AnimState.SHOCK:
                    resolveAnimation(SHOCK);
                    break;
                case AnimState.COLLISION:
                    resolveAnimation(COLLISION);
                    animStateAir = AnimState.FLY;
                    break;
                case AnimState.GLUE:
                    resolveAnimation(GLUE);
                    animStateAir = AnimState.FLY;
                    break;
                case AnimState.FIRE:
                    resolveAnimation(FIRE);
                    animStateAir = AnimState.FLY;
                    break;
                case AnimState.ROCKET:
                    resolveAnimation(ROCKET);
                    animStateGround = AnimState.ROCKET;
                    break;
            }
        }
    }

    private void proccessAnimation()
    {
        if (checkIfRun(gravitySwapFactor))
        {
            // Despite the variable name, this reads horizontal velocity; below 0.5 the player
            // counts as idle.
            float forceY = playerRigidbody.velocity.x;
            if (forceY < 0.5f)
            {
                setAnimStateGround(AnimState.IDLE);
            }
            else
            {
                setAnimStateGround(AnimState.RUN);
                // Example: an x velocity of 3.5 gives animation speed 0.5, and 14 or more clamps
                // to 1.
                animator.speed = Mathf.Clamp(playerRigidbody.velocity.x / 7, .5f, 1);
            }
            setGround(true);
        }
        else
        {
            float forceY = playerRigidbody.velocity.y;
            // In normal gravity a y velocity above -2 counts as flying, and when inverted one
            // below 2 does, so slow descents still show FLY.
            if (checkIfFly(gravitySwapFactor, forceY))
            {
                setAnimStateAir(AnimState.FLY);
            }
            else
            {
                setAnimStateAir(AnimState.FALL);
            }
            setGround(false);
        }
    }

    private bool checkIfFly(int gravitySwapFactor, float velocityY)
    {
        if (gravitySwapFactor > 0)
        {
            return velocityY > -2;
        }
        else
        {
            return velocityY < 2;
        }
    }

    private bool checkIfRun(int gravitySwapFactor)
    {
        if (gravitySwapFactor > 0)
        {
            // Grounded means below y = -2.88, or above 2.88 when gravity is inverted; a position
            // threshold is used instead of a contact check.
            return player.transform.position.y < -2.88f;
        }
        else
        {
            return player.transform.position.y > 2.88f;
        }
    }

    private void resolveAnimation(string anim)
    {
        // Work happens only on a transition, so sound and bools change once per switch; the new
        // bool is set before the old one is cleared.
        if (lastState != anim)
        {
            resolveSoundEffect(anim);
            animator.SetBool(anim, true);
            animator.SetBool(lastState, false);
            lastState = anim;
        }
    }

    public void resolveSoundEffect(string anim)
    {
        // Brake, fall, shock and rocket make no sound call here, so the loop set by the previous
        // state is left as it was.
        switch (anim)
        {
            case IDLE:
                SoundManager.instance.playPlayerLoop(null);
                break;
            case RUN:
                SoundManager.instance.playPlayerLoop(GameController.getInstance.gameAreaObjects.playerAudioClips.run, 0.5f);
                break;
            case FLY:
                SoundManager.instance.playPlayerLoop(GameController.getInstance.gameAreaObjects.playerAudioClips.fly, 0.09f);
                break;
            case GLUE:
                SoundManager.instance.playPlayerLoop(null);
                break;
            case FIRE:
                SoundManager.instance.playPlayerLoop(GameController.getInstance.gameAreaObjects.playerAudioClips.fire, 0.9f);
                break;
            case COLLISION:
                SoundManager.instance.playPlayerLoop(GameController.getInstance.gameAreaObjects.playerAudioClips.collision, 0.9f);
                break;
        }
    }

    public void setEnable(bool enable)
    {
        this.enable = enable;
    }

    public void onDead()
    {
        setEnable(false);
        animator.enabled = false;
    }

    public void setGround(bool ground)
    {
        this.ground = ground;
    }

    public bool getGround()
    {
        return ground;
    }

    public bool checkCurrentAnimName(string name)
    {
        // Checks Animator layer 0 only.
        return animator.GetCurrentAnimatorStateInfo(0).IsName(name);
    }

    public void setSpeedOfAnimation(float speed)
    {
        animator.speed = speed;
    }

    public void setAnimStateGround(AnimState animStateGround)
    {
        this.animStateGround = animStateGround;
    }

    public void setAnimStateAir(AnimState animStateAir)
    {
        this.animStateAir = animStateAir;
    }

    public void changeGravitySwapFactor(int factor)
    {
        gravitySwapFactor = factor;
    }
}
