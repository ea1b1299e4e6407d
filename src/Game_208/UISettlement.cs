/*
 * The end-of-round settlement panel. Start shows a 20-second countdown that ticks once per second,
 * wires Continue and Close to a fade-out followed by destruction, wires Exit to quit the game, and
 * publishes ReSetMyMoney so other code can refresh the shown total while the panel exists.
 * ShowInfo fills the winnings, the total and the per-fish counts, and hides the waiting label.
 */
using UnityEngine;

namespace Game_208
{
    /// <summary>
    /// 结算界面
    /// </summary>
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

        /// <summary>
        /// 关闭时间
        /// </summary>
        private int CloseTime = 20;
        public AssetBundle assetBundle;

        /// <summary>
        /// Set in Start and cleared in OnDestroy, so it is null whenever no panel is alive.
        /// </summary>
        public static mydelegate ReSetMyMoney = null;

        // Use this for initialization
        void Start()
        {
            UILbl_CloseTime.text = CloseTime.ToString();

            // The first tick comes after one second, then one tick every second.
            InvokeRepeating("InvokeClose", 1f, 1f);

            EventDelegate.Set(UIBtn_Continue.onClick, OnBtnContinue);

            EventDelegate.Set(UIBtn_Exit.onClick, OnBtnExitGame);

            // The close button behaves exactly like Continue.
            EventDelegate.Set(UIBtn_Close.onClick, OnBtnContinue);

            ReSetMyMoney = new mydelegate(ReSetMyMoney_);
        }

        void OnDestroy()
        {
            ReSetMyMoney = null;
            if (assetBundle)
            {
                assetBundle.Unload(true);
                assetBundle = null;
            }
        }

        /// <summary>
        /// 延迟销毁面板
        /// </summary>
        private void InvokeClose()
        {
            // From 20 the label counts down to 0 over 20 ticks; the 21st tick, about 21 s in,
            // stops the timer and continues.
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

        /// <summary>
        /// 显示玩家胜利信息
        /// </summary>
        public void ShowInfo(long winMoney, long mytotalMoney, uint[] settleInfos)
        {
            UILbl_WinMoney.text = GameBase.ParseValue(winMoney, false);

            UILbl_MyMoney.text = GameBase.ParseValue(mytotalMoney, false);

            UILbl_Waiting.gameObject.SetActive(false);

            for (int i = 0; i < settleInfos.Length; i++)
            {
                // Entries beyond the available labels are ignored, and labels with no entry keep
                // their previous text.
                if (i >= UILbl_FishJieSuan.Length) break;
                UILbl_FishJieSuan[i].text = "x" + settleInfos[i].ToString();
            }
        }

        private void ReSetMyMoney_(long mytotalMoney)
        {
            UILbl_MyMoney.text = GameBase.ParseValue(mytotalMoney, false);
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
            var alpha = GetComponent<TweenAlpha>();

            // Plays the fade backwards and destroys the panel through OnBtnClose when it ends.
            alpha.PlayReverse();

            alpha.SetOnFinished(OnBtnClose);
        }
    }
}
