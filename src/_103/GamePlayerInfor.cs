/*
 * Drives a player profile panel. Awake caches child widgets by path and wires the background
 * collider's click to Hide. Show fills in the name, money, signature, win/loss record and win
 * rate, then plays a show clip. Hide plays a hide clip and deactivates the object once the clip
 * ends. The clips are optional: without them Show only updates the text, and Hide deactivates the
 * object after a zero-length wait.
 */
using Common;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace _103
{
    public class GamePlayerInfor : MonoBehaviour
    {
        UISprite HeadImage;

        UILabel UserName_lb;
        UILabel LbMoney;
        UILabel LbJuShu;
        UILabel LbShengLv;
        UILabel LbQianMing;

        GameObject BlackCollider;
        Animation Anim;

        void Awake()
        {
            HeadImage = UICommonHelp.FindChildByName<UISprite>(this.transform.gameObject, "UI_Group/ImHead");
            UserName_lb = UICommonHelp.FindChildByName<UILabel>(this.transform.gameObject, "UI_Group/LbName");
            LbMoney = UICommonHelp.FindChildByName<UILabel>(this.transform.gameObject, "UI_Group/LbMoney");
            LbJuShu = UICommonHelp.FindChildByName<UILabel>(this.transform.gameObject, "UI_Group/LbJuShu");
            LbShengLv = UICommonHelp.FindChildByName<UILabel>(this.transform.gameObject, "UI_Group/LbShengLv");
            LbQianMing = UICommonHelp.FindChildByName<UILabel>(this.transform.gameObject, "UI_Group/LbQianMing");

            // Clicking the collider behind the panel closes it through Hide.
            BlackCollider = UICommonHelp.FindChildByName(this.transform.gameObject, "BlackCollider").gameObject;
            UIEventListener.Get(BlackCollider).onClick = OnBtnClose;

            Anim = GetComponent<Animation>();
        }

        void OnBtnClose(GameObject go)
        {
            Hide();
        }

        /// <summary>
        /// 更新头像
        /// </summary>
        /// <param name="headId"></param>
        public void UpdateHead(int headId, uint borderId)
        {
            // The icon name is looked up in static config data by head ID.
            string iconName = ConfigStatic.StaticData.GetHeadNameById(headId);
            UICommonHelp.SetIcon(HeadImage, iconName);
        }

        /// <summary>
        /// 显示界面
        /// </summary>
        /// <param name="playerInfo"></param>
        public void Show(PlayerInfo playerInfo)
        {
            //更新头像
            UpdateHead(playerInfo.UserImageNO, playerInfo.iPhotoFrame);
            //更新金钱
            LbMoney.text = GameBase.ParseValue(playerInfo.UserMoney) + string.Empty;

            UserName_lb.text = playerInfo.UserName;
            LbQianMing.text = playerInfo.szGameSign;

            LbJuShu.text = string.Format("{0}(胜)/{1}(负)", playerInfo.iWinCount, playerInfo.iLostCount);
            // Win rate uses integer division, so 2 wins out of 3 games shows 66%; with no games it
            // shows 0% rather than dividing by zero.
            int nJS = playerInfo.iWinCount + playerInfo.iLostCount;
            if (nJS > 0)
            {
                LbShengLv.text = (playerInfo.iWinCount * 100 / nJS).ToString() + "%";
            }
            else
            {
                LbShengLv.text = "0%";
            }

            //播放动画
            if (Anim)
            {
                AnimationClip ac = Anim.GetClip("PlayerInfor_Show");
                if (ac)
                {
                    // Enabling the component first lets the clip play even when the Animation
                    // component was left disabled.
                    Anim.enabled = true;
                    Anim.Play("PlayerInfor_Show");
                }

            }
        }

        /// <summary>
        /// 隐藏
        /// </summary>
        public void Hide()
        {
            //已经隐藏。直接退出
            if (!gameObject.activeSelf)
                return;

            //隐藏动画
            float AnimTime = 0;
            if (Anim)
            {
                AnimationClip ac = Anim.GetClip("PlayerInfor_Hide");
                if (ac)
                {

                    Anim.enabled = true;
                    Anim.Play("PlayerInfor_Hide");
                    // Deactivation waits for the hide clip's full length so the clip is not cut
                    // off.
                    AnimTime = ac.length;
                }

            }

            // Cancelling earlier coroutines stops a previous pending hide from deactivating the
            // panel on its old timer.
            StopAllCoroutines();
            StartCoroutine(yieldHide(AnimTime));
        }

        IEnumerator yieldHide(float time)
        {
            yield return new WaitForSeconds(time);

            gameObject.SetActive(false);
        }

    }
}
