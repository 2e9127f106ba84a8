/*
 * A pair of portal children that spin together and expose the exit's world position.
 * GetComponentsInChildren includes the root itself at index 0. Indices 1 and 2 therefore take the
 * next two transforms in hierarchy order as enter and exit. Each update lowers the shared z angle
 * by 200 degrees per second and applies it to both.
 */
using UnityEngine;

public class Portal : Obstacle
{
    private static float ROTATION_SPEED = 200;

    private GameObject enterPortal;
    private GameObject exitPortal;
    private Vector3 rot = Vector3.zero;

    public Portal()
    {
        component = PrefabUtils.getObstacleFromResources("portal");

        Transform[] transformArray = component.GetComponentsInChildren<Transform>();
        exitPortal = transformArray[2].gameObject;
        enterPortal = transformArray[1].gameObject;

        setColliders();
    }

    public Portal(Vector2 position) : this()
    {
        setPosition(position);
    }

    public Portal(Vector2 position, Vector2 enterPortalPosition, Vector2 exitPortalPosition) : this(position)
    {
        enterPortal.transform.localPosition = enterPortalPosition;
        exitPortal.transform.localPosition = exitPortalPosition;
    }

    public Vector2 getPortalExitPosition()
    {
        // Converting to Vector2 drops the z coordinate.
        return exitPortal.transform.position;
    }

    public override void onUpdate()
    {
        rot.z -= ROTATION_SPEED * Time.deltaTime;

        enterPortal.transform.rotation = Quaternion.Euler(rot);
        exitPortal.transform.rotation = Quaternion.Euler(rot);
    }

    public override void playLooped()
    {

    }

    public override void stopLooped()
    {

    }
}
