/*
 * Flies a gold-coin sprite to a target point. Init restarts its sprite animation, stores the
 * target and, after 0.1 seconds, lets Update move it at 0.8 world units per second. Once within
 * 0.1 units it stops and is either returned to GoldSpawnPool or destroyed, depending on how Init
 * was called.
 */
using UnityEngine;

namespace _205
{
    public class MoneyGold : MonoBehaviour
    {
        UISpriteAnimation SpriteAni;
        Vector3 TargetPos;
        bool IsCanMove = false;
        Transform MyTransform;

        private bool _isSpawn = false;

        /// <summary>
        /// isSpawn defaults to true, which sends the coin back to the pool on arrival; pass false
        /// for coins that should be destroyed.
        /// </summary>
        public void Init(Vector3 targetPos,bool isSpawn = true)
        {

            _isSpawn = isSpawn;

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
        
        /// <summary>
        /// 延迟开始移动
        /// </summary>
        void InvokeStartMove()
        {
            IsCanMove = true;
        }

        void Update()
        {
            if (IsCanMove)
            {
                MyTransform.position = Vector3.MoveTowards(MyTransform.position,TargetPos,Time.deltaTime*0.8f);
                // Comparing sqrMagnitude with 0.01, which is 0.1 squared, avoids a square root
                // every frame.
                if ((MyTransform.position - TargetPos).sqrMagnitude < 0.01f) //距离小于0.1时才销毁
                {
                    IsCanMove = false;
                    if (this._isSpawn)
                    {
                        GamePoolManager.Instance.GoldSpawnPool.Despawn(transform);
                    }
                    else
                    {
                        Destroy(this.gameObject);
                    }
                }
            }
        }
    }
}
