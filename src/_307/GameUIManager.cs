/*
 * Drives a betting table with 8 areas and 6 chip values. Awake finds every panel and wires the
 * chip buttons, then starts listening for game data only after a 0.2 s wait. Game messages then
 * call in through the static Instance. SetState gates betting and runs the countdown. AddNote and
 * CancelNotes keep two per-area totals, for everyone and for the local seat, and move the local
 * player's money as bets are placed or refunded. OpenPrize adds the local stakes back together
 * with the server's win/loss figure.
 */
using System.Collections;
using System.Collections.Generic;
using Common;
using UnityEngine;

namespace _307
{
    /// <summary>
    /// 场景的根：找到 8 个下注区（4 种车的大小）、筹码、庄家、上庄列表、开奖记录、筹码堆和结算面板，
    /// 按 GameManager 收到的消息显示。下注阶段按下注区发送下注，其它阶段不接受。
    /// </summary>
    public class GameUIManager : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake so message handlers can reach this scene's UI.
        /// </summary>
        public static GameUIManager Instance;

        public UIShangZhuangList ShangZhuang { get; private set; }
        /// <summary>
        /// Index i of this array, the bet area i and the "Bet_i" child always match. AddNote relies
        /// on this to fly chips to the right area.
        /// </summary>
        private UIBetIterm[] mBetIterm = new UIBetIterm[8];
        private UILabel[] LbChip = new UILabel[6];
        private UILabel LbName;
        private UILabel LbMoney;
        private UILabel LbBanker;
        private UILabel LbTime;
        private UILabel LbJiangChi;
        private GameObject GoGold;
        private UISprite IconBetNum;
        private UISprite IconBetSprite;

        private UIGoldManager uiGold;
        private UIResult uiResult;
        private UIJiesuan uiJiesuan;
        private UIGameHelp uiHelp;
        private UIPlayerList uiPlayerList;
        private GameUIWinPool uiWinPool;

        private GAME_STATE mState;
        private long[] AreaAll = new long[8];
        private long[] AreaSelf = new long[8];
        private int[] mChips = new int[6];
        /// <summary>
        /// Index into mChips of the selected chip. It stays 0, the first chip, until a chip button
        /// is pressed.
        /// </summary>
        private int mChipIndex;
        private float mLeftTime;
        /// <summary>
        /// Banker seat. A negative value is shown as the system banker.
        /// </summary>
        private int mNtStation = -1;
        private int iTaxVlue;
        private List<int> mResults = new List<int>();

        void Awake()
        {
            Instance = this;
            // Init(i) gives each bet area its own index.
            for (int i = 0; i < 8; i++)
            {
                mBetIterm[i] = UICommonHelp.FindChildByName<UIBetIterm>(gameObject, "Bet_Team/Bet_" + i);
                mBetIterm[i].Init(i);
            }
            for (int i = 0; i < 6; i++)
            {
                GameObject chip = UICommonHelp.FindChildByName(gameObject, "Chip_Team/Chip_" + i).gameObject;
                LbChip[i] = UICommonHelp.FindChildByName<UILabel>(chip, "Label");
                // The loop variable is copied so that each lambda keeps its own chip number.
                // Capturing i directly would leave every button with the loop variable's final
                // value.
                int index = i;
                EventDelegate.Set(chip.GetComponent<UIButton>().onClick, () => mChipIndex = index);
            }
            LbName = UICommonHelp.FindChildByName<UILabel>(gameObject, "Player/Label_Name");
            LbMoney = UICommonHelp.FindChildByName<UILabel>(gameObject, "Player/Label_Money");
            LbBanker = UICommonHelp.FindChildByName<UILabel>(gameObject, "Banker/Label_Name");
            LbTime = UICommonHelp.FindChildByName<UILabel>(gameObject, "Label_Time");
            LbJiangChi = UICommonHelp.FindChildByName<UILabel>(gameObject, "JiangChi/Label");
            EventDelegate.Set(UICommonHelp.FindChildByName<UIButton>(gameObject, "Btn_Help").onClick, OpenHelp);
            EventDelegate.Set(UICommonHelp.FindChildByName<UIButton>(gameObject, "Btn_PlayerList").onClick, OpenPlayerList);

            uiGold = UICommonHelp.FindChildByName<UIGoldManager>(gameObject, "Gold");
            GoGold = uiGold.gameObject;
            IconBetNum = UICommonHelp.FindChildByName<UISprite>(GoGold, "IconNum");
            IconBetSprite = UICommonHelp.FindChildByName<UISprite>(GoGold, "IconBg");
            // The chip icon templates start hidden; CreatGold receives them when it builds each
            // flying chip.
            UICommonHelp.SetActiveStatus(false, IconBetNum.gameObject, IconBetSprite.gameObject);
            uiResult = UICommonHelp.FindChildByName<UIResult>(gameObject, "Result");
            uiJiesuan = UICommonHelp.FindChildByName<UIJiesuan>(gameObject, "Jiesuan");
            uiHelp = UICommonHelp.FindChildByName<UIGameHelp>(gameObject, "Help");
            ShangZhuang = UICommonHelp.FindChildByName<UIShangZhuangList>(gameObject, "ShangZhuang");
            ShangZhuang.ShowUI();
            uiPlayerList = UICommonHelp.FindChildByName<UIPlayerList>(gameObject, "PlayerList");
            uiWinPool = UICommonHelp.FindChildByName<GameUIWinPool>(gameObject, "WinPool");
            UICommonHelp.SetActiveStatus(false, uiJiesuan.gameObject, uiHelp.gameObject, uiWinPool.gameObject);
            UpdateMoney();
            StartCoroutine(StartNetWorking());
        }

