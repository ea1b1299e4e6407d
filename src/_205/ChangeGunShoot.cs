/*
 * Forwards a click on a left or right gun button to GameUIManager.ChangGunCode, passing true for
 * the left button and false for the right. It does this only when the parent's UIPlayerGroup
 * reports IsMyGroup.
 */
namespace _205
{
    using UnityEngine;

    public class ChangeGunShoot : MonoBehaviour
    {

        UIPlayerGroup MyUIPlayerGroup;
        public ButtonStyle button_type;
        public void OnClick()
        {
            // The parent's UIPlayerGroup is looked up on the first click and then cached. It must
            // exist, because IsMyGroup is read right after.
            if (!MyUIPlayerGroup)
            {
                MyUIPlayerGroup = transform.parent.GetComponent<UIPlayerGroup>();
            }
            if (MyUIPlayerGroup.IsMyGroup)
            {
                switch (button_type)
                {
                    case ButtonStyle.leftbutton:
                        GameUIManager.Instance.ChangGunCode(true);
                        break;
                    case ButtonStyle.rightbutton:
                        GameUIManager.Instance.ChangGunCode(false);
                        break;
                    default:
                        break;
                }
            }
           
        }
        public enum ButtonStyle
        {
            /// <summary>
            /// 左按钮
            /// </summary>
            leftbutton, 

            /// <summary>
            /// 右按钮
            /// </summary>
            rightbutton,
        }
    }
}
