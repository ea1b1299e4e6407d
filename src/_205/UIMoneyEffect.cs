/*
 * Animates a stack of coins growing at a player's gun, then shows the total in a label inside a
 * colored box. InitData resets the state and turns rateNum into a stack height, counted in 6-unit
 * rows and capped at 30. Update grows the stack at MoveSpeed units per second until that row count
 * is reached, then swaps the animation layer for the label. HideObject starts the fade; when it
 * finishes, the effect disables itself and calls back into the owning UIPlayerGroup.
 */
using UnityEngine;

namespace _205
{
	public class UIMoneyEffect : MonoBehaviour 
	{
		public UILabel UILbl_Money;
		public UISprite UISprite_MoneyBox;
		public UISprite UISprite_Money;
		public Transform Trans_MoneyAnimation;
		
		private bool IsStartMove = false;//是否开始移动
		private bool IsUp;//显示在炮台上面还是显示在炮台下面
		private float MoveSpeed = 150; //上升速度
		private float CurrentY = 0;//当前的上升距离
		private int CurrentRateNum = 0;//当前的上涨数量
		private int TotalRateNum;//总共的上涨数量

		private long TotalMoneyNum = 0;//总分数

		private UIPlayerGroup PlayerGun_ = null;//炮塔
		void Awake()
		{
			UILbl_Money.gameObject.SetActive(false);//默认隐藏起来
		}

		/// <summary>
		///设置UILabelHUD的深度
		/// </summary> 
		public void SetDepth(int depth)
		{
			UILbl_Money.depth = depth;
			UISprite_MoneyBox.depth = depth - 1;
		}

		/// <summary>
		///初始化数据 
		/// </summary>
		/// <param name="totalMoney">总分</param>
		/// <param name="rateNum">显示数量</param>
		/// <param name="isUp">true炮台上面，false炮台下面</param>
		public void InitData(long totalMoney,int rateNum,bool isRed,bool isUp,UIPlayerGroup PlayerGun)
		{
			PlayerGun_ = PlayerGun;
			CurrentY = 0;
			CurrentRateNum = 0;
			IsUp = isUp;
			//改变显示列表数值
			if (rateNum < 100)
			{
				// Larger values grow more slowly per point. 50 gives (50+40)/10 = 9 rows, 150
				// gives 350/20 = 17, and 1000 gives 1800/40 = 45, which the cap cuts to 30.
				TotalRateNum = (rateNum + 40)/10;
			}
			else if (rateNum < 200)
			{
				TotalRateNum = (rateNum + 200)/20;
			}
			else
			{
				TotalRateNum = (rateNum + 800)/40;
			}
			if (TotalRateNum > 30)
			{
				TotalRateNum = 30;
			}

			UISprite_MoneyBox.spriteName = isRed ? "UI_PlayerMoneyRed" : "UI_PlayerMoneyGreen";
			TotalMoneyNum = totalMoney;

			IsStartMove = true;
		}

		public void HideObject()
		{
			GetComponent<TweenAlpha>().enabled = true;
			GetComponent<TweenAlpha>().SetOnFinished(DestroyMoney);
		}

		void Update () 
		{
			if (!IsStartMove)
			{
				return;
			}

			//改变高度
			if (CurrentRateNum >= TotalRateNum)
			{
				return;
			}
			CurrentY += Time.deltaTime * MoveSpeed;
			// Rows are whole 6-unit steps of the risen height. At 150 units per second, a 9-row
			// stack takes about 54/150 = 0.36 s.
			CurrentRateNum = (int)CurrentY / 6;
			UISprite_Money.SetDimensions(26, CurrentRateNum * 6);

			//更改动画层数值
			Trans_MoneyAnimation.localPosition = new Vector3(Trans_MoneyAnimation.localPosition.x, CurrentY + 15, Trans_MoneyAnimation.localPosition.z);

			if (CurrentRateNum >= TotalRateNum)
			{
				//替换层开启关闭显示
				Trans_MoneyAnimation.gameObject.SetActive(false);
				UILbl_Money.gameObject.SetActive(true);

				//改变文本位置和显示
				if (IsUp)
				{
					// The label sits 20 units above the stack top when shown above the gun, or 3
					// units below it otherwise.
					UILbl_Money.transform.localPosition = new Vector3(0, CurrentRateNum * 6 + 20, 0);
				}
				else
				{
					UILbl_Money.transform.localPosition = new Vector3(0, CurrentRateNum * 6 - 3, 0);
				}
				UILbl_Money.text = GameBase.ParseValue(TotalMoneyNum);
				// The box is sized to the label width plus 8, so the label text must be set first.
				UISprite_MoneyBox.SetDimensions(UILbl_Money.width + 8, 18);
			}
		}

		void DestroyMoney()
		{
			enabled = false;
			// PlayerGun_ comes from InitData, which must run before the fade ends.
			PlayerGun_.ShowMoney();
		}
	}
}
