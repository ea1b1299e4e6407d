/*
 * Drives the end-of-round settlement panel. Init must run first: it looks up the banker and player
 * widgets under fixed child paths of this object and makes the confirm button hide the panel.
 * UpdateGameJSUI then fills the panel from the local user's info in CommonBase, the banker's info
 * and both round results. It uses UpdateHead to set avatar and frame sprites from the static
 * config tables. The banker section is shown only when the local player is not the banker.
 */
using UnityEngine;
using Common;

namespace _401
{
    public class GameJS : MonoBehaviour
    {
        /// <summary>
        /// 庄家头像
        /// </summary>
        UISprite IconZhuangHead;
        /// <summary>
        /// 庄家头像边框
        /// </summary>
        UISprite IconZhuangBorder;
        /// <summary>
        /// 庄家盈利或损失
        /// </summary>
        UISprite IconZhuangWinOrLose;
        /// <summary>
        /// Root object of the banker section; it is hidden when the local player is the banker.
        /// </summary>
        GameObject GoZhuang;
        /// <summary>
        /// 确认按钮
        /// </summary>
        UIButton BtnConfirm;
        /// <summary>
        /// 玩家头像
        /// </summary>
        UISprite IconMeHead;
        /// <summary>
        /// 玩家头像边框
        /// </summary>
        UISprite IconMeBorder;
        /// <summary>
        /// 玩家盈利或损失
        /// </summary>
        UISprite IconMeWinOrLose;
        /// <summary>
        /// This sprite sits under the player's own section, not the banker's, and its sprite name
        /// marks whether the local player is the banker.
        /// </summary>
        UISprite IconZhuangSign;
        UILabel LbZhuangWin; //庄家赢
        UILabel LbZhuangLose; //庄家输
        UILabel LbZhuangName;
        UILabel LbMyWin; //玩家单局盈利
        UILabel LbMyLost; //玩家单局损失
        UILabel LbMyName;
        /// <summary>
        /// Must be called before UpdateGameJSUI, which uses these references without null checks;
        /// every lookup assumes the JS_Ani child hierarchy.
        /// </summary>
        public void Init()
        {
            //gameEnd结算奖励
            IconZhuangHead = UICommonHelp.FindChildByName<UISprite>(gameObject, "JS_Ani/BgPlayerZhuang/Icon_Head");
            IconZhuangBorder = UICommonHelp.FindChildByName<UISprite>(gameObject, "JS_Ani/BgPlayerZhuang/HeadBorder");
            IconZhuangWinOrLose = UICommonHelp.FindChildByName<UISprite>(gameObject, "JS_Ani/BgPlayerZhuang/WinOrLose");
            LbZhuangWin = UICommonHelp.FindChildByName<UILabel>(gameObject, "JS_Ani/BgPlayerZhuang/LbZhuangWin");
            LbZhuangLose = UICommonHelp.FindChildByName<UILabel>(gameObject, "JS_Ani/BgPlayerZhuang/LbZhuangLose");
            LbZhuangName = UICommonHelp.FindChildByName<UILabel>(gameObject, "JS_Ani/BgPlayerZhuang/LbZhuangName");
            GoZhuang = UICommonHelp.FindChildByName(gameObject, "JS_Ani/BgPlayerZhuang").gameObject;
            IconMeHead = UICommonHelp.FindChildByName<UISprite>(gameObject, "JS_Ani/BgPlayer/Icon_Head");
            IconMeBorder = UICommonHelp.FindChildByName<UISprite>(gameObject, "JS_Ani/BgPlayer/HeadBorder");
            IconMeWinOrLose = UICommonHelp.FindChildByName<UISprite>(gameObject, "JS_Ani/BgPlayer/WinOrLose");
            IconZhuangSign = UICommonHelp.FindChildByName<UISprite>(gameObject, "JS_Ani/BgPlayer/IconSign");
            LbMyWin = UICommonHelp.FindChildByName<UILabel>(gameObject, "JS_Ani/BgPlayer/LbWin");
            LbMyLost = UICommonHelp.FindChildByName<UILabel>(gameObject, "JS_Ani/BgPlayer/LbLose");
            LbMyName = UICommonHelp.FindChildByName<UILabel>(gameObject, "JS_Ani/BgPlayer/LbPlayerName");
            BtnConfirm = UICommonHelp.FindChildByName<UIButton>(gameObject, "JS_Ani/BtnConfirm");
            // Confirm only deactivates the panel, so the same object can be shown and filled again
            // for a later round.
            BtnConfirm.onClick.Add(new EventDelegate(delegate ()
            {
                gameObject.SetActive(false);
            }));
        }
        /// <summary>
        /// zhuangWinLost and myWinLost are signed round results, and zero is treated as a win in
        /// both branches below.
        /// </summary>
        public void UpdateGameJSUI(SUserBaseInfo ZhuangInfo, long zhuangWinLost, long myWinLost)
        {
            LbMyName.text = CommonBase.MyUserInfo.szNickName;
            /* 玩家头像信息更新 */
            UpdateHead(IconMeHead, IconMeBorder, CommonBase.MyUserInfo.iImageNO, CommonBase.MyUserInfo.iPhotoFrame);
            // Zero or positive goes to the win label with a '+' prefix and clears the loss label,
            // so 0 shows as '+' followed by GetNoteStr(0). A negative value goes to the loss label
            // with no prefix added.
            if (myWinLost >= 0)
            {
                LbMyWin.text = "+" + GameUIManager.Instance.GetNoteStr(myWinLost);
                LbMyLost.text = string.Empty;
            }
            else
            {
                LbMyWin.text = string.Empty;
                LbMyLost.text = GameUIManager.Instance.GetNoteStr(myWinLost);
            }
            // The banker is identified by desk seat, comparing the local user's seat with
            // ZhuangInfo's.
            if (CommonBase.MyUserInfo.iDeskStation == ZhuangInfo.iDeskStation)
            {//我是庄家
                // When the local player is the banker, the separate banker section is hidden and
                // only the sign sprite changes; the banker labels keep whatever text they had
                // before.
                GoZhuang.SetActive(false);
                IconZhuangSign.spriteName = "Icon_ZhuangJia";
            }
            else
            {
                GoZhuang.SetActive(true);
                IconZhuangSign.spriteName = "Icon_benRen";
                /* 庄家头像信息更新 */
                UpdateHead(IconZhuangHead, IconZhuangBorder, ZhuangInfo.iImageNO, ZhuangInfo.iPhotoFrame);
                LbZhuangName.text = ZhuangInfo.szNickName;
                // The banker's result follows the same rule as the player's: zero goes to the win
                // label with '+'.
                if (zhuangWinLost >= 0)
                {
                    LbZhuangWin.text = "+" + GameUIManager.Instance.GetNoteStr(zhuangWinLost);
                    LbZhuangLose.text = string.Empty;
                }
                else
                {
                    LbZhuangLose.text = GameUIManager.Instance.GetNoteStr(zhuangWinLost);
                    LbZhuangWin.text = string.Empty;
                }
            }

        }

        /// <summary>
        /// 更新玩家头像信息
        /// </summary>
        public void UpdateHead(UISprite imageHead, UISprite imageBorder, uint headId, uint borderId)
        {
            //更新头像框
            if (imageBorder != null)
            {
                // A null border sprite skips the frame lookup entirely, while the head sprite
                // below is always set.
                string head_border = ConfigStatic.StaticData.GetHeadBorderById(borderId);
                UICommonHelp.SetIcon(imageBorder, head_border, false);
            }

            //更新头像
            string head_icon = ConfigStatic.StaticData.GetHeadNameById(headId);
            UICommonHelp.SetIcon(imageHead, head_icon, false);
        }
    }
}
