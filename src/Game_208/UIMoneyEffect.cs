/*
 * A rising coin-stack effect. InitData turns a rate into a stack height in 6-unit layers, capped
 * at 30 layers. Update grows the coin sprite upward until that height is reached, then hides the
 * animation and shows the total in a label whose box fits the text. HideObject fades the effect
 * out and then calls ShowMoney on the owning UIPlayerGroup.
 */
using UnityEngine;

namespace Game_208
{
    /// <summary>
    /// 金豆效果
    /// </summary>
    public class UIMoneyEffect : MonoBehaviour
    {
        public UILabel UILbl_Money;

        public UISprite UISprite_MoneyBox;

        public UISprite UISprite_Money;

        public Transform Trans_MoneyAnimation;

        private bool IsStartMove;

        private bool IsUp;

        /// <summary>
        /// Growth speed in local units per second, which is 25 layers per second.
        /// </summary>
        private float MoveSpeed = 150f;

        private float CurrentY;

        private int CurrentRateNum;

        private int TotalRateNum;

        private int TotalMoneyNum;

        private UIPlayerGroup PlayerGun_;

        void Awake()
        {
            UILbl_Money.gameObject.SetActive(false);
        }

        public void SetDepth(int depth)
        {
            UILbl_Money.depth = depth;

            // The box is drawn one depth level under the label.
            UISprite_MoneyBox.depth = depth - 1;
        }

        /// <summary>
        /// 初始化跳出值
        /// </summary>
        /// <param name="totalMoney"></param>
        /// <param name="rateNum"></param>
        /// <param name="isRed"></param>
        /// <param name="isUp"></param>
        /// <param name="PlayerGun"></param>
        public void InitData(int totalMoney, int rateNum, bool isRed, bool isUp, UIPlayerGroup PlayerGun)
        {
            PlayerGun_ = PlayerGun;

            CurrentY = 0;

            CurrentRateNum = 0;

            IsUp = isUp;
            // Examples: rate 50 gives 90/10=9 layers, rate 150 gives 350/20=17, rate 200 gives
            // 1000/40=25, and rate 1000 gives 45, which is capped to 30.
            if (rateNum < 100)
            {
                TotalRateNum = (rateNum + 40) / 10;
            }
            else if (rateNum < 200)
            {
                TotalRateNum = (rateNum+200) / 20; 
            }
            else
            {
                TotalRateNum = (rateNum + 800) / 40;
            }
            
            // The cap limits the stack to 30×6=180 units high.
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

        // Update is called once per frame
        void Update()
        {
            if (!IsStartMove) return;

            // IsStartMove is never cleared, so this guard alone stops updates once the height is
            // reached.
            if (CurrentRateNum >= TotalRateNum) return;

            CurrentY += Time.deltaTime * MoveSpeed;

            // The integer division truncates: a CurrentY of 40 gives 6 layers.
            CurrentRateNum = (int)(CurrentY / 6);

            // Fixed width of 26; the height is the whole number of layers times 6.
            UISprite_Money.SetDimensions(26, CurrentRateNum * 6);

            // The moving animation rides 15 units above the stack's growing top.
            Trans_MoneyAnimation.localPosition = new Vector3(Trans_MoneyAnimation.localPosition.x, CurrentY + 15, Trans_MoneyAnimation.localPosition.z);

            if (CurrentRateNum >= TotalRateNum)
            {
                Trans_MoneyAnimation.gameObject.SetActive(false);

                UILbl_Money.gameObject.SetActive(true);

                if (IsUp)
                {
                    // When IsUp is set the label sits 20 above the stack top; otherwise it sits 3
                    // below it.
                    UILbl_Money.transform.localPosition = new Vector3(0, CurrentRateNum * 6 + 20, 0);
                }
                else
                {
                    UILbl_Money.transform.localPosition = new Vector3(0, CurrentRateNum * 6 - 3, 0);
                }

                UILbl_Money.text = TotalMoneyNum.ToString();

                // Adds 8 units of padding to the label's width with a fixed height of 18, so the
                // text has to be set first.
                UISprite_MoneyBox.SetDimensions(UILbl_Money.width + 8, 18);
            }
        }

        private void DestroyMoney()
        {
            // Stops Update and then tells the player group to show its money.
            enabled = false;

            PlayerGun_.ShowMoney();
        }
    }
}
