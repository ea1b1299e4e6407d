/*
 * Fills one prize row with the winner's head sprite, name and formatted win amount from a
 * PoolPrizeInfo; Awake must have found the widgets before SetInfo is called.
 */
using Common;
using UnityEngine;

namespace _308
{
    public class UIPrizeItem : MonoBehaviour
    {
        private UILabel LbName;

        private UILabel LbScore;

        private UISprite IconHead;

        void Awake()
        {
            LbName = UICommonHelp.FindChildByName<UILabel>(gameObject, "Label_Name");

            LbScore = UICommonHelp.FindChildByName<UILabel>(gameObject, "Label_Score");

            IconHead = UICommonHelp.FindChildByName<UISprite>(gameObject, "IconHead_Box/Icon_Head");
        }

        public void SetInfo(PoolPrizeInfo info)
        {
            UpdateHead(info.UserImageNO);
            LbName.text = info.UserName;
            LbScore.text = GameBase.ParseValue(info.WinMoney);
        }

        /// <summary>
        /// Maps the numeric head id to a sprite name through ConfigStatic.StaticData before setting
        /// the sprite.
        /// </summary>
        public void UpdateHead(uint headId)
        {
            string headName = ConfigStatic.StaticData.GetHeadNameById(headId);
            UICommonHelp.SetIcon(IconHead, headName);
        }
    }
}
