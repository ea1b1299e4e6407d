/*
 * A help panel. InitUi must run before anything else: it finds the close button and tax label and
 * wires the button to Hide. Show fills in the tax text and plays the "Show" clip. Hide plays the
 * "Hide" clip and deactivates the panel once that clip's length has passed.
 */
using UnityEngine;
using System.Collections;
using Common;

namespace landeria
{
    public class UIHelp : MonoBehaviour
    {
        UIButton UIBtn_Close;

        Animation Anim;

        UILabel LbTixTip;

        public void InitUi()
        {
            Anim = gameObject.GetComponent<Animation>();
            UIBtn_Close = UICommonHelp.FindChildByName<UIButton>(transform.gameObject, "UIGroup/BtnClose");
            LbTixTip = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "UIGroup/Label_Tips");
            // EventDelegate.Set replaces any existing click handlers, so calling InitUi again does
            // not add a second Hide call.
            EventDelegate.Set(UIBtn_Close.onClick, new EventDelegate.Callback(Hide));
        }

        #region UI操作
        public void Show(int iTax)
        {
            SetTax(iTax);
            if (Anim)
            {
                AnimationClip ShowClip = Anim.GetClip("Show");
                if (ShowClip)
                {
                    Anim.enabled = true;
                    Anim.Play("Show");
                }
            }
        }

        public void Hide()
        {
            if (!gameObject.activeSelf)
            {
                return;
            }
            float fAnimTime = 0;
            if (Anim)
            {
                AnimationClip HideClip = Anim.GetClip("Hide");
                if (HideClip)
                {
                    Anim.enabled = true;
                    Anim.Play("Hide");
                    fAnimTime = HideClip.length;
                }
            }
            // Only the latest Hide call's deactivation timer survives.
            StopAllCoroutines();
            StartCoroutine(yieldHide(fAnimTime));
        }

        /// <summary>
        /// 延时关闭
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        IEnumerator yieldHide(float time)
        {
            yield return new WaitForSeconds(time);
            gameObject.SetActive(false);
        }
        #endregion

        public void SetTax(int iTax)
        {
            // A zero or negative tax hides the label entirely.
            if (iTax > 0)
            {
                LbTixTip.gameObject.SetActive(true);
                // The percentage is inserted as given. For example, 5 displays as 5%.
                LbTixTip.text = "本场次收取" + iTax + "%的服务费用于奖金的生成.";
            }
            else
            {
                LbTixTip.gameObject.SetActive(false);
            }
        }
    }
}
