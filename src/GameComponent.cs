/*
 * Base for objects backed by a single GameObject. Subclass constructors must assign component
 * before any of these methods run, since each one uses it directly.
 */
using UnityEngine;

public abstract class GameComponent {

    protected GameObject component;

    protected GameComponent() { }

    public void setPosition(Vector2 position) { 
        component.transform.position = position;
    }

    public float getXPosition() {
        return component.transform.position.x;
    }

    public void setDisable() {
        component.SetActive(false); 
    }

    public void setEnable() {
        component.SetActive(true);
    }

    public GameObject getComponent() {
        return component;
    }
}
