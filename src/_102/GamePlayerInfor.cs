/*
 * Fills a pop-up panel with one player's head icon, name, money, sign text, win and loss counts
 * and win rate, and plays its show and hide clips. Awake looks up each child widget once, so Show
 * relies on Awake having run. Awake also routes clicks on the background collider to Hide. Hide
 * plays the hide clip and then deactivates the object through a coroutine timed to that clip's
 * length.
 */
using System.Collections;
using UnityEngine;
using _102;
using ConfigStatic;
using Common;

namespace _102
{
    public class GamePlayerInfor : MonoBehaviour
    {
        private UISprite HeadImage = null;
        private UILabel UserName_lb = null;
        private UILabel LbMoney = null;
        private UILabel LbJuShu = null;
        private UILabel LbShengLv = null;
        private UILabel LbQianMing = null;
        private GameObject BlackCollider = null;
        private Animation Anim = null;

        private void Awake()
        {
            HeadImage = UICommonHelp.FindChildByName<UISprite>(gameObject, "UI_Group/ImHead");
            UserName_lb = UICommonHelp.FindChildByName<UILabel>(gameObject, "UI_Group/LbName");
            LbMoney = UICommonHelp.FindChildByName<UILabel>(gameObject, "UI_Group/LbMoney");
            LbJuShu = UICommonHelp.FindChildByName<UILabel>(gameObject, "UI_Group/LbJuShu");
            LbShengLv = UICommonHelp.FindChildByName<UILabel>(gameObject, "UI_Group/LbShengLv");
            LbQianMing = UICommonHelp.FindChildByName<UILabel>(gameObject, "UI_Group/LbQianMing");
            // Clicking this collider anywhere closes the panel.
            BlackCollider = UICommonHelp.FindChildByName(gameObject, "BlackCollider").gameObject;
            UIEventListener.Get(BlackCollider).onClick = OnBtnClose;
            Anim = GetComponent<Animation>();
        }

        private void OnBtnClose(GameObject go)
        {
            Hide();
        }

        /// <summary>
        /// The head sprite comes only from the headId lookup; borderId is not read here.
        /// </summary>
        public void UpdateHead(uint headId, uint borderId)
        {
            string uri = ConfigStatic.StaticData.GetHeadNameById(headId);
            UICommonHelp.SetIcon(HeadImage, uri, false);
        }

        public void Show(PlayerInfo playerInfo)
        {
            UpdateHead(playerInfo.UserImageNO, playerInfo.iPhotoFrame);
            // Appending string.Empty turns the ParseValue result into a string for the label.
            LbMoney.text = GameBase.ParseValue(playerInfo.UserMoney, false) + string.Empty;
            UserName_lb.text = playerInfo.UserName;
            LbQianMing.text = playerInfo.szGameSign;

            LbJuShu.text = string.Format("{0}(胜)/{1}(负)", playerInfo.iWinCount, playerInfo.iLostCount);

            // The total is checked before dividing, so a player with no games shows 0% instead of
            // dividing by zero.
            int i32Datot = playerInfo.iWinCount + playerInfo.iLostCount;
            if (i32Datot > 0)
            {
                // Integer math truncates the rate: 2 wins and 1 loss gives 200 / 3 = 66, shown as
                // "66%".
                LbShengLv.text = (playerInfo.iWinCount * 100 / i32Datot).ToString() + "%";
            }
            else
            {
                LbShengLv.text = "0%";
            }

            // A missing Animation component or clip just skips the effect. Show itself never calls
            // SetActive on the object.
            if (Anim)
            {
                AnimationClip ac = Anim.GetClip("PlayerInfor_Show");
                if (ac)
                {
                    Anim.enabled = true;
                    Anim.Play("PlayerInfor_Show");
                }
            }
        }

        public void Hide()
        {
            // An inactive object cannot run coroutines, so Hide returns early when the panel is
            // already hidden.
            if (!gameObject.activeSelf)
                return;
            // This stays 0 when no hide clip exists, so the panel then deactivates after a
            // zero-length wait.
            float time = 0;
            if (Anim)
            {
                AnimationClip ac = Anim.GetClip("PlayerInfor_Hide");
                if (ac)
                {
                    Anim.enabled = true;
                    Anim.Play("PlayerInfor_Hide");
                    time = ac.length;
                }
            }
            // Stopping earlier coroutines cancels any pending deactivation, so only the latest
            // Hide call's timer takes effect.
            StopAllCoroutines();
            StartCoroutine(yieldHide(time));
        }

        IEnumerator yieldHide(float time)
        {
            yield return new WaitForSeconds(time);
            gameObject.SetActive(false);
        }
    }
}
