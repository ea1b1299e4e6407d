/*
 * Forwards a click on one of the two cannon-switch buttons to GameUIManager.ChangGunCode, but only
 * when the parent UIPlayerGroup reports IsMyGroup; leftbutton passes true and lightbutton passes
 * false.
 */
using UnityEngine;

namespace Game_208
{
    /// <summary>
    /// 切换炮
    /// </summary>
    public class ChangeGunShoot : MonoBehaviour
    {
        private UIPlayerGroup MyUIPlayerGroup;

        public ButtonStyle button_type;

        public enum ButtonStyle
        {
            leftbutton = 0,
            lightbutton
        }

        public void OnClick()
        {
            if (!MyUIPlayerGroup)
            {
                // Looked up on the first click and cached, so the button must sit directly under
                // the object carrying UIPlayerGroup.
                MyUIPlayerGroup = transform.parent.GetComponent<UIPlayerGroup>();
            }
            if (MyUIPlayerGroup.IsMyGroup)
            {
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
