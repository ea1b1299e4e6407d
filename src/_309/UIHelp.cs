/*
 * A help panel with a close button and a service-fee hint line. InitUi must be called first: it
 * finds the animation, the button and the label and wires the button's click to Hide. Show sets
 * the fee text and plays the "Show" clip if there is one, and does not activate the object itself.
 * Hide plays "Hide" and deactivates the object once the clip's length has passed.
 */
using Common;
using System.Collections;
using UnityEngine;

namespace _309
{
    public class UIHelp : MonoBehaviour
    {
        private UIButton UIBtn_Close;
        private Animation Anim;
        UILabel LbTixTip;

        public void InitUi()
        {
            Anim = this.gameObject.GetComponent<Animation>();
            UIBtn_Close = UICommonHelp.FindChildByName<UIButton>(transform.gameObject, "UIGroup/BtnClose");
            LbTixTip = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "UIGroup/Label_Tips");
            // EventDelegate.Set replaces any earlier click handlers, so calling InitUi again does
            // not add a second Hide.
            EventDelegate.Set(UIBtn_Close.onClick, Hide);
        }
        public void Show(int iTax)
        {
            SetTax(iTax);
            if (Anim != null)
            {
                AnimationClip clip = Anim.GetClip("Show");
                if (clip != null)
                {
                    Anim.enabled = true;
                    Anim.Play("Show");
                }
            }

        }

        public void Hide()
        {
            if (!this.gameObject.activeSelf)
            {
                return;
            }

            float time = 0;
            if (Anim != null)
            {
                AnimationClip clip = Anim.GetClip("Hide");
                if (clip != null)
                {
                    Anim.enabled = true;
                    Anim.Play("Hide");
                    time = clip.length;
                }
            }
            // Cancels a pending earlier hide, so only one deactivation is scheduled.
            StopAllCoroutines();
            StartCoroutine(yieldHide(time));
        }

        IEnumerator yieldHide(float time)
        {
            yield return new WaitForSeconds(time);
            this.gameObject.SetActive(false);
        }

        public void SetTax(int iTax) //设置服务费到提示
        {
            // A fee of zero or less hides the hint. A fee of 5 shows a line containing "5%".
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
