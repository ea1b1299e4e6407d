/*
 * One pooled chip: a background sprite and an amount label, moved by a TweenPosition component
 * that Awake adds. ReSetData sets the chip's sprite, text and draw depth. GotoPosition replays the
 * tween between two local positions and can deactivate the chip once it arrives.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace _401
{
    /// <summary>
    /// 筹码组件
    /// </summary>
    public class UIGoldAnima : MonoBehaviour
    {
        //飞来飞去的动画
        private TweenPosition goldPos;

        /// <summary>
        /// 筹码背景
        /// </summary>
        private UISprite IconBg;

        /// <summary>
        /// 筹码数量
        /// </summary>
        private UILabel LbNum;

        private void Awake()
        {
            IconBg = Common.UICommonHelp.FindChildByName<UISprite>(this.transform.gameObject, "IconBetBg");
            LbNum = Common.UICommonHelp.FindChildByName<UILabel>(this.transform.gameObject, "IconBetNum");
            // The tween is added once here and reused for every move.
            goldPos = this.gameObject.AddComponent<TweenPosition>();
        }

        /// <summary>
        /// 获取筹码数据,来自对象池
        /// </summary>
        /// <param name="moneyStr"></param>
        /// <param name="index"></param>
        /// <param name="count"></param>
        public void ReSetData(string moneyStr,int index, int count) 
        {
            // The sprite suffix is index + 1, so index 0 uses "ico_chouma2_1"; MakePixelPerfect
            // then sizes the sprite to that image.
            IconBg.spriteName = "ico_chouma2_" + (index + 1);
            IconBg.MakePixelPerfect();
            // Depth cycles through 500 to 799, with the label one higher so the amount is drawn
            // over its own background; a count of 305 gives depths 505 and 506.
            IconBg.depth = 500 + count % 300;
            LbNum.text = moneyStr;
            LbNum.depth = 501 + count % 300;
        }
        
        public void ReSetDepth(int count) 
        {
            IconBg.depth = 500 + count % 300;
            LbNum.depth = 501 + count % 300;
        }
        /// <summary>
        /// 设置初始位置
        /// </summary>
        /// <param name="v"></param>
        public void SetPosition(Vector3 v) {
            // Setting from and to to the same point keeps the chip in place if the tween plays
            // again.
            goldPos.transform.localPosition = v;
            goldPos.from = v;
            goldPos.to = v;
        }

        /// <summary>
        /// 移动到目标位置
        /// </summary>
        /// <param name="topos"></param>
        /// <param name="time"></param>
        /// <param name="isHide"></param>
        public void GotoPosition(Vector3 fromPos,Vector3 topos, float time, bool isHide = false)
        {
            goldPos.transform.localPosition = fromPos;
            goldPos.from = fromPos;
            goldPos.to = topos;
            goldPos.duration = time;
            // Rewinding before PlayForward restarts the tween even if it already finished.
            goldPos.ResetToBeginning();
            goldPos.PlayForward();
            if (isHide)
            {
                // Deactivation waits 0.1 s past the tween duration, so the chip disappears only
                // after it arrives.
                StartCoroutine(HideGold(time + 0.1f));
            }
        }

        private IEnumerator HideGold(float time=0.2f) 
        {
            yield return new WaitForSeconds(time);
            this.gameObject.SetActive(false);
        }
    }
}
