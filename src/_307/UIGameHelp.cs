/*
 * A help panel that shows the service-fee percentage passed to ShowUi and hides itself when its
 * close button is clicked.
 */
using UnityEngine;
using System.Collections;

namespace _307
{
	public class UIGameHelp : MonoBehaviour
	{
		private UIButton BtnClose;

		private UILabel LbTixTip;

		void Awake()
		{
			LbTixTip = Common.UICommonHelp.FindChildByName<UILabel> (gameObject, "UIGroup/Label_Tips");
			BtnClose = Common.UICommonHelp.FindChildByName<UIButton> (gameObject, "UIGroup/BtnClose");
			EventDelegate.Set (BtnClose.onClick, OnBtnClosePress);
		}

		public void ShowUi(int iTax)
		{
			SetTax (iTax);
			gameObject.GetComponent<Animation>().Play("Show");
		}

		private void OnBtnClosePress()
		{

			gameObject.GetComponent<Animation> ().Play ("Hide");
			StartCoroutine (HideUI ());
		}

		/// <summary>
		/// Deactivation waits a fixed one second after the Hide clip starts, not the clip's length.
		/// </summary>
		IEnumerator HideUI()
		{
			yield return new WaitForSeconds(1.0f);
			gameObject.SetActive (false);
		}

		public void SetTax(int iTax)
		{
			// A tax of zero or below hides the tip label.
			if (iTax > 0)
			{
				LbTixTip.gameObject.SetActive(true);
				LbTixTip.text = "本场次收取" + iTax + "%的服务费用于奖金的生成." ;

			}
			else
				LbTixTip.gameObject.SetActive(false);
		}
	}
}
