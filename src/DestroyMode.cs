/*
 * Runs the destroy power-up. On pickup it lights the player's destroy light and records the
 * player's x. It also makes every active obstacle's rigidbodies kinematic and their colliders
 * triggers, so those obstacles no longer collide physically. Each obstacle hit then goes through
 * onObstacle, which plays a sound, detaches and shows the obstacle's destruction particles and
 * hides its root. onUpdate ends the effect after POWER_UP_ACTIVE_DISTANCE units of travel and
 * starts the bar's warning animation shortly before that.
 */
using System.Collections.Generic;
using UnityEngine;

public class DestroyMode : PowerUp
{
    private const string DESTRUCTION_PARTICLE_NAME = "destruction";
    /// <summary>
    /// Measured in world x units from the pickup point; the same distance decides when a detached
    /// particle is far enough behind the player to hide.
    /// </summary>
    private const float POWER_UP_ACTIVE_DISTANCE = 20;
    private const int SIX = 6;
    private ComponentController componentController;
    private readonly List<GameObject> destructionParticle = new List<GameObject>();
    private Transform player;
    private bool enable = false;
    private float powerUpPosition;
    /// <summary>
    /// Counts onUpdate calls so the particle sweep runs only on every sixth call.
    /// </summary>
    private int counter = 0;

    public DestroyMode(ComponentController componentController, Transform player, PowerUpBar powerUpBar) : base(powerUpBar)
    {
        this.componentController = componentController;
        this.player = player;
        this.powerUpEnum = PowerUpBar.PowerUpEnum.DESTROY;
    }

    public override void onUpdate()
    {
        if (enable)
        {
            // Example: picked up at x = 100, the effect ends on the first update where the player
            // is beyond x = 120.
            if (player.position.x - powerUpPosition > POWER_UP_ACTIVE_DISTANCE)
            {
                GameController.getInstance.getGameAreaObjects().playerPubilcComponents.destroyLight.SetActive(false);
                powerUpBar.disablePowerUp(powerUpEnum);
                enable = false;
                triggerAnimationOnce = false;
                powerUpBar.turnOffAnimation(powerUpEnum);
            }
            else
            {
                if (triggerAnimationOnce == false)
                {
                    // With the 6-unit warning, the end animation starts once the player passes x =
                    // 114 in the same example; triggerAnimationOnce keeps it from restarting every
                    // frame.
                    if (player.position.x - powerUpPosition > (POWER_UP_ACTIVE_DISTANCE - triggerAnnimationBeforeTheEndDistance))
                    {
                        triggerAnimationOnce = true;
                        powerUpBar.turnOnAnimation(powerUpEnum);
                    }
                }
            }
        }
        // Runs whether or not the effect is on, so particles from the last use are still cleaned
        // up.
        disableDestructionParticle();
    }

    public override void onPowerUp(GameObject powerUp)
    {
        powerUpBar.enablePowerUp(powerUpEnum);
        GameController.getInstance.getGameAreaObjects().playerPubilcComponents.destroyLight.SetActive(true);
        enable = true;
        powerUpPosition = player.transform.position.x;
        List<Obstacle> obstacles = componentController.getActiveObstacles();
        for (int i = 0; i < obstacles.Count; i++)
        {
            List<Collider2D> colliders = obstacles[i].getColliders();
            List<Rigidbody2D> rigidbodies = obstacles[i].getRigidbodies();
            for (int j = 0; j < rigidbodies.Count; j++)
            {
                rigidbodies[j].isKinematic = true;
            }
            for (int j = 0; j < colliders.Count; j++)
            {
                colliders[j].isTrigger = true;
            }
        }
    }

    public void onObstacle(Transform obstacle)
    {
        SoundManager.instance.playOnce(SoundManager.AudioSourceType.DESTROY_HIT);
        // Particles are pulled out before the root is deactivated because they are its descendants
        // and would otherwise be hidden with it.
        runParticlesForObstacle(obstacle.root.gameObject);
        obstacle.root.gameObject.SetActive(false);
    }

    public bool getEnable()
    {
        return enable;
    }

    private void disableDestructionParticle()
    {
        counter++;
        if (counter % SIX == 0)
        {
            for (int i = 0; i < destructionParticle.Count; i++)
            {
                // A particle is hidden and dropped from the list once the player is more than 20
                // units to its right.
                if (player.transform.position.x - destructionParticle[i].transform.position.x > POWER_UP_ACTIVE_DISTANCE)
                {
                    destructionParticle[i].SetActive(false);
                    destructionParticle.RemoveAt(i);
                }
            }
        }
    }

    private void runParticlesForObstacle(GameObject go)
    {
        Transform particle1;
        // Each found particle is moved to the scene root, so the next search no longer finds it;
        // the loop stops when no descendant with that name is left.
        while (true)
        {
            particle1 = findDeepChild(go.transform, DESTRUCTION_PARTICLE_NAME);
            if (particle1 != null)
            {
                particle1.SetParent(null);
                particle1.gameObject.SetActive(true);
                destructionParticle.Add(particle1.gameObject);
            }
            else
            {
                break;
            }
        }
    }

    private Transform findDeepChild(Transform go, string name)
    {
        Transform ret = go.Find(name);
        if (ret != null) return ret;
        // Transform.Find only checks direct children, so it is repeated on each active transform
        // returned here (the start included) to reach deeper levels; the first match is returned.
        Transform[] gos = go.GetComponentsInChildren<Transform>();
        for (int i = 0; i < gos.Length; i++)
        {
            ret = gos[i].Find(name);
            if (ret != null)
            {
                return ret;
            }
        }
        return null;
    }
}
