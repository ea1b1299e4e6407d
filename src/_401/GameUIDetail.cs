/*
 * Shows a per-round detail panel with five betting slots plus totals. Awake caches the labels,
 * builds one BetIterm helper per slot child under Detail_Team, then deactivates the panel. Show
 * fills each slot from the round data, picks the win or loss total label by sign, reactivates the
 * panel and plays its show animation. Closing plays the hide animation and deactivates the panel
 * one second later. BetIterm unpacks a slot's five cards from one long, a byte each, and turns
 * each byte into a sprite name.
 */
using UnityEngine;
using System.Collections;

namespace _401
{
    public class GameUIDetail : MonoBehaviour
    {

        UIButton BtnClose;
        UILabel Label_AllDown;
        UILabel Label_AllWin;
        UILabel Label_Win;
        UILabel Label_Lose;
        Transform Detail_Team;
        BetIterm[] mBetIterm;
        // Use this for initialization
        void Awake()
        {

            Debug.LogError("==========>>>>GameUIDetail Awake ");
            BtnClose = transform.FindChild("UI_Group/BtnClose").GetComponent<UIButton>();
            BtnClose.onClick.Add(new EventDelegate(OnBtnClose));
            Detail_Team = transform.FindChild("UI_Group/Detail_Team");
            // Array order follows these child names, so Data[i] in Show fills the slot created at
            // index i.
            mBetIterm = new BetIterm[5];
            mBetIterm[0] = new BetIterm(Detail_Team, "Zhuang_Item");
            mBetIterm[1] = new BetIterm(Detail_Team, "Tian_Item");
            mBetIterm[2] = new BetIterm(Detail_Team, "Di_Item");
            mBetIterm[3] = new BetIterm(Detail_Team, "Xuan_Item");
            mBetIterm[4] = new BetIterm(Detail_Team, "Huang_Item");
            Label_AllDown = transform.FindChild("UI_Group/Label_AllDown").GetComponent<UILabel>();
            Label_AllWin = transform.FindChild("UI_Group/Label_AllWin").GetComponent<UILabel>();
            Label_Win = transform.FindChild("UI_Group/Label_Win").GetComponent<UILabel>();
            Label_Lose = transform.FindChild("UI_Group/Label_Lose").GetComponent<UILabel>();

            // Starts hidden; Show is what activates it.
            gameObject.SetActive(false);

        }

        void OnBtnClose()
        {
            // The one-second wait in HideGameUI is fixed and not tied to the length of the
            // Record_Hide clip.
            gameObject.GetComponent<Animation>().Play("Record_Hide");
            StartCoroutine(HideGameUI());
        }

        IEnumerator HideGameUI()
        {
            yield return new WaitForSeconds(1f);
            this.gameObject.SetActive(false);
        }

        public void Show(GameDetailData detaidates)
        {
            for (int i = 0; i < 5; i++)
            {
                // With fewer than five entries, the remaining slots keep whatever they last
                // showed.
                if (i >= detaidates.Data.Length)
                {
                    break;
                }
                mBetIterm[i].SetDate(detaidates.Data[i]);
            }
            Label_AllDown.text = GameBase.ParseValue(detaidates.Note, false);
            Label_AllWin.text = GameBase.ParseValue(detaidates.Win, false);
            // Zero counts as a win, so only a negative Real uses the loss label.
            if (detaidates.Real < 0)
            {
                Label_Lose.text = GameBase.ParseValue(detaidates.Real, false);
                Label_Lose.gameObject.SetActive(true);
                Label_Win.gameObject.SetActive(false);
            }
            else
            {
                Label_Win.text = GameBase.ParseValue(detaidates.Real, false);
                Label_Win.gameObject.SetActive(true);
                Label_Lose.gameObject.SetActive(false);
            }
            gameObject.SetActive(true);
            gameObject.GetComponent<Animation>().Play("Record_Show");
        }


        public class BetIterm
        {
            public Transform transform;
            public UILabel LbPaiXing;
            public UILabel LbYaZhu;
            public UILabel LbBeiLv;
            public UILabel LbWin;
            public UILabel LbLose;

            public UISprite[] IconCards = new UISprite[5];

            /// <summary>
            /// Every lookup is relative to the slot child, so each slot needs the same label names
            /// and Card_Team/Card_0 to Card_4 beneath it.
            /// </summary>
            public BetIterm(Transform Detail_Team, string transname)
            {
                transform = Detail_Team.FindChild(transname);
                LbPaiXing = transform.FindChild("Label_PaiXing").GetComponent<UILabel>();
                LbYaZhu = transform.FindChild("Label_YaZhu").GetComponent<UILabel>();
                LbBeiLv = transform.FindChild("Label_BeiLv").GetComponent<UILabel>();
                LbWin = transform.FindChild("Label_Win").GetComponent<UILabel>();
                LbLose = transform.FindChild("Label_Lose").GetComponent<UILabel>();
                for (int i = 0; i < 5; i++)
                {
                    IconCards[i] = transform.FindChild("Card_Team/Card_" + i).GetComponent<UISprite>();
                }
            }

            public void SetDate(DetailItem detaidates)
            {
                LbPaiXing.text = detaidates.Type.ToString();
                LbYaZhu.text = GameBase.ParseValue(detaidates.Note, false);
                LbBeiLv.text = detaidates.Point.ToString();
                LbWin.gameObject.SetActive(false);
                LbLose.gameObject.SetActive(false);
                // Both labels are hidden first, then exactly one is shown: zero and above on the
                // win label, negatives on the loss label.
                if (detaidates.Win >= 0)
                {
                    LbWin.gameObject.SetActive(true);
                    LbWin.text = GameBase.ParseValue(detaidates.Win, false);
                }
                else
                {
                    LbLose.gameObject.SetActive(true);
                    LbLose.text = GameBase.ParseValue(detaidates.Win, false);
                }
                byte[] cards = new byte[5];
                {
                    // Cards are packed lowest byte first, so card i is byte i of Card. For
                    // example, Card 0x0302 gives cards {0x02, 0x03, 0, 0, 0}, and the zero bytes
                    // become the empty-card sprite.
                    long win = detaidates.Card;
                    for (int i = 0; i < 5; i++)
                    {
                        cards[i] = (byte)(win & 0xff);
                        win >>= 8;
                    }
                    for (int i = 0; i < 5; i++)
                    {
                        SetCardSprite(IconCards[i], cards[i]);
                    }
                }
                return;
            }

            public void SetCardSprite(UISprite image, byte CardData)
            {
                // A zero byte means no card and uses sprite 0_0.
                if (CardData == 0)
                {
                    image.spriteName = "0_0";
                    return;
                }
                // The high nibble gives the first part of the name and the low nibble the second,
                // each shifted to start at 1. For example, 0x2C gives 3_13, and 0x0D gives 14,
                // which wraps to 1 for 1_1.
                int Color = CardData & 0xF0;
                int Value = CardData & 0x0F;

                Color = ((Color >> 4));
                Value += 1;
                Color += 1;
                if (Value == 14)
                {
                    Value = 1;
                }
                string NextImageName = Color + "_" + Value;
                image.spriteName = NextImageName;

            }
        }
    }

}
