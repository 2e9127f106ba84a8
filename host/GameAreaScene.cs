// Builds the GameArea scene's objects, as the scene file would in Unity.
using UnityEngine;

public static class GameAreaScene
{
    public static void build()
    {
    }
}
