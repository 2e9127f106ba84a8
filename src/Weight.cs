/*
 * A swinging weight in two stages. When it is first less than 10 units ahead of the player, its
 * main rigidbody gets initialForce as its velocity. From a later frame on, once it is within 2
 * units, the hinge on the seventh rigidbody is switched off and a chain sound plays, once.
 */
using UnityEngine;

public class Weight : Obstacle
{
    private static float TRIGGER_FORCE_DISTANCE = 10;
    private static float TRIGER_BREAK_CHAIN_DISTANCE = 2;

    private Rigidbody2D obstacleRigidbody;
    private Rigidbody2D brokenRigidbody;
    private Transform player;
    private Vector2 initialForce;

    private bool triggerSoundAndBreakChainOnce = true;
    private bool enableAddingForce = true;

    public Weight()
    {
        component = PrefabUtils.getObstacleFromResources("weight"); 
        Rigidbody2D[] rigidbodyArr = component.GetComponentsInChildren<Rigidbody2D>();
        obstacleRigidbody = rigidbodyArr[0];
        // Indexes follow GetComponentsInChildren order, root first, so the prefab needs at least
        // seven Rigidbody2D components.
        brokenRigidbody = rigidbodyArr[6];
        player = GameController.getInstance.getPlayer().transform;
        setColliders();
    }

    public Weight(Vector2 position) : this()
    {
        setPosition(position);
    }

    public Weight(Vector2 position, Vector2 initialForce) : this(position)
    {
        // Shorter constructors leave initialForce at zero, so the first stage then sets a zero
        // velocity.
        this.initialForce = initialForce;
    }

    public override void onUpdate()
    {
        if (enableAddingForce)
        {
            if (component.transform.position.x - player.transform.position.x < TRIGGER_FORCE_DISTANCE)
            {
                obstacleRigidbody.velocity = initialForce;
                enableAddingForce = false;
            }
        }
        else
        {
            // The else makes the break check wait at least one frame after the push.
            if (triggerSoundAndBreakChainOnce)
            {
                if (component.transform.position.x - player.transform.position.x < TRIGER_BREAK_CHAIN_DISTANCE)
                {
                    brokenRigidbody.GetComponent<HingeJoint2D>().enabled = false;
                    SoundManager.instance.playOnce(SoundManager.AudioSourceType.FALLING_CHAIN);
                    triggerSoundAndBreakChainOnce = false;
                }
            }
        }
    }

    public override void playLooped()
    {

    }

    public override void stopLooped()
    {

    }
}
