/*
 * Handles a gun-change button. On click it looks up the parent's UIPlayerGroup, cached after the
 * first lookup. Only for the local player's own group does it call ChangGunCode: true for
 * leftbutton and false for lightbutton.
 */
using UnityEngine;

namespace _201 {
	public class ChangeGunShoot : MonoBehaviour {

        public ButtonStyle button_type = ButtonStyle.leftbutton;
		UIPlayerGroup MyUIPlayerGroup;

		void OnClick()
		{
			if(!MyUIPlayerGroup)
			{
				MyUIPlayerGroup = transform.parent.GetComponent<UIPlayerGroup>();
			}
			if(MyUIPlayerGroup.IsMyGroup)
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

        public enum ButtonStyle
        {
            leftbutton = 0,
            lightbutton = 1,

        }
	}
}
