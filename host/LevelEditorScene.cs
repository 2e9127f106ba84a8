// Builds the LevelEditor scene's objects, as the scene file would in Unity.
using UnityEngine;

public static class LevelEditorScene
{
    public static void build()
    {
    }
}
