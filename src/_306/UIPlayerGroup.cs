/*
 * Fills one player row. Awake finds the head sprite, the name and money labels and the border
 * sprite under fixed child paths. Set writes a PlayerInfo into them, turning head and border ids
 * into sprite names through ConfigStatic.StaticData.
 */
using Common;
using UnityEngine;

namespace _306
{
    public class UIPlayerGroup : MonoBehaviour
    {
        private UISprite IconHead;
        private UILabel LbName;
        private UILabel LbMoney;
        protected UISprite ImHeadBorder;

        private void Awake()
        {
            IconHead = UICommonHelp.FindChildByName<UISprite>(transform.gameObject,
                "IconHead_Box/Icon_Head");
            LbName = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "Label_Name");
            LbMoney = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "Label_Money");
            ImHeadBorder = UICommonHelp.FindChildByName<UISprite>(transform.gameObject, "HeadBorder");
        }

        public void Set(PlayerInfo info)
        {
            UpdateHead(info.UserImageNO, info.iPhotoFrame);
            LbName.text = info.UserName;
            // Only the money label is null-checked, so a row prefab may lack Label_Money; the name
            // label and sprites must exist.
            if (LbMoney)
            {
                LbMoney.text = GameBase.ParseValue(info.UserMoney);
            }
        }

        public void UpdateHead(uint headId, uint borderId)
        {
            //读取头像框
            string spriteName = ConfigStatic.StaticData.GetHeadBorderById(borderId);
            UICommonHelp.SetIcon(ImHeadBorder, spriteName,false);
            //读取玩家头像
            string spriteHeadname = ConfigStatic.StaticData.GetHeadNameById(headId);
            UICommonHelp.SetIcon(IconHead, spriteHeadname);
        }
    }
}
