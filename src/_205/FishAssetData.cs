/*
 * Holds two texture lists, one for live fish and one for dead fish.
 */
using System.Collections.Generic;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace _205
{
    public class FishAssetData
    {
        public List<Texture> aliveList = new List<Texture>();
        public List<Texture> deadList = new List<Texture>();
    }
}
