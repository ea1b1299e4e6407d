/*
 * Fills one player row with head icon, optional head border, name and optional money label from a
 * PlayerInfo; UIPlayerList adds this component to each cloned row and calls Set.
 */
using UnityEngine;
using Common;

namespace _309
{
    public class UIPlayerGroup : MonoBehaviour
    {
        UISprite IconHead;
        UILabel LbName;
        UILabel LbMoney;
        protected UISprite ImHeadBorder;

        void Awake()
        {
            IconHead = UICommonHelp.FindChildByName<UISprite>(this.transform.gameObject, "IconHead_Box/Icon_Head");
            LbName = UICommonHelp.FindChildByName<UILabel>(this.transform.gameObject, "Label_Name");
            LbMoney = UICommonHelp.FindChildByName<UILabel>(this.transform.gameObject, "Label_Money");
            ImHeadBorder = UICommonHelp.FindChildByName<UISprite>(this.transform.gameObject, "HeadBorder");
        }

        /// <summary>
        /// Head and name are always written; the money label is written only when the row prefab
        /// has one.
        /// </summary>
        public void Set(PlayerInfo info)
        {
            UpdateHead(info.UserImageNO, info.iPhotoFrame);
            LbName.text = info.UserName;
            if (LbMoney)
            {
                LbMoney.text = GameBase.ParseValue(info.UserMoney, false);
            }
        }

        /// <summary>
        /// Both ids are turned into sprite names through the static config tables; the border is
        /// skipped when the row has no HeadBorder child.
        /// </summary>
        public void UpdateHead(uint headId, uint borderId)
        {
            if (ImHeadBorder != null)
            {
                string borderName = ConfigStatic.StaticData.GetHeadBorderById(borderId);
                UICommonHelp.SetIcon(ImHeadBorder, borderName, false);
            }

            string headName = ConfigStatic.StaticData.GetHeadNameById(headId);
            UICommonHelp.SetIcon(IconHead, headName, false);
        }
    }

}
