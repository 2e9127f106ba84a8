// Builds the Menu scene's objects, as the scene file would in Unity.
using UnityEngine;

public static class MenuScene
{
    public static void build()
    {
    }
}
