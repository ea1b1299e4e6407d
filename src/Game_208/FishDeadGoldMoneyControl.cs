/*
 * Keeps a gold-number label on its fish every frame, and hands the label back to the gold-number
 * pool once the fish reference is gone.
 */
using UnityEngine;

namespace Game_208
{
    /// <summary>
    /// 鱼死亡产生的金豆数字控制
    /// </summary>
    public class FishDeadGoldMoneyControl : MonoBehaviour
    {

        [HideInInspector]
        public Transform FishTrans;

        // Use this for initialization
        void Start()
        {
        }

        void LateUpdate()
        {
            if (FishTrans)
            {
                transform.position = FishTrans.position;
                // After the world position is copied, local z is forced to -1000 so the label
                // keeps a fixed depth whatever the fish's z is.
                transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, -1000);
            }
            else
            {
                // The label is reparented under the pool's transform before it is despawned.
                transform.parent = GamePoolManager.Instance.GoldNumSpawnPool.transform;
                GamePoolManager.Instance.GoldNumSpawnPool.Despawn(transform);
            }
        }
    }
}
