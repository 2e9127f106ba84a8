/*
 * A cluster of stones thrown up and back once the player comes within 11 units. The counted
 * constructor clones the prefab's stone, picks each stone's random start offset and velocity, and
 * hides them all. On trigger, every stone is moved to its offset, shown and launched, and one
 * sound plays.
 */
using System.Collections.Generic;
using UnityEngine;

public class Stone : Obstacle
{
    private Rigidbody2D obstacleRigidbody;
    private Transform player;

    private List<GameObject> stones = new List<GameObject>();

    private static float TRIGGER_DISTANCE = 11;
    private static float INITIAL_POSITION_MIN = -2.8f;
    private static float INITIAL_POSITION_MAX = 2.8f;
    private static float INITIAL_VELOCITY_X_MIN = -7;
    private static float INITIAL_VELOCITY_X_MAX = -4;
    private static float INITIAL_VELOCITY_Y_MIN = 3;
    private static float INITIAL_VELOCITY_Y_MAX = 7;

    private bool enableUpdate = true;

    private List<Vector2> stoneInitialPositions = new List<Vector2>();
    private List<Vector2> stoneInitialVelocity = new List<Vector2>();

    public Stone()
    {
        component = PrefabUtils.getObstacleFromResources("stone");
        obstacleRigidbody = component.GetComponentInChildren<Rigidbody2D>();
        player = GameController.getInstance.getPlayer().transform;
        
    }

    public Stone(Vector2 position) : this()
    {
        setPosition(position);
    }

    public Stone(Vector2 position, int stoneNumber) : this(position)
    {
        GameObject stone = obstacleRigidbody.gameObject;
        stones.Add(stone);

        // stoneNumber counts the original, so 3 yields it plus two clones; 1 or less leaves the
        // original alone.
        for (int i = 1; i < stoneNumber; i++)
        {
            stone = GameObject.Instantiate(stone, position, Quaternion.identity);
            // Instantiate appends "(Clone)", seven characters, to the name. Cutting it keeps every
            // copy named like the first, since each is cloned from the previous copy.
            stone.name = stone.name.Substring(0, stone.name.Length - 7);
            stone.transform.SetParent(component.transform);
            stones.Add(stone);
        }


        for (int i = 0; i < stones.Count; i++)
        {
            // Offsets lie along local y within ±2.8. Velocities run -7 to -4 in x and 3 to 7 in y,
            // fixed here rather than at trigger time.
            stoneInitialPositions.Add(new Vector2(0f, Random.Range(INITIAL_POSITION_MIN, INITIAL_POSITION_MAX)));
            stoneInitialVelocity.Add(new Vector2(Random.Range(INITIAL_VELOCITY_X_MIN, INITIAL_VELOCITY_X_MAX), Random.Range(INITIAL_VELOCITY_Y_MIN, INITIAL_VELOCITY_Y_MAX)));
        }

        setColliders();
        enableGameObject(false);
    }

    public override void onUpdate()
    {
        // Without a stone count the list is empty, so a trigger only plays the sound.
        if (component.transform.position.x - player.position.x < TRIGGER_DISTANCE && enableUpdate)
        {
            SoundManager.instance.playOnce(SoundManager.AudioSourceType.STONE);
            for (int i = 0; i < stones.Count; i++)
            {
                stones[i].transform.localPosition = stoneInitialPositions[i];
                enableGameObject(true);
                stones[i].GetComponent<Rigidbody2D>().velocity = stoneInitialVelocity[i];
            }

            enableUpdate = false;
        }
    }

    private void enableGameObject(bool enable)
    {
        foreach (var stone in stones)
        {
            stone.SetActive(enable);
        }
    }

    public override void playLooped()
    {

    }

    public override void stopLooped()
    {

    }
}
