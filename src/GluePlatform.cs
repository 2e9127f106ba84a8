/*
 * Platform that moves up and down between MIN_Y and MAX_Y at step units per second, starting
 * downward. Only the constructor that takes a position calls setColliders.
 */
using UnityEngine;

public class GluePlatform : Obstacle {
    private static float MAX_Y = -1.6F;
    private static float MIN_Y = -5.8F;
    private float STEP_MULTIPLIER = -1F;
    private float step = 3F;

    public GluePlatform() {
        component = PrefabUtils.getObstacleFromResources("glue-platform");
	}

    public GluePlatform(Vector2 position) : this() {
        setPosition(position);
        setColliders();
    }

    public override void onUpdate() {
        component.transform.position = new Vector3(component.transform.position.x, setPosition());
    }

    /// <summary>
    /// Direction flips only after a bound has been crossed, so the platform overshoots slightly. At
    /// y -1.58 with deltaTime 0.02, the next y is -1.64.
    /// </summary>
    private float setPosition() {
        float yPosition = component.transform.position.y;
        if (yPosition > MAX_Y) {
            STEP_MULTIPLIER = -1F;
        } else if(yPosition < MIN_Y) {
            STEP_MULTIPLIER = 1F;
        }
        return yPosition + STEP_MULTIPLIER * step * Time.deltaTime;
    }

    public override void playLooped() { }
    public override void stopLooped() { }
}
