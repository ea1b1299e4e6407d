/*
 * Runs the betting-table screen. Awake finds the 12 areas, the 6 chips, the labels and the
 * sub-panels by child path, wires up their clicks, and starts network listening after 0.2 seconds.
 * GameManager then drives the screen: SetStation and SetTable run on joining, and StartNote,
 * OpenPrize and Settlement run each round. AddNote, CancelNotes and SetPlayerNote keep AreaAll,
 * AreaSelf and the local money in step. mState gates area clicks, Update counts down mLeftTime,
 * and mPrize carries the open-prize result into Settlement.
 */
using System.Collections;
using System.Collections.Generic;
using Common;
using UnityEngine;

namespace _306
{
    /// <summary>
    /// 场景的根：找到各面板、12 个下注区、6 个筹码、庄家和筹码堆，按 GameManager 收到的消息显示。
    /// 下注阶段点下注区发送下注，其它阶段不接受。
    /// </summary>
    public class GameUIManager : MonoBehaviour
    {
        public static GameUIManager Instance;

        private GameObject[] GoArea = new GameObject[12];
        private UILabel[] LbAreaAll = new UILabel[12];
        private UILabel[] LbAreaSelf = new UILabel[12];
        private UILabel[] LbAreaPoint = new UILabel[12];
        private UIEntity[] AreaLight = new UIEntity[12];
        private UILabel[] LbChip = new UILabel[6];
        private UILabel LbName;
        private UILabel LbMoney;
        private UILabel LbBanker;
        private UILabel LbTime;
        private UILabel LbJiangChi;
        private GameObject GoGold;
        private UISprite IconBetNum;
        private UISprite IconBetSprite;

        public UICaijing Caijing { get; private set; }
        private UIGoldManager uiGold;
        private UIRecord uiRecord;
        private UIJiesuan uiJiesuan;
        private UIAnimation uiAnimation;
        private UIHelp uiHelp;
        private UIPlayerList uiPlayerList;
        private GameUIJiangChi uiJiangChi;
        private GameUIWinPool uiWinPool;

        private GameState mState;
        /// <summary>
        /// These hold per-area totals for all players and for the local player, indexed by the same
        /// area numbers that WinAreas returns. UpdateAreas writes both to the labels.
        /// </summary>
        private long[] AreaAll = new long[12];
        private long[] AreaSelf = new long[12];
        /// <summary>
        /// Chip values come from the station head. mChipIndex starts at 0, the first chip, and the
        /// value is read only when an area is clicked.
        /// </summary>
        private int[] mChips = new int[6];
        private int mChipIndex;
        private float mLeftTime;
        /// <summary>
        /// A value of -1 shows the system banker until a station or banker message supplies a seat.
        /// </summary>
        private int mNtStation = -1;
        /// <summary>
        /// Holds the last open-prize message, which Settlement reads for the win and ranking
        /// figures.
        /// </summary>
        private CMD_GM_StateUpdate_OpenPrize mPrize;
        private int iTaxVlue;
        private long ipoolMoney;
        private List<JiangChiInfo> jiangChiList = new List<JiangChiInfo>();

