/*
 * Wraps Unity Ads so that a reward or a continuation runs after a rewarded video finishes, or runs
 * at once with no video when the stored ads setting is not 0. Callers pass a delegate, and the
 * show methods store it in a static field. The matching result handler runs it and clears it on
 * ShowResult.Finished. Calls to triggerAdsEveryXFails are counted, and every fourth one shows a
 * plain video. init initializes the Advertisement API with the game id, so call it before the show
 * methods.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public static class AdsUtil {
    private static string gameId = "YOUR_UNITY_ADS_DEFAULT_GAME_ID";
    public delegate void PostNextVideoAction();
    public static AdsUtil.PostNextVideoAction postNextVideoAction1;

    public delegate void PostNextVideoActionFromMainMenu(GameObject button);
    public static AdsUtil.PostNextVideoActionFromMainMenu postNextVideoActionFromMainMenu1;

    /// <summary>
    /// The id passed to Advertisement.Initialize is the one assigned here, not the field's initial
    /// value.
    /// </summary>
    public static void init() {
        gameId = "YOUR_UNITY_ADS_GAME_ID";
        Advertisement.Initialize(gameId);
    }

    public static void showDoubleCoinVideo() {
       // When the ads setting is 0, the coins are doubled only after the video finishes (see
       // doubleCoinVideoResult). Any other value doubles them at once.
       if(PlayerPrefsManager.getGameAds() == 0) {
        ShowOptions options = new ShowOptions();
        options.resultCallback = doubleCoinVideoResult;

        Advertisement.Show("rewardedVideo", options);
        } else {
            addCoints();
        }
    }

    public static void showNextLevelVideo(PostNextVideoAction postNextVideoAction) {
       if(PlayerPrefsManager.getGameAds() == 0) {
        ShowOptions options = new ShowOptions();
        options.resultCallback = nextLevelVideoResult;

        Advertisement.Show("nextLevelRewarderVideo", options);
        // Kept in a static field until a video finishes; a later request replaces a skipped one.
        postNextVideoAction1 = postNextVideoAction;
        } else {
            postNextVideoAction.Invoke();
        }
    }

    /// <summary>
    /// The lambda captures the button, so each show carries its own button to the result handler,
    /// while the action itself goes through the static field.
    /// </summary>
    public static void showNextLevelVideoFromMainMenu(PostNextVideoActionFromMainMenu postNextVideoActionFromMainMenu, GameObject button) {
       if(PlayerPrefsManager.getGameAds() == 0) {
        ShowOptions options = new ShowOptions();
        options.resultCallback = (result) => nextLevelVideoResultMainMenu(result, button);

        Advertisement.Show("nextLevelRewarderVideo", options);
        postNextVideoActionFromMainMenu1 = postNextVideoActionFromMainMenu;
        } else {
            postNextVideoActionFromMainMenu.Invoke(button);
        }
    }

    /// <summary>
    /// Shows an unrewarded video with no result callback. Does nothing when the ads setting is not
    /// 0.
    /// </summary>
    public static void showVideoEveryXFails() {
       if(PlayerPrefsManager.getGameAds() == 0) {
        Advertisement.Show("video");
       }
    }

    /// <summary>
    /// Counts through BesidesScene.failNumber, so the 4th, 8th, 12th call and so on reach
    /// showVideoEveryXFails, which may still skip the video.
    /// </summary>
    public static void triggerAdsEveryXFails() {
        BesidesScene.failNumber++;
        if(BesidesScene.failNumber % 4 == 0) {
            showVideoEveryXFails();
        }
    }

    public static void doubleCoinVideoResult(ShowResult result) {
        switch (result) {
            case ShowResult.Finished:
                // Reward Player
                addCoints();
                break;
            case ShowResult.Skipped:
                Debug.LogWarning("Video was skipped - Do NOT reward the player");
                break;
            case ShowResult.Failed:
                Debug.LogError("Video failed to show");
                break;
        }
    }

    /// <summary>
    /// Doubles the coins by adding the current count to itself, so 40 becomes 80. It then pushes
    /// the new total to the pause screen, hides its extraMoney object and adds the same 40 to the
    /// count saved by PlayerPrefsManager.
    /// </summary>
    private static void addCoints() {
        int currentAmount = GameController.getInstance.getCoinController().getCoinNumber();
        GameController.getInstance.getCoinController().addAmount(currentAmount);
        GameController.getInstance.getPauseController().setCoins(GameController.getInstance.getCoinController().getCoinNumber());
        GameController.getInstance.gameAreaObjects.pauseComponents.extraMoney.SetActive(false);
        PlayerPrefsManager.addNumberOfCoins(currentAmount);
    }

    public static void nextLevelVideoResult(ShowResult result) {
        switch (result) {
            case ShowResult.Finished:
                // Only a finished video runs the stored action, and then clears it.
                postNextVideoAction1.Invoke();
                postNextVideoAction1 = null;
                break;
            case ShowResult.Skipped:
                Debug.LogWarning("Video was skipped - Do NOT reward the player");
                break;
            case ShowResult.Failed:
                Debug.LogError("Video failed to show");
                break;
        }
    }

    /// <summary>
    /// Works like nextLevelVideoResult but passes on the button captured when the video was
    /// requested.
    /// </summary>
    public static void nextLevelVideoResultMainMenu(ShowResult result, GameObject button) {
        switch (result) {
            case ShowResult.Finished:
                postNextVideoActionFromMainMenu1.Invoke(button);
                postNextVideoActionFromMainMenu1 = null;
                break;
            case ShowResult.Skipped:
                Debug.LogWarning("Video was skipped - Do NOT reward the player");
                break;
            case ShowResult.Failed:
                Debug.LogError("Video failed to show");
                break;
        }
    }
}
