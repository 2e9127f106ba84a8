// Builds the GameArea scene's objects, as the scene file would in Unity.
using System.Collections.Generic;
using UnityEngine;
using static SceneParts;

/// <summary>
/// Each call creates a whole new set of objects and connects them to one another through public
/// fields. Most references go into GameAreaObjects and its member structures. Driver.build calls
/// this for build index 1.
/// </summary>
public static class GameAreaScene
{
    public static void build()
    {
        // An orthographic size of 3.6 is half the view's height, so the camera shows 7.2 world
        // units from top to bottom.
        GameObject camera = SceneParts.camera(3.6f);
        camera.AddComponent<BlackStripesController>().blackPixel = sprite("blackPixel", 0.01f, 0.01f);
        // The player's AudioSource is a child object of SoundManager, not a second component on
        // SoundManager itself.
        SoundManager sound = make("SoundManager", null, 0, 0).AddComponent<SoundManager>();
        sound.playerAudioSource = make("playerAudio", sound.transform, 0, 0).AddComponent<AudioSource>();

        // GameAreaObjects and GameController share one object. The controller is handed the
        // objects and the timer directly.
        GameObject holder = make("gameController", null, 0, 0);
        GameAreaObjects objects = holder.AddComponent<GameAreaObjects>();
        GameController controller = holder.AddComponent<GameController>();
        controller.gameAreaObjects = objects;
        controller.iEnumeratorTimer = holder.AddComponent<IEnumeratorTimer>();
        // The "clean" and "crushers" children are named as the Menu and Shop scenes name them.
        objects.audioSourcesGo = make("audioSources", null, 0, 0);
        make("clean", objects.audioSourcesGo.transform, 0, 0).AddComponent<AudioSource>();
        make("crushers", objects.audioSourcesGo.transform, 0, 0).AddComponent<AudioSource>();

        // The robot stands on the floor, whose top is at -3.3; its parts fly apart when it breaks.
        GameObject player = make("player", null, -4.5f, -2.95f);
        player.tag = "Player";
        Rigidbody2D body = player.AddComponent<Rigidbody2D>();
        // This keeps the robot upright whatever forces the physics applies.
        body.freezeRotation = true;
        // The box is 0.7 high, so it reaches 0.35 below the player's centre. That centre is at
        // -2.95, so the bottom is at -2.95 - 0.35 = -3.3, which is the floor's top.
        player.AddComponent<BoxCollider2D>().size = new Vector2(0.6f, 0.7f);
        player.AddComponent<Animator>();
        // The robotElements list starts empty, and the loop below fills it.
        PlayerPublicComponents parts = new PlayerPublicComponents { player = player, accelerationX = 4, maxSpeedX = 5, maxSpeedY = 5, robotElements = new List<GameObject>() };
        Transform head = null;
        // robotElements receives the parts in this array's order, so body is at index 0 and leg2
        // at index 6.
        foreach (string part in new[] { "body", "head", "jaws", "arm", "arm2", "leg", "leg2" })
        {
            // Each part sits at the player's origin at scale 0.35.
            GameObject element = make(part, player.transform, 0, 0, 0, 0.35f);
            // TrimEnd('2') lets the second arm and leg share art with the first: "arm2" becomes
            // "arm", which loads "robot/hero1/arm_standard".
            element.AddComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("robot/hero1/" + part.TrimEnd('2') + "_standard");
            // The collider exists but is switched off, so the part takes no part in collisions
            // until some code enables it.
            element.AddComponent<BoxCollider2D>().enabled = false;
            // Each leg gets a "foot" child 0.3 below it. The foot has a SpriteRenderer but no
            // sprite.
            if (part.StartsWith("leg")) make("foot", element.transform, 0, -0.3f).AddComponent<SpriteRenderer>();
            // The head is remembered so that eyes and hat can be attached to it after the loop.
            if (part == "head") head = element.transform;
            parts.robotElements.Add(element);
        }
        // Eyes and hat hang under the head and inherit its 0.35 scale. The hat's local 0.3
        // therefore puts it 0.3 × 0.35 = 0.105 world units above the head's centre.
        make("eyes", head, 0, 0).AddComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("robot/hero1/eyes_standard");
        make("hat", head, 0, 0.3f).AddComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("robot/hero1/hat_standard");
        // Every effect starts inactive as a child of the player. These ten are stored in fields of
        // parts.
        parts.smoke = effect("smoke", player);
        parts.electric = effect("electric", player);
        parts.fireParticle = effect("fireParticle", player);
        parts.addOnParticle = effect("addOnParticle", player);
        parts.collisionParticle = effect("collisionParticle", player);
        parts.liveLight = effect("liveLight", player);
        parts.timeLight = effect("timeLight", player);
        parts.destroyLight = effect("destroyLight", player);
        parts.swapGravityLight = effect("swapGravityLight", player);
        parts.coinMagnesLight = effect("coinMagnesLight", player);
        // These two effects are created the same way but are kept in no field here.
        effect("glueParticle", player);
        effect("rocketParticle", player);
        objects.playerPubilcComponents = parts;
        objects.playerAudioClips = new PlayerAudioClips();
        // cameraTarget is a child of the player, so it moves wherever the player moves.
        objects.cameraMain = new CameraPublicComponents { mainCamera = camera, cameraTarget = make("cameraTarget", player.transform, 0, 0) };

        // Three layers per theme, in the order BackgroundController hands them on: hills, ground, ceiling.
        objects.firstTheme = theme();
        objects.secondTheme = theme();
        objects.thirdTheme = theme();
        objects.gui = new GamePublicGui
        {
            timeIcon = sprite("timeIcon", 0.5f, 0.5f), coinIcon = sprite("coinIcon", 0.5f, 0.5f), moneyWhiteBar = sprite("moneyWhiteBar", 2, 0.5f),
            playerInternalLiveBar = sprite("playerInternalLiveBar", 2, 0.3f), playerExternalLiveBar = sprite("playerExternalLiveBar", 2.1f, 0.4f),
        };

        // The HUD, the requirements and the pause overlay hang on the camera, nearer to it than the level.
        Transform view = make("hud", camera.transform, 0, 0, 9).transform;
        // Relative to the camera, the pause button sits near the top-left corner. The view reaches
        // 3.6 above the centre, and the button is at y 3.1.
        button("pause", view, -5.9f, 3.1f, 0.8f, 0.8f);
        // The six add-on icons sit in a row at y 3.1, 0.6 apart, running from x -3 to x 0.
        objects.addOnsSpriteComponents = new AddOnsSpriteComponents
        {
            life = addOn("live", view, -3), time = addOn("time", view, -2.4f), speed = addOn("speed", view, -1.8f),
            destroy = addOn("destroy", view, -1.2f), swapGravity = addOn("swapGravity", view, -0.6f), magnes = addOn("coinMagnes", view, 0),
        };
        // The requirement lines step down one unit at a time, from levelNumber at y 2 to life at
        // -3.
        Transform popup = make("requirements", view, 0, 0).transform;
        objects.requirements = new Requiremnts
        {
            levelNumber = text("levelNumber", popup, 0, 2), gameType = text("gameType", popup, 0, 1), goldTime = text("goldTime", popup, 0, 0),
            silverTime = text("silverTime", popup, 0, -1), bronzeTime = text("bronzeTime", popup, 0, -2), life = make("life", popup, 0, -3), requirements = popup.gameObject,
        };

        Transform overlay = make("pauseComponent", view, 0, 0).transform;
        PauseComponents pause = new PauseComponents { pauseComponent = overlay.gameObject };
        // The array holds three groups of three: indices 0–2 are the stars, 3–5 their unachieved
        // sprites and 6–8 their animated sprites. Index i + 3 and index i + 6 both belong to star
        // i.
        GameObject[] stars = new GameObject[9];
        for (int i = 0; i < 3; i++)
        {
            string name = "star" + (i + 1);
            // x = i × 1.2 - 1.2 places the stars at -1.2, 0 and 1.2.
            stars[i] = make(name, overlay, i * 1.2f - 1.2f, 1.8f);
            stars[i + 3] = make(name + "Unachieved", stars[i].transform, 0, 0);
            stars[i + 3].AddComponent<SpriteRenderer>().sprite = sprite("starUnachieved", 1, 1);
            stars[i + 6] = make(name + "Anim", stars[i].transform, 0, 0);
            stars[i + 6].AddComponent<SpriteRenderer>().sprite = sprite("star", 1, 1);
            // Only the animated copy starts hidden. The unachieved sprite shows by default.
            stars[i + 6].SetActive(false);
        }
        pause.star1 = stars[0]; pause.star2 = stars[1]; pause.star3 = stars[2];
        pause.star1Unachieved = stars[3]; pause.star2Unachieved = stars[4]; pause.star3Unachieved = stars[5];
        pause.star1Anim = stars[6]; pause.star2Anim = stars[7]; pause.star3Anim = stars[8];
        pause.liveInternal = make("liveInternal", overlay, 0, 0.8f);
        pause.liveInternal.AddComponent<SpriteRenderer>().sprite = sprite("liveInternal", 2, 0.3f);
        pause.timeText = text("timeText", overlay, -1, 0);
        pause.coinText = text("coinText", overlay, 1, 0);
        pause.play = button("play", overlay, 0, -1.5f, 1, 1);
        pause.play.AddComponent<SpriteRenderer>().sprite = sprite("play", 1, 1);
        // The "video" badge sits at the play button's top-right and starts hidden.
        make("video", pause.play.transform, 0.4f, 0.4f).SetActive(false);
        button("restart", overlay, -1.5f, -1.5f, 1, 1);
        button("menu", overlay, 1.5f, -1.5f, 1, 1);
        pause.extraMoney = button("extraMoney", overlay, 0, -2.8f, 2, 0.6f);
        // The extraMoney button starts hidden.
        pause.extraMoney.SetActive(false);
        objects.pauseComponents = pause;
        // The overlay is filled in first and then hidden, so the pause UI is invisible when the
        // scene opens.
        overlay.gameObject.SetActive(false);

        // This is added last, once the robot's parts, effects and GameAreaObjects are all in
        // place.
        player.AddComponent<PlayerCollidersEvents>();
    }

