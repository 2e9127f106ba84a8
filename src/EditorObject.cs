using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One item placed in the level editor: its tag, its properties as strings (posX, posY, ...), the
/// item itself and the parts (portal ends, key) that stand as roots of their own.
/// </summary>
public class EditorObject {
    public string tag;
    public Dictionary<string, string> propertyToValue = new Dictionary<string, string>();
    public GameObject gameObject;
    public List<Transform> children = new List<Transform>();

    public EditorObject(string tag) {
        this.tag = tag;
    }

    /// <summary>
    /// Adds the property, or replaces its value when it is already there.
    /// </summary>
    public void addValue(string property, string value) {
        propertyToValue[property] = value;
    }

    public Dictionary<string, string> getPropertyToValue() {
        return propertyToValue;
    }

    public void setGameObject(GameObject gameObject) {
        this.gameObject = gameObject;
    }
}

/// <summary>
/// What the editor can place, read by JsonUtility from component/component-info.
/// </summary>
[Serializable]
public class EditorObjectList {
    public List<EditorObjectMetadata> componentInfo;
}

[Serializable]
public class EditorObjectMetadata {
    public string name;
    public string tag;
    public List<string> properties;
    public float minY;
    public float maxY;
}
