/*
 * One prize-pool row showing a winner's head icon, name and formatted win amount. Awake finds the
 * child widgets, so SetInfo works only after it has run; GameUIWinPool adds this component to each
 * row it creates.
 */
using UnityEngine;
using Common;
namespace _303
{
    public class UIPrizeItem : MonoBehaviour
    {
        private UILabel LbName;
        private UILabel LbScore;

        private UISprite IconHead;

        void Awake()
        {
            LbName = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "Label_Name");
            LbScore = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "Label_Score");

            IconHead = UICommonHelp.FindChildByName<UISprite>(transform.gameObject, "IconHead_Box/Icon_Head");
        }

        public void SetInfo(PoolPrizeInfo info)
        {
            UpdateHead(info.UserImageNO);
            LbName.text = info.UserName;
            LbScore.text = GameBase.ParseValue(info.WinMoney,true);
        }

        /// <summary>
        /// The image number is mapped to a sprite name through the static config before the icon is
        /// set.
        /// </summary>
        public void UpdateHead(uint headId)
        {
            string imgName = ConfigStatic.StaticData.GetHeadNameById(headId);
            UICommonHelp.SetIcon(IconHead, imgName, false);
        }
    }
}
