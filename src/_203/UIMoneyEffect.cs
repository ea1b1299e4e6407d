/*
 * Plays the coin-stack effect shown when a fish dies. InitData works out from the multiplier how
 * many rows the stack gets, then arms Update. Update grows the money sprite at 150 units per
 * second in 6-unit steps and raises the animation node with it. Once the stack is full, the
 * animation is hidden and a label with the formatted amount is placed above the stack or at its
 * top. HideObject fades the effect out and then tells the owning player group to show the money.
 */
using UnityEngine;
using Common;

/// <summary>
/// 文件名称：UIMoneyEffect
/// 功能：鱼死亡，钱币掉落动画
/// </summary>
namespace _203
{
	public class UIMoneyEffect : MonoBehaviour
	{
		/// <summary>
		/// 金额Label
		/// </summary>
		public UILabel UILbl_Money;
		
		/// <summary>
		/// 晶钱背景框
		/// </summary>
		public UISprite UISprite_MoneyBox;
		
		/// <summary>
		/// 晶钱Sprite
		/// </summary>
		public UISprite UISprite_Money;
		
		/// <summary>
		/// 晶钱动画节点
		/// </summary>
		public Transform Trans_MoneyAnimation;
		
		/// <summary>
		/// 移动速度
		/// </summary>
		private float MoveSpeed = 150;
		
		/// <summary>
		/// 是否开始移动
		/// </summary>
		private bool IsStartMove;
		
		private bool IsUp;
		
		private float CurrentY;
		
		private int CurrentRateNum;
		
		private int TotalRateNum;
		
		private long TotalMoneyNum;
		
		private UIPlayerGroup PlayerGun_;
		
		
		void Awake()
		{
			UILbl_Money.gameObject.SetActive(false);
		}

		public void SetDepth(int depth)
		{
			UILbl_Money.depth = depth;
			UISprite_MoneyBox.depth = depth-1;
		}
		/// <summary>
		/// 初始化晶钱数据
		/// </summary>
		/// <param name="totalMoney">晶钱总额</param>
		/// <param name="rateNum">多少倍</param>
		/// <param name="isRed">是否红色背景</param>
		public void InitData(long totalMoney, int rateNum, bool isRed,bool isUp,UIPlayerGroup PlayerGun)
		{
			PlayerGun_ = PlayerGun;
			CurrentY = 0;
			CurrentRateNum = 0;
			IsUp = isUp;
			// The row count grows more slowly as the multiplier rises and is capped at 30. For
			// example, 60 gives (60+40)/10 = 10, 150 gives (150+200)/20 = 17, and 400 gives
			// (400+800)/40 = 30.
			if(rateNum<100)
			{
				TotalRateNum = (rateNum+40)/10;
			}
			else if(rateNum<200)
			{
				TotalRateNum = (rateNum+200)/20;
			}
			else
			{
				TotalRateNum = (rateNum+800)/40;
			}
			if(TotalRateNum>30)
			{
				TotalRateNum=30;
			}
			UISprite_MoneyBox.spriteName = isRed ? "UI_PlayerMoneyRed" : "UI_PlayerMoneyGreen";
			TotalMoneyNum=totalMoney;
			IsStartMove = true;
		}
		/// <summary>
		/// 用动画将自己设置成隐藏
		/// </summary>
		public void HideObject()
		{
			GetComponent<TweenAlpha>().enabled=true;
			GetComponent<TweenAlpha>().SetOnFinished(DestroyMoney);
		}
		
		void Update()
		{
			if(!IsStartMove)
			{
				return;
			}
			if(CurrentRateNum>=TotalRateNum)
			{
				return;
			}
			CurrentY += Time.deltaTime * MoveSpeed;
			// Each row is 6 units tall. With TotalRateNum at 10, for example, the stack is full
			// once CurrentY reaches 60, which takes 0.4 seconds.
			CurrentRateNum = (int)CurrentY/6;
			UISprite_Money.SetDimensions(32,CurrentRateNum*6);
			Trans_MoneyAnimation.localPosition = new Vector3(Trans_MoneyAnimation.localPosition.x,CurrentY+15,Trans_MoneyAnimation.localPosition.z);
			if(CurrentRateNum>=TotalRateNum)
			{
				Trans_MoneyAnimation.gameObject.SetActive(false);
				UILbl_Money.gameObject.SetActive(true);
				if(IsUp)
				{
					UILbl_Money.transform.localPosition = new Vector3(0,CurrentRateNum*6+20,0);
				}
				else
				{
					UILbl_Money.transform.localPosition = new Vector3(0,CurrentRateNum*6-3,0);
				}
				UILbl_Money.text = GameBase.ParseValue(TotalMoneyNum,false);
				UISprite_MoneyBox.SetDimensions(UILbl_Money.width+8,18);
			}
		}
		
		void DestroyMoney()
		{
			this.enabled=false;
			PlayerGun_.ShowMoney();
		}
	}
}
