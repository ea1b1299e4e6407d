/*
 * Help panel with a close button and a service-fee note. InitUi must be called before Show, since
 * it finds the label that SetTax writes to and hooks the close button to Hide. Hide plays the hide
 * clip and deactivates the object once the clip length has passed, or at once when there is no
 * clip.
 */
using UnityEngine;
namespace _303
{
    public class UIHelp : MonoBehaviour
    {
        public UIButton UIBtn_Close;
        public Animation Anim;
        private UILabel LbTixTip;
        public void InitUi()
        {
            LbTixTip = Common.UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "Label_Tips");
            if (UIBtn_Close)
                EventDelegate.Set(UIBtn_Close.onClick, Hide);
        }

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
            float timeout = 0f;

            if (Anim)
            {
                AnimationClip clip = Anim.GetClip("Hide");
                if (clip)
                {
                    timeout = clip.length;
                    Anim.enabled = true;
                    Anim.Play("Hide");
                }
            }
            Invoke("HideObject", timeout);
        }

        void HideObject()
        {
            gameObject.SetActive(false);
        }

        public void SetTax(int iTax)
        {
            // A positive rate shows the note with the percentage, so 5 produces a 5% text; zero or
            // less hides the note.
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
