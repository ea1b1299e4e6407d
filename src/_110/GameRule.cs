/*
 * Shows the room rules panel with an optional service-fee note and animates it open and closed.
 * ShowUi sets the fee label, cancels any pending hide and plays the Show clip. HideUi plays Hide
 * and deactivates the object after a fixed one-second wait. Both go through PlayAnimActive, and
 * both touch the coroutine that StopAllCoroutines cancels.
 */
using System.Collections;
using Common;
using UnityEngine;

namespace _110
{
    /// <summary>
    /// 房间规则
    /// </summary>
    public class GameRule : MonoBehaviour
    {
        private UIButton BtnClose;
        private Animation Anim;
        private UILabel LbTixTip;

        void Awake()
        {
            BtnClose = UICommonHelp.FindChildByName<UIButton>(transform.gameObject, "UIGroup/BtnClose");
            LbTixTip = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "UIGroup/Label_Tips");
            Anim = GetComponent<Animation>();
            EventDelegate.Set(BtnClose.onClick, HideUi);
        }



        public void ShowUi(int iTax)
        {
            SetTax(iTax);
            // Stops a HideGameUI started by an earlier HideUi, which would otherwise deactivate
            // the panel that was just reopened.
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
            // The wait is fixed and does not read the Hide clip's length.
            yield return new WaitForSeconds(1);//等播放完成
            gameObject.SetActive(false);
        }

        /// <summary>
        /// 播放show或hide动画
        /// </summary>
        /// <param name="isOpen">是否是打开面板</param>
        private void PlayAnimActive(bool isOpen)
        {
            if (Anim == null)
            {
                // The Animation is fetched lazily if Awake did not find it. It is disabled and
                // autoplay is turned off so it stays idle until Play is called below.
                Anim = gameObject.GetComponent<Animation>();
                if (Anim)
                {
                    Anim.enabled = false;
                    Anim.playAutomatically = false;
                }
            }
            if (Anim)
            {
                string name;
                if (isOpen)
                {
                    name = "Show";
                }
                else
                {
                    name = "Hide";
                }
                Anim.enabled = true;
                Anim.Play(name);
            }
        }

        public void SetTax(int iTax)
        {
            // A zero or negative fee hides the note. A fee of 5 puts 5% into the label text.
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
    }
}
