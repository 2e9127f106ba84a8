/*
 * Obstacle whose particle emitter and thin box collider are sized to a given width.
 */
using UnityEngine;

public class Magnetic : Obstacle {

    /// <summary>
    /// Defaults to width 0 at the origin; the one-argument constructor uses width 0.88.
    /// </summary>
    public Magnetic() : this(Vector2.zero, 0F) { }

    public Magnetic(Vector2 position) : this(position, 0.88F) { }

    public Magnetic(Vector2 position, float width) {
        component = PrefabUtils.getObstacleFromResources("magnetic");
        setPosition(position);

        // The shape module is a handle, so setting radius on this copy changes the particle
        // system. Width 0.88 gives radius 0.44.
        var emition = component.GetComponent<ParticleSystem>().shape;
        emition.radius = countRadiusBaseOnWidth(width);

        component.GetComponent<BoxCollider2D>().size = new Vector2(width, 0.1F);
        setColliders();
        setRigidbodies();
    }

    public override void onUpdate() { }

    private float countRadiusBaseOnWidth(float width) {
        return width / 2;
    }

    public override void playLooped() {}
    public override void stopLooped() {}
}
