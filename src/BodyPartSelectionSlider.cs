/*
 * Lays out shop buttons in one evenly spaced row inside a slide area placed under a main image.
 * The constructor parents and positions the area. initializeShopItemSlider then sizes it before
 * placing the buttons, because placement starts from the width that sizing stores.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class BodyPartSelectionSlider {
    private GameObject slideArea;


    private float slideAreaSize;

    public BodyPartSelectionSlider(GameObject slideArea, Image mainImage) {
        this.slideArea = slideArea;
        slideArea.transform.SetParent(mainImage.gameObject.transform);
        slideArea.transform.localPosition = new Vector3(0, 230);
    }

    public void initializeShopItemSlider(List<ShopButton> buttons, float sizeOfGapBetweenButtons) {
        int count = buttons.Count;
        setSize(count, sizeOfGapBetweenButtons);
        placeButtons(buttons, sizeOfGapBetweenButtons);
    }

    private void setSize(int numberOfButton, float sizeOfGapBetweenButtons) {
        // Width spans from the first button centre to the last. For example, 4 buttons with a gap
        // of 100 give 300.
        this.slideAreaSize = (numberOfButton - 1) * sizeOfGapBetweenButtons;
        RectTransform sizes = slideArea.GetComponent<RectTransform>();
        sizes.sizeDelta = new Vector2(slideAreaSize, 0);
    }

    private void placeButtons(List<ShopButton> buttons, float sizeOfGapBetweenButtons) {
        // Starts at the right edge and moves left one gap per button, in BodyPart order. With 300
        // wide and a gap of 100, the buttons sit at 150, 50, -50 and -150.
        var first = slideAreaSize / 2 ;
        foreach (var shopButton in buttons.OrderBy(e => e.BodyPart)) {
            shopButton.Button.transform.SetParent(slideArea.transform);
            shopButton.Button.transform.localPosition = new Vector3(first, 0);
            first -= sizeOfGapBetweenButtons;
        }
    }
}
