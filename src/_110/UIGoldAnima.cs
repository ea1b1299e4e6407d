/*
 * Represents one chip: a background sprite and an amount label that move with a TweenPosition
 * added in Awake. Callers set its look and draw order with ReSetData or ReSetDepth. They then
 * place it with SetPosition or animate it with GotoPosition.
 */
using UnityEngine;
using System.Collections;
using Common;

namespace _110
{
    public class UIGoldAnima : MonoBehaviour
    {
        //添加移动动画
        private TweenPosition goldPos;

        private UISprite IconBg;

        private UILabel LbNum;

        void Awake()
        {
            IconBg = UICommonHelp.FindChildByName<UISprite>(this.gameObject, "IconBetBg");
            LbNum = UICommonHelp.FindChildByName<UILabel>(this.gameObject, "IconBetNum");

            goldPos = this.gameObject.AddComponent<TweenPosition>();
        }

        /// <summary>
        ///  重新设置数据
        /// </summary>
        /// <param name="index"></param>
        public void ReSetData(string moneyStr, int index, int count)
        {
            // index is zero-based while sprite names start at 1. Depth wraps every 300, and the
            // label sits one above the background: count 305 gives depths 505 and 506.
            IconBg.spriteName = "ico_chouma2_" + (index + 1);
            IconBg.MakePixelPerfect();
            IconBg.depth = 500 + count % 300;
            LbNum.text = moneyStr;
            LbNum.depth = 501 + count % 300;
        }

        /// <summary>
        /// 重新设置层级
        /// </summary>
        public void ReSetDepth(int count)
        {
            IconBg.depth = 500 + count % 300;
            LbNum.depth = 501 + count % 300;
        }

        /// <summary>
        /// 设置UI位置
        /// </summary>
        /// <param name="v"></param>
        public void SetPosition(Vector3 v)
        {
            goldPos.transform.localPosition = v;
            // from and to both equal v, so replaying the tween leaves the chip where it was
            // placed.
            goldPos.from = v;
            goldPos.to = v;
        }

        /// <summary>
        ///  黄金从一个地方到另外一个地方移动的效果
        /// </summary>
        /// <param name="fromPos"></param>
        /// <param name="topos"></param>
        /// <param name="time"></param>
        public void GotoPosition(Vector3 fromPos, Vector3 topos, float time, bool isHide = false)
        {
            goldPos.transform.localPosition = fromPos;
            goldPos.from = fromPos;
            goldPos.to = topos;
            goldPos.duration = time;
            // Rewinding before playing restarts the tween even if an earlier move is still
            // running. With isHide, the chip deactivates 0.1 s after the move ends: a time of 0.3
            // hides it at 0.4 s.
            goldPos.ResetToBeginning();
            goldPos.PlayForward();
            if (isHide)
            {
                StartCoroutine(HideGold(time + 0.1f));
            }
        }

        IEnumerator HideGold(float time = 0.2f)
        {
            yield return new WaitForSeconds(time);
            gameObject.SetActive(false);
        }
    }
}
