/*
 * Message box whose OK button runs an optional confirm action and then asks GameManager to destroy
 * the box. OnDestroy unloads its asset bundle.
 */
using UnityEngine;
namespace _205
{
	public class UIShowBox : MonoBehaviour
	{
		public UILabel UILbl_NoteMsg;
		
		public UIButton NGUIBtn_OK;

		public AssetBundle assetBundle;

		void Start ()
		{
		}
		
		/// <summary>
		/// 回调提示框,参数(回调，提示信息，是否提示点一个确定)
		/// </summary>
		/// <param name="msg">Message.</param>
		public void ShowBoxMsg(string msg,System.Action confirmEvent,bool isOnlyConfirm)
		{
			// EventDelegate.Set replaces any earlier OK handler, so only the action from the
			// latest call runs.
			EventDelegate.Set(NGUIBtn_OK.onClick,()=>{
				if(confirmEvent!=null)
				{
					confirmEvent();
				}
				OnBtnClosePress();
			});
			UILbl_NoteMsg.text = msg;
		}
		
		private void OnBtnClosePress()
		{
			GameManager.Instance.DestroyGameObject(gameObject);
		}

		void OnDestroy()
		{
			if (assetBundle != null) 
			{
				assetBundle.Unload (true);
				assetBundle = null;
			}
		}
	}
}
