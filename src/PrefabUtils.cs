/*
 * Loads prefabs from fixed Resources subfolders and spawns a copy at the world origin with no
 * rotation, returning the new instance; audio clips are only loaded. Each spawner repeats the same
 * three steps with a different folder prefix.
 */
using UnityEngine;

public static class PrefabUtils
{
    public static GameObject getObstacleFromResources(string prefabName)
    {
        GameObject go = Resources.Load("prefabs/obstacles/" + prefabName) as GameObject;
        go = Object.Instantiate(go, Vector3.zero, Quaternion.identity);
        // Instantiate appends "(Clone)", seven characters, to the copy's name; trimming them turns
        // "Rock(Clone)" back into "Rock". A missing prefab makes Load return null, and Instantiate
        // then throws.
        go.name = go.name.Substring(0, go.name.Length - 7);
        return go;
    }

    public static GameObject getCoinPrefabFromResources(string prefabName)
    {
        GameObject go = Resources.Load("prefabs/coins/" + prefabName) as GameObject;
        go = Object.Instantiate(go, Vector3.zero, Quaternion.identity);
        go.name = go.name.Substring(0, go.name.Length - 7);
        return go;
    }

    public static GameObject getBackgroundFromResources(int backgroundNumber)
    {
        // The path is built from the number, so 3 loads "prefabs/backgrounds/background3".
        GameObject go =
            Resources.Load("prefabs/backgrounds/background" + backgroundNumber) as GameObject;
        go = Object.Instantiate(go, Vector3.zero, Quaternion.identity);
        go.name = go.name.Substring(0, go.name.Length - 7);
        return go;
    }

    public static GameObject getParticleFromResources(string particleName)
    {
        GameObject go = Resources.Load("particles/Prefabs/" + particleName) as GameObject;
        go = Object.Instantiate(go, Vector3.zero, Quaternion.identity);
        go.name = go.name.Substring(0, go.name.Length - 7);
        return go;
    }

    public static GameObject getPowerUpFromResources(string prefabName)
    {
        GameObject go = Resources.Load("prefabs/add-on/" + prefabName) as GameObject;
        go = Object.Instantiate(go, Vector3.zero, Quaternion.identity);
        go.name = go.name.Substring(0, go.name.Length - 7);
        return go;
    }

    public static GameObject getObjectFromShop(string prefabName)
    {
        GameObject go = Resources.Load("shop/" + prefabName) as GameObject;
        go = Object.Instantiate(go, Vector3.zero, Quaternion.identity);
        go.name = go.name.Substring(0, go.name.Length - 7);
        return go;
    }

    public static AudioClip getAudioClipFromResources(string audioClipName)
    {
        // Nothing is instantiated; the result is null when no AudioClip exists at that path.
        return Resources.Load("sounds/" + audioClipName) as AudioClip;
    }
}
