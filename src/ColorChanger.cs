/*
 * Changes only a sprite renderer's alpha by editing a copy of its color and writing it back.
 */
using UnityEngine;

public static class ColorChanger {
    public static void setAlpha(SpriteRenderer sr, float alpha) {
        Color c = sr.color;
        c.a = alpha;
        sr.color = c;
    }
}
