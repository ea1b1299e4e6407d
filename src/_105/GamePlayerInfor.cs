/*
 * A Unity popup that shows one player's profile. Awake finds the head sprite and the five labels
 * under UI_Group and makes a click on the BlackCollider child close the popup. Show fills these
 * from a PlayerInfo and plays the "PlayerInfor_Show" clip when the Animation has it, but never
 * activates the GameObject, so the caller must do that. Hide plays "PlayerInfor_Hide" when present
 * and deactivates the object once that clip's length has passed.
 */
using Common;
using UnityEngine;
namespace _105
{
    public class GamePlayerInfor : MonoBehaviour
    {
        private UISprite HeadImage; //头像
        private UILabel UserName_lb;//名字
        private UILabel LbMoney;//账号总金额
        private UILabel LbJuShu;//场数
        private UILabel LbShengLv;//胜率
        private UILabel LbQianMing;//个性签名
        private GameObject BlackCollider;
        private Animation Anim;
        private void Awake()
        {
            HeadImage = UICommonHelp.FindChildByName<UISprite>(gameObject, "UI_Group/ImHead");
            UserName_lb = UICommonHelp.FindChildByName<UILabel>(gameObject, "UI_Group/LbName");
            LbMoney = UICommonHelp.FindChildByName<UILabel>(gameObject, "UI_Group/LbMoney");
            LbJuShu = UICommonHelp.FindChildByName<UILabel>(gameObject, "UI_Group/LbJuShu");
            LbShengLv = UICommonHelp.FindChildByName<UILabel>(gameObject, "UI_Group/LbShengLv");
            LbQianMing = UICommonHelp.FindChildByName<UILabel>(gameObject, "UI_Group/LbQianMing");
            BlackCollider = UICommonHelp.FindChildByName(gameObject, "BlackCollider").gameObject;
            UIEventListener.Get(BlackCollider).onClick = OnBtnClose;
            Anim = GetComponent<Animation>();
        }

        void OnBtnClose(GameObject go)
        {
            Hide();
        }
        /// <summary>
        /// The sprite is chosen by looking up the head name for headId in the static config and
        /// passing it to UICommonHelp.SetIcon.
        /// </summary>
        public void UpdateHead(int headId, uint borderId)
        {
            string HeadName = ConfigStatic.StaticData.GetHeadNameById(headId);
            UICommonHelp.SetIcon(HeadImage, HeadName, false);
        }
        public void Show(PlayerInfo playerInfo)
        {
            UpdateHead(playerInfo.UserImageNO, playerInfo.iPhotoFrame);
            LbMoney.text = GameBase.ParseValue(playerInfo.UserMoney, false) + string.Empty;
            UserName_lb.text = playerInfo.UserName;
            LbQianMing.text = playerInfo.szGameSign;
            LbJuShu.text = string.Format("{0}(胜)/{1}(负)", playerInfo.iWinCount, playerInfo.iLostCount);
            int total = playerInfo.iWinCount + playerInfo.iLostCount;
            // The rate uses integer division and truncates. With 2 wins and 1 loss, 200 / 3 gives
            // "66%".
            if (total > 0)
            {
                LbShengLv.text = (playerInfo.iWinCount * 100 / total).ToString() + "%";
            }
            else
            {
                // A player with no games would divide by zero, so "0%" is shown instead.
                LbShengLv.text = "0%";
            }
            // The Animation component and each clip are optional, because Unity's bool check on a
            // missing object is false.
            if (Anim)
            {
                AnimationClip clip = Anim.GetClip("PlayerInfor_Show");
                if (clip)
                {
                    Anim.enabled = true;
                    Anim.Play("PlayerInfor_Show");
                }
            }
        }
        public void Hide()
        {
            // An inactive object needs no hiding, and Unity cannot start a coroutine on an
            // inactive GameObject.
            if (!gameObject.activeSelf)
            {
                return;
            }
            // Without a hide clip the wait stays at zero, so the object is turned off almost at
            // once.
            float fTime = 0f;
            if (Anim)
            {
                AnimationClip clip = Anim.GetClip("PlayerInfor_Hide");
                if (clip)
                {
                    Anim.enabled = true;
                    Anim.Play("PlayerInfor_Hide");
                    fTime = clip.length;
                }
            }
            // This cancels any pending deactivation from an earlier Hide, so only the newest timer
            // runs.
            StopAllCoroutines();
            StartCoroutine(yieldHide(fTime));
        }

        private System.Collections.IEnumerator yieldHide(float time)
        {
            yield return new WaitForSeconds(time);
            gameObject.SetActive(false);
        }


    }
}
