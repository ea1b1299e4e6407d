/*
 * Rule help panel with a close button and an optional service-fee line. ShowUi fills the fee text,
 * cancels a pending hide and plays Help_Show. HideUi plays Help_Hide and deactivates the object
 * through HideGameUI after that clip's length.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Common;

namespace _106
{
    /// <summary>
    /// Prefab UI 规则说明.
    /// </summary>
    public class UIRule : MonoBehaviour
    {
        UIButton BtnClose;
        protected Animation AnimActive;
        UILabel LbTixTip;

        void Awake()
        {
            BtnClose = UICommonHelp.FindChildByName<UIButton>(this.gameObject, "UI_Group/BtnClose");
            LbTixTip = UICommonHelp.FindChildByName<UILabel>(this.gameObject, "UI_Group/Label_Tips");
            AnimActive = GetComponent<Animation>();

            if (BtnClose)
            {
                // The close button routes to HideUi.
                EventDelegate.Set(BtnClose.onClick, new EventDelegate.Callback(OnBtnClosePress));
            }
        }

        void OnBtnClosePress()
        {
            HideUi();
        }

        public void ShowUi(int iTax)
        {
            SetTax(iTax);
            // Stops a HideGameUI wait left from an earlier close, so it cannot deactivate the
            // panel that is being shown.
            StopAllCoroutines();
            PlayAnimActive(true);
        }

        /// <summary>
        /// 设置服务费
        /// </summary>
        public void SetTax(int iTax)
        {
            // Zero or a negative value hides the fee line; a value of 5 shows text stating a 5%
            // charge.
            if (iTax > 0)
            {
                LbTixTip.gameObject.SetActive(true);
                LbTixTip.text = "本场次收取" + iTax + "%的服务费用于奖金的生成.";
            }
            else
            {
                LbTixTip.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// 隐藏UI
        /// </summary>
        public void HideUi()
        {
            PlayAnimActive(false);

            // Stays 0 when there is no Animation or no Help_Hide clip, so the panel is deactivated
            // after a zero-second wait.
            float time = 0;
            if (AnimActive)
            {
                //动态读取Hide 动画时间 来控制隐藏;
                var AnimClip = AnimActive.GetClip("Help_Hide");

                if (AnimClip != null)
                {
                    //得到动画播放的时间
                    time = AnimClip.length;

                }
            }

            StartCoroutine(HideGameUI(time));
        }

        IEnumerator HideGameUI(float time)
        {
            yield return new WaitForSeconds(time);
            gameObject.SetActive(false);

        }

        /// <summary>
        /// Fetches the Animation again if Awake found none, and does nothing when the object still
        /// has no Animation component.
        /// </summary>
        void PlayAnimActive(bool isOpen)
        {
            if (AnimActive == null)
            {
                AnimActive = gameObject.GetComponent<Animation>();
            }
            if (AnimActive)
            {
                string strAnimationName;
                if (isOpen)
                {
                    strAnimationName = "Help_Show";
                }
                else
                {
                    strAnimationName = "Help_Hide";
                }

                AnimActive.Play(strAnimationName);
            }
        }
    }
}
