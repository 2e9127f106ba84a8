// Builds the Options scene's objects, as the scene file would in Unity.
using UnityEngine;

public static class OptionsScene
{
    public static void build()
    {
    }
}
