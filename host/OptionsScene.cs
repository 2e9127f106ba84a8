// Builds the Options scene's objects, as the scene file would in Unity.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This builds the option sliders, buttons and text blocks and hands them to OptionsService through
/// one OptionsObjects.
/// </summary>
public static class OptionsScene
{
    public static void build()
    {
        // A size of 5 gives a view 10 units high.
        SceneParts.camera(5);
        new GameObject("SoundManager").AddComponent<SoundManager>();
        GameObject options = new GameObject("Options");
        OptionsObjects o = options.AddComponent<OptionsObjects>();
        // The service and its OptionsObjects sit on the same object.
        options.AddComponent<OptionsService>().optionsObject = o;
        // The volume slider runs from 0 to 100 in fractional steps.
        o.musicVolume = new ButtonMetadata { slider = slider("MusicVolumeSlider", 100, false), text = new GameObject("MusicVolumeValue").AddComponent<Text>() };
        // SetValueWithoutNotify sets 100 without firing onValueChanged, so the text is filled in
        // by hand to match: "100%".
        o.musicVolume.slider.SetValueWithoutNotify(100);
        o.musicVolume.text.text = "100%";
        // A 0-to-1 range with whole numbers leaves the slider two positions.
        o.musicStyle = new ButtonMetadata { slider = slider("MusicStyleSlider", 1, true) };
        o.robotCap = new ButtonMetadata { slider = slider("RobotCapSlider", 1, true), info = button("Info", null), buttonTextBlock = block("RobotCapText") };
        o.followUs = new ButtonMetadata { select = button("Follow", null) };
        o.credits = new ButtonMetadata { select = button("Credits", null), buttonTextBlock = block("CreditsText") };
        o.policy = new ButtonMetadata { select = button("Policy", null), buttonTextBlock = block("PolicyText") };
        // PolicyPage hangs inside the policy block, so it is hidden whenever that block is.
        o.policyPage = button("PolicyPage", o.policy.buttonTextBlock.go.transform);
        o.back = button("Back", null);
        o.optionSoundManager = new GameObject("OptionSoundManager");
        foreach (string style in new[] { "Clean", "Crushers" })
        {
            GameObject music = new GameObject(style);
            // Both music sources are children of OptionSoundManager.
            music.transform.SetParent(o.optionSoundManager.transform);
            AudioSource source = music.AddComponent<AudioSource>();
            source.loop = true;
            // Both sources loop, but only "Clean" starts enabled.
            source.enabled = style == "Clean";
        }
    }

    /// <summary>
    /// This creates a slider at the root. Its range keeps the default minimum and takes max as the
    /// maximum, with whole deciding whole-number steps.
    /// </summary>
    private static UnityEngine.UI.Slider slider(string name, float max, bool whole)
    {
        UnityEngine.UI.Slider s = new GameObject(name).AddComponent<UnityEngine.UI.Slider>();
        s.maxValue = max;
        s.wholeNumbers = whole;
        return s;
    }

    private static Button button(string name, Transform parent)
    {
        GameObject go = new GameObject(name);
        // A null parent leaves the button at the scene root.
        go.transform.SetParent(parent);
        return go.AddComponent<Button>();
    }

    private static ButtonTextBlock block(string name)
    {
        GameObject go = new GameObject(name);
        // Each text block starts inactive, and its "Exit" button is a child, hidden along with it.
        go.SetActive(false);
        return new ButtonTextBlock { go = go, exit = button("Exit", go.transform) };
    }
}
