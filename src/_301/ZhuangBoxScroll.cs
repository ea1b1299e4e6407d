/*
 * Drives a three-item vertical reel that lands on a chosen index. StartScroll stores the target
 * and starts acceleration. Update then runs a state machine: speed up to MaxSpeed, hold it for
 * over two seconds until the target item sits between y 40 and 50, slow to 0.07, then creep until
 * the target is within 0.5 of y 0. At that point it plays the ZHX sound for the target and stops.
 * Each frame, any item at or below Distane wraps upward before all items move down. MoveToResult
 * skips the animation and snaps to the result.
 */
using System.Collections.Generic;
using Common;
using UnityEngine;

namespace _301
{
    /// <summary>
    /// 自定义滚动UI（抢庄闲显示）
    /// </summary>
    public class ZhuangBoxScroll : MonoBehaviour
    {
        /// <summary>
        /// 滚动的UI集合
        /// </summary>
        public List<GameObject> BoxMembers;
        /// <summary>
        /// 移动速度
        /// </summary>
        [HideInInspector]
        public float MoveSpeed;
        /// <summary>
        /// Index into BoxMembers. Update reads BoxMembers[Result], so it has to be a valid index;
        /// only three items are ever moved.
        /// </summary>
        private int Result;

        private enum ScrollState
        {
            SCROLL_SPEED_ZERO,
            SCROLL_SPEED_UP,
            SCROLL_SPEED_DOWN,
            SCROLL_SPEED_CONSTANT,
            SCROLL_POSITION_BACK,
        }
        private ScrollState CurScrollState;
        /// <summary>
        /// Read from the first item's starting y in Start. It is both the wrap threshold and, times
        /// three, the wrap height. Example: with Distane -100, an item at -100 jumps to 200.
        /// </summary>
        private float Distane;
        private float CurTime;                  // 已经运行的时间
        /// <summary>
        /// At 0.4 per second of acceleration, the default 0.12 is reached in about 0.3 s.
        /// </summary>
        public float MaxSpeed = 0.12f;          // 最大速度

        private void Start()
        {
            Distane = BoxMembers[0].transform.localPosition.y;          // 设置距离
        }

        /// <summary>
        /// Speed is reset to 0 so acceleration always starts from rest, even if a scroll is already
        /// running.
        /// </summary>
        public void StartScroll(int value = 0)
        {
            Result = value;
            MoveSpeed = 0;
            ScrollSpeedUp();
        }

        /// <summary>
        /// 开始加速
        /// </summary>
        public void ScrollSpeedUp()
        {
            CurScrollState = ScrollState.SCROLL_SPEED_UP;
        }

        /// <summary>
        /// 开始减速
        /// </summary>
        public void ScrollSpeedDown()
        {
            CurScrollState = ScrollState.SCROLL_SPEED_DOWN;
        }

        /// <summary>
        /// 开始恒定速度
        /// </summary>
        public void ScrollSpeedConstant()
        {
            CurScrollState = ScrollState.SCROLL_SPEED_CONSTANT;
        }

        /// <summary>
        /// 修正位置
        /// </summary>
        public void ScrollPostionBack()
        {
            CurScrollState = ScrollState.SCROLL_POSITION_BACK;
        }

        /// <summary>
        /// 开始减速到0
        /// </summary>
        public void ScrollSpeedZero()
        {
            CurScrollState = ScrollState.SCROLL_SPEED_ZERO;
        }

        /// <summary>
        /// 设置滚动到的结果
        /// </summary>
        public void SetScrollResult(int value)
        {
            Result = value;
        }

        /// <summary>
        /// Moves all three items by one shared offset so the chosen item lands at y 0, then stops
        /// the reel. Example: the chosen item at y 80 moves every item down by 80. An index of 3 or
        /// more is only logged.
        /// </summary>
        public void MoveToResult(int prizeZHX)
        {
            if (prizeZHX >= 3)
            {
                UnityEngine.Debug.LogError("MoveToResult" + prizeZHX);
            }
            float distance = 0 - BoxMembers[prizeZHX].transform.localPosition.y;        // 每个UI块移动的距离
            for (int i = 0; i < 3; ++i)
            {
                Vector3 pos = Vector3.zero;
                pos.x = BoxMembers[i].transform.localPosition.x;
                pos.z = BoxMembers[i].transform.localPosition.z;
                pos.y = BoxMembers[i].transform.localPosition.y + distance;
                BoxMembers[i].transform.localPosition = pos;
            }
            this.CurScrollState = ScrollState.SCROLL_SPEED_ZERO;
        }

