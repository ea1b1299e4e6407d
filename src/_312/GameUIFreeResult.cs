/*
 * Behaves like the bonus result panel and uses the same clip names. ShowUi stores a callback,
 * shows the formatted amount and plays BonusGame_Win_In. Pressing the get button runs the callback
 * once, clears it and hides the panel after BonusGame_Win_Out.
 */
using System.Collections;
using System;
using Common;
using UnityEngine;

namespace _312
{
	public class GameUIFreeResult : MonoBehaviour
	{
		private UILabel LbWinScore;
		private UIButton BtnLaGan;
		private Animation Anim;
		private Action CallBack;
		

		void Awake()
		{
			Anim = GetComponent<Animation>();
			
			BtnLaGan =  UICommonHelp.FindChildByName<UIButton>(this.transform.gameObject, "UI_Group/Button_Get");
			EventDelegate.Set(BtnLaGan.onClick, OnPressLingQu);
				
			LbWinScore = UICommonHelp.FindChildByName<UILabel>(this.transform.gameObject, "UI_Group/Coin_Box/Label_Coin");
		}
		
		private void OnPressLingQu()
		{
			CallBack();
			CallBack = null;
			
			HideUi();
			
		}

		
		public void ShowUi(long _winBet, Action _CallBack)
		{
			CallBack = _CallBack;
			LbWinScore.text = GameBase.ParseValue(_winBet, false);
			if(Anim)
			{
				AnimationClip clip = Anim.GetClip("BonusGame_Win_In");
				if(clip)
				{
					Anim.enabled = true;
					Anim.Play("BonusGame_Win_In");
				}
			}
		}
		
		
		public void HideUi()
		{
			if(!gameObject.activeSelf)
				return;
			
			// Stays zero without an Animation or outro clip, so deactivation is not delayed by an
			// animation.
			float time = 0;
			if(Anim)
			{
				AnimationClip clip = Anim.GetClip("BonusGame_Win_Out");
				if(clip)
				{
					Anim.enabled = true;
					Anim.Play("BonusGame_Win_Out");
					
					time = clip.length;
				}
			}
			// Drops an earlier pending hide so only the latest wait deactivates the panel.
			StopAllCoroutines();
			StartCoroutine(yieldHide(time));
		}
		
		IEnumerator yieldHide(float _time)
		{
			yield return new WaitForSeconds(_time);
			gameObject.SetActive(false);
		}
	}
}
