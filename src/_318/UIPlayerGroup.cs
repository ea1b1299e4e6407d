/*
 * Shows one seated player's head, name, coins and win effects. Awake caches widgets by child path.
 * Set copies the incoming PlayerInfo into a field held by this component and shows or hides the
 * seat depending on whether the user id is positive. RateUserId and GetPlayerInfo read that stored
 * copy. OpenPrizeAnimation updates the coin label at once, then runs a coroutine that plays an
 * optional big-win animation followed by the won amount.
 */
using UnityEngine;
using Common;

namespace _318
{

    /// <summary>
    /// 闲家五人信息
    /// </summary>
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
        /// Set copies six fields into this field rather than keeping the passed object. Any field
        /// it does not list keeps its earlier value.
        /// </summary>
        private PlayerInfo UserInfo = new PlayerInfo();
        protected UISprite ImHeadBorder;
        
        private void Awake()
        {
            IconHead = Common.UICommonHelp.FindChildByName<UISprite>(gameObject, "IconHead_Box/Icon_Head");
            LbName = Common.UICommonHelp.FindChildByName<UILabel>(gameObject, "Label_Name");
            LbMoney = Common.UICommonHelp.FindChildByName<UILabel>(gameObject, "Label_Coin");
            LbWin = Common.UICommonHelp.FindChildByName<UILabel>(gameObject, "Player_Win/Black_Box/Label_Score");
            ImHeadBorder = Common.UICommonHelp.FindChildByName<UISprite>(gameObject, "IconHead_Box");
            
            GoGold = Common.UICommonHelp.FindChildByName(gameObject,"Icon_Coin").gameObject;
            GoWin = Common.UICommonHelp.FindChildByName(gameObject, "Player_Win").gameObject;
            GoBigWin = Common.UICommonHelp.FindChildByName(gameObject, "Player_BigWin").gameObject;
        }

        /// <summary>
        /// 玩家信息
        /// </summary>
        /// <param name="info"></param>
        public void Set(PlayerInfo info)
        {
            UserInfo.UserId = info.UserId;
            UserInfo.UserImageNO = info.UserImageNO;
            UserInfo.UserMoney = info.UserMoney;
            UserInfo.UserName = info.UserName;
            UserInfo.iPhotoFrame = info.iPhotoFrame;
            UserInfo.szGameSign = info.szGameSign;

            // A user id of 0 or below marks an empty seat, so the head box, coin icon, money and
            // name are hidden. The copied info still replaces the old one, so RateUserId then
            // matches that id.
            if (info.UserId <= 0)
            {
                Common.UICommonHelp.SetActiveStatus(false, IconHead.transform.parent.gameObject);
                Common.UICommonHelp.SetActiveStatus(false, GoGold);
                Common.UICommonHelp.SetActiveStatus(false, LbMoney.gameObject);
                Common.UICommonHelp.SetActiveStatus(false, LbName.gameObject);
            }
            else
            {
                Common.UICommonHelp.SetActiveStatus(true, IconHead.transform.parent.gameObject);
                Common.UICommonHelp.SetActiveStatus(true, GoGold);
                Common.UICommonHelp.SetActiveStatus(true, LbMoney.gameObject);
                Common.UICommonHelp.SetActiveStatus(true, LbName.gameObject);
                UpdateHead(info.UserImageNO, info.iPhotoFrame);
                LbName.text = info.UserName;
                LbMoney.text = GameBase.ParseValue(info.UserMoney, false);
            }
            // Both win effects are hidden on every Set, whether the seat is empty or filled.
            GoWin.SetActive(false);
            GoBigWin.SetActive(false);
        }

        public void UpdateHead(uint headId,uint borderId)
        {
            string szBorder = ConfigStatic.StaticData.GetHeadBorderById(borderId);
            UICommonHelp.SetIcon(ImHeadBorder, szBorder, false);
            string szHead = ConfigStatic.StaticData.GetHeadNameById(headId);
            UICommonHelp.SetIcon(IconHead, szHead, false);
        }

        /// <summary>
        /// Compares against the id stored by the last Set. Before any Set, it compares against the
        /// id of a freshly constructed PlayerInfo.
        /// </summary>
        public bool RateUserId(int id)
        {
            if (UserInfo.UserId == id)
                return true;
            return false;
        }

        public PlayerInfo GetPlayerInfo()
        {
            return UserInfo;
        }

        /// <summary>
        /// 开奖时播放赢筹码的效果
        /// </summary>
        /// <param name="score">赢筹码数量</param>
        public void OpenPrizeAnimation( long playerMoney, long score, bool isBigWin)
        {
            // The new balance is shown immediately, before the coroutine's effects finish.
            LbMoney.text = GameBase.ParseValue(playerMoney, false);
            StartCoroutine(OpenPrizeScore(score, isBigWin));
        }

        System.Collections.IEnumerator OpenPrizeScore(long score,bool isBigWin)
        {
            // With isBigWin, the big-win object stays up for the length of its Player_BigWin clip
            // plus 0.5 s before the score appears. For example, a 2 s clip delays the score by 2.5
            // s, making the whole run 4 s. The Animation component and that clip must exist, or
            // reading clip.length throws.
            if(isBigWin)
            {
                GoBigWin.SetActive(true);
                AnimationClip clip = GoBigWin.GetComponent<Animation>().GetClip("Player_BigWin");
                yield return new WaitForSeconds(clip.length + 0.5f);
                GoBigWin.SetActive(false);
            }

            //赢的筹码
            GoWin.SetActive(true);
            LbWin.text = GameBase.ParseValue(score, false);

            // The won amount stays visible for 1.5 s and is then hidden.
            yield return new WaitForSeconds(1.5f);
            GoWin.SetActive(false);
        }
    }
}
