/*
 * Lays shop buttons out as a vertical column inside a content area parented to the main image, and
 * sizes that area to fit them.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class ShopItemSlider
{

    private GameObject slideArea;
    private float slideAreaSize;

    public ShopItemSlider(GameObject slideArea, Image mainImage) {
        this.slideArea = slideArea;

        slideArea.transform.SetParent(mainImage.gameObject.transform);
    }

    public void initializeShopItemSlider(List<ShopButton> buttons, float sizeOfGapBetweenButtons) {
        // Sorts a copy by OutfitName; the caller's list keeps its order.
        buttons = new List<ShopButton>(buttons.OrderBy(e => e.OutfitName));

        int sizeOfButtons = buttons.Count;

        setSize(sizeOfButtons, sizeOfGapBetweenButtons);
        placeButtons(buttons, sizeOfGapBetweenButtons);
    }

    private void setSize(int numberOfButton, float sizeOfGapBetweenButtons) {
        // The height spans button centres only: 3 buttons with gap 100 give 200, and one button
        // gives 0.
        slideAreaSize = (numberOfButton - 1) * sizeOfGapBetweenButtons;
        RectTransform contentRectTransform = slideArea.GetComponent<RectTransform>();
        contentRectTransform.sizeDelta = new Vector2(contentRectTransform.sizeDelta.x, slideAreaSize);
    }

    private void placeButtons(List<ShopButton> buttons, float sizeOfGapBetweenButtons) {
        float initialPosition = slideAreaSize / 2;
        
        // OrderBy is stable, so buttons with the same BodyPart keep their OutfitName order.
        // Placement starts at +height/2 and steps down by the gap, e.g. 100, 0, -100.
        foreach(ShopButton button in buttons.OrderBy(e => e.BodyPart)) {
            button.Button.transform.SetParent(slideArea.transform);
            button.Button.transform.localPosition = new Vector3(0, initialPosition);

            initialPosition -= sizeOfGapBetweenButtons;
        }
    }

    public GameObject SlideArea {
        get {return this.slideArea;}
        set { this.slideArea = value;}
    }
}
