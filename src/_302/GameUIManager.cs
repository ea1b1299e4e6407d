/*
 * Drives the betting table screen from server messages. Awake finds 15 bet areas, 6 chip buttons,
 * labels, the tower cycle and the record, jackpot and win panels, then starts network listening
 * after a short delay. GameManager then calls SetStation on joining, and StartNote, NoteResult,
 * OpenPrize and Settlement as each phase arrives. Each phase passes its state byte through
 * SetState, which gates betting and restarts the countdown that Update shows. A tap on a bet area
 * ends in OnUserBet, and the money label changes only when NoteResult or Settlement report it.
 * Jackpot figures and records are cached here so the jackpot panel can show them whenever it is
 * opened.
 */
using System.Collections;
using System.Collections.Generic;
using Common;
using UnityEngine;

namespace _302
{
    /// <summary>
    /// 场景的根：找到 15 个下注区（4 种动物 x 3 种颜色和庄和闲）、筹码、灯塔、开奖记录和各面板，
    /// 按 GameManager 收到的消息显示。下注阶段按下注区发送下注，其它阶段不接受。
    /// </summary>
    public class GameUIManager : MonoBehaviour
    {
        public static GameUIManager Instance;

        /// <summary>
        /// One per area, indexed 0 to 14 to match the Bet_0 to Bet_14 children. Every per-area
        /// array from the server is read with the same index.
        /// </summary>
        private UIBetIterm[] mBetIterm = new UIBetIterm[15];
        private UILabel[] LbChip = new UILabel[6];
        private UICycle uiCycle;
        private UIGameRecord uiRecord;
        private GameUIRecord uiGameRecord;
        private GameUIDetail uiDetail;
        private GameUIJiangChi uiJiangChi;
        private GameUIWinPool uiWinPool;
        private UILabel LbName;
        private UILabel LbMoney;
        private UILabel LbWin;
        private UILabel LbTime;
        private UILabel LbJiangChi;

        private GAME_STATUS mState;
        /// <summary>
        /// Chip values from the last SetTable, parallel to LbChip. mChipIndex picks one of them and
        /// starts at 0, so the first chip is used until another chip is clicked.
        /// </summary>
        private int[] mChips = new int[6];
        private int mChipIndex;
        /// <summary>
        /// Seconds left in the current phase. SetState sets it as received, and Update counts it
        /// down.
        /// </summary>
        private float mLeftTime;
        /// <summary>
        /// Latest pool amount and pool records, kept so OpenJiangChiPlane can fill the panel at any
        /// time.
        /// </summary>
        private long ipoolMoney;
        private List<JiangChiInfo> jiangChiList = new List<JiangChiInfo>();

        void Awake()
        {
            Instance = this;
            for (int i = 0; i < 15; i++)
            {
                mBetIterm[i] = UICommonHelp.FindChildByName<UIBetIterm>(gameObject, "Bet_Team/Bet_" + i);
                mBetIterm[i].Init(i);
            }
            for (int i = 0; i < 6; i++)
            {
                GameObject chip = UICommonHelp.FindChildByName(gameObject, "Chip_Team/Chip_" + i).gameObject;
                LbChip[i] = UICommonHelp.FindChildByName<UILabel>(chip, "Label");
                // Copy of i so each click handler keeps its own chip index. Capturing i itself
                // would give every handler the value the loop ends with.
                int index = i;
                EventDelegate.Set(chip.GetComponent<UIButton>().onClick, () => mChipIndex = index);
            }
            LbName = UICommonHelp.FindChildByName<UILabel>(gameObject, "Player/Label_Name");
            LbMoney = UICommonHelp.FindChildByName<UILabel>(gameObject, "Player/Label_Money");
            LbWin = UICommonHelp.FindChildByName<UILabel>(gameObject, "Player/Label_Win");
            LbTime = UICommonHelp.FindChildByName<UILabel>(gameObject, "Label_Time");
            LbJiangChi = UICommonHelp.FindChildByName<UILabel>(gameObject, "Btn_JiangChi/Label");
            EventDelegate.Set(UICommonHelp.FindChildByName<UIButton>(gameObject, "Btn_JiangChi").onClick, OpenJiangChiPlane);
            EventDelegate.Set(UICommonHelp.FindChildByName<UIButton>(gameObject, "Btn_Record").onClick, () => uiGameRecord.Show());

            UITower tower = UICommonHelp.FindChildByName<UITower>(gameObject, "Tower");
            uiCycle = UICommonHelp.FindChildByName<UICycle>(tower.gameObject, "Cycle");
            uiCycle.Init();
            // The cycle starts hidden. StartNote hides it again each round, and OpenPrize shows it
            // with the drawn colour.
            uiCycle.Hide();
            uiRecord = UICommonHelp.FindChildByName<UIGameRecord>(gameObject, "Record");
            uiGameRecord = UICommonHelp.FindChildByName<GameUIRecord>(gameObject, "GameRecord");
            uiDetail = UICommonHelp.FindChildByName<GameUIDetail>(gameObject, "GameDetail");
            UICommonHelp.FindChildByName<GameUIRecharge>(gameObject, "Recharge");
            uiJiangChi = UICommonHelp.FindChildByName<GameUIJiangChi>(gameObject, "JiangChi");
            uiJiangChi.InstanceUI();
            uiWinPool = UICommonHelp.FindChildByName<GameUIWinPool>(gameObject, "WinPool");
            // These panels start inactive. OpenJiangChiPlane and PoolDataDistrubute activate
            // theirs before filling them.
            UICommonHelp.SetActiveStatus(false, uiGameRecord.gameObject, uiJiangChi.gameObject, uiWinPool.gameObject);
            UpdateMoney();
            StartCoroutine(StartNetWorking());
        }

