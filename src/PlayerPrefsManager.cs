/*
 * Static wrapper over Unity PlayerPrefs that stores level progress, the coin balance, shop
 * selections, sound settings and counters. Level progress and shop choices are saved as JSON
 * strings built by JsonUtility from Summary and ShopResultPlayerPrefs, and every shop write
 * rereads, edits and rewrites the whole list. Reads rely on PlayerPrefs returning 0 or an empty
 * string for missing keys, both to detect the first run and to fall back to defaults.
 */
using UnityEngine;

using System.Linq;
using System.Collections.Generic;

public static class PlayerPrefsManager
{
    /// <summary>
    /// Changing any of these key names makes values saved under the old name unreachable.
    /// </summary>
    private static readonly string FIRST_LOADING = "firstLoading";              /* First Load*/
    private static readonly string LEVEL_UNLOCKED = "unlockedLevel";            /* Which level it's unlocked*/
    private static readonly string LEVEL_STATUS = "levelStatus";                /* Which level the player is at, used in continue mode */
    private static readonly string NUMBER_OF_GAME = "numberOfGame";              /* Number of game -> Ads*/
    private static readonly string NUMBER_OF_COINS = "numberOfCoins";            // Number Of Coins
    private static readonly string EMPTY = string.Empty;
    private static readonly string SHOP_RESULTS = "shopResults";                // Items saved in shop -> items selected
    private static readonly string MUSIC_STYLE = "musicStyle";
    private static readonly string MUSIC_VOLUME = "musicVolume";
    private static readonly string ROBOT_CAP = "robotCap";
    private static readonly string GAME_ADS = "gameAds";
    private static readonly string NUMBER_OF_STARTS = "numberOfStarts";

    /// <summary>
    /// A missing firstLoading key reads as 0, so the first run builds a fresh summary and saves it;
    /// later runs load the saved summary into BesidesScene.summary.
    /// </summary>
    public static void onFirstLoad()
    {
        /**First save an empty summary -> Use it to check for new worlds or new levels **/
        /**When will be a new world insert a empty row into summary*/
        if (PlayerPrefs.GetInt(FIRST_LOADING) == 0)
        {
            PlayerPrefs.SetInt(FIRST_LOADING, 1);
            BesidesScene.initializeSummaryObject();
            setLevelStats(BesidesScene.summary);
        }
        else
        {
            BesidesScene.summary = getLevelStats();
        }
    }

    /* Functions for each level if it is unlocked or not */
    public static int checkWhichLevelIsUnlocked(int world)
    {
        // The key joins the world number and unlockedLevel, so world 2 gives 2unlockedLevel; a
        // missing key reads as 0 and is reported as level 1.
        string levelWorld = world + LEVEL_UNLOCKED;
        int x = PlayerPrefs.GetInt(levelWorld);
        if (x != 0)
        {
            return x;
        }
        else
        {
            return 1;
        }
    }

    public static void setUnlockedLevel(int world, int level)
    {
        string levelWorld = world + LEVEL_UNLOCKED;
        PlayerPrefs.SetInt(levelWorld, level);
    }
    /* Functions for level stats */
    public static Summary getLevelStats()
    {
        // An empty stored string means no summary was saved yet, so a new one is built, persisted
        // and returned instead of being parsed.
        string x = PlayerPrefs.GetString(LEVEL_STATUS);
        if (x.Equals(EMPTY))
        {
            BesidesScene.initializeSummaryObject();
            setLevelStats(BesidesScene.summary);
            return BesidesScene.summary;
        }
        else
        {
            return JsonUtility.FromJson<Summary>(x);
        }
    }

    public static void setLevelStats(Summary summary)
    {
        string levelStatus = JsonUtility.ToJson(summary);
        PlayerPrefs.SetString(LEVEL_STATUS, levelStatus);
    }

    public static void updateNumberOfGame()
    {
        int numberOfGame = getNumberOfGame() + 1;
        PlayerPrefs.SetInt(NUMBER_OF_GAME, numberOfGame);
    }

    public static int getNumberOfGame()
    {
        return PlayerPrefs.GetInt(NUMBER_OF_GAME);
    }

    // Get number of coins
    public static int getNumberOfCoins()
    {
        return PlayerPrefs.GetInt(NUMBER_OF_COINS);
    }

    public static void addNumberOfCoins(int coins)
    {
        // The amount is not checked, so a negative value also lowers the balance.
        int numberOfCoins = PlayerPrefs.GetInt(NUMBER_OF_COINS) + coins;
        PlayerPrefs.SetInt(NUMBER_OF_COINS, numberOfCoins);        
    }

    public static void subtrackNumberOfCoins(int coins)
    {
        // Throws ArgumentException before writing when the balance would drop below zero, for
        // example 150 - 200 = -50, so the stored balance stays unchanged.
        int numberOfCoins = PlayerPrefs.GetInt(NUMBER_OF_COINS) - coins;
        if (numberOfCoins < 0) {
            throw new System.ArgumentException("Cannot subtract coins because you don't have enough coin balance");
        }
        PlayerPrefs.SetInt(NUMBER_OF_COINS, numberOfCoins);
    }

