/*
 * Drives one seat's panel at the card table: name, money, bet, three hand cards, action hints and
 * settlement results. Awake looks up every child widget by a fixed path, hides the panel and
 * resets it with Init. Callers use SetPlayerInfo when someone takes the seat, SendCard at the
 * start of a round, SetType for each action, ShowCard or ShowLost, ShowAccount at settlement, and
 * PlayerLeft when the seat empties. personmoney and allbetmoney together give the shown balance,
 * and the static isfirstbet flag is shared by every seat.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Common;
using ConfigStatic;

namespace _106
{
    public class PlayData : MonoBehaviour
    {
        /// <summary>
        /// Current occupant; PlayerLeft sets it to null, and OnCompareCard checks for that.
        /// </summary>
        public SUserBaseInfo userInfo;

        public UICard[] HandCard;

        public UILabel UserNameLb;
        public UILabel MoneyLb;
        public UILabel WinLb;
        public UILabel LoseLb;

        public UILabel BetMonetLb;

        public GameObject IconHeadBox;
        public GameObject CompareCardBtn;

        public GameObject WinAniObj;
        public UISprite State_Target;
        public UISprite State_Tips;

        public GameObject GoLoseOrWin;

        public UISprite HeadImage;
        public UISprite ImHeadBorder;

        public UISprite Sprite_Time;
        /// <summary>
        /// Voice clip prefix. SetPlayerInfo switches it on the player's bBoy value, and it is
        /// prepended to every sound name played by SetType and ShowAccount.
        /// </summary>
        [System.NonSerialized]
        public string personpath = "man/man_";

        [HideInInspector]
        public bool IsMy;

        [HideInInspector]
        public bool IsLook;

        bool isactive;

        /// <summary>
        /// SendCard sets this and ShowAccount clears it, so settlement is applied at most once per
        /// dealt round.
        /// </summary>
        [HideInInspector]
        public bool cbactive;

        /// <summary>
        /// Set true by the give-up action in SetType and cleared by SendCard.
        /// </summary>
        [HideInInspector]
        public bool IsQipai;

        public Vector3 position;

        public GameObject PaiXing_Ani;
        public UISprite IconPaiXing;

        public GameObject zhuangjiaobj;

        /// <summary>
        /// The setter tints the head sprite white when true and gray when false. SendCard sets it
        /// true; PlayerLeft and ShowLost set it false.
        /// </summary>
        [HideInInspector]
        public bool IsActive {
            get {
                return isactive;
            }
            set {
                isactive = value;
                HeadImage.color = isactive ? Color.white : Color.gray;

            }
        }

        /// <summary>
        /// Static, so shared by all seats. SendCard sets it true and any SetType call clears it, so
        /// only the first bet action after a deal, from any seat, plays the note voice instead of
        /// follow.
        /// </summary>
        static bool isfirstbet;

        /// <summary>
        /// Balance before this round's bets; AllBetMoney subtracts the bet total from it for
        /// display.
        /// </summary>
        long personmoney;

        long allbetmoney;

        /// <summary>
        /// Setting the bet total refreshes the bet label and shows personmoney minus the bet. With
        /// 10000 held and 2500 bet, the money label shows the value for 7500.
        /// </summary>
        public long AllBetMoney {
            get { return allbetmoney; }
            set {
                allbetmoney = value;
                BetMonetLb.text = GameBase.ParseValue(allbetmoney, false);

                SetMoney(personmoney - allbetmoney);
            }
        }

        public void SetMoney(double v)
        {
            MoneyLb.text = GameBase.ParseValue(v, false);
        }

        //转换成万为单位
        public void SetStringToWan(double num)
        {
            string str;
            // Values below 10000 are shown as they are. Larger ones are divided by 10000 with at
            // most one decimal and a W suffix, so 15000 shows 1.5W, 20000 shows 2W and 123456
            // shows 12.3W.
            if (num < 10000)
            {
                str = num.ToString();
            }
            else
            {
                str = (num * 1.0 / 10000).ToString("0.#") + "W";
            }
            MoneyLb.text = str;
        }

        /// <summary>
        /// Each lookup below, other than the compare button, dereferences FindChild's result
        /// directly, so the prefab must contain every one of these paths or Awake throws a
        /// NullReferenceException.
        /// </summary>
        void Awake()
        {
            HandCard = new UICard[3];
            HandCard[0] = transform.FindChild("CardItems/IconCard0").gameObject.GetComponent<UICard>();
            HandCard[1] = transform.FindChild("CardItems/IconCard1").gameObject.GetComponent<UICard>();
            HandCard[2] = transform.FindChild("CardItems/IconCard2").gameObject.GetComponent<UICard>();

            UserNameLb = transform.FindChild("IconHeadBox/LbName").gameObject.GetComponent<UILabel>();
            MoneyLb = transform.FindChild("IconHeadBox/LbMoney").gameObject.GetComponent<UILabel>();
            position = transform.FindChild("IconHeadBox").localPosition;
            State_Target = transform.FindChild("CardItems/State_Target").gameObject.GetComponent<UISprite>();
            State_Tips = transform.FindChild("IconHeadBox/State_Tips").gameObject.GetComponent<UISprite>();

            BetMonetLb = transform.FindChild("IconHeadBox/Icon_XiaZhuBox/LbXiaZhu").gameObject.GetComponent<UILabel>();

            var compareBtn = transform.FindChild("BiPai_Tips/Icon_Ray");

            if (compareBtn)
                CompareCardBtn = compareBtn.gameObject;

            GoLoseOrWin = transform.FindChild("GoLoseOrWin").gameObject;

            WinLb = transform.FindChild("GoLoseOrWin/JS_Group/LbWinScore").gameObject.GetComponent<UILabel>();

            LoseLb = transform.FindChild("GoLoseOrWin/JS_Group/LbloseScore").gameObject.GetComponent<UILabel>();

            // The click handler is attached only when the seat has a compare button.
            if (CompareCardBtn)
                UIEventListener.Get(CompareCardBtn).onClick = OnCompareCard;

            HeadImage = transform.FindChild("IconHeadBox/ImHead").GetComponent<UISprite>();

            ImHeadBorder = transform.FindChild("IconHeadBox/ImHead/Vip_Head_Effect1/HeadBox").GetComponent<UISprite>();
            Sprite_Time = transform.FindChild("IconHeadBox/Sprite_Time").GetComponent<UISprite>();
            WinAniObj = transform.FindChild("IconHeadBox/Win_Ani").gameObject;
            IconHeadBox = transform.FindChild("IconHeadBox").gameObject;

            PaiXing_Ani = transform.FindChild("CardItems/PaiXing_Ani").gameObject;
            IconPaiXing = PaiXing_Ani.transform.FindChild("IconPaiXing").GetComponent<UISprite>();

            zhuangjiaobj = transform.FindChild("IconHeadBox/IconZhuang").gameObject;

            BetMonetLb.text = GameBase.ParseValue(0, false);
            IsLook = false;
            State_Target.gameObject.SetActive(false);
            State_Tips.gameObject.SetActive(false);
            Sprite_Time.gameObject.SetActive(false);
            // The panel starts hidden; SetPlayerInfo shows it when a player is assigned.
            this.gameObject.SetActive(false);
            Init();
            UIEventListener.Get(IconHeadBox).onClick = OnIconHeadBox;
        }

        /// <summary>
        /// Fills the seat from user data. When the same user ID is already seated, it refreshes
        /// money, name, head and voice prefix but returns before Init, so the cards and bet state
        /// of a running round are kept. A new player gets a full reset and a zero bet.
        /// </summary>
        public void SetPlayerInfo(SUserBaseInfo userInfo)
        {
            // Computed before userInfo is replaced below, which is why it comes first.
            bool isSamePlayer = this.userInfo != null && this.userInfo.uiUserID == userInfo.uiUserID;
            personmoney = userInfo.iMoney;
            gameObject.SetActive(true);
            this.userInfo = userInfo;
            // Shows the full balance without subtracting the current bet. For a new player,
            // AllBetMoney = 0 at the end recomputes it the same way.
            SetMoney(userInfo.iMoney);
            UserNameLb.text = userInfo.szNickName;

            if (CompareCardBtn)
                CompareCardBtn.transform.parent.gameObject.SetActive(false);

            UpdateHead(userInfo.iImageNO, userInfo.iPhotoFrame);

            if (userInfo.bBoy == 1)
                personpath = "man/man_";
            else
                personpath = "wom/wom_";

            //如果是同一个玩家不处理
            if (isSamePlayer)
            {
                return;
            }

            Init();
            AllBetMoney = 0;
        }

        /// <summary>
        /// Empties the seat: drops userInfo, hides the panel, grays the head, clears the look flag
        /// and resets cards, overlays and bet to zero.
        /// </summary>
        public void PlayerLeft()
        {
            userInfo = null;
            gameObject.SetActive(false);
            IsActive = false;
            IsLook = false;
            State_Target.gameObject.SetActive(false);
            Init();
            AllBetMoney = 0;
        }

        /// <summary>
        /// Resets the seat for a new deal: bet zero, active, not looked, not given up, settlement
        /// allowed again. It also arms the shared first-bet flag and hides all cards and overlays
        /// through Init.
        /// </summary>
        public void SendCard()
        {
            AllBetMoney = 0;
            IsActive = true;
            cbactive = true;
            IsLook = false;
            IsQipai = false;
            isfirstbet = true;
            Init();
        }

        /// <summary>
        /// Copies the first three bytes of cards into the hand, so cards must hold at least three
        /// entries. IsShow picks face or back sprites, and the cards are made visible either way.
        /// </summary>
        public void ShowCard(byte[] cards, bool IsShow = true)
        {
            for (int i = 0; i < 3; i++)
            {
                HandCard[i].CardData = cards[i];
                if (IsShow)
                {
                    HandCard[i].SetCardSprite();
                }
                else
                {
                    HandCard[i].SetBackCardSprite();
                }
                HandCard[i].gameObject.SetActive(true);
            }
        }


        //在亮牌时必须调用
        public void ShowCard()
        {
            // Reveals faces from the CardData each UICard already holds, so the card bytes must
            // have been stored first, for example by ShowCard(byte[], bool).
            for (int i = 0; i < 3; i++)
            {
                HandCard[i].SetCardSprite();
                HandCard[i].gameObject.SetActive(true);
            }
        }

        //玩家输赢金币计算
        public void ShowAccount(long win, long PlayerMoney, GameDefine.CardType cardty, long WinMoney, bool iscanshowcard)
        {
            // The cbactive gate makes later calls return until SendCard re-arms it. The sign of
            // win picks the result label: positive shows +win with the win animation, negative
            // shows the loss, and zero hides both.
            if (!cbactive)
                return;

            cbactive = false;
            personmoney = PlayerMoney;
            // Writes the field rather than AllBetMoney, so the bet label keeps its last text while
            // the money label shows PlayerMoney from SetMoney below.
            allbetmoney = 0;

            // Only other seats write the new balance back into userInfo.
            if (!IsMy)
                userInfo.iMoney = PlayerMoney;

            SetMoney(PlayerMoney);
            Debug.LogWarning(" === >>> 金币：" + PlayerMoney.ToString());
            GoLoseOrWin.SetActive(true);

            State_Target.gameObject.SetActive(false);

            if (win > 0)
            {
                WinLb.text = "+" + GameBase.ParseValue(win);
                WinLb.gameObject.SetActive(true);

                LoseLb.gameObject.SetActive(false);
                WinAniObj.SetActive(true);
            }
            else if (win < 0)
            {
                LoseLb.text = GameBase.ParseValue(win);
                LoseLb.gameObject.SetActive(true);

                WinLb.gameObject.SetActive(false);
            }
            else
            {
                LoseLb.gameObject.SetActive(false);
                WinLb.gameObject.SetActive(false);
            }

            // After four seconds HieWinMoney hides the win label, state icon, win animation and
            // card-type banner. The loss label and GoLoseOrWin stay up until Init runs.
            StartCoroutine(HieWinMoney());

            // The card-type banner appears only when iscanshowcard is true. Each known type sets
            // its sprite, but its voice plays only when WinMoney is positive.
            if (iscanshowcard)
            {
                PaiXing_Ani.SetActive(true);

                switch (cardty)
                {

                    case GameDefine.CardType.SH_THREE:
                        IconPaiXing.spriteName = "txt_game_6";
                        if (WinMoney > 0)
                        {
                            EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams(personpath + "three"));
                        }
                        break;

                    case GameDefine.CardType.SH_SAME_HUA_CONTINUE:
                        IconPaiXing.spriteName = "txt_game_5";
                        if (WinMoney > 0)
                        {
                            EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams(personpath + "huacontinue"));
                        }
                        break;

                    case GameDefine.CardType.SH_SAME_HUA:
                        IconPaiXing.spriteName = "txt_game_4";
                        if (WinMoney > 0)
                        {
                            EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams(personpath + "samehua"));
                        }

                        break;
                    case GameDefine.CardType.SH_CONTINUE:
                        IconPaiXing.spriteName = "txt_game_3";
                        if (WinMoney > 0)
                        {
                            EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams(personpath + "continue"));
                        }

                        break;
                    case GameDefine.CardType.SH_DOUBLE:
                        IconPaiXing.spriteName = "txt_game_2";
                        if (WinMoney > 0)
                        {
                            EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams(personpath + "double"));
                        }

                        break;
                    // SH_SPECIAL and SH_OTHER share the same sprite and the other voice.
                    case GameDefine.CardType.SH_SPECIAL:
                        IconPaiXing.spriteName = "txt_game_1";
                        if (WinMoney > 0)
                        {
                            EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams(personpath + "other"));
                        }

                        break;
                    case GameDefine.CardType.SH_OTHER:
                        IconPaiXing.spriteName = "txt_game_1";
                        if (WinMoney > 0)
                        {
                            EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams(personpath + "other"));
                        }

                        break;
                    // Any other card type hides the banner that was just shown.
                    default:
                        PaiXing_Ani.SetActive(false);
                        break;
                }
            }
        }

        IEnumerator HieWinMoney()
        {
            yield return new WaitForSeconds(4);
            WinLb.gameObject.SetActive(false);
            State_Target.gameObject.SetActive(false);
            WinAniObj.SetActive(false);
            PaiXing_Ani.SetActive(false);
        }


        /// <summary>
        /// Returns the seat to its idle look: all cards face-down, hidden and unrotated, and every
        /// result, hint, timer, compare and animation overlay hidden. Money, bet and flags are left
        /// to the callers.
        /// </summary>
        public void Init()
        {
            for (int i = 0; i < HandCard.Length; i++)
            {
                HandCard[i].SetBackCardSprite();
                HandCard[i].gameObject.SetActive(false);
                HandCard[i].transform.localRotation = Quaternion.Euler(0, 0, 0);
            }

            GoLoseOrWin.SetActive(false);
            State_Target.gameObject.SetActive(false);
            State_Tips.gameObject.SetActive(false);
            Sprite_Time.gameObject.SetActive(false);
            if (CompareCardBtn)
                CompareCardBtn.transform.parent.gameObject.SetActive(false);
            WinAniObj.SetActive(false);
            PaiXing_Ani.SetActive(false);
        }

        /// <summary>
        /// Shows the hint and plays the voice for one player action. It then clears the shared
        /// first-bet flag and restarts the 1.5-second timer that hides the hint.
        /// </summary>
        public void SetType(GameDefine.gametype comtype, int NoteIndex = 0)
        {
            switch (comtype)
            {
                case GameDefine.gametype.ENUM_OP_LOOKCARD:
                    IsLook = true;

                    // Other seats also fan their cards: the outer cards tilt 20 degrees each way,
                    // and the middle card rises 5 units above its start position.
                    if (!IsMy)
                    {
                        State_Target.gameObject.SetActive(true);
                        State_Target.spriteName = "ico_game_look";
                        HandCard[0].transform.localRotation = Quaternion.Euler(0, 0, 20);
                        HandCard[2].transform.localRotation = Quaternion.Euler(0, 0, -20);
                        HandCard[1].transform.localPosition = new Vector3(HandCard[1].CardStartPosition.x, HandCard[1].CardStartPosition.y + 5, 0);
                    }

                    State_Tips.gameObject.SetActive(true);
                    State_Tips.spriteName = "UI_Hint_kanpai";
                    EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams(personpath + "lookcard"));
                    break;
                case GameDefine.gametype.ENUM_OP_GIVEUP:
                    State_Target.gameObject.SetActive(true);
                    State_Target.spriteName = "ico_game_qi";

                    State_Tips.gameObject.SetActive(true);
                    State_Tips.spriteName = "UI_Hint_qipai";

                    // Switches every card to the 0_1 back sprite, the same one ShowLost uses.
                    HandCard[0].SetBackCardSprite_Activefalse();
                    HandCard[1].SetBackCardSprite_Activefalse();
                    HandCard[2].SetBackCardSprite_Activefalse();
                    IsQipai = true;

                    if (!IsMy)
                    {
                        HandCard[0].transform.localRotation = Quaternion.Euler(0, 0, 20);
                        HandCard[2].transform.localRotation = Quaternion.Euler(0, 0, -20);
                        HandCard[1].transform.localPosition = new Vector3(HandCard[1].CardStartPosition.x, HandCard[1].CardStartPosition.y + 5, 0);
                    }

                    EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams(personpath + "giveup"));
                    break;

                case GameDefine.gametype.ENUM_OP_COMPARE:
                    State_Tips.gameObject.SetActive(true);
                    State_Tips.spriteName = "UI_Hint_bipai";
                    EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams(personpath + "bipai"));
                    break;

                case GameDefine.gametype.ENUM_OP_NOTE:
                    // NoteIndex 0 shows the genzhu hint and plays note for the first bet after a
                    // deal and follow later. 5 shows quanya, and any other value shows jiazhu;
                    // both of those play add.
                    if (NoteIndex == 0)
                    {
                        State_Tips.spriteName = "UI_Hint_genzhu";

                        if (isfirstbet)
                        {
                            EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams(personpath + "note"));
                        }
                        else
                        {
                            EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams(personpath + "follow"));
                        }
                    }
                    else if (NoteIndex == 5)
                    {
                        State_Tips.spriteName = "UI_Hint_quanya";
                        EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams(personpath + "add"));
                    }
                    else
                    {
                        State_Tips.spriteName = "UI_Hint_jiazhu";
                        EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams(personpath + "add"));
                    }

                    State_Tips.gameObject.SetActive(true);
                    break;
            }

            // Cleared after every action type, not only after bets.
            isfirstbet = false;
            // Started and stopped by name, because StopCoroutine with a string only stops a
            // coroutine started with the same string.
            StopCoroutine("HieType");
            // Unity cannot start a coroutine on an inactive object, so a hidden seat skips the
            // hint timer.
            if (gameObject.activeSelf)
            {
                StartCoroutine("HieType");
            }
        }

        IEnumerator HieType()
        {
            yield return new WaitForSeconds(1.5f);
            State_Tips.gameObject.SetActive(false);
        }


        /// <summary>
        /// Asks the table manager to compare against this seat's desk station, narrowed to a byte.
        /// With no occupant it only hides the compare button's parent.
        /// </summary>
        void OnCompareCard(GameObject go)
        {
            if (userInfo != null)
            {
                GameUIManager.Instance.PlayerCompare((byte)userInfo.iDeskStation);
            }
            else if (CompareCardBtn)
            {
                CompareCardBtn.transform.parent.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Passes userInfo as it is, which is null on an empty seat.
        /// </summary>
        void OnIconHeadBox(GameObject go)
        {
            GameUIManager.Instance.ShowPlayInfo(userInfo);
        }

        /// <summary>
        /// Grays the head, hides the compare button, shows the lose state icon and turns all three
        /// cards to the 0_1 back sprite. Unlike the give-up action, it leaves IsQipai unchanged.
        /// </summary>
        public void ShowLost()
        {
            IsActive = false;

            if (CompareCardBtn)
                CompareCardBtn.transform.parent.gameObject.SetActive(false);
            State_Target.gameObject.SetActive(true);
            State_Target.spriteName = "ico_game_lose";

            HandCard[0].SetBackCardSprite_Activefalse();
            HandCard[1].SetBackCardSprite_Activefalse();
            HandCard[2].SetBackCardSprite_Activefalse();
        }

        /// <summary>
        /// 更新玩家头像
        /// </summary>
        /// <param name="headId">头像ID.</param>
        /// <param name="borderId">头像框ID.</param>
        public void UpdateHead(uint headId, uint borderId)
        {
            // Both IDs are resolved to sprite names through the static config tables before being
            // applied.
            string iconName = ConfigStatic.StaticData.GetHeadBorderById(borderId);
            UICommonHelp.SetIcon(ImHeadBorder, iconName, false);

            string headIcon = ConfigStatic.StaticData.GetHeadNameById(headId);
            UICommonHelp.SetIcon(HeadImage, headIcon, false);
        }


    }

}
