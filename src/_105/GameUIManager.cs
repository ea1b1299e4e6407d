/*
 * Builds the five-seat table and runs a calculator that sums the point values of up to three
 * raised cards. Awake creates the audio object, finds the shelter and calculator nodes, and sets
 * up each seat from the Config arrays before calling its InitUi. AddCardPoint and RemoveCardPoint
 * keep upCards and upPoints aligned by index, and both end in ShowCardPoint, which redraws the
 * labels from upPoints. GetShowCards builds the hand order from upCards, and ShowCalc(false)
 * clears both lists.
 */
using System.Collections.Generic;
using UnityEngine;
using Common;
using Common_Game;

namespace _105
{
    /// <summary>
    /// 看牌抢庄牛牛的桌面：五个座位、时钟、抢庄/选倍/摊牌按钮、算牛器、遮罩、规则与奖池界面
    /// </summary>
    public class GameUIManager : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake, so it is null until this component has woken.
        /// </summary>
        public static GameUIManager Instance;

        public UIPlayerGroup[] seats = new UIPlayerGroup[5];

        private GameObject GoShelter;
        private GameObject GoCalc;
        private UILabel[] LbCardPoints = new UILabel[3];
        private UILabel LbCardSum;
        /// <summary>
        /// upCards and upPoints are parallel lists: entry i in each belongs to the same raised
        /// card, so every add or remove has to touch both lists.
        /// </summary>
        private List<byte> upCards = new List<byte>();
        private List<int> upPoints = new List<int>();

        /// <summary>
        /// 最多抬起3张牌来算牛
        /// </summary>
        public bool isCardHit
        {
            // Turns false as soon as the third card is added, and turns true again when one of
            // them is removed.
            get { return upCards.Count < 3; }
        }

        void Awake()
        {
            Instance = this;
            AudioGameManager audio = new GameObject("AudioManager").AddComponent<AudioGameManager>();
            audio.InitUi();
            UICommonHelp.SetParent(gameObject, audio.gameObject);

            GoShelter = UICommonHelp.FindChildByName(gameObject, "Shelter").gameObject;
            GoCalc = UICommonHelp.FindChildByName(gameObject, "Calc_Group").gameObject;
            for (int i = 0; i < LbCardPoints.Length; i++)
            {
                LbCardPoints[i] = UICommonHelp.FindChildByName<UILabel>(GoCalc, "LbCard" + i);
            }
            LbCardSum = UICommonHelp.FindChildByName<UILabel>(GoCalc, "LbSum");

            for (int i = 0; i < seats.Length; i++)
            {
                // 座位号要在座位 Awake 之前设好（预制体里的设置）
                GameObject seat = UICommonHelp.FindChildByName(gameObject, "Playeritems/" + i).gameObject;
                // The Config arrays are read by seat number, so each one needs at least five
                // entries.
                seat.SetActive(false);
                seats[i] = seat.GetComponent<UIPlayerGroup>();
                seats[i].IsMyselfGroup = i;
                seats[i].StartCardPosition = Config.StartCardPosition[i];
                seats[i].InstanceChouMaPos = Config.InstanceChouMaPos[i];
                seats[i].ChouMaToPosRange = Config.ChouMaToPosRange[i];
                seat.SetActive(true);
                seats[i].InitUi();
            }

            GoCalc.SetActive(false);
        }

        /// <summary>
        /// 桌面遮罩（排队等待时盖住桌面）
        /// </summary>
        public void ShowShelter(bool isShow)
        {
            GoShelter.SetActive(isShow);
        }

        /// <summary>
        /// 抬起一张牌：记下它的点数（JQK算10）并显示三张牌的和
        /// </summary>
        public void AddCardPoint(byte cardData, int point)
        {
            upCards.Add(cardData);
            // Points above 10 are stored as 10. A King passed as 13 therefore counts as 10, and
            // King, Queen and 5 sum to 25.
            upPoints.Add(point > 10 ? 10 : point);
            ShowCardPoint();
        }

        public void RemoveCardPoint(byte cardData)
        {
            // IndexOf finds the first match only, so if the same byte was raised twice, each call
            // removes one copy.
            int index = upCards.IndexOf(cardData);
            // A card that was never raised is ignored, and the lists and labels stay unchanged.
            if (index < 0)
            {
                return;
            }
            upCards.RemoveAt(index);
            upPoints.RemoveAt(index);
            ShowCardPoint();
        }

        /// <summary>
        /// 抬起的牌在前，其余在后：摊牌时发给服务器的顺序
        /// </summary>
        public byte[] GetShowCards(byte[] cards)
        {
            // Example: if cards is {A,B,C,D,E} and upCards is {D,B}, the result is {D,B,A,C,E}.
            // Raised cards keep the order they were clicked in, and the rest keep their hand
            // order.
            List<byte> list = new List<byte>(upCards);
            List<byte> rest = new List<byte>(cards);
            foreach (byte card in upCards)
            {
                // List.Remove drops only the first matching byte, so a duplicate byte in the hand
                // keeps its second copy in the rest of the hand.
                rest.Remove(card);
            }
            list.AddRange(rest);
            return list.ToArray();
        }

        public void ShowCalc(bool isShow)
        {
            GoCalc.SetActive(isShow);
            // The lists are cleared only on hide, so reopening the calculator starts empty.
            // Showing it again keeps whatever was already raised.
            if (!isShow)
            {
                upCards.Clear();
                upPoints.Clear();
            }
            ShowCardPoint();
        }

        private void ShowCardPoint()
        {
            int sum = 0;
            for (int i = 0; i < LbCardPoints.Length; i++)
            {
                // Slots with no raised card are blank. If more than three points were stored, only
                // the first three are shown and summed.
                LbCardPoints[i].text = i < upPoints.Count ? upPoints[i].ToString() : string.Empty;
                sum += i < upPoints.Count ? upPoints[i] : 0;
            }
            // With no raised card the sum label is blank rather than showing 0.
            LbCardSum.text = upPoints.Count > 0 ? sum.ToString() : string.Empty;
        }
    }
}
