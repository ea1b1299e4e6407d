/*
 * Drives a pool panel that shows a money amount, three percentage labels and a scrolling list of
 * records. UpdateUI copies the given records into listData, and UpdateRecord writes them in
 * reverse list order into pooled row objects that GetItermObj creates on demand. After each refill
 * the scroll view is put back at its starting position. ShowUi and HideUi play optional show and
 * hide clips; HideUi deactivates the object through a coroutine once the hide clip's length has
 * passed. Pressing close disables the close button until ShowUi enables it again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Common;

namespace _303
{
	public class GameUIJiangChi : MonoBehaviour
	{
		UIButton BtnClose;
		Animation Anim;
		UILabel LbJiangChiMoney;
		/// <summary>
		/// Filled in Awake from Label_0 to Label_2, and SetPlane writes into them in reverse order.
		/// </summary>
		UILabel[] LbPoints = new UILabel[3];
		GameObject ItemParent;
		GameObject Obj_Pos;
		GameObject Obj_Iterm;
		/// <summary>
		/// The scroll view's starting position, to which UpdateUI returns the view after each
		/// refill.
		/// </summary>
		Vector3 mViewPos;
		List<UIPlayerInfo> listIterm = new List<UIPlayerInfo> ();
		List<JiangChiInfo> listData = new List<JiangChiInfo> ();

		// Use this for initialization
		void Awake ()
		{
			Anim = GetComponent<Animation> ();
			BtnClose = UICommonHelp.FindChildByName<UIButton>(this.transform.gameObject, "Black_BoxCollider");
			EventDelegate.Set (BtnClose.onClick, new EventDelegate.Callback (this.OnPressClose));

			for (int i = 0; i < 3; i++) {
				LbPoints [i] = UICommonHelp.FindChildByName<UILabel> (this.transform.gameObject, "UI_Group/PaiXing_Team/Label_" + i, false);
			}


			LbJiangChiMoney = UICommonHelp.FindChildByName<UILabel> (this.transform.gameObject, "UI_Group/Label_JiangChi");
			Obj_Pos = UICommonHelp.FindChildByName (this.transform.gameObject, "UI_Group/Rank_Team/Rank_ScrollView").gameObject;
			ItemParent = UICommonHelp.FindChildByName (this.transform.gameObject, "UI_Group/Rank_Team/Rank_ScrollView/Grid").gameObject;
			Obj_Iterm = UICommonHelp.FindChildByName (this.transform.gameObject, "UI_Group/Rank_Team/Rank_ScrollView/Player_Item").gameObject;
			mViewPos = Obj_Pos.transform.localPosition;
			// The clip offset is the negation of the panel's x position (an x of 20 gives -20),
			// the same pairing UpdateUI reapplies after resetting the position.
			Obj_Pos.GetComponent<UIPanel> ().clipOffset = new Vector2 (-Obj_Pos.transform.localPosition.x, 0);
		}

		public void SetPlane (int[] points)
		{
			for (int i = 0; i < points.Length; i++) {
				if (i < LbPoints.Length) {
					// Reverses the order: with points {10, 20, 30}, Label_0 shows 30%, Label_1 20%
					// and Label_2 10%.
					LbPoints [i].text = points [2 - i] + "%";
				}
			}
		}

		//刷新送彩金记录////////////////////////////////////////////////
		public void UpdateRecord ()
		{
			int index = listData.Count - 1;
			// Pooled rows are hidden before refilling when there are fewer records than rows.
			if (listData.Count < listIterm.Count) {
				// When there are at least as many records as rows, GetItermObj reuses and
				// reactivates every existing row, so none needs hiding.
				for (int i = 0; i < listIterm.Count; i++) {
					listIterm [i].gameObject.SetActive (false);
				}
			}
			// Walks the records from last to first while rows are requested in ascending order;
			// with three records, rows 0, 1 and 2 show records 2, 1 and 0.
			for (int i = index; 0 <= i; i--) {
				UIPlayerInfo iterm = GetItermObj (index - i);
				iterm.SetInfo (listData [i]);
			}
		}

		UIPlayerInfo GetItermObj (int nIndex)
		{
			// Rows are reused by position, and a reused row is reactivated and renamed to match
			// its slot.
			if (nIndex < listIterm.Count) {
				listIterm [nIndex].gameObject.SetActive (true);
				listIterm [nIndex].gameObject.name = "iterm" + nIndex;
				return listIterm [nIndex];
			}
			// Past the pool, a copy of the template row goes under the grid and gets a new
			// UIPlayerInfo. Its listIterm index equals nIndex because rows are requested in order
			// 0, 1, 2.
			GameObject goItem = GameObject.Instantiate<GameObject> (Obj_Iterm);
			goItem.name = "iterm" + nIndex;
			goItem.SetActive (true);
			goItem.transform.parent = ItemParent.transform;
			goItem.transform.position = Vector3.zero;
			goItem.transform.localScale = Vector3.one;
			ItemParent.GetComponent<UIGrid> ().Reposition ();
			UIPlayerInfo playerInfo = goItem.AddComponent <UIPlayerInfo>();
			listIterm.Add (playerInfo);
			return playerInfo;
		}

		void OnPressClose ()
		{
			// Stays disabled until ShowUi enables it again.
			BtnClose.enabled = false;
			HideUi ();
		}

		public void ShowUi (long poolMoney)
		{
			LbJiangChiMoney.text = GameBase.ParseValue (poolMoney, true);
			BtnClose.enabled = true;
			// The animation and its clip are both optional; without them only the amount and the
			// button change.
			if (Anim) {
				AnimationClip clipAni = Anim.GetClip ("JiangChi_Show");
				if (clipAni) {
					Anim.enabled = true;
					Anim.Play ("JiangChi_Show");
				}
			}
		}

		public void UpdatePoolData (long poolMoney)
		{
			LbJiangChiMoney.text = GameBase.ParseValue (poolMoney, true);
		}

		public void UpdateUI (List<JiangChiInfo> ListInfo)
		{
			listData.Clear ();
			listData.AddRange (ListInfo);
			UpdateRecord ();
			Obj_Pos.transform.localPosition = mViewPos;
			Obj_Pos.GetComponent<UIPanel> ().clipOffset = new Vector2 (-Obj_Pos.transform.localPosition.x, 0);
		}

		public void HideUi ()
		{
			// An object that is already inactive has nothing to hide, so no coroutine is started.
			if (!this.gameObject.activeSelf) {
				return;
			}
			float time = 0;
			if (Anim) {
				AnimationClip clipAni = Anim.GetClip ("JiangChi_Hide");
				if (clipAni) {
					Anim.enabled = true;
					Anim.Play ("JiangChi_Hide");
					// The wait equals the hide clip's length, or 0 when no clip exists.
					time = clipAni.length;
				}
			}
			// Only the latest hide request stays pending, though this also stops any other
			// coroutine on this component.
			StopAllCoroutines ();
			StartCoroutine (yieldHide (time));
		}

		IEnumerator yieldHide (float time)
		{
			yield return new WaitForSeconds (time);
			this.gameObject.SetActive (false);
		}
	}
}
