/*
 * Moves the player through a pair of portals. onObstacle disables control, records the entered
 * portal and its exit sibling, hands the exit position to the controller and starts shrinking the
 * entrance. While active, onUpdate polls the controller on each call. Once onPortal returns false,
 * it calls onPortalExit and shrinks the exit portal.
 */
using System.Collections;
using UnityEngine;

public class PortalCollider
{
    private const int PORTAL_EXIT_INDEX = 2;
    private const float SMALLER_STEP = 0.04f;
    private const float ONE = 1.0f;

    private readonly PlayerObstacleInteractionController playerController;

    private bool enable;

    private Transform enterPortal;
    private Transform exitPortal;

    public PortalCollider(PlayerObstacleInteractionController playerController)
    {
        this.playerController = playerController;
    }

    public void onUpdate()
    {
        if (enable)
        {
            enable = !playerController.onPortal();
            if (!enable)
            {
                playerController.onPortalExit();
                PlayerCollidersEvents.instance.StartCoroutine(makePortalSmaller(false));
            }

        }
    }

    public void onObstacle(Transform obstacle)
    {
        playerController.setEnable(false);
        var parent = obstacle.parent;

        enterPortal = obstacle;
        // The exit is the third transform in depth-first order under the parent, counting the
        // parent itself as index 0, so the hierarchy order matters.
        exitPortal = parent.GetComponentsInChildren<Transform>()[PORTAL_EXIT_INDEX];
        Vector2 exitPosition = exitPortal.position;

        playerController.onPortalEnter(exitPosition);
        PlayerCollidersEvents.instance.StartCoroutine(makePortalSmaller(true));
        enable = true;
    }

    public IEnumerator makePortalSmaller(bool port)
    {
        // The portal is chosen once, so a later onObstacle does not switch which portal a running
        // coroutine shrinks.
        Transform portal = port ? enterPortal : exitPortal;
        // Scale drops by 0.04 per frame from 1 to about 0, taking roughly 25 frames, and nothing
        // here restores it.
        for (float i = ONE; i >= 0; i -= SMALLER_STEP)
        {
            portal.localScale = new Vector3(i, i, 1);
            yield return null;
        }
    }

}
