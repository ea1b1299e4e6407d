/*
 * Shows one player's head icon, head border, name and, when the money label exists, the formatted
 * money. Awake caches the widgets and Set fills them from a PlayerInfo.
 */
using UnityEngine;
using Common;
namespace landeria
{
    public class UIPlayerGroup : MonoBehaviour
    {
        UISprite IconHead;
        UILabel LbName;
        UILabel LbMoney;
        protected UISprite ImHeadBorder;
        void Awake()
        {
            IconHead = UICommonHelp.FindChildByName<UISprite>(transform.gameObject, "IconHead_Box/Icon_Head");
            LbName = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "Label_Name");
            LbMoney = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "Label_Money");
            ImHeadBorder = UICommonHelp.FindChildByName<UISprite>(transform.gameObject, "HeadBorder");
        }
        public void Set(PlayerInfo info)
        {
            UpdateHead(info.UserImageNO, info.iPhotoFrame);
            LbName.text = info.UserName;
            if (LbMoney)
            {
                LbMoney.text = GameBase.ParseValue(info.UserMoney);
            }
        }
        /// <summary>
        /// Both sprite names come from the static config by id, the border from borderId and the
        /// head from headId, and are applied with UICommonHelp.SetIcon.
        /// </summary>
        public void UpdateHead(uint headId, uint borderId)
        {
            string szBorderName = ConfigStatic.StaticData.GetHeadBorderById(borderId);
            UICommonHelp.SetIcon(ImHeadBorder, szBorderName);
            string szName = ConfigStatic.StaticData.GetHeadNameById(headId);
            UICommonHelp.SetIcon(IconHead, szName);
        }
    }
}
