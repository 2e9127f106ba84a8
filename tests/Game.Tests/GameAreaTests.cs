/*
 * Drives whole GameArea levels through the Driver helper: it starts a level, waits and holds for
 * counts of frames and taps overlay objects, then checks what the game shows and what
 * PlayerPrefsManager saved. The static player field is set by play and read by flyTo and runTo, so
 * each test calls play, or finishFirstLevel, before either helper. Ad outcomes are steered by
 * setting Advertisement.result before a tap, since Advertisement reports whatever that field
 * holds. A few tests build parts by hand after Engine.reset and call a class's per-frame method
 * directly. Others change the global screen size or culture and put it back in finally.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>Plays levels of the GameArea scene as a player would: waits, holds to fly, taps the overlay's buttons.</summary>
public class GameAreaTests
{
    /// <summary>
    /// Holds the robot of the level started last; being static, it is stale until play runs in the
    /// current test.
    /// </summary>
    private static Transform player;

    private static void play(int world, int level)
    {
        // Prefs are reset before the level is chosen and the scene started, so saved stars, coins
        // and unlocks start fresh in every test.
        TestGame.freshPrefs();
        BesidesScene.worldNumber = world;
        BesidesScene.levelNumber = level;
        Driver.start(1);
        Driver.hold(2);
        player = Driver.find("player").transform;
    }

    /// <summary>Flies on at about height y, holding whenever the robot is below it, until it passes x.</summary>
    private static void flyTo(float x, float y)
    {
        // Looks ahead by a fifth of the vertical velocity: at y -0.3 rising at 2, the guess is
        // -0.3 + 0.4 = 0.1, not below a target of 0, so it waits two frames instead of holding.
        Rigidbody2D body = player.GetComponent<Rigidbody2D>();
        while (player.position.x < x) if (player.position.y + body.velocity.y / 5 < y) Driver.hold(2); else Driver.wait(2);
    }

    private static void runTo(float x)
    {
        // Capped at 3000 one-frame waits, so a robot that stops short, say against a box, ends the
        // loop instead of keeping it going.
        for (int i = 0; i < 3000 && player.position.x < x; i++) Driver.wait(1);
    }

    private static bool shown(string name) => Driver.find(name) != null;

    private static string text(string name) => TestGame.component<TextMesh>(name).text;

    /// <summary>Level 1 of world 1: the coin line over the first box, the single coin before the end, about 14 s.</summary>
    private static void finishFirstLevel(int idle = 0, bool ads = false)
    {
        play(1, 1);
        if (ads) AdsUtil.init();
        // Idle frames only delay the run; a test passes 1500 to make it slow enough to earn no
        // star.
        Driver.wait(idle);
        flyTo(24, 0);
        runTo(45);
        flyTo(49, 0);
        runTo(61);
    }

    [Fact]
    public void finishingGradesTheRunSavesItAndShowsTheStarsOneByOne()
    {
        finishFirstLevel();
        Driver.wait(35);
        // 35 frames after the finish only the first star is out; 60 more bring all three, then the
        // buttons.
        Assert.True(shown("star1Anim") && !shown("star2Anim"));
        Driver.wait(60);
        Assert.True(shown("star1Anim") && shown("star2Anim") && shown("star3Anim"));
        Assert.True(shown("play") && shown("restart") && shown("menu"));
        LevelJson saved = PlayerPrefsManager.getLevelStats().worlds[0].levels[0];
        Assert.Equal((3, 1f), (saved.stars, saved.result));
        // The line's 1000 plus the single coin's 200 give 1200, all saved as coins.
        Assert.Equal(1200, PlayerPrefsManager.getNumberOfCoins());
        // Finishing level 1 of world 1 unlocks up to level 2.
        Assert.Equal(2, PlayerPrefsManager.checkWhichLevelIsUnlocked(1));
    }

    [Fact]
    public void aCoinAddsTwoHundred()
    {
        play(1, 1);
        flyTo(20.2f, 0);
        // By x 20.2 one coin of the line is taken, 200; by x 24 the line has given 1000, five
        // coins of 200.
        Assert.Equal("200", text("moneyText"));
        flyTo(24, 0);
        Assert.Equal("1000", text("moneyText"));
        Assert.False(shown("coin-line/coin"));
    }

    [Fact]
    public void speedRaisesTheTopSpeedForThirtyUnits()
    {
        play(1, 3);
        flyTo(10, 0);
        Driver.wait(30);
        // Seven with the boost, against five without, compared to two decimals.
        Assert.Equal(7, player.GetComponent<Rigidbody2D>().velocity.x, 2);
        Assert.Equal(Color.white, TestGame.component<SpriteRenderer>("hud/speed").color);
        flyTo(17, 0);
        runTo(40);
        Driver.wait(2);
        // Past x 40 the boost is over: back to 5, and the hud icon is no longer white.
        Assert.Equal(5, player.GetComponent<Rigidbody2D>().velocity.x, 2);
        Assert.NotEqual(Color.white, TestGame.component<SpriteRenderer>("hud/speed").color);
    }

    [Fact]
    public void aBoxHurtsAndStopsTheRobot()
    {
        play(1, 1);
        Driver.wait(300);
        // Without flying, the robot stops at the first box near x 15 and loses 0.12 of its life;
        // the bar's x scale shows the same 0.88.
        Assert.InRange(player.position.x, 14.5f, 15.5f);
        Assert.Equal(0.88f, GameController.getInstance.getPlayerLive().getPlayerLive(), 2);
        Assert.Equal(0.88f, Driver.find("playerLiveBar").transform.localScale.x, 2);
    }

    [Fact]
    public void atNoLifeTheRobotBreaksAndEveryFourthFailureShowsAVideo()
    {
        string log = TestGame.printed(() =>
        {
            play(1, 20);
            // Three failures already counted make this one the fourth, the one expected to show a
            // video.
            BesidesScene.failNumber = 3;
            // Burnt by the fire, then the fire-wall; over the wall, the rocket and the white laser finish it.
            Driver.wait(450);
            Driver.hold(60);
            Driver.wait(100);
            Driver.hold(60);
            // Up to 600 more frames, ending as soon as the robot is deactivated.
            for (int i = 0; i < 600 && player.gameObject.activeSelf; i++) Driver.wait(1);
        });
        Assert.False(player.gameObject.activeSelf);
        // The head has no parent once the robot breaks apart.
        Assert.Null(Driver.find("head").transform.parent);
        Assert.True(shown("pauseComponent") && shown("restart") && shown("menu"));
        // The play button's collider is off, so a dead robot cannot resume.
        Assert.False(TestGame.component<Collider2D>("play").enabled);
        // Advertisement.Show prints its placement, or video when that is null, so this line shows
        // a video was played.
        Assert.Contains("[Ad] video", log);
        Driver.tap("restart");
        // Restart reloads the same level, 20.
        Assert.Equal("Level 20", text("levelNumber"));
    }

    [Fact]
    public void escapePausesAndPlayResumes()
    {
        play(1, 1);
        flyTo(20.2f, 0);
        // The coin's audio source is picked by its SoundManager.AudioSourceType index while the
        // coin sound plays.
        AudioSource coinSound = Driver.find("SoundManager").GetComponents<AudioSource>()[(int)SoundManager.AudioSourceType.COIN];
        Driver.escape();
        float x = player.position.x;
        string time = text("timeStats");
        Driver.wait(60);
        Assert.True(shown("pauseComponent"));
        // Over 60 paused frames neither the robot nor the time shown moves.
        Assert.Equal((x, time), (player.position.x, text("timeStats")));
        Driver.tap("play");
        Driver.wait(30);
        Assert.False(shown("pauseComponent"));
        // 30 resumed frames carry the robot more than one unit on.
        Assert.True(player.position.x > x + 1);
        // The coin's sound, playing at the first pause, came back with play and has ended since.
        coinSound.Stop();
        Driver.tap("pause");
        Assert.True(shown("pauseComponent"));
        Driver.tap("play");
        Assert.False(coinSound.isPlaying);
    }

    [Fact]
    public void playAfterTheFinishGoesToTheNextLevel()
    {
        finishFirstLevel();
        Driver.wait(90);
        Driver.tap("play");
        // Play from the finished level 1 moves to level 2 of the same world.
        Assert.Equal((1, 2), (BesidesScene.worldNumber, BesidesScene.levelNumber));
        Assert.Equal("Level 2", text("levelNumber"));
    }

    [Fact]
    public void aLifeChallengeGradesTheLifeLeftByItsThresholds()
    {
        play(1, 4);
        flyTo(17, 0.5f);
        Driver.wait(150);
        // Life left after the hit around x 17, checked before the run goes on.
        Assert.Equal(0.76f, GameController.getInstance.getPlayerLive().getPlayerLive(), 2);
        flyTo(31, 0);
        runTo(62);
        Driver.wait(95);
        Assert.True(shown("star2Anim") && !shown("star3Anim"));
        // With that life left, the challenge grades two stars, not three, yet the level counts as
        // finished and unlocks up to level 5.
        Assert.Equal(2, PlayerPrefsManager.getLevelStats().worlds[0].levels[3].stars);
        Assert.Equal(5, PlayerPrefsManager.checkWhichLevelIsUnlocked(1));
    }

    [Fact]
    public void aRunWithNoStarOffersTheVideoThatUnlocksTheNextLevel()
    {
        // 1500 idle frames make the run slow enough to earn no star, which turns play into the
        // video offer.
        finishFirstLevel(1500);
        Driver.wait(60);
        Assert.True(shown("play/video"));
        Assert.Equal(0, PlayerPrefsManager.getLevelStats().worlds[0].levels[0].stars);
        Advertisement.result = ShowResult.Skipped;
        Driver.tap("play");
        // A skipped video unlocks nothing, and the overlay stays.
        Assert.Equal(1, PlayerPrefsManager.checkWhichLevelIsUnlocked(1));
        Assert.True(shown("pauseComponent"));
        Advertisement.result = ShowResult.Finished;
        Driver.tap("play");
        // A finished video unlocks level 2 and starts it.
        Assert.Equal((2, 2), (PlayerPrefsManager.checkWhichLevelIsUnlocked(1), BesidesScene.levelNumber));
        Assert.Equal("Level 2", text("levelNumber"));
    }

    [Fact]
    public void extraMoneyDoublesTheCoinsOnlyAfterAFinishedVideo()
    {
        // Passing true initializes ads after the level has started.
        finishFirstLevel(0, true);
        Driver.wait(90);
        Advertisement.result = ShowResult.Skipped;
        Driver.tap("extraMoney");
        // Skipped, the coins stay at the run's 1200; finished, they double to 2400 and the button
        // goes.
        Assert.Equal((1200, "1200"), (PlayerPrefsManager.getNumberOfCoins(), text("coinText")));
        Advertisement.result = ShowResult.Finished;
        Driver.tap("extraMoney");
        Assert.Equal((2400, "2400"), (PlayerPrefsManager.getNumberOfCoins(), text("coinText")));
        Assert.False(shown("extraMoney"));
    }

    [Fact]
    public void thePortalCarriesTheRobotToItsExit()
    {
        play(1, 8);
        flyTo(18, 2.4f);
        runTo(32);
        Rigidbody2D body = player.GetComponent<Rigidbody2D>();
        // At the portal's entry the robot sits at exactly y 1.5; the loop below waits while its
        // body stays kinematic, at most 60 frames.
        Assert.Equal(1.5f, player.position.y);
        for (int i = 0; i < 60 && body.bodyType == RigidbodyType2D.Kinematic; i++) Driver.wait(1);
        // It comes out near x 39, at about the entry's height.
        Assert.InRange(player.position.x, 39, 39.3f);
        Assert.InRange(player.position.y, 1.5f, 1.8f);
    }

    [Fact]
    public void theGateOpensOnlyOnceItsKeyIsTaken()
    {
        foreach (bool key in new[] { false, true })
        {
            play(3, 10);
            // The two runs differ only in where flying starts, x 12 or 17; the assertions expect
            // the key taken on the first and missed on the second.
            runTo(key ? 12 : 17);
            flyTo(21, 0);
            Driver.wait(60);
            Assert.Equal(key, !shown("key"));
            // The gate turns to 270 degrees only with the key, and only then does the robot get
            // past x 23.
            Assert.Equal(key ? 270 : 0, Driver.find("moving_down").transform.eulerAngles.z, 0);
            Assert.Equal(key, player.position.x > 23);
        }
    }

    [Fact]
    public void aLayerDriftingLeftUnderAStillCameraKeepsTheViewCovered()
    {
        Engine.reset();
        SceneParts.camera(3.6f);
        GameObject background = SceneParts.make("background", null, 0, 0);
        background.AddComponent<SpriteRenderer>().sprite = SceneParts.sprite("background", 12.8f, 7.2f);
        GameObject layer = SceneParts.make("layer", null, 0, 0);
        layer.AddComponent<SpriteRenderer>().sprite = SceneParts.sprite("layer", 12.8f, 7.2f);
        // The layer is driven by calling onLateUpdate directly, with no scene loop and a camera
        // that never moves.
        BackgroundParallax parallax = new BackgroundParallax(new List<GameObject> { layer }, background, new List<float> { -1 }, new List<float> { 0 });
        // 2000 frames drift the tiles 33 units, past two wraps.
        for (int i = 0; i < 2000; i++) parallax.onLateUpdate();
        float[] tiles = UnityEngine.Object.FindObjectsOfType<SpriteRenderer>().Where(r => r.name.StartsWith("layer")).Select(r => r.transform.position.x).OrderBy(x => x).ToArray();
        // Neighbouring tiles stay one sprite width, 12.8, apart, and the two leftmost lie either
        // side of x 0, so the middle of the view stays covered.
        Assert.Equal(12.8f, tiles[1] - tiles[0], 3);
        Assert.InRange(0f, tiles[0], tiles[1]);
    }

    [Fact]
    public void onAScreenWiderThanTheGameTheSideBarsCoverOnlyWhatLiesBeyondIt()
    {
        Screen.width = 1000;
        Screen.height = 400;
        try
        {
            play(1, 1);
            float camera = Camera.main.transform.position.x;
            // The view is 7.2 high and 18 wide; the playfield is the middle 12.8.
            Bounds left = TestGame.component<SpriteRenderer>("leftStripe").bounds, right = TestGame.component<SpriteRenderer>("rightStripe").bounds;
            // 1000 by 400 is 2.5 times as wide as high, so 7.2 × 2.5 = 18, which leaves 9 on each
            // side; the bars start at ±6.4, the edges of the 12.8 playfield, and reach at least
            // ±9.
            Assert.Equal((-6.4f, 6.4f), ((float)Math.Round(left.max.x - camera, 3), (float)Math.Round(right.min.x - camera, 3)));
            Assert.True(left.min.x - camera <= -9 && right.max.x - camera >= 9);
        }
        finally
        {
            // Restored to 1280 by 720, so later tests see a 16:9 screen again.
            Screen.width = 1280;
            Screen.height = 720;
        }
    }

    [Fact]
    public void coinsStillTurnOnAfterThirtyTwoThousandFrames()
    {
        Engine.reset();
        Transform robot = new GameObject("player").transform;
        Coin coin = new Coin("coin-single", new Vector2(30, 0));
        ComponentController controller = new ComponentController(new List<Obstacle>(), new List<Coin> { coin }, robot);
        // 32770 updates take the frame count just past 32767, the largest signed 16-bit value,
        // before the robot comes near.
        for (int i = 0; i < 32770; i++) controller.onUpdate();
        robot.position = new Vector3(15, 0, 0);
        for (int i = 0; i < 5; i++) controller.onUpdate();
        // With the robot moved to x 15, 15 short of the coin at 30, five updates must be enough to
        // make the coin active.
        Assert.Contains(coin, controller.getActiveCoins());
    }

    [Fact]
    public void aDeviceWithCommaDecimalsReadsTheLevelsDotDecimals()
    {
        CultureInfo culture = CultureInfo.CurrentCulture;
        // In de-DE the comma is the decimal mark and the dot groups thousands, so
        // culture-dependent parsing would read -2.8 as -28.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            play(1, 1);
            // Level 1 puts its first box at y -2.8.
            Assert.Contains(UnityEngine.Object.FindObjectsOfType<Transform>(), t => t.name == "box" && t.parent == null && Math.Abs(t.position.y + 2.8f) < 0.01f);
        }
        finally
        {
            // Restored so that later tests parse and print with the culture they started with.
            CultureInfo.CurrentCulture = culture;
        }
    }
}