        void Awake()
        {
            Instance = this;
            for (int i = 0; i < 12; i++)
            {
                GoArea[i] = UICommonHelp.FindChildByName(gameObject, "Area_Team/Area_" + i).gameObject;
                LbAreaAll[i] = UICommonHelp.FindChildByName<UILabel>(GoArea[i], "Label_All");
                LbAreaSelf[i] = UICommonHelp.FindChildByName<UILabel>(GoArea[i], "Label_Self");
                LbAreaPoint[i] = UICommonHelp.FindChildByName<UILabel>(GoArea[i], "Label_Point");
                AreaLight[i] = UICommonHelp.FindChildByName<UIEntity>(GoArea[i], "Light");
                // Each closure needs its own copy of the index. A lambda that captured i would see
                // its final value, 12, for every area.
                int index = i;
                EventDelegate.Set(GoArea[i].GetComponent<UIButton>().onClick, () => OnBtnArea(index));
            }
            for (int i = 0; i < 6; i++)
            {
                GameObject chip = UICommonHelp.FindChildByName(gameObject, "Chip_Team/Chip_" + i).gameObject;
                LbChip[i] = UICommonHelp.FindChildByName<UILabel>(chip, "Label");
                int index = i;
                EventDelegate.Set(chip.GetComponent<UIButton>().onClick, () => mChipIndex = index);
            }
            LbName = UICommonHelp.FindChildByName<UILabel>(gameObject, "Player/Label_Name");
            LbMoney = UICommonHelp.FindChildByName<UILabel>(gameObject, "Player/Label_Money");
            LbBanker = UICommonHelp.FindChildByName<UILabel>(gameObject, "Banker/Label_Name");
            LbTime = UICommonHelp.FindChildByName<UILabel>(gameObject, "Label_Time");
            LbJiangChi = UICommonHelp.FindChildByName<UILabel>(gameObject, "Btn_JiangChi/Label");
            EventDelegate.Set(UICommonHelp.FindChildByName<UIButton>(gameObject, "Btn_JiangChi").onClick, OpenJiangChiPlane);
            EventDelegate.Set(UICommonHelp.FindChildByName<UIButton>(gameObject, "Btn_Help").onClick, OpenHelp);
            EventDelegate.Set(UICommonHelp.FindChildByName<UIButton>(gameObject, "Btn_PlayerList").onClick, OpenPlayerList);

            uiGold = UICommonHelp.FindChildByName<UIGoldManager>(gameObject, "Gold");
            GoGold = uiGold.gameObject;
            IconBetNum = UICommonHelp.FindChildByName<UISprite>(GoGold, "IconNum");
            IconBetSprite = UICommonHelp.FindChildByName<UISprite>(GoGold, "IconBg");
            // The bet-number and background sprites start hidden and are passed to CreatGold for
            // every note.
            UICommonHelp.SetActiveStatus(false, IconBetNum.gameObject, IconBetSprite.gameObject);
            Caijing = UICommonHelp.FindChildByName<UICaijing>(gameObject, "Caijing");
            uiRecord = UICommonHelp.FindChildByName<UIRecord>(gameObject, "Record");
            uiAnimation = UICommonHelp.FindChildByName<UIAnimation>(gameObject, "Animation");
            uiJiesuan = UICommonHelp.FindChildByName<UIJiesuan>(gameObject, "Jiesuan");
            uiHelp = UICommonHelp.FindChildByName<UIHelp>(gameObject, "Help");
            uiHelp.InitUi();
            uiPlayerList = UICommonHelp.FindChildByName<UIPlayerList>(gameObject, "PlayerList");
            uiJiangChi = UICommonHelp.FindChildByName<GameUIJiangChi>(gameObject, "JiangChi");
            uiJiangChi.InstanceUI();
            uiWinPool = UICommonHelp.FindChildByName<GameUIWinPool>(gameObject, "WinPool");
            UICommonHelp.SetActiveStatus(false, uiJiesuan.gameObject, uiHelp.gameObject, uiJiangChi.gameObject, uiWinPool.gameObject);
            UpdateMoney();
            // Listening starts 0.2 seconds later from a coroutine, after every lookup above is
            // assigned, so the first HandleData call finds the widgets in place.
            StartCoroutine(StartNetWorking());
        }

        IEnumerator StartNetWorking()
        {
            yield return new WaitForSeconds(0.2f);
            GameManager.Instance.GameBase_StartListenData();
        }

        void Update()
        {
            if (mLeftTime > 0)
            {
                mLeftTime -= Time.deltaTime;
                // The display rounds up to whole seconds, so 2.3 seconds left shows 3. The frame
                // that crosses zero writes 0, and after that the check skips further updates.
                LbTime.text = Mathf.CeilToInt(Mathf.Max(mLeftTime, 0)).ToString();
            }
        }

