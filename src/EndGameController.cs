/*
 * Decides how a level run ends once the player passes the level length. The constructor copies the
 * game type, length and medal thresholds from LevelLoader, works out the next world and level, and
 * registers itself with PauseController. After that, GameController calls onUpdate each frame. The
 * first frame the player's x reaches the length, the run is rated: a result fraction and a medal
 * are computed, stars are saved into the shared summary, levels are unlocked, coins are banked,
 * and PauseController receives the next world and level.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;

public class EndGameController
{
    private const float ONE_SECOND_TO_PERCENT = 0.05f;

    private enum FinalResult
    {
        GOLD,
        SILVER,
        BRONZE,
        WEAK
    }

    /// <summary>
    /// Supplies the elapsed time, life, coins and end-screen buttons, and receives the finish call.
    /// </summary>
    private PauseController pauseController;

    /// <summary>
    /// Record of this run (game type, result fraction, stars); it replaces the saved record for the
    /// level when it scores more stars.
    /// </summary>
    private LevelJson levelJson;

    private Transform player;

    /// <summary>
    /// Cleared after the first end so the rating and saving run once per controller.
    /// </summary>
    private bool enable = true;

    private GameType gameType;

    /// <summary>
    /// World x-coordinate that counts as the finish line.
    /// </summary>
    private int gameLength;

    /// <summary>
    /// For TIME_CHALANGE these are time limits where lower is better; for LIVE_CHALLENGE the same
    /// fields are minimum life scores on a 0–100 scale.
    /// </summary>
    private float goldTime;

    private float silverTime;

    private float bronzeTime;
    private int nextLevelNumber;
    private int nextWorldNumber;

    public EndGameController(PauseController pauseController, LevelLoader levelLoader, Transform player)
    {
        this.pauseController = pauseController;
        this.player = player;
        this.gameType = levelLoader.getGameType();
        this.gameLength = levelLoader.getGameLength();
        this.goldTime = levelLoader.getGoldTime();
        this.silverTime = levelLoader.getSilverTime();
        this.bronzeTime = levelLoader.getBronzeTime();
        this.levelJson = new LevelJson
        {
            gameType = this.gameType
        };
        // The next level is computed once here from BesidesScene, not at finish time.
        this.resolveNextLevel();
        this.pauseController.setEndGameController(this);
    }

    public void onUpdate()
    {
        if (!enable) return;
        // Example: with length 300, a player at x 299.9 keeps playing and one at 300.0 ends the
        // run.
        if (!(player.position.x >= (float)gameLength)) return;
        endGame();
        enable = false;
    }

    private void endGame()
    {
        resolveEndingGame();
        this.pauseController.onFinish(nextWorldNumber, nextLevelNumber);
    }

    private void updateLevelJson(float resultPercentage)
    {
        levelJson.result = resultPercentage;
    }

    /// <summary>
    /// The result starts at 1 and loses one unit per gold-time of overrun, with no clamp. With gold
    /// 20 and time 25: 1 − 5/20 = 0.75; time 40 gives 0 and time 50 gives −0.5. Other game types
    /// always record 1.
    /// </summary>
    private float calculatePlayerResult(GameType gameType)
    {
        float result;
        switch (gameType)
        {
            case GameType.TIME_CHALANGE:
                {
                    result = 1f;
                    float time = this.pauseController.getTime();
                    // At or under gold time the result stays 1.
                    if (time > this.goldTime)
                    {
                        float interval = time - this.goldTime;
                        result -= interval / this.goldTime;
                    }
                    this.updateLevelJson(result);
                    break;
                }

            default:
                result = 1f;
                this.updateLevelJson(result);
                break;
        }

        return result;
    }

    private void resolveNextLevel()
    {
        // Levels wrap after 40 and worlds after 3. For example, world 2 level 40 gives world 3
        // level 1, and world 3 level 40 gives world 1 level 1.
        int levelNumber = BesidesScene.levelNumber + 1;
        int worldNumber = BesidesScene.worldNumber;
        if (levelNumber > 40)
        {
            nextLevelNumber = 1;
            worldNumber++;
            if (worldNumber > 3)
            {
                worldNumber = 1;
            }
        }
        else
        {
            nextLevelNumber = levelNumber;
        }
        nextWorldNumber = worldNumber;
    }

    private void resolveEndingGame()
    {

        // Static flag that other code reads; GameController.Awake resets it for each new scene.
        GameController.endGame = true;
        // Runs first so levelJson.result is set before the summary is saved.
        this.calculatePlayerResult(gameType);
        switch (getFinalResult(gameType))
        {
            case FinalResult.GOLD:
                // Any medal sets the stars, shows the extra-money button and adds the run's coins
                // to the stored total. A WEAK result banks no coins.
                this.resolveStarNumber(3);
                this.pauseController.enableExtraMoneyButton();
                PlayerPrefsManager.addNumberOfCoins(this.pauseController.getCoins());
                break;

            case FinalResult.SILVER:
                this.resolveStarNumber(2);
                this.pauseController.enableExtraMoneyButton();
                PlayerPrefsManager.addNumberOfCoins(this.pauseController.getCoins());
                break;

            case FinalResult.BRONZE:
                this.resolveStarNumber(1);
                this.pauseController.enableExtraMoneyButton();
                PlayerPrefsManager.addNumberOfCoins(this.pauseController.getCoins());
                break;
            default:
                this.enablePlayVideoButton();
                break;
        }
        // Runs after the switch because it relies on levelJson.stars set by resolveStarNumber.
        this.updateSummary();
    }

    private FinalResult getFinalResult(GameType gameType)
    {
        switch (gameType)
        {
            case GameType.TIME_CHALANGE:
                // Rounding to two decimals means 24.999 counts as 25.00. With gold 20, silver 25
                // and bronze 30 that is not over silver, so it is SILVER. The strict > comparisons
                // let a time exactly on a limit earn that medal.
                double gameTime = Math.Round(this.pauseController.getTime(), 2);
                {
                    if (gameTime > this.bronzeTime)
                    {
                        return FinalResult.WEAK;
                    }

                    if (gameTime > this.silverTime)
                    {
                        return FinalResult.BRONZE;
                    }

                    if (gameTime > this.goldTime)
                    {
                        return FinalResult.SILVER;
                    }

                    return FinalResult.GOLD;
                }

            case GameType.LIVE_CHALLENGE:
                {
                    // Life is scaled by 100 and compared with >=, higher being better. For
                    // example, life 0.8 becomes 80, which earns GOLD against a gold threshold of
                    // 75.
                    float life = this.pauseController.getLife() * 100;
                    if (life >= this.goldTime)
                    {
                        return FinalResult.GOLD;
                    }

                    if (life >= this.silverTime)
                    {
                        return FinalResult.SILVER;
                    }

                    if (life >= this.bronzeTime)
                    {
                        return FinalResult.BRONZE;
                    }
                    return FinalResult.WEAK;
                }
        }

        // Any other game type is rated WEAK.
        return FinalResult.WEAK;
    }

    private void enablePlayVideoButton()
    {
        int worldNumber = BesidesScene.worldNumber;
        int levelNumber = BesidesScene.levelNumber;
        int unlockedLevel = PlayerPrefsManager.checkWhichLevelIsUnlocked(worldNumber);
        // The buttons are shown only when this level is not yet behind the unlocked level, and
        // never on level 40.
        if (levelNumber >= unlockedLevel && levelNumber != 40)
        {
            this.pauseController.enablePlayVideoButton();
            this.pauseController.enablePlayButton();
        }
    }

    private void updateSummary()
    {
        // World and level numbers are 1-based, while the summary arrays are 0-based.
        int worldIndex = BesidesScene.worldNumber - 1;
        int levelIndex = BesidesScene.levelNumber - 1;
        Summary summary = getSummary();
        // A record is stored when the level has no stars yet or the new star count is strictly
        // higher. An equal count keeps the old record and its result.
        if (summary.worlds[worldIndex].levels[levelIndex].stars != 0)
        {
            if (summary.worlds[worldIndex].levels[levelIndex].stars < levelJson.stars)
            {
                summary.worlds[worldIndex].levels[levelIndex] = levelJson;
                PlayerPrefsManager.setLevelStats(summary);
            }
        }
        else
        {
            summary.worlds[worldIndex].levels[levelIndex] = levelJson;
            PlayerPrefsManager.setLevelStats(summary);
        }

        if (levelJson.stars > 0)
        {
            unlockNextLevel();
        }
    }

    /// <summary>
    /// Loads the summary lazily. It uses the copy cached in BesidesScene, then the stored stats,
    /// and creates a new summary object only when both are null.
    /// </summary>
    private Summary getSummary()
    {
        if (BesidesScene.summary == null)
        {
            BesidesScene.summary = PlayerPrefsManager.getLevelStats();
            if (BesidesScene.summary == null)
            {
                BesidesScene.initializeSummaryObject();
            }
        }
        return BesidesScene.summary;
    }

    private void resolveStarNumber(int starNumber)
    {
        pauseController.setStarNumberAchieved(starNumber);
        levelJson.stars = starNumber;
        setUnlockedLevel();
    }

    /// <summary>
    /// Raises the unlock mark to the next level only when the mark is below the current level;
    /// unlockNextLevel handles the case where it equals it.
    /// </summary>
    private void setUnlockedLevel()
    {
        int unlockedLevel = PlayerPrefsManager.checkWhichLevelIsUnlocked(BesidesScene.worldNumber);
        if (unlockedLevel < BesidesScene.levelNumber)
        {
            PlayerPrefsManager.setUnlockedLevel(BesidesScene.worldNumber, BesidesScene.levelNumber + 1);
        }
    }

    /// <summary>
    /// Example: with the mark at 5 and level 5 just finished with stars, this sets the mark to 6.
    /// If the mark is already past level 5, nothing changes.
    /// </summary>
    public void unlockNextLevel()
    {
        int unlockedLevel = PlayerPrefsManager.checkWhichLevelIsUnlocked(BesidesScene.worldNumber);
        if (unlockedLevel == BesidesScene.levelNumber) PlayerPrefsManager.setUnlockedLevel(
            BesidesScene.worldNumber, BesidesScene.levelNumber + 1
        );
    }
}
