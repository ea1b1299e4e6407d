/*
 * Flies a pooled gold sprite to a target point: Init restarts its sprite animation, movement
 * begins 0.1 seconds later at 0.8 units per second, and on arrival the object returns to the gold
 * spawn pool.
 */
using UnityEngine;

namespace _202
{
    public class MoneyGold : MonoBehaviour
    {

        UISpriteAnimation SpriteAni;

        Vector3 TargetPos;

        bool IsCanMove;

        Transform MyTransform;

        public void Init(Vector3 targetPos)
        {

            // The component is cached across pool reuse, so it is looked up only on the first
            // Init.
            if (SpriteAni == null)
            {
                SpriteAni = gameObject.GetComponent<UISpriteAnimation>();
            }
            MyTransform = transform;
            SpriteAni.ResetToBeginning();
            this.TargetPos = targetPos;
            SpriteAni.enabled = true;
            // Update moves nothing until this delayed call sets the flag.
            Invoke("InvokeStartMove", 0.1f);
        }

        void InvokeStartMove()
        {
            IsCanMove = true;
        }


        // Update is called once per frame
        void Update()
        {
            if (IsCanMove)
            {
                MyTransform.position = Vector3.MoveTowards(MyTransform.position, TargetPos, Time.deltaTime * 0.8f);

                // Arrival means within 0.1 units (0.01 is the squared distance); the flag is
                // cleared before despawning so a reused instance waits for its next Init.
                if ((MyTransform.position - TargetPos).sqrMagnitude < 0.01f)
                {
                    IsCanMove = false;
                    GamePoolManager.Instance.GoldSpawnPool.Despawn(transform);
                }
            }
        }
    }
}