        /// <summary>
        /// 开出的动物所中的区域：鸟类另中飞禽，兽类另中走兽，金鲨银鲨只中自己
        /// </summary>
        public static List<int> WinAreas(int prize)
        {
            List<int> areas = new List<int>();
            // Any value outside the three branches gives an empty list. The range checks depend on
            // enum order, with Yan to Ying and Lion to Rabit each forming a contiguous block.
            if (prize == (int)KindAnimal.JS || prize == (int)KindAnimal.YS)
            {
                areas.Add(prize);
            }
            else if (prize >= (int)KindAnimal.Yan && prize <= (int)KindAnimal.Ying)
            {
                areas.Add(prize);
                areas.Add((int)KindAnimal.FeiQin);
            }
            else if (prize >= (int)KindAnimal.Lion && prize <= (int)KindAnimal.Rabit)
            {
                areas.Add(prize);
                areas.Add((int)KindAnimal.ZouShou);
            }
            return areas;
        }

        /// <summary>
        /// 18 条开奖记录是环形的：index 是下一条要写的位置，即最早的一条；0 为空
        /// </summary>
        public static List<byte> RecordList(byte[] record, int index)
        {
            List<byte> list = new List<byte>();
            for (int i = 0; i < record.Length; i++)
            {
                // Reading starts at index and wraps around, so the oldest record comes first. With
                // 18 slots and index 2, the order is slots 2 to 17, then 0 and 1; zero slots are
                // dropped.
                byte prize = record[(index + i) % record.Length];
                if (prize != 0)
                {
                    list.Add(prize);
                }
            }
            return list;
        }

        public void SetState(uint state, int tick)
        {
            mState = (GameState)state;
            // Tick is in milliseconds, so 15000 gives 15 seconds.
            mLeftTime = tick / 1000f;
            // Entering the note or wait-next state clears the previous prize's area flashes and
            // hides the result panel.
            if (mState == GameState.GAMESTATE_NOTE || mState == GameState.GAMESTATE_WAITNEXT)
            {
                for (int i = 0; i < 12; i++)
                {
                    AreaLight[i].Flash_Show(false);
                }
                uiJiesuan.Hide();
            }
        }

        public void SetStation(CMD_GM_Station_Head head)
        {
            // The local seat is set first, so later seat comparisons in AddNote, CancelNotes and
            // SetPlayerNote use it.
            CommonBase.MyUserInfo.iDeskStation = head.bDeskStation;
            for (int i = 0; i < 6; i++)
            {
                mChips[i] = head.iCanSelectNotes[i];
                LbChip[i].text = GameBase.ParseValue(mChips[i]);
            }
            SetPoints(head.iNotePoint);
            SetState(head.bStation, head.iLeftTick);
            SetBanker(head.iNtStation);
            UpdateMoney();
        }

        /// <summary>
        /// 庄家换人（断线包或申请、下庄）
        /// </summary>
        public void SetBanker(int station)
        {
            mNtStation = station;
            SUserBaseInfo banker = GameManager.Instance.GetUserByStation(mNtStation);
            // A negative seat shows the system-banker text. A seat with no user found shows an
            // empty name.
            LbBanker.text = mNtStation < 0 ? "系统坐庄" : (banker != null ? banker.szNickName : string.Empty);
        }

        void SetPoints(byte[] points)
        {
            for (int i = 0; i < 12; i++)
            {
                LbAreaPoint[i].text = "x" + points[i];
            }
        }

        public void SetTable(int[] self, int[] all, byte[] record, int recordIndex)
        {
            for (int i = 0; i < 12; i++)
            {
                // Copies 12 entries, so both arrays must be at least that long. The int values
                // widen into the long totals.
                AreaSelf[i] = self[i];
                AreaAll[i] = all[i];
            }
            UpdateAreas();
            uiRecord.ReSet(RecordList(record, recordIndex));
        }

        public void StartNote(CMD_GM_StateUpdate_Note msg)
        {
            SetState(msg.iState, msg.Tick);
            SetPoints(msg.BasePoint);
            // At the start of a new round, both totals restart from zero and the records are
            // rebuilt from the message.
            SetTable(new int[12], new int[12], msg.RecordData, msg.mCurRecord);
            Caijing.StatUpdate(msg);
        }

