/*
 * Drives the hundred-player table screen. Awake caches child widgets by path, sets up five area
 * groups (0 is the banker, 1–4 are bet areas) and wires the buttons. Start adds the audio object
 * and only after a 0.5 s delay tells GameManager to start listening. So messages arrive after the
 * lookups exist. Per-area totals and own bets are accumulated by NoteResult and overwritten by
 * ShowBets and NewRound. SendCard stores each area's five cards, which OpenCard and ShowOpenCards
 * later pass to the areas. The win record and jackpot history are kept as lists and redrawn from
 * them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Common;
using Common_Game;
using UnityEngine;

namespace _401
{
    public class GameUIManager : MonoBehaviour
    {
        private static GameUIManager instance;
        public static GameUIManager Instance
        {
            get
            {
                // Set only in Awake, so it is null before this object has woken.
                return instance;
            }
        }

        /// <summary>
        /// 当前选择的筹码
        /// </summary>
        [HideInInspector]
        public int ChouMaIndex;

        //0-庄家，1-4 下注区
        private UIPlayerGroup[] Areas = new UIPlayerGroup[5];
        /// <summary>
        /// Index 0 (banker) is never filled by ShowBets; bets use indexes 1–4 as sent by the
        /// server.
        /// </summary>
        private long[] AreaTotalBet = new long[5];
        private long[] AreaMyBet = new long[5];
        /// <summary>
        /// Each entry is null until SendCard copies five card bytes into it.
        /// </summary>
        private byte[][] AreaCards = new byte[5][];

        private GameJS gameJS;
        private UIGoldManager goldManager;
        private UIRecord uiRecord;
        private UIPlayerList uiPlayerList;
        private GameRule gameRule;
        private GameUIJiangChi uiJiangChi;
        private GameObject uiWinPool;
        private UIClock clock;
        private GameUIRecord uiGameRecord;
        private GameUIDetail uiDetail;

        private UILabel LbZhuangName;
        private UILabel LbZhuangMoney;
        private UILabel LbMyName;
        private UILabel LbMyMoney;
        private UILabel LbJiangChi;
        private GameObject BtnJiangChi;

        /// <summary>
        /// One entry per round, holding that round's win bytes for the four bet areas.
        /// </summary>
        private List<byte[]> RecordList = new List<byte[]>();
        /// <summary>
        /// Jackpot history shown in the pool panel, kept to at most 10 entries.
        /// </summary>
        private List<JiangChiInfo> jiangChiList = new List<JiangChiInfo>();
        private long ipoolMoney;
        private int iTaxVlue;

        void Awake()
        {
            instance = this;
            for (int i = 0; i < Areas.Length; i++)
            {
                // Areas are found by the paths Area_Group/Area0 to Area4, and each gets its index
                // as BetType.
                Areas[i] = UICommonHelp.FindChildByName<UIPlayerGroup>(gameObject, "Area_Group/Area" + i);
                Areas[i].BetType = i;
                Areas[i].InstanceUI();
            }
            gameJS = UICommonHelp.FindChildByName<GameJS>(gameObject, "GameJS");
            gameJS.Init();
            gameJS.gameObject.SetActive(false);
            goldManager = UICommonHelp.FindChildByName<UIGoldManager>(gameObject, "GoldManager");
            uiRecord = UICommonHelp.FindChildByName<UIRecord>(gameObject, "UIRecord");
            uiPlayerList = UICommonHelp.FindChildByName<UIPlayerList>(gameObject, "UIPlayerList");
            gameRule = UICommonHelp.FindChildByName<GameRule>(gameObject, "GameRule");
            gameRule.gameObject.SetActive(false);
            uiJiangChi = UICommonHelp.FindChildByName<GameUIJiangChi>(gameObject, "Game_JiangChi");
            uiJiangChi.gameObject.SetActive(false);
            // Kept inactive as a template; PoolDataDistrubute clones it for each prize popup.
            uiWinPool = UICommonHelp.FindChildByName(gameObject, "Game_JiangChi_Win").gameObject;
            uiWinPool.SetActive(false);
            clock = UICommonHelp.FindChildByName<UIClock>(gameObject, "UIClock");
            clock.gameObject.SetActive(false);
            uiGameRecord = UICommonHelp.FindChildByName<GameUIRecord>(gameObject, "GameRecord");
            uiGameRecord.gameObject.SetActive(false);
            uiDetail = UICommonHelp.FindChildByName<GameUIDetail>(gameObject, "GameDetail");
            UICommonHelp.FindChildByName<GameUIRecharge>(gameObject, "GameRecharge");

            LbZhuangName = UICommonHelp.FindChildByName<UILabel>(gameObject, "Zhuang_Info/LbName");
            LbZhuangMoney = UICommonHelp.FindChildByName<UILabel>(gameObject, "Zhuang_Info/LbMoney");
            LbMyName = UICommonHelp.FindChildByName<UILabel>(gameObject, "My_Info/LbName");
            LbMyMoney = UICommonHelp.FindChildByName<UILabel>(gameObject, "My_Info/LbMoney");
            LbJiangChi = UICommonHelp.FindChildByName<UILabel>(gameObject, "BtnJiangChi/Label_Coin");
            // The jackpot button is the parent of its coin label, so both come from a single
            // lookup.
            BtnJiangChi = LbJiangChi.transform.parent.gameObject;

            UIEventListener.Get(BtnJiangChi).onClick = OpenJiangChiPlane;
            UIEventListener.Get(UICommonHelp.FindChildByName(gameObject, "Btn_Group/BtnRecord").gameObject).onClick = (go) =>
            {
                uiRecord.ShowUi();
            };
            UIEventListener.Get(UICommonHelp.FindChildByName(gameObject, "Btn_Group/BtnGameRecord").gameObject).onClick = (go) =>
            {
                uiGameRecord.Show();
            };
            UIEventListener.Get(UICommonHelp.FindChildByName(gameObject, "Btn_Group/BtnPlayerList").gameObject).onClick = (go) =>
            {
                // Builds a fresh snapshot from GameManager's user list on every click, so the
                // panel shows who is seated at that moment.
                List<PlayerInfo> players = new List<PlayerInfo>();
                foreach (SUserBaseInfo user in GameManager.Instance.UserBaseInfo)
                {
                    players.Add(new PlayerInfo { UserId = user.uiUserID, UserImageNO = user.iImageNO, iPhotoFrame = user.iPhotoFrame, UserName = user.szNickName, UserMoney = user.iMoney, szGameSign = user.szGameSign, iWinCount = user.iWinCount, iLostCount = user.iLostCount });
                }
                uiPlayerList.ShowUI(players);
            };
            UIEventListener.Get(UICommonHelp.FindChildByName(gameObject, "Btn_Group/BtnRule").gameObject).onClick = (go) =>
            {
                gameRule.gameObject.SetActive(true);
                gameRule.ShowUi(iTaxVlue);
            };
            UIEventListener.Get(UICommonHelp.FindChildByName(gameObject, "Btn_Group/BtnClose").gameObject).onClick = (go) =>
            {
                // Quitting is refused while any own bet is on the table outside the waiting state.
                // For example, 100 bet during dealing shows the message, while after settlement
                // (GS_WAIT_NEXT) the quit goes through.
                if (Sum(AreaMyBet) > 0 && GameManager.Instance.CurrentGameState != GAME_STATE.GS_WAIT_NEXT)
                {
                    CshapTolLua.ShowLblMsgText("您已经下注！请等待开奖后再退出！");
                    return;
                }
                GameManager.Instance.GameBase_QuitGame();
            };
        }

        void Start()
        {
            // The audio object is created at runtime and parented under this UI. The music and
            // sound switches come from player prefs and default to on.
            GameObject audiogoj = new GameObject("AudioManager");
            AudioGameManager audiocompent = audiogoj.AddComponent<AudioGameManager>();
            audiocompent.InitUi();
            UICommonHelp.SetParent(gameObject, audiogoj);
            EventManager.Instance.Excute(AUDIOMANAGER.BGSOURCESWITCH, new EventParams(UICommonHelp.GetPlayerPrefsBool("is_open_music_game", true)));
            EventManager.Instance.Excute(AUDIOMANAGER.SOURCESWITCH, new EventParams(UICommonHelp.GetPlayerPrefsBool("is_open_sound_game", true)));
            ShowMe(CommonBase.MyUserInfo.iMoney);
            // Listening starts half a second after Start, once the UI has shown the player's own
            // money.
            StartCoroutine(StartNetWorking());
        }

        IEnumerator StartNetWorking()
        {
            yield return new WaitForSeconds(0.5f);
            GameManager.Instance.GameBase_StartListenData();
        }

        public string GetNoteStr(long note)
        {
            return GameBase.ParseValue(note);
        }

        /// <summary>
        /// Example: own bets {0, 100, 0, 50, 0} sum to 150.
        /// </summary>
        static long Sum(long[] values)
        {
            long sum = 0;
            foreach (long v in values)
            {
                sum += v;
            }
            return sum;
        }

        public void SetChouMa(int[] chouMa)
        {
            for (int i = 0; i < chouMa.Length; i++)
            {
                // Copying i into a local gives each button's closure its own index, since the loop
                // variable is shared across iterations.
                int index = i;
                GameObject btn = UICommonHelp.FindChildByName(gameObject, "ChouMa_Group/BtnChouMa" + i).gameObject;
                UICommonHelp.FindChildByName<UILabel>(btn, "Label").text = GetNoteStr(chouMa[i]);
                UIEventListener.Get(btn).onClick = (go) =>
                {
                    ChouMaIndex = index;
                };
            }
            // Keeps the selection valid when the chip list shrinks: with index 4 selected and only
            // 3 chips, it falls back to 0.
            if (ChouMaIndex >= chouMa.Length)
            {
                ChouMaIndex = 0;
            }
        }

        public void ShowZhuang(SUserBaseInfo zhuang, long money)
        {
            // With no banker, both labels are cleared and the money argument is not used.
            LbZhuangName.text = zhuang == null ? string.Empty : zhuang.szNickName;
            LbZhuangMoney.text = zhuang == null ? string.Empty : GetNoteStr(money);
        }

        public void ShowMe(long money)
        {
            LbMyName.text = CommonBase.MyUserInfo.szNickName;
            LbMyMoney.text = GetNoteStr(money);
        }

        public void ShowGameDetail(GameDetailData detail)
        {
            uiDetail.Show(detail);
        }

        /// <summary>
        /// 携带金币不足下注下限时提示充值
        /// </summary>
        public void ShowRecharge(int lowNoteLimit)
        {
            // Example: a limit of 1000 with 800 carried shows the prompt; 1200 carried, or a limit
            // of 0, hides it.
            if (lowNoteLimit > 0 && CommonBase.MyUserInfo.iMoney < lowNoteLimit)
            {
                GameUIRecharge.Instance.Show(lowNoteLimit);
            }
            else
            {
                GameUIRecharge.Instance.Hide();
            }
        }

        public void StartClock(int time)
        {
            // Each call shows the clock and restarts it from the given seconds.
            clock.gameObject.SetActive(true);
            clock.StartClock(time, null);
        }

        /// <summary>
        /// 新一局：清空下注区、筹码和结算
        /// </summary>
        public void NewRound()
        {
            for (int i = 0; i < Areas.Length; i++)
            {
                Areas[i].ResetPlayerGroup();
            }
            goldManager.HideAllGole();
            gameJS.gameObject.SetActive(false);
            // Zero arrays reset the totals and own bets for areas 1–4 only.
            ShowBets(new long[5], new long[5]);
            // Redraws own money from MyUserInfo, replacing the bet-reduced figure that NoteResult
            // displayed.
            ShowMe(CommonBase.MyUserInfo.iMoney);
        }

        public void ShowBets(long[] totalBet, long[] myBet)
        {
            // Both arrays need at least five entries. A null array keeps that side's stored values
            // but still redraws them.
            for (int i = 1; i < Areas.Length; i++)
            {
                if (totalBet != null)
                {
                    AreaTotalBet[i] = totalBet[i];
                }
                if (myBet != null)
                {
                    AreaMyBet[i] = myBet[i];
                }
                Areas[i].ShowTotalBetNum(AreaTotalBet[i]);
                Areas[i].ShowMyBetNum(AreaMyBet[i]);
            }
        }

        public void NoteResult(MD_GM_NoteResult note)
        {
            // note.itype indexes Areas directly, so the server's bet type is the area number.
            UIPlayerGroup area = Areas[note.itype];
            AreaTotalBet[note.itype] += note.iNum;
            area.ShowTotalBetNum(AreaTotalBet[note.itype]);
            if (note.bDeskStation == CommonBase.MyUserInfo.iDeskStation)
            {
                AreaMyBet[note.itype] += note.iNum;
                area.ShowMyBetNum(AreaMyBet[note.itype]);
                // Shows carried money minus all own bets this round: 5000 carried with bets of 100
                // and 200 shows 4700.
                ShowMe(CommonBase.MyUserInfo.iMoney - Sum(AreaMyBet));
            }
            // The chip image is the bet's position in the chip list; an amount that is not a chip
            // value gives -1, clamped to chip 0.
            int chip = Mathf.Max(0, Array.IndexOf(GameManager.Instance.ChouMa, note.iNum));
            // Animation slots count from 0 for the four bet areas, hence itype - 1.
            goldManager.GetGoldAnima(note.itype - 1, GetNoteStr(note.iNum), chip).SetPosition(area.transform.localPosition);
            if (note.bDeskStation == GameManager.Instance.cbLuckDeskStation)
            {
                area.LuckyNote();
            }
            area.PlayHumanSound();
        }

        /// <summary>
        /// Cards come five per area in area order, so area i reads bytes i*5 to i*5+4 and 25 bytes
        /// cover all areas. A null array leaves the table unchanged.
        /// </summary>
        public void SendCard(byte[] cards)
        {
            if (cards == null)
            {
                return;
            }
            for (int i = 0; i < Areas.Length; i++)
            {
                AreaCards[i] = new byte[5];
                Array.Copy(cards, i * 5, AreaCards[i], 0, 5);
                Areas[i].InitCards(AreaCards[i]);
                for (int j = 0; j < 5; j++)
                {
                    Areas[i].ShowCards(j, true);
                }
            }
            EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("sendcard"));
        }

        public void OpenCard(MD_GM_State_OpenCard open)
        {
            // Uses the five cards stored by SendCard for that area, so it relies on SendCard
            // having run this round.
            Areas[open.bDeskStation].KaiPai(open.bCardHand, open.bCardPoint, AreaCards[open.bDeskStation], open.bCardType, true);
        }

        public void ShowOpenCards(byte[] handCards, byte[] pointCards, int[] cardTypes)
        {
            // If any of the three arrays is missing, no area is opened.
            if (handCards == null || pointCards == null || cardTypes == null)
            {
                return;
            }
            for (int i = 0; i < Areas.Length; i++)
            {
                byte[] hand = new byte[3];
                byte[] point = new byte[2];
                // Hand cards come three per area and point cards two per area: area 2 reads hand
                // bytes 6–8 and point bytes 4–5.
                Array.Copy(handCards, i * 3, hand, 0, 3);
                Array.Copy(pointCards, i * 2, point, 0, 2);
                Areas[i].KaiPai(hand, point, AreaCards[i], cardTypes[i], false);
            }
        }

        public void Settlement(CMD_GM_State_Settlement settlement)
        {
            // Own result is read by the local desk station from the per-seat change array.
            long myWinLost = settlement.iDesktionChageMoney[CommonBase.MyUserInfo.iDeskStation];
            // The settlement panel opens only when there is a banker.
            if (GameManager.Instance.ZhuangUser != null)
            {
                gameJS.gameObject.SetActive(true);
                gameJS.UpdateGameJSUI(GameManager.Instance.ZhuangUser, settlement.iNtChageMoney, myWinLost);
            }
            for (int i = 1; i < Areas.Length; i++)
            {
                // bIsWin holds the four bet areas from 0, so area i uses bIsWin[i - 1].
                if (settlement.bIsWin[i - 1] > 0)
                {
                    Areas[i].PlayWinEffect();
                }
            }
            goldManager.AearCollectChip(settlement.bIsWin);
            RecordList.Add(settlement.bIsWin);
            uiRecord.ReSet(RecordList);
            // Shows carried money plus this round's change: 5000 with -300 shows 4700.
            ShowMe(CommonBase.MyUserInfo.iMoney + myWinLost);
        }

        /// <summary>
        /// 路单：每局4个区域的输赢
        /// </summary>
        public void SetRecord(byte[] isWin, int count)
        {
            // Rebuilds the record from scratch, cutting isWin into 4-byte rounds. It stops at
            // count or when a full round no longer fits: count 3 with 10 bytes gives 2 rounds,
            // since a third would need 12.
            RecordList.Clear();
            for (int i = 0; isWin != null && i < count && (i + 1) * 4 <= isWin.Length; i++)
            {
                byte[] record = new byte[4];
                Array.Copy(isWin, i * 4, record, 0, 4);
                RecordList.Add(record);
            }
            uiRecord.ReSet(RecordList);
        }

        #region 奖池
        public void PoolDataRefresh(long poolMoney)
        {
            // Stored so the pool panel shows the latest value when it is opened later.
            ipoolMoney = poolMoney;
            LbJiangChi.text = GameBase.ParseValue(ipoolMoney);
            if (uiJiangChi.gameObject.activeSelf)
            {
                uiJiangChi.UpdatePoolData(ipoolMoney);
            }
        }

        public void PoolConfig(CMD_GR_PoolConfig config)
        {
            iTaxVlue = config.Tax;
            // The jackpot button shows only when cbPoolSwitch is 1. The tax is kept for the rule
            // panel.
            BtnJiangChi.SetActive(config.cbPoolSwitch == 1);
            uiJiangChi.SetPlane(config.CardTypePro);
        }

        public void PoolDataDistrubute(byte[] dataMsg)
        {
            List<PoolPrizeInfo> prizeList = new List<PoolPrizeInfo>();
            // Splits the payload into fixed-size records of the struct's length.
            foreach (CMD_GR_PoolData_Distrubute distrubute in DataParse.ByteListToStructList<CMD_GR_PoolData_Distrubute>(dataMsg, DataParse.GetStructLength<CMD_GR_PoolData_Distrubute>()))
            {
                SUserBaseInfo user = GameManager.Instance.GetUserItemInfoById((int)distrubute.uUserId);
                if (user == null)
                {
                    // Winners not found among the seated users are skipped for both the popup and
                    // the history.
                    continue;
                }
                // Only prizes on the local player's desk number go into the popup; every known
                // winner still goes into the history.
                if (CommonBase.MyUserInfo.iDeskNO == distrubute.uDeskId)
                {
                    prizeList.Add(new PoolPrizeInfo { UserName = user.szNickName, UserImageNO = user.iImageNO, WinMoney = distrubute.uPoolMoney.ToString(), uCardType = (int)distrubute.uCardType });
                }
                // Drops the oldest entry first, so the history never grows past 10.
                if (jiangChiList.Count >= 10)
                {
                    jiangChiList.RemoveAt(0);
                }
                // The timestamp comes from the local clock in H:m:s form, without zero padding.
                jiangChiList.Add(new JiangChiInfo { DataTime = DateTime.Now.ToString("H:m:s"), UserName = user.szNickName, UserImageNO = user.iImageNO, WinMoney = distrubute.uPoolMoney.ToString(), CardType = (int)distrubute.uCardType });
            }
            if (uiJiangChi.gameObject.activeSelf)
            {
                uiJiangChi.UpdateUI(jiangChiList);
            }
            if (prizeList.Count > 0)
            {
                GameObject uiWin = Instantiate(uiWinPool);
                uiWin.SetActive(true);
                UICommonHelp.SetParent(gameObject, uiWin);
                uiWin.GetComponent<GameUIWinPool>().ShowUi();
                uiWin.GetComponent<GameUIWinPool>().UpdateUI(prizeList);
                // Each popup is a fresh clone, removed after 3 seconds.
                Destroy(uiWin, 3f);
            }
        }

        public void PoolRecord(byte[] dataMsg)
        {
            jiangChiList.Clear();
            List<SUB_GM_PoolRecord> records = DataParse.ByteListToStructList<SUB_GM_PoolRecord>(dataMsg, DataParse.GetStructLength<SUB_GM_PoolRecord>());
            // Takes at most the first 10 records and adds them in reverse: with 12 records,
            // indexes 9 down to 0. The open panel is not refreshed here; the list shows on the
            // next OpenJiangChiPlane.
            for (int i = Mathf.Min(records.Count, 10) - 1; i >= 0; i--)
            {
                jiangChiList.Add(new JiangChiInfo
                {
                    DataTime = new string(System.Text.Encoding.ASCII.GetChars(records[i].sTime)),
                    UserName = CommonManager.ByteArrayToString(records[i].sName),
                    UserImageNO = records[i].cbFace,
                    WinMoney = records[i].iPoolMoney.ToString(),
                    CardType = records[i].bCardType
                });
            }
        }

        void OpenJiangChiPlane(GameObject go)
        {
            // Opening the panel always redraws it from the stored pool money and history.
            uiJiangChi.gameObject.SetActive(true);
            uiJiangChi.ShowUi(ipoolMoney);
            uiJiangChi.UpdateUI(jiangChiList);
        }
        #endregion
    }
}
