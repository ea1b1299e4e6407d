/*
 * Settlement popup showing an icon and the amount won or lost. Show first resets to a zero win and
 * plays the show clip, then sets the icon and picks the win or loss label from the sign of the
 * amount. Hide plays the hide clip and deactivates the object after the clip's length.
 */
using UnityEngine;

namespace _303
{
    public class UIJiesuan : MonoBehaviour
    {

        public UISprite Icon;
        public UILabel LbScoreWin;
        public UILabel LbScoreLost;
        public GameObject GoGold;

        public Animation Anim;

        public void ResetUi()
        {

            // Default state: icon name None, a plus-prefixed zero on the win label, and both the
            // loss label and the gold hidden.
            Common.UICommonHelp.SetIcon(Icon, "None", true);
            Common.UICommonHelp.SetText(LbScoreWin, "+" + GameBase.ParseValue(0,true));
            LbScoreLost.gameObject.SetActive(false);
            LbScoreWin.gameObject.SetActive(true);
            Common.UICommonHelp.SetActiveStatus(false, GoGold);
        }

        public void Show(string iconName, long money)
        {
            ResetUi();
            if (Anim)
            {
                AnimationClip clip = Anim.GetClip("Show");
                if (clip)
                {
                    Anim.enabled = true;
                    Anim.Play("Show");
                }
            }
            Common.UICommonHelp.SetIcon(Icon, iconName, true);
            // The gold effect appears only for a strictly positive amount.
            Common.UICommonHelp.SetActiveStatus(money > 0, GoGold);
            // Zero still uses the win label, so money 0 shows a plus-prefixed zero with no gold.
            // Money -300 uses the loss label without the plus sign.
            if (money >= 0)
            {
                Common.UICommonHelp.SetText(LbScoreWin, string.Format("+{0}", GameBase.ParseValue(money,true)));
                LbScoreLost.gameObject.SetActive(false);
                LbScoreWin.gameObject.SetActive(true);
            }
            else
            {
                Common.UICommonHelp.SetText(LbScoreLost, GameBase.ParseValue(money, true));
                LbScoreLost.gameObject.SetActive(true);
                LbScoreWin.gameObject.SetActive(false);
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
                    Anim.enabled = true;
                    Anim.Play("Hide");
                    timeout = clip.length;
                }
            }
            // With no Hide clip the delay is 0, so the object is deactivated by an immediate
            // invoke.
            Invoke("HideObject", timeout);
        }

        void HideObject()
        {
            gameObject.SetActive(false);
        }
    }
}
