/*
 * Fills a small info widget with either a player's name and formatted money, or a prize-pool entry
 * with head icon, time text and a message line. Awake looks up each child with the extra false
 * argument, and each SetInfo overload writes only the labels it needs.
 */
using UnityEngine;
using Common;
namespace landeria
{
    public class UIPlayerInfo : MonoBehaviour
    {
        UILabel LbPlayerName, LbPlayerMoney;//玩家信息
        UILabel LbContent;//奖池内容
        UILabel LbData;
        UISprite IconHead;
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
        //更新奖池数据
        public void SetInfo(JiangChiInfo info)
        {
            UpdateHead(info.UserImageNO);
            LbData.text = info.DataTime;
            // [ffec19] and [-] are NGUI color tags, so only the amount and the coin word are drawn
            // in that color.
            LbContent.text = "玩家" + info.UserName + "通过获得[ffec19] " + GameBase.ParseValue(info.WinMoney) + "金币[-]";
        }
        public void UpdateHead(uint headId)
        {
            string szName = ConfigStatic.StaticData.GetHeadNameById(headId);
            UICommonHelp.SetIcon(IconHead, szName);
        }
    }
}
