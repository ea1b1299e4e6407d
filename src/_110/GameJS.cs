using System;
using UnityEngine;
using Common;
namespace _110
{
    public class GameJS : MonoBehaviour
    {
        private UILabel LbZhuangWin;
        private UILabel LbZhuangLose;
        private UILabel LbZhuangName;
        

        private UILabel LbMyName;
        private UILabel LbMyWin;
        private UILabel LbMyLost;
        private GameObject GoMyPlane;

        /// <summary>
        /// Must run before UpdateGameJSUI, which uses GoMyPlane and LbMyName without null checks;
        /// every lookup path is relative to this object and sits under JS_Ani.
        /// </summary>
        public void Init()
        {
            LbZhuangWin = UICommonHelp.FindChildByName<UILabel>(this.transform.gameObject, "JS_Ani/BgPlayer_Zhuang/Lb_Zhuang_Win");
            LbZhuangLose = UICommonHelp.FindChildByName<UILabel>(this.transform.gameObject, "JS_Ani/BgPlayer_Zhuang/Lb_Zhuang_Lose");
            LbZhuangName = UICommonHelp.FindChildByName<UILabel>(this.transform.gameObject, "JS_Ani/BgPlayer_Zhuang/LbName");

            GoMyPlane = UICommonHelp.FindChildByName(this.transform.gameObject, "JS_Ani/BgPlayer_Me").gameObject;
            LbMyName = UICommonHelp.FindChildByName<UILabel>(this.transform.gameObject, "JS_Ani/BgPlayer_Me/LbName");
            LbMyWin = UICommonHelp.FindChildByName<UILabel>(this.transform.gameObject, "JS_Ani/BgPlayer_Me/Lb_Me_Win");
            LbMyLost = UICommonHelp.FindChildByName<UILabel>(this.transform.gameObject, "JS_Ani/BgPlayer_Me/Lb_Me_Lose");
        }

        /// <summary>
        /// Fills the banker row, then the local player's row. Each row shows its amount in exactly
        /// one of the win or lose labels and clears the other.
        /// </summary>
        public void UpdateGameJSUI(string ZhuangName, long zhuangWinLost, long myWinLost)
        {
            //设置庄家输赢
            if(LbZhuangName)
            {
                LbZhuangName.text = ZhuangName;
            }
            // Zero counts as a win, so a result of 0 shows "+" followed by the formatted zero in
            // the win label.
            if(zhuangWinLost >= 0)
            {
                if(LbZhuangWin)
				{
					LbZhuangWin.text = "+" + GameUIManager.Instance.GetNoteStr(zhuangWinLost);
				}
                if(LbZhuangLose)
				{
					LbZhuangLose.text = string.Empty;
				}
            }
            else
            { 
                if(LbZhuangLose)
				{
					// No "+" is added for a negative amount; the text is whatever GetNoteStr
					// returns for it.
					LbZhuangLose.text = GameUIManager.Instance.GetNoteStr(zhuangWinLost);
				}
                if(LbZhuangWin)
				{
					LbZhuangWin.text = string.Empty;
				}
           
            }
            //设置我的输赢
            if(CommonBase.MyUserInfo.szNickName.Equals(ZhuangName) && zhuangWinLost == myWinLost)
            {
                GoMyPlane.SetActive(false);
                if(LbMyWin)
				{
					LbMyWin.text = string.Empty;
				}
                if(LbMyLost)
				{
					LbMyLost.text = string.Empty;
				}
            }
            else
            {
                GoMyPlane.SetActive(true);
                // The name is refreshed each time the panel is shown.
                LbMyName.text = CommonBase.MyUserInfo.szNickName;
                if(myWinLost >= 0)
                {
                    if(LbMyWin)
					{
						LbMyWin.text = "+" + GameUIManager.Instance.GetNoteStr(myWinLost);
					}
                    if(LbMyLost)
					{
						LbMyLost.text = string.Empty;
					}
                }
                else
                {
                    if(LbMyWin)
					{
						LbMyWin.text = string.Empty;
					}
                    if(LbMyLost)
					{
						LbMyLost.text = GameUIManager.Instance.GetNoteStr(myWinLost);
					}
                }
            }
        }
    }
}
