/*
 * Shows one prize entry: Awake finds a name label, a score label and a head icon, and SetInfo
 * writes the user name, the formatted win amount and the head sprite resolved from the image
 * number through the static config.
 */
using UnityEngine;
using Common;
namespace _307
{
    public class UIPrizeItem : MonoBehaviour
    {
        private UILabel LbName;
        private UILabel LbScore;
        private UISprite IconHead; 


        private void Awake()
        {
            LbName = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "Label_Name");
            LbScore = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "Label_Score");
            IconHead = UICommonHelp.FindChildByName<UISprite>(transform.gameObject, "IconHead_Box/Icon_Head");
        }

        /// <summary>
        /// 设置奖池玩家信息
        /// </summary>
        /// <param name="info"></param>
        public void SetInfo(PoolPrizeInfo info)
        {
            UpdateHead(info.UserImageNO);
            LbName.text = info.UserName;
            LbScore.text = GameBase.ParseValue(info.WinMoney);
        }

        /// <summary>
        /// Can also be called alone to change only the icon.
        /// </summary>
        public void UpdateHead(uint headId)
        {
            string name = ConfigStatic.StaticData.GetHeadNameById(headId);
            UICommonHelp.SetIcon(IconHead, name);
        }
    }
}
