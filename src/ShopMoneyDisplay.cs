/*
 * Shows the stored coin count in a Text, set on construction and whenever update is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopMoneyDisplay
{
    private Text coinText;

    public ShopMoneyDisplay(GameObject coin) {
        this.coinText = coin.GetComponent<Text>();
        update();
    }

    public void update() {
        coinText.text = PlayerPrefsManager.getNumberOfCoins().ToString();
    }
}
