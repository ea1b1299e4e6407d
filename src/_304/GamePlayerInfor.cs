/*
 * Shows one player's profile popup. Awake looks up the head sprite, the name, money and signature
 * labels, and a backdrop object under fixed child paths, then routes a click on the backdrop to
 * Hide. Show fills these from a PlayerInfo and plays "PlayerInfor_Show" if the Animation component
 * has that clip. Hide plays "PlayerInfor_Hide" and deactivates the object only after that clip's
 * length has passed. Awake must have run before Show or Hide, because both use the fields it sets.
 */
using System.Collections;
using UnityEngine;
using Common;

namespace _304 {
    public class GamePlayerInfor : MonoBehaviour {

        UISprite HeadImage;
        UILabel UserName_lb;
        UILabel LbMoney;
        UILabel LbQianMing;
        GameObject BlackCollider;

        Animation Anim;

        void Awake() {
            HeadImage = UICommonHelp.FindChildByName<UISprite>(transform.gameObject, "UI_Group/ImHead");
            UserName_lb = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "UI_Group/LbName");
            LbMoney = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "UI_Group/LbMoney");
            LbQianMing = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "UI_Group/LbQianMing");
            BlackCollider = UICommonHelp.FindChildByName(transform.gameObject, "BlackCollider").gameObject;
            UIEventListener.Get(BlackCollider).onClick = OnBtnClose;

            Anim = GetComponent<Animation>();
        }

        void OnBtnClose(GameObject go) {
            Hide();
        }

        public void UpdateHead(uint headId, uint borderId) {
            // The head id is turned into an icon name through the static config table, and that
            // name is applied to the head sprite.
            string headIcon = ConfigStatic.StaticData.GetHeadNameById(headId);
            UICommonHelp.SetIcon(HeadImage, headIcon, false);
        }

        public void Show(PlayerInfo playerInfo) {
            UpdateHead(playerInfo.UserImageNO, playerInfo.iPhotoFrame);
            LbMoney.text = GameBase.ParseValue(playerInfo.UserMoney, false) + string.Empty;
            UserName_lb.text = playerInfo.UserName;
            LbQianMing.text = playerInfo.szGameSign;
            if (Anim) {
                AnimationClip animClip = Anim.GetClip("PlayerInfor_Show");
                if (animClip) {
                    Anim.enabled = true;
                    Anim.Play("PlayerInfor_Show");
                }
            }
        }

        public void Hide() {
            // The early return matters because Unity will not start a coroutine on an inactive
            // object, and there would be nothing to hide anyway.
            if (!gameObject.activeSelf) {
                return;
            }
            // When there is no Animation or no hide clip, time stays 0 and the object is
            // deactivated after the coroutine's first wait.
            float time = 0;
            if (Anim) {
                AnimationClip animClip = Anim.GetClip("PlayerInfor_Hide");
                if (animClip) {
                    Anim.enabled = true;
                    Anim.Play("PlayerInfor_Hide");
                    time = animClip.length;
                }
            }
            // Stopping earlier coroutines means a repeated Hide restarts the wait instead of
            // scheduling a second deactivation.
            StopAllCoroutines();
            StartCoroutine(yieldHide(time));
        }

        IEnumerator yieldHide(float time) {
            yield return new WaitForSeconds(time);
            gameObject.SetActive(false);
        }
    }
}
