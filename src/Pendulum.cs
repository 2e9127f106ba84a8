/*
 * Pushes a pendulum prefab sideways once. On the first update with it less than 20 units ahead of
 * the player, a horizontal force is applied, and never again. The force argument is scaled by 100,
 * so 3 becomes 300. Constructors without it leave the force at 0.
 */
using UnityEngine;

public class Pendulum : Obstacle
{
    private GameObject player;
    private Rigidbody2D obstacleRigidbody;
    private bool once;
    private float force;

    public Pendulum()
    {
        component = PrefabUtils.getObstacleFromResources("pendulum");
        player = GameController.getInstance.getPlayer();
        obstacleRigidbody = component.transform.Find("base1").GetComponent<Rigidbody2D>();
    }

    public Pendulum(Vector2 position) : this()
    {
        setPosition(position);
        setColliders();
    }

    public Pendulum(Vector2 position, int force) : this(position)
    {
        this.force = force * 100;
    }

    public override void onUpdate()
    {
        if (!once)
        {
            if (component.transform.position.x - player.transform.position.x < 20)
            {
                obstacleRigidbody.AddForce(new Vector2(force, 0));
                once = true;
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