    /// <summary>
    /// Only the first layer has a parallax factor, 0.5. Every speed starts at 0.
    /// </summary>
    private static BackgroundPublicComponents theme() => new BackgroundPublicComponents
    {
        parallaxBackgroundSpeed = new List<float> { 0, 0, 0 },
        parallaxBackgroundFactor = new List<float> { 0.5f, 0, 0 },
    };

    /// <summary>
    /// The effect is created as an inactive child at the player's origin.
    /// </summary>
    private static GameObject effect(string name, GameObject player)
    {
        GameObject go = make(name, player.transform, 0, 0);
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// Icons are scaled 0.35 like the robot's parts. Their Animator starts disabled, so the sprite
    /// loaded from "sprites/add-on/&lt;name&gt;" shows as it is.
    /// </summary>
    private static SpriteRenderer addOn(string name, Transform parent, float x)
    {
        SpriteRenderer renderer = make(name, parent, x, 3.1f, 0, 0.35f).AddComponent<SpriteRenderer>();
        renderer.sprite = Resources.Load<Sprite>("sprites/add-on/" + name);
        renderer.gameObject.AddComponent<Animator>().enabled = false;
        return renderer;
    }

    /// <summary>
    /// This creates a TextMesh with no text, placed on the given parent.
    /// </summary>
    private static TextMesh text(string name, Transform parent, float x, float y) => make(name, parent, x, y).AddComponent<TextMesh>();
}