        private void Update()
        {
            // This state also forces MoveSpeed to 0 every frame and skips movement and wrapping.
            if (CurScrollState == ScrollState.SCROLL_SPEED_ZERO)                        // 恒速设置为0
            {
                MoveSpeed = 0;
                return;
            }
            // Items only ever move down; the wrap below keeps them cycling.
            Vector3 dir = Vector3.down;
            if (this.CurScrollState == ScrollState.SCROLL_SPEED_UP)                      // 加速
            {
                this.MoveSpeed += Time.deltaTime * 0.4f;
                if (this.MoveSpeed >= this.MaxSpeed)
                {
                    this.MoveSpeed = this.MaxSpeed;
                    this.CurTime = 0;
                    this.CurScrollState = ScrollState.SCROLL_SPEED_CONSTANT;
                }
            }
            else if (this.CurScrollState == ScrollState.SCROLL_SPEED_DOWN)                // 减速
            {
                this.MoveSpeed -= Time.deltaTime * 0.2f;
                if (this.MoveSpeed <= 0.07f)
                {
                    this.MoveSpeed = 0.07f;                                                // 最小速度
                    this.CurScrollState = ScrollState.SCROLL_POSITION_BACK;                // 到达减速的最小速度再开始设置位置为原点
                }
            }
            else if (this.CurScrollState == ScrollState.SCROLL_SPEED_CONSTANT)            // 恒速
            {
                this.MoveSpeed = this.MaxSpeed;
                this.CurTime += Time.deltaTime;
                // After two seconds at constant speed, slowing starts only when the target item's
                // y is between 40 and 50, so the stop begins from the same spot each time. From
                // 0.12, losing 0.2 per second, it reaches 0.07 in about 0.25 s.
                if (this.CurTime > 2)                                                      // 当转动两秒后，开始减速到指定的位置
                {
                    if (this.BoxMembers[this.Result].transform.localPosition.y <= 50 && this.BoxMembers[this.Result].transform.localPosition.y >= 40)
                    {
                        this.CurTime = 0;
                        this.CurScrollState = ScrollState.SCROLL_SPEED_DOWN;
                    }
                }
            }
            else if (CurScrollState == ScrollState.SCROLL_POSITION_BACK)                  // 修正位置
            {
                // Speed loses 0.01 per second, and once it drops to 0.05 or below it is held at
                // 0.04. The reel never stops here until the target is within 0.5 of y 0.
                this.MoveSpeed -= Time.deltaTime * 0.01f;
                if (this.MoveSpeed <= 0.05f)
                {
                    this.MoveSpeed = 0.04f;
                }
                if (this.BoxMembers[this.Result].transform.localPosition.y <= 0.5f && this.BoxMembers[this.Result].transform.localPosition.y >= -0.5f)
                {
                    // The sound key is built from the index; for example, Result 2 plays
                    // "Game/Effect/ZHX2". The return skips this frame's move so the item stays in
                    // the snap window.
                    EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("Game/Effect/ZHX" + this.Result));
                    this.CurScrollState = ScrollState.SCROLL_SPEED_ZERO;
                    return;
                }
            }
            // Wrapping runs before the move, so an item that crossed Distane on the last frame is
            // lifted before it moves again.
            for (int i = 0; i < 3; ++i)
            {
                if (this.BoxMembers[i].transform.localPosition.y <= this.Distane)
                {
                    this.BoxMembers[i].transform.localPosition = new Vector3(this.BoxMembers[i].transform.localPosition.x, this.BoxMembers[i].transform.localPosition.y + Mathf.Abs(this.Distane) * 3, this.BoxMembers[i].transform.localPosition.z);
                }
                this.BoxMembers[i].transform.Translate(Time.deltaTime * this.MoveSpeed * dir);
            }
        }
    }
}
