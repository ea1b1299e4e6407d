/*
 * Shows prize-pool records as pooled UIPrizeItem rows under a UIGrid, with show and hide clips.
 * UpdateUI replaces listData and calls UpdateRecord, which fills rows through GetItermObj.
 * GetItermObj reuses rows in listIterm and clones the Player_Item template, found in Awake, only
 * when more rows are needed. HideUi plays the hide clip and deactivates the object once the clip's
 * length has passed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using _307;

namespace _307
{
	public class GameUIWinPool : MonoBehaviour
	{
		Animation Anim;
		GameObject ItemParent;
		GameObject Obj_Iterm;

		private Vector3 mViewPos;

		private List<UIPrizeItem> listIterm = new List<UIPrizeItem> ();
		private List<PoolPrizeInfo> listData = new List<PoolPrizeInfo>();
		void Awake()
		{
			Anim = GetComponent<Animation>();
			ItemParent = Common.UICommonHelp.FindChildByName (gameObject, "UI_Group/Grid").gameObject;
			Obj_Iterm = Common.UICommonHelp.FindChildByName (gameObject, "UI_Group/Player_Item").gameObject;
		}

		public void UpdateRecord()
		{
			// With fewer than six entries every pooled row is hidden first, and the loop below
			// reactivates only the rows it fills; an empty list leaves all rows hidden.
			int nLength = listData.Count - 1;
			if (nLength < 5)
			{
				for (int i = 0; i < listIterm.Count; i++)
				{
					listIterm[i].gameObject.SetActive(false);
				}
			}
			// Data is written in reverse order: with three entries, row 0 gets listData[2] and row
			// 2 gets listData[0].
			for (int i = nLength; i >= 0; i--)
			{
				UIPrizeItem item = GetItermObj(nLength - i);
				item.SetInfo(listData[i]);
			}
		}
	
		private UIPrizeItem GetItermObj(int nIndex)
		{
			if (nIndex < listIterm.Count)
			{
				listIterm[nIndex].gameObject.SetActive(true);
				listIterm[nIndex].gameObject.name = "iterm" + nIndex.ToString();
				return listIterm[nIndex] ;
			}
			else
			{
				// A new row clones the template, joins the grid and gets a fresh UIPrizeItem, and
				// Reposition lays the grid out again.
				GameObject obj = GameObject.Instantiate(Obj_Iterm) as GameObject;
				obj.name = "iterm" + nIndex.ToString();
				obj.SetActive(true);
				obj.transform.parent = ItemParent.transform;
				obj.transform.position = Vector3.zero;
				obj.transform.localScale = Vector3.one;
				ItemParent.GetComponent<UIGrid>().Reposition();
				UIPrizeItem script = obj.AddComponent<UIPrizeItem>();
				listIterm.Add(script);
				return script;
			}
		}

		public void ShowUi()
		{
			if (Anim)
			{
				AnimationClip clip = Anim.GetClip("JiangChi_Show");
				if (clip)
				{
					Anim.enabled = true;
					Anim.Play("JiangChi_Show");
				}
			}
		}

        public void UpdateUI(List<PoolPrizeInfo> ListInfo)
        {
            listData.Clear();
            listData.AddRange(ListInfo);
            UpdateRecord();
        }

        public void HideUi()
		{
            if (!gameObject.activeSelf)
            {
                return;
            }
			float tem = 0f;
			if (Anim)
			{
				AnimationClip clip = Anim.GetClip("JiangChi_Hide");
				if (clip)
				{
					Anim.enabled = true;
					Anim.Play("JiangChi_Hide");
					tem = clip.length;
				}
			}
			// Cancels any pending hide so only the latest delay applies; with no hide clip the
			// delay is 0.
			StopAllCoroutines();
			StartCoroutine(yieldHide(tem));
		}

		private IEnumerator yieldHide(float time)
		{
            yield return new WaitForSeconds(time);
            gameObject.SetActive(false);
		}
	}
}