        IEnumerator StartNetWorking()
        {
            // Listening begins only after this wait, when every reference found in Awake is in
            // place for the first message.
            yield return new WaitForSeconds(0.2f);
            GameManager.Instance.GameBase_StartListenData();
        }

        void Update()
        {
            // The label is only rewritten while time remains. Max clamps the last frame to "0", so
            // 0.3 s shows "1" and an overshoot to -0.01 shows "0".
            if (mLeftTime > 0)
            {
                mLeftTime -= Time.deltaTime;
                LbTime.text = Mathf.CeilToInt(Mathf.Max(mLeftTime, 0)).ToString();
            }
        }

        public void SetState(byte state, int tick)
        {
            mState = (GAME_STATE)state;
            // The tick arrives in milliseconds, so 15000 becomes a 15 s countdown.
            mLeftTime = tick / 1000f;
            for (int i = 0; i < 8; i++)
            {
                // Bet areas accept input only during the note state. Every other state disables
                // them.
                mBetIterm[i].mEnable = mState == GAME_STATE.ENUM_GAMESTATE_NOTE;
            }
            if (mState == GAME_STATE.ENUM_GAMESTATE_NOTE || mState == GAME_STATE.ENUM_GAMESTATE_NEXT)
            {
                uiJiesuan.Hide();
            }
            if (mState == GAME_STATE.ENUM_GAMESTATE_SETTLEMENT)
            {
                uiGold.RevokePosition();
            }
        }

        public void SetStation(byte state, byte deskStation, int tick, int ntStation)
        {
            // Stored before anything else so the later isMine checks in AddNote and CancelNotes
            // compare against the right seat.
            CommonBase.MyUserInfo.iDeskStation = deskStation;
            SetState(state, tick);
            mNtStation = ntStation;
            SUserBaseInfo banker = GameManager.Instance.GetUserByStation(mNtStation);
            // An empty name means a banker seat with no matching user in the room list.
            LbBanker.text = mNtStation < 0 ? "系统坐庄" : (banker != null ? banker.szNickName : string.Empty);
            UpdateMoney();
        }

        public void SetTable(long[] self, int[] chips, byte[] results, int resultCount)
        {
            for (int i = 0; i < 6; i++)
            {
                // Exactly 6 chip values are read, so chips must hold at least 6 entries.
                mChips[i] = chips[i];
                LbChip[i].text = GameBase.ParseValue(mChips[i]);
            }
            // The array reference is kept rather than copied, so AreaAll is left as it was and
            // only the local totals are restored.
            AreaSelf = self;
            UpdateAreas();
            mResults.Clear();
            // Only the first resultCount bytes are history. Any trailing bytes are ignored.
            for (int i = 0; i < resultCount; i++)
            {
                mResults.Add(results[i]);
            }
            uiResult.UpdateResultList(mResults);
        }

        public void StartNote(byte state, int tick)
        {
            SetState(state, tick);
            // New arrays give a fresh round with all 8 areas at zero for both totals.
            AreaAll = new long[8];
            AreaSelf = new long[8];
            UpdateAreas();
        }

        /// <summary>
        /// 开奖：记下结果，显示结算面板；下注和服务器算好的净输赢加回金币
        /// </summary>
        public void OpenPrize(CMD_GM_StateSwitch_Open open)
        {
            SetState(open.iState, open.Tick);
            // The oldest results are dropped until there is room for one more. For example, with a
            // limit of 20 and 20 stored, one entry is removed and the new one is appended, leaving
            // 20.
            while (uiResult.GetMaxLimit() <= mResults.Count)
            {
                mResults.RemoveAt(0);
            }
            mResults.Add(open.PrizeIndex);
            uiResult.UpdateResultList(mResults);
            // AddNote already deducted each local stake from iMoney. The stakes are therefore
            // added back here along with WinLoseMoney: stakes of 100 and 50 with WinLoseMoney 200
            // raise iMoney by 350.
            long total = 0;
            for (int i = 0; i < 8; i++)
            {
                total += AreaSelf[i];
            }
            CommonBase.MyUserInfo.iMoney += total + open.WinLoseMoney;
            UpdateMoney();
            uiJiesuan.gameObject.SetActive(true);
            uiJiesuan.Show(open.PrizeIndex, open.WinLoseMoney, open.BankerWinMoney, mNtStation, open.RankingStation, open.RankingMoney, open.RankingCount);
        }

