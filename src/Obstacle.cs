/*
 * Abstract base for obstacles. Subclasses load their GameObject into component, then call
 * setColliders and setRigidbodies. These record every child Collider2D with its isTrigger flag and
 * every Rigidbody2D with its isKinematic flag. Both use Dictionary.Add, so calling either twice on
 * one obstacle throws on the repeated keys. The getters return new lists holding only the keys.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public abstract class Obstacle : GameComponent
{
    private Dictionary<Collider2D, bool> collidersMap = new Dictionary<Collider2D, bool>();
    private Dictionary<Rigidbody2D, bool> rigidbodiesMap = new Dictionary<Rigidbody2D, bool>();
	public abstract void onUpdate();
    public abstract void playLooped();
    public abstract void stopLooped();

    protected void setColliders()
    {
        Collider2D[] collidersArray = component.GetComponentsInChildren<Collider2D>();
        for (int i = 0; i < collidersArray.Length; i++)
        {
            collidersMap.Add(collidersArray[i], collidersArray[i].isTrigger);
        }
    }

    protected void setRigidbodies()
    {
        Rigidbody2D[] rigidbodiesArray = component.GetComponentsInChildren<Rigidbody2D>();
        for (int i = 0; i < rigidbodiesArray.Length; i++)
        {
            rigidbodiesMap.Add(rigidbodiesArray[i], rigidbodiesArray[i].isKinematic);
        }
    }

    public List<Collider2D> getColliders()
    {
        return collidersMap.Keys.ToList();
    }

    public List<Rigidbody2D> getRigidbodies()
    {
        return rigidbodiesMap.Keys.ToList();
    }
}
