/*
 * Builds and runs the shop screen. It turns outfit sprites into item buttons for each body part,
 * and builds a full-outfit button for each outfit from those. It also adds coin-pack and
 * ad-removal buttons and gives each group its own slide area under the main image. A row of
 * body-part selector buttons picks which group's slide area is visible, and two slider callbacks
 * scroll the visible group and the selector row. Purchase clicks turn input off and hand off to
 * the popup service or the in-app purchase controller, which calls back here to set prices, add
 * coins or remove ads. Selection results are read and written through PlayerPrefsManager, and
 * updateTick passes the changed buttons back through ShopMetadataService.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using shop;
using UnityEngine;
using UnityEngine.UI;

public class ButtonService
{

    #region CONSTANTS

    /// <summary>
    /// Body-part prefixes. getBodyPart tests sprite and prefab names against these with Contains in
    /// a fixed order, so the first prefix found in a name decides its category.
    /// </summary>
    private const string LEG = "leg_";
    private const string ARM = "arm_";
    private const string BODY = "body_";
    private const string HEAD = "head_";
    private const string JAWS = "jaws_";
    private const string EYES = "eyes_";
    private const string HAT = "hat_";
    private const string FULL = "full_";
    private const string BELT = "belt_";

    //outfits 
    private const string ELEGANT = "_elegant1";
    /// <summary>
    /// Outfit suffixes that getOutfitName looks for with Contains; the trailing digit keeps names
    /// such as "_elegant1" and "_elegant2" from matching each other.
    /// </summary>
    private const string ELEGANT2 = "_elegant2";
    private const string NEWYORK = "_newyork1";
    private const string NEWYORK2 = "_newyork2";
    private const string HIP_HOP1 = "_hip_hop1";
    private const string HIP_HOP2 = "_hip_hop2";
    private const string HIP_HOP3 = "_hip_hop3";
    private const string LORD = "_lord";
    private const string PWORKER = "_pworker";
    private const string STANDARD = "_standard";

    private const string BUNNY = "_bunny";
    private const string INDIAN = "_indian";
    private const string CARROT = "_carrot";
    private const string SAUSAGE = "_sausage";
    private const string STUDENT = "_student";
    private const string SANTA = "_santa";
    private const string GREMLIN = "_gremlin";
    private const string BLACK = "_black";
    private const string YELLOW = "_yellow";

    /// <summary>
    /// Parent of the item buttons and slide areas; arrangeCanvasOrder reorders its direct children
    /// after everything is built.
    /// </summary>
    private Image mainImage;

    //button
    private const string BUTTON = "button";
    /// <summary>
    /// Child names that the switch in createShopButton and createFullBodyButton uses to find and
    /// wire the parts of an item button; BUTTON is the prefab name for item buttons.
    /// </summary>
    private const string COIN_BUTTON = "CoinButton";
    private const string MONEY_BUTTON = "MoneyButton";
    private const string CHECK_BUTTON = "TickButton";
    private const string IMAGE = "Image";
    #endregion

    /// <summary>
    /// Selector highlight greys on a 0 to 255 scale: 110 for the selected body-part selector and 50
    /// for the one it replaces.
    /// </summary>
    private Color selectedColor = new Color(110f / 255f, 110f / 255f, 110f / 255f);
    private Color notSelectedColor = new Color(50f / 255f, 50f / 255f, 50f / 255f);

    /// <summary>
    /// Every button group keyed by category: the body parts taken from sprites, then FULL, COIN and
    /// ADS. init builds one slider for each key, so changeActiveButtons and onVerticalPress can
    /// look up any key in bodyPartToShopItemSlider.
    /// </summary>
    private Dictionary<BodyPart, List<ShopButton>> bodyPartToShopButton = new Dictionary<BodyPart, List<ShopButton>>();
    private Dictionary<BodyPart, ShopItemSlider> bodyPartToShopItemSlider = new Dictionary<BodyPart, ShopItemSlider>();
    /// <summary>
    /// Selector buttons in the order their prefabs were loaded; onBodyPartSelectorButton finds
    /// entries here by GameObject instance id.
    /// </summary>
    private List<ShopButton> bodyPartSelectionButton = new List<ShopButton>();
    /// <summary>
    /// Starts as BODY so that the onVerticalPress(0) call in init, which runs before any selector
    /// is chosen, reads the BODY slide area.
    /// </summary>
    private BodyPart selectedBodyPartButton = BodyPart.BODY;
    /// <summary>
    /// Null until the first selection; it is used to grey out the previous selector and to ignore a
    /// second press on the same one.
    /// </summary>
    private ShopButton previousSelectedBodyPartSelectionButton;
    private GameObject bodyPartSelectionSlideArea;
    private GameObject horizontalSlider;


    private ShopMetadataService shopMetadataService;
    private ShopPopupService shopPopupService;

    private OutfitService outfitService;

    //ticks
    private Sprite selectedTick;
    private Sprite emptyTick;
    private Sprite crossedTick;

    private GameObject coinDisplayer;
    private UnityEngine.UI.Slider verticalSlider;
    private IAPController iapController;
    private ShopMoneyDisplay shopMoneyDisplay;


    /// <summary>
    /// Stores the references, then creates the IAP controller before init because the popup service
    /// built there receives it. Next it wires the back button, and init builds the whole shop.
    /// </summary>
    public ButtonService(GameObject backButton, Image mainImage, Sprite selectedTick, Sprite emptyTick, Sprite crossedTick, GameObject coinDisplayer, Transform popUp, OutfitService outfitService, UnityEngine.UI.Slider verticalSlider)
    {
        this.mainImage = mainImage;
        this.selectedTick = selectedTick;
        this.emptyTick = emptyTick;
        this.crossedTick = crossedTick;
        this.coinDisplayer = coinDisplayer;
        this.outfitService = outfitService;
        this.verticalSlider = verticalSlider;
        iapController = new IAPController(this);

        backButton.GetComponent<Button>().onClick.AddListener(onBackButton);

        init(popUp);
    }

    private void init(Transform popUp)
    {
        // The money display and the metadata service come first because the popup service and
        // every create method below use them.
        shopMoneyDisplay = new ShopMoneyDisplay(coinDisplayer);
        shopMetadataService = new ShopMetadataService(selectedTick, emptyTick, crossedTick, outfitService);
        shopPopupService = new ShopPopupService(popUp, shopMoneyDisplay, outfitService, this, iapController);

        //vertical buttons
        createBodyPartButtons();
        // Must follow createBodyPartButtons: createFullBodyButtons reads the per-part lists
        // already in bodyPartToShopButton to pick each outfit's sprites.
        createFullBodyButtons();
        createCoinButtons();
        createNoAdsButtons();

        // One slider per category, including FULL, COIN and ADS. Each gets a fresh SlideArea,
        // narrowed to a width of 0.01 while keeping its height, and is handed that category's
        // buttons.
        foreach (BodyPart bodyPart in bodyPartToShopButton.Keys)
        {
            GameObject slideArea = PrefabUtils.getObjectFromShop("SlideArea") as GameObject;
            RectTransform rect = slideArea.transform.GetComponent<RectTransform>();
            rect.sizeDelta = new Vector2(0.01f, rect.rect.height);

            ShopItemSlider shopItemSlider = new ShopItemSlider(slideArea, mainImage);

            // litle trick here. height vertical rectangle = 140
            float shift = 140f;
            shopItemSlider.initializeShopItemSlider(bodyPartToShopButton[bodyPart], shift);
            bodyPartToShopItemSlider.Add(bodyPart, shopItemSlider);
        }

        // The next calls depend on their order. The sliders must exist before arrangeCanvasOrder
        // and onVerticalPress, and onHorizontalPress needs the slide area that
        // initBodyPartSelection creates.
        arrangeCanvasOrder();

        onVerticalPress(0);

        initBodyPartSelection();

        onHorizontalPress(0);
        //select color for bodypart button
        onBodyPartSelectorButton(bodyPartSelectionButton.Where(e => e.BodyPart == BodyPart.FULL).ToList()[0].Button, true);
        // Coin packs start hidden; enableMoneyButtons is the public way to show them again.
        disableMoneyButtons();
        iapController.init();
    }

    /// <summary>
    /// Builds the ADS group. Index 0 is the ad-removal purchase and index 1 is the restore button,
    /// and both route to onMoneyButton. removeAds and updateCoinButtons rely on index 0 being the
    /// ad-removal entry.
    /// </summary>
    private void createNoAdsButtons()
    {
        List<ShopButton> bodyPartButtons = new List<ShopButton>();
        GameObject noAdsArea = PrefabUtils.getObjectFromShop("SlideArea");
        GameObject button = PrefabUtils.getObjectFromShop("AdsButton");
        GameObject restoreButton = PrefabUtils.getObjectFromShop("RestoreButton");

        ShopButton noAdsShopButton = new ShopButton
        {
            Name = "AdsRemoval",
            BodyPart = BodyPart.ADS,
            GameObjectId = button.GetInstanceID(),
            Button = button,
            MoneyText = button.transform.Find("Button/MoneyText").GetComponent<Text>(),
            MoneyButton = button.transform.Find("Button").gameObject,
        };

        button.name = "AdsRemoval";
        button.transform.SetParent(noAdsArea.transform);
        button.transform.Find("Button").GetComponent<Button>().onClick.AddListener(() =>
        {
            onMoneyButton(noAdsShopButton);
        });

        // The restore entry gets no MoneyText, so the code that sets prices touches only the
        // ad-removal entry.
        ShopButton restoreShopButton = new ShopButton
        {
            Name = "RestorePurchase",
            BodyPart = BodyPart.ADS,
            GameObjectId = restoreButton.GetInstanceID(),
            Button = restoreButton,
            MoneyButton = restoreButton.transform.Find("Button").gameObject,
        };

        restoreButton.name = "RestorePurchase";
        restoreButton.transform.SetParent(noAdsArea.transform);
        restoreButton.transform.Find("Button").GetComponent<Button>().onClick.AddListener(() =>
        {
            onMoneyButton(restoreShopButton);
        });

        // Only the ad-removal entry is passed through the metadata service here.
        shopMetadataService.updateShopButton(noAdsShopButton);

        bodyPartButtons.Add(noAdsShopButton);
        bodyPartButtons.Add(restoreShopButton);
        bodyPartToShopButton.Add(BodyPart.ADS, bodyPartButtons);

        // A nonzero stored ads flag means removal was already bought, so both purchase buttons are
        // hidden when the shop is built.
        if (PlayerPrefsManager.getGameAds() != 0){
            bodyPartToShopButton[BodyPart.ADS][0].MoneyButton.SetActive(false);
            if (bodyPartToShopButton[BodyPart.ADS].Count > 1)
            {
                bodyPartToShopButton[BodyPart.ADS][1].MoneyButton.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Makes one item button for each sprite whose name gives one of the seven listed body parts
    /// and a known outfit. For example, a sprite named "arm_lord" yields an ARM button for LORD.
    /// Names with no known outfit are skipped, and each list keeps sprite order.
    /// </summary>
    private void createBodyPartButtons()
    {
        foreach (Sprite sprite in this.outfitService.Sprites)
        {
            BodyPart bodyPart = getBodyPart(sprite.name);
            OutfitName outfitName = getOutfitName(sprite.name);
            if (bodyPart.Equals(BodyPart.ARM) || bodyPart.Equals(BodyPart.HAT) || bodyPart.Equals(BodyPart.LEG) || bodyPart.Equals(BodyPart.BODY) || bodyPart.Equals(BodyPart.EYES) || bodyPart.Equals(BodyPart.JAWS) || bodyPart.Equals(BodyPart.BELT))
            {
                if (!outfitName.Equals(OutfitName.UNKNOWN))
                {
                    //update metadata for gameobject
                    ShopButton bodyPartButton = createShopButton(new Vector3(0, 0), sprite.name, bodyPart, outfitName, sprite);
                    shopMetadataService.updateShopButton(bodyPartButton);
                    // The first button of a part creates its list; later ones are appended.
                    if (bodyPartToShopButton.ContainsKey(bodyPart))
                    {
                        bodyPartToShopButton[bodyPart].Add(bodyPartButton);
                    }
                    else
                    {
                        bodyPartToShopButton.Add(bodyPart, new List<ShopButton> { bodyPartButton });
                    }
                }
            }
        }
    }

    /// <summary>
    /// One full-body button per outfit except UNKNOWN, BLACK and YELLOW, in enum declaration order.
    /// The FULL key is added only after all are built, so createFullBodyButton never finds it among
    /// the lists it scans.
    /// </summary>
    private void createFullBodyButtons()
    {
        List<ShopButton> fullButttons = new List<ShopButton>();
        foreach (OutfitName outfitName in (OutfitName[])System.Enum.GetValues(typeof(OutfitName)))
        {
            if (outfitName != OutfitName.UNKNOWN && outfitName != OutfitName.BLACK && outfitName != OutfitName.YELLOW)
            {
                ShopButton fullButton = createFullBodyButton(outfitName, bodyPartToShopButton);
                shopMetadataService.updateShopButton(fullButton);
                fullButttons.Add(fullButton);
            }
        }
        bodyPartToShopButton.Add(BodyPart.FULL, fullButttons);
    }

    /// <summary>
    /// One coin-pack button for each entry of the metadata dictionary; the key is the coin amount
    /// as text.
    /// </summary>
    private void createCoinButtons()
    {
        GameObject coinArea = PrefabUtils.getObjectFromShop("SlideArea");
        List<ShopButton> coinButtons = new List<ShopButton>();
        Dictionary<string, string> coinMetadataDictionary = shopMetadataService.coinMetadataDictionary();

        foreach (KeyValuePair<string, string> coinPair in coinMetadataDictionary)
        {

            // The key is a string, so the "d" specifier has no effect and a key of "500" gives the
            // name "Coins-500". updateCoinButtons later matches the digits in this name against a
            // store product title.
            string name = string.Format("Coins-{0:d}", coinPair.Key);
            GameObject button = PrefabUtils.getObjectFromShop(COIN_BUTTON);
            Text coinText = button.transform.Find("CoinText").GetComponent<Text>();
            coinText.text = string.Format("{0:d}", coinPair.Key);

            ShopButton shopButton = new ShopButton
            {
                Name = name,
                BodyPart = BodyPart.COIN,
                GameObjectId = button.GetInstanceID(),
                Button = button,
                CoinText = coinText,
                MoneyText = button.transform.Find("Button/MoneyText").GetComponent<Text>(),
            };

            button.name = name;

            button.transform.SetParent(coinArea.transform);

            //update onClick method
            button.transform.Find("Button").GetComponent<Button>().onClick.AddListener(() =>
            {
                onMoneyButton(shopButton);
            });
            shopMetadataService.updateShopButton(shopButton);
            coinButtons.Add(shopButton);
        }
        bodyPartToShopButton.Add(BodyPart.COIN, coinButtons);
    }

    /// <summary>
    /// This method initializes the body part buttons. In that slider you can choose which body part you want to change.
    /// </summary>
    private void initBodyPartSelection()
    {
        // Loads every prefab under shop/bodypartselection and keeps all whose name does not map to
        // HEAD or BELT. Because getBodyPart falls back to COIN, a name with no known prefix
        // becomes a COIN selector.
        Object[] bodyPartButtonPrefabs = Resources.LoadAll("shop/bodypartselection");
        bodyPartSelectionSlideArea = PrefabUtils.getObjectFromShop("SlideArea");

        foreach (Object bodyPartButtonPrefab in bodyPartButtonPrefabs.ToList())
        {
            BodyPart bodyPart = getBodyPart(bodyPartButtonPrefab.name);

            if (bodyPart.Equals(BodyPart.ARM) || bodyPart.Equals(BodyPart.HAT) || bodyPart.Equals(BodyPart.LEG) || bodyPart.Equals(BodyPart.BODY) || bodyPart.Equals(BodyPart.EYES) || bodyPart.Equals(BodyPart.JAWS) || bodyPart.Equals(BodyPart.FULL) || bodyPart.Equals(BodyPart.COIN) || bodyPart.Equals(BodyPart.ADS)) {
                GameObject gameObject = Object.Instantiate(bodyPartButtonPrefab, Vector3.zero, Quaternion.identity) as GameObject;
                // Drops the last seven characters of the prefab name to form the button name;
                // prefab names must be at least seven characters long.
                string name = bodyPartButtonPrefab.name.Substring(0, bodyPartButtonPrefab.name.Length - 7);
                gameObject.name = name;
                ShopButton bodyPartButton = createBodyPartSelectionButton(new Vector3(0, 0), gameObject.name, bodyPart, gameObject.gameObject, bodyPartSelectionSlideArea.transform);
                bodyPartSelectionButton.Add(bodyPartButton);
            }
            // A selector slider is built on each pass over the prefabs, each time over the list
            // collected so far.
            BodyPartSelectionSlider shopItemSlider = new BodyPartSelectionSlider(bodyPartSelectionSlideArea, mainImage);

            shopItemSlider.initializeShopItemSlider(bodyPartSelectionButton, 90f);
        }
    }

    /// <summary>
    /// Maps a name to a category by the first prefix it contains, in the order below. "ads" is
    /// tested last, and a name that matches none becomes COIN. For example, "body_lord" gives BODY
    /// and "coins" gives COIN.
    /// </summary>
    private BodyPart getBodyPart(string name)
    {
        //legs
        if (name.Contains(LEG))
        {
            return BodyPart.LEG;
        }
        //arms
        else if (name.Contains(ARM))
        {
            return BodyPart.ARM;
        }
        //body
        else if (name.Contains(BODY))
        {
            return BodyPart.BODY;
        }
        //head
        else if (name.Contains(HEAD))
        {
            return BodyPart.HEAD;
        }
        //MOUTH
        else if (name.Contains(JAWS))
        {
            return BodyPart.JAWS;
        }
        //eyes
        else if (name.Contains(EYES))
        {
            return BodyPart.EYES;
        }
        //hat ( hat, earing,glasses, bow tie)
        else if (name.Contains(HAT))
        {
            return BodyPart.HAT;
        }
        else if (name.Contains(FULL))
        {
            return BodyPart.FULL;
        }
        else if (name.Contains(BELT))
        {
            return BodyPart.BELT;
        } else if (name.Contains("ads"))
        {
            return BodyPart.ADS;
        }
        return BodyPart.COIN;
    }

    /// <summary>
    /// Maps a name to an outfit by the first suffix it contains, for example "hat_santa" gives
    /// SANTA. A name with none gives UNKNOWN, which createBodyPartButtons skips.
    /// </summary>
    private OutfitName getOutfitName(string name)
    {
        if (name.Contains(ELEGANT))
        {
            return OutfitName.ELEGANT1;
        }
        else if (name.Contains(ELEGANT2))
        {
            return OutfitName.ELEGANT2;
        }
        else if (name.Contains(NEWYORK))
        {
            return OutfitName.NEWYORK1;
        }
        else if (name.Contains(NEWYORK2))
        {
            return OutfitName.NEWYORK2;
        }
        else if (name.Contains(HIP_HOP1))
        {
            return OutfitName.HIP_HOP1;
        }
        else if (name.Contains(HIP_HOP2))
        {
            return OutfitName.HIP_HOP2;
        }
        else if (name.Contains(HIP_HOP3))
        {
            return OutfitName.HIP_HOP3;
        }
        else if (name.Contains(LORD))
        {
            return OutfitName.LORD;
        }
        else if (name.Contains(PWORKER))
        {
            return OutfitName.PWORKER;
        }
        else if (name.Contains(STANDARD))
        {
            return OutfitName.STANDARD;
        }
        else if (name.Contains(BUNNY))
        {
            return OutfitName.BUNNY;
        }
        else if (name.Contains(INDIAN))
        {
            return OutfitName.INDIAN;
        }
        else if (name.Contains(CARROT))
        {
            return OutfitName.CARROT;
        }
        else if (name.Contains(SAUSAGE))
        {
            return OutfitName.SAUSAGE;
        }
        else if (name.Contains(STUDENT))
        {
            return OutfitName.STUDENT;
        }
        else if (name.Contains(SANTA))
        {
            return OutfitName.SANTA;
        }
        else if (name.Contains(GREMLIN))
        {
            return OutfitName.GREMLIN;
        }
        else if (name.Contains(BLACK))
        {
            return OutfitName.BLACK;
        }
        else if (name.Contains(YELLOW))
        {
            return OutfitName.YELLOW;
        }
        return OutfitName.UNKNOWN;
    }

    /// <summary>
    /// This method creates a shopButton gameObject plus all the information about it's actions, functionalities, position etc.
    /// </summary>
    /// <param name="position">position of the button</param>
    /// <param name="name">name of the button - has meaning!!I use it as identification for other gameObjects</param>
    /// <param name="bodyPart">category of the button</param>
    /// <param name="outfitName">outfit name (black man, gold man, etc)</param>
    /// <param name="sprite">instance of this gameObject is displayed in the shopButton gameObject</param>
    public ShopButton createShopButton(Vector3 position, string name, BodyPart bodyPart, OutfitName outfitName, Sprite sprite)
    {

        GameObject button = PrefabUtils.getObjectFromShop(BUTTON);

        ShopButton shopButton = new ShopButton
        {
            Name = name,
            BodyPart = bodyPart,
            OutfitName = outfitName,
            CoinText = button.transform.Find("CoinButton/Text").GetComponent<Text>(),
            MoneyText = button.transform.Find("MoneyButton/Text").GetComponent<Text>(),
            GameObjectId = button.GetInstanceID(),
            Button = button,
            TickImage = button.transform.Find(CHECK_BUTTON).GetComponent<Image>()
        };

        button.name = name;

        button.transform.SetParent(mainImage.gameObject.transform);

        button.transform.localPosition = position;

        //Add proper actions to buttons
        Transform children = button.GetComponentInChildren<Transform>();
        foreach (Transform child in children)
        {
            switch (child.name)
            {
                case COIN_BUTTON:
                    shopButton.CoinButton = child.gameObject;
                    // Each lambda captures the ShopButton being filled, so the handler also sees
                    // the fields assigned after it was registered.
                    child.GetComponent<Button>().onClick.AddListener(() =>
                    {
                        onCoinButton(shopButton);
                    });
                    break;
                case MONEY_BUTTON:
                    shopButton.MoneyButton = child.gameObject;
                    //update onClick method
                    child.GetComponent<Button>().onClick.AddListener(() =>
                    {
                        onMoneyButton(shopButton);
                    });
                    break;
                case CHECK_BUTTON:
                    shopButton.CheckButton = child.gameObject;
                    child.GetComponent<Button>().onClick.AddListener(() =>
                    {
                        onCheckButton(shopButton);
                    });
                    break;
                case IMAGE:
                    //display instance of outfit prefab 
                    Image image = child.GetComponent<Image>();
                    image.sprite = sprite;
                    // Native size first, then the per-part scale; for example, a LEG sprite 200
                    // pixels tall shows at 120.
                    image.SetNativeSize();
                    float scale = getIconScale(bodyPart);
                    image.transform.localScale = new Vector3(scale, scale);

                    shopButton.Img = image;
                    shopButton.Image = child.gameObject;
                    break;
                default:
                    break;
            }
        }

        return shopButton;
    }

    /// <summary>
    /// Icon shrink factor per body part; FULL, COIN, ADS, BELT and any other part keep scale 1.
    /// </summary>
    private float getIconScale(BodyPart bodyPart)
    {
        switch (bodyPart)
        {
            case BodyPart.LEG:
                return 0.6f;
            case BodyPart.ARM:
                return 0.4f;
            case BodyPart.BODY:
                return 0.38f;
            case BodyPart.HEAD:
                return 0.5f;
            case BodyPart.JAWS:
                return 0.5f;
            case BodyPart.EYES:
                return 0.5f;
            case BodyPart.HAT:
                return 0.35f;
            default:
                return 1;
        }
    }

    /// <summary>
    /// Shows only the chosen category's slide area and hides the rest. Every key here must also be
    /// in bodyPartToShopItemSlider, which init guarantees.
    /// </summary>
    private void changeActiveButtons(BodyPart bodyPart)
    {
        foreach (BodyPart keyBodyPart in bodyPartToShopButton.Keys)
        {
            if (keyBodyPart.Equals(bodyPart))
            {
                bodyPartToShopItemSlider[keyBodyPart].SlideArea.SetActive(true);
            }
            else
            {
                bodyPartToShopItemSlider[keyBodyPart].SlideArea.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Detaches every active direct child of mainImage and reattaches the SlideArea children first
    /// and the others after. The others become later siblings and so are drawn over the slide
    /// areas. Slide areas also get their local position reset to zero.
    /// </summary>
    private void arrangeCanvasOrder()
    {
        List<Transform> children = mainImage.GetComponentsInChildren<Transform>().ToList();

        List<Transform> sliders = new List<Transform>();
        List<Transform> restChildren = new List<Transform>();

        List<Transform> changedOrderNoAdsChildren = new List<Transform>();
        foreach (Transform child in children)
        {
            if (child.parent.Equals(mainImage.transform))
            {
                if (child.name.Contains("SlideArea"))
                {
                    sliders.Add(child);
                    child.localPosition = Vector3.zero;
                    child.SetParent(null);
                    changedOrderNoAdsChildren.Add(child);
                }
                else
                {
                    child.SetParent(null);
                    restChildren.Add(child);
                }
            }
        }

        foreach (Transform sliderChild in sliders)
        {
            sliderChild.SetParent(mainImage.transform);
        }

        foreach (Transform restChild in restChildren)
        {
            restChild.SetParent(mainImage.transform);
        }
    }

    /// <summary>
    /// This method creates the gameObject button where you select which buttonPart(shopButton) you want to get.
    /// </summary>
    /// <param name="position">position of the button</param>
    /// <param name="name">name of the button - used for identification</param>
    /// <param name="bodyPart">category for bodypart buttons</param>
    /// <param name="button">buttonInstance</param>
    /// <param name="parent">it is added as child for the rightSlideArea</param>
    public ShopButton createBodyPartSelectionButton(Vector3 position, string name, BodyPart bodyPart, GameObject button, Transform parent)
    {

        ShopButton shopButton = new ShopButton
        {
            Name = name,
            BodyPart = bodyPart,
            GameObjectId = button.GetInstanceID(),
            Button = button,
            Img = button.GetComponent<Image>(),
        };

        button.name = name;
        button.transform.SetParent(parent);

        button.transform.localPosition = position;
        //update onClick method
        button.GetComponent<Button>().onClick.AddListener(() =>
        {
            onBodyPartSelectorButton(button, false);
        });

        return shopButton;
    }

    /// <summary>
    /// This method creates the gameObject button to buy a full body.
    /// </summary>
    public ShopButton createFullBodyButton(OutfitName outfitName, Dictionary<BodyPart, List<ShopButton>> buttons)
    {
        GameObject fullBodyGameObject = PrefabUtils.getObjectFromShop("full_body/robot");

        // All descendants, so parts are found by name at any depth in the robot; each name looked
        // up below must exist or the [0] index throws.
        List<Transform> children = fullBodyGameObject.GetComponentsInChildren<Transform>().ToList();

        Dictionary<BodyPart, Sprite> bodyPartToSprite = new Dictionary<BodyPart, Sprite>();

        foreach (BodyPart bodyPart in buttons.Keys)
        {
            List<ShopButton> shopButtonSameOutfit = buttons[bodyPart].Where(e => e.OutfitName.Equals(outfitName)).ToList();
            if (shopButtonSameOutfit.Count != 0)
            {
                ShopButton shopButton = shopButtonSameOutfit[0];
                switch (bodyPart)
                {
                    case BodyPart.ARM:
                        // Both arm images get the same sprite; the legs below work the same way.
                        Image image1 = children.Where(e => e.name.Equals("arm")).ToList()[0].GetComponent<Image>();
                        Image image2 = children.Where(e => e.name.Equals("arm1")).ToList()[0].GetComponent<Image>();
                        image1.sprite = shopButton.Img.sprite;
                        image2.sprite = shopButton.Img.sprite;
                        bodyPartToSprite.Add(bodyPart, shopButton.Img.sprite);
                        break;

                    case BodyPart.LEG:
                        Image leg = children.Where(e => e.name.Equals("leg")).ToList()[0].GetComponent<Image>();
                        Image leg1 = children.Where(e => e.name.Equals("leg1")).ToList()[0].GetComponent<Image>();
                        leg.sprite = shopButton.Img.sprite;
                        leg1.sprite = shopButton.Img.sprite;
                        bodyPartToSprite.Add(bodyPart, shopButton.Img.sprite);
                        break;

                    case BodyPart.BODY:
                        Image body = children.Where(e => e.name.Equals("body")).ToList()[0].GetComponent<Image>();
                        body.sprite = shopButton.Img.sprite;
                        bodyPartToSprite.Add(bodyPart, shopButton.Img.sprite);
                        break;

                    case BodyPart.HEAD:
                        Image head = children.Where(e => e.name.Equals("head")).ToList()[0].GetComponent<Image>();
                        head.sprite = shopButton.Img.sprite;
                        bodyPartToSprite.Add(bodyPart, shopButton.Img.sprite);
                        break;

                    case BodyPart.JAWS:
                        Image jaws = children.Where(e => e.name.Equals("jaws")).ToList()[0].GetComponent<Image>();
                        jaws.sprite = shopButton.Img.sprite;
                        bodyPartToSprite.Add(bodyPart, shopButton.Img.sprite);
                        break;

                    case BodyPart.EYES:
                        Image eyes = children.Where(e => e.name.Equals("eyes")).ToList()[0].GetComponent<Image>();
                        eyes.sprite = shopButton.Img.sprite;
                        bodyPartToSprite.Add(bodyPart, shopButton.Img.sprite);
                        break;

                    case BodyPart.HAT:
                        Image hat = children.Where(e => e.name.Equals("hat")).ToList()[0].GetComponent<Image>();
                        hat.sprite = shopButton.Img.sprite;
                        bodyPartToSprite.Add(bodyPart, shopButton.Img.sprite);

                        // The hat image is enabled and set to native size only here; the other
                        // parts keep the robot's image state and size.
                        List<ShopButton> buttonsHat = buttons[BodyPart.HAT].Where(e => e.OutfitName.Equals(outfitName)).ToList();
                        if (buttonsHat.Count != 0)
                        {
                            hat.sprite = buttonsHat[0].Img.sprite;
                            hat.enabled = true;
                            hat.SetNativeSize();
                        }

                        break;
                    default:
                        break;
                }
            }
        }

        GameObject gameObject = PrefabUtils.getObjectFromShop(BUTTON);

        ShopButton shopButton0 = new ShopButton
        {
            Name = outfitName.ToString(),
            BodyPart = BodyPart.FULL,
            OutfitName = outfitName,
            GameObjectId = gameObject.GetInstanceID(),
            Button = gameObject,
            CoinText = gameObject.transform.Find("CoinButton/Text").GetComponent<Text>(),
            MoneyText = gameObject.transform.Find("MoneyButton/Text").GetComponent<Text>(),
            TickImage = gameObject.transform.Find(CHECK_BUTTON).GetComponent<Image>(),
            BodyPartToSprite = bodyPartToSprite
        };


        gameObject.name = outfitName.ToString();

        gameObject.transform.SetParent(mainImage.gameObject.transform);

        //Add proper actions to buttons
        Transform buttonChildren = gameObject.GetComponentInChildren<Transform>();
        foreach (Transform child in buttonChildren)
        {
            switch (child.name)
            {
                case COIN_BUTTON:
                    shopButton0.CoinButton = child.gameObject;
                    child.GetComponent<Button>().onClick.AddListener(() =>
                    {
                        onCoinButton(shopButton0);
                    });
                    break;
                case MONEY_BUTTON:
                    shopButton0.MoneyButton = child.gameObject;
                    //update onClick method
                    child.GetComponent<Button>().onClick.AddListener(() =>
                    {
                        onMoneyButton(shopButton0);
                    });
                    break;
                case CHECK_BUTTON:
                    shopButton0.CheckButton = child.gameObject;
                    child.GetComponent<Button>().onClick.AddListener(() =>
                    {
                        onCheckButton(shopButton0);
                    });
                    break;
                case IMAGE:
                    Image image = child.GetComponent<Image>();

                    // The robot replaces the button's Image child: it becomes that child's child,
                    // at the Image's local position value, and the Image itself is hidden.
                    fullBodyGameObject.transform.SetParent(child);
                    fullBodyGameObject.transform.localPosition = image.transform.localPosition;
                    image.enabled = false;
                    break;
                default:
                    break;
            }
        }

        return shopButton0;
    }

    /// <summary>
    /// This method is called when the user presses a vertical button.
    /// </summary>
    /// <param name="value">from scrollbar</param>
    public void onVerticalPress(float value)
    {
        // Maps a slider value from 0 to 1 to a y position for the visible group. For example, a
        // slide area 1000 high gives shift 520, height 1040, difference 705 and x0 -430, so value
        // 0 puts it at y -430 and value 1 at y 275.
        GameObject slideArea = bodyPartToShopItemSlider[selectedBodyPartButton].SlideArea;
        float shift = slideArea.GetComponent<RectTransform>().rect.height / 2 + 20;
        float height = shift * 2;
        float difference = height - 335;
        float x0 = -shift + 90;
        float y = difference * value + x0;

        slideArea.transform.localPosition = new Vector3(0, y);
    }

    public void onHorizontalPress(float value)
    {
        // Maps a value from 0 to 1 linearly from x 215 to x -215, so 0.5 gives 0; the y position
        // is kept.
        float width = -430 * value + 215;
        bodyPartSelectionSlideArea.transform.localPosition = new Vector3(width, bodyPartSelectionSlideArea.transform.localPosition.y);
    }

    /// <summary>
    /// Switches the visible group, then resets both the vertical slider and the group's position to
    /// value 0.
    /// </summary>
    public void changeBodyPart(BodyPart bodyPart)
    {
        selectedBodyPartButton = bodyPart;
        changeActiveButtons(bodyPart);
        verticalSlider.value = 0;
        onVerticalPress(0);
    }

    /// <summary>
    /// Enables or disables every Button component on the selectors and on all shop buttons,
    /// including nested ones; the purchase handlers turn input off before acting.
    /// </summary>
    public void setActiveButtons(bool active)
    {
        foreach (ShopButton tempButton in bodyPartSelectionButton)
        {
            Button[] buttons = tempButton.Button.GetComponentsInChildren<Button>();
            foreach (Button button in buttons)
            {
                button.enabled = active;
            }
        }

        foreach (List<ShopButton> tempButtons in bodyPartToShopButton.Values)
        {

            foreach (ShopButton tempButton in tempButtons)
            {

                Button[] buttons = tempButton.Button.GetComponentsInChildren<Button>();
                foreach (Button button in buttons)
                {
                    button.enabled = active;
                }
            }
        }
    }

    /// <summary>
    /// This method is called when a button has result EMPTY and the user decides to own it.
    /// </summary>
    /// <param name="shopButton">the shop button.</param>
    public void saveButtonResult(ShopButton shopButton)
    {
        // The pressed button is always marked SELECTED; the rest applies only to full outfits.
        PlayerPrefsManager.saveButtonResult(shopButton, "SELECTED");

        //if you bought outfit, you own all the body parts.
        if (shopButton.BodyPart.Equals(BodyPart.FULL))
        {
            // Every button in every group whose OutfitName equals the bought outfit is marked
            // SELECTED.
            foreach (List<ShopButton> shopButtonList in bodyPartToShopButton.Values)
            {
                foreach (ShopButton temp in shopButtonList)
                {
                    if (temp.OutfitName.Equals(shopButton.OutfitName))
                    {
                        PlayerPrefsManager.saveButtonResult(temp, "SELECTED");
                    }
                }
            }
            //normal eyes for this outfit?
            if (bodyPartToShopButton[BodyPart.EYES].Where(e => e.OutfitName.Equals(shopButton.OutfitName)).ToList().Count <= 0)
            {
                // The outfit has no eyes of its own, so the button named "eyes_standard" is
                // selected instead; it must exist or the [0] index throws.
                ShopButton shopButtonEyes = bodyPartToShopButton[BodyPart.EYES].Where(e => e.Name.Equals("eyes_standard")).ToList()[0];
                PlayerPrefsManager.saveButtonResult(shopButtonEyes, "SELECTED");
            }
            //normal hat for this outfit? (when i buy for example hip hop 2 -> hat standard set unselected.
            if (bodyPartToShopButton[BodyPart.HAT].Where(e => e.OutfitName.Equals(shopButton.OutfitName)).ToList().Count <= 0)
            {
                // Runs only when the outfit has no hat: each hat currently SELECTED is reset to
                // EMPTY, and outfitService.cleanHat is called once for each such hat.
                foreach (ShopButton temp in bodyPartToShopButton[BodyPart.HAT])
                {
                    if (PlayerPrefsManager.getButtonResult(temp).Equals("SELECTED"))
                    {
                        PlayerPrefsManager.saveButtonResult(temp, "EMPTY");
                        outfitService.cleanHat();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Update all ticks for one body part. Actually tick for all buttons.
    /// </summary>
    /// <param name="bodyPart">Body part.</param>
    public void updateTick(BodyPart bodyPart)
    {
        // A full outfit changes results in every group, so all buttons are refreshed; otherwise
        // only the pressed part's list is refreshed.
        if (bodyPart.Equals(BodyPart.FULL))
        {
            foreach (List<ShopButton> tempList in bodyPartToShopButton.Values)
            {
                foreach (ShopButton buttonTemp in tempList)
                {
                    shopMetadataService.updateShopButton(buttonTemp);
                }
            }
        }
        else
        {
            foreach (ShopButton buttonTemp in bodyPartToShopButton[bodyPart])
            {
                shopMetadataService.updateShopButton(buttonTemp);
            }
        }
    }

    /// <summary>
    /// This method is called when the user presses a button that costs coins.
    /// </summary>
    /// <param name="button">button.</param>
    private void onCoinButton(ShopButton button)
    {
        SoundManager.instance.playOnce(SoundManager.AudioSourceType.BUTTON);
        setActiveButtons(false);
        // buy is true when the stored coins cover the price parsed from CoinText; for example, 300
        // coins against "250" gives true. The popup opens either way, and CoinText must hold an
        // integer or int.Parse throws.
        bool buy = PlayerPrefsManager.getNumberOfCoins() >= int.Parse(button.CoinText.text);

        shopPopupService.update(button.CoinText.text, ShopPopupService.Payment.COIN, button, buy);
    }

    /// <summary>
    /// This method is called when the user presses a button that costs real money.
    /// </summary>
    /// <param name="button">button.</param>
    private void onMoneyButton(ShopButton button)
    {
        SoundManager.instance.playOnce(SoundManager.AudioSourceType.BUTTON);
        setActiveButtons(false);

        // Restore opens no popup: it calls the IAP controller directly and turns input back on at
        // once. Every other money button opens the popup with buy set to true.
        if (button.Name.Equals("RestorePurchase"))
        {
            iapController.RestorePurchases();
            setActiveButtons(true);
        }
        else
        {
            shopPopupService.update(button.MoneyText.text, ShopPopupService.Payment.MONEY, button, true);
        }
    }

    /// <summary>
    /// This method is called when the user presses button all the buttons having the check image.
    /// </summary>
    /// <param name="button">button.</param>
    private void onCheckButton(ShopButton button)
    {
        SoundManager.instance.playOnce(SoundManager.AudioSourceType.BUTTON);
        // Only an EMPTY result is acted on; pressing the tick of a button in any other state only
        // plays the sound.
        if (PlayerPrefsManager.getButtonResult(button).Equals("EMPTY"))
        {
            saveButtonResult(button);
            updateTick(button.BodyPart);
        }
    }

    /// <summary>
    /// This method is called when the user presses one of the buttons that saves the body part that is going to be changed
    /// </summary>
    /// <param name="button">button.</param>
    private void onBodyPartSelectorButton(GameObject button, bool onInit)
    {
        // onInit suppresses the click sound for the call made from init.
        if (!onInit)
        {
            SoundManager.instance.playOnce(SoundManager.AudioSourceType.BUTTON);
        }
        // Finds the selector by instance id; pressing the selector that is already chosen changes
        // nothing.
        ShopButton newValue = bodyPartSelectionButton.Where(e => e.GameObjectId.Equals(button.GetInstanceID())).ToList()[0];

        if (newValue != null && !newValue.Equals(previousSelectedBodyPartSelectionButton))
        {
            newValue.Img.color = selectedColor;
            if (previousSelectedBodyPartSelectionButton != null)
            {
                previousSelectedBodyPartSelectionButton.Img.color = notSelectedColor;
            }
            previousSelectedBodyPartSelectionButton = newValue;
            changeBodyPart(newValue.BodyPart);
        }
    }

    /// <summary>
    /// Sets proper actions for back button.
    /// </summary>
    private void onBackButton()
    {
        SoundManager.instance.playOnce(SoundManager.AudioSourceType.BUTTON);
        SceneAnimator.loadLevel(0, 1, 1, Color.black);
    }

    /// <summary>
    /// Sets a store price on the matching button and reports "Success" or "Failed". A title with
    /// digits is a coin pack: its first digit run, such as "500" from "500 Coins", is matched
    /// against the first digit run of each coin button name, such as "Coins-500". A title without
    /// digits is taken as the ad-removal product and always succeeds.
    /// </summary>
    public string updateCoinButtons(string productTitle, string priceString)
    {
        if (Regex.Match(productTitle, @"\d+").Success)
        {
            string number = Regex.Match(productTitle, @"\d+").Value;
            List<ShopButton> coinButtons = bodyPartToShopButton[BodyPart.COIN];

            List<ShopButton> restoreShopButtons = coinButtons.Where(it => Regex.Match(it.Name, @"\d+").Value.Equals(number)).ToList();
            if (restoreShopButtons.Count != 0)
            {
                //update money text
                ShopButton restoreShopButton = restoreShopButtons[0];
                restoreShopButton.MoneyText.text = priceString;
                return "Success";
            }
        }
        else
        {
            ShopButton noAdsShopButton = bodyPartToShopButton[BodyPart.ADS][0];
            noAdsShopButton.MoneyText.text = priceString;
            return "Success";
        }

        return "Failed";
    }

    /// <summary>
    /// Credits the number in the product title as coins, so "1000 Coins" adds 1000, then refreshes
    /// the money display; the title must contain digits or int.Parse throws.
    /// </summary>
    public void onCorrectPurchase(string productTitle)
    {
        string number = Regex.Match(productTitle, @"\d+").Value;
        PlayerPrefsManager.addNumberOfCoins(int.Parse(number));
        this.shopMoneyDisplay.update();
    }

    /// <summary>
    /// Hides only the ad-removal purchase button now and stores the flag, so createNoAdsButtons
    /// hides both ADS buttons the next time the shop is built.
    /// </summary>
    public void removeAds()
    {
        bodyPartToShopButton[BodyPart.ADS][0].MoneyButton.SetActive(false);
        PlayerPrefsManager.setGameAds(1);
    }

    /// <summary>
    /// Hides whole coin-pack buttons, and enableMoneyButtons shows them again; the ADS group is not
    /// touched by either.
    /// </summary>
    public void disableMoneyButtons()
    {
        foreach (ShopButton shopButton in bodyPartToShopButton[BodyPart.COIN])
        {
            shopButton.Button.SetActive(false);
        }
    }

    public void enableMoneyButtons()
    {
        foreach (ShopButton shopButton in bodyPartToShopButton[BodyPart.COIN])
        {
            shopButton.Button.SetActive(true);
        }
    }

}
