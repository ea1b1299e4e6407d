/*
 * Shows a panel, hidden by default, warning that carried gold is below a betting minimum, with a
 * button that opens recharge through CshapTolLua.
 */
using UnityEngine;

namespace _302{
	public class GameUIRecharge : MonoBehaviour
	{
		public static GameUIRecharge Instance;
		UIButton BtnRecharge;
		UILabel Label_Tips;
		// Use this for initialization
		void Awake () {
			BtnRecharge=transform.FindChild("BtnRecharge").GetComponent<UIButton>();
			Label_Tips=transform.FindChild("Label_Tips").GetComponent<UILabel>();
			BtnRecharge.onClick.Add(new EventDelegate(OpenRecharge));
			// Instance stays null until Awake runs, which needs the object to be active at start;
			// the panel then hides itself until Show is called.
			Instance=this;
			gameObject.SetActive(false);
		}
		public void Show(long MinMoney){
			Label_Tips.text=string.Format("当前携带金币不足{0}，无法下注！",GameBase.ParseValue(MinMoney,false));
			gameObject.SetActive(true);
		}
		public void Hide(){
			gameObject.SetActive(false);
		}
		void OpenRecharge(){
			CshapTolLua.OpenRecharge (null);
		}
		
	}
}
