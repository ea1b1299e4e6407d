/*
 * Fills one prize row. Awake finds the name label, the score label and the head icon. SetInfo then
 * writes the user name and the win amount formatted by GameBase.ParseValue, and sets the head
 * sprite from the image number through the static config lookup.
 */
using UnityEngine;
using Common;
namespace _110
{
	public class UIPrizeItem : MonoBehaviour {

        UILabel LbName;
        UILabel LbScore;
        UISprite IconHead;
		void Awake ()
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
        /// <summary>
        /// This is public, so the head icon can be refreshed on its own without rewriting the
        /// labels.
        /// </summary>
        public void UpdateHead(uint headId)
        {
            string headName = ConfigStatic.StaticData.GetHeadNameById(headId);
            UICommonHelp.SetIcon(IconHead, headName,false);
        }

    }

}
