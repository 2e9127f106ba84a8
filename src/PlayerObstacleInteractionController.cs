/*
 * Applies obstacle effects to the player's body: the portal transit, magnet and glue pushes, fire
 * and damage particles, and a death sequence that breaks the robot into physics-driven pieces. It
 * uses the player, playerRigidbody, playerAnimator, setEnable and setCollidersEnable it inherits
 * from PlayerBaseController. A portal transit calls onPortalEnter once, then onPortal each frame
 * until it returns true, then onPortalExit. resolvePlayerParticle adds effects as health falls and
 * calls onDead once health reaches zero.
 */
using System.Collections.Generic;
using UnityEngine;

/**
 * Class for Player interaction with obstacles
 */
public class PlayerObstacleInteractionController : PlayerBaseController
{

    /*** Portal Controller- player mechanic **/
    private float portalSpeedFactor = 1f;        // Factor de viteza pentru portal ca sa nu fie unsmooth in lerp function
    private Vector2 portalDestinationPosition;                               // Pozitia in care ar trebui sa traga playerul dupa enableTrigger

    /*** Mechanics for changing color **/
    private readonly SpriteRenderer[] playerRenderers;
    private readonly ParticleSystem[] particleSystems;
    private readonly Animator animator;

    /** Glue Touch **/
    private readonly GameObject glue;

    private Vector3 playerLocalGluePosition;

    /** Smoke Picture **/
    private readonly GameObject smoke, electric;

    /** Robot Elements */
    private readonly List<GameObject> robotElements;
    private readonly List<SpriteRenderer> robotElementsRenderer = new List<SpriteRenderer>();
    /// <summary>
    /// Pushes for the first seven robot elements are rolled once in the constructor, with x from -2
    /// to 5 and y from 2 to 7, so every death handled by this controller reuses the same
    /// directions.
    /// </summary>
    private readonly Vector2[] randomDeadForce = new Vector2[7];
    private readonly GameObject fireParticle;

    private PauseController pauseController;
    private ComponentController componentController;

    public PlayerObstacleInteractionController(GameAreaObjects gameAreaObjects, PlayerAnimator playerAnimator) : base(gameAreaObjects, playerAnimator)
    {
        fireParticle = gameAreaObjects.playerPubilcComponents.fireParticle;
        // Renderers and the animator come from playerRigidbody's object and particle systems come
        // from player; the portal methods toggle exactly these.
        playerRenderers = playerRigidbody.GetComponentsInChildren<SpriteRenderer>();
        particleSystems = player.GetComponentsInChildren<ParticleSystem>();
        animator = playerRigidbody.GetComponent<Animator>();
        smoke = gameAreaObjects.playerPubilcComponents.smoke;
        electric = gameAreaObjects.playerPubilcComponents.electric;

        robotElements = gameAreaObjects.playerPubilcComponents.robotElements;

        convertToRobotElementsRenderer(robotElements);

        for (int i = 0; i < 7; i++)
        {
            for (int j = 0; j < 2; j++)
                randomDeadForce[i] = new Vector2(UnityEngine.Random.Range(-2f, 5f), UnityEngine.Random.Range(2f, 7f));
        }
    }

    /// <summary>
    /// Freezes the player for a portal transit: zero velocity and a kinematic body stop physics
    /// from moving it, colliders and the animator are turned off, every renderer except the one
    /// named shock is hidden, and all particle systems stop.
    /// </summary>
    public void onPortalEnter(Vector2 position)
    {
        portalDestinationPosition = position;
        playerRigidbody.velocity = Vector2.zero;
        playerRigidbody.bodyType = RigidbodyType2D.Kinematic;
        setCollidersEnable(false);
        animator.enabled = false;
        for (int i = 0; i < playerRenderers.Length; i++)
        {
            if (!playerRenderers[i].name.Equals("shock"))
            {
                playerRenderers[i].enabled = false;
            }
        }
        for (int k = 0; k < particleSystems.Length; k++)
        {
            particleSystems[k].Stop();

        }
    }

    /** Enable colliders after exit portal **/
    public void onPortalExit()
    {
        // Undoes onPortalEnter and throws the player out with a fixed velocity of (15, 5).
        setEnable(true);
        playerRigidbody.bodyType = RigidbodyType2D.Dynamic;
        playerRigidbody.velocity = new Vector2(15f, 5f);
        animator.enabled = true;
        setCollidersEnable(true);
        for (int i = 0; i < playerRenderers.Length; i++)
        {
            if (!playerRenderers[i].name.Equals("shock"))
            {
                playerRenderers[i].enabled = true;
            }
        }
        for (int k = 0; k < particleSystems.Length; k++)
        {
            particleSystems[k].Play();

        }
    }

