/*
 * Fills a player widget from data. Awake looks up the head, border, name, money, content and time
 * children. Set, SetInfo and SetPlayerInfo each write a different subset of them, and all three
 * route the head image through UpdateHead. SetPlayerInfo also keeps the PlayerInfo that
 * GetPlayerInfo later returns.
 */
using UnityEngine;
using Common;

namespace _110
{
    public class UIPlayerInfo : MonoBehaviour
    {
        //玩家信息描述
        private UILabel LbContent;
        //时间
        private UILabel LbData;
        //头像
        UISprite IconHead;
        //名字
        UILabel LbName;
        //金钱
        UILabel LbMoney;

        /// <summary>
        ///  玩家信息
        /// </summary>
        PlayerInfo selfInfo;

        protected UISprite ImHeadBorder;

        void Awake()
        {
            IconHead = UICommonHelp.FindChildByName<UISprite>(this.gameObject, "IconHead_Box/Icon_Head");

            LbName = UICommonHelp.FindChildByName<UILabel>(this.gameObject, "Label_Name");
            LbMoney = UICommonHelp.FindChildByName<UILabel>(this.gameObject, "Label_Money");

            ImHeadBorder = UICommonHelp.FindChildByName<UISprite>(this.gameObject, "HeadBorder");
            LbContent = UICommonHelp.FindChildByName<UILabel>(this.gameObject, "Label_Content");
            LbData = UICommonHelp.FindChildByName<UILabel>(this.gameObject, "Label_Time");
        }

        /// <summary>
        /// 初始化玩家数据
        /// </summary>
        /// <param name="info"></param>
        public void Set(PlayerInfo info)
        {
            UpdateHead(info.UserImageNO, info.iPhotoFrame);
            LbName.text=info.UserName;
            // Unity's object truth test skips the money text when the Label_Money child is
            // missing.
            if (LbMoney)
            {
                LbMoney.text= GameUIManager.Instance.GetNoteStr(info.UserMoney);
            }
        }
        /// <summary>
        /// 初始化奖池数据
        /// </summary>
        /// <param name="info"></param>
        public void SetInfo(JiangChiInfo info)
        {
            // Pool records pass border id 0 for the head frame. The content string wraps the
            // amount in NGUI colour markup, with [ffec19] to start and [-] to end.
            UpdateHead(info.UserImageNO, 0);

            LbData.text = info.DataTime;
            LbContent.text = "玩家" + info.UserName + "获得[ffec19] " + GameBase.ParseValue(info.WinMoney, false) + "金币[-]";
        }
        public void SetPlayerInfo(PlayerInfo info)
        {
            selfInfo = info;
            // A UserId of 0 hides the head and name. The info is stored either way, so
            // GetPlayerInfo returns it in that case too.
            if (info.UserId > 0)
            {
                IconHead.gameObject.SetActive(true);
                LbName.gameObject.SetActive(true);

                UpdateHead(info.UserImageNO, info.iPhotoFrame);

                LbName.text = info.UserName;
            }
            else
            {
                IconHead.gameObject.SetActive(false);
                LbName.gameObject.SetActive(false);
            }
        }

        public PlayerInfo GetPlayerInfo()
        {
            return selfInfo;
        }

        /// <summary>
        /// 更新头像与头像边框
        /// </summary>
        /// <param name="headId"></param>
        /// <param name="borderId"></param>
        public void UpdateHead(uint headId, uint borderId)
        {
            // The border is optional, but the head sprite is always set. Both ids map to sprite
            // names through ConfigStatic.StaticData.
            if (ImHeadBorder != null)
            {
                string borderSprite = ConfigStatic.StaticData.GetHeadBorderById(borderId);
                UICommonHelp.SetIcon(ImHeadBorder, borderSprite);
            }

            string headSprite = ConfigStatic.StaticData.GetHeadNameById(headId);
            UICommonHelp.SetIcon(IconHead, headSprite);
        }
    }

}
