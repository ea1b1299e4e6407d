/*
 * Shows a round-result panel. Awake caches the close button, animation and labels by child path,
 * saves the scroll view's starting position and hides both score groups and the win object. Show
 * fills one of two score groups, chosen by whether the local user sits at the given station. It
 * then passes the per-player arrays to ReSetPlayerBank, which resets the scroll view and has
 * UpdateRecord refill pooled UIJSPlayerItem rows. Hide plays an optional clip, then a coroutine
 * deactivates the panel after the clip's length.
 */
using System.Collections;
using System.Collections.Generic;
using Common;
using UnityEngine;

namespace _306
{
	public class UIJiesuan : MonoBehaviour
	{
		private UIButton BtnClose;

		private Animation Anim;
		/// <summary>
		/// Turned on by Show only for a positive local result, and turned off again when the hide
		/// coroutine finishes.
		/// </summary>
		private GameObject GoWinObj;

		private GameObject GoUsZhuang;
		private UILabel LbUsZhuangName;
		private UILabel LbUsZhuangWinMoney;
		private UILabel LbUsZhuangLoseMoney;
		private UISprite IconUsZhuangLoseOrWin;

		/// <summary>
		/// Shown when the local user isn't at the given station; this group under Score_Group0
		/// holds both the Zhuang labels and the UsXian labels declared below.
		/// </summary>
		private GameObject GoUsXian;
		private UILabel LbZhuangName;
		private UILabel LbZhuangWinMoney;
		private UILabel LbZhuangLoseMoney;
		private UISprite IconZhuangLoseOrWin;

		private UILabel LbUsXianName;
		private UILabel LbUsXianWinMoney;
		private UILabel LbUsXianLoseMoney;
		private UISprite IconUsXianLoseOrWin;

		private GameObject ItemParent;
		private GameObject Obj_Pos;
		private GameObject Obj_Iterm;
		private Vector3 mViewPos;
		/// <summary>
		/// Row pool reused by index; it only grows, and rows past the current count are left
		/// inactive.
		/// </summary>
		private List<UIJSPlayerItem> listLDIterm = new List<UIJSPlayerItem>();
		/// <summary>
		/// Number of leading entries UpdateRecord reads from the station and amount arrays, which
		/// are read in parallel by index.
		/// </summary>
		private int mPlayerCount = 0xff;
		private byte[] mMaxPlayerStation = new byte[5];
		private long[] mMaxPlayerSouce = new long[5];

