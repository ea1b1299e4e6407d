/*
 * Holds the bullet, net and coin pools with their prefabs. It also defines a pool type that reuses
 * instances through the shared Pooling_unity<Transform> store, keyed by prefab instance id. Spawn
 * gets an instance from the store, records which prefab it came from and activates it. Despawn
 * deactivates the instance and gives it back under that prefab's key, either at once or after a
 * delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace _202
{
    /// <summary>
    /// The spawn pools of bullets, nets and coins, and the prefabs they make.
    /// </summary>
    public class GamePoolManager : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake; GameUIManager reaches the pools and prefabs through it.
        /// </summary>
        public static GamePoolManager Instance;

        public SpawnPool BulletSpawnPool;
        public SpawnPool NetSpawnPool;
        public SpawnPool GoldSpawnPool;

        public Transform Trans_Bullet;
        public Transform Trans_Gold;
        public Transform Trans_MoneyEffect;

        public Transform Trans_Net_1;
        public Transform Trans_Net_2;
        public Transform Trans_Net_3;
        public Transform Trans_NetBlue_1;
        public Transform Trans_NetBlue_2;
        public Transform Trans_NetBlue_3;
        public Transform Trans_NetRed_1;
        public Transform Trans_NetRed_2;
        public Transform Trans_NetRed_3;

        void Awake()
        {
            Instance = this;
        }

        void OnDestroy()
        {
            // Every SpawnPool uses the one Pooling_unity<Transform> store, which gets its Quit
            // call here when the pool manager is destroyed.
            Pooling_unity<Transform>.Instance.Quit(null);
        }
    }

    /// <summary>
    /// Spawns instances of a prefab under this transform, reusing despawned ones (kept in the
    /// project's Pooling_unity by prefab id).
    /// </summary>
    public class SpawnPool : MonoBehaviour
    {
        /// <summary>
        /// Maps each spawned instance to the id of its prefab; the entry is rewritten on every
        /// spawn, so a reused instance keeps the right key.
        /// </summary>
        private Dictionary<Transform, int> PrefabIds = new Dictionary<Transform, int>();

        public Transform Spawn(Transform prefab)
        {
            // The lambda makes a new copy of the prefab, parented under this pool.
            Transform trans = Pooling_unity<Transform>.Instance.Get(prefab.GetInstanceID(), id => Instantiate(prefab, transform));
            PrefabIds[trans] = prefab.GetInstanceID();
            trans.gameObject.SetActive(true);
            return trans;
        }

        public void Despawn(Transform trans)
        {
            trans.gameObject.SetActive(false);
            // A transform this pool never spawned has no PrefabIds entry, so this lookup throws
            // KeyNotFoundException.
            Pooling_unity<Transform>.Instance.Add(PrefabIds[trans], trans);
        }

        public void Despawn(Transform trans, float delay)
        {
            // The wait runs as a coroutine on this pool, so it stops if the pool's GameObject is
            // disabled or destroyed first.
            StartCoroutine(DespawnLater(trans, delay));
        }

        IEnumerator DespawnLater(Transform trans, float delay)
        {
            yield return new WaitForSeconds(delay);
            Despawn(trans);
        }
    }
}
