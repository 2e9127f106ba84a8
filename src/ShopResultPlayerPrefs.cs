/*
 * Serializable containers that JsonUtility converts to and from the saved shop list, holding one
 * name and state pair per item.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ShopResultPlayerPrefs
{
    public List<ShopItemPlayerPrefs> items;
    public ShopResultPlayerPrefs(List<ShopItemPlayerPrefs> items)
    {
        this.items = items;
    }
}

[System.Serializable]
public class ShopItemPlayerPrefs
{
    public string name;
    public string state;
}
