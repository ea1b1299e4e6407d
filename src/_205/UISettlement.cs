/*
 * Settlement panel that shows the winnings, the player's total and per-fish catch counts, and
 * closes itself after a 20-second countdown. Start binds Continue and Close to a reverse fade that
 * ends in destruction through GameManager, and binds Exit to quitting the game. It also publishes
 * ReSetMyMoney so other code can refresh the total while the panel exists; OnDestroy clears it and
 * unloads the asset bundle.
 */
using UnityEngine;

namespace _205
{
	public class UISettlement : MonoBehaviour
	{
		public UILabel[] UILbl_FishJieSuan;
		
		public UILabel UILbl_CloseTime;
		
		public UILabel UILbl_WinMoney;
		
		public UILabel UILbl_MyMoney;
		
		public UILabel UILbl_Waiting;
		
		public UIButton UIBtn_Continue;
		
		public UIButton UIBtn_Exit;
		
		public UIButton UIBtn_Close;
		
		private int CloseTime = 20;

		public AssetBundle assetBundle;

		void Start () 
		{
			UILbl_CloseTime.text = CloseTime.ToString();
			// Calls InvokeClose every second, starting one second after Start.
			InvokeRepeating("InvokeClose", 1, 1);
			
			EventDelegate.Set(UIBtn_Continue.onClick,OnBtnContinue);
			EventDelegate.Set(UIBtn_Exit.onClick,OnBtnExitGame);
			EventDelegate.Set(UIBtn_Close.onClick,OnBtnContinue);
			ReSetMyMoney = ReSetMyMoney_;
		}
		//回调
		public static mydelegate ReSetMyMoney = null;

		void OnDestroy()
		{
			ReSetMyMoney = null;
			if (assetBundle != null) 
			{
				assetBundle.Unload (true);
				assetBundle = null;
			}
		}


		void InvokeClose()
		{
			// Starting from 20, the label reaches 0 on the 20th call and the panel closes on the
			// 21st.
			if (CloseTime <= 0)
			{
				CancelInvoke("InvokeClose");
				OnBtnContinue();
			}
			else
			{
				CloseTime--;
				UILbl_CloseTime.text = CloseTime.ToString();
			}			
		}
		
		public void ShowInfo(long winMoney,long mytotalMoney, uint[] settleInfos)
		{
			UILbl_WinMoney.text = GameBase.ParseValue(winMoney);
			UILbl_MyMoney.text = GameBase.ParseValue(mytotalMoney);
			UILbl_Waiting.gameObject.SetActive(false);
			// Stops at the shorter of the two arrays, so extra counts or extra labels are ignored.
			for(int i=0; i<settleInfos.Length && i<UILbl_FishJieSuan.Length; i++)
			{
				UILbl_FishJieSuan[i].text = "x"+settleInfos[i].ToString();
			}
		}
		private void ReSetMyMoney_(long mytotalMoney)
		{
			UILbl_MyMoney.text = GameBase.ParseValue(mytotalMoney);
		}
		
		public void OnBtnClose()
		{
			GameManager.Instance.DestroyGameObject(gameObject);
		}
		
		private void OnBtnExitGame()
		{
			GameManager.Instance.GameBase_QuitGame();
		}
		
		private void OnBtnContinue()
		{
			TweenAlpha ta = GetComponent<TweenAlpha>();
			// Assumes a TweenAlpha on this object; it is used without a null check.
			ta.PlayReverse();
			ta.SetOnFinished(OnBtnClose);
		}
	}
}
