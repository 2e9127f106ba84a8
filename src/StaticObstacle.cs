/*
 * An obstacle with no per-frame behaviour, built from a named prefab that is placed and turned
 * about z, with its colliders and rigidbodies recorded. Sound comes only from a GameObject named
 * "fire" or "fire-wall". For these, playLooped starts the shared FIRE loop at most once per
 * instance, and stopLooped stops that source on every call.
 */
using UnityEngine;

public class StaticObstacle : Obstacle
{
    private string FIRE = "fire";
    private string FIRE_WALL = "fire-wall";
    private bool triggerPlayingAudio = true;

    /// <summary>
    /// Without a position or rotation, the prefab is placed at the origin, unrotated.
    /// </summary>
    public StaticObstacle(string obstacleName) : this(obstacleName, Vector2.zero, 0)
    {

    }

	public StaticObstacle(string obstacleName, Vector2 position) : this(obstacleName, position, 0)
	{

	}

    public StaticObstacle(string obstacleName, Vector2 position, float rotation)
    {
        component = PrefabUtils.getObstacleFromResources(obstacleName);
        setPosition(position);
        setRotation(rotation);
        setColliders();
        setRigidbodies();
    }

	public override void onUpdate()
	{
	}

    private void setRotation(float rotation)
    {
        component.transform.rotation = Quaternion.Euler(new Vector3(0, 0, rotation));
    }

    public override void playLooped()
    {
        if (component.name.Equals(FIRE) || component.name.Equals(FIRE_WALL))
        {
            if (triggerPlayingAudio)
            {
                SoundManager.instance.playLooped(SoundManager.AudioSourceType.FIRE);
                triggerPlayingAudio = false;
            }
        }
    }

    public override void stopLooped()
    {
        if (component.name.Equals(FIRE) || component.name.Equals(FIRE_WALL))
        {
            SoundManager.instance.stopAudioSource(SoundManager.AudioSourceType.FIRE);
        }
    }
}
