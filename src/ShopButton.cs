/*
 * Mutable holder for one shop item's scene objects and identity, read by the metadata, popup,
 * slider and purchase classes. Name carries digits for coin packs. BodyPart decides how
 * ShopMetadataService prices and ticks the item. OutfitName is matched by its ToString against
 * metadata entries.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using shop;

public class ShopButton
{
    private string name;
    private int gameObjectId;
    /// <summary>
    /// ShopMetadataService hides or repositions CoinButton and MoneyButton depending on the item's
    /// type and its stored tick state.
    /// </summary>
    private GameObject coinButton;
    private GameObject moneyButton;
    private GameObject checkButton;
    private BodyPart bodyPart;
    private OutfitName outfitName;
    private GameObject image;
    private GameObject button;
    private Image img;
    /// <summary>
    /// Shows the coin price for outfit items, or the pack's coin count for coin buttons.
    /// </summary>
    private Text coinText;
    private Text moneyText;
    /// <summary>
    /// ShopMetadataService.updateTick swaps this sprite among the selected, empty and crossed
    /// ticks.
    /// </summary>
    private Image tickImage;
    /// <summary>
    /// Starts as an empty dictionary, so it is non-null unless the setter assigns null.
    /// </summary>
    private Dictionary<BodyPart, Sprite> bodyPartToSprite = new Dictionary<BodyPart, Sprite>();

    public GameObject CoinButton {
        get {
            return this.coinButton;
        }
        set {
            this.coinButton = value;
        }
    }
    public GameObject MoneyButton {
        get {
            return this.moneyButton;
        }
        set {
            this.moneyButton = value;
        }
    }
    public GameObject CheckButton {
        get {
            return this.checkButton;
        }
        set {
            this.checkButton = value;
        }
    }
    public string Name {
        get {
            return this.name;
        }
        set {
            this.name = value;
        }
    }
    public GameObject Image {
        get {
            return this.image;
        }
        set {
            this.image = value;
        }
    }
    public int GameObjectId {
        get {
            return this.gameObjectId;
        }
        set {
            this.gameObjectId = value;
        }
    }
    public BodyPart BodyPart {
        get {
            return this.bodyPart;
        }
        set {
            this.bodyPart = value;
        }
    }
    public OutfitName OutfitName {
        get {
            return this.outfitName;
        }
        set {
            this.outfitName = value;
        }
    }
    public GameObject Button {
        get {
            return this.button;
        }
        set {
            this.button = value;
        }
    }
    public Image Img {
        get {
            return this.img;
        }
        set {
            this.img = value;
        }
    }
    public Text CoinText {
        get {
            return this.coinText;
        }
        set {
            this.coinText = value;
        }
    }
    public Text MoneyText {
        get {
            return this.moneyText;
        }
        set {
            this.moneyText = value;
        }
    }
    public Image TickImage {
        get {
            return this.tickImage;
        }
        set {
            this.tickImage = value;
        }
    }
    public Dictionary<BodyPart, Sprite> BodyPartToSprite {
        get {
            return this.bodyPartToSprite;
        }
        set {
            this.bodyPartToSprite = value;
        }
    }
}
