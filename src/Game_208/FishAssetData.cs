/*
 * Texture frame lists for the alive and dead animations that FishAnim plays.
 */
using System.Collections.Generic;
using UnityEngine;
namespace Game_208
{
    public class FishAssetData
    {
        public List<Texture> aliveList = new List<Texture>();
        public List<Texture> deadList = new List<Texture>();
    }
}
