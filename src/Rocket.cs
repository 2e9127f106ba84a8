/*
 * A rocket that launches once the player is within 20 units, with a warning parented to the
 * camera. From then on each update sets its velocity to 12 units per second leftward and shows the
 * warning. The launch sound plays only on the first such frame.
 */
using UnityEngine;

public class Rocket : Obstacle
{
    private Rigidbody2D obstacleRigidbody;
    private GameObject warning;
    private Transform player;
    private bool triggerAudioOnce = true;

    public Rocket()
    {
        component = PrefabUtils.getObstacleFromResources("rocket");
        warning = PrefabUtils.getObstacleFromResources("warning");
        obstacleRigidbody = component.GetComponentInChildren<Rigidbody2D>();
        player = GameController.getInstance.getPlayer().transform;

        warning.transform.SetParent(Camera.main.transform);
        warning.SetActive(false);
    }
    
    public Rocket(Vector2 position) : this()
    {
        setPosition(position);
        // The warning sits 5.7 units right of the camera at the rocket's own y.
        warning.transform.localPosition = new Vector3(5.7f, position.y, 2f);
    }

    public override void onUpdate()
    {
        if (player.position.x - component.transform.position.x > -20)
        {
            if (triggerAudioOnce)
            {
                SoundManager.instance.playOnce(SoundManager.AudioSourceType.ROCKET);
                triggerAudioOnce = false;
            }

            warning.SetActive(true);
            obstacleRigidbody.velocity = new Vector3(-12f, 0, 0);
        }

        // Both checks run every frame, so within 2 units the warning shown just above is hidden
        // again in the same update.
        if (player.position.x - component.transform.position.x > -2)
        {
            warning.SetActive(false);
        }
    }

    public override void playLooped()
    {

    }

    public override void stopLooped()
    {

    }
}
