/*
 * Shows one player's head icon, name, money and signature in a pop-up that closes when its
 * background collider is clicked.
 */
using Common;
using UnityEngine;

namespace _311
{
    /// <summary>
    /// 玩家信息面板，点击背景关闭。
    /// </summary>
    public class GamePlayerInfor : MonoBehaviour
    {
        UISprite HeadImage;
        UILabel LbName;
        UILabel LbMoney;
        UILabel LbQianMing;

        void Awake()
        {
            HeadImage = UICommonHelp.FindChildByName<UISprite>(gameObject, "UI_Group/ImHead");
            LbName = UICommonHelp.FindChildByName<UILabel>(gameObject, "UI_Group/LbName");
            LbMoney = UICommonHelp.FindChildByName<UILabel>(gameObject, "UI_Group/LbMoney");
            LbQianMing = UICommonHelp.FindChildByName<UILabel>(gameObject, "UI_Group/LbQianMing");
            // Clicking the dark background deactivates the whole panel; Show does not reactivate
            // it.
            UIEventListener.Get(UICommonHelp.FindChildByName(gameObject, "BlackCollider").gameObject).onClick = delegate (GameObject go) { gameObject.SetActive(false); };
        }

        public void Show(PlayerInfo playerInfo)
        {
            // The head sprite name comes from the image number through the static config.
            UICommonHelp.SetIcon(HeadImage, ConfigStatic.StaticData.GetHeadNameById(playerInfo.UserImageNO), false);
            LbName.text = playerInfo.UserName;
            LbMoney.text = GameBase.ParseValue(playerInfo.UserMoney);
            LbQianMing.text = playerInfo.szGameSign;
        }
    }
}