        IEnumerator StartNetWorking()
        {
            // Listening begins 0.2 s later, after Awake has finished finding every panel the
            // message handlers use.
            yield return new WaitForSeconds(0.2f);
            GameManager.Instance.GameBase_StartListenData();
        }

        void Update()
        {
            // Counting stops once time runs out. Max clamps the last frame so the label ends at 0
            // rather than a negative. For example, 2.3 s left shows 3.
            if (mLeftTime > 0)
            {
                mLeftTime -= Time.deltaTime;
                LbTime.text = Mathf.CeilToInt(Mathf.Max(mLeftTime, 0)).ToString();
            }
        }

        /// <summary>
        /// 各动物颜色区域开出次数占总次数的百分比
        /// </summary>
        public static int[] PrizePercent(int[] counts)
        {
            int total = 0;
            for (int i = 0; i < counts.Length; i++)
            {
                total += counts[i];
            }
            int[] percent = new int[counts.Length];
            // The total > 0 test skips the division when every count is zero or counts is empty,
            // which leaves all zeros. Integer division truncates: counts {1, 2} give 33 and 66, so
            // percentages can sum to less than 100.
            for (int i = 0; total > 0 && i < counts.Length; i++)
            {
                percent[i] = counts[i] * 100 / total;
            }
            return percent;
        }

        void SetState(byte state, int leaveTime)
        {
            mState = (GAME_STATUS)state;
            mLeftTime = leaveTime;
            for (int i = 0; i < 15; i++)
            {
                // Every other state disables all 15 areas at once, and OnUserBet also checks
                // mState before sending.
                mBetIterm[i].mEnable = mState == GAME_STATUS.GS_WAIT_BET;
            }
        }

        void SetTable(byte[] bases, int[] chips)
        {
            for (int i = 0; i < 15; i++)
            {
                // Each area's base byte is shown as its decimal text; for example, 24 becomes
                // "24".
                mBetIterm[i].mBase = bases[i].ToString();
            }
            for (int i = 0; i < 6; i++)
            {
                mChips[i] = chips[i];
                LbChip[i].text = FunctionManager.StringFormInt(mChips[i]);
            }
        }

        public void SetStation(CMD_GM_Station_Base station)
        {
            SetState(station.bStation, station.iLeaveTime);
            SetTable(station.byBase, station.Chips);
            List<RecordIterm> records = new List<RecordIterm>();
            // Only the first byRecordCount entries of stRecord are used. They are copied in order
            // and handed to the record strip through Init.
            for (int i = 0; i < station.byRecordCount; i++)
            {
                records.Add(station.stRecord[i]);
            }
            uiRecord.Init(records);
            UpdateMoney();
        }

        public void StartNote(CMD_GM_State_Note note)
        {
            SetState(note.bStation, note.nLeave);
            SetTable(note.Base, note.Chips);
            // A new round clears both the own bet and the table total for every area before
            // NoteResult messages fill them again.
            for (int i = 0; i < 15; i++)
            {
                mBetIterm[i].mBet = 0;
                mBetIterm[i].mTatolBet = 0;
            }
            uiCycle.Hide();
        }

