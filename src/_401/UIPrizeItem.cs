/*
 * Shows one jackpot prize row: an avatar sprite chosen from the head ID, the player's name, and
 * the winnings formatted by GameBase.ParseValue.
 */
using UnityEngine;
using Common;

namespace _401
{
    public class UIPrizeItem : MonoBehaviour
    {
        UILabel LbName;
        UILabel LbScore;
        UISprite IconHead;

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
            LbScore.text = GameBase.ParseValue(info.WinMoney, false);
        }
        public void UpdateHead(uint headId)
        {
            // Head IDs are mapped to sprite names through ConfigStatic.
            string headStr = ConfigStatic.StaticData.GetHeadNameById(headId);
            UICommonHelp.SetIcon(IconHead, headStr, false);
        }
    }

}
