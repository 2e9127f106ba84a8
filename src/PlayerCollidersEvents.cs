/*
 * Routes the player's 2D collisions and trigger overlaps to obstacle handlers, power-ups, the coin
 * counter and particle effects. Awake pulls every collaborator from GameController, builds one
 * object per power-up that all share the same power-up bar, and fills a damage table keyed by
 * obstacle name. Each frame, Update runs the active collision effect stored in the static
 * playerCollider delegate and then ticks the portal, gravity, destroy and speed objects. Most hits
 * open a 0.1 second window in which enableCollision is false and further collisions and triggers
 * are ignored.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerCollidersEvents : MonoBehaviour
{
    /// <summary>
    /// Signature of the per-frame callback an obstacle effect runs; it takes and returns nothing.
    /// </summary>
    public delegate void PlayerCollider();
    /// <summary>
    /// Static, so every instance shares it; while it is non-null Update invokes it once per frame,
    /// and the default obstacle case starts no new CollisionHandler until it is null again.
    /// </summary>
    public static PlayerCollider playerCollider = null;   /** Active collider event*/

    /** Obstacle Domain Events **/
    private IDictionary<string, float> damageMap = new Dictionary<string, float>();
    private float destroyingDistance;   /** Destroying percentage distance **/
    private PlayerLive playerLive;
    public const int COIN_VALUE = 200;

    /** Power up Domain Events **/
    private PlayerObstacleInteractionController playerController;

    private PlayerAnimator playerAnimator;

    /** Coins Controller */
    private CoinsController coinsController;

    /** Component Controller */
    private ComponentController componentController;

    private PowerUpBar powerUpBar;

    /** Power Up Domain events **/
    private PowerUp swapGravity = null;

    private PowerUp coinMagnes = null;

    private DestroyMode destroyMode = null;

    private PowerUp livePowerUp = null;

    private PowerUp timePowerUp = null;

    private PowerUp speedPowerUp = null;

    private PortalCollider portalCollider = null;

    /** TIme Logic */
    private TimeController timeController;
    /// <summary>
    /// OBSTACLE, COIN, ADD_ON and MAGNETIC are matched as tags with CompareTag, while MAGNES is
    /// matched against the trigger collider's name.
    /// </summary>
    const string OBSTACLE = "obstacle", COIN = "coin", ADD_ON = "addOn", MAGNETIC = "magnetic";
    /// <summary>
    /// Power-up names are matched against the picked-up GameObject's name in OnTriggerEnter2D; WALL
    /// is the obstacle name that OnCollisionEnter2D ignores.
    /// </summary>
    const string SWAP_GRAVITY_POWER_UP = "swapGravity", DESTROY_POWER_UP = "destroy", COIN_MAGNES_POWER_UP = "coinMagnes", LIVE_POWER_UP  ="live",
        TIME_POWER_UP ="time", SPEED_POWER_UP = "speed", WALL = "wall", ON_COLLISION = "onCollision", MAGNES = "magnes";

    /** Particle */
    GameObject moneyParticle;
    GameObject addOnPlayerParticle;
    GameObject collisionPlayerParticle;

    /** Coins List */
    private List<Transform> coins = new List<Transform>();
    private float coinMagnesPositionTaken = 0; //0 - false, 1 - x, 2 - y
    private int gateCounter = 0;

    GameObject player;
    private int destructionParticleCounter = 0;
    public static PlayerCollidersEvents instance;

    /// <summary>
    /// Damage values are keyed by obstacle GameObject name and handed to every obstacle handler.
    /// Dictionary.Add throws on a repeated key, so this must run only once per component, as it
    /// does from Awake.
    /// </summary>
    void init()
    {
        //Needed collison to life
        damageMap.Add("windmill", 3.0f);
        damageMap.Add("white-laser", 17.0f);
        damageMap.Add("portal-enter", 0.0f);
        damageMap.Add("portal-exit", 0.0f);
        damageMap.Add("glue", 15.0f);
        damageMap.Add("glue-platform", 1.0f);
        damageMap.Add("box", 1.0f);
        damageMap.Add("weight", 5.0f);
        damageMap.Add("circle", 1.0f);
        damageMap.Add("line", 1.0f);
        damageMap.Add("baseWeight", 0.5f);
        damageMap.Add("down_base", 5f);
        damageMap.Add("up_base", 5f);
        damageMap.Add("moving_down", 5f);
        damageMap.Add("moving_up", 5f);
        damageMap.Add("big-box", 5f);
        damageMap.Add("fire", 15f);
        damageMap.Add("wall", 1f);
        damageMap.Add("stone", 2f);
        damageMap.Add("rocket", 15f);
        damageMap.Add("boomerang", 15f);
        damageMap.Add("fire-wall", 15f);
        damageMap.Add("explosion-wall", 7f);
        damageMap.Add("laser-wall", 5f);
        damageMap.Add("pendulum1", 5f);
        damageMap.Add("pendulum", 10f);
    }

    /// <summary>
    /// Collaborators are resolved first because the power-up constructors below take the
    /// controller, animator, bar and transforms fetched here; the damage table is filled last.
    /// </summary>
    void Awake()
    {
        if (instance == null)
        {
            instance = this;//initializing variable
        }
        else if (instance != this)
        {
            Destroy(gameObject);//destroying it
        }

        player = GameController.getInstance.getPlayer();
        coinsController = GameController.getInstance.getCoinController();
        playerLive = GameController.getInstance.getPlayerLive();
        playerController = GameController.getInstance.getPlayerBaseController().getPlayerObstacleInteractionController();
        playerAnimator = GameController.getInstance.getPlayerAnimator();
        componentController = GameController.getInstance.getComponentController();
        timeController = GameController.getInstance.getTimeController();
        moneyParticle = GameController.getInstance.getPlayerStats().getMoneyParticle();
        addOnPlayerParticle = GameController.getInstance.getGameAreaObjects().playerPubilcComponents.addOnParticle;
        collisionPlayerParticle = GameController.getInstance.getGameAreaObjects().playerPubilcComponents.collisionParticle;
        powerUpBar = GameController.getInstance.getpPowerUpBar();
        // All power-ups share powerUpBar; swapGravity and speedPowerUp act through
        // playerController, while coinMagnes and destroyMode act through componentController and
        // the player's transform.
        swapGravity = new SwapGravity(playerController, playerAnimator, powerUpBar);
        coinMagnes = new CoinMagnes(componentController, player.transform, powerUpBar);
        destroyMode = new DestroyMode(componentController, player.transform, powerUpBar);
        livePowerUp = new LivePowerUp(playerLive, powerUpBar);
        timePowerUp = new TimePowerUp(timeController, powerUpBar);
        speedPowerUp = new Speed(playerController, powerUpBar);
        portalCollider = new PortalCollider(playerController);
        init();
    }

    /// <summary>
    /// Runs the active collision effect first, then the portal, gravity, destroy and speed ticks in
    /// that order; livePowerUp and timePowerUp get no per-frame call here, and coinMagnes ticks in
    /// LateUpdate after every Update of the frame.
    /// </summary>
    void Update()
    {
        if (playerCollider != null)
        {
            playerCollider.Invoke();
        }
        portalCollider.onUpdate();
        swapGravity.onUpdate();
        destroyMode.onUpdate();
        speedPowerUp.onUpdate();
    }

    void LateUpdate()
    {
        coinMagnes.onUpdate();
    }

    /// <summary>
    /// Used on a solid hit with a magnetic object: it turns off that object's BoxCollider2D and
    /// stops its ParticleSystem.
    /// </summary>
    private void turnDownMagneticParticle(Collision2D collision)
    {
        BoxCollider2D boxCollider2D = collision.gameObject.GetComponent<BoxCollider2D>();
        boxCollider2D.enabled = false;
        ParticleSystem magnesParticleSystem = collision.gameObject.GetComponent<ParticleSystem>();
        magnesParticleSystem.Stop();
    }

    /// <summary>
    /// The crash sound plays only when the collision particle is not already showing, so hits while
    /// it is visible make no extra sound; the particle is then shown and passed to
    /// CoroutineUtils.isActiveAfterTime with 1 second.
    /// </summary>
    private void enableCollisionPlayerParticle()
    {
        if (collisionPlayerParticle && !collisionPlayerParticle.activeSelf){
            SoundManager.instance.playOnce(SoundManager.AudioSourceType.CRASH_WITH_OBSTACLE);
        }
        collisionPlayerParticle.SetActive(true);
        StartCoroutine(CoroutineUtils.isActiveAfterTime(collisionPlayerParticle, 1f));
    }

    /// <summary>
    /// Obstacles are dispatched by GameObject name. The wall is ignored, the three special walls
    /// first clear any running effect and then start their own handler, and any other obstacle
    /// starts a CollisionHandler only if no effect is running.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (enableCollision)
        {
            if (collision.gameObject.CompareTag(OBSTACLE))
            {
                switch (collision.gameObject.name)
                {
                    case WALL:
                    break;
                    case "fire-wall":
                    checkIfPlayerColliderIsNull();
                    new FireHandler(collision.collider, playerController, damageMap, playerLive, playerAnimator);
                    break;
                    case "explosion-wall":
                    checkIfPlayerColliderIsNull();
                    new ExplosionWallHandler(collision.collider, playerController, damageMap, playerLive, playerAnimator);
                    SoundManager.instance.playOnce(SoundManager.AudioSourceType.EXPLOSION_BOX);
                    break;
                    case "laser-wall":
                    checkIfPlayerColliderIsNull();
                    new LaserWallHandler(collision.collider, playerController, damageMap, playerLive, playerAnimator);
                    break;
                    default:
                    if(playerCollider == null)
                    {
                        enableCollisionPlayerParticle();
                        new CollisionHandler(collision, playerController, damageMap, playerLive, playerAnimator);
                    }
                    // This runs even when a running effect blocks the new CollisionHandler, so
                    // each such hit restarts the 0.1 second ignore window.
                    disableAfterCollision();
                    break;
                }
            }
            else if (collision.gameObject.CompareTag(MAGNETIC))
            {
                turnDownMagneticParticle(collision);
            }
        }
    }

    /**Collider handlers **/
    void OnTriggerStay2D(Collider2D collision)
    {
        // Runs every physics step while the player overlaps a trigger named magnes and is not
        // gated by enableCollision, so the magnet keeps steering the player during the ignore
        // window.
        if (collision.name == MAGNES)
        {
           playerController.onMagnes(collision);
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (enableCollision)
        {
            if (collision.gameObject.CompareTag(OBSTACLE))
            {
                // In destroy mode an obstacle is handed to destroyMode instead of hurting the
                // player, and the ignore window is not opened.
                if (destroyMode.getEnable())
                {
                    destroyMode.onObstacle(collision.transform);
                }
                else
                {
                    // The window opens before the name switch, so even obstacle names with no case
                    // below block further hits for 0.1 second.
                    disableAfterCollision();
                    switch (collision.name)
                    {
                        case "rocket":
                        checkIfPlayerColliderIsNull();
                        new RocketHandler(collision, playerController, damageMap, playerLive, playerAnimator);
                        break;
                        case "portal-enter":
                        portalCollider.onObstacle(collision.transform);
                        /**Portal sound*/
                        SoundManager.instance.playOnce(SoundManager.AudioSourceType.PORTAL);
                        break;
                        case "boomerang":
                        checkIfPlayerColliderIsNull();
                        enableCollisionPlayerParticle();
                        new BoomerangHandler(collision, playerController, damageMap, playerLive, playerAnimator);
                        collision.gameObject.SetActive(false);
                        /**Coliziune boomerang*/
                        SoundManager.instance.playOnce(SoundManager.AudioSourceType.COLLISION);
                        break;
                        case "white-laser":
                        checkIfPlayerColliderIsNull();
                        new ShockHandler(collision, playerController, damageMap, playerLive, playerAnimator);
                        SoundManager.instance.playOnce(SoundManager.AudioSourceType.LASER);
                        break;
                        case "glue":
                        checkIfPlayerColliderIsNull();
                        new GluePlatformHandler(collision, playerController, damageMap, playerLive, playerAnimator);
                        SoundManager.instance.playOnce(SoundManager.AudioSourceType.GLUE_PLATFORM);
                        break;
                        // The key is only hidden and a gate sound played; no handler or counter is
                        // touched here.
                        case "key":
                        collision.gameObject.SetActive(false);
                        SoundManager.instance.playOnce(SoundManager.AudioSourceType.GATE);
                        break;
                        case "fire":
                        checkIfPlayerColliderIsNull();
                        new FireHandler(collision, playerController, damageMap, playerLive, playerAnimator);
                        break;
                    }
                }
            }
            else if (collision.gameObject.CompareTag(COIN))
            {
                // coins remembers every coin transform already paid out, so the same coin object
                // pays 200 at most once for the life of this component, even if it is re-enabled
                // and touched again.
                if (!coins.Contains(collision.transform))
                {
                    coins.Add(collision.transform);
                    coinsController.addAmount(200);
                    SoundManager.instance.playOnce(SoundManager.AudioSourceType.COIN);
                }
                // The money particle is started only when idle, so coins collected while it shows
                // do not restart its 0.7 second display.
                if (!moneyParticle.activeSelf)
                {
                    moneyParticle.SetActive(true);
                    StartCoroutine(CoroutineUtils.isActiveAfterTime(moneyParticle, .7f));
                }
                collision.gameObject.SetActive(false);
            }
            /**Colider dintre player si Power Up*/
            else if (collision.gameObject.CompareTag(ADD_ON))
            {
                // The pickup's collider and sprite are disabled before dispatch so it cannot fire
                // again; a name matching no case below still gets the particle and sound but
                // grants nothing.
                disableAfterCollision();
                PropertyChanger.disableColliderAndSprite(collision.gameObject);
                //Activam particula de player
                addOnPlayerParticle.SetActive(true); 
                StartCoroutine(CoroutineUtils.isActiveAfterTime(addOnPlayerParticle, 1f));
                SoundManager.instance.playOnce(SoundManager.AudioSourceType.ADD_ON);
                switch (collision.gameObject.name)
                {
                    case DESTROY_POWER_UP:
                    destroyMode.onPowerUp(collision.gameObject);
                    break;
                    case SWAP_GRAVITY_POWER_UP:
                    swapGravity.onPowerUp(collision.gameObject);
                    break;
                    case COIN_MAGNES_POWER_UP:
                    coinMagnes.onPowerUp(collision.gameObject);
                    break;
                    case LIVE_POWER_UP:
                    livePowerUp.onPowerUp(collision.gameObject);
                    break;
                    case TIME_POWER_UP:
                    timePowerUp.onPowerUp(collision.gameObject);
                    break;
                    case SPEED_POWER_UP:
                    speedPowerUp.onPowerUp(collision.gameObject);
                    break;
                }
            }
            else if (collision.gameObject.CompareTag(MAGNETIC))
            {
                // Magnetic triggers matter only in destroy mode, where they go to destroyMode like
                // obstacles; otherwise the overlap does nothing.
                if (destroyMode.getEnable())
                {
                    destroyMode.onObstacle(collision.transform);
                }
            }
        }
    }
    /// <summary>
    /// Ends the running effect before a new one starts. The delegate's Target is the object whose
    /// method it calls; when that is a CollisionHandler, its player alpha is first set back to 1,
    /// then the delegate is cleared. Does nothing when no effect is running.
    /// </summary>
    private void checkIfPlayerColliderIsNull()
    {
        if (playerCollider == null)
        {
            return;
        }
        /** Remove player alpha if obstacle hasn't destroyed him **/
        var instance = playerCollider.Target;
        System.Type targetType = instance.GetType();
        if(targetType == typeof(CollisionHandler)) {
            ((CollisionHandler)instance).setAlphaOnPlayerComponent(1f);
        }
        playerCollider = null;
    }

    /// <summary>
    /// Reopens collisions after 0.1 second. When GameController.enableCouritine is false the
    /// coroutine ends at once without resetting the flag, so enableCollision stays false.
    /// </summary>
    IEnumerator makeEnableAfterTime()
    {
        if (GameController.enableCouritine == true)
        {//Check for GameController in Editor
            yield return new WaitForSeconds(.1f);
            enableCollision = true;
        }
    }

    private bool enableCollision = true;

    /// <summary>
    /// Each call starts its own coroutine, so overlapping calls each set the flag back after their
    /// own 0.1 second.
    /// </summary>
    private void disableAfterCollision()
    {
        enableCollision = false;
        StartCoroutine(makeEnableAfterTime());
    }
}
