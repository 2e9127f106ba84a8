/*
 * A windmill whose second Rigidbody2D under the prefab spins at a fixed rate, with its shared
 * WINDMILL loop started at most once per instance. Each update overwrites angularVelocity, in
 * degrees per second, with 50 * dir * speed, so a change from physics lasts only until the next
 * update. For example, speed 2 and dir -1 give -100.
 */
using UnityEngine;

public class Windmill : Obstacle
{
    private static float ROTATION_FACTOR = 50;

    private Rigidbody2D obstacleRigidbody;
    private int speed;
    private int dir;
    private bool triggerPlayingAudio = true;

    public Windmill()
    {
        component = PrefabUtils.getObstacleFromResources("windmill");       
        obstacleRigidbody = component.GetComponentsInChildren<Rigidbody2D>()[1];

        setColliders();
    }

    public Windmill(Vector2 position) : this()
    {
        setPosition(position);
    }

    /// <summary>
    /// Only this constructor sets speed and dir. The others leave both at 0, so nothing spins until
    /// the setters are called.
    /// </summary>
    public Windmill(Vector2 position, int speed, int dir): this(position)
    {
        setDirection(dir);
        setSpeed(speed);
    }

    public void setSpeed(int speed)
    {
        this.speed = speed;
    }

    public void setDirection(int dir)
    {
        this.dir = dir;
    }

    public override void onUpdate()
    {
        obstacleRigidbody.angularVelocity = ROTATION_FACTOR * dir * speed;
    }

    public override void playLooped()
    {
        if (triggerPlayingAudio)
        {
            SoundManager.instance.playLooped(SoundManager.AudioSourceType.WINDMILL);
            triggerPlayingAudio = false;
        }
    }

    public override void stopLooped()
    {
        SoundManager.instance.stopAudioSource(SoundManager.AudioSourceType.WINDMILL);
    }
}
