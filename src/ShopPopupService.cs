/*
 * Drives the purchase confirmation popup. update shows it for a coin or money payment and
 * remembers the button, and the Accept and Reject buttons wired in the constructor close it.
 * Accept either spends stored coins and applies the item through ButtonService and OutfitService,
 * or passes the button's name to IAPController to start a store purchase whose result arrives
 * separately. Both handlers re-enable the shop buttons before hiding the popup.
 */
using UnityEngine;
using UnityEngine.UI;
using shop;

public class ShopPopupService {

    public enum Payment {COIN, MONEY}

    private ButtonService buttonService;
    private Transform popUp;
    private string productToBuy = string.Empty;
    private Text coinText;
    private Text moneyText;
    private GameObject coin;
    private GameObject money;
    private GameObject accept;
    private GameObject reject;
    private Payment payment;
    private ShopButton shopButton;
    private ShopMoneyDisplay shopMoneyDisplay;
    private OutfitService outfitService;
    private ShopMetadataService shopMetadataService;
    private IAPController iapController;

    public ShopPopupService(Transform popUp, ShopMoneyDisplay shopMoneyDisplay, OutfitService outfitService, ButtonService buttonService, IAPController iapController) {
        this.popUp = popUp;
        this.shopMoneyDisplay = shopMoneyDisplay;
        this.outfitService = outfitService;
        this.buttonService = buttonService;
        this.iapController = iapController;
        // Paths are fixed relative to popUp; if a child is missing, Find returns null and the
        // constructor throws.
        coinText = popUp.Find("PopUp/PopUp/coinsImages/CoinText").GetComponent<Text>();
        moneyText = popUp.Find("PopUp/PopUp/moneyImages/MoneyText").GetComponent<Text>();
        coin = popUp.Find("PopUp/PopUp/coinsImages").gameObject;
        money = popUp.Find("PopUp/PopUp/moneyImages").gameObject;
        accept = popUp.Find("PopUp/PopUp/Accept").gameObject;
        reject = popUp.Find("PopUp/PopUp/Reject").gameObject;

        Button acceptButton = accept.GetComponent<Button>();
        Button rejectButton = reject.GetComponent<Button>();
        acceptButton.onClick.AddListener(onAccept);
        rejectButton.onClick.AddListener(onReject);
    }

    public void update(string text, Payment payment, ShopButton shopButton, bool isAcceptIsActive) {
        this.popUp.gameObject.SetActive(true);
        this.payment = payment;
        this.shopButton = shopButton;
        switch(payment) {
            case Payment.COIN:
                coinText.text = text;
                coin.SetActive(true);
                money.SetActive(false);
                // For coin payments the text must be a plain integer, because it is parsed here
                // and again in onAccept.
                updateAcceptButton(int.Parse(text));
                productToBuy = shopButton.Name;
                break;
            case Payment.MONEY:
                moneyText.text = text;
                money.SetActive(true);
                coin.SetActive(false);
                productToBuy = shopButton.Name;
                break;
        }
        accept.SetActive(isAcceptIsActive);
    }

    /// <summary>
    /// Shows Accept only when the stored coins cover the price, e.g. 900 coins against 1000 hides
    /// it.
    /// </summary>
    private void updateAcceptButton(int coinNumber) {
        int coins = PlayerPrefsManager.getNumberOfCoins();
        accept.SetActive(coins >= coinNumber);
    }

    public void onAccept() {
        SoundManager.instance.playOnce(SoundManager.AudioSourceType.BUTTON);
        switch (payment) {
            case Payment.MONEY:
                // Only starts the store flow; coins or ads removal are granted later through
                // IAPController.ProcessPurchase.
                string productId = iapController.getProductId(productToBuy);
                iapController.OnPurchaseClicked(productId);
                break;
            case Payment.COIN:
                // The price is read again from the popup text, not from the button.
                int coin = int.Parse(coinText.text);
                // Steps run in this order; an ArgumentException from any of them silently skips
                // the rest, and the popup still closes below.
                try {
                    PlayerPrefsManager.subtrackNumberOfCoins(coin);
                    shopMoneyDisplay.update();
                    buttonService.saveButtonResult(shopButton);
                    buttonService.updateTick(shopButton.BodyPart);
                    outfitService.updateOutfit(shopButton);
                } catch (System.ArgumentException)
                {}
                break;
        }

        buttonService.setActiveButtons(true);
        this.popUp.gameObject.SetActive(false);
    }

    public void onReject() {
        SoundManager.instance.playOnce(SoundManager.AudioSourceType.BUTTON);
        buttonService.setActiveButtons(true);        
        this.popUp.gameObject.SetActive(false);
    }
}
