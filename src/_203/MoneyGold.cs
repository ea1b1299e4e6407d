/*
 * Drives one pooled gold coin. Init restarts its sprite animation and stores a target, a delayed
 * Invoke arms movement 0.1 seconds later, and Update then slides the coin toward the target and
 * hands its transform back to the gold spawn pool when it arrives.
 */
using UnityEngine;
/// <summary>  
/// 文件名称： MoneyGold.cs
/// 文件描述：金币掉落动画移动预制管理
/// </summary>
namespace _203
{
    public class MoneyGold : MonoBehaviour
    {
        UISpriteAnimation SpriteAni;
        Vector3 TargetPos;
        bool IsCanMove;
        Transform MyTransform;

        /// <summary>
        /// 初始化自身的移动
        /// </summary>
        /// <param name="targetPos">目标点</param>
        public void Init(Vector3 targetPos)
        {
            if (SpriteAni == null)
            {
                SpriteAni = this.GetComponent<UISpriteAnimation>();
            }
            MyTransform = transform;
            SpriteAni.ResetToBeginning();
            TargetPos = targetPos;
            SpriteAni.enabled = true;
            Invoke("InvokeStartMove", 0.1f);
        }

        /// <summary>
        /// 过了0.1秒开始掉落移动
        /// </summary>
        void InvokeStartMove()
        {
            IsCanMove = true;
        }

        void Update()
        {
            if (IsCanMove)
            {
                MyTransform.position = Vector3.MoveTowards(MyTransform.position, TargetPos, Time.deltaTime * 0.8f);
                // A squared distance below 0.01 means the coin is within 0.1 units, and
                // MoveTowards does not overshoot, so the coin ends here. IsCanMove is cleared
                // before the despawn so that a reused coin waits for its next Init.
                if ((MyTransform.position - TargetPos).sqrMagnitude < 0.01f)
                {
                    IsCanMove = false;
                    GamePoolManager.Instance.GoldSpawnPool.Despawn(this.transform);
                }
            }
        }
    }
}
