/*
 * Obstacle with two moving parts and a key, driven by onUpdate as a small state machine. When the
 * player comes within TRIGGER_DISTANCE, the parts become dynamic once. Once the key object is
 * inactive, the gate plays its sound, makes the parts kinematic and from then on rotates them in
 * opposite directions every update.
 */
using UnityEngine;

public class Gate : Obstacle {

    private Rigidbody2D movingDown;
    private Rigidbody2D movingUp;
    private Transform player;
    private GameObject key;
    private bool enableRotation;

    private static readonly float TRIGGER_DISTANCE = 0.5F;
    private static readonly float DESTINATION_ROT = -90.0F;
    private static readonly float TIME_FACTOR = 4.0F;
    private static readonly float ROT_MULTIPLIER = -1.0F;
    private float movingDownRot = 0.0F;
    private float movingUpRot = 0.0F;
    private bool enableTriggering = true;

    public Gate() {
        component = PrefabUtils.getObstacleFromResources("gate");
        Rigidbody2D[] rigidbodies = component.GetComponentsInChildren<Rigidbody2D>();
        // Picked by index in the prefab's hierarchy order, like the key at transform index 5, so
        // reordering the prefab changes which objects are used.
        movingDown = rigidbodies[2];
        movingUp = rigidbodies[3];
        key = component.GetComponentsInChildren<Transform>()[5].gameObject;
        player = GameController.getInstance.getPlayer().transform;

        setColliders();
        setRigidbodies();
    }

    public Gate(Vector2 position) : this() {
        setPosition(position);
    }

    public Gate(Vector2 position, Vector2 keyPosition) : this(position) {
        setKeyPosition(keyPosition);
    }

    private void setKeyPosition(Vector2 position) {
        key.transform.localPosition = position;
    }

    public override void onUpdate() {
        if (!enableRotation) {
            // The key is checked first, so if it is gone before the player arrives, the parts
            // never turn dynamic.
            if (!key.activeSelf) {
                SoundManager.instance.playOnce(SoundManager.AudioSourceType.GATE);
                movingDown.bodyType = RigidbodyType2D.Kinematic;
                movingUp.bodyType = RigidbodyType2D.Kinematic;
                enableRotation = true;
            } else if (enableTriggering) {
                // Also true once the player is past the gate, because the difference is then
                // negative.
                if (component.transform.position.x - player.position.x < TRIGGER_DISTANCE) {
                    movingDown.bodyType = RigidbodyType2D.Dynamic;
                    movingUp.bodyType = RigidbodyType2D.Dynamic;
                    enableTriggering = false;
                }
            }
        } else {
            changeRotation();
        }
    }

    private void changeRotation() {
        // Eases toward -90 degrees by a deltaTime-scaled share each frame. With deltaTime 0.02 the
        // share is 0.08, so the first frame reaches -7.2 and the mirrored upper part 7.2.
        movingDownRot = Mathf.Lerp(movingDownRot, DESTINATION_ROT, Time.deltaTime * TIME_FACTOR);
        movingUpRot = ROT_MULTIPLIER * movingDownRot;
        movingDown.transform.rotation = Quaternion.Euler(new Vector3(0, 0, movingDownRot));
        movingUp.transform.rotation = Quaternion.Euler(new Vector3(0, 0, movingUpRot));
    }

    public override void playLooped() { }
    public override void stopLooped() { }
}
