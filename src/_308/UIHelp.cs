/*
 * Runs a help panel that shows an optional label describing the service fee. InitUi must run
 * before Show, because SetTax uses the label that InitUi looks up, and InitUi also wires the close
 * button to Hide. Show and Hide play the "Show" and "Hide" clips when they exist. Hide deactivates
 * the object once the clip's length has passed.
 */
using UnityEngine;
using System.Collections;

namespace _308
{
    public class UIHelp : MonoBehaviour
    {

        public UIButton UIBtn_Close;
        public Animation Anim;
        UILabel LbTixTip;

        public void InitUi()
        {
            LbTixTip = Common.UICommonHelp.FindChildByName<UILabel>(gameObject, "UIGroup/Label_Tips");
            if (UIBtn_Close)
            {
                // EventDelegate.Set replaces the existing click handlers, so calling InitUi twice
                // does not add Hide twice.
                EventDelegate.Set(UIBtn_Close.onClick, Hide);
            }
        }

        /// <summary>
        /// Does not activate the object, so the caller must make it active before calling.
        /// </summary>
        public void Show(int iTax)
        {
            SetTax(iTax);
            if (Anim)
            {
                AnimationClip clip = Anim.GetClip("Show");
                if (clip)
                {
                    Anim.enabled = true;
                    Anim.Play("Show");
                }
            }
        }

        public void Hide()
        {
            if (!gameObject.activeSelf)
                return;

            float animTime = 0;
            if (Anim)
            {
                AnimationClip clip = Anim.GetClip("Hide");
                if (clip)
                {
                    Anim.enabled = true;
                    Anim.Play("Hide");
                    animTime = clip.length;
                }
            }
            // Cancels a pending deactivation before starting another. Without a clip, the wait is
            // zero.
            StopAllCoroutines();
            StartCoroutine(yieldHide(animTime));
        }

        IEnumerator yieldHide(float time)
        {
            yield return new WaitForSeconds(time);
            gameObject.SetActive(false);
        }

        public void SetTax(int iTax)
        {
            // A positive rate shows the label. For example, 5 gives a text saying that this
            // session charges a 5% service fee used to generate the prize. A rate of zero or below
            // hides the label.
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
