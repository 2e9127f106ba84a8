// Builds the LevelEditor scene's objects, as the scene file would in Unity.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This builds the editor's fixed controls and one collider for each placeable item listed in
/// component/component-info.
/// </summary>
public static class LevelEditorScene
{
    public static void build()
    {
        // An orthographic size of 5 shows 10 world units of height.
        GameObject camera = SceneParts.camera(5);
        // Stripes, tabs, arrows and the bin hang under the camera at z 5, nearer than the placed items.
        GameObject[] stripes = new GameObject[3];
        // These three arrays run in parallel: index b pairs an item tag with its stripe and its
        // bar.
        string[] tags = { "obstacle", "pup", "coin" };
        string[] stripeNames = { "obstacleStripe", "powerUpStripe", "coinStripe" };
        string[] bars = { "obstacleBar", "powerUpBar", "coinBar" };
        for (int b = 0; b < 3; b++)
        {
            stripes[b] = new GameObject(stripeNames[b]);
            // put() sets local z to 5 under the camera at z -10, so these objects lie at world z
            // -5.
            put(stripes[b], camera.transform, 7.8f, -5.6f);
            // The bars stack at x 6.4, at y 4, 3 and 2.
            put(collider(bars[b]), camera.transform, 6.4f, 4 - b);
        }
        int[] count = new int[3];
        TextAsset info = Resources.Load<TextAsset>("component/component-info");
        foreach (EditorObjectMetadata item in JsonUtility.FromJson<EditorObjectList>(info.text).componentInfo)
        {
            // Every tag in the file must be one of the three. Any other tag gives -1, and indexing
            // stripes with -1 throws.
            int b = System.Array.IndexOf(tags, item.tag);
            // The post-increment stacks each stripe's items downward. The first item lands at y
            // 10, the second at 9, and so on, counted separately per stripe.
            put(collider(item.name), stripes[b].transform, 0, 10 - count[b]++);
        }
        // Only the obstacle stripe is visible at the start.
        stripes[1].SetActive(false);
        stripes[2].SetActive(false);
        put(collider("up"), camera.transform, 6.4f, -3);
        put(collider("down"), camera.transform, 6.4f, -4);
        put(collider("bin"), camera.transform, -8, -4);

        GameObject gui = new GameObject("gui");
        gui.AddComponent<Canvas>();
        foreach (string field in new[] { "obstacleStepX", "obstacleStepY" })
            new GameObject(field).AddComponent<InputField>().transform.SetParent(gui.transform);
        foreach (string button in new[] { "applyObstacleStepX", "applyObstacleStepY" })
            new GameObject(button).AddComponent<Button>().transform.SetParent(gui.transform);

        LevelEditorController controller = new GameObject("levelEditorController").AddComponent<LevelEditorController>();
        // The controller receives the same three stripes, in obstacle, power-up, coin order.
        controller.sideStripes = stripes;
        controller.guiElements = gui;
    }

    private static GameObject collider(string name)
    {
        GameObject go = new GameObject(name);
        // Every editor collider is a 0.9 by 0.9 box.
        go.AddComponent<BoxCollider2D>().size = new Vector2(0.9f, 0.9f);
        return go;
    }

    private static void put(GameObject go, Transform parent, float x, float y)
    {
        go.transform.SetParent(parent);
        // Local z is always 5, whatever x and y are given.
        go.transform.localPosition = new Vector3(x, y, 5);
    }
}
