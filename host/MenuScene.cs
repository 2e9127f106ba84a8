// Builds the Menu scene's objects, as the scene file would in Unity.
using System.Collections.Generic;
using UnityEngine;
using static SceneParts;

/// <summary>
/// This builds the three sliding menu screens, the controller that is wired to them, and a hidden
/// rate window.
/// </summary>
public static class MenuScene
{
    public static void build()
    {
        // A size of 3.6 makes the view 7.2 units high. With a 12.8-unit screen width that is a
        // 16:9 view, the same 12.8 by 7.2 the rate window's collider covers.
        SceneParts.camera(3.6f);
        make("SoundManager", null, 0, 0).AddComponent<SoundManager>();

        // Three screens side by side, 12.8 apart, as MenuMover moves them.
        Transform menu = make("movingMenu", null, 0, 0).transform;
        // These buttons sit on the first screen, at x 0.
        button("Play", menu, 0, 0.5f);
        button("Options", menu, -3, -2);
        button("Shop", menu, 3, -2);
        button("likeButton", menu, 5.5f, -3);
        TextMesh coinText = make("coinText", menu, 5, 3).AddComponent<TextMesh>();
        // Unlike the game scene, all nine parts here, including eyes and hat, are direct children
        // of the player at its origin. Each has a sprite.
        GameObject player = make("player", menu, -4, -0.5f);
        foreach (string part in new[] { "body", "arm", "arm2", "head", "jaws", "eyes", "leg", "leg2", "hat" })
            make(part, player.transform, 0, 0).AddComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("robot/hero1/" + part.TrimEnd('2') + "_standard");

        // At x 12.8 the world slider forms the second screen.
        Transform slider = make("worldSlider", menu, 12.8f, 0).transform;
        List<GameObject> worlds = new List<GameObject>();
        foreach (string name in new[] { "firstWorld", "secondWorld", "thirdWorld" })
        {
            // All three worlds are 3 by 2 buttons at the same spot, each with a blank sprite of
            // the same size.
            GameObject world = button(name, slider, 0, 0, 3, 2);
            world.AddComponent<SpriteRenderer>().sprite = sprite(name, 3, 2);
            worlds.Add(world);
        }

        // At x 25.6, which is 2 × 12.8, the level buttons form the third screen.
        Transform levels = make("levelButtonsBackground", menu, 25.6f, 0).transform;
        LevelButtonComponents[] levelComponents = new LevelButtonComponents[3];
        for (int i = 0; i < 3; i++)
        {
            // Each background sits 7.2 units up, one full view height above the screen's centre.
            GameObject background = make("background" + (i + 1), levels, 0, 7.2f);
            // The unlocked and locked sprites use sprite()'s 1 by 1 default size.
            levelComponents[i] = new LevelButtonComponents { word = background, unlocked = sprite("unlocked" + (i + 1)), locked = sprite("locked" + (i + 1)), star = sprite("star", 0.5f, 0.5f), shadowStar = sprite("shadowStar", 0.5f, 0.5f) };
        }
        GameObject unblockLevel = make("unblockLevel", levels, 5, -3);
        button("unblock", unblockLevel.transform, 0, 0);

        GameObject holder = make("menuController", null, 0, 0);
        // The menu's robot is reachable through a GameAreaObjects whose only field set is the
        // player.
        holder.AddComponent<GameAreaObjects>().playerPubilcComponents = new PlayerPublicComponents { player = player };
        MenuObjects objects = holder.AddComponent<MenuObjects>();
        objects.movingMenu = menu.gameObject;
        objects.worldSlider = slider.gameObject;
        objects.worlds = worlds;
        // Both arrows are placed at the slider's origin with 0.8 by 0.8 colliders.
        objects.worldLeftArrow = button("worldLeft", slider, 0, 0, 0.8f, 0.8f);
        objects.worldRightArrow = button("worldRight", slider, 0, 0, 0.8f, 0.8f);
        objects.worldBack = button("worldBack", slider, -5.5f, -3);
        objects.levelButtonsBackground = levels.gameObject;
        objects.buttonPanel = make("buttonPanel", levels, 0, 0);
        // levelBack is created as a button but stored in no MenuObjects field.
        button("levelBack", levels, -5.5f, -3);
        objects.level1 = levelComponents[0];
        objects.level2 = levelComponents[1];
        objects.level3 = levelComponents[2];
        objects.coinText = coinText;
        objects.audioSourcesGo = make("audioSources", null, 0, 0);
        make("clean", objects.audioSourcesGo.transform, 0, 0).AddComponent<AudioSource>();
        make("crushers", objects.audioSourcesGo.transform, 0, 0).AddComponent<AudioSource>();
        objects.unblockLevel = unblockLevel;
        MenuController controller = holder.AddComponent<MenuController>();
        controller.menuObjects = objects;
        // The controller gets the GameAreaObjects added to the same holder above.
        controller.gameAreaObjects = holder.GetComponent<GameAreaObjects>();
        controller.playerPrefsSecurity = make("playerPrefsSecurity", null, 0, 0);

        // The rate window lies nearest to the camera, so while it shows every tap lands on it.
        RateService rate = make("rateService", null, 0, 0).AddComponent<RateService>();
        // The window's local z of -5 is nearer the camera than the menu at z 0.
        rate.rateGo = make("rateWindow", null, 0, 0, -5);
        // The collider covers 12.8 by 7.2, the whole view.
        rate.rateGo.AddComponent<BoxCollider2D>().size = new Vector2(12.8f, 7.2f);
        rate.title = make("title", rate.rateGo.transform, 0, 1.5f).AddComponent<TextMesh>();
        // Local z -1 inside the window gives world z -6, nearer still. So a tap inside the 2 by 1
        // box meets the rate button before the window.
        GameObject rateButton = make("rate", rate.rateGo.transform, 0, -1, -1);
        rateButton.AddComponent<BoxCollider2D>().size = new Vector2(2, 1);
        rate.rateButton = rateButton.AddComponent<TextMesh>();
        // The window starts hidden.
        rate.rateGo.SetActive(false);
    }
}
