/*
 * Rules panel with a close button and an optional service-fee line. ShowUi writes the fee text,
 * cancels any pending hide and plays the "Help_Show" clip. HideUi plays "Help_Hide" and
 * deactivates the object once that clip's length has passed. The Animation component is fetched on
 * the first PlayAnimActive call and then kept in AnimActive.
 */
using System.Collections;
using System.Collections.Generic;
using Common;
using UnityEngine;

namespace _105
{
    public class UIRule : MonoBehaviour
    {
        UIButton BtnClose;
        protected Animation AnimActive;
        UILabel LbTixTip;

    	void Awake () 
        {
            BtnClose = UICommonHelp.FindChildByName<UIButton>(transform.gameObject, "BtnClose");
            LbTixTip = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "Label_Tips");
            EventDelegate.Set(BtnClose.onClick, OnBtnClosePress);
    	}

        void OnBtnClosePress()
        {
            PlayAnimActive(false);
            HideUi();
        }

        public void ShowUi(int iTax)
        {
            SetTax(iTax);
            // Stops a HideGameUI coroutine still waiting from an earlier HideUi. Without it,
            // reopening the panel during the hide animation would be followed by the panel
            // switching itself off.
            StopAllCoroutines();
            PlayAnimActive(true);
        }

        public void SetTax(int iTax)
        {
            // Zero or a negative tax hides the tip; a positive value such as 5 is written into the
            // text as 5%.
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
            // The wait is the Help_Hide clip length. It is 0 when there is no Animation component
            // or no such clip, and the object is still deactivated through the coroutine.
            float time = 0;
            if (AnimActive)
            {
                AnimationClip clip = AnimActive.GetClip("Help_Hide");
                if (clip)
                {
                    time = clip.length;
                }
            }
            StartCoroutine(HideGameUI(time));
        }

        IEnumerator HideGameUI(float time)
        {
            yield return new WaitForSeconds(time);
            gameObject.SetActive(false);
        }

        void PlayAnimActive(bool isOpen)
        {
            if (AnimActive == null)
            {
                // The component is disabled with playAutomatically off so it does not play its
                // default clip by itself; it is enabled again only just before a named clip is
                // played.
                AnimActive = gameObject.GetComponent<Animation>();
                if (AnimActive)
                {
                    AnimActive.enabled = false;
                    AnimActive.playAutomatically = false;
                }
            }
            if (AnimActive)
            {
                string name;
                if (isOpen)
                {
                    name = "Help_Show";
                }
                else
                {
                    name = "Help_Hide";
                }
                AnimActive.enabled = true;
                AnimActive.Play(name);
            }
        }
    }
}
