/*
 * Shows one seat's player card (head, frame, name, money) and plays timed win overlays on it.
 * Awake caches the child widgets, so it must run before Set, UpdateHead or OpenPrizeAnimation. Set
 * copies the incoming data into a PlayerInfo this component owns and shows or hides the card.
 * RateUserId and GetPlayerInfo answer lookups against that stored copy. OpenPrizeAnimation updates
 * the money text and starts a coroutine that shows the big-win and score overlays in turn.
 */
using UnityEngine;
using _304;
using Common;

namespace _304
{
    public class UIPlayerGroup : MonoBehaviour
    {
        UISprite IconHead;
        UILabel LbName;
        UILabel LbMoney;
        UILabel LbWin;
        GameObject GoWin;
        /// <summary>
        /// Owned copy filled field by field in Set, so later changes to the caller's PlayerInfo do
        /// not reach this card until Set is called again.
        /// </summary>
        PlayerInfo UserInfo = new PlayerInfo();
        private GameObject GoBigWin;
        private GameObject GoGold;

        protected UISprite ImHeadBorder;

        void Awake()
        {
            IconHead = UICommonHelp.FindChildByName<UISprite>(this.transform.gameObject, "IconHead_Box/Icon_Head");
            LbName = UICommonHelp.FindChildByName<UILabel>(this.transform.gameObject, "Label_Name");
            LbMoney = UICommonHelp.FindChildByName<UILabel>(this.transform.gameObject, "Label_Coin");
            LbWin = UICommonHelp.FindChildByName<UILabel>(this.transform.gameObject, "Player_Win/Black_Box/Label_Score");
            ImHeadBorder = UICommonHelp.FindChildByName<UISprite>(gameObject, "IconHead_Box");

            GoWin = UICommonHelp.FindChildByName(this.transform.gameObject, "Player_Win").gameObject;
            GoBigWin = UICommonHelp.FindChildByName(this.transform.gameObject, "Player_BigWin").gameObject;
            GoGold = UICommonHelp.FindChildByName(this.transform.gameObject, "Icon_Coin").gameObject;
        }
        /// <summary>
        /// Each call overwrites the stored copy, then refreshes the widgets from the argument. The
        /// card is reset to a no-win state whether the seat is filled or empty.
        /// </summary>
        public void Set(PlayerInfo info)
        {
            UserInfo.UserId = info.UserId;
            UserInfo.UserImageNO = info.UserImageNO;
            UserInfo.UserMoney = info.UserMoney;
            UserInfo.UserName = info.UserName;
            UserInfo.iPhotoFrame = info.iPhotoFrame;
            UserInfo.szGameSign = info.szGameSign;

            // A UserId of zero or below marks an empty seat: the head box, coin icon, money and
            // name are hidden, and their old text and sprites are left as they were.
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

            // Clears any win overlay left on screen from a previous round.
            GoWin.SetActive(false);
            GoBigWin.SetActive(false);
        }
        public void UpdateHead(uint headId, uint borderId)
        {
            string border = ConfigStatic.StaticData.GetHeadBorderById(borderId);
            UICommonHelp.SetIcon(ImHeadBorder, border);

            string head = ConfigStatic.StaticData.GetHeadNameById(headId);
            UICommonHelp.SetIcon(IconHead, head);
        }
        public bool RateUserId(int id)
        {
            if (UserInfo.UserId == id)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Returns the stored instance itself, so changes a caller makes to it change what
        /// RateUserId compares against.
        /// </summary>
        public PlayerInfo GetPlayerInfo()
        {
            return UserInfo;
        }

        public void OpenPrizeAnimation(long playerMoney, long score, bool isBigWin)
        {
            LbMoney.text = GameBase.ParseValue(playerMoney);
            StartCoroutine(OpenPrizeScore(score, isBigWin));
        }
        /// <summary>
        /// Without a big win only the score overlay shows, for 1.5 s. With a big win and a 2 s
        /// clip, the big-win overlay stays up for 2.5 s, then the score shows for 1.5 s, 4 s in
        /// all. It runs on this MonoBehaviour, so deactivating the card stops it midway.
        /// </summary>
        System.Collections.IEnumerator OpenPrizeScore(long score, bool isBigWin)
        {
            if (isBigWin)
            {
                GoBigWin.SetActive(true);

                AnimationClip clip = GoBigWin.GetComponent<Animation>().GetClip("Player_BigWin");
                yield return new WaitForSeconds(clip.length + 0.5f);
                GoBigWin.SetActive(false);
            }
                       
            GoWin.SetActive(true);
            LbWin.text = GameBase.ParseValue(score);

            yield return new WaitForSeconds(1.5f);
            GoWin.SetActive(false);
        }
    }
}
