/*
 * Drives an 11-area table with 6 chip values. Awake finds every panel, hides the pop-ups and wires
 * the buttons, and Start begins listening. GameManager then feeds in state, bets, prizes, the
 * banker queue and pool data. The displayed money is derived rather than stored: until settlement,
 * UpdateBets subtracts the local stakes and raise money from iMoney, and ShowSettlement adds the
 * win/loss and flips mSettled. Entering the note state clears the totals and the lights from the
 * previous round.
 */
using System.Collections.Generic;
using Common;
using UnityEngine;

namespace _308
{
    /// <summary>
    /// 游戏界面根节点：找到各面板并初始化，按消息驱动下注区、开奖灯、路单、上庄列表和结算
    /// </summary>
    public class GameUIManager : MonoBehaviour
    {
        public static GameUIManager Instance;

        /// <summary>
        /// 庄家位置
        /// </summary>
        public int StationZhuang = 255;

        /// <summary>
        /// Sizes every per-area array. Area messages must supply at least this many entries,
        /// because UpdateBets and CancelNotes index all 11.
        /// </summary>
        private const int AreaCount = 11;

        private UIShangZhuangList ShangZhuangList;
        private UIJiesuan Jiesuan;
        private UIRecord Record;
        private UIHelp Help;
        private GameUIJiangChi JiangChi;
        private GameUIWinPool WinPool;
        private UIPlayerList PlayerList;
        private UIGoldManager GoldManager;
        private UISprite IconBetNum;
        private UISprite IconBetBg;
        private UILabel LbTime;
        private UILabel LbMoney;
        private UILabel LbZhuangName;
        private UILabel LbZhuangMoney;
        private GameObject[] GoArea = new GameObject[AreaCount];
        private UILabel[] LbAllBet = new UILabel[AreaCount];
        private UILabel[] LbMyBet = new UILabel[AreaCount];
        private UILabel[] LbChip = new UILabel[6];

        private long[] mAllBet = new long[AreaCount];
        private long[] mMyBet = new long[AreaCount];
        private int[] mNotes = new int[6];
        private int mNoteKind;
        private uint mState;
        /// <summary>
        /// False while the round is open. Once true, UpdateBets stops subtracting the stakes from
        /// the shown money.
        /// </summary>
        private bool mSettled;
        private float mLeftTime;
        private long mNtLeastMoney;
        private long mPoolMoney;
        private int mTax;
        /// <summary>
        /// The local seat's raises this round. It is subtracted from the shown money until
        /// settlement.
        /// </summary>
        private long mAddMoney;
        /// <summary>
        /// At most 10 pool-win rows, oldest first. PoolDistribute appends and trims, and PoolRecord
        /// replaces the whole list.
        /// </summary>
        private List<JiangChiInfo> mJiangChiList = new List<JiangChiInfo>();
        /// <summary>
        /// Seats waiting to become banker. The banker button reads it to decide whether to offer
        /// joining.
        /// </summary>
        private List<byte> mNtList = new List<byte>();
        /// <summary>
        /// Every light lit this round, so all of them can be stopped when the next note state
        /// begins.
        /// </summary>
        private List<UIEntity> listLight = new List<UIEntity>();

