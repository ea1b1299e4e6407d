/*
 * Help panel that shows the service-fee rate and slides in and out with its "Show" and "Hide"
 * clips. InitUi finds the tip label and wires the close button to Hide. It must run before Show,
 * because SetTax writes to that label. Hide waits for the clip length and then deactivates the
 * panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Common;
namespace _306
{

    public class UIHelp : MonoBehaviour
    {
        public UIButton UIBtn_Close;
        public Animation Anim;
        UILabel LbTixTip;
        public void InitUi()
        {
            LbTixTip = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "UIGroup/Label_Tips");
            //绑定事件
            if (UIBtn_Close)
            {
                // EventDelegate.Set replaces the button's existing handlers, so calling InitUi
                // again does not add a second Hide.
                EventDelegate.Set(UIBtn_Close.onClick, Hide);
            }
        }



        //UI 显示
        public void Show(int iTax)
        {
            SetTax(iTax);
            if (Anim)
            {

                AnimationClip Clip = Anim.GetClip("Show");
                if (Clip)
                {
                    Anim.enabled = true;
                    Anim.Play("Show");

                }
            }


        }
        //UI 隐藏
        public void Hide()
        {
            // No coroutine can be started on an inactive object, so an already hidden panel is
            // left as is.
            if (!gameObject.activeSelf)
                return;

            float fHideTime = 0;

            if (Anim)
            {
                AnimationClip Clip = Anim.GetClip("Hide");
                if (Clip)
                {
                    Anim.enabled = true;
                    Anim.Play("Hide");
                    fHideTime = Clip.length;
                }
            }

            // A later Hide cancels the pending deactivation from an earlier one.
            StopAllCoroutines();
            StartCoroutine(yieldHide(fHideTime));
        }

        IEnumerator yieldHide(float time)
        {
            yield return new WaitForSeconds(time);
            gameObject.SetActive(false);
        }

        public void SetTax(int iTax)
        {
            // The label says this session charges iTax percent as a service fee that goes into the
            // prize. A rate of zero or less hides the label.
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
