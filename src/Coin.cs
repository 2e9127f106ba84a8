/*
 * Loads a named coin prefab. When a position is given, it also fills the coin's hierarchy with
 * hidden "Coin_01" particles.
 */
using UnityEngine;

public class Coin : GameComponent {

    public Coin(string name) {
        component = PrefabUtils.getCoinPrefabFromResources(name);
    }

    public Coin(string name, Vector2 position) : this(name) {
        setPosition(position);
        // Includes the root transform. The array is taken before the loop, so the particles added
        // in it get no particles of their own.
        Transform[] childs = component.GetComponentsInChildren<Transform>();
        for(int i = 0; i < childs.Length; i++) {
            GameObject particle = PrefabUtils.getParticleFromResources("Coin_01");
            particle.SetActive(false);
            particle.transform.SetParent(childs[i].transform);
        }
    }
}