        void Awake()
        {
            Instance = this;
            ShangZhuangList = UICommonHelp.FindChildByName<UIShangZhuangList>(gameObject, "UIShangZhuangList");
            Jiesuan = UICommonHelp.FindChildByName<UIJiesuan>(gameObject, "UIJiesuan");
            Jiesuan.gameObject.SetActive(false);
            Record = UICommonHelp.FindChildByName<UIRecord>(gameObject, "UIRecord");
            Help = UICommonHelp.FindChildByName<UIHelp>(gameObject, "UIHelp");
            Help.InitUi();
            Help.gameObject.SetActive(false);
            JiangChi = UICommonHelp.FindChildByName<GameUIJiangChi>(gameObject, "GameUIJiangChi");
            JiangChi.InstanceUI();
            JiangChi.gameObject.SetActive(false);
            WinPool = UICommonHelp.FindChildByName<GameUIWinPool>(gameObject, "GameUIWinPool");
            WinPool.gameObject.SetActive(false);
            PlayerList = UICommonHelp.FindChildByName<UIPlayerList>(gameObject, "UIPlayerList");
            GoldManager = UICommonHelp.FindChildByName<UIGoldManager>(gameObject, "UIGoldManager");
            IconBetNum = UICommonHelp.FindChildByName<UISprite>(gameObject, "UIGoldManager/IconBetNum");
            IconBetBg = UICommonHelp.FindChildByName<UISprite>(gameObject, "UIGoldManager/IconBetBg");

            LbTime = UICommonHelp.FindChildByName<UILabel>(gameObject, "LbTime");
            LbMoney = UICommonHelp.FindChildByName<UILabel>(gameObject, "LbMoney");
            LbZhuangName = UICommonHelp.FindChildByName<UILabel>(gameObject, "Zhuang/LbName");
            LbZhuangMoney = UICommonHelp.FindChildByName<UILabel>(gameObject, "Zhuang/LbMoney");
            EventDelegate.Set(UICommonHelp.FindChildByName<UIButton>(gameObject, "Zhuang/BtnShangZhuang").onClick, () =>
            {
                // The seat is cast to byte to compare against the byte queue. ShowUI gets true
                // only when the player is neither queued nor already banker.
                byte me = (byte)CommonBase.MyUserInfo.iDeskStation;
                ShangZhuangList.ShowUI(!mNtList.Contains(me) && StationZhuang != me);
            });
            EventDelegate.Set(UICommonHelp.FindChildByName<UIButton>(gameObject, "BtnHelp").onClick, () =>
            {
                Help.gameObject.SetActive(true);
                Help.Show(mTax);
            });
            EventDelegate.Set(UICommonHelp.FindChildByName<UIButton>(gameObject, "BtnJiangChi").onClick, () =>
            {
                JiangChi.gameObject.SetActive(true);
                JiangChi.ShowUi(mPoolMoney);
                JiangChi.UpdateUI(mJiangChiList);
            });
            EventDelegate.Set(UICommonHelp.FindChildByName<UIButton>(gameObject, "BtnPlayerList").onClick, OnBtnPlayerList);

            for (int i = 0; i < AreaCount; i++)
            {
                // Copies of the loop index give each area and chip lambda its own number, instead
                // of all sharing the loop variable's final value.
                int area = i;
                GoArea[i] = UICommonHelp.FindChildByName(gameObject, "Areas/Area_" + i).gameObject;
                LbAllBet[i] = UICommonHelp.FindChildByName<UILabel>(GoArea[i], "LbAllBet");
                LbMyBet[i] = UICommonHelp.FindChildByName<UILabel>(GoArea[i], "LbBet");
                EventDelegate.Set(GoArea[i].GetComponent<UIButton>().onClick, () => RequestNote(area));
            }
            for (int i = 0; i < LbChip.Length; i++)
            {
                int kind = i;
                LbChip[i] = UICommonHelp.FindChildByName<UILabel>(gameObject, "Chips/Chip_" + i + "/Label");
                EventDelegate.Set(UICommonHelp.FindChildByName<UIButton>(gameObject, "Chips/Chip_" + i).onClick, () => mNoteKind = kind);
            }
            // Draws zero totals and the starting money before any data arrives.
            UpdateBets();
        }

        void Start()
        {
            // Start runs after every Awake, so all references here are set before listening
            // begins.
            GameManager.Instance.GameBase_StartListenData();
        }

        void Update()
        {
            if (mLeftTime > 0)
            {
                mLeftTime -= Time.deltaTime;
                LbTime.text = Mathf.CeilToInt(Mathf.Max(mLeftTime, 0)).ToString();
            }
        }

