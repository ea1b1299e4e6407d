using System;
using System.IO;
using UnityEngine;

namespace Game.Tests
{
    /// <summary>
    /// Enters a game as the start program does, from a placeholder prefab to which the test first
    /// gives the content that the game reads from its prefab (where the reel cells stand).
    /// </summary>
    public static class PrefabTable
    {
        public static void Enter(string game, Action<GameObject> content)
        {
            Start.Program.Boot(Directory.CreateTempSubdirectory("game").FullName, null);
            Engine.Step(1);
            GameObject go = (GameObject)UnityEngine.Object.Instantiate(Engine.MakePlaceholder("gamegroup"));
            go.SetActive(false);
            content(go);
            go.AddComponent(typeof(CommonBase).Assembly.GetType(game + ".GameUIManager"));
            go.AddComponent(typeof(CommonBase).Assembly.GetType(game + ".GameManager"));
            go.SetActive(true);
            Engine.Step(2);
        }

        /// <summary>
        /// Puts the cell Icon_N of reel c, row r (N = 3c + r + 1) at (200c, -150r) under path.
        /// </summary>
        public static Action<GameObject> Reels(string path)
        {
            return go =>
            {
                for (int n = 0; n < 15; n++)
                {
                    go.transform.Find(path + "/Icon_" + (n + 1)).localPosition = new Vector3(n / 3 * 200, -(n % 3) * 150, 0);
                }
            };
        }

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
