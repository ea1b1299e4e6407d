/*
 * Fills a player-info popup from a PlayerInfo record and animates it in and out. Awake caches the
 * head sprite, three labels and the Animation, and wires the background collider to close the
 * popup. Show fills the head, money, name and signature, then plays the show clip. Hide plays the
 * hide clip and deactivates the object once that clip has had time to finish. Awake must run
 * before Show or UpdateHead, because both write through the cached references.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Common;
using ConfigStatic;


namespace _312
{
    public class GamePlayerInfor : MonoBehaviour
    {
        UISprite HeadImage;
        UILabel UserName_lb;
        UILabel LbMoney;
        UILabel LbQianMing;

        GameObject BlackCollider;
        Animation Anim;
        void Awake()
        {
            HeadImage = UICommonHelp.FindChildByName<UISprite>(transform.gameObject, "UI_Group/ImHead");
            UserName_lb = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "UI_Group/LbName");
            LbMoney = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "UI_Group/LbMoney");
            LbQianMing = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "UI_Group/LbQianMing");

            // Clicking anywhere on this background collider goes through OnBtnClose to Hide.
            BlackCollider = UICommonHelp.FindChildByName(this.transform.gameObject, "BlackCollider").gameObject;
            UIEventListener.Get(BlackCollider).onClick = OnBtnClose;
            Anim = GetComponent<Animation>();
        }
        void OnBtnClose(GameObject go)
        {
            Hide();
        }
        /// <summary>
        /// 只更新头像
        /// </summary>
        /// <param name="headId"></param>
        /// <param name="borderId"></param>
        public void UpdateHead(uint headId, uint borderId)
        {
            // The head id is turned into a sprite name through the static config table, and that
            // name is applied to the cached head sprite.
            string spriteName = ConfigStatic.StaticData.GetHeadNameById(headId);
            UICommonHelp.SetIcon(HeadImage, spriteName,false);
        }
        /// <summary>
        /// 显示
        /// </summary>
        public void Show(PlayerInfo playerInfo)
        {
            UpdateHead(playerInfo.UserImageNO, playerInfo.iPhotoFrame);

            LbMoney.text = GameBase.ParseValue(playerInfo.UserMoney, false) + "";
            UserName_lb.text = playerInfo.UserName;

            LbQianMing.text = playerInfo.szGameSign;

            // The show clip is optional: with no Animation component, or no clip by that name, the
            // popup just appears with its data filled in.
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
        /// <summary>
        /// 播放隐藏动画，并关闭UI
        /// </summary>
        public void Hide()
        {
            // Returning when the object is already inactive stops a second close from starting the
            // hide sequence again.
            if (this.gameObject.activeSelf == false) return;
            float time = 0;
            if (Anim)
            {
                AnimationClip clip = Anim.GetClip("PlayerInfor_Hide");
                if (clip)
                {
                    Anim.enabled = true;
                    Anim.Play("PlayerInfor_Hide");
                    time = clip.length;
                }
            }
            // StopAllCoroutines cancels any earlier pending hide, so only the latest wait decides
            // when the object is deactivated. With no hide clip the wait is zero seconds.
            StopAllCoroutines();
            StartCoroutine(yieldHide(time));
        }
        IEnumerator yieldHide(float time)
        {
            yield return new WaitForSeconds(time);
            this.gameObject.SetActive(false);
        }
    }
}
