/*
 * Loads a Font by name from the Resources fonts folder, giving null when none is found.
 */
using UnityEngine;

public static class Fonts
{
    public static Font getFontFromResources(string prefabName)
    {
        return Resources.Load("fonts/" + prefabName) as Font;
    }
}
