/*
 * Fills a player-info popup from a PlayerInfo record and animates it in and out. Awake caches the
 * child widgets and wires the background collider to close the popup, so it must run before Show.
 * Show writes the head icon, formatted money, name and LbQianMing text, then plays the show clip.
 * Hide plays the hide clip and deactivates the object once that clip's length has passed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;
using Rect = UnityEngine.Rect;
using Random = UnityEngine.Random;
using Color = UnityEngine.Color;


namespace _318
{
	//玩家信息类
	public class GamePlayerInfor : MonoBehaviour
	{
		private UISprite HeadImage;
		private UILabel UserName_lb;
		private UILabel LbMoney;
        private UILabel LbQianMing;
        private GameObject BlackCollider;

		private Animation Anim;

		private void Awake()
		{
			HeadImage = Common.UICommonHelp.FindChildByName<UISprite>(this.transform.gameObject, "UI_Group/ImHead");
			UserName_lb = Common.UICommonHelp.FindChildByName<UILabel>(this.transform.gameObject, "UI_Group/LbName");
			LbMoney = Common.UICommonHelp.FindChildByName<UILabel>(this.transform.gameObject, "UI_Group/LbMoney");
			LbQianMing = Common.UICommonHelp.FindChildByName<UILabel>(this.transform.gameObject, "UI_Group/LbQianMing");
            // A click anywhere on BlackCollider closes the popup through OnBtnClose.
            BlackCollider =Common.UICommonHelp.FindChildByName(this.transform.gameObject, "BlackCollider").gameObject;
            UIEventListener.Get(BlackCollider).onClick = OnBtnClose;

			Anim = this.GetComponent<Animation>();
		}

		void OnBtnClose(GameObject go)
		{
			this.Hide();
		}

		public void UpdateHead(uint headId, uint borderId)
		{
			// Static config turns the head id into a sprite name, which is then set on HeadImage.
			string iconName = ConfigStatic.StaticData.GetHeadNameById(headId);
			Common.UICommonHelp.SetIcon(HeadImage, iconName);

        }   
	
		public void Show(PlayerInfo playerInfo)
		{
			UpdateHead(playerInfo.UserImageNO,playerInfo.iPhotoFrame);
            LbMoney.text = GameBase.ParseValue(playerInfo.UserMoney) + string.Empty;
            UserName_lb.text = playerInfo.UserName;
            LbQianMing.text = playerInfo.szGameSign;
			// The animation is optional: with no Animation component or no clip, the texts are
			// still set and the popup just appears.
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
            // StartCoroutine cannot run on an inactive object, so a second Hide on an already
            // hidden popup returns here.
            if (!this.gameObject.activeSelf) { return; }
            float time = 0f;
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

			// Cancels the pending deactivation from an earlier Hide, so only one timer runs; with
			// no clip, time stays 0 and the object turns off after a single yield.
			this.StopAllCoroutines();
			StartCoroutine(yieldHide(time));
		
		}

		IEnumerator yieldHide(float time)
		{
			yield return new WaitForSeconds(time);
			this.gameObject.SetActive(false);
		}
	}

}
