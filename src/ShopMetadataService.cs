/*
 * Fills shop buttons with prices and tick states from three JSON files, loaded once from Resources
 * in the constructor. updateShopButton dispatches on the button's BodyPart. Coin packs and ads
 * removal get a money price. Full outfits and single parts get a coin price with the money button
 * hidden, plus a tick from the state PlayerPrefsManager stores for each button. Selected part
 * items are also applied to the player through OutfitService, and coinMetadataDictionary exposes
 * coin prices keyed by pack name.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using shop;
using static ShopPopupService;

public class ShopMetadataService {

    private FullBodyModel fullBodyMetadata;
    private CoinModel coinMetadata;
    private PartBodyModel partBodyMetadata;
    private Sprite selectedTick;
    private Sprite emptyTick;
    private Sprite crossedTick;
    private OutfitService outfitService;
    /// <summary>
    /// updateTick compares these against PlayerPrefsManager.getButtonResult; NOT_PRCISED triggers
    /// the default selection of the STANDARD outfit.
    /// </summary>
    private const string NOT_PRCISED = "NOT_PRECISED";
    private const string EMPTY = "EMPTY";
    private const string SELECTED = "SELECTED";
    private const string CROSSED = "CROSSED";

    private class FullBodyModel {
        public string category;
        public List<ShopEntry> objects;
    }

    private class CoinModel {
        public string category;
        public List<ShopCoinEntry> objects;
    }

    /// <summary>
    /// Part items are grouped by subcategory, matched against OutfitName; the entries inside are
    /// named after a BodyPart.
    /// </summary>
    private class PartBodyModel {
        public string category;
        public List<SubcategoryEntry> objects;
    }

    [System.Serializable]
    private class SubcategoryEntry {
        public string subcategory;
        public List<ShopEntry> objects;
    }

    [System.Serializable]
    private class ShopEntry {
        public string name;
        public float price;
        public int coin;

        public ShopEntry(string name, float price, int coin) {
            this.name = name;
            this.price = price;
            this.coin = coin;
        }
    }

    [System.Serializable]
    private class ShopCoinEntry {
        public string name;
        public float price;

        public ShopCoinEntry(string name, float price) {
            this.name = name;
            this.price = price;
        }
    }

    public ShopMetadataService(Sprite selectedTick, Sprite emptyTick, Sprite crossedTick, OutfitService outfitService) {
        this.selectedTick = selectedTick;
        this.emptyTick = emptyTick;
        this.crossedTick = crossedTick;
        this.outfitService = outfitService;

        // JsonUtility fills public fields by name, so the JSON keys must match these fields. A
        // missing resource makes the cast yield null, and reading .text then throws.
        TextAsset fullBodyMetadataTextAsset = Resources.Load("shop/metadata/fullBodyMetadata") as TextAsset;
        this.fullBodyMetadata = JsonUtility.FromJson<FullBodyModel>(fullBodyMetadataTextAsset.text);

        TextAsset partBodyMetadata = Resources.Load("shop/metadata/partBodyMetadata") as TextAsset;
        this.partBodyMetadata = JsonUtility.FromJson<PartBodyModel>(partBodyMetadata.text);

        TextAsset coinMetadata = Resources.Load("shop/metadata/coinMetadata") as TextAsset;
        this.coinMetadata = JsonUtility.FromJson<CoinModel>(coinMetadata.text);
    }

    public void updateShopButton(ShopButton shopButton) {
        switch(shopButton.BodyPart) {
            case BodyPart.COIN:
                updateCoinButton(shopButton);
                break;
            case BodyPart.ADS:
                // Only the button named AdsRemoval gets a price; other ADS buttons are left
                // untouched.
                if(shopButton.Name.Equals("AdsRemoval")) {
                    updateAdsButton(shopButton);
                }
                break;
            case BodyPart.FULL:
                updateFullBodyButton(shopButton);
                updateTick(shopButton);
                break;
            default:
                updatePartBodyButton(shopButton);
                updateTick(shopButton);
                break;
        } 
    }

    private void updateAdsButton(ShopButton shopButton) {
        // This price is fixed rather than read from metadata; {0:f} prints fixed-point with the
        // culture's default number of decimals.
        shopButton.MoneyText.text = string.Format("PLN {0:f}", 4.99);
        shopButton.MoneyText.resizeTextForBestFit = false;
        shopButton.MoneyText.fontSize = 24;
    }

    private void updateCoinButton(ShopButton shopButton) {
        // Takes the first run of digits in the name, which must equal a coin entry's name; if no
        // entry matches, indexing [0] throws.
        string numberOfCoin = Regex.Match(shopButton.Name, @"\d+").Value;
        
        ShopCoinEntry metadata = coinMetadata.objects.Where(e => e.name.Equals(numberOfCoin)).ToList()[0];

        // Best-fit is turned off and the font pinned to 24, so the price text does not rescale.
        shopButton.MoneyText.text = string.Format("PLN {0:f}", metadata.price);
        shopButton.MoneyText.resizeTextForBestFit = false;
        shopButton.MoneyText.fontSize = 24;
        shopButton.CoinText.text = metadata.name;
    }

    private void updateFullBodyButton(ShopButton shopButton) {
        // The outfit's enum name must equal a full-body entry's name; with no match, entries[0]
        // throws.
        List<ShopEntry> entries = fullBodyMetadata.objects.Where(e => e.name.Equals(shopButton.OutfitName.ToString())).ToList();
      
        ShopEntry metadata = entries[0];

        shopButton.MoneyText.text = string.Format("PLN {0:f}", metadata.price);
        shopButton.MoneyText.fontSize = 12;
        shopButton.MoneyButton.SetActive(false);
        shopButton.CoinText.text = string.Format("{0:d}", metadata.coin);
        // Centres the coin button vertically after the money button is hidden, keeping its x.
        shopButton.CoinButton.gameObject.transform.localPosition = new Vector3(shopButton.CoinButton.gameObject.transform.localPosition.x, 0f, 0f);
    }

    private void updatePartBodyButton(ShopButton shopButton) {
        // Unlike the full-body case, a missing subcategory or body-part entry leaves the button
        // unchanged instead of throwing.
        List<SubcategoryEntry> entries = partBodyMetadata.objects.Where(e => e.subcategory.Equals(shopButton.OutfitName.ToString())).ToList();
        if(entries.Count > 0) {
            List<ShopEntry> entry = entries[0].objects.Where(e => e.name.Equals(shopButton.BodyPart.ToString())).ToList();
            if(entry.Count > 0) {
                ShopEntry metadata = entry[0];
                shopButton.MoneyText.text = string.Format("PLN {0:f}", metadata.price);
                shopButton.MoneyText.fontSize = 12;
                shopButton.MoneyButton.SetActive(false);
                shopButton.CoinText.text = string.Format("{0:d}", metadata.coin);
                shopButton.CoinButton.gameObject.transform.localPosition = new Vector3(shopButton.CoinButton.gameObject.transform.localPosition.x, 0f, 0f);
            }
        }
    }

    private void updateTick(ShopButton shopButton) {
        // Read anew on each call; an unrecognized value falls through the switch and changes
        // nothing.
        string buttonResult = PlayerPrefsManager.getButtonResult(shopButton);
        switch(buttonResult) {
            case NOT_PRCISED:
                // With no saved state, only STANDARD is selected by default. It is saved as
                // SELECTED, but its purchase buttons stay visible until a later updateTick reads
                // that value.
                if(OutfitName.STANDARD.Equals(shopButton.OutfitName)) {
                    shopButton.TickImage.sprite = selectedTick;
                    shopButton.TickImage.SetNativeSize();
                    PlayerPrefsManager.saveButtonResult(shopButton, SELECTED);
                }
                break;
            case SELECTED:
                shopButton.TickImage.sprite = selectedTick;
                shopButton.TickImage.SetNativeSize();
                shopButton.CoinButton.SetActive(false);
                shopButton.MoneyButton.SetActive(false);
                // Full outfits are not applied here; only part items update the player.
                if(!shopButton.BodyPart.Equals(BodyPart.FULL)) {
                    outfitService.updateOutfit(shopButton);
                }
                break;
            case EMPTY:
                // Empty tick with both purchase buttons hidden; CROSSED below leaves them visible.
                shopButton.TickImage.sprite = emptyTick;
                shopButton.TickImage.SetNativeSize();
                shopButton.CoinButton.SetActive(false);
                shopButton.MoneyButton.SetActive(false);
                break;
            case CROSSED:
                shopButton.TickImage.sprite = crossedTick;
                shopButton.TickImage.SetNativeSize();
                break;
        }
    }

    public Dictionary<string, string> coinMetadataDictionary() {
        // Maps pack name to price text; ToDictionary throws on duplicate names, and price.ToString
        // follows the current culture.
        return new Dictionary<string, string>(coinMetadata.objects.ToDictionary(a => a.name, a => a.price.ToString()));
    }

}