    // Shop Sectio -> results
    public static ShopResultPlayerPrefs getShopResult()
    {
        string shopResults = PlayerPrefs.GetString(SHOP_RESULTS);
        if (shopResults.Equals(EMPTY))
        {
            return new ShopResultPlayerPrefs(new List<ShopItemPlayerPrefs>());
        }
        else
        {
            return JsonUtility.FromJson<ShopResultPlayerPrefs>(shopResults);
        }
    }

    /**
     * Get / Save -> In shop
     */
    public static string getButtonResult(ShopButton shopButton)
    {
        // Items are identified as BodyPart_OutfitName; the first stored item with that name
        // supplies the state, and NOT_PRECISED means no item is stored.
        string name = string.Format("{0}_{1}", shopButton.BodyPart.ToString(), shopButton.OutfitName.ToString());
        ShopResultPlayerPrefs shopResult = getShopResult();
        List<ShopItemPlayerPrefs> result = shopResult.items.Where(e => e.name.Equals(name)).ToList();
        if (result.Count > 0)
        {
            return result[0].state;
        }
        else
        {
            return "NOT_PRECISED";
        }
    }

    /**
     * Get / Save -> In shop
     */
    public static void saveButtonResult(ShopButton shopButton, string state)
    {
        string name = string.Format("{0}_{1}", shopButton.BodyPart.ToString(), shopButton.OutfitName.ToString());
        ShopResultPlayerPrefs shopResult = getShopResult();
        List<ShopItemPlayerPrefs> result = shopResult.items.Where(e => e.name.Equals(name)).ToList();
        //Remove 
        if ("SELECTED".Equals(state))
        {
            // Selection is exclusive per body part: every SELECTED item whose name matches the
            // body part before its first underscore becomes EMPTY. With Head_Red selected, for
            // example, selecting Head_Blue resets Head_Red and then marks Head_Blue SELECTED.
            List<ShopItemPlayerPrefs> selectedButtons = shopResult.items.Where(e => e.state.Equals(state)).Where(e => e.name.Substring(0, e.name.IndexOf("_")).Equals(shopButton.BodyPart.ToString())).ToList();
            if (selectedButtons.Count > 0)
            {
                foreach (ShopItemPlayerPrefs selectedButton in selectedButtons)
                {
                    selectedButton.state = "EMPTY";
                }
            }
        }

        //Add new name to state
        if (result.Count <= 0)
        {
            // New names are appended; an existing item is updated through result[0], which is the
            // same object held in shopResult.items, so the change reaches the JSON written below.
            ShopItemPlayerPrefs shopItem = new ShopItemPlayerPrefs
            {
                name = name,
                state = state
            };
            shopResult.items.Add(shopItem);
        }
        else
        {
            result[0].state = state;
        }
        string json = JsonUtility.ToJson(shopResult);
        PlayerPrefs.SetString(SHOP_RESULTS, json);
    }

    /** Setting sounds **/
    public static void setMusicStyle(int musicStyle)
    {
        // Only styles 0 and 1 are stored; any other value is ignored without error.
        if (musicStyle == 0 || musicStyle == 1)
        {
            PlayerPrefs.SetInt(MUSIC_STYLE, musicStyle);
        }
    }

    public static void setMusicVolume(float musicVolume)
    {
        // Volume is clamped to 0..100 and reads back as 100 when it was never set.
        PlayerPrefs.SetFloat(MUSIC_VOLUME, Mathf.Clamp(musicVolume, 0, 100));
    }

    public static void setRobotCap(int cap)
    {
        PlayerPrefs.SetInt(ROBOT_CAP, cap);
    }

    public static int getMusicStyle()
    {
        return PlayerPrefs.GetInt(MUSIC_STYLE, 0);
    }

    public static float getMusicVolume()
    {
        return PlayerPrefs.GetFloat(MUSIC_VOLUME, 100);
    }

    public static int getRobotCap()
    {
        return PlayerPrefs.GetInt(ROBOT_CAP, 0);
    }

    public static void setGameAds(int ads)
    {
        PlayerPrefs.SetInt(GAME_ADS, ads);
    }

    public static int getGameAds()
    {
        return PlayerPrefs.GetInt(GAME_ADS, 0);
    }

    public static void incrementNumberOfStarts()
    {
        int numberOfStarts = PlayerPrefs.GetInt(NUMBER_OF_STARTS, 0) + 1;
        PlayerPrefs.SetInt(NUMBER_OF_STARTS, numberOfStarts);
    }

    public static int getNumberOfStarts()
    {
        return PlayerPrefs.GetInt(NUMBER_OF_STARTS, 0);
    }
}
