/*
 * Groups inspector-assigned UI references: six ButtonMetadata entries, each with select and info
 * buttons, a slider, a text and a ButtonTextBlock of exit button, scrollbar and GameObject, plus
 * back and policyPage buttons and one more GameObject.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Text = UnityEngine.UI.Text;


[Serializable]
public class ButtonMetadata
{
    public Button select;
    public Button info;
    public UnityEngine.UI.Slider slider;
    public Text text;
    public ButtonTextBlock buttonTextBlock;
}

[Serializable]
public class ButtonTextBlock
{
    public Button exit;
    public Scrollbar scrollbar;
    public GameObject go;
}
public class OptionsObjects : MonoBehaviour
{
    public ButtonMetadata musicStyle;
    public ButtonMetadata musicVolume;
    public ButtonMetadata robotCap;
    public ButtonMetadata followUs;
    public ButtonMetadata policy;
    public ButtonMetadata credits;
    public Button back;
    public GameObject optionSoundManager;
    public Button policyPage;
}
