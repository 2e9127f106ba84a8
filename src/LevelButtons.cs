/*
 * Builds the level-select grids for three worlds, 40 buttons each, and keeps their unlocked state
 * in sync with saved progress. The constructor reads the unlocked counts and star summary from
 * PlayerPrefsManager. For each world it loads that world's sprite set into shared fields, then has
 * init lay out a 10×4 grid through generateButton, generateText and generateStars. resolveButtons
 * records the chosen world, shows its panel and background, and moves the others aside.
 * unblockNextLevel reads that recorded world, so resolveButtons must run before it.
 */
using System.Collections.Generic;
using UnityEngine;
/**
 * This class initiate level buttons.
 * */
public class LevelButtons
{
    /// <summary>
    /// Same string that MenuTouchManager checks to treat a tapped object as a playable level, so
    /// only unlocked buttons get it.
    /// </summary>
    private const string TAG = "level";
    private const float DIM = 1.04f;
    private MenuObjects menuObjects;
    /// <summary>
    /// Cached unlocked-level counts per world, filled at construction and raised by
    /// unblockNextLevel; getUnlockedLevel picks one by world number.
    /// </summary>
    private int playerPrefsUnlockedLevelWorld1;
    private int playerPrefsUnlockedLevelWorld2;
    private int playerPrefsUnlockedLevelWorld3;
    private List<GameObject> buttonPanels = new List<GameObject>();
    private List<GameObject> backgrounds = new List<GameObject>();
    /// <summary>
    /// Buttons keyed by their "world_level" name so unblockNextLevel can find one; each pair is
    /// generated once, so Add never meets a duplicate key.
    /// </summary>
    private Dictionary<string, GameObject> levelButtons = new Dictionary<string, GameObject>();
    /// <summary>
    /// Set only by resolveButtons; unblockNextLevel uses it to pick the world and the dictionary
    /// key.
    /// </summary>
    private int worldNumber;

    //menu body
    private Sprite unlockedLevel;
    /// <summary>
    /// These sprite fields hold the set of whichever world is being built: the constructor
    /// overwrites them before each init call, and unblockNextLevel reads sprites from menuObjects
    /// instead.
    /// </summary>
    private Sprite lockedLevel;
    private Sprite shadowStar;
    private Sprite star;
    private Font font;
    private GameObject unblockLevel;

    public LevelButtons(MenuObjects menuObjects)
    {
        Summary levelStats = PlayerPrefsManager.getLevelStats();
        GameObject buttonPanel = menuObjects.buttonPanel;
        // Must run before the loop, because generateButton reads these cached counts to decide
        // locked or unlocked.
        initPlayerPrefsUnlockedLevels();
        font = Fonts.getFontFromResources("impact");

        for (int worldNumber = 1; worldNumber <= 3; worldNumber++)
        {
            LevelButtonComponents levelButtonComponents = getLevelButtonComponent(worldNumber, menuObjects);
            // Assigned before init so the buttons and stars built next use this world's sprites.
            this.unlockedLevel = levelButtonComponents.unlocked;
            this.lockedLevel = levelButtonComponents.locked;
            this.shadowStar = levelButtonComponents.shadowStar;
            this.star = levelButtonComponents.star;
            buttonPanels.Add(init(worldNumber, levelStats));
            buttonPanels[worldNumber - 1].transform.parent = buttonPanel.transform;
            // Setting localPosition after parenting places all three panels at the parent's
            // origin; changeBackgroundAndPanelPosition later separates them.
            buttonPanels[worldNumber - 1].transform.localPosition = Vector3.zero;
        }
        // Background index order matches buttonPanels: world n sits at index n - 1.
        backgrounds.Add(menuObjects.level1.word);
        backgrounds.Add(menuObjects.level2.word);
        backgrounds.Add(menuObjects.level3.word);
        this.unblockLevel = menuObjects.unblockLevel;
        this.menuObjects = menuObjects;
    }

    private void initPlayerPrefsUnlockedLevels()
    {
        playerPrefsUnlockedLevelWorld1 = PlayerPrefsManager.checkWhichLevelIsUnlocked(1);
        playerPrefsUnlockedLevelWorld2 = PlayerPrefsManager.checkWhichLevelIsUnlocked(2);
        playerPrefsUnlockedLevelWorld3 = PlayerPrefsManager.checkWhichLevelIsUnlocked(3);
    }

