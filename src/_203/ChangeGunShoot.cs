/*
 * Button handler that changes the local player's gun through GameUIManager.ChangGunCode, passing
 * true for the leftbutton style and false for lightbutton. Clicks on other players' groups are
 * ignored.
 */
using UnityEngine;

namespace _203
{
    public class ChangeGunShoot : MonoBehaviour
    {
        public enum ButtonStyle
        {
            leftbutton,
            lightbutton,
        }

        public UIPlayerGroup MyUIPlayerGroup;

        public ButtonStyle button_type = ButtonStyle.leftbutton;

        public void OnClick()
        {
            //只有自己的座位才能炮炮调整
            if (MyUIPlayerGroup.IsMyGroup)
            {
                // Clicks are also ignored while IsNormalFlag is false.
                if (!MyUIPlayerGroup.IsNormalFlag)
                    return;
                switch (button_type)
                {
                    case ButtonStyle.leftbutton:
                        GameUIManager.Instance.ChangGunCode(true);
                        break;
                    case ButtonStyle.lightbutton:
                        GameUIManager.Instance.ChangGunCode(false);
                        break;
                }
            }
        }
    }
}
