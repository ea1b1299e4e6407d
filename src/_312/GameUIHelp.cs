/*
 * Runs a paged help panel with children Page_1 to Page_PageCount under UI_Group and keeps only the
 * current page active. The buttons and horizontal drags all call ShowHelpPage, which keeps the
 * page within 1..PageCount and disables the button at either end. Hide plays an optional clip and
 * deactivates the object when it ends.
 */
using UnityEngine;
using System.Collections;
using Common;

namespace _312
{
	public class GameUIHelp : MonoBehaviour
	{
		private UIButton UIBtn_BackMain;
		private UIButton UIBtn_NextPage;
		private UIButton UIBtn_PrePage;
		private Animation Anim;
		private int mCurHelpPage = 0;
		/// <summary>
		/// Awake and ShowHelpPage look up every index from 1 to this value, so it must match the
		/// number of Page_N children.
		/// </summary>
		private int PageCount = 5;
		private float iPressStartX = 0;
		private float iPressEndX = 0;
		/// <summary>
		/// Minimum horizontal drag, in screen pixels, before a release counts as a page swipe.
		/// </summary>
		private float iPressdDistance = 30;
	
	
		void Awake()
		{
			UIBtn_BackMain = UICommonHelp.FindChildByName<UIButton>(this.transform.gameObject, "UI_Group/Button_Back");
			EventDelegate.Set(UIBtn_BackMain.onClick, Hide);
			
			UIBtn_NextPage = UICommonHelp.FindChildByName<UIButton>(this.transform.gameObject, "UI_Group/Button_Next");
			EventDelegate.Set(UIBtn_NextPage.onClick, OnBtnNextPage);
			
			UIBtn_PrePage = UICommonHelp.FindChildByName<UIButton>(this.transform.gameObject, "UI_Group/Button_Pre");
			EventDelegate.Set(UIBtn_PrePage.onClick, OnBtnPrePage);
			
			Anim = gameObject.GetComponent<Animation>();
			
			for(int i = 1; i <=PageCount; i++)
			{
				GameObject go = gameObject.transform.Find("UI_Group/Page_" + i).gameObject;
				
				if(i == 1)
				{
					go.SetActive(true);
				}
				else
				{
					go.SetActive(false);
				}
			}
			
			gameObject.SetActive(true);
			// mCurHelpPage is still 0 here, so the panel opens on page 1 and the branch below
			// disables the previous button.
			if(mCurHelpPage == 0)
			{
				mCurHelpPage = 1;
			}			
			
			if(mCurHelpPage == 1)
			{
				UIBtn_PrePage.isEnabled = false;
				UIBtn_NextPage.isEnabled = true;
			}
			else
			{
				UIBtn_PrePage.isEnabled = true;
				UIBtn_NextPage.isEnabled = false;		
			}

			// An increment of 0 skips both branches, so this only re-activates the current page.
			ShowHelpPage(0);
		}
		
		public void Show()
		{
			if(Anim)
			{
				AnimationClip clip = Anim.GetClip("Show");
				if(clip)
				{
					Anim.enabled = true;
					Anim.Play("Show");
				}
			}
			
		}
		
		public void Hide()
		{
			if(!gameObject.activeSelf)
				return;
			
			float time = 0;
			if(Anim)
			{
				AnimationClip clip = Anim.GetClip("Hide");
				if(clip)
				{
					Anim.enabled = true;
					Anim.Play("Hide");
					
					time = clip.length;
				}
			}
			StopAllCoroutines();
			StartCoroutine(yieldHide(time));
		}
		
		IEnumerator yieldHide(float _time)
		{
			yield return new WaitForSeconds(_time);
			gameObject.SetActive(false);
		}
		
		private void ShowHelpPage(int Inc)
		{
			GameObject go = gameObject.transform.FindChild("UI_Group/Page_" + mCurHelpPage).gameObject;
			go.SetActive(false);
			
			if(Inc < 0 )
			{
				// A step below page 1 is dropped: from page 1 with -1 the sum is 0, so the page
				// stays at 1. Landing exactly on 1 moves the page and disables the previous
				// button.
				if(mCurHelpPage + Inc <= 1)
				{
					if(mCurHelpPage + Inc == 1)
					{
						UIBtn_PrePage.isEnabled = false;
						mCurHelpPage +=Inc;
					}						
				}
				else
				{
					mCurHelpPage +=Inc;
				}
				
				if(!UIBtn_NextPage.isEnabled)
				{
					UIBtn_NextPage.isEnabled = true;
				}
				
			}
			else if(Inc > 0)
			{
				// Mirrors the lower bound: from page 4 with +1 the sum equals PageCount (5), so
				// the page moves and next is disabled. From page 5 nothing changes.
				if(mCurHelpPage + Inc >= PageCount)
				{
					if(mCurHelpPage + Inc == PageCount)
					{
						UIBtn_NextPage.isEnabled = false;
						mCurHelpPage +=Inc;
					}
				}		
				else
				{
					mCurHelpPage +=Inc;
				}
				
				if(!UIBtn_PrePage.isEnabled)
				{
					UIBtn_PrePage.isEnabled = true;
				}
			}
			
			go = gameObject.transform.FindChild("UI_Group/Page_" + mCurHelpPage).gameObject;
			go.SetActive(true);
			
			// Deactivates every page except the current one.
			for(int i = 1; i <=PageCount; i++)
			{
				GameObject child_go = gameObject.transform.Find("UI_Group/Page_" + i).gameObject;
				
				if(i == mCurHelpPage)
				{
					child_go.SetActive(true);
				}
				else
				{
					child_go.SetActive(false);
				}
			}

		}
		
		private void OnBtnNextPage()
		{
			ShowHelpPage(1);
		}
		private void OnBtnPrePage()
		{
			ShowHelpPage(-1);
		}		
		
		private void OnPress(bool isPressed)//鼠标点击========================
		{
			
			if(isPressed)
			{//按下
				iPressStartX = UICamera.lastEventPosition.x;
			}
			else
			{//抬起
				iPressEndX = UICamera.lastEventPosition.x;
				// A drag to the right goes back and a drag to the left goes forward. For example,
				// press at x 100 and release at 150 gives 50 > 30, so the previous page is shown.
				if(iPressEndX - iPressStartX > iPressdDistance)
				{
					ShowHelpPage(-1);
				}
                if (iPressEndX - iPressStartX < -1 * iPressdDistance)
				{
                    ShowHelpPage(1);
				}
			}
			
		}
		
	}
}
