/*
 * Moves a gold sprite toward a target point and hands it to GoldSpawnPool.Despawn on arrival. Init
 * restarts its sprite animation and enables movement after 0.1 s, and Update then steps it at 0.8
 * units per second.
 */
using UnityEngine;

namespace _201
{
    public class MoneyGold : MonoBehaviour
    {
        private UISpriteAnimation SpriteAni = null;
        private Vector3 TargetPos;
        private bool IsCanMove = false;
        private Transform MyTransform;

        public void Init(Vector3 targetPos)
        {
            if (SpriteAni == null)
            {
                SpriteAni = GetComponent<UISpriteAnimation>();
            }
            MyTransform = transform;
            SpriteAni.ResetToBeginning();
            TargetPos = targetPos;
            SpriteAni.enabled = true;
            Invoke("InvokeStartMove", 0.1f);
        }

        void InvokeStartMove()
        {
            IsCanMove = true;
        }

        void Update()
        {
            if (IsCanMove)
            {
                MyTransform.position = Vector3.MoveTowards(MyTransform.position, TargetPos, Time.deltaTime * 0.8f);
                // A squared distance under 0.01 means within 0.1 units. IsCanMove is cleared
                // first, so a reused instance stays still until Init runs again.
                if ((MyTransform.position - TargetPos).sqrMagnitude < 0.01f)
                {
                    IsCanMove = false;
                    GamePoolManager.Instance.GoldSpawnPool.Despawn(transform);
                }
            }
        }
    }
}
