// Builds the Shop scene's objects, as the scene file would in Unity.
using UnityEngine;

public static class ShopScene
{
    public static void build()
    {
    }
}