        /// <summary>
        /// 断线重连：自己的位置、上庄条件、庄家、筹码、状态和路单
        /// </summary>
        public void SetStation(CMD_GM_Station_Head station)
        {
            CommonBase.MyUserInfo.iDeskStation = station.bDeskStation;
            mNtLeastMoney = station.iNtLeastMoney;
            // The chip array is taken from the message by reference. LbChip.Length is 6, so the
            // message must supply at least 6 values.
            mNotes = station.iCanSelectNotes;
            for (int i = 0; i < LbChip.Length; i++)
            {
                LbChip[i].text = GameBase.ParseValue(mNotes[i]);
            }
            // The banker is set before the state so the label is filled even when the state clears
            // the round.
            SetZhuang(station.iNtStation);
            SetState(station.bStation, station.iLeftTick);
            // 前 mCurRecordIndex 个是已开的结果，旧的在前
            Record.ReSet(new List<byte>(station.mRecordData).GetRange(0, station.mCurRecordIndex));
        }

        public void SetState(uint state, int tick)
        {
            mState = state;
            // The tick is used directly as seconds here. The label is written at once so it shows
            // before the first Update.
            mLeftTime = tick;
            LbTime.text = tick.ToString();
            if (state == (uint)GameState.GAMESTATE_NOTE)
            {
                // 新一局：清掉上局的注、灯和结算
                System.Array.Clear(mAllBet, 0, AreaCount);
                System.Array.Clear(mMyBet, 0, AreaCount);
                mAddMoney = 0;
                mSettled = false;
                UpdateBets();
                // A light lit twice this round is stopped twice, once per entry in the list.
                for (int i = 0; i < listLight.Count; i++)
                {
                    listLight[i].StopAlpha();
                }
                listLight.Clear();
                Jiesuan.Hide();
            }
        }

        public void SetAreaNotes(long[] allNotes, long[] selfNotes)
        {
            // Replaces both arrays with the message's own arrays. Their length must be at least
            // AreaCount.
            mAllBet = allNotes;
            mMyBet = selfNotes;
            UpdateBets();
        }

        /// <summary>
        /// 玩家下注：区域总注、自己的注和筹码
        /// </summary>
        public void AddNote(int deskStation, int area, int kind, long money)
        {
            mAllBet[area] += money;
            bool isMe = deskStation == CommonBase.MyUserInfo.iDeskStation;
            if (isMe)
            {
                mMyBet[area] += money;
            }
            UpdateBets();
            // The chip label shows the raw amount as a number rather than through ParseValue.
            UIGoldAnima gold = GoldManager.CreatGold(deskStation, GoldManager.gameObject, money.ToString(), kind, IconBetNum, IconBetBg);
            // Local chips start at the money label and other seats' chips at the player list.
            gold.GotoPosition(isMe ? LbMoney.transform.localPosition : PlayerList.transform.localPosition, GoArea[area].transform.localPosition);
        }

        /// <summary>
        /// 取消本局下注：各区域退回，该座位的筹码收走
        /// </summary>
        public void CancelNotes(int deskStation, long[] notes)
        {
            for (int i = 0; i < AreaCount; i++)
            {
                mAllBet[i] -= notes[i];
                if (deskStation == CommonBase.MyUserInfo.iDeskStation)
                {
                    mMyBet[i] -= notes[i];
                }
            }
            GoldManager.RemoveGold(deskStation);
            UpdateBets();
        }

        /// <summary>
        /// 加注：自己加注的钱在结算前从身上扣掉
        /// </summary>
        public void AddMoney(int deskStation, int money)
        {
            // Raises from other seats are ignored; only the local seat's raise changes the shown
            // money.
            if (deskStation == CommonBase.MyUserInfo.iDeskStation)
            {
                mAddMoney += money;
                UpdateBets();
            }
        }

