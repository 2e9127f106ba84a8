/*
 * Hides a GameObject and stops its circle collisions by disabling both components, returning true;
 * either component missing throws.
 */
using UnityEngine;

public static class PropertyChanger
{
    public static bool disableColliderAndSprite(GameObject go)
    {
        go.GetComponent<CircleCollider2D>().enabled = false;
        go.GetComponent<SpriteRenderer>().enabled = false;
        return true;
    }
}
