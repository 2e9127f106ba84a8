/*
 * Drives the options screen: init wires sliders and buttons to handlers and creates the sound
 * manager, then fillWithValuesFromPrefs restores saved settings. Slider changes are routed by the
 * slider's GameObject name to onSlider, which applies each change and saves it to player prefs.
 * Info and list buttons open text blocks, their exit buttons close them, and the back button loads
 * scene 0.
 */
using UnityEngine.UI;
using UnityEngine;

public class OptionsService : MonoBehaviour
{
	private const string FOLLOW_BUTTON = "Follow";
	private const string MUSIC_STYLE_SLIDER = "MusicStyleSlider";
	private const string MUSIC_VOLUME_SLIDER = "MusicVolumeSlider";
	private const string ROBOT_CAP_SLIDER = "RobotCapSlider";

	public OptionsObjects optionsObject;
	private OptionSoundManager optionSoundManager;

	private void Awake()
	{
		// Listeners are added before prefs are loaded, so the saved style and volume are applied
		// through onSlider even when they equal the sliders' starting values.
		init();
		fillWithValuesFromPrefs();
	}

	public void init()
	{
		// Each listener reads the slider's name and current value when it fires, so the name
		// constants in onSlider must match the slider names in the scene.
		optionsObject.musicVolume.slider.onValueChanged.AddListener(delegate { onSlider(optionsObject.musicVolume.slider.name, optionsObject.musicVolume.slider.value); });
		optionsObject.musicStyle.slider.onValueChanged.AddListener(delegate { onSlider(optionsObject.musicStyle.slider.name, optionsObject.musicStyle.slider.value); });
		optionsObject.robotCap.slider.onValueChanged.AddListener(delegate { onSlider(optionsObject.robotCap.slider.name, optionsObject.robotCap.slider.value); });

		optionsObject.robotCap.info.onClick.AddListener(delegate { onExpandTextBlockButton(optionsObject.robotCap.info.name, optionsObject.robotCap.buttonTextBlock); });
		optionsObject.followUs.select.onClick.AddListener(delegate { onExpandTextBlockButton(optionsObject.followUs.select.name, optionsObject.followUs.buttonTextBlock); });
		optionsObject.credits.select.onClick.AddListener(delegate { onExpandTextBlockButton(optionsObject.credits.select.name, optionsObject.credits.buttonTextBlock); });
		optionsObject.policy.select.onClick.AddListener(delegate { onExpandTextBlockButton(optionsObject.policy.select.name, optionsObject.policy.buttonTextBlock); });

		optionsObject.robotCap.buttonTextBlock.exit.onClick.AddListener(delegate { onExit(optionsObject.robotCap.buttonTextBlock.go); });
		optionsObject.credits.buttonTextBlock.exit.onClick.AddListener(delegate { onExit(optionsObject.credits.buttonTextBlock.go); });
		optionsObject.policy.buttonTextBlock.exit.onClick.AddListener(delegate { onExit(optionsObject.policy.buttonTextBlock.go); });

		optionsObject.policyPage.onClick.AddListener(delegate { Application.OpenURL("https://www.gamestudio.example"); });

		optionsObject.back.onClick.AddListener(onBack);
		optionSoundManager = new OptionSoundManager(optionsObject.optionSoundManager);
	}

	public void fillWithValuesFromPrefs()
	{
		optionsObject.musicVolume.slider.SetValueWithoutNotify(PlayerPrefsManager.getMusicVolume());
		// SetValueWithoutNotify followed by an explicit Invoke makes the handler run exactly once,
		// even when the saved value equals the slider's current value.
		optionsObject.musicVolume.slider.onValueChanged.Invoke(optionsObject.musicVolume.slider.value);
		optionsObject.musicStyle.slider.SetValueWithoutNotify(PlayerPrefsManager.getMusicStyle());
		optionsObject.musicStyle.slider.onValueChanged.Invoke(optionsObject.musicStyle.slider.value);
		// Assigning value directly notifies listeners only if the value changes, and that path
		// also plays the button sound.
		optionsObject.robotCap.slider.value = PlayerPrefsManager.getRobotCap();
	}

	public void onSlider(string buttonName, float value)
	{
		switch (buttonName)
		{
			case MUSIC_STYLE_SLIDER:
				// The cast truncates toward zero; for example, 0.9 becomes style 0.
				optionSoundManager.chooseMusicStyle((int)value);
				PlayerPrefsManager.setMusicStyle((int)value);
				break;
			case MUSIC_VOLUME_SLIDER:
				// The value is truncated before formatting; for example, 73.6 shows as "73%".
				optionsObject.musicVolume.text.text = string.Format("{0:D}%", (int)value);
				optionSoundManager.setVolume(value);
				PlayerPrefsManager.setMusicVolume(value);
				break;
			case ROBOT_CAP_SLIDER:
				// Only the robot cap slider plays a sound, so each move of it gives audible
				// feedback.
				SoundManager.instance.playOnce(SoundManager.AudioSourceType.BUTTON);
				PlayerPrefsManager.setRobotCap((int)value);
				break;
		}
	}

	public void onExpandTextBlockButton(string buttonName, ButtonTextBlock buttonTextBlock)
	{
		SoundManager.instance.playOnce(SoundManager.AudioSourceType.BUTTON);
		// The follow button opens an external link and ignores its text block; every other button
		// shows its block.
		switch (buttonName)
		{
			case FOLLOW_BUTTON: Application.OpenURL("fb://page/1000000000000000"); break;
			default: buttonTextBlock.go.SetActive(true); break;
		}
	}

	public void onExit(GameObject textBlock)
	{
		SoundManager.instance.playOnce(SoundManager.AudioSourceType.BUTTON);
		textBlock.SetActive(false);
	}

	public void onBack()
	{
		SoundManager.instance.playOnce(SoundManager.AudioSourceType.BUTTON);
		SceneAnimator.loadLevel(0, 1f, 1f, Color.black);
	}
}
