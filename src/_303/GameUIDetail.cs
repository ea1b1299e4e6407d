/*
 * Shows a detail panel of up to twelve bet rows plus totals, filled from a GameDetailData. Awake
 * caches the close button, twelve row objects found by child name and four summary labels, then
 * hides the panel and publishes itself through the static Instance. Show later writes the data
 * into those labels and makes the panel visible, and the close button hides it again.
 */
using Common;
using LitJson;
using UnityEngine;

namespace _303
{
	public class GameUIDetail : MonoBehaviour
	{
		/// <summary>
		/// Assigned only at the end of Awake, so it stays null until Awake has run.
		/// </summary>
		public static GameUIDetail Instance;
		UIButton BtnClose;
		UILabel Label_AllDown, Label_AllWin, Label_Win, Label_Lose;
		private Transform Detail_Team;

		private BetIterm[] mBetIterm;

		private void Awake()
		{
			Debug.LogError ("==========>>>>GameUIDetail Awake ");
			BtnClose = transform.FindChild ("UI_Group/BtnClose").GetComponent<UIButton> ();
			BtnClose.onClick.Add (new EventDelegate (OnBtnClose));
			Detail_Team = transform.FindChild ("UI_Group/Detail_Team");
			// Twelve rows match children named Item_0 through Item_11 under Detail_Team, and Show
			// relies on this same count.
			mBetIterm = new BetIterm[12];
			for (int i = 0; i < 12; i++) {
				mBetIterm [i] = new BetIterm (Detail_Team, "Item_" + i);
			}
			Label_AllDown = transform.FindChild ("UI_Group/Label_AllDown").GetComponent<UILabel> ();
			Label_AllWin = transform.FindChild ("UI_Group/Label_AllWin").GetComponent<UILabel> ();
			Label_Win = transform.FindChild ("UI_Group/Label_Win").GetComponent<UILabel> ();
			Label_Lose = transform.FindChild ("UI_Group/Label_Lose").GetComponent<UILabel> ();
			// The panel starts hidden, and only Show makes it visible.
			gameObject.SetActive (false);
			Instance = this;
		}

		void OnBtnClose()
		{
			gameObject.SetActive (false);
		}
			
		public void Show(GameDetailData detaidates)
		{
			// Stops at whichever is shorter, twelve or Data.Length; with five entries, rows 5 to
			// 11 keep whatever text an earlier Show left there.
			for (int i = 0; i < 12 && i < detaidates.Data.Length; i++) {
				mBetIterm [i].Label_Xian.text = GameBase.ParseValue (detaidates.Data [i].Note, true);
				// Each row shows one of two fixed texts, chosen by that entry's Win flag.
				mBetIterm [i].Label_Infor.text = detaidates.Data [i].Win ? "是" : "否";
				mBetIterm [i].Label_BeiLv.text = detaidates.Data [i].Point.ToString ();
			}
			Label_AllDown.text = GameBase.ParseValue (detaidates.Note, true);
			Label_AllWin.text = GameBase.ParseValue (detaidates.Win, true);
			// The sign of Real picks the result label: -300 goes to Label_Lose, while 0 or 300
			// goes to Label_Win, and the other label is hidden.
			if (detaidates.Real < 0) {
				Label_Lose.text = GameBase.ParseValue (detaidates.Real, true);
				Label_Lose.gameObject.SetActive (true);
				Label_Win.gameObject.SetActive (false);
			} else {
				Label_Win.text = GameBase.ParseValue (detaidates.Real, true);
				Label_Win.gameObject.SetActive (true);
				Label_Lose.gameObject.SetActive (false);
			}
			gameObject.SetActive (true);
		}

		/// <summary>
		/// Holds the three labels of one row, looked up under the child named by transname.
		/// </summary>
		public class BetIterm
		{
			public Transform transform;
			public UILabel Label_Xian, Label_Infor, Label_BeiLv;

			public BetIterm(Transform Detail_Team, string transname)
			{
				transform = Detail_Team.FindChild (transname);
				Label_Xian = transform.FindChild ("Label_Xian").GetComponent<UILabel> ();
				Label_Infor = transform.FindChild ("Label_Infor").GetComponent<UILabel> ();
				Label_BeiLv = transform.FindChild ("Label_BeiLv").GetComponent<UILabel> ();
			}
		}
	}
}
