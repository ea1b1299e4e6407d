/*
 * Holds the bullet, net, gold and gold-number pools and the prefabs spawned from them, reached
 * through a static Instance. Each SpawnPool gets instances keyed by prefab from the shared
 * Pooling_unity<Transform> store, or makes a new copy through the factory it passes. Despawn
 * deactivates an instance and puts it back under its prefab's ID.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace _205
{
    /// <summary>
    /// 对象池：子弹、渔网、金币、金币数字，和特效的预制体
    /// </summary>
    public class GamePoolManager : MonoBehaviour
    {
        public static GamePoolManager Instance;

        public SpawnPool BulletSpawnPool;
        public SpawnPool NetSpawnPool;
        public SpawnPool GoldSpawnPool;
        public SpawnPool GoldNumSpawnPool;

        public Transform Trans_Bullet;
        public Transform Trans_Gold;
        public Transform Trans_MoneyNum;
        public Transform Trans_MoneyEffect;
        public Transform Trans_Net_1;
        public Transform Trans_Net_2;
        public Transform Trans_Net_3;
        public Transform netZTP;
        public Transform Money5Assets;
        public Transform Fish26GunEffectPrefab;
        public Transform Fish27GunEffectPrefab;
        public Transform Fish27SmallPrefab;
        public Transform Fish29GunEffectPrefab;
        public Transform Fish28DeadBombPrefab;
        public Transform Fish30RailgunGunTipPrefab;
        public Transform Fish30ZDXEffectPrefab;
        public Transform Fish31DeadEffectPrefab;
        public Transform LuckChairIconPrefab;

        void Awake()
        {
            Instance = this;
        }

        /// <summary>
        /// 渔网按炮台等级（1～3）
        /// </summary>
        public Transform GetNetTransformByGunStatus(int level, int deskStation)
        {
            // Level 1 or lower picks the first net, level 2 the second, and anything above 2 the
            // third.
            return level <= 1 ? Trans_Net_1 : level == 2 ? Trans_Net_2 : Trans_Net_3;
        }

        void OnDestroy()
        {
            // Every SpawnPool goes through this same Pooling_unity<Transform> instance, and it is
            // told to quit when the pool manager is destroyed.
            Pooling_unity<Transform>.Instance.Quit(null);
        }
    }

    /// <summary>
    /// 一个池：回收的实例按预制体放进 Pooling_unity，下次 Spawn 时再用
    /// </summary>
    public class SpawnPool : MonoBehaviour
    {
        /// <summary>
        /// Remembers which prefab ID each spawned instance came from, so Despawn returns it to the
        /// right key. Entries stay after a despawn and are overwritten on the next spawn.
        /// </summary>
        private Dictionary<Transform, int> SpawnedPrefabs = new Dictionary<Transform, int>();

        public Transform Spawn(Transform prefab)
        {
            // The key is the prefab's instance ID, so pools spawning the same prefab share one key
            // in the shared store. The factory given to Get makes a new copy of the prefab.
            int prefabID = prefab.GetInstanceID();
            Transform trans = Pooling_unity<Transform>.Instance.Get(prefabID, id => Instantiate(prefab));
            trans.SetParent(transform, false);
            trans.gameObject.SetActive(true);
            SpawnedPrefabs[trans] = prefabID;
            return trans;
        }

        public void Despawn(Transform trans)
        {
            int prefabID;
            // Only an existing, active instance that this pool spawned is returned. Despawning the
            // same object twice therefore stores it once.
            if (trans && trans.gameObject.activeSelf && SpawnedPrefabs.TryGetValue(trans, out prefabID))
            {
                trans.gameObject.SetActive(false);
                Pooling_unity<Transform>.Instance.Add(prefabID, trans);
            }
        }

        public void Despawn(Transform trans, float delay)
        {
            StartCoroutine(DespawnDelay(trans, delay));
        }

        /// <summary>
        /// If the instance was already despawned during the delay, the active check in Despawn
        /// skips it.
        /// </summary>
        IEnumerator DespawnDelay(Transform trans, float delay)
        {
            yield return new WaitForSeconds(delay);
            Despawn(trans);
        }
    }
}
