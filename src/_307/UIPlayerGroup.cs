/*
 * Fills one player row with a head icon, a frame sprite, a name and an optional money label. Awake
 * finds the widgets by path, and Set resolves the head and frame ids to sprite names through the
 * static config before writing the texts; LbMoney is checked because the row may not have it.
 */
using UnityEngine;
using Common;
namespace _307
{
    public class UIPlayerGroup : MonoBehaviour
    {
        private UISprite IconHead;
        private UILabel LbName;
        private UILabel LbMoney;

        protected UISprite ImHeadBorder;


        private void Awake()
        {
            IconHead = UICommonHelp.FindChildByName<UISprite>(transform.gameObject, "IconHead_Box/Icon_Head");
            LbName = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "Label_Name");
            LbMoney = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "Label_Money");
            ImHeadBorder = UICommonHelp.FindChildByName<UISprite>(transform.gameObject, "HeadBorder");
        }


        /// <summary>
        /// Must run after Awake, since LbName and both sprites are used without null checks.
        /// </summary>
        public void Set(PlayerInfo info)
        {
            UpdateHead(info.UserImageNO, info.iPhotoFrame);
            LbName.text = info.UserName;
            if (LbMoney)
            {
                LbMoney.text = GameBase.ParseValue(info.UserMoney);
            }
        }

        public void UpdateHead(uint headId, uint borderId)
        {
            string borderName = ConfigStatic.StaticData.GetHeadBorderById(borderId);
            UICommonHelp.SetIcon(ImHeadBorder, borderName);
            string name = ConfigStatic.StaticData.GetHeadNameById(headId);
            UICommonHelp.SetIcon(IconHead, name);
        }

    }
}
