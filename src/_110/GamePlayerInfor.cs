/*
 * Fills and animates a player detail panel. Awake caches the child widgets under UI_Group and
 * wires a click on BlackCollider to Hide. Show writes the head icon, money, name, sign, win and
 * loss counts, and a rounded-down win percentage from a PlayerInfo, then plays the show clip if
 * the Animation has one. Hide plays the matching hide clip, then a coroutine deactivates the
 * object once the clip's length has passed.
 */
using ConfigStatic;
using UnityEngine;
using Common;

namespace _110
{
    public class GamePlayerInfor : MonoBehaviour
    {
        private UISprite HeadImage;
        private UILabel UserName_lb;
        private UILabel LbMoney;
        private UILabel LbJuShu;
        private UILabel LbShengLv;
        private UILabel LbQianMing;
        private GameObject BlackCollider;
        private Animation Anim;

        private void Awake()
        {
            HeadImage = UICommonHelp.FindChildByName<UISprite>(transform.gameObject, "UI_Group/ImHead");
            UserName_lb = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "UI_Group/LbName");
            LbMoney = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "UI_Group/LbMoney");
            LbJuShu = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "UI_Group/LbJuShu");
            LbShengLv = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "UI_Group/LbShengLv");
            LbQianMing = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "UI_Group/LbQianMing");
            // BlackCollider is found as a plain child and its GameObject taken so UIEventListener
            // can attach a click handler, which closes the panel.
            BlackCollider = UICommonHelp.FindChildByName(transform.gameObject, "BlackCollider").gameObject;
            UIEventListener.Get(BlackCollider).onClick = OnBtnClose;
            Anim = GetComponent<Animation>();
        }

        void OnBtnClose(GameObject go)
        {
            Hide();
        }

        public void UpdateHead(uint headId, uint borderId)
        {
            string headName = StaticData.GetHeadNameById(headId);

            UICommonHelp.SetIcon(HeadImage, headName);
        }

        public void Show(PlayerInfo playerInfo)
        {
            UpdateHead(playerInfo.UserImageNO, playerInfo.iPhotoFrame);
            LbMoney.text = GameBase.ParseValue(playerInfo.UserMoney) + string.Empty;
            UserName_lb.text = playerInfo.UserName;
            LbQianMing.text = playerInfo.szGameSign;
            LbJuShu.text = string.Format("{0}(胜)/{1}(负)", playerInfo.iWinCount, playerInfo.iLostCount);
            // Win rate uses integer division and truncates: 2 wins and 1 loss give 200 / 3 = 66,
            // shown as 66%. With no games played, the else branch avoids dividing by zero.
            int num = playerInfo.iWinCount + playerInfo.iLostCount;
            if (num > 0)
            {
                LbShengLv.text = (playerInfo.iWinCount * 100 / num).ToString() + "%";
            }
            else
            {
                LbShengLv.text = "0%";
            }

            if (Anim)
            {
                var clip = Anim.GetClip("PlayerInfor_Show");
                if (clip)
                {
                    Anim.enabled = true;
                    Anim.Play("PlayerInfor_Show");
                }



            }




        }

        public void Hide()
        {
            // An inactive object cannot start coroutines, so hiding an already hidden panel is
            // skipped.
            if (!gameObject.activeSelf)
                return;


            float hideTime = 0;
            if (Anim)
            {
                var clip = Anim.GetClip("PlayerInfor_Hide");
                if (clip)
                {
                    Anim.enabled = true;
                    Anim.Play("PlayerInfor_Hide");

                    hideTime = clip.length;
                }



            }

            // Cancels any earlier pending hide so only one deactivation is scheduled. With no hide
            // clip the wait is zero and the panel turns off almost at once.
            StopAllCoroutines();
            StartCoroutine(yieldHide(hideTime));

        }

        System.Collections.IEnumerator yieldHide(float time)
        {
            yield return new WaitForSeconds(time);
            gameObject.SetActive(false);

        }
    }
}
