/*
 * Scene entry point for a level. Awake resets static flags, picks the world and level, loads the
 * level through LevelLoader and builds the controllers in dependency order, then wires them into
 * PauseController. Update drives the gameplay controllers in a fixed order while onUpdate is true,
 * and otherwise only the requirements screen. FixedUpdate drives physics and LateUpdate drives
 * camera, background and outfit. Other code reaches the controllers through the static getInstance
 * lookup and the getters.
 */
using UnityEngine;

public class GameController : MonoBehaviour
{
    /// <summary>
    /// Scene references handed to almost every controller built in Awake.
    /// </summary>
    public GameAreaObjects gameAreaObjects;
    /// <summary>
    /// Coroutine host handed to PauseController for its timed waits.
    /// </summary>
    public IEnumeratorTimer iEnumeratorTimer;
    private GameEvent gameEvent;
    /// <summary>
    /// Selects which branch Update runs; it is public and is not set in this class.
    /// </summary>
    public bool onUpdate;
    private BackgroundController backgroundController;
    private TouchManager touchManager;

    private CameraController cameraController;
    private PlayerStats playerStats;
    private PlayerObstacleInteractionController playerController;
    private PlayerLive playerLive;
    private TimeController timeController;
    private LevelLoader levelLoader;
    private ComponentController componentController;
    private PlayerAnimator playerAnimator;
    private PauseController pauseController;
    private EndGameController endGameController;
    private CoinsController coinsController;
    private RequirmentsController requirementsController;
    private PowerUpBar powerUpBar;
    private AudioSource audioSource;
    private AudioClip audioClip;
    private OutfitService outfitService;


    /// <summary>
    /// Static fields keep their values across scene loads, so initStaticVariables resets both in
    /// Awake.
    /// </summary>
    public static bool enableCouritine = true;

    public static bool endGame = false;

    void Awake()
    {
        // Stored level stats and the play count are touched before any controller is built.
        PlayerPrefsManager.getLevelStats();
        PlayerPrefsManager.updateNumberOfGame();
        initStaticVariables();
        StopAllCoroutines();
        PlayerCollidersEvents.playerCollider = null;
        Application.targetFrameRate = 60;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        cameraController = new CameraController(gameAreaObjects, 500f);
        this.playerAnimator = new PlayerAnimator(gameAreaObjects);
        // With no world or level selected, the scene falls back to world 2, level 3.
        if (BesidesScene.worldNumber == 0) BesidesScene.worldNumber = 2;
        if (BesidesScene.levelNumber == 0) BesidesScene.levelNumber = 3;
        this.backgroundController = new BackgroundController(500, BesidesScene.worldNumber, gameAreaObjects);
        // The world number picks the resource folder that LevelLoader reads the level XML from.
        string sceneName = getSceneName();
        this.levelLoader = new LevelLoader(sceneName, BesidesScene.levelNumber);
        this.requirementsController = new RequirmentsController(gameAreaObjects.requirements, levelLoader);
        this.componentController = new ComponentController(levelLoader.getObstacles(), levelLoader.getCoins(), this.gameAreaObjects.playerPubilcComponents.player.transform);
        this.pauseController = new PauseController(gameAreaObjects, this.iEnumeratorTimer);
        this.playerController = new PlayerObstacleInteractionController(gameAreaObjects, playerAnimator);
        // Needs pauseController and levelLoader already built, because its constructor reads both
        // and registers itself with the pause controller.
        this.endGameController = new EndGameController(pauseController, levelLoader, this.gameAreaObjects.playerPubilcComponents.player.transform);
        this.playerStats = new PlayerStats(gameAreaObjects, this.playerController, this.pauseController);
        coinsController = new CoinsController(playerStats);
        this.touchManager = new TouchManager(this.playerController, this.pauseController);
        this.timeController = new TimeController(this.playerStats);
        this.playerLive = new PlayerLive(playerStats, this.levelLoader.getGameType());
        this.powerUpBar = new PowerUpBar(this.gameAreaObjects.addOnsSpriteComponents);
        // Chained setters run last, once the camera, player, life and time controllers all exist.
        this.pauseController.withCameraController(this.cameraController).withPlayerController(this.playerController).withPlayerLive(this.playerLive).withTimeController(this.timeController);
        this.outfitService = new OutfitService(this.gameAreaObjects.playerPubilcComponents.player.transform);
        this.outfitService.initializeOutfit();
        this.setMainMusic();
    }

