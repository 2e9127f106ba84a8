/*
 * Drives the Menu scene with Driver taps and checks where the sliding menu and world carousel
 * settle, which level buttons show as locked, unlocked or starred, and what progress gets saved.
 * The tap helper waits 90 frames by default so slides finish before positions are read.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests
{
    private static float x(string name) => Driver.find(name).transform.position.x;
    private static string sprite(string name) => Driver.find(name).GetComponent<SpriteRenderer>().sprite.name;

    private static void tap(string name, int frames = 90)
    {
        Driver.tap(name);
        Driver.wait(frames);
    }

    [Fact]
    public void playMovesToWorldChoice()
    {
        TestGame.start(0);
        Assert.True(Advertisement.isInitialized);
        Assert.Equal(1, PlayerPrefsManager.getNumberOfStarts());
        // Play slides the menu one screen, to -12.8; choosing a world slides it again, to -25.6.
        tap("Play");
        Assert.Equal(-12.8, x("movingMenu"), 2);
    }

    [Fact]
    public void worldShowsUnlockedLevelsWithTheirStars()
    {
        // freshPrefs nulls the summary, so onFirstLoad must fill it before its worlds are indexed
        // and the stars and unlock are saved.
        TestGame.freshPrefs();
        PlayerPrefsManager.onFirstLoad();
        BesidesScene.summary.worlds[2].levels[0].stars = 3;
        BesidesScene.summary.worlds[2].levels[1].stars = 1;
        PlayerPrefsManager.setLevelStats(BesidesScene.summary);
        PlayerPrefsManager.setUnlockedLevel(3, 3);
        Driver.start(0);
        tap("Play");
        tap("worldRight", 40);
        tap("worldRight", 40);
        // The third right tap finds no further world, so the third world stays centred.
        tap("worldRight", 40);
        Assert.Equal(0, x("thirdWorld"), 1);
        tap("thirdWorld");
        Assert.Equal(-25.6, x("movingMenu"), 2);
        Assert.Equal(40, Driver.find("panel3").transform.childCount);
        // Levels with 3, 1 and 0 stars give four full stars, then five shadows.
        Assert.Equal(new[] { "star", "star", "star", "star", "shadowStar", "shadowStar", "shadowStar", "shadowStar", "shadowStar" },
            new[] { "3_1", "3_2", "3_3" }.SelectMany(b => new[] { "leftStar", "middleStar", "rightStar" }.Select(s => sprite(b + "/" + s))));
        Assert.Equal("unlocked3", sprite("3_3"));
        Assert.Equal("locked3", sprite("3_4"));
        tap("3_4");
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        tap("3_3");
        Assert.Equal("GameArea", SceneManager.GetActiveScene().name);
        Assert.Equal((3, 3), (BesidesScene.worldNumber, BesidesScene.levelNumber));
    }

    [Fact]
    public void unblockUnlocksTheNextLevelOnlyAfterAFinishedVideo()
    {
        TestGame.start(0);
        tap("Play");
        tap("firstWorld");
        // The next ad reports this result, and a skipped video must leave level 2 locked.
        Advertisement.result = ShowResult.Skipped;
        tap("unblock");
        Assert.Equal("locked1", sprite("1_2"));
        tap("levelBack");
        tap("firstWorld");
        Advertisement.result = ShowResult.Finished;
        tap("unblock");
        Assert.Equal(2, PlayerPrefsManager.checkWhichLevelIsUnlocked(1));
        Assert.Equal("unlocked1", sprite("1_2"));
        Assert.Equal("locked1", sprite("1_3"));
    }

    [Theory]
    [InlineData("rate")]
    [InlineData("Play")]
    public void rateWindowShowsOnTheSecondStart(string closer)
    {
        // wasTriggered is a static that freshPrefs leaves alone, so it is reset here; otherwise an
        // earlier test would keep the window from showing.
        typeof(RateService).GetField("wasTriggered", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        TestGame.start(0);
        Assert.Null(Driver.find("rateWindow"));
        // A restart on the same prefs counts as the second start.
        Driver.start(0);
        Assert.NotNull(Driver.find("rateWindow"));
        string output = TestGame.printed(() => tap(closer, 1));
        // Only rate opens the store link; either closer just hides the window and leaves the menu
        // at 0.
        Assert.Equal(closer == "rate", output.Contains("[OpenURL] market://"));
        Assert.Null(Driver.find("rateWindow"));
        Assert.Equal(0, x("movingMenu"), 2);
        tap("Play");
        Assert.Equal(-12.8, x("movingMenu"), 2);
    }

    private static void worldsAt(params double[] xs)
    {
        string[] worlds = { "firstWorld", "secondWorld", "thirdWorld" };
        for (int i = 0; i < 3; i++) Assert.Equal(xs[i], x(worlds[i]), 0.05);
    }

    [Fact]
    public void theWorldArrowsStopAtTheFirstAndTheLastWorld()
    {
        TestGame.start(0);
        tap("Play");
        tap("worldLeft", 60);
        // Worlds that are not centred sit 3.45 to either side, and a left tap on the first world
        // changes nothing.
        worldsAt(0, 3.45, 3.45);
        for (int i = 0; i < 3; i++) tap("worldRight", 60);
        worldsAt(-3.45, -3.45, 0);
        tap("worldLeft", 60);
        worldsAt(-3.45, 0, 3.45);
    }
}