        void UpdateBets()
        {
            long myAll = 0;
            for (int i = 0; i < AreaCount; i++)
            {
                LbAllBet[i].text = GameBase.ParseValue(mAllBet[i]);
                LbMyBet[i].text = GameBase.ParseValue(mMyBet[i]);
                myAll += mMyBet[i];
            }
            // 结算前身上的钱要扣掉本局自己的注，结算后输赢已算进去
            LbMoney.text = GameBase.ParseValue(CommonBase.MyUserInfo.iMoney - (mSettled ? 0 : myAll + mAddMoney));
        }

        /// <summary>
        /// 自己下注：只在下注时间，庄家不能下注
        /// </summary>
        public void RequestNote(int area)
        {
            if (mState != (uint)GameState.GAMESTATE_NOTE)
            {
                CshapTolLua.ShowLblMsgText("请在下注时间下注!");
                return;
            }
            // The banker seat is refused locally, so no bet is sent.
            if (StationZhuang == CommonBase.MyUserInfo.iDeskStation)
            {
                CshapTolLua.ShowLblMsgText("自己是庄家，不能下注!");
                return;
            }
            CMD_GM_NoteData note = new CMD_GM_NoteData();
            note.nDeskStation = CommonBase.MyUserInfo.iDeskStation;
            note.AreaIndex = area;
            note.NoteKind = mNoteKind;
            // Each click sends a single chip of the selected value. The totals change only when
            // the server's note message comes back through AddNote.
            note.NoteMoney = mNotes[mNoteKind];
            GameManager.Instance.SendGameData<CMD_GM_NoteData>(note, 2000180, (int)ASS_GAME_MSG_TYPE.GM_SUB_NOTE);
        }

        /// <summary>
        /// 开奖：主奖的灯闪烁，附奖的灯各闪一次，结果记入路单
        /// </summary>
        public void ShowPrize(CMD_GM_StateUpdate_OpenPrize prize)
        {
            // The main light blinks until the next note state stops it. Each sub-prize light
            // blinks once.
            UIEntity light = GetLight(prize.bPrizeIndex);
            light.PlayBlinkAnima();
            for (int i = 0; i < prize.bSubPrizeCount; i++)
            {
                GetLight(prize.bSubPrizeIndex[i]).PlayOneBlikAnima();
            }
            Record.InsertRecordIterm(prize.bPrize);
        }

        UIEntity GetLight(int index)
        {
            // The light is looked up by name on every call and recorded in listLight, even if it
            // is already there.
            UIEntity light = UICommonHelp.FindChildByName<UIEntity>(gameObject, "Lights/Light_" + index);
            listLight.Add(light);
            return light;
        }

        public void ShowSettlement(CMD_GM_StateUpdate_Settlement settlement)
        {
            // SetState runs first with the settlement state.
            SetState(settlement.iState, settlement.Tick);
            Jiesuan.Show(settlement.WinLoseMoney, settlement.iBankerWinLoseMoney, StationZhuang,
                settlement.RankingStation, settlement.RankingMoney, settlement.RankingCount);
            GoldManager.RevokePosition();
            // Money is added before mSettled is set and UpdateBets runs, so the label shows the
            // full settled balance without deducting the stakes.
            CommonBase.MyUserInfo.iMoney += settlement.WinLoseMoney;
            mSettled = true;
            UpdateBets();
            // Re-reading the banker refreshes the banker's shown money after settlement.
            SetZhuang(StationZhuang);
        }

        public void SetZhuang(int station)
        {
            StationZhuang = station;
            SUserBaseInfo user = GameManager.Instance.GetUserByStation(station);
            LbZhuangName.text = user != null ? user.szNickName : string.Empty;
            LbZhuangMoney.text = user != null ? GameBase.ParseValue(user.iMoney) : string.Empty;
        }

        public void SetNtList(int station, List<byte> list)
        {
            // The new queue replaces the old one. The same list goes to the banker panel together
            // with the minimum money to become banker.
            mNtList = list;
            SetZhuang(station);
            ShangZhuangList.SetShangZhuanglistInfo(mNtLeastMoney, list);
        }

