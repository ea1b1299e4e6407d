/*
 * Displays one seat's player: avatar with frame, name, coins, and win banners, all found by child
 * path in Awake. Set copies the player's fields into its own PlayerInfo and shows or hides the
 * seat depending on the id. RateUserId and GetPlayerInfo read those stored fields.
 * OpenPrizeAnimation updates the coin label and runs a coroutine that shows an optional big-win
 * banner, then the won amount.
 */
using Common;
using UnityEngine;
using System.Collections;

namespace _316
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

        /// <summary>
        /// 头像边框
        /// </summary>
        protected UISprite ImHeadBorder;

        /// <summary>
        /// Stored player fields; only Set changes them, so coin updates made by OpenPrizeAnimation
        /// are not reflected here.
        /// </summary>
        private PlayerInfo UserInfo=new PlayerInfo();

        void Awake()
        {
            IconHead = UICommonHelp.FindChildByName<UISprite>(this.transform.gameObject, "IconHead_Box/Icon_Head");
            LbName = UICommonHelp.FindChildByName<UILabel>(this.transform.gameObject, "Label_Name");
            LbMoney = UICommonHelp.FindChildByName<UILabel>(this.transform.gameObject, "Label_Coin");
            LbWin = UICommonHelp.FindChildByName<UILabel>(this.transform.gameObject, "Player_Win/Black_Box/Label_Score");

            ImHeadBorder = UICommonHelp.FindChildByName<UISprite>(this.transform.gameObject, "IconHead_Box");

            GoWin = UICommonHelp.FindChildByName(this.transform.gameObject, "Player_Win").gameObject;
            GoBigWin = UICommonHelp.FindChildByName(this.transform.gameObject, "Player_BigWin").gameObject;
            GoGold = UICommonHelp.FindChildByName(this.transform.gameObject, "Icon_Coin").gameObject;
        }

        /// <summary>
        /// 设置当前玩家数据
        /// </summary>
        /// <param name="info"></param>
        public void Set(PlayerInfo info)
        {
            // Fields are assigned one by one into the instance this component created, not by
            // keeping the caller's object.
            UserInfo.UserId = info.UserId;
            UserInfo.UserImageNO = info.UserImageNO;
            UserInfo.UserMoney = info.UserMoney;
            UserInfo.UserName = info.UserName;
            UserInfo.iPhotoFrame= info.iPhotoFrame;
            UserInfo.szGameSign = info.szGameSign;

            // An id of 0 or less marks an empty seat: the avatar box (the head icon's parent),
            // coin icon, coin label and name are hidden, and their texts are not updated.
            if (info.UserId <= 0)
            {
                //头像
                UICommonHelp.SetActiveStatus(false, IconHead.transform.parent.gameObject);
                //金币
                UICommonHelp.SetActiveStatus(false, GoGold);
                //昵称
                UICommonHelp.SetActiveStatus(false, LbMoney.gameObject);
                UICommonHelp.SetActiveStatus(false, LbName.gameObject);
            }
            else
            {
                UICommonHelp.SetActiveStatus(true, IconHead.transform.parent.gameObject);
                UICommonHelp.SetActiveStatus(true, GoGold);
                UICommonHelp.SetActiveStatus(true, LbMoney.gameObject);
                UICommonHelp.SetActiveStatus(true, LbName.gameObject);

                //header
                UpdateHead(info.UserImageNO, info.iPhotoFrame);

                LbName.text = info.UserName;
                LbMoney.text = GameBase.ParseValue(info.UserMoney);
            }

            //剩余分
            GoWin.SetActive(false);
            GoBigWin.SetActive(false);
        }

        /// <summary>
        /// 修改头像
        /// </summary>
        /// <param name="headId"></param>
        /// <param name="borderId"></param>
        public void UpdateHead(uint headId, uint borderId)
        {
            //头像边框
            string border = ConfigStatic.StaticData.GetHeadBorderById(borderId);
            // Frame and avatar sprite names come from static config lookups by id.
            UICommonHelp.SetIcon(ImHeadBorder, border);

            //头像
            string head = ConfigStatic.StaticData.GetHeadNameById(headId);

            UICommonHelp.SetIcon(IconHead, head);
        }

        /// <summary>
        /// 检测这个玩家id是否在这个列表里面
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool RateUserId(int id)
        {
            // Compares against the id stored by the last Set; before any Set it holds PlayerInfo's
            // default.
            if (UserInfo.UserId == id)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 得到这个方位的玩家信息
        /// </summary>
        /// <returns></returns>
        public PlayerInfo GetPlayerInfo()
        {
            return UserInfo;
        }

        /// <summary>
        /// 开始显示获奖动画
        /// </summary>
        /// <param name="playerMoney"></param>
        /// <param name="score"></param>
        /// <param name="isBigWin"></param>
        public void OpenPrizeAnimation(long playerMoney,long score,bool isBigWin)
        {
            // Only the label changes; the stored PlayerInfo keeps the money from the last Set.
            LbMoney.text = GameBase.ParseValue(playerMoney);

            StartCoroutine(OpenPrizeScore(score, isBigWin));
        }

        private IEnumerator OpenPrizeScore(long score,bool isBigWin)
        {
            if (isBigWin)
            {
                GoBigWin.SetActive(true);
                AnimationClip clip = GoBigWin.GetComponent<Animation>().GetClip("Player_BigWin");
                // The big-win banner stays for its clip length plus 0.5 s; e.g. a 2 s clip keeps
                // it 2.5 s, and with the 1.5 s score banner the sequence lasts 4 s.
                yield return new WaitForSeconds(clip.length+0.5f);
                GoBigWin.SetActive(false);
            }
            GoWin.SetActive(true);
            // The score uses the same GameBase.ParseValue formatting as the coin label.
            LbWin.text = GameBase.ParseValue(score);
            yield return new WaitForSeconds(1.5f);
            GoWin.SetActive(false);
        }
    }
}
