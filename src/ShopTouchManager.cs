/*
 * Scene entry point for the shop. Awake builds the OutfitService, then the ButtonService that uses
 * it, and applies the saved music style and volume. Slider change events pass the knob value to
 * ButtonService, and LateUpdate passes each frame on to OutfitService.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShopTouchManager : MonoBehaviour
{
    public GameObject player;
    public Image mainImage;
    /// <summary>
    /// Fully qualified because the project's own Slider class would otherwise be chosen.
    /// </summary>
    public UnityEngine.UI.Slider verticalSlider;
    public UnityEngine.UI.Slider horizontalSlider;
    public GameObject backButton;
    public Sprite selectedTick;
    public Sprite emptyTick;
    public Sprite crossedTick;
    public Transform popUp;
    public GameObject coinDisplayer;
    public GameObject audioSourcesGo;

    List<SpriteRenderer> spriteRenderers;
    private ButtonService buttonService;
    private OutfitService outfitService;

    private void Awake() {
        // Built first because ButtonService receives it.
        outfitService = new OutfitService(player.transform);
        buttonService = new ButtonService(backButton, mainImage, selectedTick, emptyTick, crossedTick, coinDisplayer, popUp, outfitService, verticalSlider);

        var optionSoundManager = new OptionSoundManager(audioSourcesGo);
        optionSoundManager.chooseMusicStyle(PlayerPrefsManager.getMusicStyle());
        optionSoundManager.setVolume(PlayerPrefsManager.getMusicVolume());
    }

    public void onVerticalMove() {
        float knobPosition = verticalSlider.value;
        buttonService.onVerticalPress(knobPosition);
    }

    public void onHorizontalMove() {
        float knobPosition = horizontalSlider.value;
        buttonService.onHorizontalPress(knobPosition);
    }

    private void LateUpdate() {
        // Runs after every Update call of the frame.
        outfitService.lateUpdate();
    }
}
