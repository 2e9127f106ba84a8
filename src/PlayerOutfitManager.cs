/*
 * Exposes an Inspector-editable list of outfits; the Serializable attribute lets Unity show and
 * save each outfit's ten part sprites.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerOutfitManager : MonoBehaviour
{
    [System.Serializable]
    public class PlayerOutfit
    {
        public Sprite body;
        public Sprite arm;
        public Sprite head;
        public Sprite jaws;
        public Sprite eyes;
        public Sprite belt;
        public Sprite leg;
        public Sprite legFire;
        public Sprite hat;
        public Sprite gloves;
    }
    public List<PlayerOutfitManager.PlayerOutfit> playerOutfits;
}
