/*
 * Runs the scene's table. Awake looks up the 15 bet areas, 6 chips, 20 record icons, the player
 * labels, the three-box 庄/闲 scroller and the result panel, then starts listening for data.
 * GameManager then calls SetTable or the phase methods, which store phase, countdown, chips, bets
 * and results and redraw through UpdateAreas, UpdateRecord and UpdateMoney. A live round runs
 * StartNote, then AddNote calls, then OpenPrize, which saves the draw in mSprize, then Settlement,
 * which shows that draw. Coins live in CommonBase.MyUserInfo.iMoney: AddNote takes bets off and
 * Settlement adds them back with the winnings.
 */
using System.Collections;
using System.Collections.Generic;
using Common;
using UnityEngine;

namespace _301
{
    /// <summary>
    /// 场景的根：找到 15 个下注区（12 种车和庄和闲）、筹码、开奖记录、庄和闲滚动框和结算面板，
    /// 按 GameManager 收到的消息显示。下注阶段点下注区发送下注，其它阶段不接受。
    /// </summary>
    public class GameUIManager : MonoBehaviour
    {
        public static GameUIManager Instance;

        /// <summary>
        /// 自己在 15 个区域的下注
        /// </summary>
        public long[] CurMyBet = new long[15];

        public ZhuangBoxScroll ZhuangBox { get; private set; }
        private UISprizeResult uiSprize;
        private UILabel[] LbAreaAll = new UILabel[15];
        private UILabel[] LbAreaSelf = new UILabel[15];
        private UILabel[] LbAreaBase = new UILabel[15];
        private UILabel[] LbChip = new UILabel[6];
        private UISprite[] IconRecord = new UISprite[20];
        private UILabel LbName;
        private UILabel LbMoney;
        private UILabel LbTime;
        private UILabel LbJiangChi;

        private GAME_STATE mState;
        /// <summary>
        /// Total bets of all seats per area; SetAreaNotes swaps in the received array.
        /// </summary>
        private long[] AreaAll = new long[15];
        /// <summary>
        /// Chip values set by SetTable; mChipIndex picks which one a click on an area sends,
        /// starting at chip 0.
        /// </summary>
        private int[] mChips = new int[6];
        private int mChipIndex;
        private float mLeftTime;
        /// <summary>
        /// Recent draw results, oldest first; OpenPrize keeps the list at no more than 20, matching
        /// the record icons.
        /// </summary>
        private List<byte> mResults = new List<byte>();
        /// <summary>
        /// Draw saved by OpenPrize for Settlement; null until an OpenPrize has been received.
        /// </summary>
        private SprizeResult mSprize;

        void Awake()
        {
            Instance = this;
            Common_Game.AudioGameManager audio = new GameObject("AudioManager").AddComponent<Common_Game.AudioGameManager>();
            audio.InitUi();
            UICommonHelp.SetParent(gameObject, audio.gameObject);
            for (int i = 0; i < 15; i++)
            {
                GameObject area = UICommonHelp.FindChildByName(gameObject, "Bet_Team/Bet_" + i).gameObject;
                LbAreaAll[i] = UICommonHelp.FindChildByName<UILabel>(area, "Label_All");
                LbAreaSelf[i] = UICommonHelp.FindChildByName<UILabel>(area, "Label_Self");
                LbAreaBase[i] = UICommonHelp.FindChildByName<UILabel>(area, "Label_Base");
                // A copy is made on each pass, so every click handler keeps its own area index
                // instead of sharing the loop variable.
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
            for (int i = 0; i < 20; i++)
            {
                IconRecord[i] = UICommonHelp.FindChildByName<UISprite>(gameObject, "Record_Team/Record_" + i);
            }
            LbName = UICommonHelp.FindChildByName<UILabel>(gameObject, "Player/Label_Name");
            LbMoney = UICommonHelp.FindChildByName<UILabel>(gameObject, "Player/Label_Money");
            LbTime = UICommonHelp.FindChildByName<UILabel>(gameObject, "Label_Time");
            LbJiangChi = UICommonHelp.FindChildByName<UILabel>(gameObject, "JiangChi/Label");

            ZhuangBox = UICommonHelp.FindChildByName<ZhuangBoxScroll>(gameObject, "ZhuangBox");
            ZhuangBox.BoxMembers = new List<GameObject>();
            for (int i = 0; i < 3; i++)
            {
                ZhuangBox.BoxMembers.Add(UICommonHelp.FindChildByName(ZhuangBox.gameObject, "Box_" + i).gameObject);
            }
            uiSprize = UICommonHelp.FindChildByName<UISprizeResult>(gameObject, "Sprize");
            uiSprize.InstanceUI();
            uiSprize.gameObject.SetActive(false);
            UpdateMoney();
            // Listening starts 0.2 s after this Awake, by which point every label the handlers
            // write to has been found.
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
                // Shows whole seconds rounded up, so 1.3 s left shows 2; Max stops the last frame
                // from showing a negative number.
                LbTime.text = Mathf.CeilToInt(Mathf.Max(mLeftTime, 0)).ToString();
            }
        }

