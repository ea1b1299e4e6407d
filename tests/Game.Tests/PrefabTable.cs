using UnityEngine;

namespace Game.Tests
{
    /// <summary>
    /// Reads what a game's placeholder prefab holds (where the reel cells stand).
    /// </summary>
    public static class PrefabTable
    {
        /// <summary>
        /// The visible cells under reels, row by row, found by where they stand.
        /// </summary>
        public static Transform[] Cells(Transform reels)
        {
            Transform[] cells = new Transform[15];
            foreach (Transform t in reels)
            {
                Vector3 p = t.localPosition;
                if (t.name.StartsWith("Icon_") && p.y <= 0 && p.y >= -300)
                {
                    cells[(int)(-p.y / 150) * 5 + (int)(p.x / 200)] = t;
                }
            }
            return cells;
        }
    }
}
