/*
 * Obstacle whose field sprites scroll through ten fixed slots on every tenth onUpdate call, with a
 * looped sound started through playLooped and stopped by stopLooped.
 */
using UnityEngine;
using System.Collections.Generic;

public class Magnes : Obstacle {
    /// <summary>
    /// Ten local slots from 2.43 down to -2.43, spaced 0.54 apart. The field child can have no more
    /// than ten sprites.
    /// </summary>
    private static Vector2[] magnesFieldsPositions = {
        new Vector2(0, 2.43F), new Vector2(0, 1.89F), new Vector2(0, 1.35F), new Vector2(0, 0.81F), new Vector2(0, 0.27F),
        new Vector2(0, -0.27F), new Vector2(0, -0.81F), new Vector2(0, -1.35F), new Vector2(0, -1.89F), new Vector2(0, -2.43F)
    };
    private LinkedList<SpriteRenderer> magnesFieldss = new LinkedList<SpriteRenderer>();
    private int counter = 0;
    private bool rotated = false;
    private bool triggerPlayingAudio = true;

    public Magnes() {
        component = PrefabUtils.getObstacleFromResources("magnes");
        // The field sprites are taken from the fourth transform in hierarchy order.
        SpriteRenderer[] magnesFields = component.GetComponentsInChildren<Transform>()[3].GetComponentsInChildren<SpriteRenderer>();
        magnesFieldss = new LinkedList<SpriteRenderer>(magnesFields);
        setColliders();
    }

    public Magnes(Vector2 position): this() {
        setPosition(position);
    }

    public Magnes(Vector2 position, float rotation) : this(position) {
        // Rotating the whole object turns the slots with it, because the slots are local
        // positions.
        component.transform.rotation = Quaternion.Euler(new Vector3(0, 0, rotation));
    }

    public override void onUpdate() {
        // Counts calls, not time, so the scroll speed follows how often onUpdate is called.
        counter++;
        if (counter >= 10) {
            swapMagnesFieldPositions();
            counter = 0;
        }
    }

    private void swapMagnesFieldPositions() {
        // With rotated false, the first sprite moves to the end, so each sprite rises 0.54 and the
        // top one wraps to -2.43. With rotated true, the sprites scroll the other way.
        if (rotated) {
            SpriteRenderer temp = magnesFieldss.Last.Value;
            magnesFieldss.RemoveLast();
            magnesFieldss.AddFirst(temp);
        } else {
            SpriteRenderer temp = magnesFieldss.First.Value;
            magnesFieldss.RemoveFirst();
            magnesFieldss.AddLast(temp);
        }

        int i = 0;
        foreach (SpriteRenderer magnesField in magnesFieldss) {
            magnesField.transform.localPosition = magnesFieldsPositions[i];
            i++;
        }
    }

    public override void playLooped() {
        // Only the first call on an instance starts the loop.
        if(triggerPlayingAudio) {
            SoundManager.instance.playLooped(SoundManager.AudioSourceType.MAGNES);
            triggerPlayingAudio = false;
        }
    }

    public override void stopLooped() {
        SoundManager.instance.stopAudioSource(SoundManager.AudioSourceType.MAGNES);
    }
}
