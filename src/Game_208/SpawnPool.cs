/*
 * Spawns and recycles instances through the shared Pooling_unity store, which queues them by the
 * source prefab's instance ID and makes a new copy when none is queued. Each spawned instance's ID
 * is recorded so Despawn can return it to the right queue. The active flag marks an instance as
 * spawned, which makes repeated or delayed despawns harmless.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Game_208
{
    /// <summary>
    /// 对象池：取出的物体挂在池下面，回收后放进 Pooling_unity（按预设的 ID 排队）
    /// </summary>
    public class SpawnPool : MonoBehaviour
    {
        private Dictionary<Transform, int> _prefabIds = new Dictionary<Transform, int>();

        public Transform Spawn(Transform prefab)
        {
            int id = prefab.GetInstanceID();
            Transform trans = Pooling_unity<Transform>.Instance.Get(id, newId => Instantiate(prefab));
            // The entry is overwritten on every reuse. Despawn needs it, so only instances from
            // this pool's Spawn can be despawned here.
            _prefabIds[trans] = id;
            trans.parent = transform;
            // Reparenting can change the local scale, so the prefab's scale is restored.
            trans.localScale = prefab.localScale;
            trans.gameObject.SetActive(true);
            return trans;
        }

        public void Despawn(Transform trans)
        {
            // 已经回收过的不再入队
            if (!trans.gameObject.activeSelf)
            {
                return;
            }
            trans.gameObject.SetActive(false);
            Pooling_unity<Transform>.Instance.Add(_prefabIds[trans], trans);
        }

        public void Despawn(Transform trans, float delay)
        {
            // If the instance was despawned during the wait, the activeSelf check turns the later
            // call into a no-op.
            StartCoroutine(DespawnLater(trans, delay));
        }

        IEnumerator DespawnLater(Transform trans, float delay)
        {
            yield return new WaitForSeconds(delay);
            Despawn(trans);
        }
    }
}
