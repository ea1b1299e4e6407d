/*
 * A Unity component that drives one player seat's display: avatar, frame, name, coin balance and
 * win pop-ups. Awake caches the child widgets, and Set then copies a player record into a private
 * PlayerInfo and shows or hides the seat depending on the user id. RateUserId and GetPlayerInfo
 * both read that stored copy. OpenPrizeAnimation updates the balance and starts a coroutine that
 * can play a big-win animation before showing the round score. Awake must run before Set, because
 * Set uses the cached references.
 */
using Common;
using System.Collections;
using UnityEngine;

namespace _311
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
        /// Set fills this instance field by field, and GetPlayerInfo returns this same instance.
        /// </summary>
        PlayerInfo UserInfo = new PlayerInfo();
        void Awake()
        {
            // Icon_Head sits under IconHead_Box, so toggling IconHead's parent in Set hides or
            // shows the border and avatar together.
            IconHead = UICommonHelp.FindChildByName<UISprite>(gameObject, "IconHead_Box/Icon_Head");
            LbName = UICommonHelp.FindChildByName<UILabel>(gameObject, "Label_Name");
            LbMoney = UICommonHelp.FindChildByName<UILabel>(gameObject, "Label_Coin");
            LbWin = UICommonHelp.FindChildByName<UILabel>(gameObject, "Player_Win/Black_Box/Label_Score");
            ImHeadBorder = UICommonHelp.FindChildByName<UISprite>(gameObject, "IconHead_Box");
            GoWin = UICommonHelp.FindChildByName(gameObject, "Player_Win").gameObject;
            GoBigWin = UICommonHelp.FindChildByName(gameObject, "Player_BigWin").gameObject;
            GoGold = UICommonHelp.FindChildByName(gameObject, "Icon_Coin").gameObject;
        }

        public void Set(PlayerInfo info)
        {
            UserInfo.UserId = info.UserId;
            UserInfo.UserImageNO = info.UserImageNO;
            UserInfo.UserMoney = info.UserMoney;
            UserInfo.UserName = info.UserName;
            UserInfo.iPhotoFrame = info.iPhotoFrame;
            UserInfo.szGameSign = info.szGameSign;
            // A user id of zero or below marks an empty seat, and its labels are hidden without
            // their text being changed.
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
            };
            // Both win pop-ups are hidden on every call, whether or not the seat is empty.
            GoWin.SetActive(false);
            GoBigWin.SetActive(false);
        }

        public void UpdateHead(uint headId, uint borderId)
        {
            // Border and avatar sprite names come from static config lookups keyed by the ids.
            string borderName = ConfigStatic.StaticData.GetHeadBorderById(borderId);
            UICommonHelp.SetIcon(ImHeadBorder, borderName, false);
            string iconName = ConfigStatic.StaticData.GetHeadNameById(headId);
            UICommonHelp.SetIcon(IconHead, iconName, false);
        }

        public bool RateUserId(int id)
        {
            // The check uses the stored copy, so an empty seat set with id 0 matches a query for
            // 0.
            if (this.UserInfo.UserId == id)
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
            LbMoney.text = GameBase.ParseValue(playerMoney, false);
            StartCoroutine(OpenPrizeScore(score, isBigWin));
        }

        IEnumerator OpenPrizeScore(long score, bool isBigWin)
        {
            if (isBigWin)
            {
                GoBigWin.SetActive(true);
                AnimationClip clip = GoBigWin.GetComponent<Animation>().GetClip("Player_BigWin");
                // Waits the clip length plus half a second (a 2 s clip gives 2.5 s), then hides
                // the big-win layer and falls through to the regular score pop-up.
                yield return new WaitForSeconds(clip.length + 0.5f);
                GoBigWin.SetActive(false);
            }
            GoWin.SetActive(true);
            LbWin.text = GameBase.ParseValue(score, false);
            // The score stays visible for 1.5 seconds before being hidden.
            yield return new WaitForSeconds(1.5f);
            GoWin.SetActive(false);
        }
    }
}
