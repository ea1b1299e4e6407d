/*
 * Drives a rules popup. ShowUi fills an optional service-fee line and plays the show animation.
 * HideUi plays the hide animation and deactivates the object one second later through a coroutine,
 * which ShowUi cancels so a reopened popup is not switched off by an earlier close.
 */
using UnityEngine;
using System.Collections;

namespace _401
{
    public class GameRule : MonoBehaviour {

        UIButton BtnClose;

        Animation Anim;
        UILabel LbTixTip;

        // Use this for initialization
        private void Awake () {
            BtnClose = Common.UICommonHelp.FindChildByName<UIButton>(transform.gameObject, "UIGroup/BtnClose");
            LbTixTip = Common.UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "UIGroup/Label_Tips");
            Anim = GetComponent<Animation>();
            EventDelegate.Set(BtnClose.onClick, HideUi);
        }

        /// <summary>
        /// Stopping coroutines here cancels a pending HideGameUI from a recent close, which would
        /// otherwise deactivate the reopened popup.
        /// </summary>
        public void ShowUi(int iTax)
        {
            SetTax(iTax);
            StopAllCoroutines();
            PlayAnimActive(true);
        }

        public void HideUi()
        {
            PlayAnimActive(false);
            StartCoroutine(HideGameUI());
        }

        IEnumerator HideGameUI()
        {
            yield return new WaitForSeconds(1f);
            this.gameObject.SetActive(false);
        }

        private void PlayAnimActive(bool isOpen)
        {
            // Late lookup of the component; autoplay is turned off so only the explicit Play below
            // runs.
            if (Anim == null)
            {
                Anim = gameObject.GetComponent<Animation>();
                if (Anim)
                {
                    Anim.enabled = false;
                    Anim.playAutomatically = false;
                }
            }

            if (Anim)
            {
                string strName = "Help_Show";
                if (!isOpen)
                    strName = "Help_Hide";
                Anim.enabled = true;
                Anim.Play(strName);
            }
        }

        public void SetTax(int iTax)
        {
            // A zero or negative rate hides the fee line; a rate of 5 shows the message with 5%.
            if (iTax > 0)
            {
                LbTixTip.gameObject.SetActive(true);
                LbTixTip.text = "本场次收取" + iTax + "%的服务费用于奖金的生成.";
            }
            else
                LbTixTip.gameObject.SetActive(false);
        }

    }
}
