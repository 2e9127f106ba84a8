/*
 * Runs the in-level overlay shown on pause, on finishing a level and on death, and routes taps on
 * its buttons by the current PauseState. The constructor reads the overlay objects from
 * GameAreaObjects. The controllers passed through the with* methods and setEndGameController must
 * be set before onFinish, onDead or any scene-changing button, since those calls use them. Showing
 * the overlay turns off GameController.enableCouritine and starts a short timer; in END_GAME,
 * onUpdate then reveals the earned stars one at a time. Each scene change stops the level timer,
 * clears GameController.onUpdate and sets Time.timeScale back to 1.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class PauseController {

	/// <summary>
	/// Matched against the tapped object's name; only objects tagged BUTTON_TAG are handled.
	/// </summary>
	private const string BUTTON_PLAY = "play";
	private const string BUTTON_RESTART = "restart";
	private const string BUTTON_MENU = "menu";
	private const string BUTTON_PAUSE = "pause";
	private const string BUTTON_EXTRA_MONEY = "extraMoney";
	private const string BUTTON_TAG = "button";

	private readonly GameObject[] goldStars = new GameObject[3];

	private CameraController cameraController;
	private TimeController timeController;
	private PlayerLive playerLive;
	private PlayerObstacleInteractionController playerController;

	private readonly IEnumeratorTimer iEnumeratorTimer;

	/// <summary>
	/// Starts in NON_PAUSE, where only the pause button is handled.
	/// </summary>
	private PauseState pauseState = PauseState.NON_PAUSE;

	/// <summary>
	/// Set by enablePlayVideoButton; it makes the end-game play button show an ad before the level
	/// changes.
	/// </summary>
	private bool playVideoButton;
	
	private GameObject star1;
	private GameObject star2;
	private GameObject star3;
		
	private readonly GameObject star1Unachieved;
	private readonly GameObject star2Unachieved;
	private readonly GameObject star3Unachieved;
	
	private readonly GameObject star1Anim;
	private readonly GameObject star2Anim;
	private readonly GameObject star3Anim;

	private readonly GameObject internalLive;
	
	private readonly TextMesh coinText;
	private readonly TextMesh timeText;
	
	private readonly GameObject pauseComponent;

	private float life = 1f;

	/// <summary>
	/// starNumber counts stars already revealed, and onUpdate stops once it reaches
	/// starNumberAchieved.
	/// </summary>
	private int starNumber = 0;
	private int starNumberAchieved = 0;

	private bool active = false;
	
	private float sec;
	private int coins;
	
	/// <summary>
	/// Filled by onFinish; -1 in either one means there is no next level.
	/// </summary>
	private int nextLevelNumber;
	private int nextWorldNumber;

	private EndGameController endGameController;

	public PauseController(GameAreaObjects gameAreaObjects, IEnumeratorTimer iEnumeratorTimer) {
		this.iEnumeratorTimer = iEnumeratorTimer;
		
		star1 = gameAreaObjects.pauseComponents.star1;
		star2 = gameAreaObjects.pauseComponents.star2;
		star3 = gameAreaObjects.pauseComponents.star3;
		
		star1Unachieved = gameAreaObjects.pauseComponents.star1Unachieved;
		star2Unachieved = gameAreaObjects.pauseComponents.star2Unachieved;
		star3Unachieved = gameAreaObjects.pauseComponents.star3Unachieved;

		star1Anim = gameAreaObjects.pauseComponents.star1Anim;
		star2Anim = gameAreaObjects.pauseComponents.star2Anim;
		star3Anim = gameAreaObjects.pauseComponents.star3Anim;
		
		internalLive = gameAreaObjects.pauseComponents.liveInternal;
		
		coinText = gameAreaObjects.pauseComponents.coinText;
		timeText = gameAreaObjects.pauseComponents.timeText;

		timeText.GetComponent<Renderer>().sortingOrder = 40;
		coinText.GetComponent<Renderer>().sortingOrder = 40;

		goldStars[0] = star1.GetComponentInChildren<Transform>(true).gameObject;
		goldStars[1] = star2.GetComponentInChildren<Transform>(true).gameObject;
		goldStars[2] = star3.GetComponentInChildren<Transform>(true).gameObject;

		pauseComponent = gameAreaObjects.pauseComponents.pauseComponent;
	}
	
	/// <summary>
	/// Reveals one star per step while the end-game overlay is active and the timer is idle, then
	/// waits 0.35 s. For example, with two stars earned: after setActive's 0.4 s wait star 1
	/// appears, star 2 follows 0.35 s later, and then the counts are equal.
	/// </summary>
	public void onUpdate() {
		if(active && pauseState == PauseState.END_GAME && starNumber < starNumberAchieved && !iEnumeratorTimer.getInProcess()) {
			starNumber++;
			
			onFinishEvent(starNumber);
			iEnumeratorTimer.pauseForSeconds(0.35f);
		}
	}
	
	/// <summary>
	/// Fluent setters that return this so they can be chained after the constructor.
	/// </summary>
	public PauseController withPlayerLive(PlayerLive playerLive) {
		this.playerLive = playerLive;
		
		return this;
	}

	public PauseController withPlayerController(PlayerObstacleInteractionController playerController) {
		this.playerController = playerController;
		
		return this;
	}

	public PauseController withTimeController(TimeController timeController) {
		this.timeController = timeController;
		
		return this;
	}

	public PauseController withCameraController(CameraController cameraController) {
		this.cameraController = cameraController;

		return this;
	}

	public void setLive(float life) {
		this.life = life;
		// life is used directly as the bar's x scale (1 is full, 0.5 is half) and is not clamped.
		internalLive.transform.localScale = new Vector3(life, 1, 1);
	}
	
	/// <summary>
	/// Keeps the numeric value for getTime and shows the already formatted text.
	/// </summary>
	public void setTime(string seconds, float sec) {
		this.sec = sec;
		this.timeText.text = seconds;
	}
	
	public void setCoins(int coins) {
		this.coins = coins;
		this.coinText.text = coins.ToString();
	}
	
	public float getLife() {
		return life;
	}
	
	public float getTime() {
		return sec;
	}
	
	public int getCoins() {
		return coins;
	}

	public void setStarNumberAchieved(int starNumberAchieved) {
		this.starNumberAchieved = starNumberAchieved;
	}

	public void onButton(Transform button) {
		if(BUTTON_TAG.Equals(button.tag)) {
			switch (pauseState) {
				case PauseState.PAUSE: 
					onButtonPauseMode(button.name);
					break;
				case PauseState.END_GAME:
					onButtonEndGameMode(button.name);
					break;
				case PauseState.DEAD:
					onButtonDeadMode(button.name);
					break;
				case PauseState.NON_PAUSE:
					onButtonNonPause(button.name);
					break;
				default: ;
					break;
			}
		}
	}

	private void onButtonNonPause(string buttonName) {
		if(BUTTON_PAUSE.Equals(buttonName)) {
			escape();
		}
	}
	
	/// <summary>
	/// Halves the button's alpha and turns off its collider so it can't be tapped; enablePlayButton
	/// undoes both.
	/// </summary>
	public void disablePlayButton() {
		var playButton = GameController.getInstance.gameAreaObjects.pauseComponents.play;
		
		ColorChanger.setAlpha(playButton.GetComponent<SpriteRenderer>(), 0.5f);
		
		playButton.GetComponent<Collider2D>().enabled = false;
	}
	
	public void enablePlayVideoButton() {
		var playButton = GameController.getInstance.gameAreaObjects.pauseComponents.play;
		
		playButton.transform.Find("video").gameObject.SetActive(true);
		this.playVideoButton = true;
	}
	
	public void enableExtraMoneyButton() {
		// Shown only when coins were collected and an ad is ready.
		if(getCoins() > 0 && Advertisement.IsReady()) {
			GameController.getInstance.gameAreaObjects.pauseComponents.extraMoney.SetActive(true);
		}
	}
	
	public void enablePlayButton() {
		var playButton = GameController.getInstance.gameAreaObjects.pauseComponents.play;

		ColorChanger.setAlpha(playButton.GetComponent<SpriteRenderer>(), 1f);

		playButton.GetComponent<Collider2D>().enabled = true;
	}

	/// <summary>
	/// A timeScale of 0 freezes scaled time while paused; the play button sets it back to 1.
	/// </summary>
	public void escape() {
		SoundManager.instance.stopAudioSources();
		Time.timeScale = 0;
		pauseState = PauseState.PAUSE;
		setActive(true);
	}
	
	public void onFinish(int nextWorld, int nextLevel) {
		setNextLevel(nextWorld, nextLevel);

		pauseState = PauseState.END_GAME;
		setActive(true);
		disableGameControllers();
	}
	
	public void onDead() {
		pauseState = PauseState.DEAD;
		setActive(true);
		disableGameControllers();
		
		int worldUnlocked = PlayerPrefsManager.checkWhichLevelIsUnlocked(BesidesScene.worldNumber);

		// For example, if the unlock check returns 3, dying on level 3 or higher greys out play,
		// while level 2 keeps it.
		if(BesidesScene.levelNumber >= worldUnlocked) {
			disablePlayButton();
		}
	}

	private void setActive(bool active) {
		// The 0.4 s timer started here also delays the first star in onUpdate.
		GameController.enableCouritine = !active;
		this.pauseComponent.SetActive(active);
		this.active = active;
		
		if(active) {
			iEnumeratorTimer.pauseForSeconds(0.4f);
		}
	}
	
	private void setNextLevel(int nextWorld, int nextLevel) {
		this.nextWorldNumber = nextWorld;
		this.nextLevelNumber = nextLevel;

		if(nextWorld == -1 || nextLevel == -1) {
			disablePlayButton();
		}
	}
	
	private void onButtonPauseMode(string buttonName) {		
		if(BUTTON_PLAY.Equals(buttonName)) {
			setActive(false);
			Time.timeScale = 1;
			pauseState = PauseState.NON_PAUSE;
			
			GameController.enableCouritine = true;
			SoundManager.instance.playAudioSources();
		}else if(BUTTON_RESTART.Equals(buttonName)) {
			// Restart and menu start the scene transition, stop the timer and GameController
			// updates, and set timeScale to 1 so the loaded scene doesn't start frozen.
			SceneAnimator.loadLevel(1, 1, 1, Color.black);
			timeController.stopTime();
			GameController.getInstance.onUpdate = false;
			Time.timeScale = 1;
			
			GameController.enableCouritine = true;
		}else if(BUTTON_MENU.Equals(buttonName)) {
			SceneAnimator.loadLevel(0, 1, 1, Color.black);
			timeController.stopTime();
			GameController.getInstance.onUpdate = false;
			Time.timeScale = 1;
			
			GameController.enableCouritine = true;
		}else if(BUTTON_PAUSE.Equals(buttonName)) {
			// timeScale is a float, so it is compared to zero with a small tolerance.
			if(System.Math.Abs(Time.timeScale) < 0.001f && GameController.endGame) {
				escape();
			}
		}
	}
	
	/// <summary>
	/// Replaces the grey placeholder of star 1, 2 or 3 with its animated star; any other value does
	/// nothing.
	/// </summary>
	private void onFinishEvent(int result) {
		switch(result) {
			case 1: star1Unachieved.SetActive(false); star1Anim.SetActive(true); break;
			case 2: star2Unachieved.SetActive(false); star2Anim.SetActive(true); break;
			case 3: star3Unachieved.SetActive(false); star3Anim.SetActive(true); break;
		}
	}

	private void onButtonEndGameMode(string buttonName) {
		if(BUTTON_PLAY.Equals(buttonName)) {
			// The ad receives engGameOnPlayButtonPlayVideo as its callback, so the level changes
			// only when that callback runs.
			if(playVideoButton) {
				AdsUtil.showNextLevelVideo(engGameOnPlayButtonPlayVideo);
			}else {
				engGameOnPlayButton();
			}
		}else if(BUTTON_RESTART.Equals(buttonName)) {
			SceneAnimator.loadLevel(1, 1f, 1f, Color.black);
			timeController.stopTime();
			GameController.getInstance.onUpdate = false;
			Time.timeScale = 1;
			GameController.enableCouritine = true;
		}else if(BUTTON_MENU.Equals(buttonName)) {
			SceneAnimator.loadLevel(0, 1, 1, Color.black);
			timeController.stopTime();
			GameController.getInstance.onUpdate = false;
			Time.timeScale = 1;
			GameController.enableCouritine = true;
		}else if(BUTTON_EXTRA_MONEY.Equals(buttonName)) {
			AdsUtil.showDoubleCoinVideo();
		}
	}
	
	private void engGameOnPlayButtonPlayVideo() {
		resolvePlayerNextLevelAfterPlayVideo();
		
		SceneAnimator.loadLevel(1, 1, 1, Color.black);
		timeController.stopTime();
		GameController.getInstance.onUpdate = false;
		Time.timeScale = 1;
		GameController.enableCouritine = true;
	}
	
	private void engGameOnPlayButton() {
		resolvePlayerNextLevel();
		
		SceneAnimator.loadLevel(1, 1, 1, Color.black);
		timeController.stopTime();
		GameController.getInstance.onUpdate = false;
		Time.timeScale = 1;
		GameController.enableCouritine = true;
	}

	private void onButtonDeadMode(string buttonName) {
		// Play does nothing after death.
		if(BUTTON_PLAY.Equals(buttonName)) {
		}else if(BUTTON_RESTART.Equals(buttonName)) {
			SceneAnimator.loadLevel(1, 1, 1, Color.black);
			timeController.stopTime();
			Time.timeScale = 1;
			GameController.getInstance.onUpdate = false;
			
			GameController.enableCouritine = true;
		}else if(BUTTON_MENU.Equals(buttonName)) {
			SceneAnimator.loadLevel(0, 1, 1, Color.black);
			timeController.stopTime();
			GameController.getInstance.onUpdate = false;
			Time.timeScale = 1;
			
			GameController.enableCouritine = true;
		}
	}
	
	/// <summary>
	/// Needs endGameController set. It always moves on to the next world and level.
	/// </summary>
	private void resolvePlayerNextLevelAfterPlayVideo() {
		endGameController.unlockNextLevel();

		BesidesScene.worldNumber = nextWorldNumber;
		BesidesScene.levelNumber = nextLevelNumber;
	}
	
	/// <summary>
	/// With any star earned the next level becomes current, and checkNextLevel also moves on when
	/// the current level is below the unlocked one. For example, with no stars on level 3 and an
	/// unlocked value of 3, nothing changes and the same level loads again.
	/// </summary>
	private void resolvePlayerNextLevel() {
		if(starNumberAchieved > 0) {
			BesidesScene.worldNumber = nextWorldNumber;
			BesidesScene.levelNumber = nextLevelNumber;
		}

		checkNextLevel();
	}

	private bool checkNextLevel() {
		int worldUnlocked = PlayerPrefsManager.checkWhichLevelIsUnlocked(BesidesScene.worldNumber);

		if(BesidesScene.levelNumber < worldUnlocked) {
			
			BesidesScene.worldNumber = nextWorldNumber;
			BesidesScene.levelNumber = nextLevelNumber;

			return true; 
		}

		return false;
	}

	/// <summary>
	/// Needs all four with* controllers; it halts the camera, the timer, life handling and obstacle
	/// handling while the overlay is up.
	/// </summary>
	private void disableGameControllers() {
		cameraController.setAvtive(false);
		timeController.stopTime();
		playerLive.setEnable(false);
		playerController.setEnable(false);
	}

	public void setEndGameController(EndGameController endGameController) {
		this.endGameController = endGameController;
	}	
	private enum PauseState {
		PAUSE, END_GAME, DEAD, NON_PAUSE
	}
}