    /// <summary>
    /// Creates one world's panel and fills it row by row with 40 buttons, registering each in
    /// levelButtons.
    /// </summary>
    private GameObject init(int worldNumber, Summary summary)
    {
        GameObject buttonPanel = new GameObject("panel" + worldNumber);
        Vector3 buttonPanelPosition;
        switch (worldNumber)
        {
            case 1: buttonPanelPosition = Vector3.zero; break;
            case 2: buttonPanelPosition = new Vector3(0, 7.2f, 0); break;
            case 3: buttonPanelPosition = new Vector3(0, -7.2f, 0); break;
            default: buttonPanelPosition = Vector3.zero; break;
        }

        const int levelsNumber = 40;
        const int levelsOnRow = 10;
        const int levelsRow = levelsNumber / levelsOnRow;
        const float rowDimension = 1.14f;
        for (int i = 0; i < levelsRow; i++)
        {
            for (int j = 0; j < levelsOnRow; j++)
            {
                // Level numbers run left to right, top to bottom; for example i = 2, j = 4 gives
                // level 25 at x = -5.13 + 4 × 1.14 = -0.57, y = 1.71 - 2 × 1.14 = -0.57.
                int number = j + 1 + i * levelsOnRow;
                Vector3 position = new Vector3(-5.13f + j * rowDimension, 1.71f - 1.14f * i);
                GameObject button = generateButton(number, position, worldNumber, summary);
                button.transform.parent = buttonPanel.transform;
                this.levelButtons.Add(button.name, button);
            }
        }
        buttonPanel.transform.position = buttonPanelPosition;
        return buttonPanel;
    }

    private LevelButtonComponents getLevelButtonComponent(int world, MenuObjects menuObjects)
    {
        switch (world)
        {
            case 1: return menuObjects.level1;
            case 2: return menuObjects.level2;
            case 3: return menuObjects.level3;
            default: return null;
        }
    }

    private GameObject generateButton(int number, Vector3 position, int worldNumber, Summary summary)
    {
        // A level counts as unlocked when its number is at most the world's count; with a count of
        // 5, levels 1–5 get the unlocked sprite, collider, tag, number and stars, and levels 6–40
        // only the locked sprite.
        int unlockedLevels = getUnlockedLevel(worldNumber);

        string name = worldNumber + "_" + number;
        GameObject button = new GameObject(name);
        SpriteRenderer levelRenderer = button.AddComponent<SpriteRenderer>();
        button.transform.localPosition = position;

        if (unlockedLevels >= number)
        {
            levelRenderer.sprite = unlockedLevel;
            CircleCollider2D levelCollider = button.AddComponent<CircleCollider2D>();
            // Collider radius is half the sprite's world width, so the tap area matches the drawn
            // circle. Locked buttons get no collider, so the touch raycast never hits them.
            levelCollider.radius = levelRenderer.sprite.bounds.size.x / 2;
            button.tag = TAG;
            generateText(button, number, unlockedLevels);
            generateStars(button, summary, worldNumber, number);
        }
        else
        {
            levelRenderer.sprite = lockedLevel;
        }
        return button;
    }

    private void generateStars(GameObject parentButton, Summary summary, int worldNumber, int levelNumber)
    {
        // Indexes the summary by world - 1 and level - 1, so the saved stats must hold entries for
        // every world and level drawn.
        WorldJson worldPlayerPref = summary.worlds[worldNumber - 1];
        int stars = worldPlayerPref.levels[levelNumber - 1].stars;
        // Any star count other than 1, 2 or 3, including 0, falls to the default and draws three
        // shadow stars.
        switch (stars)
        {
            case 3:
                generateStar("leftStar", new Vector3(-0.35f, -0.2f), parentButton, true);
                generateStar("middleStar", new Vector3(0, -0.45f), parentButton, true);
                generateStar("rightStar", new Vector3(0.35f, -0.2f), parentButton, true);
                break;
            case 2:
                generateStar("leftStar", new Vector3(-0.35f, -0.2f), parentButton, true);
                generateStar("middleStar", new Vector3(0, -0.45f), parentButton, true);
                generateStar("rightStar", new Vector3(0.35f, -0.2f), parentButton, false);
                break;
            case 1:
                generateStar("leftStar", new Vector3(-0.35f, -0.2f), parentButton, true);
                generateStar("middleStar", new Vector3(0, -0.45f), parentButton, false);
                generateStar("rightStar", new Vector3(0.35f, -0.2f), parentButton, false);
                break;
            default:
                generateStar("leftStar", new Vector3(-0.35f, -0.2f), parentButton, false);
                generateStar("middleStar", new Vector3(0, -0.45f), parentButton, false);
                generateStar("rightStar", new Vector3(0.35f, -0.2f), parentButton, false);
                break;
        }
    }

    private GameObject generateStar(string name, Vector3 position, GameObject parentButton, bool isActive)
    {
        GameObject star = new GameObject(name);
        SpriteRenderer starRenderer = star.AddComponent<SpriteRenderer>();
        if (isActive)
        {
            starRenderer.sprite = this.star;
        }
        else
        {
            starRenderer.sprite = shadowStar;
        }
        // A higher sorting order than the button's renderer keeps the stars drawn on top of it.
        starRenderer.sortingOrder = 10;
        star.transform.parent = parentButton.transform;
        star.transform.localPosition = position;
        star.transform.localScale = new Vector3(0.15f, 0.15f, 1f);
        return star;
    }