        public void OpenPrize(CMD_GM_StateUpdate_OpenPrize msg)
        {
            SetState(msg.iState, msg.Tick);
            mPrize = msg;
            // Every prize index lights all of its areas. For example, a bird result also loops
            // FeiQin's light.
            for (int n = 0; n < msg.PrizeIndex.Length; n++)
            {
                foreach (int area in WinAreas(msg.PrizeIndex[n]))
                {
                    AreaLight[area].PlayLoop();
                }
            }
            // Only the first prize drives the animation and the record. The animation is given the
            // whole remaining state time that SetState has just set.
            uiAnimation.StartAnimation(msg.PrizeIndex[0], mLeftTime, null);
            Caijing.EndUpdate();
            uiRecord.InsertRecordIterm((byte)msg.PrizeIndex[0]);
        }

        /// <summary>
        /// 结算：显示自己、庄家的输赢和前五名，筹码收回（中途进入、没见到开奖时只换状态）
        /// </summary>
        public void Settlement(uint state, int tick)
        {
            SetState(state, tick);
            // Chips are recalled before the check, so they return even when no prize is stored.
            uiGold.RevokePosition();
            if (mPrize.PrizeIndex == null)
            {
                return;
            }
            // The shown win is the sum of both win-lose fields. mPrize is not cleared here, so it
            // stays set until the next OpenPrize replaces it.
            uiJiesuan.Show(mPrize.WinLoseMoney + mPrize.SecondWinLoseMoney, mPrize.iBankerWinMoney, mNtStation, mPrize.RankingStation, mPrize.RankingMoney, mPrize.RankingCount);
        }

        /// <summary>
        /// 某座位在某区域下注：加到区域上，筹码飞到区域；自己的同时扣减金币
        /// </summary>
        public void AddNote(int deskStation, int area, int kind, long money)
        {
            // Every seat's note adds to AreaAll. Only a note from the local seat also adds to
            // AreaSelf and subtracts from the local money.
            bool isMine = deskStation == CommonBase.MyUserInfo.iDeskStation;
            AreaAll[area] += money;
            if (isMine)
            {
                AreaSelf[area] += money;
                CommonBase.MyUserInfo.iMoney -= money;
                UpdateMoney();
            }
            UpdateAreas();
            // The chip sprite kind is capped at 4, so kinds 4 and 5 look the same. Replayed notes
            // always pass 0.
            UIGoldAnima gold = uiGold.CreatGold(deskStation, GoGold, GameBase.ParseValue(money), Mathf.Min(kind, 4), IconBetNum, IconBetSprite);
            // The local player's chips fly from the money panel and other players' chips fly from
            // the player-list button, and both go to the area.
            Vector3 from = isMine ? LbMoney.transform.parent.localPosition : uiPlayerList.transform.localPosition;
            gold.GotoPosition(from, GoArea[area].transform.localPosition);
        }

        /// <summary>
        /// 取消下注：各区域退回，筹码收走，自己的金币退回
        /// </summary>
        public void CancelNotes(int deskStation, long[] notes)
        {
            for (int i = 0; i < 12; i++)
            {
                // Each area is reduced by the cancelled amount, and for the local seat the money
                // is also given back. notes must have at least 12 entries.
                AreaAll[i] -= notes[i];
                if (deskStation == CommonBase.MyUserInfo.iDeskStation)
                {
                    AreaSelf[i] -= notes[i];
                    CommonBase.MyUserInfo.iMoney += notes[i];
                }
            }
            uiGold.RemoveGold(deskStation);
            UpdateAreas();
            UpdateMoney();
        }

        public void SetPlayerNote(CMD_GM_PlayerNoteInfo info)
        {
            // Only the local seat is applied. The server's money replaces the local figure,
            // AreaSelf is replaced by the record's array, and AreaAll is left unchanged.
            if (info.mDeskStation == CommonBase.MyUserInfo.iDeskStation)
            {
                CommonBase.MyUserInfo.iMoney = info.mUserMoney;
                AreaSelf = info.mNote;
                UpdateAreas();
                UpdateMoney();
            }
        }

        void UpdateAreas()
        {
            for (int i = 0; i < 12; i++)
            {
                LbAreaAll[i].text = GameBase.ParseValue(AreaAll[i]);
                LbAreaSelf[i].text = GameBase.ParseValue(AreaSelf[i]);
            }
        }

