/*
 * Shows player details in one of two forms. SetInfo(name, money) fills the name and balance
 * labels, while SetInfo(JiangChiInfo) fills the head sprite, the time label and a content line.
 * Each overload touches only its own children.
 */
using Common;
using UnityEngine;

namespace _306
{
	public class UIPlayerInfo : MonoBehaviour
	{

		private UILabel LbPlayerName;
		private UILabel LbPlayerMoney;
		private UILabel LbContent;
		private UILabel LbData;

		private UISprite IconHead;

		void Awake()
		{
			LbPlayerName = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "Label_Name", false);
			LbPlayerMoney = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "Label_Money", false);
			LbContent = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "Label_Content", false);
			LbData = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "Label_Time", false);

			IconHead = UICommonHelp.FindChildByName<UISprite>(transform.gameObject, "IconHead_Box/Icon_Head", false);

		}

		public void SetInfo(string name, long money)
		{
			LbPlayerName.text = name;
			LbPlayerMoney.text = GameBase.ParseValue(money);

		}

		public void SetInfo(JiangChiInfo info)
		{
			//读取玩家头像
			UpdateHead(info.UserImageNO);

			LbData.text = info.DataTime;

			// The [ffec19] ... [-] markup colours the part of the label from the parsed amount up
			// to [-].
			LbContent.text = "玩家" + info.UserName + "通过获得[ffec19] " + GameBase.ParseValue(info.WinMoney) + "金币[-]";

		}

		public void UpdateHead(uint headId)
		{
			//读取玩家头像
			string spriteName = ConfigStatic.StaticData.GetHeadNameById(headId);
			UICommonHelp.SetIcon(IconHead, spriteName);
		}
	}
}
