/*
 * Obstacle that flies left toward the approaching player, then comes back from behind along a
 * second row with an on-screen warning. onUpdate runs a two-phase state on the horizontal distance
 * to the player and switches from outbound to returning once. The warning is shown at the switch
 * and hidden as the boomerang nears the player.
 */
using UnityEngine;

public class Boomerang : Obstacle {

    private Rigidbody2D obstacleRigidbody;
    private GameObject warning;
    private Transform player;
    private bool toTheLeft;
    private Vector2 backPosition;
    private bool triggerAudioOnce = true;

    public Boomerang() {
        component = PrefabUtils.getObstacleFromResources("boomerang");
        warning = PrefabUtils.getObstacleFromResources("warning");
        obstacleRigidbody = component.GetComponentInChildren<Rigidbody2D>();
        player = GameController.getInstance.getPlayer().transform;
        // Parented to the camera, so its local position stays fixed on screen.
        warning.transform.SetParent(Camera.main.transform);
        warning.SetActive(false);
    }

    public Boomerang(Vector2 position) : this() {
        backPosition = position;
        setPosition(position);
        // Local x -5.7 relative to the camera, at the y of the row the boomerang returns on.
        warning.transform.localPosition = new Vector3(-5.7F, position.y, 2F);
    }

    public Boomerang(Vector2 startPosition, Vector2 backPosition) : this() {
        this.backPosition = backPosition;
        setPosition(startPosition);
        warning.transform.localPosition = new Vector3(-5.7F, backPosition.y, 2F);
    }

    public override void onUpdate() {
        if (component.activeSelf) {
            // Positive when the player is to the right of the boomerang.
            float pos = player.position.x - component.transform.position.x;
            if (!toTheLeft) {
                // Once the player is more than 9 units past it, the boomerang jumps to the return
                // row's y (keeping its x) and flies right at 16. Nothing here clears toTheLeft
                // again.
                if (pos > 9F) {
                    component.transform.position = new Vector3(component.transform.position.x, backPosition.y);
                    toTheLeft = true;
                    warning.SetActive(true);
                    obstacleRigidbody.velocity = new Vector3(16F, 0, 0);
                } else if (pos > -20F) {
                    if(triggerAudioOnce) {
                        SoundManager.instance.playOnce(SoundManager.AudioSourceType.BOOMERANG);
                        triggerAudioOnce = false;
                    }
                    obstacleRigidbody.AddTorque(5);
                    obstacleRigidbody.velocity = new Vector3(-8F, 0, 0);
                }
            } else {
                // Hides the warning once the boomerang is less than 1 unit behind the player or
                // ahead of it.
                if (pos < 1F) {
                    warning.SetActive(false);
                }
            }
        }
    }

    public override void playLooped() {}
    public override void stopLooped() {}
}
