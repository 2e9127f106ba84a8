// The host's driver: does the engine's part for the game's scripts. It builds a scene, queues input, steps frames,
// finds objects and prints what the screen would show. The command loop and the tests both use it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Driver
{
    /// <summary>A fresh start of the game at the given build index, as a player who opens the app.</summary>
    public static void start(int scene)
    {
        Engine.reset();
        BesidesScene.firstLoading = true;
        SceneAnimator.isFading = false;
        SceneManager.builder = build;
        SceneManager.loadNow(scene);
        settle();
    }

    public static void build(int index)
    {
        switch (index)
        {
            case 0: MenuScene.build(); break;
            case 1: GameAreaScene.build(); break;
            case 2: OptionsScene.build(); break;
            case 3: ShopScene.build(); break;
            case 4: LevelEditorScene.build(); break;
        }
    }

    public static void wait(int frames)
    {
        for (int i = 0; i < frames; i++) Engine.step();
    }

    /// <summary>Runs the queued input, then lets a scene change that it started finish.</summary>
    public static void settle()
    {
        do Engine.step(); while (Input.pendingFrames > 0);
        for (int i = 0; i < 600 && SceneAnimator.isFading; i++) Engine.step();
    }

    /// <summary>The active object of that name, or at that "a/b" path, the last path part named.</summary>
    public static GameObject find(string path)
    {
        string[] parts = path.Split('/');
        foreach (GameObject go in GameObject.FindObjectsOfType<Transform>().Select(t => t.gameObject).Where(g => g.activeInHierarchy && g.name == parts[parts.Length - 1]))
        {
            Transform t = go.transform;
            bool match = true;
            for (int i = parts.Length - 2; i >= 0 && match; i--)
            {
                t = t.parent;
                match = t != null && t.name == parts[i];
            }
            if (match) return go;
        }
        return null;
    }

    private static GameObject require(string path) => find(path) ?? throw new ArgumentException("no active object named " + path);

    private static Vector2 screenPoint(GameObject go)
    {
        Collider2D collider = go.GetComponent<Collider2D>();
        Vector3 world = collider != null ? collider.bounds.center : go.transform.position;
        return Camera.main.WorldToScreenPoint(world);
    }

    private static Touch touch(Vector2 at, TouchPhase phase) => new Touch { position = at, phase = phase };

    public static void tap(string name)
    {
        Vector2 at = screenPoint(require(name));
        Input.queueFrame(touch(at, TouchPhase.Began));
        Input.queueFrame(touch(at, TouchPhase.Ended));
        settle();
    }

    /// <summary>A finger stays down for n frames, on the middle of the screen.</summary>
    public static void hold(int frames)
    {
        Vector2 at = new Vector2(Screen.width / 2f, Screen.height / 2f);
        Input.queueFrame(touch(at, TouchPhase.Began));
        for (int i = 1; i < frames - 1; i++) Input.queueFrame(touch(at, TouchPhase.Stationary));
        Input.queueFrame(touch(at, TouchPhase.Ended));
        settle();
    }

    /// <summary>A touch on the object, moved in ten frames to world x, y, and lifted there.</summary>
    public static void drag(string name, float x, float y)
    {
        Vector2 from = screenPoint(require(name));
        Vector2 to = Camera.main.WorldToScreenPoint(new Vector3(x, y, 0));
        Input.queueFrame(touch(from, TouchPhase.Began));
        for (int i = 1; i <= 10; i++) Input.queueFrame(new Touch { position = Vector2.Lerp(from, to, i / 10f), phase = TouchPhase.Moved });
        Input.queueFrame(touch(to, TouchPhase.Ended));
        settle();
    }

    public static void click(string name)
    {
        Button button = require(name).GetComponent<Button>() ?? throw new ArgumentException(name + " is no button");
        if (!button.enabled || !button.interactable) throw new ArgumentException(name + " is disabled");
        button.onClick.Invoke();
        settle();
    }

    public static void slide(string name, float value)
    {
        require(name).GetComponent<UnityEngine.UI.Slider>().value = value;
        settle();
    }

    public static void type(string name, string text)
    {
        require(name).GetComponent<InputField>().text = text;
        settle();
    }

    public static void escape()
    {
        Input.pressKey(KeyCode.Escape);
        settle();
    }

    /// <summary>The stand-in for a screen: the scene, then each active object with its text, sprite, alpha and place.</summary>
    public static string show(string name = null)
    {
        StringBuilder sb = new StringBuilder("scene " + SceneManager.GetActiveScene().name + "\n");
        IEnumerable<GameObject> roots = name == null
            ? GameObject.FindObjectsOfType<Transform>().Where(t => t.parent == null).Select(t => t.gameObject)
            : new[] { require(name) };
        foreach (GameObject root in roots) describe(root, 0, sb);
        return sb.ToString();
    }

    private static void describe(GameObject go, int depth, StringBuilder sb)
    {
        if (!go.activeInHierarchy) return;
        sb.Append(' ', depth * 2).Append(go.name);
        Vector3 p = go.transform.position;
        sb.Append(string.Format(CultureInfo.InvariantCulture, " ({0:0.##}, {1:0.##})", p.x, p.y));
        TextMesh mesh = go.GetComponent<TextMesh>();
        Text text = go.GetComponent<Text>();
        if (mesh != null) sb.Append(" text=\"").Append(mesh.text).Append('"');
        if (text != null) sb.Append(" text=\"").Append(text.text).Append('"');
        SpriteRenderer sr = go.GetComponent<SpriteRenderer>();
        if (sr != null && sr.enabled && sr.sprite != null) sb.Append(" sprite=").Append(sr.sprite.name);
        if (sr != null && sr.color.a < 1) sb.Append(" alpha=").Append(sr.color.a.ToString("0.##", CultureInfo.InvariantCulture));
        Image image = go.GetComponent<Image>();
        if (image != null && image.sprite != null) sb.Append(" image=").Append(image.sprite.name);
        if (image != null && image.color.a < 1) sb.Append(" alpha=").Append(image.color.a.ToString("0.##", CultureInfo.InvariantCulture));
        UnityEngine.UI.Slider slider = go.GetComponent<UnityEngine.UI.Slider>();
        if (slider != null) sb.Append(" value=").Append(slider.value.ToString(CultureInfo.InvariantCulture));
        sb.Append('\n');
        foreach (Transform child in go.transform) describe(child.gameObject, depth + 1, sb);
    }
}
