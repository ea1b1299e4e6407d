/*
 * Displays one pool-winner message. Awake caches the two labels and the head sprite. SetInfo
 * writes the time and a line whose gold amount is wrapped in NGUI colour markup, then sets the
 * head icon looked up by ID from the static config.
 */
using UnityEngine;
using Common;
namespace _302
{
	public class UIPlayerInfo : MonoBehaviour 
    {	
		UILabel LbContent;
		UILabel LbData;
		UISprite IconHead;
		
		void Awake()
		{
			LbContent = UICommonHelp.FindChildByName<UILabel>(gameObject, "Label_Content");
			LbData =  UICommonHelp.FindChildByName<UILabel>(gameObject, "Label_Time");
			IconHead =  UICommonHelp.FindChildByName<UISprite>(gameObject, "IconHead_Box/Icon_Head");
		}
		
		public void SetInfo(JiangChiInfo info)
		{
            UpdateHead(info.UserImageNO);
			LbData.text = info.DataTime;
            LbContent.text = "玩家" + info.UserName + "通过获得[ffec19] " + GameBase.ParseValue(info.WinMoney, false)+"金币[-]";
		}

        public void UpdateHead(uint headId)
        {
            string strHeadIcon = ConfigStatic.StaticData.GetHeadNameById(headId);
            UICommonHelp.SetIcon(IconHead, strHeadIcon, false);
        }
	}
}
