/*
 * Runs the head-to-head card comparison popup. Awake caches the names, heads, win/lose markers,
 * lighting effect and three UICard slots per side, then hides the object. ShowBipai fills both
 * players' names and heads, plays the "vs" sound and restarts the ShowWin coroutine. ShowWin waits
 * one second, swaps the lighting for the win/lose markers and updates each side's cards. After two
 * more seconds it hides the popup and calls ComPareFinish. The left side always shows userone, and
 * iswin tells whether that left player won.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Common;
using UnityEngine;

namespace _106
{
    public class Bipai : MonoBehaviour
    {
        private GameObject Lighting_Ani;
        private UILabel LbName_one, LbName_tow;
        private UISprite ImHead_one, ImHead_tow;
        private UISprite WinOrLose_Target_one, WinOrLose_Target_tow;
        private UICard[] leftcard;
        private UICard[] rightcard;
        /// <summary>
        /// Set once Awake has run, so its lookups happen only once whether Unity or ShowBipai calls
        /// Awake.
        /// </summary>
        private bool Isinit;
        /// <summary>
        /// Optional callback raised at the end of ShowWin, about three seconds after ShowBipai; it
        /// may be left null.
        /// </summary>
        public Action ComPareFinish;

        void Awake()
        {
            // ShowBipai can call Awake on a popup that has never been active. Unity then invokes
            // Awake again when ShowBipai activates the object, and this guard keeps the lookups
            // and the SetActive(false) from running a second time.
            if (Isinit)
                return;
            Lighting_Ani = transform.FindChild("UI_Group/Lighting_Ani").gameObject;
            LbName_one = transform.FindChild("UI_Group/Player_Left/LbName").GetComponent<UILabel>();
            LbName_tow = transform.FindChild("UI_Group/Player_Right/LbName").GetComponent<UILabel>();
            ImHead_one = transform.FindChild("UI_Group/Player_Left/HeadBox/ImHead").GetComponent<UISprite>();
            ImHead_tow = transform.FindChild("UI_Group/Player_Right/HeadBox/ImHead").GetComponent<UISprite>();
            WinOrLose_Target_one = transform.FindChild("UI_Group/Card_Left/WinOrLose_Target").GetComponent<UISprite>();
            WinOrLose_Target_tow = transform.FindChild("UI_Group/Card_Right/WinOrLose_Target").GetComponent<UISprite>();
            Isinit = true;
            // Keeps the popup hidden until ShowBipai activates it.
            gameObject.SetActive(false);
            leftcard = new UICard[3];
            leftcard[0] = transform.FindChild("UI_Group/Card_Left/IconCard0").GetComponent<UICard>();
            leftcard[1] = transform.FindChild("UI_Group/Card_Left/IconCard1").GetComponent<UICard>();
            leftcard[2] = transform.FindChild("UI_Group/Card_Left/IconCard2").GetComponent<UICard>();
            rightcard = new UICard[3];
            rightcard[0] = transform.FindChild("UI_Group/Card_Right/IconCard0").GetComponent<UICard>();
            rightcard[1] = transform.FindChild("UI_Group/Card_Right/IconCard1").GetComponent<UICard>();
            rightcard[2] = transform.FindChild("UI_Group/Card_Right/IconCard2").GetComponent<UICard>();
        }


        public void ShowBipai(SUserBaseInfo userone, SUserBaseInfo usertow, bool iswin)
        {
            // Awake has not run if the object was never active, and every cached reference would
            // still be null.
            if (!Isinit)
                Awake();
            LbName_one.text = userone.szNickName;
            LbName_tow.text = usertow.szNickName;
            Lighting_Ani.SetActive(true);
            gameObject.SetActive(true);
            string headname_one = ConfigStatic.StaticData.GetHeadNameById(userone.iImageNO);
            Common.UICommonHelp.SetIcon(ImHead_one, headname_one, false);
            string headname_tow = ConfigStatic.StaticData.GetHeadNameById(usertow.iImageNO);
            Common.UICommonHelp.SetIcon(ImHead_tow, headname_tow, false);
            // The markers stay hidden during the lighting phase and are shown by ShowWin.
            WinOrLose_Target_one.gameObject.SetActive(false);
            WinOrLose_Target_tow.gameObject.SetActive(false);
            // Stops and starts the coroutine by its string name, because StopCoroutine with a
            // string only stops coroutines started that way. This cancels a previous comparison
            // still waiting, so its delayed hide and callback do not land on top of the new one.
            StopCoroutine("ShowWin");
            StartCoroutine("ShowWin", iswin);
            EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("vs"));
        }

        IEnumerator ShowWin(bool iswin)
        {
            yield return new WaitForSeconds(1);
            Lighting_Ani.SetActive(false);
            WinOrLose_Target_one.gameObject.SetActive(true);
            WinOrLose_Target_tow.gameObject.SetActive(true);
            // When iswin is true, the left side gets ico_game_win and the right gets ico_game_bai;
            // false swaps the markers and swaps which side's cards get each of the two card calls.
            if (iswin)
            {
                WinOrLose_Target_one.spriteName = "ico_game_win";
                WinOrLose_Target_tow.spriteName = "ico_game_bai";
                leftcard[0].SetBackCardSprite();
                leftcard[1].SetBackCardSprite();
                leftcard[2].SetBackCardSprite();
                rightcard[0].SetBackCardSprite_Activefalse();
                rightcard[1].SetBackCardSprite_Activefalse();
                rightcard[2].SetBackCardSprite_Activefalse();
            }
            else
            {
                WinOrLose_Target_one.spriteName = "ico_game_bai";
                WinOrLose_Target_tow.spriteName = "ico_game_win";
                leftcard[0].SetBackCardSprite_Activefalse();
                leftcard[1].SetBackCardSprite_Activefalse();
                leftcard[2].SetBackCardSprite_Activefalse();
                rightcard[0].SetBackCardSprite();
                rightcard[1].SetBackCardSprite();
                rightcard[2].SetBackCardSprite();
            }
            // The result stays on screen for two seconds before the popup hides and the callback
            // runs.
            yield return new WaitForSeconds(2);
            gameObject.SetActive(false);
            if (ComPareFinish != null)
            {
                ComPareFinish();
            }
        }
    }
}
