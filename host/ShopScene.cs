// Builds the Shop scene's objects, as the scene file would in Unity.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This builds the shop's robot, UI objects, hidden purchase popup and audio sources, then hands
/// them to ShopTouchManager.
/// </summary>
public static class ShopScene
{
    public static void build()
    {
        // A size of 5 gives a view 10 units high.
        SceneParts.camera(5);

        GameObject sound = new GameObject("SoundManager");
        // Here the player AudioSource is on SoundManager's own object, not on a child.
        sound.AddComponent<SoundManager>().playerAudioSource = sound.AddComponent<AudioSource>();

        GameObject player = new GameObject("player");
        // The nine parts are children of the player at its origin. TrimEnd('2') maps "arm2" and
        // "leg2" onto the "arm" and "leg" art.
        foreach (string part in new[] { "body", "arm", "arm2", "head", "jaws", "eyes", "leg", "leg2", "hat" })
        {
            GameObject go = new GameObject(part);
            go.transform.SetParent(player.transform);
            string sprite = part.TrimEnd('2') + "_standard";
            go.AddComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("robot/hero1/" + sprite);
        }

        // The Canvas object holds mainImage, and the Image component goes on mainImage.
        Image mainImage = ui("mainImage", ui("Canvas", null)).AddComponent<Image>();
        GameObject back = ui("back", null);
        back.AddComponent<Button>();
        GameObject coins = ui("coins", null);
        coins.AddComponent<Text>();

        GameObject popUp = ui("popUp", null);
        // This builds the chain popUp → PopUp → PopUp, with the innermost "PopUp" holding the
        // texts and buttons.
        GameObject inner = ui("PopUp", ui("PopUp", popUp));
        ui("CoinText", ui("coinsImages", inner)).AddComponent<Text>();
        ui("MoneyText", ui("moneyImages", inner)).AddComponent<Text>();
        ui("Accept", inner).AddComponent<Button>();
        ui("Reject", inner).AddComponent<Button>();
        // Hiding the outer popUp hides everything under it.
        popUp.SetActive(false);

        GameObject audio = new GameObject("audioSources");
        new GameObject("clean").transform.SetParent(audio.transform);
        new GameObject("crushers").transform.SetParent(audio.transform);
        // This adds one AudioSource to each of the two children, clean and crushers.
        foreach (Transform t in audio.transform) t.gameObject.AddComponent<AudioSource>();

        ShopTouchManager manager = new GameObject("ShopTouchManager").AddComponent<ShopTouchManager>();
        manager.player = player;
        manager.mainImage = mainImage;
        // Each slider's listener calls the manager's method and discards the new value.
        manager.verticalSlider = slider("verticalSlider", manager.onVerticalMove);
        manager.horizontalSlider = slider("horizontalSlider", manager.onHorizontalMove);
        manager.backButton = back;
        manager.selectedTick = SceneParts.sprite("selectedTick", 0.4f, 0.4f);
        manager.emptyTick = SceneParts.sprite("emptyTick", 0.4f, 0.4f);
        manager.crossedTick = SceneParts.sprite("crossedTick", 0.4f, 0.4f);
        manager.popUp = popUp.transform;
        manager.coinDisplayer = coins;
        manager.audioSourcesGo = audio;
    }

    /// <summary>
    /// Every UI object is created with a RectTransform. A null parent leaves it at the root.
    /// </summary>
    private static GameObject ui(string name, GameObject parent)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        if (parent != null) go.transform.SetParent(parent.transform);
        return go;
    }

    private static UnityEngine.UI.Slider slider(string name, System.Action moved)
    {
        UnityEngine.UI.Slider s = ui(name, null).AddComponent<UnityEngine.UI.Slider>();
        // The lambda ignores the slider value and calls moved on every change.
        s.onValueChanged.AddListener(_ => moved());
        return s;
    }
}
