/*
 * Fills one prize row from a PoolPrizeInfo. Awake finds the name, score and head widgets, and
 * SetInfo sets the head sprite from the image number via ConfigStatic, the name, and the parsed
 * win amount.
 */
using Common;
using UnityEngine;

namespace _306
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
			//读取玩家头像
			UpdateHead(info.UserImageNO);

			LbName.text = info.UserName;

			LbScore.text = GameBase.ParseValue(info.WinMoney);
		}

		public void UpdateHead(uint headId)
		{
			//读取玩家头像
			string spriteName = ConfigStatic.StaticData.GetHeadNameById(headId);
            Common.UICommonHelp.SetIcon(IconHead, spriteName);
		}
	}
}
