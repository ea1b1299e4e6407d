/*
 * One row in GameUIWinPool's winner list, added by its GetItermObj. Awake caches the name and
 * score labels and the head sprite. SetInfo shows the winner's name, formatted winnings and head
 * icon looked up by ID.
 */
using UnityEngine;
using Common;
namespace _302
{
	public class UIPrizeItem : MonoBehaviour 
    {	
		UILabel LbName;
		UILabel LbScore;
		UISprite IconHead;
		
		void Awake()
		{
			LbName = UICommonHelp.FindChildByName<UILabel>(gameObject, "Label_Name");
			LbScore =  UICommonHelp.FindChildByName<UILabel>(gameObject, "Label_Score");
			IconHead =  UICommonHelp.FindChildByName<UISprite>(gameObject, "IconHead_Box/Icon_Head");
		}
		
		public void SetInfo(PoolPrizeInfo info)
		{
            UpdateHead(info.UserImageNO);
            LbName.text = info.UserName;
            LbScore.text = GameBase.ParseValue(info.WinMoney, false);
		}

        public void UpdateHead(uint headId)
        {
            string strHeadIcon = ConfigStatic.StaticData.GetHeadNameById(headId);
            UICommonHelp.SetIcon(IconHead, strHeadIcon, false);
        }
	}
}
