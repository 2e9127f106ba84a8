/*
 * A laser obstacle that is placed and turned about z, with no per-frame behaviour. playLooped
 * starts the shared WHITE_LASER loop at most once per instance, while stopLooped stops that source
 * on every call.
 */
using UnityEngine;

public class WhiteLaser : Obstacle
{
    private bool triggerPlayingAudio = true;

    public WhiteLaser()
    {
        component = PrefabUtils.getObstacleFromResources("white-laser");     
    }

    /// <summary>
    /// Colliders are recorded only here, so the parameterless constructor leaves the collider map
    /// empty.
    /// </summary>
    public WhiteLaser(Vector2 position): this()
    {
        setPosition(position);
        setColliders();
    }

    public WhiteLaser(Vector2 position, float rotation): this(position)
    {
        setRotation(rotation);
    }

    public override void onUpdate()
    {

    }

    public void setRotation(float rotation)
    {
		component.transform.eulerAngles = new Vector3(0, 0, rotation);
	}

    public override void playLooped()
    {
        if (triggerPlayingAudio)
        {
            SoundManager.instance.playLooped(SoundManager.AudioSourceType.WHITE_LASER);
            triggerPlayingAudio = false;
        }
    }

    public override void stopLooped()
    {
        SoundManager.instance.stopAudioSource(SoundManager.AudioSourceType.WHITE_LASER);
    }
}
