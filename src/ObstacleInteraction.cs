/*
 * Base for timed obstacle effects. Construction subscribes onUpdate to the shared playerCollider
 * delegate. onStopwatch returns true once accumulated deltaTime passes inertiaTime; for 0.075 s at
 * 60 fps, that happens on the fifth frame.
 */
using UnityEngine;

public abstract class ObstacleInteraction
{
	protected float inertiaTime;
	private float stopwatch;

	protected ObstacleInteraction()
	{
		PlayerCollidersEvents.playerCollider += onUpdate;
	}

	protected bool onStopwatch()
	{
		stopwatch += Time.deltaTime;
		if (stopwatch > inertiaTime)
		{
			stopwatch = 0;
			return true;
		}
		else
		{
			return false;
		}
	}

	protected void removeFromDelegate()
	{
		PlayerCollidersEvents.playerCollider -= onUpdate;
	}

	protected abstract void onUpdate();
}