    private void generateText(GameObject button, int number, int unlockedLevelsNumber)
    {
        // unblockNextLevel passes the same value for both arguments, so the text is always created
        // on that path.
        if (unlockedLevelsNumber >= number)
        {
            GameObject text = new GameObject("text");
            text.transform.SetParent(button.transform);
            TextMesh textMesh = text.AddComponent<TextMesh>();
            text.GetComponent<MeshRenderer>().material = font.material;
            textMesh.font = font;
            textMesh.fontSize = 90;
            textMesh.anchor = TextAnchor.MiddleCenter;
            // Drops the "w_" prefix of the button name, so "2_17" shows "17"; this relies on the
            // world number being one digit.
            textMesh.text = button.name.Substring(2);
            text.transform.localScale = new Vector3(0.05f, 0.05f);
            // z of -1 puts the number in front of the button sprite.
            text.transform.localPosition = new Vector3(0f, 0f, -1f);
        }
    }

    private int getUnlockedLevel(int worldNumber)
    {
        switch (worldNumber)
        {
            case 1: return playerPrefsUnlockedLevelWorld1;
            case 2: return playerPrefsUnlockedLevelWorld2;
            case 3: return playerPrefsUnlockedLevelWorld3;
        }
        // An unknown world yields 0, which makes every one of its buttons locked.
        return 0;
    }

    /// <summary>
    /// Records the world that unblockNextLevel will use, then shows that world's panel.
    /// </summary>
    public void resolveButtons(int worldNumber)
    {
        this.worldNumber = worldNumber;
        changeBackgroundAndPanelPosition(worldNumber);
    }

    /**
     * Background and the panel with buttons are moving between worlds. 
     * There are three pictures with backgrounds and three panels with buttons.
     * This method finds which one should it move and which one not.
     * */
    private void changeBackgroundAndPanelPosition(int worldNumber)
    {
        // The chosen world's background and panel go to the origin, and the other two are parked
        // at y = 7.2.
        for (int i = 0; i < 3; i++)
        {
            if (worldNumber - 1 == i)
            {
                backgrounds[i].transform.localPosition = Vector3.zero;
                buttonPanels[i].transform.localPosition = Vector3.zero;
            }
            else
            {
                backgrounds[i].transform.localPosition = new Vector3(0, 7.2f, 0);
                buttonPanels[i].transform.localPosition = new Vector3(0, 7.2f, 0);
            }
        }

        // The unblock control is hidden once all 40 levels are open, so unblockNextLevel is not
        // offered a 41st level.
        if (getUnlockedLevel(worldNumber) >= 40)
        {
            unblockLevel.SetActive(false);
        }
        else
        {
            unblockLevel.SetActive(true);
        }
    }

    public void unblockNextLevel(GameObject button)
    {
        // Example: world 2 with 7 unlocked becomes 8, and the button looked up is "2_8".
        int currentUnlockedLevel = getUnlockedLevel(worldNumber) + 1;
        PlayerPrefsManager.setUnlockedLevel(worldNumber, currentUnlockedLevel);
        // Stats are reloaded after the new count is saved, so generateStars reads the current
        // summary.
        Summary levelStats = PlayerPrefsManager.getLevelStats();

        GameObject unlockedButton = levelButtons[worldNumber + "_" + currentUnlockedLevel];
        SpriteRenderer buttonRenderer = unlockedButton.GetComponent<SpriteRenderer>();
        switch(worldNumber)
        {
            case 1:
                buttonRenderer.sprite = menuObjects.level1.unlocked;
                playerPrefsUnlockedLevelWorld1 = currentUnlockedLevel;
                break;
            case 2:
                buttonRenderer.sprite = menuObjects.level2.unlocked;
                playerPrefsUnlockedLevelWorld2 = currentUnlockedLevel;
                break;
            // Covers world 3 and any other world number.
            default:
                buttonRenderer.sprite = menuObjects.level3.unlocked;
                playerPrefsUnlockedLevelWorld3 = currentUnlockedLevel;
                break;
        }

        // Repeats the unlocked branch of generateButton on the existing locked button so it
        // becomes tappable in place.
        CircleCollider2D levelCollider = unlockedButton.AddComponent<CircleCollider2D>();
        levelCollider.radius = buttonRenderer.sprite.bounds.size.x / 2;
        unlockedButton.tag = TAG;
        generateText(unlockedButton, currentUnlockedLevel, currentUnlockedLevel);
        generateStars(unlockedButton, levelStats, worldNumber, currentUnlockedLevel);
    }
}
