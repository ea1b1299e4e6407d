/*
 * Shows and hides a rules panel using the Help_Show and Help_Hide clips, along with a note on the
 * service fee. ShowUi sets the fee note, cancels a pending hide and plays the show clip. HideUi
 * plays the hide clip and deactivates the object after the clip's length. The close button is
 * wired in Awake and also ends in HideUi.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Common;

namespace _102
{
    public class UIRule : MonoBehaviour
    {
        UIButton BtnClose;
        protected Animation AnimActive;
        UILabel LbTixTip;
        private void Awake()
        {
            BtnClose = UICommonHelp.FindChildByName<UIButton>(transform.gameObject, "BtnClose");
            LbTixTip = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "Label_Tips");
            // Without a BtnClose child, the panel can only be closed by calling HideUi.
            if (BtnClose)
            {
                EventDelegate.Set(BtnClose.onClick, OnBtnClosePress);
            }
        }

        void OnBtnClosePress()
        {
            PlayAnimActive(false);
            HideUi();
        }

        public void ShowUi(int iTax)
        {
            SetTax(iTax);
            // Cancels a HideGameUI that is still waiting, so a panel reopened during its closing
            // clip is not switched off afterwards.
            StopAllCoroutines();
            PlayAnimActive(true);
        }

        public void SetTax(int iTax)
        {
            // A positive fee shows the note with the number inserted, for example 5 produces
            // "本场次收取5%的服务费用于奖金的生成.". Zero or a negative fee hides the note.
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
            // Stays 0 without an Animation or a Help_Hide clip, and the panel then goes inactive
            // after a single yield.
            float closeTime = 0;
            if (AnimActive)
            {
                AnimationClip clipClose = AnimActive.GetClip("Help_Hide");
                if (clipClose)
                {
                    closeTime = clipClose.length;
                }
            }

            StartCoroutine(HideGameUI(closeTime));
        }

        IEnumerator HideGameUI(float time)
        {
            yield return new WaitForSeconds(time);
            gameObject.SetActive(false);
        }

        private void PlayAnimActive(bool isOpen)
        {
            // On first use this fetches the Animation and turns off both autoplay and the
            // component, so clips play only through this method.
            if (AnimActive == null)
            {
                AnimActive = gameObject.GetComponent<Animation>();
                if (AnimActive)
                {
                    AnimActive.enabled = false;
                    AnimActive.playAutomatically = false;
                }
            }
            if (AnimActive)
            {
                string stateName;
                if (isOpen)
                {
                    stateName = "Help_Show";
                }
                else
                {
                    stateName = "Help_Hide";
                }
                AnimActive.enabled = true;
                AnimActive.Play(stateName);
            }
        }
    }
}
