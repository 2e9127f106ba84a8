using System;
using shop;
using Xunit;

/// <summary>The saved-progress rules the menu, game and shop rest on, through the stand-in's PlayerPrefs and JsonUtility.</summary>
public class PlayerPrefsManagerTests
{
    public PlayerPrefsManagerTests() => TestGame.freshPrefs();

    [Fact]
    public void progressSummaryRoundTripsThroughPlayerPrefs()
    {
        PlayerPrefsManager.onFirstLoad();
        BesidesScene.summary.worlds[1].levels[4].stars = 2;
        BesidesScene.summary.worlds[1].levels[4].time = 12.5f;
        BesidesScene.summary.worlds[1].levels[4].gameType = GameType.TIME_CHALANGE;
        PlayerPrefsManager.setLevelStats(BesidesScene.summary);

        PlayerPrefsManager.onFirstLoad();
        LevelJson level = BesidesScene.summary.worlds[1].levels[4];
        Assert.Equal(3, BesidesScene.summary.worlds.Count);
        Assert.Equal(40, BesidesScene.summary.worlds[2].levels.Count);
        Assert.Equal((5, 2, 12.5f, GameType.TIME_CHALANGE), (level.number, level.stars, level.time, level.gameType));
    }

    [Fact]
    public void subtractingMoreCoinsThanHeldThrowsAndKeepsTheBalance()
    {
        PlayerPrefsManager.addNumberOfCoins(300);
        PlayerPrefsManager.subtrackNumberOfCoins(100);
        Assert.Throws<ArgumentException>(() => PlayerPrefsManager.subtrackNumberOfCoins(201));
        Assert.Equal(200, PlayerPrefsManager.getNumberOfCoins());
    }

    [Fact]
    public void savingASelectedItemEmptiesTheEarlierChoiceOfThatPartOnly()
    {
        ShopButton standardHat = new ShopButton { BodyPart = BodyPart.HAT, OutfitName = OutfitName.STANDARD };
        ShopButton santaHat = new ShopButton { BodyPart = BodyPart.HAT, OutfitName = OutfitName.SANTA };
        ShopButton santaBody = new ShopButton { BodyPart = BodyPart.BODY, OutfitName = OutfitName.SANTA };
        PlayerPrefsManager.saveButtonResult(standardHat, "SELECTED");
        PlayerPrefsManager.saveButtonResult(santaBody, "SELECTED");
        PlayerPrefsManager.saveButtonResult(santaHat, "SELECTED");

        Assert.Equal("EMPTY", PlayerPrefsManager.getButtonResult(standardHat));
        Assert.Equal("SELECTED", PlayerPrefsManager.getButtonResult(santaHat));
        Assert.Equal("SELECTED", PlayerPrefsManager.getButtonResult(santaBody));
        Assert.Equal("NOT_PRECISED", PlayerPrefsManager.getButtonResult(new ShopButton { BodyPart = BodyPart.LEG, OutfitName = OutfitName.SANTA }));
    }
}
