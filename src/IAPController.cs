/*
 * Connects Unity IAP to the shop's buttons. init registers five coin packs and the ads-removal
 * product, each with per-store ids, and starts initialization with this object as the listener. On
 * success, the store's localized prices are pushed to the buttons and money buttons are enabled;
 * initialization or purchase failures disable them. A purchase starts from a shop button name
 * through getProductId and OnPurchaseClicked. Completed purchases go back to ButtonService, routed
 * by whether the product id contains digits, and restoring needs a successful initialization on an
 * Apple platform.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;
using System.Text.RegularExpressions;
using System;

public class IAPController : IStoreListener {
    /// <summary>
    /// Set only when every product's button update in OnInitialized succeeded; RestorePurchases
    /// checks it.
    /// </summary>
    private bool isInitialized = false;
    private ButtonService buttonService;
    /// <summary>
    /// Assigned in OnInitialized and null before that, so purchases need initialization first.
    /// </summary>
    private IStoreController controller;
    private IExtensionProvider extensions;
    public IAPController(ButtonService buttonService) {
        this.buttonService = buttonService;
    }

    public void init() { 

        // Each product has one shared id plus its Google Play and App Store ids; getProductId must
        // produce these shared ids.
        var iapBuilder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        iapBuilder.AddProduct("100000_gold_coins", ProductType.Consumable, 
            new IDs() {
                { "100000coins", GooglePlay.Name },
                { "100000Coins", AppleAppStore.Name }
            });
        iapBuilder.AddProduct("200000_gold_coins", ProductType.Consumable,
            new IDs() {
                { "200000coins", GooglePlay.Name },
                { "200000Coins", AppleAppStore.Name }
            });
        iapBuilder.AddProduct("500000_gold_coins", ProductType.Consumable,
            new IDs() {
                { "500000coins", GooglePlay.Name },
                { "500000Coins", AppleAppStore.Name }
            });
         iapBuilder.AddProduct("1000000_gold_coins", ProductType.Consumable,
            new IDs() {
                { "1000000coins", GooglePlay.Name },
                { "1000000Coins", AppleAppStore.Name }
            });
        iapBuilder.AddProduct("5000000_gold_coins", ProductType.Consumable,
           new IDs() {
                { "5000000coins", GooglePlay.Name },
                { "5000000Coins", AppleAppStore.Name }
           });
        iapBuilder.AddProduct("adsremoval", ProductType.Consumable,
            new IDs() {
                { "adsremoval", GooglePlay.Name },
                { "adsRemoval", AppleAppStore.Name }
            });
        // Asynchronous: the result arrives later through OnInitialized or OnInitializeFailed.
        UnityPurchasing.Initialize(this, iapBuilder);
    }

    /// <summary>
    /// A name containing any digit counts as a coin pack: its first six characters are dropped and
    /// '_gold_coins' is appended, so a six-character prefix followed by 500000 gives
    /// 500000_gold_coins. Any other name is lowercased, e.g. AdsRemoval becomes adsremoval.
    /// </summary>
    public string getProductId(string shopButtonName) {
        if(Regex.Match(shopButtonName, @"\d+").Success) {
            return  shopButtonName.Substring(6) + "_gold_coins";
        }
        return shopButtonName.ToLower();
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions) {
        this.controller = controller;
        this.extensions = extensions;
        Boolean result = true;
        // Stops at the first product whose button update returns 'Failed'; money buttons are then
        // not enabled and isInitialized stays false.
        foreach(var productMetadata in controller.products.all) {
           string httpCode =  buttonService.updateCoinButtons(productMetadata.definition.id, productMetadata.metadata.localizedPriceString);
           if (httpCode.Equals("Failed")) {
                result = false;
                break;
            }
        }
        if (result) {
            this.isInitialized = result;
            buttonService.enableMoneyButtons();
        }
    }

    public void OnInitializeFailed(InitializationFailureReason error) {
        buttonService.disableMoneyButtons();
    }
    public void OnPurchaseClicked(string productId) {
        this.controller.InitiatePurchase(productId);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e) {
        // Coin packs are recognized by digits in their id; any other product is handled as ads
        // removal.
        if (Regex.Match(e.purchasedProduct.definition.id, @"\d+").Success) {
            buttonService.onCorrectPurchase(e.purchasedProduct.definition.id);
        } else {
            buttonService.removeAds();
        }
        // Complete tells Unity IAP the purchase is finished, so this transaction is not reported
        // again.
        return PurchaseProcessingResult.Complete;
    }

    /// <summary>
    /// Disables all money buttons, whichever product failed.
    /// </summary>
    public void OnPurchaseFailed(Product i, PurchaseFailureReason p) {
        buttonService.disableMoneyButtons();
    }

    public void RestorePurchases() {
        if (!isInitialized) {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer) {
            Debug.Log("RestorePurchases started ...");
            var apple = extensions.GetExtension<IAppleExtensions>();
            // The callback only logs; restored transactions themselves arrive through
            // ProcessPurchase.
            apple.RestoreTransactions((result) => {
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        } else {
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }
}
