/*
 * Fills the level-start popup with the level number and gold, silver and bronze targets, then
 * holds the game paused while it shows. onUpdate, called each frame, starts a one-time coroutine
 * once scene fading has ended; it sets Time.timeScale to 0 for 2.5 real seconds and then hides the
 * popup. A touch can hide it sooner. Hiding restores timeScale to 1 and sets GameController's
 * onUpdate flag, which also stops a second hide from acting.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = System.Object;

public class RequirmentsController
{
    private TextMesh goldText;
    private TextMesh silverText;
    private TextMesh bronzeText;
    private TextMesh header;
    private TextMesh levelNumber;
    private GameObject requirements;
    private GameType gameType;
    private GameObject life;
    
    private bool once = true;
    
    public RequirmentsController(Requiremnts requiremnts, LevelLoader levelLoader)
    {
        this.goldText = requiremnts.goldTime;
        this.silverText = requiremnts.silverTime;
        this.bronzeText = requiremnts.bronzeTime;
        this.header = requiremnts.gameType;
        this.requirements = requiremnts.requirements;
        this.life = requiremnts.life;
        this.levelNumber = requiremnts.levelNumber;
        this.gameType = levelLoader.getGameType();
        init(levelLoader.getGoldTime(), levelLoader.getSilverTime(), levelLoader.getBronzeTime(), levelLoader.getLevelNumber());
    }

    private void init(float goldTime, float silverTime, float bronzeTime, int level)
    {
        // 231 draws these texts above the HUD sprites, which use sorting orders 100 to 110.
        goldText.GetComponent<Renderer>().sortingOrder = 231;
        silverText.GetComponent<Renderer>().sortingOrder = 231;
        bronzeText.GetComponent<Renderer>().sortingOrder = 231;
        header.GetComponent<Renderer>().sortingOrder = 231;
        levelNumber.GetComponent<Renderer>().sortingOrder = 231;
        // D with no precision prints the plain integer, e.g. level 7 gives "Level 7".
        levelNumber.text = string.Format("Level {0:D}", level);
        switch (gameType)
        {
            case GameType.TIME_CHALANGE:
                goldText.text = toTimeFormat(goldTime);
                silverText.text = toTimeFormat(silverTime);
                bronzeText.text = toTimeFormat(bronzeTime);
                header.text = "Time Challenge";
                break;
            // Here the three values show as percentages, e.g. 80 gives "80% live"; any other game
            // type leaves all texts unset.
            case GameType.LIVE_CHALLENGE:
                goldText.text = goldTime + "% live";
                silverText.text = silverTime + "% live";
                bronzeText.text = bronzeTime + "% live";
                header.text = "Life Challenge";
                break;
        }
    }

    public void stopToDisplayRequirements()
    {
        // once lets the coroutine start a single time; while SceneAnimator.isFading is true the
        // check simply repeats next frame.
        if (once && !SceneAnimator.isFading)
        {
            GameController.getInstance.StartCoroutine(waitTillStartLevel());
            once = false;
        }
    }

    public IEnumerator waitTillStartLevel()
    {
        // Scaled time stops at timeScale 0, so the wait measures Time.realtimeSinceStartup
        // instead.
        Time.timeScale = 0;
        var pauseEndTime = Time.realtimeSinceStartup + 2.5f;
        while (Time.realtimeSinceStartup < pauseEndTime)
        {
            yield return 0;
        }

        removeRequirementsPopup();
    }

    private void removeRequirementsPopup()
    {
        // Whichever of a touch or the coroutine's end comes first hides the popup; the other then
        // finds the flag set and does nothing.
        if (!GameController.getInstance.onUpdate)
        {
            Time.timeScale = 1;
            requirements.SetActive(false);
            GameController.getInstance.onUpdate = true;
        }
    }
    
    public void onUpdate()
    {
        stopToDisplayRequirements();
        onTouchEvent();
        unityOnTouchEventMouse();
        unityOnTouchEventKeyboard();
    }
    
    private void onTouchEvent()
    {
        if (Input.touchCount > 0)
        {
            removeRequirementsPopup();
        }
    }
    
    private void unityOnTouchEventKeyboard()
    {
    }

    private void unityOnTouchEventMouse()
    {
    }

    private string toTimeFormat(float seconds)
    {
        // TimeSpan.Minutes drops whole hours, so 3700 s shows as "01:40:00"; 75.5 s shows as
        // "01:15:50".
        var ts = TimeSpan.FromSeconds(seconds);
        // Third field is the hundredths, e.g. 1234 ms gives "23", 50 ms gives "05".
        return string.Format("{0:D2}:{1:D2}:{2:D2}", ts.Minutes,ts.Seconds,getMiliseconds(ts.Milliseconds));
    }
    
    private string getMiliseconds(int miliseconds)
    {
        return String.Format("{0:D2}", miliseconds / 10);
    }
}
