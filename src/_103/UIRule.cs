/*
 * Shows a rules panel with an optional service-fee line. ShowUi sets the fee text and plays the
 * show clip. Closing plays the hide clip and deactivates the panel after that clip's length. The
 * Animation component is looked up on first use and set not to play automatically, so only the
 * explicit show and hide calls drive it.
 */
using System.Collections;
using System.Collections.Generic;
using Common;
using UnityEngine;


namespace _103
{
    public class UIRule : MonoBehaviour
    {
        private UIButton BtnClose;
        protected Animation AnimActive;
        private UILabel LbTixTip;

        void Awake()
        {
            BtnClose = UICommonHelp.FindChildByName<UIButton>(transform.gameObject, "BtnClose");
            LbTixTip = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "Label_Tips");
            EventDelegate.Set(BtnClose.onClick, OnBtnClosePress);
        }

        private void OnBtnClosePress()
        {
            PlayAnimActive(false);
            HideUi();
        }

        public void ShowUi(int iTax)
        {
            SetTax(iTax);
            // Stops a pending HideGameUI so that a panel reopened during its hide clip is not
            // deactivated afterwards.
            StopAllCoroutines();
            PlayAnimActive(true);
        }

        public void SetTax(int iTax)
        {
            // A positive fee shows the percentage sentence; zero or a negative value hides the
            // label.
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

        public void HideUi()
        {
            PlayAnimActive(false);

            // The wait is the hide clip's length; without an Animation or that clip it is zero.
            float fTime = 0f;
            if (AnimActive) {
                AnimationClip clipInList = AnimActive.GetClip("Help_Hide");
                if (clipInList) {
                    fTime = clipInList.length;
                }
            }
            // The coroutine can only start while the object is active.
            StartCoroutine(HideGameUI(fTime));
        }

        IEnumerator HideGameUI(float time)
        {
            yield return new WaitForSeconds(time);
            gameObject.SetActive(false);
        }

        /// <summary>
        /// 播放动画
        /// </summary>
        /// <param name="isOpen"></param>
        private void PlayAnimActive(bool isOpen)
        {
            if (AnimActive == null)
            {
                // Looked up only on the first call. Turning off the component and autoplay keeps a
                // clip from starting by itself when the object is enabled.
                AnimActive = gameObject.GetComponent<Animation>();
                if (AnimActive)
                {
                    AnimActive.enabled = false;
                    AnimActive.playAutomatically = false;
                }
            }

            if (AnimActive)
            {
                string strAnimName;
                if (isOpen) {
                    strAnimName = "Help_Show";
                }
                else {
                    strAnimName = "Help_Hide";
                }
                // Re-enabled here because the lookup step turns the component off.
                AnimActive.enabled = true;
                AnimActive.Play(strAnimName);
            }
        }
    }
}