        /// <summary>
        /// 开奖结果：PrizeCounts 记着每种车开出的次数，依次填入结算面板的车（普通一辆，飞机三辆，炸弹四辆）
        /// </summary>
        public static SprizeResult MakeSprize(CMD_GM_StateSwitch_Open open)
        {
            SprizeResult result = new SprizeResult();
            result.PrizeSpecial = open.PrizeSpecial;
            result.rrp = (RRP_TYPE)open.PrizeZXH;
            result.PlayerScore = open.WinLoseMoney;
            // Expands the counts into a car list: counts [0,2,0,1,…] give cars 1, 1, 3, so type1
            // and type2 are car 1, type3 is car 3 and type4 is left at ENUM_CAR_MAX; any cars past
            // the fourth are dropped.
            List<CAR_TYPE> cars = new List<CAR_TYPE>();
            for (int i = 0; i < open.PrizeCounts.Length; i++)
            {
                for (int n = 0; n < open.PrizeCounts[i]; n++)
                {
                    cars.Add((CAR_TYPE)i);
                }
            }
            if (cars.Count == 0)
            {
                // When every count is zero, the single drawn PrizeIndex is used, so cars[0] always
                // exists.
                cars.Add((CAR_TYPE)open.PrizeIndex);
            }
            result.type1 = cars[0];
            result.type2 = cars.Count > 1 ? cars[1] : CAR_TYPE.ENUM_CAR_MAX;
            result.type3 = cars.Count > 2 ? cars[2] : CAR_TYPE.ENUM_CAR_MAX;
            result.type4 = cars.Count > 3 ? cars[3] : CAR_TYPE.ENUM_CAR_MAX;
            return result;
        }

        public void SetState(byte state, int tick)
        {
            mState = (GAME_STATE)state;
            // Ticks are milliseconds: 15000 gives a 15 s countdown.
            mLeftTime = tick / 1000f;
            if (mState == GAME_STATE.ENUM_GAMESTATE_NEXT)
            {
                // Entering the between-rounds state hides the result panel that settlement showed.
                uiSprize.gameObject.SetActive(false);
            }
        }

        public void SetTable(long[] self, int[] chips, byte[] bases, byte[] results, int resultCount)
        {
            for (int i = 0; i < 6; i++)
            {
                // Only 6 chips, 15 bases and the first resultCount results are read from the given
                // arrays.
                mChips[i] = chips[i];
                LbChip[i].text = GameBase.ParseValue(mChips[i]);
            }
            SetBases(bases);
            CurMyBet = self;
            mResults.Clear();
            for (int i = 0; i < resultCount; i++)
            {
                mResults.Add(results[i]);
            }
            UpdateAreas();
            UpdateRecord();
            UpdateMoney();
        }

        void SetBases(byte[] bases)
        {
            for (int i = 0; i < 15; i++)
            {
                LbAreaBase[i].text = "x" + bases[i];
            }
        }

        public void StartNote(byte state, int tick, byte[] bases)
        {
            SetState(state, tick);
            SetBases(bases);
            // A new round clears both the own and the total bets and refreshes the base rates at
            // the same time.
            CurMyBet = new long[15];
            AreaAll = new long[15];
            UpdateAreas();
        }