		private void Awake()
		{
			BtnClose = UICommonHelp.FindChildByName<UIButton>(transform.gameObject, "UIGroup/BtnClose");
			// Only the close button is null-checked; every other lookup dereferences its result,
			// so those children must exist in the prefab.
			if (BtnClose)
			{
				EventDelegate.Set(BtnClose.onClick, () => Hide());
			}

			Anim = transform.GetComponent<Animation>();
			GoWinObj = UICommonHelp.FindChildByName(gameObject, "Big_Win").gameObject;

			GoUsZhuang = UICommonHelp.FindChildByName(gameObject, "UIGroup/Score_Group1").gameObject;
			LbUsZhuangName = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "UIGroup/Score_Group1/IconBox_Zhuang/Label_Name");
			LbUsZhuangWinMoney = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "UIGroup/Score_Group1/IconBox_Zhuang/Label_Win");
			LbUsZhuangLoseMoney = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "UIGroup/Score_Group1/IconBox_Zhuang/Label_Lose");
			IconUsZhuangLoseOrWin = UICommonHelp.FindChildByName<UISprite>(transform.gameObject, "UIGroup/Score_Group1/IconBox_Zhuang/Icon_LossOrWin_Target");

			GoUsXian = UICommonHelp.FindChildByName(gameObject, "UIGroup/Score_Group0").gameObject;
			LbZhuangName = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "UIGroup/Score_Group0/IconBox_Zhuang/Label_Name");
			LbZhuangWinMoney = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "UIGroup/Score_Group0/IconBox_Zhuang/Label_Win");
			LbZhuangLoseMoney = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "UIGroup/Score_Group0/IconBox_Zhuang/Label_Lose");
			IconZhuangLoseOrWin = UICommonHelp.FindChildByName<UISprite>(transform.gameObject, "UIGroup/Score_Group0/IconBox_Zhuang/Icon_LossOrWin_Target");

			LbUsXianName = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "UIGroup/Score_Group0/IconBox_Xian/Label_Name");
			LbUsXianWinMoney = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "UIGroup/Score_Group0/IconBox_Xian/Label_Win");
			LbUsXianLoseMoney = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "UIGroup/Score_Group0/IconBox_Xian/Label_Lose");
			IconUsXianLoseOrWin = UICommonHelp.FindChildByName<UISprite>(transform.gameObject, "UIGroup/Score_Group0/IconBox_Xian/Icon_LossOrWin_Target");

			Obj_Pos = UICommonHelp.FindChildByName(gameObject, "UIGroup/ScrollView_Player").gameObject;
			ItemParent = UICommonHelp.FindChildByName(gameObject, "UIGroup/ScrollView_Player/Grid").gameObject;
			Obj_Iterm = UICommonHelp.FindChildByName(gameObject, "UIGroup/ScrollView_Player/Item_Player").gameObject;

			// Saved once so each refill can put the scroll view back at its starting position. The
			// clip offset is set to the negated world x alongside it, and ReSetPlayerBank repeats
			// the same pair of steps.
			mViewPos = Obj_Pos.transform.localPosition;
			Obj_Pos.GetComponent<UIPanel>().clipOffset = new Vector2(-Obj_Pos.transform.position.x, 0f);

			InstanceHide();
		}

		void InstanceHide()
		{
			GoWinObj.SetActive(false);

			GoUsZhuang.SetActive(false);
			GoUsXian.SetActive(false);
		}
		public void ReSetPlayerBank(int mplayCount, byte[] station, long[] source)
		{
			Obj_Pos.transform.localPosition = mViewPos;
			Obj_Pos.GetComponent<UIPanel>().clipOffset = new Vector2(-Obj_Pos.transform.position.x, 0f);

			mMaxPlayerStation = new byte[5];
			mMaxPlayerSouce = new long[5];

			mPlayerCount = mplayCount;
			mMaxPlayerStation = station;
			mMaxPlayerSouce = source;

			UpdateRecord();
		}

		/// <summary>
		/// Example: with three pooled rows, index 1 reactivates the existing row, while index 3
		/// clones the template under the grid, adds and inits a UIJSPlayerItem and appends it. New
		/// rows are appended rather than placed at nIndex, so indices past the pool must come in
		/// ascending order.
		/// </summary>
		UIJSPlayerItem GetLDItermObj(int nIndex)
		{
			if (nIndex < listLDIterm.Count)
			{
				listLDIterm[nIndex].gameObject.SetActive(true);
				return listLDIterm[nIndex];
			}
			GameObject obj = GameObject.Instantiate(Obj_Iterm) as GameObject;
			obj.name = "iterm" + nIndex;
			obj.SetActive(true);
			obj.transform.parent = ItemParent.transform;
			obj.transform.position = Vector3.zero;
			obj.transform.localScale = Vector3.one;
			ItemParent.GetComponent<UIGrid>().Reposition();
			UIJSPlayerItem LdIterm = obj.AddComponent<UIJSPlayerItem>();
			LdIterm.Init();
			listLDIterm.Add(LdIterm);

			return LdIterm;
		}

		public void UpdateRecord()
		{
			int num = mPlayerCount - 1;
			// Hiding every row first keeps rows from a longer earlier list hidden.
			for (int i = 0; i < listLDIterm.Count; i++)
			{
				listLDIterm[i].gameObject.SetActive(false);
			}

			// num is mPlayerCount - 1, so a count of 3 fills rows 0 to 2 and a count of 0 fills
			// none.
			for (int i = 0; i <= num; i++)
			{
				var InfoUser = GameManager.Instance.GetUserByStation(mMaxPlayerStation[i]);
				// When no user is found for a station, its row stays hidden from the pass above
				// and the station is logged.
				if (InfoUser != null)
				{
					UIJSPlayerItem mItem = GetLDItermObj(i);
					if (mItem != null)
					{
						mItem.ReSetInstance(i, InfoUser.szNickName, mMaxPlayerSouce[i]);
					}
				}
				else
				{
					LogUtility.Log(false, "玩家为空！" + mMaxPlayerStation[i]);
				}
			}
		}

		public void Show(long myWinLose, long zhuangWinLose, int zhuangStation, byte[] playerStation, long[] playerwinSource, int PlayerCount)
		{
			if (myWinLose > 0 && !GoWinObj.activeSelf)
			{
				GoWinObj.SetActive(true);
			}
			if (zhuangStation != CommonBase.MyUserInfo.iDeskStation)
			{
				GoUsZhuang.SetActive(false);
				GoUsXian.SetActive(true);
				LbZhuangWinMoney.text = GameBase.ParseValue(zhuangWinLose);

				var InfoUser = GameManager.Instance.GetUserByStation(zhuangStation);
				if (InfoUser != null)
				{
					LbZhuangName.text = InfoUser.szNickName;
				}
				else
				{
					LogUtility.Log(false, "玩家为空！" + zhuangStation);
				}

				// Zero counts as a win: 0 shows the win label as "+" plus the parsed value, while
				// -500 hides it and shows the lose label with ParseValue's text for -500.
				if (zhuangWinLose >= 0)
				{	   
					LbZhuangLoseMoney.gameObject.SetActive(false);
					LbZhuangWinMoney.gameObject.SetActive(true);
					LbZhuangWinMoney.text = "+" + GameBase.ParseValue(zhuangWinLose);
				}
				else
				{
					LbZhuangWinMoney.gameObject.SetActive(false);
					LbZhuangLoseMoney.gameObject.SetActive(true);
					LbZhuangLoseMoney.text = GameBase.ParseValue(zhuangWinLose);
				}


				LbUsXianWinMoney.text = GameBase.ParseValue(myWinLose);
				LbUsXianName.text = CommonBase.MyUserInfo.szNickName;
				if (myWinLose >= 0)
				{
					LbUsXianWinMoney.gameObject.SetActive(true);
					LbUsXianLoseMoney.gameObject.SetActive(false);
					LbUsXianWinMoney.text = "+" + GameBase.ParseValue(myWinLose);
				}
				else
				{
					LbUsXianWinMoney.gameObject.SetActive(false);
					LbUsXianLoseMoney.gameObject.SetActive(true);
					LbUsXianLoseMoney.text = GameBase.ParseValue(myWinLose);
				}
			}
			else
			{
				// Local user is at zhuangStation: GoUsZhuang shows the local name, and myWinLose
				// decides which label is shown and what it says.
				GoUsZhuang.SetActive(true);
				GoUsXian.SetActive(false);

				LbUsZhuangWinMoney.text = GameBase.ParseValue(zhuangWinLose);
				LbUsZhuangName.text = CommonBase.MyUserInfo.szNickName;
				if (myWinLose >= 0)
				{
                    LbUsZhuangLoseMoney.gameObject.SetActive(false);
					LbUsZhuangWinMoney.gameObject.SetActive(true);
					LbUsZhuangWinMoney.text = "+" + GameBase.ParseValue(myWinLose);
				}
				else
				{
					LbUsZhuangWinMoney.gameObject.SetActive(false);
					LbUsZhuangLoseMoney.gameObject.SetActive(true);
					LbUsZhuangLoseMoney.text = GameBase.ParseValue(myWinLose);
				}
			}

			// The player list is refilled after the score groups, resetting the scroll view each
			// time Show runs.
			ReSetPlayerBank(PlayerCount, playerStation, playerwinSource);

			// The clip plays only if the Animation component and a "Show" clip exist; the panel is
			// activated either way.
			if (Anim)
			{
				AnimationClip action = Anim.GetClip("Show");
				if (action)
				{
					Anim.enabled = true;
					Anim.Play("Show");
				}
			}
			gameObject.SetActive(true);
		}

		public void Hide()
		{
			if (!gameObject.activeSelf)
			{
				return;
			}
			float length = 0;
			if (Anim)
			{
				AnimationClip action = Anim.GetClip("Hide");
				if (action)
				{
					Anim.enabled = true;
					Anim.Play("Hide");
					length = action.length;
				}
			}
			// Stopping coroutines first cancels a hide already pending, so only the latest call
			// schedules deactivation. With no "Hide" clip, length stays 0 and no animation is
			// waited for.
			StopAllCoroutines();
			StartCoroutine(yieldHide(length));
		}

		IEnumerator yieldHide(float time)
		{
			//等待动画完毕
			yield return new WaitForSeconds(time);

			UICommonHelp.SetActiveStatus(false, GoWinObj);

			gameObject.SetActive(false);
		}
	}
}
