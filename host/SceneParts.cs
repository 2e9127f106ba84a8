// The pieces the host's scene builders put together: a placed object, a tappable button, blank art.
using UnityEngine;

public static class SceneParts
{
    public static GameObject make(string name, Transform parent, float x, float y, float z = 0, float scale = 1)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, z);
        go.transform.localScale = new Vector3(scale, scale, 1);
        return go;
    }

    /// <summary>The main camera, orthographic, looking at the scene from z -10.</summary>
    public static GameObject camera(float size)
    {
        GameObject go = make("Main Camera", null, 0, 0, -10);
        go.tag = "MainCamera";
        go.AddComponent<Camera>().orthographicSize = size;
        return go;
    }

    /// <summary>Tagged "button", with a collider that taps hit.</summary>
    public static GameObject button(string name, Transform parent, float x, float y, float w = 1.6f, float h = 0.8f)
    {
        GameObject go = make(name, parent, x, y);
        go.tag = "button";
        go.AddComponent<BoxCollider2D>().size = new Vector2(w, h);
        return go;
    }

    /// <summary>A blank sprite of w by h world units.</summary>
    public static Sprite sprite(string name, float w = 1, float h = 1) =>
        Sprite.Create(new Texture2D((int)(w * 100), (int)(h * 100)) { name = name }, new Rect(0, 0, w * 100, h * 100), new Vector2(0.5f, 0.5f));
}
