using System;
using Xunit;

/// <summary>The saved-progress rules the menu, game and shop rest on, through the stand-in's PlayerPrefs and JsonUtility.</summary>
public class PlayerPrefsManagerTests
{
    public PlayerPrefsManagerTests() => TestGame.freshPrefs();

    [Fact]
    public void subtractingMoreCoinsThanHeldThrowsAndKeepsTheBalance()
    {
        PlayerPrefsManager.addNumberOfCoins(300);
        PlayerPrefsManager.subtrackNumberOfCoins(100);
        Assert.Throws<ArgumentException>(() => PlayerPrefsManager.subtrackNumberOfCoins(201));
        Assert.Equal(200, PlayerPrefsManager.getNumberOfCoins());
    }
}