        /// <summary>
        /// 下注结果：各区总注都更新；自己的（按座位）更新自己的注和金币，失败时提示
        /// </summary>
        public void NoteResult(CMD_GM_PlayerNoteResult result)
        {
            bool isMine = result.nDeskStation == CommonBase.MyUserInfo.iDeskStation;
            // A failure is announced only to the seat that placed the bet. Any failed result
            // leaves totals and money unchanged for everyone.
            if (result.nResult != 0)
            {
                if (isMine)
                {
                    CshapTolLua.ShowLblMsgText("下注失败");
                }
                return;
            }
            for (int i = 0; i < 15; i++)
            {
                // Totals arrive as full per-area values and overwrite rather than add. Own bets
                // are overwritten the same way, but only for this seat.
                mBetIterm[i].mTatolBet = result.TotalBet[i];
                if (isMine)
                {
                    mBetIterm[i].mBet = result.MyBet[i];
                }
            }
            if (isMine)
            {
                // The change is added, not assigned. For example, money of 10000 plus a change of
                // -500 gives 9500.
                CommonBase.MyUserInfo.iMoney += result.nUserChangMoney;
                UpdateMoney();
            }
        }

        public void OpenPrize(CMD_GM_State_Open open)
        {
            SetState(open.bStation, open.iLeaveTime);
            uiCycle.ShowColor(open.chColorIndex);
        }

        public void Settlement(CMD_GM_Settlement settlement)
        {
            SetState(settlement.bStation, settlement.iLeaveTime);
            // Every seat's settlement adds the round to the record strip. Only this seat's message
            // also sets money to the absolute nUserMoney and shows the round's winnings.
            uiRecord.InsertRecordIterm(new RecordIterm(settlement.chAnimalIndex, settlement.chColorIndex, settlement.chZXHIndex, settlement.chPriseIndex));
            if (settlement.nDeskStation == CommonBase.MyUserInfo.iDeskStation)
            {
                CommonBase.MyUserInfo.iMoney = settlement.nUserMoney;
                LbWin.text = GameBase.ParseValue(settlement.nUserWinMoney);
                UpdateMoney();
            }
        }

        public void SetStatistics(int[] prizesCount)
        {
            // Each count's share becomes the mGL of the bet area at the same index, so counts are
            // ordered like the bet areas.
            int[] percent = PrizePercent(prizesCount);
            for (int i = 0; i < percent.Length; i++)
            {
                mBetIterm[i].mGL = percent[i];
            }
        }

        void UpdateMoney()
        {
            LbName.text = CommonBase.MyUserInfo.szNickName;
            LbMoney.text = GameBase.ParseValue(CommonBase.MyUserInfo.iMoney);
        }

        /// <summary>
        /// 下注区按下、按住时调用；flag 为下注的筹码个数
        /// </summary>
        public void OnUserBet(int area, int flag)
        {
            if (mState != GAME_STATUS.GS_WAIT_BET)
            {
                CshapTolLua.ShowLblMsgText("请在下注时间下注");
                return;
            }
            // Computed as a long: the chip value times the count, for example 1000 x 5 = 5000, is
            // what gets compared with money and sent.
            long money = (long)mChips[mChipIndex] * flag;
            if (CommonBase.MyUserInfo.iMoney < money)
            {
                // When money is short, this opens the recharge panel with the amount the bet
                // needed and sends nothing.
                GameUIRecharge.Instance.Show(money);
                return;
            }
            CMD_GM_PlayerNote note = new CMD_GM_PlayerNote();
            note.nDeskStation = CommonBase.MyUserInfo.iDeskStation;
            note.nBetIndex = area;
            note.nMoney = (int)money;
            // Money is not deducted here. The balance changes when the server's NoteResult for
            // this seat arrives.
            GameManager.Instance.SendGameData(note, (int)GameRoomConfig.NetMsgMain.ASS_GR_GAME_BASE, (int)ASS_GAME_MSG_TYPE.GM_SUB_PLAYER_NOTE);
        }

        public void ShowGameDetail(GameDetailData data)
        {
            uiDetail.Show(data);
        }

        void OpenJiangChiPlane()
        {
            // Opening an already open panel does nothing. Otherwise the panel is filled from the
            // cached pool amount and records.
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
            // Cached as well as displayed, so a panel opened later by OpenJiangChiPlane shows this
            // amount.
            LbJiangChi.text = GameBase.ParseValue(ipoolMoney);
            uiJiangChi.UpdatePoolData(ipoolMoney);
        }

        public void PoolConfig(int[] config, int fetchPercent)
        {
            uiJiangChi.SetPlane(config, fetchPercent);
        }

        public void PoolRecord(List<SUB_GM_PoolRecord> records)
        {
            jiangChiList.Clear();
            // Walks the records from last to first, so the list holds them in reverse of the
            // received order. Time and name bytes are turned into text.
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
