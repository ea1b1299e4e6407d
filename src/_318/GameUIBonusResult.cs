/*
 * Shows the bonus win amount in a popup with a collect button. ShowUi stores a callback, writes
 * the amount and plays the in clip. Pressing the button runs the callback once, clears it, and
 * hides the popup, which deactivates after the out clip's length.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace _318
{
    public class GameUIBonusResult : MonoBehaviour
    {
        #region UI
        private UILabel LbWinScore;
        private UIButton BtnLaGan;

        private Animation Anim;
        #endregion
        private Action CallBack;

        private void Awake()
        {
            #region UI

            Anim = this.GetComponent<Animation>();

            BtnLaGan = Common.UICommonHelp.FindChildByName<UIButton>(this.transform.gameObject, "UI_Group/Button_Get");
            // EventDelegate.Set replaces any handlers already on the button with this one.
            EventDelegate.Set(BtnLaGan.onClick, OnPressLingQu);

            LbWinScore = Common.UICommonHelp.FindChildByName<UILabel>(this.transform.gameObject, "UI_Group/Coin_Box/Label_Coin");
            #endregion
        }
        void OnPressLingQu()
        {
            // Needs ShowUi to have set CallBack first, because the callback runs before the popup
            // starts hiding.
            CallBack();
            CallBack = null;
            HideUi();
        }
        public void ShowUi(int _winBet, Action _CallBack)
        {
            CallBack = _CallBack;
            // Written as a plain integer string, without the GameBase.ParseValue formatting used
            // by the bonus game panel.
            LbWinScore.text = _winBet.ToString();
            if (Anim)
            {
                AnimationClip clip = Anim.GetClip("BonusGame_Win_In");
                if (clip)
                {
                    Anim.enabled = true;
                    Anim.Play("BonusGame_Win_In");
                }
            }
        }

        public void HideUi()
        {
            // StartCoroutine cannot start on an inactive object, so a second close returns here.
            if (!this.gameObject.activeSelf) { return; }
            float time = 0f;
            if (Anim)
            {
                AnimationClip clip = Anim.GetClip("BonusGame_Win_Out");
                if (clip)
                {
                    Anim.enabled = true;
                    Anim.Play("BonusGame_Win_Out");
                    time = clip.length;
                }
            }
            // Cancels any earlier pending deactivation, so only one timer is left running.
            StopAllCoroutines();
            StartCoroutine(yieldHide(time));
        }
        System.Collections.IEnumerator yieldHide(float time)
        {
            yield return new WaitForSeconds(time);
            this.gameObject.SetActive(false);
        }
    }

}
