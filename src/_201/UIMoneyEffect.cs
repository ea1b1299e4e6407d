/*
 * Animates a money sprite that grows upward and then shows the won amount in a boxed label.
 * InitData turns the rate into a stack height counted in 6-pixel steps, capped at 30, and starts
 * Update. Update grows the sprite and lifts the animation transform at 150 units per second until
 * that height is reached. It then hides the animation, places the formatted amount relative to the
 * stack top and sizes the box to the label. HideObject starts a fade; when it ends, this component
 * is disabled and ShowMoney is called on the player group given to InitData.
 */
using UnityEngine;

namespace _201
{
    public class UIMoneyEffect : MonoBehaviour
    {

        public UILabel UILbl_Money;

        public UISprite UISprite_MoneyBox;

        public UISprite UISprite_Money;

        public Transform Trans_MoneyAnimation;

        private bool IsStartMove = false;

        private float MoveSpeed = 150f;

        private bool IsUp;

        private float CurrentY;

        private int CurrentRateNum;

        private int TotalRateNum;

        private long TotalMoneyNum;

        private UIPlayerGroup PlayerGun_;

        void Awake()
        {
            // The label stays hidden until the stack animation finishes.
            UILbl_Money.gameObject.SetActive(false);
        }

        public void SetDepth(int depth)
        {
            UILbl_Money.depth = depth;
            UISprite_MoneyBox.depth = depth - 1;
        }

        public void InitData(long totalMoney, int rateNum, bool isRed, bool isUp, UIPlayerGroup PlayerGun)
        {
            PlayerGun_ = PlayerGun;
            CurrentY = 0;
            CurrentRateNum = 0;
            IsUp = isUp;
            // Higher rates add height more slowly: rate 50 gives (50+40)/10 = 9 steps, rate 150
            // gives (150+200)/20 = 17, and rate 400 gives (400+800)/40 = 30.
            if (rateNum < 100)
            {
                TotalRateNum = (rateNum + 40) / 10;
            }
            else if(rateNum < 200)
            {
                TotalRateNum = (rateNum + 200) / 20;
            }
            else
            {
                TotalRateNum = (rateNum + 800) / 40;
            }
            // The cap of 30 steps limits the stack to 180 pixels.
            if (TotalRateNum > 30) TotalRateNum = 30;
            UISprite_MoneyBox.spriteName = isRed ? "UI_PlayerMoneyRed" : "UI_PlayerMoneyGreen";
            TotalMoneyNum = totalMoney;
            IsStartMove = true;
        }

        public void HideObject()
        { 
            GetComponent<TweenAlpha>().enabled = true;
            GetComponent<TweenAlpha>().SetOnFinished(DestroyMoney);
        }

        void Update()
        {
            if (!IsStartMove)
            {
                return;
            }
            // Once the target height is reached, Update stops changing anything.
            if (CurrentRateNum >= TotalRateNum)
            {
                return;
            }
            CurrentY += Time.deltaTime * MoveSpeed;
            // The cast happens before the division, so the step count rises by one every 6 units.
            // For example, CurrentY 20.7 gives 20 / 6 = 3 steps and a sprite 18 pixels high.
            CurrentRateNum = (int)CurrentY / 6;
            UISprite_Money.SetDimensions(32, CurrentRateNum * 6);
            Trans_MoneyAnimation.localPosition = new Vector3(Trans_MoneyAnimation.localPosition.x, CurrentY + 15f, Trans_MoneyAnimation.localPosition.z);

            if (CurrentRateNum >= TotalRateNum)
            {
                Trans_MoneyAnimation.gameObject.SetActive(false);
                UILbl_Money.gameObject.SetActive(true);
                
                // With IsUp the label sits 20 above the stack top; otherwise it sits 3 below it.
                if (IsUp)
                {
                    UILbl_Money.transform.localPosition = new Vector3(0f, CurrentRateNum * 6 + 20, 0f);
                }
                else
                {
                    UILbl_Money.transform.localPosition = new Vector3(0f, CurrentRateNum * 6 - 3, 0f);
                }
                UILbl_Money.text = GameBase.ParseValue(TotalMoneyNum, false);
                // The box is 8 wider than the label's rendered width, so the label text must be
                // set first.
                UISprite_MoneyBox.SetDimensions(UILbl_Money.width + 8, 18);
            }
        }

        void DestroyMoney()
        {
            this.enabled = false;
            PlayerGun_.ShowMoney();
        }

    }
}
