/*
 * Shows a stack of coins growing beside a money label, then fades it out. InitData sets the target
 * stack height from a rate number, picks the box colour and chooses the label's placement, then
 * starts Update. Update grows the coin sprite six pixels per layer until the target layer count is
 * reached, then hides the animation and shows the formatted amount. Separately, once 4.3 seconds
 * have passed, a TweenAlpha fade is started, and when it finishes the component disables itself.
 */
using UnityEngine;
namespace _206
{
    public class UIMoneyEffect : MonoBehaviour
    {

        public UILabel UILbl_Money;
        public UISprite UISprite_MoneyBox;
        public UISprite UISprite_Money;
        public Transform Trans_MoneyAnimation;
        bool IsStartMove;
        bool IsUp;
        float MoveSpeed = 150;
        float CurrentY;
        int CurrentRateNum;
        int TotalRateNum;
        long TotalMoneyNum;

        float HideTime =4.3f;
        void Awake()
        {
            UILbl_Money.gameObject.SetActive(false);
        }
  

       public void SetDepth(int depth)
        {

            UILbl_Money.depth = depth;
            // The box sits one depth below the label so the text draws over it.
            UISprite_MoneyBox.depth = depth - 1;
        }

        //上升还是下降

        /// <summary>
        /// 初始话数据
        /// </summary>
        /// <param name="totalMoney"></param>
        /// <param name="rateNum"></param>
        /// <param name="isRed"></param>
        /// <param name="isUp"></param>
        public void InitData(long totalMoney, int rateNum, bool isRed, bool isUp)
        {
            CurrentY = 0;
            CurrentRateNum = 0;
            IsUp = isUp;
            // Rate numbers map to layer counts in three bands: up to 20 gives one layer each; 21
            // to 100 adds one layer per 5 above 20; above 100 starts at 40 and adds one layer per
            // 50 above 100, capped at 45. For example, 60 gives 20+8=28 and 350 gives 40+5=45.
            if (rateNum <= 20)
            {
                TotalRateNum = rateNum;
            }
            else if (rateNum > 20 && rateNum <= 100)
            {
                int dec = (rateNum - 20) / 5;
                TotalRateNum = 20 + dec;
            }
            else if (rateNum > 100)
            {
                int dec = (rateNum - 100) / 50;
                TotalRateNum = 40 + dec;
                if (TotalRateNum > 45)
                {
                    TotalRateNum = 45;
                }
            }

            UISprite_MoneyBox.spriteName = isRed ? "UI_PlayerMoneyRed" : "UI_PlayerMoneyGreen";
            TotalMoneyNum = totalMoney;
            IsStartMove = true;
        }

        void Update()
        {
            if (!IsStartMove)
            {
                return;
            }
            if (HideTime > 0)
            {
                HideTime -= Time.deltaTime;
                if (HideTime <= 0)
                {
                    GetComponent<TweenAlpha>().enabled = true;
                    GetComponent<TweenAlpha>().SetOnFinished(new EventDelegate.Callback(DestroyMoney));
                }
            }

            if (CurrentRateNum >= TotalRateNum)
            {
                return;
            }

            // CurrentY grows by 150 units per second, and each whole 6 units adds one layer; for
            // example, CurrentY 40 gives 6 layers.
            CurrentY += Time.deltaTime * MoveSpeed;

            CurrentRateNum = (int)CurrentY / 6;
            //每增加6的值，添加一层

            UISprite_Money.SetDimensions(32, CurrentRateNum * 6);
            Trans_MoneyAnimation.localPosition = new Vector3(Trans_MoneyAnimation.localPosition.x, CurrentY + 15, Trans_MoneyAnimation.localPosition.z);
            if (CurrentRateNum >= TotalRateNum)
            {
                //显示数值
                Trans_MoneyAnimation.gameObject.SetActive(false);
                UILbl_Money.gameObject.SetActive(true);
                if (IsUp)
                {
                    UILbl_Money.transform.localPosition = new Vector3(0, (CurrentRateNum) * 6 + 14 +6, 0);
                }
                else
                {
                    UILbl_Money.transform.localPosition = new Vector3(0, (CurrentRateNum) * 6 - 3, 0);
                }
                UILbl_Money.text = GameBase.ParseValue(TotalMoneyNum, false);
                // The box width follows the label's rendered width plus 8 pixels of padding, at a
                // fixed height of 18.
                UISprite_MoneyBox.SetDimensions(UILbl_Money.width + 8, 18);
            }
        }

        void DestroyMoney()
        {
            this.enabled = false;
        }
    }
}
