/*
 * Animates a pooled gold coin: Init restarts its sprite animation and, after waittime seconds,
 * enables movement; Update then moves the coin toward the target at one unit per second and
 * returns it to the gold pool once close.
 */
using UnityEngine;

namespace _206
{
    public class MoneyGold : MonoBehaviour
    {
        /// <summary>
        /// 精灵序列化
        /// </summary>
        private UISpriteAnimation SpriteAni;

        private Vector3 TargetPos;
        bool IsCanMove;
        private Transform MyTransform;
        // Use this for initialization

        public void Init(Vector3 targetPos ,float waittime)
        {
            if (SpriteAni == null)
            {
                SpriteAni = GetComponent<UISpriteAnimation>();
            }
            MyTransform = transform;
            SpriteAni.ResetToBeginning();
            TargetPos = targetPos;
            SpriteAni.enabled = true;
            Invoke("InvokeStartMove", waittime);
        }

        void InvokeStartMove()
        {
            IsCanMove = true;
        }

        void Update()
        {
            if (IsCanMove)
            {
                MyTransform.position = Vector3.MoveTowards(MyTransform.position,TargetPos,Time.deltaTime * 1f);
                // A squared distance under 0.01 means the coin is within 0.1 units of the target.
                if ((MyTransform.position - TargetPos).sqrMagnitude < 0.01f)
                {
                    // Cleared so a reused coin stays put until its next Init delay ends.
                    IsCanMove = false;
                    GamePoolManager.Instance.GoldSpawnPool.Despawn(transform);
                }
            }
        }
    }
}
