/*
 * Unity component that sets up the main menu scene and drives its helpers each frame. On the first
 * load in a process, Awake runs the one-time preference and ads setup. It then applies music
 * settings, shows the coin count, dresses the player, and builds LevelButtons, MenuMover and
 * SelectWorld. It hands these to MenuTouchManager. Update advances menu sliding and touch
 * handling, and LateUpdate advances the outfit. Other code reaches it through the lazily located
 * static instance.
 */
using UnityEngine;
using UnityEngine.UI;

/** 
 * This class manages main menu.
 * It has manager for specific tasks: 
 * level buttons initialization, menu moving, world selection, frames and such things.
 * The MenuController utilizes a singleton pattern.
 * */
public class MenuController : MonoBehaviour
{
    private static readonly object padlock = new object();
    private static MenuController INSTANCE;

    public GameObject playerPrefsSecurity;
    public GameAreaObjects gameAreaObjects;
    public MenuObjects menuObjects;
    private MenuMover menuMover;
    private MenuTouchManager menuTouchManager;
    private SelectWorld selectWorld;
    private OutfitService outfitService;
    private OptionSoundManager optionSoundManager;

    private void Awake()
    {
        // BesidesScene.firstLoading is cleared here, so this block runs once per process even when
        // the menu scene is loaded again.
        if (BesidesScene.firstLoading)
        {
            PlayerPrefsManager.onFirstLoad();
            AdsUtil.init();
            BesidesScene.firstLoading = false;
            PlayerPrefsManager.incrementNumberOfStarts();
        }
        optionSoundManager = new OptionSoundManager(menuObjects.audioSourcesGo);
        optionSoundManager.chooseMusicStyle(PlayerPrefsManager.getMusicStyle());
        optionSoundManager.setVolume(PlayerPrefsManager.getMusicVolume());
        menuObjects.coinText.text = PlayerPrefsManager.getNumberOfCoins().ToString();
        // A high sorting order keeps the coin count drawn above the menu sprites.
        menuObjects.coinText.GetComponent<MeshRenderer>().sortingOrder = 120;
        outfitService = new OutfitService(gameAreaObjects.playerPubilcComponents.player.transform);
        outfitService.initializeOutfit();

        // LevelButtons is kept only through MenuTouchManager, so it has to be built before the
        // touch manager that receives it.
        LevelButtons levelButtons = new LevelButtons(menuObjects);
        menuMover = new MenuMover(menuObjects);
        selectWorld = new SelectWorld(menuObjects);
        menuTouchManager = new MenuTouchManager(menuMover, selectWorld, levelButtons);
        // Keeps the playerPrefsSecurity object alive across the scene loads that the menu starts.
        DontDestroyOnLoad(playerPrefsSecurity);
    }

    private void Update()
    {
        // Menu sliding advances before input, so a tap handled this frame starts its slide on the
        // next.
        menuMover.onUpdate();
        menuTouchManager.onUpdate();
    }

    private void LateUpdate()
    {
        outfitService.lateUpdate();
    }

    /**
     * Singleton pattern.
     * */
    public static MenuController getInstance
    {
        get
        {
            // The first call finds the scene's MenuController and caches it; if none exists, null
            // is returned and the search repeats on the next call.
            lock (padlock)
            {
                if (INSTANCE == null)
                {
                    INSTANCE = FindObjectOfType(typeof(MenuController)) as MenuController;
                }
                return INSTANCE;
            }
        }
    }

    public MenuTouchManager getMenuTouchManager()
    {
        return menuTouchManager;
    }
}
