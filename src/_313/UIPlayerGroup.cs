/*
 * Displays one player seat: head icon and border, name, money and win popups. Set copies the
 * incoming PlayerInfo into a private instance. It then shows or hides the seat parts depending on
 * whether UserId is positive. OpenPrizeAnimation updates the money and starts a coroutine that
 * plays the big win popup, when flagged, before the regular win popup.
 */
using UnityEngine;
using System.Collections;
using Common;

namespace _313
{
    public class UIPlayerGroup : MonoBehaviour
    {
        private UISprite IconHead;
        private UILabel LbName;
        private UILabel LbMoney;
        private UILabel LbWin;
        private GameObject GoWin;
        private GameObject GoBigWin;
        private GameObject GoGold;

        protected UISprite ImHeadBorder;

        /// <summary>
        /// A separate object filled field by field in Set, so GetPlayerInfo returns this copy
        /// rather than the caller's instance.
        /// </summary>
        PlayerInfo UserInfo = new PlayerInfo();

        private void Awake()
        {
            IconHead = UICommonHelp.FindChildByName<UISprite>(transform.gameObject, "IconHead_Box/Icon_Head");
            LbName = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "Label_Name");
            LbMoney = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "Label_Coin");
            LbWin = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "Player_Win/Black_Box/Label_Score");
            ImHeadBorder = UICommonHelp.FindChildByName<UISprite>(transform.gameObject, "IconHead_Box");
            GoWin = UICommonHelp.FindChildByName(transform.gameObject, "Player_Win").gameObject;
            GoBigWin = UICommonHelp.FindChildByName(transform.gameObject, "Player_BigWin").gameObject;
            GoGold = UICommonHelp.FindChildByName(transform.gameObject, "Icon_Coin").gameObject;

        }

        public void Set(PlayerInfo info)
        {
            UserInfo.UserId = info.UserId;
            UserInfo.UserImageNO = info.UserImageNO;
            UserInfo.UserMoney = info.UserMoney;
            UserInfo.UserName = info.UserName;
            UserInfo.iPhotoFrame = info.iPhotoFrame;
            UserInfo.szGameSign = info.szGameSign;
            // A UserId of zero or below counts as an empty seat: head box, coin icon, money and
            // name are hidden, and their contents are not refreshed.
            if (info.UserId <= 0)
            {
                UICommonHelp.SetActiveStatus(false, IconHead.transform.parent.gameObject);
                UICommonHelp.SetActiveStatus(false, GoGold);
                UICommonHelp.SetActiveStatus(false, LbMoney.gameObject);
                UICommonHelp.SetActiveStatus(false, LbName.gameObject);
            }
            else
            {
                UICommonHelp.SetActiveStatus(true, IconHead.transform.parent.gameObject);
                UICommonHelp.SetActiveStatus(true, GoGold);
                UICommonHelp.SetActiveStatus(true, LbMoney.gameObject);
                UICommonHelp.SetActiveStatus(true, LbName.gameObject);
                UpdateHead(info.UserImageNO, info.iPhotoFrame);
                LbName.text = info.UserName;
                LbMoney.text = GameBase.ParseValue(info.UserMoney, false);
            }
            // Both win popups are hidden on every Set, including empty seats.
            GoWin.SetActive(false);
            GoBigWin.SetActive(false);
        }

        /// <summary>
        /// Looks up sprite names for the border id and head id in the static config and applies
        /// them.
        /// </summary>
        public void UpdateHead(uint headId, uint borderId)
        {
            string iconName = ConfigStatic.StaticData.GetHeadBorderById(borderId);
            UICommonHelp.SetIcon(ImHeadBorder, iconName, false);

            string iconHeadName = ConfigStatic.StaticData.GetHeadNameById(headId);
            UICommonHelp.SetIcon(IconHead, iconHeadName, false);
        }

        /// <summary>
        /// True only when id equals the stored UserId, meaning this seat belongs to that player.
        /// </summary>
        public bool RateUserId(int id)
        {
            if (UserInfo.UserId == id)
            {
                return true;
            }
            return false;
        }

        public PlayerInfo GetPlayerInfo()
        {
            return UserInfo;
        }

        public void OpenPrizeAnimation(long playerMoney, long score, bool isBigWin)
        {
            // The money label updates immediately, before any popup plays.
            LbMoney.text = GameBase.ParseValue(playerMoney, false);
            StartCoroutine(OpenPrizeScore(score, isBigWin));
        }

        IEnumerator OpenPrizeScore(long score, bool isBigWin)
        {
            if (isBigWin)
            {
                GoBigWin.SetActive(true);
                AnimationClip clip = GoBigWin.GetComponent<Animation>().GetClip("Player_BigWin");
                // Waits for the Player_BigWin clip plus half a second; with a 2 second clip, the
                // big win popup stays up for 2.5 seconds before the normal win popup appears.
                yield return new WaitForSeconds(clip.length + 0.5f);
                GoBigWin.SetActive(false);
            }
            GoWin.SetActive(true);
            LbWin.text = GameBase.ParseValue(score, false);
            // The score popup stays for 1.5 seconds; each call starts its own coroutine, so
            // overlapping calls run independently.
            yield return new WaitForSeconds(1.5f);
            GoWin.SetActive(false);
        }
    }
}