        /// <summary>
        /// 某座位在某区域下注：加到区域上，筹码飞到区域；自己的同时扣减金币，自己下注失败时提示
        /// </summary>
        public void AddNote(int deskStation, int area, int kind, long money, int state)
        {
            bool isMine = deskStation == CommonBase.MyUserInfo.iDeskStation;
            // A rejected bet changes no totals and plays no animation. Only the local player sees
            // the failure text.
            if (state != (int)ASS_MSG_ERROR_TYPE.NOTE_ERROR_NONE)
            {
                if (isMine)
                {
                    CshapTolLua.ShowLblMsgText("下注失败");
                }
                return;
            }
            AreaAll[area] += money;
            if (isMine)
            {
                AreaSelf[area] += money;
                // Local money is reduced as soon as the bet is confirmed. OpenPrize or CancelNotes
                // later returns it.
                CommonBase.MyUserInfo.iMoney -= money;
                UpdateMoney();
            }
            UpdateAreas();
            UIGoldAnima gold = uiGold.CreatGold(deskStation, GoGold, GameBase.ParseValue(money), kind, IconBetNum, IconBetSprite);
            // Local chips fly from the player's money panel; other seats' chips fly from the
            // player-list button.
            Vector3 from = isMine ? LbMoney.transform.parent.localPosition : uiPlayerList.transform.localPosition;
            gold.GotoPosition(from, mBetIterm[area].transform.localPosition);
        }

        /// <summary>
        /// 取消下注：各区域退回，筹码收走，自己的金币退回
        /// </summary>
        public void CancelNotes(int deskStation, long[] notes)
        {
            for (int i = 0; i < 8; i++)
            {
                AreaAll[i] -= notes[i];
                // Only the local seat's refund touches AreaSelf and iMoney. Other seats reduce
                // AreaAll alone.
                if (deskStation == CommonBase.MyUserInfo.iDeskStation)
                {
                    AreaSelf[i] -= notes[i];
                    CommonBase.MyUserInfo.iMoney += notes[i];
                }
            }
            // All chips of that seat are removed at once, whatever areas they were on.
            uiGold.RemoveGold(deskStation);
            UpdateAreas();
            UpdateMoney();
        }

        /// <summary>
        /// Pushes both arrays to the 8 bet areas. It must run after every change to AreaAll or
        /// AreaSelf for the areas to stay in step.
        /// </summary>
        void UpdateAreas()
        {
            for (int i = 0; i < 8; i++)
            {
                mBetIterm[i].mTatolBet = AreaAll[i];
                mBetIterm[i].mBet = AreaSelf[i];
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
        public void RequestXiaZhu(int area, int flag)
        {
            // Requests outside the note state are refused locally and never reach the server.
            if (mState != GAME_STATE.ENUM_GAMESTATE_NOTE)
            {
                CshapTolLua.ShowLblMsgText("请在下注时间下注");
                return;
            }
            CMD_GM_CurNoteData note = new CMD_GM_CurNoteData();
            note.nDeskStation = CommonBase.MyUserInfo.iDeskStation;
            note.AreaIndex = area;
            note.NoteKind = mChipIndex;
            // The cast to long comes before the multiply so a large chip value times flag cannot
            // overflow int. A chip of 1000 with flag 5 sends 5000. Totals change only when an
            // AddNote call arrives, not here.
            note.NoteMoney = (long)mChips[mChipIndex] * flag;
            GameManager.Instance.SendGameData(note, (int)GameRoomConfig.NetMsgMain.ASS_GR_GAME_BASE, (int)ASS_GAME_MSG_TYPE.GM_SUB_NOTE);
        }

        void OpenHelp()
        {
            uiHelp.gameObject.SetActive(true);
            // iTaxVlue stays 0 until PoolConfig has been called.
            uiHelp.ShowUi(iTaxVlue);
        }

        void OpenPlayerList()
        {
            // The room's user list is copied into PlayerInfo entries each time the list is opened,
            // so it reflects current money.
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

        public void PoolDataRefresh(long poolMoney)
        {
            LbJiangChi.text = GameBase.ParseValue(poolMoney);
        }

        public void PoolConfig(int taxVlue)
        {
            iTaxVlue = taxVlue;
        }

        /// <summary>
        /// 奖池发奖：不在房间里的玩家不显示
        /// </summary>
        public void PoolDataDistrubute(SUserBaseInfo user, uint poolMoney)
        {
            // A winner not found in the room is skipped with no popup.
            if (user == null)
            {
                return;
            }
            PoolPrizeInfo prize = new PoolPrizeInfo();
            prize.UserName = user.szNickName;
            prize.UserImageNO = user.iImageNO;
            // The prize amount is shown as the raw number, without ParseValue formatting.
            prize.WinMoney = poolMoney.ToString();
            uiWinPool.gameObject.SetActive(true);
            uiWinPool.ShowUi();
            uiWinPool.UpdateUI(new List<PoolPrizeInfo> { prize });
        }
    }
}
