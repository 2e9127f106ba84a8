/*
 * Turns finished touches in the main menu into actions. Each frame, onUpdate raycasts every touch
 * through the main camera. On release it dispatches the hit object by tag and name to MenuMover,
 * SelectWorld, LevelButtons, scene loads or external links, then advances world-slider animation.
 * While the rate prompt is active, any tap closes it instead.
 */
using UnityEngine;

/**
 * Menu touch manager.
 * This class manages all touchs in main menu.
 * */
public class MenuTouchManager
{
    //buttons
    private const string PLAY = "Play";
    private const string OPTIONS = "Options";
    private const string SHOP = "Shop";
    private const string ONLINE = "Online";
    private const string BUTTON = "button";
    /// <summary>
    /// Equals the tag LevelButtons gives unlocked level buttons.
    /// </summary>
    private const string LEVEL = "level";
    private const string FIRST_WORLD = "firstWorld";
    private const string SECOND_WORLD = "secondWorld";
    private const string THIRD_WORLD = "thirdWorld";
    private const string WORLD_LEFT = "worldLeft";
    private const string WORLD_RIGHT = "worldRight";
    private const string LEVEL_BACK = "levelBack";
    private const string WORLD_BACK = "worldBack";
    private const string LIKE = "likeButton";
    private const string UNBLOCK = "unblock";
    private const string RATE = "rate";

    private MenuMover menuMover;
    private SelectWorld selectWorld;
    private LevelButtons levelButtons;
    
    /// <summary>
    /// Set by enableRating and cleared by the next tap, whatever it hits.
    /// </summary>
    private bool isRateWindow;
    public MenuTouchManager(MenuMover menuMover, SelectWorld selectWorld, LevelButtons levelButtons)
    {
        this.menuMover = menuMover;
        this.selectWorld = selectWorld;
        this.levelButtons = levelButtons;
    }

    public void onUpdate()
    {
        // Input is handled before selectWorld.onUpdate, so a world-arrow tap starts animating in
        // the same frame.
        onTouchEvent();
        unityOnTouchEventMouse();
        selectWorld.onUpdate();
    }

    private void onTouchEvent()
    {
        if (Input.touchCount > 0)
        {
            Touch[] touches = Input.touches;
            for (int i = 0; i < touches.Length; i++)
            {
                // A zero-direction 2D raycast acts as a point query, returning the collider under
                // the finger, if any.
                Vector3 touchPosition = Camera.main.ScreenToWorldPoint(Input.GetTouch(i).position);
                Vector2 touchRaycast = new Vector2(touchPosition.x, touchPosition.y);
                Vector2 direction = Vector2.zero;
                RaycastHit2D hit = Physics2D.Raycast(touchRaycast, direction);

                Touch currentTouch = Input.GetTouch(i);

                switch (currentTouch.phase)
                {
                    case TouchPhase.Began:
                        break;
                    case TouchPhase.Stationary:
                    case TouchPhase.Moved:
                        break;
                    // Only the release acts, so a tap fires once when the finger lifts; each
                    // finger that lifts in the frame is handled separately.
                    case TouchPhase.Ended:
                        if (hit)
                        {
                            resolveOnClick(hit.transform);
                        }
                        break;
                }
            }
        }
    }

    private void unityOnTouchEventMouse()
    {
    }

    private void resolveOnClick(Transform hit)
    {
        if (!isRateWindow)
        {
            resolveOnClickWhenRateIsDisabled(hit);
        }
        else
        {
            SoundManager.instance.playOnce(SoundManager.AudioSourceType.BUTTON);
            // Both branches play the button sound and close the rate prompt; only a tap on the
            // rate object also opens an external page.
            if(hit.name.Equals(RATE))
            {
                string country = string.Empty;
                country = "market://details?id=com.norredor.myrobot";
                Application.OpenURL(country);
                isRateWindow = false;
                RateService.getInstance.turnOffRating();
            }
            else
            {
                isRateWindow = false;
                RateService.getInstance.turnOffRating();
            }
        }
    }

    private void resolveOnClickWhenRateIsDisabled(Transform hit)
    {
        // Objects tagged "button" are dispatched by name; a name matching no case only plays the
        // sound.
        if (hit.CompareTag(BUTTON))
        {
            SoundManager.instance.playOnce(SoundManager.AudioSourceType.BUTTON);
            switch (hit.name)
            {
                case PLAY:
                    menuMover.changeMenu(MenuMover.MenuState.WORLD_CHOICE);
                    break;
                case OPTIONS:
                    SceneAnimator.loadLevel(2, 1f, 1f, Color.black);
                    break;
                case ONLINE:
                    break;
                case SHOP:
                    SceneAnimator.loadLevel(3, 1f, 1f, Color.black);
                    break;
                // The world number is stored for the level scene, the menu slides to the level
                // screen, and LevelButtons shows that world's panel.
                case FIRST_WORLD:
                    BesidesScene.worldNumber = 1;
                    menuMover.changeMenu(MenuMover.MenuState.LEVEL_CHOICE);
                    levelButtons.resolveButtons(1);
                    break;
                case SECOND_WORLD:
                    BesidesScene.worldNumber = 2;
                    menuMover.changeMenu(MenuMover.MenuState.LEVEL_CHOICE);
                    levelButtons.resolveButtons(2);
                    break;
                case THIRD_WORLD:
                    BesidesScene.worldNumber = 3;
                    menuMover.changeMenu(MenuMover.MenuState.LEVEL_CHOICE);
                    levelButtons.resolveButtons(3);
                    break;
                case UNBLOCK:
                    // unblockNextLevel is passed as the callback with the control's parent. The
                    // parent is hidden at once so it cannot be tapped again, and resolveButtons
                    // shows it again while fewer than 40 levels are open.
                    AdsUtil.showNextLevelVideoFromMainMenu(levelButtons.unblockNextLevel, hit.parent.gameObject);
                    hit.parent.gameObject.SetActive(false);
                    break;
                case WORLD_LEFT:
                    selectWorld.moveToLeft();
                    break;
                case WORLD_RIGHT:
                    selectWorld.moveToRight();
                    break;
                case LEVEL_BACK:
                    menuMover.changeMenu(MenuMover.MenuState.WORLD_CHOICE);
                    break;
                case WORLD_BACK:
                    menuMover.changeMenu(MenuMover.MenuState.MAIN);
                    break;
                case LIKE:
                    Application.OpenURL("fb://page/1000000000000000");
                    break;
            }
        }
        else if (hit.CompareTag(LEVEL))
        {
            // The button name "3_12" gives level 12; the world was stored when the world was
            // chosen.
            BesidesScene.levelNumber = int.Parse(hit.name.Substring(2));
            SceneAnimator.loadLevel(1, 1f, 1f, Color.black);
        }
    }

    public void enableRating()
    {
        isRateWindow = true;
    }
}