    /// <summary>
    /// Moves one step toward the destination: x is lerped with t = deltaTime * portalSpeedFactor,
    /// while y jumps straight to the target. The factor grows 1.4 times per call (1, 1.4, 1.96,
    /// ...), so at about 60 frames per second t passes 1 after roughly 13 calls and Lerp lands on
    /// the target. Returns true and resets the factor once the remaining x gap is under 0.01, which
    /// is already true if the player starts to the right of the destination.
    /// </summary>
    public bool onPortal()
    {
        float newX = Mathf.Lerp(player.transform.position.x, portalDestinationPosition.x, Time.deltaTime * portalSpeedFactor);
        Vector2 newPosition = new Vector2(newX, portalDestinationPosition.y);
        playerRigidbody.transform.position = newPosition;
        portalSpeedFactor *= 1.4f;
        /** Daca playerul a ajuns in destination, stop particle ->Finish Handler**/
        if (portalDestinationPosition.x - newX < 0.01f)
        {
            playerRigidbody.transform.position = portalDestinationPosition;
            portalSpeedFactor = 1f;
            return true;
        }
        return false;
    }

    public void onMagnes(Collider2D collision)
    {
        // Sets velocity rather than adding force: x is 0.7, and y is +4 when the trigger's z
        // rotation truncated to whole degrees is 0, otherwise -4; a trigger rotated 180 degrees,
        // for example, pulls the player down.
        int spinPlayer = 4;
        if ((int)collision.transform.rotation.eulerAngles.z != 0)
        {
            spinPlayer = -4;
        }
        playerRigidbody.velocity = new Vector2(.7f, spinPlayer);
    }

    public void onGlue()
    {
        playerRigidbody.AddForce(new Vector2(-15f, 0f));
    }

    public void onFireEnter()
    {
        fireParticle.SetActive(true);
    }

    public void onFireExit()
    {
        fireParticle.SetActive(false);
    }

    public void resolvePlayerParticle(float playerLive)
    {
        // Below 0.5 the electric effect shows, below 0.25 smoke is added, and at 0 or less onDead
        // runs; this method never turns either effect off.
        if (playerLive < .5f)
        {
            if (!electric.activeSelf)
            {
                electric.SetActive(true);
            }
            if (playerLive < .25f && !smoke.activeSelf)
            {
                smoke.SetActive(true);
            }
            if (playerLive <= 0)
            {
                onDead();
            }
        }
    }

    public List<GameObject> getRobotElements()
    {
        return robotElements;
    }

    public List<SpriteRenderer> getRobotElementsRenderer()
    {
        return robotElementsRenderer;
    }

    private void convertToRobotElementsRenderer(List<GameObject> robotElements)
    {
        for (int i = 0; i < robotElements.Count; i++)
        {
            robotElementsRenderer.Add(robotElements[i].GetComponent<SpriteRenderer>());
        }
    }

    private void onDead()
    {

        /** Play an animation based on Force */
        SoundManager.instance.playOnce(SoundManager.AudioSourceType.CRASH);
        SoundManager.instance.stopPlayerLoop();
        player.SetActive(false);
        electric.SetActive(false);
        smoke.SetActive(false);
        setEnable(false);
        playerAnimator.onDead();
        /** Make Dead and dissapear the piece against forces */
        for (int i = 0; i < 7; i++)
        {
            // Each of the first seven robot elements is detached, given its own interpolated
            // Rigidbody2D with its precomputed push, and has its collider turned on, so the list
            // must hold at least seven entries.
            robotElements[i].transform.SetParent(null);
            Rigidbody2D rigidbodyChild = robotElements[i].AddComponent<Rigidbody2D>();
            if (robotElements[i].name.Contains("leg"))
            {
                // GetComponentsInChildren includes the element's own renderer, so index 1 is the
                // first renderer below it on leg pieces.
                robotElements[i].GetComponentsInChildren<SpriteRenderer>()[1].enabled = false;
            }
            rigidbodyChild.velocity = randomDeadForce[i];                            // push with a given force on a different direction
            rigidbodyChild.interpolation = RigidbodyInterpolation2D.Interpolate;
            robotElements[i].GetComponent<Collider2D>().enabled = true;
        }
        GameController.getInstance.getPauseController().onDead();
        AdsUtil.triggerAdsEveryXFails();
    }
}
