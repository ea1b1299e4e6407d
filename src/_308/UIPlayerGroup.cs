/*
 * Fills one player row with a head sprite, an optional head border, a name and an optional money
 * amount. Awake locates the widgets, Set copies them from a PlayerInfo, and UpdateHead turns the
 * numeric ids into sprite names through ConfigStatic.StaticData.
 */
using Common;
using UnityEngine;

namespace _308
{
    public class UIPlayerGroup : MonoBehaviour
    {

        private UISprite IconHead;

        private UILabel LbName;

        private UILabel LbMoney;

        /// <summary>
        /// The border is optional; UpdateHead skips it when the child was not found.
        /// </summary>
        protected UISprite ImHeadBorder;

        void Awake()
        {
            IconHead = UICommonHelp.FindChildByName<UISprite>(gameObject, "IconHead_Box/Icon_Head");
            LbName = UICommonHelp.FindChildByName<UILabel>(gameObject, "Label_Name");
            LbMoney = UICommonHelp.FindChildByName<UILabel>(gameObject, "Label_Money");
            ImHeadBorder = UICommonHelp.FindChildByName<UISprite>(gameObject, "HeadBorder");
        }

        public void Set(PlayerInfo info)
        {
            UpdateHead(info.UserImageNO, info.iPhotoFrame);
            LbName.text = info.UserName;
            // Rows without a money label show only the head and name.
            if (LbMoney)
            {
                LbMoney.text = GameBase.ParseValue(info.UserMoney);

            }
        }

        /// <summary>
        /// Both ids are looked up separately, so the border can change without changing the head
        /// and the reverse.
        /// </summary>
        public void UpdateHead(uint headId, uint borderId)
        {
            if (ImHeadBorder != null)
            {
                string targetImage = ConfigStatic.StaticData.GetHeadBorderById(borderId);
                UICommonHelp.SetIcon(ImHeadBorder, targetImage);
            }
            string headName = ConfigStatic.StaticData.GetHeadNameById(headId);
            UICommonHelp.SetIcon(IconHead, headName);
        }
    }
}
