/*
 * Fills one prize-pool row with the winner's head icon, name and formatted winnings from a
 * PoolPrizeInfo.
 */
using UnityEngine;
using Common;

namespace _309
{
    public class UIPrizeItem : MonoBehaviour
    {
        UILabel LbName;
        UILabel LbScore;
        UISprite IconHead;

        void Awake()
        {
            LbName = UICommonHelp.FindChildByName<UILabel>(this.transform.gameObject, "Label_Name");
            LbScore = UICommonHelp.FindChildByName<UILabel>(this.transform.gameObject, "Label_Score");
            IconHead = UICommonHelp.FindChildByName<UISprite>(this.transform.gameObject, "IconHead_Box/Icon_Head");
        }
        public void SetInfo(PoolPrizeInfo info)
        {
            UpdateHead(info.UserImageNO);
            LbName.text = info.UserName;
            LbScore.text = GameBase.ParseValue(info.WinMoney, false);
        }
        /// <summary>
        /// The head id is mapped to a sprite name through the static config table before being
        /// applied to the icon.
        /// </summary>
        public void UpdateHead(uint headId)
        {
            string headName = ConfigStatic.StaticData.GetHeadNameById(headId);
            UICommonHelp.SetIcon(IconHead, headName, false);
        }
    }
}
