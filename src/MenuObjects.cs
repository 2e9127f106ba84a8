/*
 * Holds inspector-assigned references to the menu scene's objects and each world's level-button
 * art, read by the menu helper classes.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

public class MenuObjects : MonoBehaviour {
	public GameObject levelButtonsBackground;
    public GameObject movingMenu;
    /// <summary>
    /// level1 to level3 map to worlds 1 to 3 through LevelButtons.getLevelButtonComponent.
    /// </summary>
    public LevelButtonComponents level1;
    public LevelButtonComponents level2;
    public LevelButtonComponents level3;
    public GameObject worldSlider;
    public GameObject worldLeftArrow;
    public GameObject worldRightArrow;
    /// <summary>
    /// SelectWorld reads indexes 0–2 of this list, so it needs at least three entries.
    /// </summary>
    public List<GameObject> worlds;
    public GameObject worldBack;
    public GameObject buttonPanel;
    public TextMesh coinText;
    public GameObject audioSourcesGo;
    public GameObject unblockLevel;
}

/** 
 * This class is used for level buttons in menu.
 * */
[System.Serializable]
public class LevelButtonComponents
{
    public Sprite unlocked;
    public Sprite locked;
    /// <summary>
    /// LevelButtons uses this object as the world's background and moves it along with the button
    /// panel.
    /// </summary>
    public GameObject word;
    public Sprite shadowStar;
    public Sprite star;
}
