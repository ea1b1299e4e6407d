/*
 * Shows a message box. ShowBoxMsg sets the label text and binds the OK button so that pressing
 * down runs the caller's confirm action and releasing destroys the box through the game manager.
 * When the box is destroyed, an attached asset bundle is unloaded together with the assets loaded
 * from it.
 */
using UnityEngine;
using System;

namespace Game_208
{
    public class UIShowBox : MonoBehaviour
    {

        public UILabel UILbl_NoteMsg;
        public GameObject NGUIBtn_OK;
        public AssetBundle assetBundle;
        // Use this for initialization
        void Start()
        {

        }

        public void ShowBoxMsg(string msg, Action confirmEvent, bool isOnlyConfirm)
        {
            // Assigning onPress replaces any handler bound by an earlier call, so only the latest
            // confirm action runs.
            UIEventListener.Get(NGUIBtn_OK).onPress = (go, ison) =>
            {
                if (ison == true)
                {
                    confirmEvent();
                }
                else
                {
                    OnBtnClosePress();
                }

            };
            UILbl_NoteMsg.text = msg;
        }

        void OnBtnClosePress()
        {
            GameManager.Instance.DestroyGameObject(this.gameObject);
        }

        void OnDestroy()
        {
            if (assetBundle)
            {
                assetBundle.Unload(true);
                assetBundle = null;
            }

        }
   
          
    }


}