        public void OpenPrize(CMD_GM_StateSwitch_Open open)
        {
            SetState(open.iState, open.Tick);
            mSprize = MakeSprize(open);
            ZhuangBox.StartScroll(open.PrizeZXH);
            // Drops the oldest entries until there is room, so after the add the list holds at
            // most 20: with 20 stored, one is removed and the new result is appended.
            while (20 <= mResults.Count)
            {
                mResults.RemoveAt(0);
            }
            mResults.Add(open.PrizeIndex);
            UpdateRecord();
        }

        /// <summary>
        /// 结算：显示本局开奖结果（中途进入、没见到开奖时不显示），下注和净输赢加回金币
        /// </summary>
        public void Settlement(byte state, int tick)
        {
            SetState(state, tick);
            if (mSprize == null)
            {
                return;
            }
            ZhuangBox.MoveToResult((int)mSprize.rrp);
            uiSprize.gameObject.SetActive(true);
            uiSprize.ShowSprize(mSprize);
            // Adds back the stakes that AddNote took off, plus PlayerScore: bets of 100 and 50
            // with a score of 200 raise the money by 350.
            long total = 0;
            for (int i = 0; i < 15; i++)
            {
                total += CurMyBet[i];
            }
            CommonBase.MyUserInfo.iMoney += total + mSprize.PlayerScore;
            UpdateMoney();
        }

        /// <summary>
        /// 某座位在某区域的下注（取消时为负数）；自己下注失败时提示
        /// </summary>
        public void AddNote(int deskStation, int area, long money, int state)
        {
            bool isMine = deskStation == CommonBase.MyUserInfo.iDeskStation;
            // A rejected bet changes nothing, and only the own seat is told about it.
            if (state != (int)ASS_MSG_ERROR_TYPE.NOTE_ERROR_NONE)
            {
                if (isMine)
                {
                    CshapTolLua.ShowLblMsgText("下注失败");
                }
                return;
            }
            // money is negative for cancels, which lowers the totals and refunds the own seat.
            AreaAll[area] += money;
            if (isMine)
            {
                CurMyBet[area] += money;
                CommonBase.MyUserInfo.iMoney -= money;
                UpdateMoney();
            }
            UpdateAreas();
        }

        public void SetAreaNotes(long[] areaNotes)
        {
            AreaAll = areaNotes;
            UpdateAreas();
        }

        public void PoolDataRefresh(long poolMoney)
        {
            LbJiangChi.text = GameBase.ParseValue(poolMoney);
        }

        void UpdateAreas()
        {
            for (int i = 0; i < 15; i++)
            {
                LbAreaAll[i].text = GameBase.ParseValue(AreaAll[i]);
                LbAreaSelf[i].text = GameBase.ParseValue(CurMyBet[i]);
            }
        }

        void UpdateRecord()
        {
            for (int i = 0; i < IconRecord.Length; i++)
            {
                // Icon 0 shows the newest result: with 5 results, icons 0 to 4 show them newest
                // first and the rest are hidden.
                IconRecord[i].gameObject.SetActive(i < mResults.Count);
                if (i < mResults.Count)
                {
                    uiSprize.SetCarCB(IconRecord[i], (CAR_TYPE)mResults[mResults.Count - 1 - i]);
                }
            }
        }

        void UpdateMoney()
        {
            LbName.text = CommonBase.MyUserInfo.szNickName;
            LbMoney.text = GameBase.ParseValue(CommonBase.MyUserInfo.iMoney);
        }

        void OnBtnArea(int area)
        {
            if (mState != GAME_STATE.ENUM_GAMESTATE_NOTE)
            {
                CshapTolLua.ShowLblMsgText("请在下注时间下注");
                return;
            }
            NoteMoneyDataTag note = new NoteMoneyDataTag();
            note.nDeskStation = CommonBase.MyUserInfo.iDeskStation;
            note.AreaIndex = area;
            // Sends the selected chip's kind and value; the table and money change only when the
            // server's reply reaches AddNote.
            note.NoteKind = mChipIndex;
            note.NoteMoney = mChips[mChipIndex];
            GameManager.Instance.SendGameData(note, (int)GameRoomConfig.NetMsgMain.ASS_GR_GAME_BASE, (int)ASS_GAME_MSG_TYPE.GM_SUB_NOTE);
        }
    }
}