        public void SetPoolMoney(long poolMoney)
        {
            mPoolMoney = poolMoney;
            // The amount is cached so the pool panel can show it when opened later.
            JiangChi.UpdatePoolData(poolMoney);
        }

        public void SetPoolConfig(CMD_GR_PoolConfig config)
        {
            mTax = config.Tax;
            JiangChi.SetPlane(config.CardTypePro, config.iFetchPercent);
        }

        /// <summary>
        /// 奖池发奖：记入奖池记录，本桌的获奖者弹出获奖界面
        /// </summary>
        public void PoolDistribute(List<CMD_GR_PoolData_Distrubute> list)
        {
            List<PoolPrizeInfo> prizeList = new List<PoolPrizeInfo>();
            foreach (CMD_GR_PoolData_Distrubute distrubute in list)
            {
                // Winners not found in the room are skipped entirely, with neither a popup nor a
                // history row.
                SUserBaseInfo user = GameManager.Instance.GetUserItemInfoById((int)distrubute.uUserId);
                if (user == null)
                {
                    continue;
                }
                // Only winners at the local player's desk number go to the popup; every known
                // winner goes into the history.
                if (CommonBase.MyUserInfo.iDeskNO == distrubute.uDeskId)
                {
                    prizeList.Add(new PoolPrizeInfo { UserName = user.szNickName, UserImageNO = user.iImageNO, WinMoney = distrubute.uPoolMoney.ToString(), uCardType = (int)distrubute.uCardType });
                }
                // Trimming before appending keeps the history at 10 rows, dropping the oldest
                // first.
                if (mJiangChiList.Count >= 10)
                {
                    mJiangChiList.RemoveAt(0);
                }
                // The time is the local clock when the message arrives, formatted as hours,
                // minutes and seconds.
                mJiangChiList.Add(new JiangChiInfo { DataTime = System.DateTime.Now.ToString("HH:mm:ss"), UserName = user.szNickName, UserImageNO = user.iImageNO, WinMoney = distrubute.uPoolMoney.ToString(), CardType = (int)distrubute.uCardType });
            }
            // An open pool panel is refreshed at once. Otherwise the new rows show when it is next
            // opened.
            if (JiangChi.gameObject.activeSelf)
            {
                JiangChi.UpdateUI(mJiangChiList);
            }
            if (prizeList.Count > 0)
            {
                WinPool.gameObject.SetActive(true);
                WinPool.ShowUi();
                WinPool.UpdateUI(prizeList);
            }
        }

        /// <summary>
        /// 中奖记录：最多 10 条
        /// </summary>
        public void PoolRecord(List<SUB_GM_PoolRecord> records)
        {
            mJiangChiList.Clear();
            // Takes at most the first 10 records in reverse order. For example, with 12 records,
            // indices 9 down to 0 are added, so record 0 ends up last. The panel is not redrawn
            // here.
            for (int i = Mathf.Min(records.Count, 10) - 1; i >= 0; i--)
            {
                mJiangChiList.Add(new JiangChiInfo
                {
                    DataTime = System.Text.Encoding.ASCII.GetString(records[i].sTime).TrimEnd('\0'),
                    UserName = CommonManager.ByteArrayToString(records[i].sName),
                    UserImageNO = records[i].cbFace,
                    WinMoney = records[i].iPoolMoney.ToString(),
                    CardType = records[i].bCardType
                });
            }
        }

        void OnBtnPlayerList()
        {
            // Rebuilt from the room's users on every click, so names and money are current.
            List<PlayerInfo> list = new List<PlayerInfo>();
            foreach (SUserBaseInfo user in GameManager.Instance.UserBaseInfo)
            {
                PlayerInfo info = new PlayerInfo();
                info.UserId = user.uiUserID;
                info.UserImageNO = user.iImageNO;
                info.iPhotoFrame = user.iPhotoFrame;
                info.UserName = user.szNickName;
                info.UserMoney = user.iMoney;
                list.Add(info);
            }
            PlayerList.ShowUI(list);
        }
    }
}
