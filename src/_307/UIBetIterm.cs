/*
 * A bet button whose labels show this player's bet and the total bet. It sends RequestXiaZhu for
 * its index, set by Init, once on release and repeatedly while held.
 */
using UnityEngine;


namespace _307
{
	public class UIBetIterm : MonoBehaviour
	{
		public UILabel LbBet;
		public UILabel LbAllBet;
		private int mIndex = 0;
		private bool mPress = false;
		private float mCurTime = 0f;
		private float mPressTime = 0.22f;
		private  int mFlag=1;
		/// <summary>
		/// Both bet setters format the value with GameBase.ParseValue and hide the label when the
		/// value is zero or negative.
		/// </summary>
		public long mBet{
			set{
				if (null != LbBet) {
					LbBet.text = GameBase.ParseValue(value,false);
					if (value > 0) {
						LbBet.gameObject.SetActive(true);
					}
					else {
						LbBet.gameObject.SetActive(false);
					}
				}
			}
		}
		//总
		public long mTatolBet{
			set{
				if (null != LbAllBet) {
					LbAllBet.text = GameBase.ParseValue(value,false);

					if (value > 0) {
						LbAllBet.gameObject.SetActive(true);
					}
					else {
						LbAllBet.gameObject.SetActive(false);
					}
				}
			}
		}

		public bool mEnable{
			set{
				GetComponent<UIButton>().isEnabled = value;
			}
		}
				
		void Start()
		{
			LbBet = Common.UICommonHelp.FindChildByName<UILabel> (gameObject, "LbBet", false);
			LbBet.text = "0";
			LbAllBet = Common.UICommonHelp.FindChildByName<UILabel> (gameObject, "LbAllBet", false);
			LbAllBet.text = "0";
		}

		void Update()
		{
			// While the button is held, a request fires every 0.22 seconds: holding for half a
			// second sends two here, plus one more on release.
			if (mPress)
			{
				mCurTime += Time.deltaTime;
				if (mPressTime <= mCurTime)
				{
					GameUIManager.Instance.RequestXiaZhu(mIndex,mFlag);
					mCurTime = 0f;
				}
			}
		}

		public void Init(int nIndex)
		{
			mIndex = nIndex;
		}

		void OnPress(bool bPress)
		{
			mPress = bPress;

			if (mPress)
			{
				mCurTime = 0f;
			}
			else{
				mCurTime = 0f;
				GameUIManager.Instance.RequestXiaZhu(mIndex,mFlag);
			}
		}
	}
}
