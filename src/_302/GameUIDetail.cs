/*
 * Shows a detail panel of the per-position bets, wins and multipliers for one round. Awake finds
 * the close button, the four total labels and 15 row objects, then hides the panel. Show fills the
 * rows and totals from a GameDetailData, picks the win or lose label, and makes the panel visible.
 * The close button hides the panel again.
 */
using Common;
using UnityEngine;

namespace _302
{
    public class GameUIDetail : MonoBehaviour
    {
        private UIButton BtnClose;

        // 统计信息
        private UILabel Label_AllDown;
        private UILabel Label_AllWin;
        private UILabel Label_Win;
        private UILabel Label_Lose;
        // 详细信息
        private Transform Detail_Team; // 整个容器

        private BetIterm[] mBetIterm;

        private void Awake()
        {
            Debug.LogError("==========>>>>GameUIDetail Awake ");
			BtnClose = transform.FindChild("UI_Group/BtnClose").GetComponent<UIButton>();
            BtnClose.onClick.Add(new EventDelegate(OnBtnClose));

			Detail_Team = transform.FindChild("UI_Group/Detail_Team");
            // Rows are grouped by position: Lion 0-2, Panda 3-5, Monkey 6-8, Rabit 9-11, ZXH
            // 12-14. For example, index 7 is Monkey_Item2.
            mBetIterm = new BetIterm[15];
            for (int i = 0; i < 3; ++i)
            {
                int k = i + 1;
                mBetIterm[i] = new BetIterm(Detail_Team, "Lion/Lion_Item" + k);
                mBetIterm[i + 3] = new BetIterm(Detail_Team, "Panda/Panda_Item" + k);
                mBetIterm[i + 6] = new BetIterm(Detail_Team, "Monkey/Monkey_Item" + k);
                mBetIterm[i + 9] = new BetIterm(Detail_Team, "Rabit/Rabit_Item" + k);
                mBetIterm[i + 12] = new BetIterm(Detail_Team, "ZXH/ZXH_Item" + k);
            }
            Label_AllDown = transform.FindChild("UI_Group/Label_AllDown").GetComponent<UILabel>();
            Label_AllWin = transform.FindChild("UI_Group/Label_AllWin").GetComponent<UILabel>();
            Label_Win = transform.FindChild("UI_Group/Label_Win").GetComponent<UILabel>();
            Label_Lose = transform.FindChild("UI_Group/Label_Lose").GetComponent<UILabel>();

            gameObject.SetActive(false);
        }

        private void OnBtnClose()
        {
            gameObject.SetActive(false);
        }

        public void Show(GameDetailData detaidates)
        {
            // Stops at 15 rows or at the length of the data. With fewer entries, the rows after
            // them keep their old text.
            for (int i = 0; i < 15 && i < detaidates.Data.Length; ++i)
            {
                mBetIterm[i].Label_Xian.text = GameBase.ParseValue(detaidates.Data[i].Note, false);
                // Shows "是" (yes) when the entry won and "否" (no) otherwise.
                mBetIterm[i].Label_Infor.text = detaidates.Data[i].Win ? "是" : "否";
                mBetIterm[i].Label_BeiLv.text = detaidates.Data[i].Point.ToString();
            }
            this.Label_AllDown.text = GameBase.ParseValue(detaidates.Note, false);
            this.Label_AllWin.text = GameBase.ParseValue(detaidates.Win, false);

            // Only a negative Real uses the lose label; zero is shown on the win label.
            if (detaidates.Real < 0)
            {
                Label_Lose.text = GameBase.ParseValue(detaidates.Real, false);
                this.Label_Lose.gameObject.SetActive(true);
                this.Label_Win.gameObject.SetActive(false);
            }
            else
            {
                Label_Win.text = GameBase.ParseValue(detaidates.Real, false);
                this.Label_Win.gameObject.SetActive(true);
                this.Label_Lose.gameObject.SetActive(false);
            }

            gameObject.SetActive(true);
        }

        /// <summary>
        /// Holds one row's three labels, found by fixed child names under the row's transform.
        /// </summary>
        public class BetIterm
        {
            public Transform transform;
            public UILabel Label_Xian;
            public UILabel Label_Infor;
            public UILabel Label_BeiLv;

            public BetIterm(Transform Detail_Team, string transname)
            {
                transform = Detail_Team.FindChild(transname);
                Label_Xian = this.transform.FindChild("Label_Xian").GetComponent<UILabel>();
                Label_Infor = this.transform.FindChild("Label_Infor").GetComponent<UILabel>();
                Label_BeiLv = this.transform.FindChild("Label_BeiLv").GetComponent<UILabel>();
            }
        }
    }
}
