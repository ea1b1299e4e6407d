/*
 * Animates a payout marker: after InitData, a coin column grows upward in 6-pixel steps at 150
 * units per second until it reaches a step count derived from the rate. The column then hides, and
 * a money label appears in a resized red or green box. Separately, a 4.3-second timer fades the
 * marker and then disables this component.
 */
using UnityEngine;

namespace _202
{
    public class UIMoneyEffect : MonoBehaviour
    {
        public UILabel UILbl_Money;
        public UISprite UISprite_MoneyBox;
        public UISprite UISprite_Money;

        public Transform Trans_MoneyAnimation;

        bool IsStartMove;
        float HideTime = 4.3f;

        float MoveSpeed = 150;
        bool IsUp;

        float CurrentY;
        int CurrentRateNum;
        int TotalRateNum;
        long TotalMoneyNum;

        void Awake()
        {
            UILbl_Money.gameObject.SetActive(false);
        }

        public void SetDepth(int depth)
        {
            UILbl_Money.depth = depth;
            UISprite_MoneyBox.depth = depth - 1;
        }

        public void InitData(long totalMoney, int rateNum, bool isRed, bool isUp)
        {
            CurrentY = 0;
            CurrentRateNum = 0;
            IsUp = isUp;
            // Steps scale down for large rates: up to 20 one per rate, up to 100 one per 5 beyond
            // 20, then one per 50 beyond 100, capped at 45. For example, 60 gives 20+8=28, and 500
            // gives 40+8=48, capped to 45.
            if (rateNum <= 20)
            {
                TotalRateNum = rateNum;
            }
            else if (rateNum > 20 && rateNum <= 100)
            {
                int num = (rateNum - 20) / 5;
                TotalRateNum = 20 + num;
            }
            else if (rateNum > 100)
            {
                int num1 = (rateNum - 100) / 50;
                TotalRateNum = 40 + num1;
                if (TotalRateNum > 45)
                {
                    TotalRateNum = 45;
                }
            }

            UISprite_MoneyBox.spriteName = isRed == true ? "UI_PlayerMoneyRed" : "UI_PlayerMoneyGreen";
            TotalMoneyNum = totalMoney;
            IsStartMove = true;
        }

        void Update()
        {
            if (!IsStartMove)
            {
                return;
            }

            // The fade countdown runs before the column-complete return, so the fade still fires
            // after the column stops growing.
            if (HideTime > 0)
            {
                HideTime -= Time.deltaTime;
                if (HideTime <= 0)
                {
                    GetComponent<TweenAlpha>().enabled = true;
                    GetComponent<TweenAlpha>().SetOnFinished(DestroyMoney);
                }
            }


            if (CurrentRateNum >= TotalRateNum)
            {
                return;
            }
            CurrentY += Time.deltaTime * MoveSpeed;
            // The cast applies to CurrentY before dividing, so steps advance every 6 units. For
            // example, 28 steps are reached at CurrentY 168, about 1.1 seconds.
            CurrentRateNum = (int)CurrentY / 6;
            UISprite_Money.SetDimensions(32, CurrentRateNum * 6);
            Trans_MoneyAnimation.localPosition = new Vector3(Trans_MoneyAnimation.localPosition.x, CurrentY + 15, Trans_MoneyAnimation.localPosition.z);
            if (CurrentRateNum >= TotalRateNum)
            {
                Trans_MoneyAnimation.gameObject.SetActive(false);
                UILbl_Money.gameObject.SetActive(true);
                if (IsUp)
                {
                    // The label sits above the column top when IsUp is set, and just below it
                    // otherwise.
                    UILbl_Money.transform.localPosition = new Vector3(0, CurrentRateNum * 6 + 20, 0);
                }
                else
                {
                    UILbl_Money.transform.localPosition = new Vector3(0, CurrentRateNum * 6 - 3, 0);
                }

                UILbl_Money.text = GameBase.ParseValue(TotalMoneyNum, false);
                // The box width follows the label's rendered width plus 8 pixels of padding.
                UISprite_MoneyBox.SetDimensions(UILbl_Money.width + 8, 18);
            }
        }

        void DestroyMoney()
        {
            enabled = false;
        }
    }
}
