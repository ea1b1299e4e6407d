/*
 * Shows one seat's player: head, frame, name, money and timed win banners. Set copies the incoming
 * fields into a PlayerInfo the component keeps, which RateUserId and GetPlayerInfo read later. It
 * also shows or hides the seat depending on whether the user id is positive. OpenPrizeAnimation
 * refreshes the money, then runs a coroutine that shows an optional big-win animation followed by
 * the win amount.
 */
using Common;
using UnityEngine;
using System.Collections;
using ConfigStatic;

namespace solrenex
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
        /// Set fills this field by field, so it is kept separate from the caller's info.
        /// </summary>
        private PlayerInfo UserInfo = new PlayerInfo();

        void Awake()
        {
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
            UserInfo.iPhotoFrame = info.iPhotoFrame;	// 头像框
            UserInfo.szGameSign = info.szGameSign;	// 个性签名

            // A user id of 0 or below marks an empty seat. Head box, coin, money and name are
            // hidden, but the copied data is still stored.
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
            // Win banners are cleared for both empty and filled seats.
            GoWin.SetActive(false);
            GoBigWin.SetActive(false);
        }

        /// <summary>
        /// The frame sprite comes from borderId and the head sprite from headId.
        /// </summary>
        public void UpdateHead(uint headId, uint borderId)
        {
            string temImageName = ConfigStatic.StaticData.GetHeadBorderById(borderId);
            UICommonHelp.SetIcon(ImHeadBorder, temImageName, false);

            string temBorder = ConfigStatic.StaticData.GetHeadNameById(headId);
            UICommonHelp.SetIcon(IconHead, temBorder, false);
        }

        /// <summary>
        /// 对比ID
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool RateUserId(int id)
        {
            // Compares with the id stored by the last Set. Before any Set, it holds whatever a new
            // PlayerInfo starts with.
            if (this.UserInfo.UserId == id)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// 获取玩家信息
        /// </summary>
        /// <returns></returns>
        public PlayerInfo GetPlayerInfo()
        {
            return UserInfo;
        }


        public void OpenPrizeAnimation(long playerMoney, long score, bool isBigWin)
        {
            // The new balance shows at once, before the banners play.
            LbMoney.text = GameBase.ParseValue(playerMoney, false);
            StartCoroutine(OpenPrizeScore(score, isBigWin));
        }

        /// <summary>
        /// With a big win the total time is the clip length plus 0.5 s, then 1.5 s of win label; a
        /// 2 s clip gives 4 s. Without one, only the 1.5 s label runs.
        /// </summary>
        IEnumerator OpenPrizeScore(long score, bool isBigWin)
        {
            if (isBigWin)
            {
                GoBigWin.SetActive(true);
                AnimationClip temClip = GoBigWin.GetComponent<Animation>().GetClip("Player_BigWin");
                // The extra half second keeps the big-win object up after the clip ends.
                yield return new WaitForSeconds(temClip.length + 0.5f);
                GoBigWin.SetActive(false);
            }
            GoWin.SetActive(true);
            LbWin.text = GameBase.ParseValue(score, false);
            yield return new WaitForSeconds(1.5f);
            GoWin.SetActive(false);
        }
    }
}
