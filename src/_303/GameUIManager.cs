/*
 * Runs the animal betting table screen. Awake wires 12 bet areas (each with a total, own bet,
 * multiplier label and light), 6 chip buttons and the panels, then starts listening after 0.2 s.
 * GameManager feeds it by phase: SetStation and SetTable on joining, StartNote to clear the table,
 * and OpenPrize to light winning areas, play the animation and add the record. Settlement then
 * shows the result saved by OpenPrize. Per-area amounts live in AreaAll and AreaSelf, change
 * through AddNotes, SetPlayerNote and SetTable, and reach the labels through UpdateAreas.
 */
using System.Collections;
using System.Collections.Generic;
using Common;
using UnityEngine;

namespace _303
{
    /// <summary>
    /// 场景的根：找到各面板、12 个下注区和 6 个筹码，按 GameManager 收到的消息显示。
    /// 下注阶段点下注区发送下注，其它阶段不接受。
    /// </summary>
    public class GameUIManager : MonoBehaviour
    {
        public static GameUIManager Instance;

        private UILabel[] LbAreaAll = new UILabel[12];
        private UILabel[] LbAreaSelf = new UILabel[12];
        private UILabel[] LbAreaPoint = new UILabel[12];
        private UIEntity[] AreaLight = new UIEntity[12];
        private UILabel[] LbChip = new UILabel[6];
        private UILabel LbName;
        private UILabel LbMoney;
        private UILabel LbTime;
        private UILabel LbJiangChi;

        public UICaijing Caijing { get; private set; }
        private UIRecord uiRecord;
        private UIJiesuan uiJiesuan;
        private UIAnimation uiAnimation;
        private UIHelp uiHelp;
        private GameUIJiangChi uiJiangChi;
        private GameUIWinPool uiWinPool;

        private GameState mState;
        /// <summary>
        /// Per-area amounts, indexed 0 to 11 like the Area_ children. The labels are refreshed from
        /// them only through UpdateAreas.
        /// </summary>
        private long[] AreaAll = new long[12];
        private long[] AreaSelf = new long[12];
        private int[] mChips = new int[6];
        /// <summary>
        /// Index into mChips of the selected chip. It starts at 0 until a chip button is clicked.
        /// </summary>
        private int mChipIndex;
        private float mLeftTime;
        /// <summary>
        /// Saved by OpenPrize for Settlement: the first prize index, and the sum of both win/loss
        /// amounts.
        /// </summary>
        private int mPrize;
        private long mWinLose;
        /// <summary>
        /// Tax value from PoolConfig, shown by the help panel. It is 0 until the config arrives.
        /// </summary>
        private int iTaxVlue;
        private long ipoolMoney;
        private List<JiangChiInfo> jiangChiList = new List<JiangChiInfo>();