    void Update()
    {
        if (this.onUpdate)
        {
            // Ending checks run after movement and stats for the frame, and before the pause
            // controller's update.
            componentController.onUpdate();
            this.timeController.onUpdate();
            this.touchManager.onUpdate();
            this.playerAnimator.onUpdate();
            this.playerController.onUpdate();
            playerStats.onUpdate();
            this.endGameController.onUpdate();
            this.pauseController.onUpdate();
        }
        else
        {
            this.requirementsController.onUpdate();
        }
    }

    /// <summary>
    /// Physics-rate movement of the player runs apart from the per-frame Update chain.
    /// </summary>
    void FixedUpdate()
    {
        this.playerController.onFixedUpdate();
    }

    /// <summary>
    /// Runs after all Update calls, so camera and background follow the player's final position for
    /// the frame.
    /// </summary>
    void LateUpdate()
    {
        this.cameraController.lateUpdate();
        this.backgroundController.onLateUpdate();
        this.outfitService.lateUpdate();
    }

    private string getSceneName()
    {
        switch (BesidesScene.worldNumber)
        {
            case 1:
                return "main";
            case 2:
                return "desert";
            default:
                // World 3 and any other number load from "forest".
                return "forest";
        }
    }

    private void setMainMusic()
    {
        OptionSoundManager optionSoundManager = new OptionSoundManager(this.gameAreaObjects.audioSourcesGo);
        optionSoundManager.chooseMusicStyle(PlayerPrefsManager.getMusicStyle());
        optionSoundManager.setVolume(PlayerPrefsManager.getMusicVolume());
    }


    private static readonly object padlock = new object();

    /// <summary>
    /// Lazily finds the scene's GameController under a lock. Unity's overloaded == treats a
    /// destroyed object as null, so a stale reference from an earlier scene is looked up again.
    /// </summary>
    public static GameController getInstance
    {
        get
        {
            lock (padlock)
            {
                if (INSTANCE == null)
                {
                    INSTANCE = FindObjectOfType(typeof(GameController)) as GameController;
                }
                return INSTANCE;
            }
        }
    }

    void initStaticVariables()
    {
        GameController.enableCouritine = true;
        GameController.endGame = false;
    }

    public PlayerLive getPlayerLive()
    {
        return this.playerLive;
    }

    public PlayerAnimator getPlayerAnimator()
    {
        return this.playerAnimator;
    }

    public PlayerObstacleInteractionController getPlayerBaseController()
    {
        return this.playerController;
    }

    public GameObject getPlayer()
    {
        return this.gameAreaObjects.playerPubilcComponents.player;
    }

    public PlayerStats getPlayerStats()
    {
        return this.playerStats;
    }

    public PowerUpBar getpPowerUpBar()
    {
        return this.powerUpBar;
    }

    private static GameController INSTANCE;

    public GameEvent getGameEvent()
    {
        return this.gameEvent;
    }

    public void setGameEvent(GameEvent gameEvent)
    {
        this.gameEvent = gameEvent;
    }

    public ComponentController getComponentController()
    {
        return this.componentController;
    }

    public GameAreaObjects getGameAreaObjects()
    {
        return gameAreaObjects;
    }

    public TimeController getTimeController()
    {
        return timeController;
    }

    public PauseController getPauseController()
    {
        return this.pauseController;
    }

    public CoinsController getCoinController()
    {
        return this.coinsController;
    }


}
