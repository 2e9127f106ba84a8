/*
 * Opens the Shop scene with fresh prefs and a set coin balance, clicks through tabs, item buttons
 * and the purchase popup, and checks the saved balance, the coin text, the saved item states and
 * the player's sprites. Coin packs go through UnityPurchasing, which adds coins only after
 * approveNextPurchaseForTest.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ShopTests
{
    private static void open(int coins)
    {
        TestGame.freshPrefs();
        PlayerPrefsManager.addNumberOfCoins(coins);
        Driver.start(3);
    }

    private static string text(string path) => TestGame.component<Text>(path).text;
    /// <summary>
    /// Returns null when no saved item has that name.
    /// </summary>
    private static string state(string item) => PlayerPrefsManager.getShopResult().items.Find(i => i.name == item)?.state;

    [Fact]
    public void buyingAPartTakesTheCoinsSelectsItAndDressesThePlayer()
    {
        // The santa body costs 8000, leaving 2000 of the 10000.
        open(10000);
        Driver.click("SlideArea/body");
        Driver.click("body_santa/CoinButton");
        Assert.Equal("8000", text("coinsImages/CoinText"));
        Driver.click("Accept");
        Assert.Equal(2000, PlayerPrefsManager.getNumberOfCoins());
        Assert.Equal("2000", text("coins"));
        // Selecting a body part empties the standard item of the same part.
        Assert.Equal("SELECTED", state("BODY_SANTA"));
        Assert.Equal("EMPTY", state("BODY_STANDARD"));
        Assert.Equal("selectedTick", TestGame.component<Image>("body_santa/TickButton").sprite.name);
        Assert.Equal("body_santa", TestGame.component<SpriteRenderer>("player/body").sprite.name);
    }

    [Fact]
    public void thePopupRefusesWhenTheCoinsAreShort()
    {
        // The outfit costs 20000, more than the 1000 held, so the popup has no Accept and
        // rejecting it changes nothing.
        open(1000);
        Driver.click("SANTA/CoinButton");
        Assert.Equal("20000", text("coinsImages/CoinText"));
        Assert.Null(Driver.find("Accept"));
        Driver.click("Reject");
        Assert.Null(Driver.find("popUp"));
        Assert.Equal(1000, PlayerPrefsManager.getNumberOfCoins());
    }

    private static void buyCoinPack(bool approved)
    {
        open(0);
        Driver.click("SlideArea/coin");
        Driver.click("Coins-100000/Button");
        // Approval has to be set before Accept starts the purchase; the balance starts at 0, so it
        // shows the pack alone.
        if (approved) UnityPurchasing.approveNextPurchaseForTest();
        Driver.click("Accept");
    }

    [Fact]
    public void aDeclinedCoinPackPurchaseAddsNothing()
    {
        buyCoinPack(false);
        Assert.Equal(0, PlayerPrefsManager.getNumberOfCoins());
        Assert.Equal("0", text("coins"));
        Assert.Null(Driver.find("Coins-100000"));
    }

    [Fact]
    public void anApprovedCoinPackPurchaseAddsThePacksCoins()
    {
        buyCoinPack(true);
        Assert.Equal(100000, PlayerPrefsManager.getNumberOfCoins());
        Assert.Equal("100000", text("coins"));
    }

    [Fact]
    public void restoringPurchasesLogsTheOutcomeAndLeavesTheShopUsable()
    {
        open(0);
        Driver.click("SlideArea/ads");
        // Restore is unsupported here and only logs a failure, after which other tabs, popups and
        // back still work.
        Assert.Contains("RestorePurchases FAIL. Not supported on this platform.", TestGame.printed(() => Driver.click("RestorePurchase/Button")));
        Driver.click("SlideArea/hat");
        Driver.click("hat_santa/CoinButton");
        Assert.NotNull(Driver.find("popUp"));
        Driver.click("Reject");
        Driver.click("back");
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void buyingAnOutfitSelectsAllItsPartsAndDressesThePlayer()
    {
        // The outfit costs 20000, leaving 5000.
        open(25000);
        Driver.click("SANTA/CoinButton");
        Driver.click("Accept");
        Assert.Equal(5000, PlayerPrefsManager.getNumberOfCoins());
        foreach (string part in new[] { "FULL", "BODY", "ARM", "LEG", "HAT" })
            Assert.Equal(("SELECTED", "EMPTY"), (state(part + "_SANTA"), state(part + "_STANDARD")));
        // The eyes keep their standard selection after the outfit is bought.
        Assert.Equal("SELECTED", state("EYES_STANDARD"));
        // The player now shows the santa sprites on body, arm2, leg2 and hat.
        Assert.Equal(new[] { "body_santa", "arm_santa", "leg_santa", "hat_santa" },
            new[] { "body", "arm2", "leg2", "hat" }.Select(p => TestGame.component<SpriteRenderer>("player/" + p).sprite.name));
    }
}