        void UpdateMoney()
        {
            LbName.text = CommonBase.MyUserInfo.szNickName;
            LbMoney.text = GameBase.ParseValue(CommonBase.MyUserInfo.iMoney);
        }

        void OnBtnArea(int area)
        {
            // Clicks outside the note state only show a prompt, and nothing is sent.
            if (mState != GameState.GAMESTATE_NOTE)
            {
                CshapTolLua.ShowLblMsgText("请在下注时间下注");
                return;
            }
            CMD_GM_NoteData note = new CMD_GM_NoteData();
            note.nDeskStation = CommonBase.MyUserInfo.iDeskStation;
            note.AreaIndex = area;
            note.NoteKind = mChipIndex;
            // Nothing changes locally at this point. The totals and money update only when the
            // server's GM_SUB_NOTE reaches AddNote.
            note.NoteMoney = mChips[mChipIndex];
            GameManager.Instance.SendGameData(note, (int)GameRoomConfig.NetMsgMain.ASS_GR_GAME_BASE, (int)ASS_GAME_MSG_TYPE.GM_SUB_NOTE);
        }

        void OpenHelp()
        {
            uiHelp.gameObject.SetActive(true);
            // The tax stays 0 until a pool config message arrives.
            uiHelp.Show(iTaxVlue);
        }

        void OpenPlayerList()
        {
            List<PlayerInfo> players = new List<PlayerInfo>();
            foreach (SUserBaseInfo user in GameManager.Instance.UserBaseInfo)
            {
                PlayerInfo info = new PlayerInfo();
                info.UserId = user.uiUserID;
                info.UserImageNO = user.iImageNO;
                info.iPhotoFrame = user.iPhotoFrame;
                info.UserName = user.szNickName;
                info.UserMoney = user.iMoney;
                players.Add(info);
            }
            uiPlayerList.ShowUI(players);
        }

        void OpenJiangChiPlane()
        {
            // A second click while the panel is open does nothing. Opening it fills the panel from
            // the cached pool money and records.
            if (!uiJiangChi.gameObject.activeSelf)
            {
                uiJiangChi.gameObject.SetActive(true);
                uiJiangChi.ShowUi(ipoolMoney);
                uiJiangChi.UpdateUI(jiangChiList);
            }
        }

        public void PoolDataRefresh(long poolMoney)
        {
            ipoolMoney = poolMoney;
            LbJiangChi.text = GameBase.ParseValue(ipoolMoney);
            uiJiangChi.UpdatePoolData(ipoolMoney);
        }

        public void PoolConfig(int[] config, int taxVlue, int fetchPercent)
        {
            iTaxVlue = taxVlue;
            uiJiangChi.SetPlane(config, fetchPercent);
        }

        public void PoolRecord(List<SUB_GM_PoolRecord> records)
        {
            jiangChiList.Clear();
            // Records are read from the end, so the list is reversed: A, B, C becomes C, B, A.
            for (int i = records.Count - 1; i >= 0; i--)
            {
                JiangChiInfo info = new JiangChiInfo();
                info.DataTime = CommonManager.ByteArrayToString(records[i].sTime);
                info.UserName = CommonManager.ByteArrayToString(records[i].sName);
                info.UserImageNO = records[i].cbFace;
                info.WinMoney = records[i].iPoolMoney.ToString();
                info.CardType = records[i].bCardType;
                jiangChiList.Add(info);
            }
            uiJiangChi.UpdateUI(jiangChiList);
        }

        /// <summary>
        /// 奖池发奖：不在房间里的玩家不显示
        /// </summary>
        public void PoolDataDistrubute(SUserBaseInfo user, uint poolMoney)
        {
            if (user == null)
            {
                return;
            }
            PoolPrizeInfo prize = new PoolPrizeInfo();
            prize.UserName = user.szNickName;
            prize.UserImageNO = user.iImageNO;
            prize.WinMoney = poolMoney.ToString();
            // Each call shows a single winner. A distribute message with several records calls
            // this once per record.
            uiWinPool.gameObject.SetActive(true);
            uiWinPool.ShowUi();
            uiWinPool.UpdateUI(new List<PoolPrizeInfo> { prize });
        }
    }
}
