/*
 * Shows one seat's player: head sprite and frame, name, coin balance and win banners. Awake caches
 * the child widgets by path. Set copies the incoming info into UserInfo, then either hides the
 * seat's widgets for a user id of zero or less or fills them in. OpenPrizeAnimation updates the
 * balance and starts a coroutine that shows the big-win banner, when there is one, before the
 * score banner.
 */
using System.Collections;
using System.Collections.Generic;
using Common;
using UnityEngine;

namespace _312
{
    public class UIPlayerGroup : MonoBehaviour
    {
        private UISprite IconHead;
        private UILabel LbName;
        private UILabel LbMoney;
        private UILabel LbWin;
        private GameObject GoWin;//本人中奖公告
        private GameObject GoBigWin;//本人大额中奖公告
        private GameObject GoGold;//金币图标
        protected UISprite ImHeadBorder;//用户头像框

        PlayerInfo UserInfo;

        void Awake()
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
            // A user id of 0 or less is handled as an empty seat: the head box, coin icon, balance
            // and name are hidden, while UserInfo still receives the copied values.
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
                LbMoney.text = GameBase.ParseValue(info.UserMoney);
            }

            // Both win banners are hidden on every Set, so a banner from the previous occupant
            // does not stay on screen.
            GoWin.SetActive(false);
            GoBigWin.SetActive(false);
        }

        public void UpdateHead(uint headId, uint borderId)
        {
            // The border is set before the head, and both ids go through static config lookups to
            // get sprite names.
            string headBorder = ConfigStatic.StaticData.GetHeadBorderById(borderId);
            UICommonHelp.SetIcon(ImHeadBorder, headBorder, false);
            string head = ConfigStatic.StaticData.GetHeadNameById(headId);
            UICommonHelp.SetIcon(IconHead, head, false);
        }

        public bool RateUserId(int id)
        {
            // Compares against the copy stored by the last Set call.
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
        public void OpenPrizeAnimation(long playerMoney,long score, bool isBigWin)
        {
            // The balance is updated at once, before the banners play.
            LbMoney.text = GameBase.ParseValue(playerMoney);
            StartCoroutine(OpenPrizeScore(score, isBigWin));
        }

        IEnumerator OpenPrizeScore(long score, bool isBigWin)
        {
            if (isBigWin)
            {
                GoBigWin.SetActive(true);
                AnimationClip clip = GoBigWin.GetComponent<Animation>().GetClip("Player_BigWin");
                // The big-win banner stays for its clip length plus 0.5 seconds. A 2-second clip
                // gives 2.5 seconds, then the score banner shows for another 1.5, for 4 seconds in
                // all.
                yield return new WaitForSeconds(clip.length + 0.5f);
                GoBigWin.SetActive(false);

            }
            // The score banner shows for every win, big or not.
            GoWin.SetActive(true);
            LbWin.text = GameBase.ParseValue(score);
            yield return new WaitForSeconds(1.5f);
            GoWin.SetActive(false);
        }

    }
}