        void Awake()
        {
            Instance = this;
            for (int i = 0; i < 12; i++)
            {
                GameObject area = UICommonHelp.FindChildByName(gameObject, "Area_Team/Area_" + i).gameObject;
                LbAreaAll[i] = UICommonHelp.FindChildByName<UILabel>(area, "Label_All");
                LbAreaSelf[i] = UICommonHelp.FindChildByName<UILabel>(area, "Label_Self");
                LbAreaPoint[i] = UICommonHelp.FindChildByName<UILabel>(area, "Label_Point");
                AreaLight[i] = UICommonHelp.FindChildByName<UIEntity>(area, "Light");
                // Copied so each click handler keeps its own area. The loop variable itself would
                // be shared by all handlers.
                int index = i;
                EventDelegate.Set(area.GetComponent<UIButton>().onClick, () => OnBtnArea(index));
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
            LbTime = UICommonHelp.FindChildByName<UILabel>(gameObject, "Label_Time");
            LbJiangChi = UICommonHelp.FindChildByName<UILabel>(gameObject, "Btn_JiangChi/Label");
            EventDelegate.Set(UICommonHelp.FindChildByName<UIButton>(gameObject, "Btn_JiangChi").onClick, OpenJiangChiPlane);
            EventDelegate.Set(UICommonHelp.FindChildByName<UIButton>(gameObject, "Btn_Record").onClick, () => GameUIRecord.Instance.Show());
            EventDelegate.Set(UICommonHelp.FindChildByName<UIButton>(gameObject, "Btn_Help").onClick, OpenHelp);

            Caijing = UICommonHelp.FindChildByName<UICaijing>(gameObject, "Caijing");
            uiRecord = UICommonHelp.FindChildByName<UIRecord>(gameObject, "Record");
            uiAnimation = UICommonHelp.FindChildByName<UIAnimation>(gameObject, "Animation");
            uiJiesuan = UICommonHelp.FindChildByName<UIJiesuan>(gameObject, "Jiesuan");
            uiHelp = UICommonHelp.FindChildByName<UIHelp>(gameObject, "Help");
            uiHelp.InitUi();
            uiJiangChi = UICommonHelp.FindChildByName<GameUIJiangChi>(gameObject, "JiangChi");
            uiWinPool = UICommonHelp.FindChildByName<GameUIWinPool>(gameObject, "WinPool");
            UICommonHelp.FindChildByName<GameUIRecord>(gameObject, "GameRecord");
            UICommonHelp.FindChildByName<GameUIDetail>(gameObject, "GameDetail");
            UICommonHelp.FindChildByName<GameUIRecharge>(gameObject, "Recharge");
            // These panels start inactive. SetState closes the settlement panel, and OpenHelp,
            // OpenJiangChiPlane and PoolDataDistrubute activate theirs before filling them.
            UICommonHelp.SetActiveStatus(false, uiJiesuan.gameObject, uiHelp.gameObject, uiJiangChi.gameObject, uiWinPool.gameObject);
            UpdateMoney();
            StartCoroutine(StartNetWorking());
        }

        IEnumerator StartNetWorking()
        {
            // Listening begins only after Awake has found every panel the message handlers use.
            yield return new WaitForSeconds(0.2f);
            GameManager.Instance.GameBase_StartListenData();
        }

        void Update()
        {
            if (mLeftTime > 0)
            {
                mLeftTime -= Time.deltaTime;
                // For example, 4.2 s left shows 5 until the time drops below 4. Max keeps the
                // final frame at 0.
                LbTime.text = Mathf.CeilToInt(Mathf.Max(mLeftTime, 0)).ToString();
            }
        }

        /// <summary>
        /// 开出的动物所中的区域：鸟类另中飞禽，兽类另中走兽，金鲨银鲨只中自己
        /// </summary>
        public static List<int> WinAreas(int prize)
        {
            List<int> areas = new List<int>();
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
            // Any value outside these three cases returns an empty list, so OpenPrize lights
            // nothing for it.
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
                // Reading starts at index and wraps around. A 3-slot record {7, 0, 9} with index 2
                // reads 9, 7, 0 and returns [9, 7] once the empty slot is dropped.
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
            // Ticks are divided by 1000, so 15000 counts down from 15 seconds.
            mLeftTime = tick / 1000f;
            // Only betting and waiting clear the area lights and close the settlement panel.
            // Opening and settlement keep the lights that OpenPrize started.
            if (mState == GameState.STATE_NOTE || mState == GameState.STATE_WAIT)
            {
                for (int i = 0; i < 12; i++)
                {
                    AreaLight[i].Flash_Show(false);
                }
                if (uiJiesuan.gameObject.activeSelf)
                {
                    uiJiesuan.Hide();
                }
            }
        }

        public void SetStation(CMD_GM_Station_Head head)
        {
            // The seat is taken from the server here. AddNotes, SetPlayerNote and OnBtnArea all
            // compare against it.
            CommonBase.MyUserInfo.iDeskStation = head.bDeskStation;
            for (int i = 0; i < 6; i++)
            {
                mChips[i] = head.iCanSelectNotes[i];
                LbChip[i].text = GameBase.ParseValue(mChips[i]);
            }
            SetPoints(head.iNotePoint);
            SetState(head.bStation, head.iLeftTick);
            UpdateMoney();
        }

        void SetPoints(byte[] points)
        {
            for (int i = 0; i < 12; i++)
            {
                // A multiplier of 24 shows as "x24".
                LbAreaPoint[i].text = "x" + points[i];
            }
        }

        public void SetTable(int[] self, int[] all, byte[] record, int recordIndex)
        {
            for (int i = 0; i < 12; i++)
            {
                // Replaces rather than adds. Both arrays need at least 12 entries.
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
            // New zero arrays clear every area's total and own bet for the new round. The record
            // strip is rebuilt from the message.
            SetTable(new int[12], new int[12], msg.RecordData, msg.mCurRecord);
            Caijing.StatUpdate(msg);
        }

        public void OpenPrize(CMD_GM_StateUpdate_OpenPrize msg)
        {
            SetState(msg.iState, msg.Tick);
            // Only the first prize drives the animation, the record and the settlement name, but
            // every entry in PrizeIndex lights its areas.
            mPrize = msg.PrizeIndex[0];
            mWinLose = msg.WinLoseMoney + msg.SecondWinLoseMoney;
            for (int n = 0; n < msg.PrizeIndex.Length; n++)
            {
                foreach (int area in WinAreas(msg.PrizeIndex[n]))
                {
                    AreaLight[area].PlayLoop();
                }
            }
            uiAnimation.StartAnimation(mPrize, mLeftTime, null);
            Caijing.EndUpdate();
            // Inserted at once, so the record already holds this prize before the settlement
            // phase.
            uiRecord.InsertRecordIterm((byte)mPrize);
        }

        public void Settlement(uint state, int tick)
        {
            SetState(state, tick);
            uiJiesuan.gameObject.SetActive(true);
            // The panel shows the enum name of the saved prize and the saved win/loss.
            uiJiesuan.Show(((KindAnimal)mPrize).ToString(), mWinLose);
        }

        /// <summary>
        /// 某座位各区域加注（取消时为负数），自己的同时扣减金币
        /// </summary>
        public void AddNotes(int deskStation, long[] notes)
        {
            for (int i = 0; i < 12; i++)
            {
                // Every seat's amounts go to the totals. For this seat, 500 on one area also adds
                // 500 to its own bet.
                AreaAll[i] += notes[i];
                if (deskStation == CommonBase.MyUserInfo.iDeskStation)
                {
                    AreaSelf[i] += notes[i];
                    // Own money drops by each area's amount. The negative values of a cancel raise
                    // it back.
                    CommonBase.MyUserInfo.iMoney -= notes[i];
                }
            }
            UpdateAreas();
            UpdateMoney();
        }

        public void SetPlayerNote(CMD_GM_PlayerNoteInfo info)
        {
            if (info.mDeskStation == CommonBase.MyUserInfo.iDeskStation)
            {
                CommonBase.MyUserInfo.iMoney = info.mUserMoney;
                // Own bets are replaced by the received array, and money is set absolutely. Totals
                // are left as they are.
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
            if (mState != GameState.STATE_NOTE)
            {
                CshapTolLua.ShowLblMsgText("请在下注时间下注");
                return;
            }
            if (CommonBase.MyUserInfo.iMoney < mChips[mChipIndex])
            {
                GameUIRecharge.Instance.Show(mChips[mChipIndex]);
                return;
            }
            CMD_GM_NoteData note = new CMD_GM_NoteData();
            note.nDeskStation = CommonBase.MyUserInfo.iDeskStation;
            note.AreaIndex = area;
            // NoteKind carries the chip index alongside its value. One click bets exactly one
            // chip.
            note.NoteKind = mChipIndex;
            note.NoteMoney = mChips[mChipIndex];
            // Money and area labels are left alone here. They change when the server's GM_SUB_NOTE
            // for this seat reaches AddNotes.
            GameManager.Instance.SendGameData(note, (int)GameRoomConfig.NetMsgMain.ASS_GR_GAME_BASE, (int)ASS_GAME_MSG_TYPE.GM_SUB_NOTE);
        }

        void OpenHelp()
        {
            uiHelp.gameObject.SetActive(true);
            // Shows the tax cached by PoolConfig.
            uiHelp.Show(iTaxVlue);
        }

        void OpenJiangChiPlane()
        {
            // Opening an already open panel does nothing. Otherwise it is filled from the cached
            // pool amount and records.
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
            // Cached as well as displayed, so a panel opened later shows this amount.
            LbJiangChi.text = GameBase.ParseValue(ipoolMoney);
            uiJiangChi.UpdatePoolData(ipoolMoney);
        }

        public void PoolConfig(int[] config, int taxVlue)
        {
            // Only the tax is kept here, for OpenHelp; the card-type config goes straight to the
            // jackpot panel.
            iTaxVlue = taxVlue;
            uiJiangChi.SetPlane(config);
        }

        public void PoolRecord(List<SUB_GM_PoolRecord> records)
        {
            jiangChiList.Clear();
            // Walks the records from last to first, so the list holds them in reverse of the
            // received order.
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
            uiWinPool.gameObject.SetActive(true);
            uiWinPool.ShowUi();
            // Each call shows the win panel with a list holding only this winner.
            uiWinPool.UpdateUI(new List<PoolPrizeInfo> { prize });
        }
    }
}
