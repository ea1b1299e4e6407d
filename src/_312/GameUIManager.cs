/*
 * Drives the in-game screen of a slot machine with fifteen icon cells, nine line markers, bet line
 * and stake controls, free spins, a bonus mini game, a double-up guess panel and a pool-record
 * list. InitUI finds every child widget by path, wires button callbacks and sets the starting
 * state. Server messages arrive as byte arrays through the public methods; each is length-checked
 * and parsed into a struct before it updates fields such as the balance, win score, free-spin
 * count and chip table. A spin runs StartCallback (request), then PlayGame_Result (store result
 * and start the reels), then RollOver (prize animation and win lines), then PlayLightAnima
 * (controls back on and, in auto mode, the next spin). Seat index 5 of the player array always
 * shows the local player; seats 0 to 4 show other users.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

using UnityEngine;
using Common;
using ConfigStatic;
using Common_Game;

namespace _312 {
    // 游戏层UI管理类
    public class GameUIManager : MonoBehaviour {
        // 游戏按钮
        private UIButton BtnMenu;
        /// <summary>
        /// Help, setting and exit sit inside the Menu list that OnBtnMenuCallback slides in and
        /// out.
        /// </summary>
        private UIButton BtnHelp;
        private UIButton BtnSetting;
        private UIButton BtnExit;
        private UIButton BtnBank;  		//银行按钮
        private UIButton BtnChat;  		//聊天按钮
        /// <summary>
        /// Line minus and plus step _dataLineCount between _dataLineMin and _dataLineMax, wrapping
        /// at both ends.
        /// </summary>
        private UIButton BtnBetLineMinus, BtnBetLineAdd;
        /// <summary>
        /// Stake minus and plus step _dataPointNum, the index into _dataChips, wrapping between
        /// _dataPointMin and _dataPointMax.
        /// </summary>
        private UIButton BtnBetScoreMinus, BtnBetScoreAdd;
        private UIButton BtnBetterNote;
        private UIButton BtnRate;
        private UIButton BtnAllStop;       //全部停止
        private UIButton BtnBaoChi;        //宝池记录
        /// <summary>
        /// Kept as a GameObject, not a UIButton, because it uses an onPress listener to tell a
        /// short tap (spin) from a held press (open the auto list).
        /// </summary>
        private GameObject BtnStart;
        private UIButton BtnAutoCancel;
        private UIButton BtnAutoHide;
        private UIButton BtnAuto;
        private UIButton BtnGJAuto;

        //游戏线路数组
        private GameObject[] Lines = new GameObject[9];

        // 图标高光框数组
        private GameObject[] ItemFlash = new GameObject[15];

        //游戏面板图标数组
        private GameObject[] Items = new GameObject[15];

        // 玩家头像数组
        private UIPlayerGroup[] players = new UIPlayerGroup[6];

        // 游戏游戏币文本框
        private UILabel LblBank;   //银行面板游戏币
        /// <summary>
        /// Line count, stake per line and total bet labels; the total is always lines times the
        /// selected chip value.
        /// </summary>
        private UILabel LblBetLine, LblBetPoint, LblBetAll;
        /// <summary>
        /// LblWin is the running win box; LblWinScore is the drop-down number whose parent is shown
        /// for two seconds after a win.
        /// </summary>
        private UILabel LblWin, LblWinScore;
        private UILabel LbBigCaiJin, LbSuperCaiJin, LbFreeCount;
        //大奖撒金币界面
        private GameObject[] GoGameObj = new GameObject[4];
        /// <summary>
        /// Child names under PanelSecond used as animation templates; RollOver reads them by index,
        /// so the order must stay 0 free, 1 bonus, 2 pool, 3 big win.
        /// </summary>
        String[] GameObjNames = new string[] { "Game_Free", "Game_Bonus", "BaoChi_Ani", "BigWin_Ani" };

        // 菜单List的动画
        private TweenPosition TwpMenu;
        /// <summary>
        /// Slides the auto-mode choice box between y -290 (hidden) and y 0 (shown).
        /// </summary>
        private TweenPosition TwpAuto;
        // 游戏数据
        private readonly byte[] _byWinLine = new byte[9];
        /// <summary>
        /// Nine blocks of ten bytes, one block per line; RollOver copies the slice starting at line
        /// index times 10.
        /// </summary>
        private readonly byte[] _byLineData = new byte[90];
        /// <summary>
        /// Per-line win scores copied from each roll result.
        /// </summary>
        private readonly int[] _nLineWinScore = new int[9];
        /// <summary>
        /// Balance as last sent by the server; after a roll it already includes that roll's win.
        /// </summary>
        private long _dataPlayerMoney;		//玩家游戏币
        private long _dataWinScore;			//玩家赢分
        private long _datGuessScore;		//猜大小分
        private long _datBounsScore;		//奖池赢分
        /// <summary>
        /// Lowest and highest usable index into _dataChips; the reconnect handlers set the maximum
        /// from the chip count the server sends.
        /// </summary>
        private int _dataPointMin;			//压注数最小值
        private int _dataPointMax = 9;			//压注数最大值
        /// <summary>
        /// Lowest line count; the stepping callbacks wrap to the maximum when going below it.
        /// </summary>
        private int _dataLineMin = 1;          //压线数最小值
        /// <summary>
        /// Fifteen icon ids of the current board, passed to the reels and to SetAllResult.
        /// </summary>
        private byte[] _dataCurrGameResult = new byte[15]; //图标结果

        //游戏自动模式
        private bool _isGameAuto;
        /// <summary>
        /// Both auto flags make PlayLightAnima start the next spin; this one also stops the reels
        /// 0.5 s after each roll starts.
        /// </summary>
        private bool _isGameAutoGuaJi;

        //大小盘的彩金数
        private long _iPoolWinMoney;

        //是否转到神秘彩金
        private bool _isFreeAnima;      //免费动画
        /// <summary>
        /// Chooses which pool label PoolPlaneRefresh writes and whether the flashing frame is
        /// shown.
        /// </summary>
        private bool _isGoldMedel;      //超级彩金
        private bool _isBigPool;        //大彩金

        //免费次数
        private int _iFreeCount;
        //免费赢分
        private long _iFreeAllMoney;
        //免费奖次数
        private int _iFreePrizeCount;

        //小玛丽限制次数及次数
        private int _iBounsMaxCount;
        /// <summary>
        /// Bonus turns left for the current bonus round; any value above zero keeps bet controls
        /// locked in UpdateGameUIBtnFuns.
        /// </summary>
        private int _iBounsCurCount;
        /// <summary>
        /// True while the roll being shown was a free spin; it makes GameUISetLblWin show the
        /// free-spin total instead of the given value.
        /// </summary>
        private bool isCurrGameFree = false;
        /// <summary>
        /// Set on press of the start button; Update opens the auto list once the press has lasted
        /// one second.
        /// </summary>
        private bool isChooseAudo = false;
        /// <summary>
        /// Time.time at the moment the start button was pressed, used for the one-second long-press
        /// test.
        /// </summary>
        private float pressTime = 0f;

        //小玛丽奖励倍数
        private int[] _nBounsPoint = new int[11];

        //下注筹码
        private long[] _dataChips = new long[10];
        //压注点数
        private int _dataPointNum = 9;
        //线数
        private int _dataLineCount = 1;
        //线数最大值
        private int _dataLineMax = 25;

        // 游戏状态
        private enum GameState {

            /// <summary>
            /// Idle state in which lines and stake can be changed.
            /// </summary>
            PLAY_STATE_SELECTLINE = 0,			// 游戏空闲状态，可以选线压注

            /// <summary>
            /// Set while the reels turn; auto and exit logic check for this state.
            /// </summary>
            PLAY_STATE_ROLL = 1,				// 游戏滚动状态

            /// <summary>
            /// Set at the start of RollOver while the result is being accounted.
            /// </summary>
            PLAY_STATE_SHOWACCTOUN = 2,			// 游戏滚动完毕，显示记账界面

            /// <summary>
            /// Set at the end of RollOver while winning lines are on show.
            /// </summary>
            PLAY_STATE_SHOW_PRIZELINE = 3,		// 显示中奖线状态

        };
        /// <summary>
        /// Only comparisons against PLAY_STATE_ROLL affect behaviour, in OnBtnAutoCallback and
        /// OnBtnExitCallback.
        /// </summary>
        private GameState mGameState;

        // 图标滚动对象
        private IconScrollView rollLogic;

        // 当前消息提示-红点
        private GameObject GoRedDot;
        //超级财金与大财金闪烁装饰
        private GameObject GoBigCaiJinFlash;
        /// <summary>
        /// Both flash fields are looked up from the same path in InitUI, so they refer to one
        /// object.
        /// </summary>
        private GameObject GoSuperCaiJinFlash;
        //免费游戏次数背景
        private GameObject GoFreeCount;
        //免费游戏出现的飞行物
        private GameObject GoGameSpecialPrize;
        //当前游戏获得动画
        private GameObject GoGameUIPrize;

        //特殊图标编号
        private int[] iSpecialIconIdex = new int[] { 8, 9, 10 };
        //数据缓存
        private List<byte> rateList = new List<byte>();
        /// <summary>
        /// Pool-win records shown by the pool-record panel; replaced by ReSetBaoChiData and
        /// extended by NoteBaoChiData.
        /// </summary>
        private List<BaoChiInfo> baoChiList = new List<BaoChiInfo>();
        #region 底层面板ui
        /// <summary>
        /// Parent of all pop-up panels and of the prize-animation clones made in RollOver.
        /// </summary>
        private GameObject PanelSecond;
        private GameUIHelp UiHelp;
        private GameUIBetRate UiBetRate;
        private GameUIBonus UiBounsGame;
        private GameUIBonusResult UiBounsGameResult;
        //小玛丽游戏结果面板
        private GameUIFreeResult UiFreeGameResult;
        //个人信息
        private GamePlayerInfor UiPlayerInfo;
        //宝池记录
        private GameUIBaoChiList UiBaoChiList;
        #endregion

        //单例--------------------------------------------------
        private static GameUIManager _instance = null;



        /// <summary>
        /// Runs InitUI during Awake, so all widget lookups and callbacks exist before any other
        /// script's Start runs.
        /// </summary>
        void Awake() {
            InitUI();
        }

        /// <summary>
        /// 初始化UI
        /// </summary>
        public void InitUI() {
            // The coroutine runs up to its first yield now and resumes after 0.2 s, by which time
            // the rest of InitUI has finished, so incoming data finds the widgets already looked
            // up.
            StartCoroutine(StartNetWorking());
            // Every sub-panel below is searched under this node; each one is hidden until a button
            // or a server message opens it.
            PanelSecond = UICommonHelp.FindChildByName(transform.gameObject, "PanelSecond/UIStretch/Group").gameObject;
            UiBetRate = UICommonHelp.FindChildByName<GameUIBetRate>(PanelSecond, "Game_Color");
            UiHelp = UICommonHelp.FindChildByName<GameUIHelp>(PanelSecond, "Game_Help");
            UiPlayerInfo = UICommonHelp.FindChildByName<GamePlayerInfor>(PanelSecond, "GamePlayerInfor");
            UiBounsGame = UICommonHelp.FindChildByName<GameUIBonus>(PanelSecond, "Game_BonusGame");
            UiBounsGameResult = UICommonHelp.FindChildByName<GameUIBonusResult>(PanelSecond, "Game_Bonus_Win");
            UiFreeGameResult = UICommonHelp.FindChildByName<GameUIFreeResult>(PanelSecond, "Free_Game_Win");
            UiBaoChiList = UICommonHelp.FindChildByName<GameUIBaoChiList>(PanelSecond, "Game_BaoChiList");

            UiBetRate.gameObject.SetActive(false);
            UiHelp.gameObject.SetActive(false);
            UiPlayerInfo.gameObject.SetActive(false);
            UiBounsGame.gameObject.SetActive(false);
            UiBounsGameResult.gameObject.SetActive(false);
            UiFreeGameResult.gameObject.SetActive(false);
            UiBaoChiList.gameObject.SetActive(false);
            // Each template is hidden at once; RollOver shows prizes by cloning these hidden
            // originals, so the templates themselves never play.
            for (int i = 0; i < GameObjNames.Length; ++i) {
                GoGameObj[i] = UICommonHelp.FindChildByName(PanelSecond, GameObjNames[i]).gameObject;
                GoGameObj[i].SetActive(false);
            }
            // 菜单按钮
            BtnMenu = UICommonHelp.FindChildByName<UIButton>(transform.gameObject, "UIStretch/Group/Game_Group/BtnMenu");
            // EventDelegate.Set replaces any delegates already on the list, so calling InitUI
            // again does not stack duplicate handlers.
            EventDelegate.Set(BtnMenu.onClick, OnBtnMenuCallback);
            BtnHelp = UICommonHelp.FindChildByName<UIButton>(transform.gameObject, "UIStretch/Group/Game_Group/Menu/Button_Help");
            EventDelegate.Set(BtnHelp.onClick, OnBtnHelpCallback);
            BtnSetting = UICommonHelp.FindChildByName<UIButton>(transform.gameObject, "UIStretch/Group/Game_Group/Menu/Button_Set");
            EventDelegate.Set(BtnSetting.onClick, OnBtnSettingCallback);
            BtnExit = UICommonHelp.FindChildByName<UIButton>(transform.gameObject, "UIStretch/Group/Game_Group/Menu/Button_Exit");
            EventDelegate.Set(BtnExit.onClick, OnBtnExitCallback);
            // 银行、聊天按钮
            BtnChat = UICommonHelp.FindChildByName<UIButton>(transform.gameObject, "UIStretch/Group/Game_Group/BtnChat");
            EventDelegate.Set(BtnChat.onClick, OnBtnChatCallback);
            BtnBank = UICommonHelp.FindChildByName<UIButton>(transform.gameObject, "UIStretch/Group/Game_Group/Button_Team/Button_Bank");
            EventDelegate.Set(BtnBank.onClick, OnBtnBankCallback);

            // 押分
            BtnBetLineMinus = UICommonHelp.FindChildByName<UIButton>(transform.gameObject, "UIStretch/Group/Game_Group/Button_Team/Button_Line_-");
            EventDelegate.Set(BtnBetLineMinus.onClick, OnBtnBetLineMinusCallback);
            BtnBetLineAdd = UICommonHelp.FindChildByName<UIButton>(transform.gameObject, "UIStretch/Group/Game_Group/Button_Team/Button_Line_+");
            EventDelegate.Set(BtnBetLineAdd.onClick, OnBtnBetLineAddCallback);

            BtnBetScoreMinus = UICommonHelp.FindChildByName<UIButton>(transform.gameObject, "UIStretch/Group/Game_Group/Button_Team/Button_Note_-");
            EventDelegate.Set(BtnBetScoreMinus.onClick, OnBtnBetPointMinusCallback);
            BtnBetScoreAdd = UICommonHelp.FindChildByName<UIButton>(transform.gameObject, "UIStretch/Group/Game_Group/Button_Team/Button_Note_+");
            EventDelegate.Set(BtnBetScoreAdd.onClick, OnBtnBetPointAddCallback);
            BtnBetterNote = UICommonHelp.FindChildByName<UIButton>(transform.gameObject, "UIStretch/Group/Game_Group/Button_Team/Button_Max");
            EventDelegate.Set(BtnBetterNote.onClick, OnBtnBetBetterNoteCallback);
            BtnRate = UICommonHelp.FindChildByName<UIButton>(transform.gameObject, "UIStretch/Group/Game_Group/Button_Team/Button_FanBei");
            EventDelegate.Set(BtnRate.onClick, OnBtnRateCallback);

            BtnStart = UICommonHelp.FindChildByName(transform.gameObject, "UIStretch/Group/Game_Group/Button_Team/Button_Start").gameObject;
            // onPress fires with true on press and false on release; OnBtnStartCallback uses both
            // edges to time the press.
            UIEventListener.Get(BtnStart).onPress = OnBtnStartCallback;

            BtnAllStop = UICommonHelp.FindChildByName<UIButton>(transform.gameObject, "UIStretch/Group/Game_Group/Button_Team/Button_Stop");
            EventDelegate.Set(BtnAllStop.onClick, OnBtnStopCallback);
            BtnAutoCancel = UICommonHelp.FindChildByName<UIButton>(transform.gameObject, "UIStretch/Group/Game_Group/Button_Team/Button_StopAuto");
            EventDelegate.Set(BtnAutoCancel.onClick, OnBtnAutoCancelCallback);
            BtnAutoHide = UICommonHelp.FindChildByName<UIButton>(transform.gameObject, "UIStretch/Group/Game_Group/Button_Team/Auto_Group/Auto_Box");
            EventDelegate.Set(BtnAutoHide.onClick, OnBtnAutoHideCallback);
            BtnAuto = UICommonHelp.FindChildByName<UIButton>(transform.gameObject, "UIStretch/Group/Game_Group/Button_Team/Auto_Group/Auto_Box/Button_ZD");
            // The same handler serves both auto buttons; 0 selects normal auto and 1 selects the
            // mode that also stops the reels early.
            EventDelegate.Set(BtnAuto.onClick, delegate () { OnBtnAutoCallback(0); });
            BtnGJAuto = UICommonHelp.FindChildByName<UIButton>(transform.gameObject, "UIStretch/Group/Game_Group/Button_Team/Auto_Group/Auto_Box/Button_GJ");
            EventDelegate.Set(BtnGJAuto.onClick, delegate () { OnBtnAutoCallback(1); });
            BtnBaoChi = UICommonHelp.FindChildByName<UIButton>(transform.gameObject, "UIStretch/Group/Game_Group/Button_Team/Button_BaoChi");
            EventDelegate.Set(BtnBaoChi.onClick, OnBtnBaoChiCallback);
            // 线路
            for (int i = 0; i < Lines.Length; ++i) {
                // Child names are 1-based (Line_1 to Line_9) while the array is 0-based.
                Lines[i] = UICommonHelp.FindChildByName(transform.gameObject, "UIStretch/Group/Game_Group/Line_Group/Line_" + (i + 1)).gameObject;
            }

            // 滚动图标对象
            for (int i = 0; i < Items.Length; ++i) {
                // Icons are found as Icon_1 to Icon_15 and stored at indexes 0 to 14, which
                // SetAllResult and CheckSpecialPrize treat as the board order.
                Items[i] = UICommonHelp.FindChildByName(transform.gameObject, "UIStretch/Group/Game_Group/Scroll View_Icon/Sprite/Icon_" + (i + 1)).gameObject;
            }

            // 赋值游戏金币数
            LblBank = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "UIStretch/Group/Game_Group/Label_Coin");
            LblBetLine = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "UIStretch/Group/Game_Group/Label_Line");
            LblBetPoint = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "UIStretch/Group/Game_Group/Label_TZ");
            LblBetAll = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "UIStretch/Group/Game_Group/Label_All");
            LblWin = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "UIStretch/Group/Game_Group/Score_Box/Label_Win");
            LblWinScore = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "UIStretch/Group/Game_Group/Win_Box/Label_Win");
            LbBigCaiJin = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "UIStretch/Group/Game_Group/Big_JiangChi/Label_Coin");
            LbSuperCaiJin = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "UIStretch/Group/Game_Group/Hot_JiangChi/Label_Coin");
            LbFreeCount = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "UIStretch/Group/Game_Group/FreeGame_Group/Free_Box/Label_Free");

            // 菜单List的动画
            TwpMenu = UICommonHelp.FindChildByName<TweenPosition>(transform.gameObject, "UIStretch/Group/Game_Group/Menu");
            TwpAuto = UICommonHelp.FindChildByName<TweenPosition>(transform.gameObject, "UIStretch/Group/Game_Group/Button_Team/Auto_Group/Auto_Box");

            //图标滚动脚本对象
            rollLogic = UICommonHelp.FindChildByName<IconScrollView>(transform.gameObject, "UIStretch/Group/Game_Group/Scroll View_Icon");
            GoBigCaiJinFlash = UICommonHelp.FindChildByName(transform.gameObject, "UIStretch/Group/Game_Group/Hot_JiangChi").gameObject;
            GoSuperCaiJinFlash = UICommonHelp.FindChildByName(transform.gameObject, "UIStretch/Group/Game_Group/Hot_JiangChi").gameObject;
            GoFreeCount = UICommonHelp.FindChildByName(transform.gameObject, "UIStretch/Group/Game_Group/FreeGame_Group").gameObject;
            GoGameSpecialPrize = UICommonHelp.FindChildByName(transform.gameObject, "UIStretch/Group/Game_Group/SideRay_Group").gameObject;

            // 玩家头像
            for (int i = 0; i < players.Length; ++i) {
                // Seats 0 to 2 come from the right group and 3 to 5 from the left; each object
                // name ends with its seat digit, which OnBtnPlayerInfoCallback parses back into
                // the array index.
                if (i < 3) {
                    players[i] = UICommonHelp.FindChildByName(transform.gameObject, "UIStretch/Group/Game_Group/Player_Group/Player_Right/Player_" + i).gameObject.AddComponent<UIPlayerGroup>();
                }
                else {
                    players[i] = UICommonHelp.FindChildByName(transform.gameObject, "UIStretch/Group/Game_Group/Player_Group/Player_Left/Player_" + i).gameObject.AddComponent<UIPlayerGroup>();
                }
                // Every seat, including the local player's seat 5, opens the player-info panel on
                // click.
                UIEventListener.Get(players[i].gameObject).onClick = OnBtnPlayerInfoCallback;
            }

            // 聊天、银行
            UICommonHelp.SetBtnActiveStatus(CommonBase.IsShowChat, BtnChat);
            UICommonHelp.SetBtnActiveStatus(CommonBase.IsShowBank, BtnBank);
            // 消息事件注册
            EventManager.Instance.Regist(HallUIMsgDefine.LogicToUiRedDotRefresh, LogicToUiRedDotRefresh, true);
            //创建游戏声音装置
            GameObject goAudio = new GameObject("AudioManager");
            AudioGameManager gameAudio = goAudio.GetComponent<AudioGameManager>();
            if (gameAudio == null)
                gameAudio = goAudio.AddComponent<AudioGameManager>();
            gameAudio.InitUi();
            gameAudio.SetBgAudioSoureVolume(0.5f);
            // Parenting the audio object under this object ties its lifetime to this screen.
            UICommonHelp.SetParent(this.gameObject, goAudio);
            //通知游戏音效开关
            EventManager.Instance.Excute(AUDIOMANAGER.BGSOURCESWITCH, new EventParams(UICommonHelp.GetPlayerPrefsBool("is_open_music_game", true)));
            EventManager.Instance.Excute(AUDIOMANAGER.SOURCESWITCH, new EventParams(UICommonHelp.GetPlayerPrefsBool("is_open_sound_game", true)));
            // Sets the maximum stake and lines while _dataChips still holds zeros; ResetUI and
            // InitGameData then overwrite the labels, button states and the line count (back to
            // 1), so this order decides the starting values.
            OnBtnBetBetterNoteCallback();
            ResetUI();
            InitGameData();
        }



        //开始联网
        private IEnumerator StartNetWorking() {
            // The 0.2 s wait lets InitUI finish before data starts arriving.
            yield return new WaitForSeconds(0.2f);
            GameManager.Instance.GameBase_StartListenData();
        }

        // 初始化游戏数据
        private void InitGameData() {
            // Runs last in InitUI, so these values win over any set by the earlier calls.
            _dataLineCount = 1;
            _dataPointMin = 0;		//压注数最小值
            _dataPointMax = 9;		//压注数最大值
            _dataLineMin = 1;
            _dataLineMax = 25;
            _dataWinScore = 0;
            _dataPlayerMoney = 0;
            _dataPointNum = 9;
            Array.Clear(_dataCurrGameResult, 0, _dataCurrGameResult.Length);
            _isGameAuto = false;
            _isGameAutoGuaJi = false;
        }

        // 重置游戏UI状态，游戏在首次进入和再来一盘后调用此方法
        public void ResetUI() {
            // Labels are zeroed and every bet button disabled until server data arrives; only the
            // start button is shown.
            GameUIHideLines();

            GameUISetLblBank(0);
            GameUISetLblBetLine(0);
            // The per-line stake label starts at 10 rather than a chip value.
            GameUISetLblBetPoint(10);
            GameUISetLblBetAll(0);
            GameUISetLblWin(0);


            GameUISetBetLineMinusStatus(false);
            GameUISetBetLineAddStatus(false);
            GameUISetBetScoreMinusStatus(false);
            GameUISetBetScoreAddStatus(false);
            GameUISetBetBetterStatus(false);
            GameUISetBtnRateStatus(false);
            GameUISetBtnStartState(true);
        }

        /// <summary>
        /// Fires the auto list once per press: isChooseAudo is cleared here, so holding longer does
        /// not reopen it. Example: press at 10.0 s, frame at 11.02 s gives 1.02 ≥ 1 and the list
        /// slides in.
        /// </summary>
        void Update() {
            if (isChooseAudo && Time.time - pressTime >= 1) {
                isChooseAudo = false;
                OnBtnAutoListCallback();
            }
        }

        //大小结果
        public void RollOver() {
            // Stops the looping reel sound started in PlayGame_Result.
            EventManager.Instance.Excute(AUDIOMANAGER.STOPBGSOURCE);
            mGameState = GameState.PLAY_STATE_SHOWACCTOUN;
            // With no bonus turns or free spins left, in a room marked IsTickRoom and with the
            // balance under the entry amount, the player leaves the room and nothing else in
            // RollOver runs.
            if (_iBounsCurCount <= 0 && _iFreeCount <= 0 &&
                GameManager.Instance.IsTickRoom && _dataPlayerMoney < CommonBase.iLessMoney2Enter) {
                GameOverLeftRoom();
                return;
            }
            //动画与音效
            float waitTime = 0.1f;
            // Only one animation branch runs per roll, in priority free-spin award, bonus, pool
            // win, big win, end of a free-spin run, then the plain win sound.
            if (_isFreeAnima) {
                _isFreeAnima = false;
                // Each branch destroys the previous overlay before storing the new clone, so at
                // most one prize overlay exists; the clone destroys itself after a few seconds.
                GameObject goFree = GameObject.Instantiate(GoGameObj[0]) as GameObject;
                UICommonHelp.SetParent(PanelSecond, goFree);
                if (GoGameUIPrize != null)
                    GameObject.Destroy(GoGameUIPrize);
                GoGameUIPrize = goFree;
                // Shows how many free spins this roll awarded, as computed in PlayGame_Result.
                UICommonHelp.FindChildByName<UILabel>(goFree, "UI_Group/Free_Box/Label_Free").text = _iFreePrizeCount.ToString();
                EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("free"));
                GameObject.Destroy(GoGameUIPrize, 3);
            }
            //小玛丽游戏
            else if (_iBounsCurCount > 0) {
                waitTime = 2f;
                //关闭无限开的状态
                _isGameAutoGuaJi = false;
                _isGameAuto = false;
                BtnAutoCancel.gameObject.SetActive(false);
                GameObject goFree = GameObject.Instantiate(GoGameObj[1]) as GameObject;
                UICommonHelp.SetParent(PanelSecond, goFree);
                if (GoGameUIPrize != null)
                    GameObject.Destroy(GoGameUIPrize);
                GoGameUIPrize = goFree;
                EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("bonusprize"));
                GameObject.Destroy(GoGameUIPrize, 2);

                StartCoroutine(OpenBounsGamePlane(true));
            }
            else if (_iPoolWinMoney > 0) {
                GameObject go = GameObject.Instantiate(GoGameObj[2]) as GameObject;
                UICommonHelp.SetParent(PanelSecond, go);
                if (GoGameUIPrize != null)
                    GameObject.Destroy(GoGameUIPrize);
                GoGameUIPrize = go;
                EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("baochi"));
                UICommonHelp.FindChildByName<UILabel>(go, "Score_Box/Label_Score").text = AddDotToString(_iPoolWinMoney);
                _iPoolWinMoney = 0;
                GameObject.Destroy(GoGameUIPrize, 3);
            }
            //大奖
            else if (_dataWinScore / _dataChips[_dataPointNum] >= 40) {
                GameObject goFree = GameObject.Instantiate(GoGameObj[3]) as GameObject;
                UICommonHelp.SetParent(PanelSecond, goFree);
                if (GoGameUIPrize != null)
                    GameObject.Destroy(GoGameUIPrize);
                GoGameUIPrize = goFree;
                EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("prizeeffect2"));
                GameObject.Destroy(GoGameUIPrize, 3);
            }
            else if (_iFreeCount <= 0 && isCurrGameFree) {
                //关闭无限开的状态
                if (UiFreeGameResult != null) {
                    _isGameAutoGuaJi = false;
                    _isGameAuto = false;
                    BtnAutoCancel.gameObject.SetActive(false);
                    if (!UiFreeGameResult.gameObject.activeSelf) {
                        UiFreeGameResult.gameObject.SetActive(true);
                        UiFreeGameResult.ShowUi(_iFreeAllMoney, () => {
                            if (_iFreeAllMoney > 0)
                                players[5].OpenPrizeAnimation(_dataPlayerMoney, _iFreeAllMoney, _iFreeAllMoney / _dataChips[_dataPointNum] >= 40);
                            else
                                this.SetMyInfo(_dataPlayerMoney);
                            GameUISetLblBank(_dataPlayerMoney);
                            isCurrGameFree = false;
                            _iFreeAllMoney = 0;
                            _dataWinScore = 0;
                            GameUISetLblWin(0);
                            // Passing a win of 0 keeps the double-up button hidden after a
                            // free-spin run.
                            UpdateGameUIBtnFuns(_dataPlayerMoney, 0);
                        });
                    }
                }
            }
            else {
                EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("prizeeffect"));
            }
            //不处理显示得分，只是转变玩家信息面板
            if (_dataWinScore > 0) {
                if (!isCurrGameFree) {
                    players[5].OpenPrizeAnimation(_dataPlayerMoney, _dataWinScore, _dataWinScore / _dataChips[_dataPointNum] >= 40);
                    GameUISetLblBank(_dataPlayerMoney);
                }
                this.GameUISetLbWinScore(_dataWinScore);
            }
            else {
                if (!isCurrGameFree) {
                    SetMyInfo(_dataPlayerMoney);
                }
            }
            // While isCurrGameFree is set this label shows _iFreeAllMoney, not _dataWinScore.
            GameUISetLblWin(_dataWinScore);
            mGameState = GameState.PLAY_STATE_SHOW_PRIZELINE;
            // Resets the reel display before the win animations so marks from an earlier roll do
            // not remain.
            rollLogic.Init();
            for (int i = 0; i < 9; i++) {
                if (_byWinLine[i] == 1) {
                    byte[] wins = new byte[10];
                    Array.Copy(_byLineData, i * 10, wins, 0, 10);
                    rollLogic.ShowWinAni(i, wins);
                    Lines[i].SetActive(true);
                }
            }
            // PlayLightAnima runs after waitTime and finishes the round.
            Invoke("PlayLightAnima", waitTime);
        }

        //游戏结束
        void PlayLightAnima() {
            // Clears any other pending call, so a round is finished only once.
            CancelInvoke("PlayLightAnima");
            //----------------------
            UpdateGameUIBtnFuns(_dataPlayerMoney, _dataWinScore);
            GameUIEnableBtnStart(true);
            // Shows the remaining free spins, or hides the free-spin box when none are left.
            if (_iFreeCount > 0) {
                GameUISetLbFreeCount(true, _iFreeCount);
            }
            else {
                GameUISetLbFreeCount(false, 0);
            }
            // Auto play continues here; GameAuto adds a one-second pause before sending the next
            // spin.
            if (_isGameAutoGuaJi || _isGameAuto)
                GameAuto();
        }

        #region------------------------------------------------------事件---------------------------------------------------
        //=========================================================================================================
        //对所在游戏进行退出操作
        public void GameOverLeftRoom() {
            // Auto play stops first so PlayLightAnima does not start another spin.
            _isGameAutoGuaJi = false;
            _isGameAuto = false;
            string tips = "游戏币低于房间游戏币！";
            long bank = CommonBase.MyUserInfo.iBank;
            string bankTips = string.Empty;
            // The hint points to the bank when the bank balance is positive and to recharging
            // otherwise.
            if (bank > 0) {
                bankTips = " 请到保险箱取钱!";
            }
            else {
                bankTips = " 请进行充值操作!";
            }
            string symbol = tips + bankTips;
            CshapTolLua.ShowLblMsgText(symbol);
            // Sends the exit request with desk station 0 and then quits locally, the same sequence
            // as the confirmed exit in OnBtnExitCallback.
            CMD_GM_Client_Exit clientData = new CMD_GM_Client_Exit();
            clientData.nUSerID = CommonBase.MyUserInfo.uiUserID;
            clientData.nDeskStation = 0;
            GameManager.Instance.SendGameData(clientData, 2000180, (int)ASS_GAME_TYPE.GM_SUB_C_HAND_EXITGAME);
            //辨别游戏开启状态-
            GameManager.Instance.GameBase_QuitGame();
        }
        //游戏UI界面操作
        public void GameUIShowLine(int index) {
            if (index >= Lines.Length)
                return;
            UICommonHelp.SetActiveStatus(true, Lines[index]);
        }
        public void GameUIHideLines() {
            UICommonHelp.SetActiveStatus(false, Lines);
        }
        /// <summary>
        /// Shows or hides the start button, while GameUIEnableBtnStart only changes whether it can
        /// be clicked.
        /// </summary>
        public void GameUISetBtnStartState(bool isEnable) {
            UICommonHelp.SetActiveStatus(isEnable, BtnStart);
        }
        public void GameUIEnableBtnStart(bool isEnable) {
            if (BtnStart != null)
                UICommonHelp.SetClickStatus(isEnable, BtnStart.gameObject);
        }
        public void GameUIEnableBtnStop(bool isEnable) {
            if (BtnAllStop != null)
                UICommonHelp.SetClickStatus(isEnable, BtnAllStop.gameObject);
        }
        /// <summary>
        /// Takes a double so both long balances and chip values can be passed; the text comes from
        /// GameBase.ParseValue.
        /// </summary>
        public void GameUISetLblBank(double v) {
            UICommonHelp.SetText(LblBank, GameBase.ParseValue(v), "");
        }

        //设置自己的信息
        private void SetMyInfo(long pmoney) {
            // Builds seat 5 from the local user's profile with the given balance, so callers
            // choose whether the seat shows the balance before or after a win.
            PlayerInfo pi = new PlayerInfo {
                UserId = CommonBase.MyUserInfo.uiUserID,
                UserMoney = pmoney,
                UserName = CommonBase.MyUserInfo.szNickName,
                UserImageNO = CommonBase.MyUserInfo.iImageNO,
                iPhotoFrame = CommonBase.MyUserInfo.iPhotoFrame,
                szGameSign = CommonBase.MyUserInfo.szGameSign,
            };
            players[5].Set(pi);
        }

        //更改游戏币
        public void GameUISetLblBankRoll(long from, long to) {
            GameUISetLblBank(to);
        }

        public void BetRateUISetLblBankRoll(long winScore) {
            // The label shows the current balance.
            GameUISetLblBankRoll(_dataPlayerMoney - winScore, _dataPlayerMoney);
        }

        //压线数
        public void GameUISetLblBetLine(int v) {
            UICommonHelp.SetText(LblBetLine, v, "");
            GameUIHideLines();
            for (int i = 0; i < v; i++) {
                this.GameUIShowLine(i);
            }
        }

        //单线最小下注数
        public void GameUISetLblBetPoint(double v) {
            UICommonHelp.SetText(LblBetPoint, GameBase.ParseValue(v), "");
        }

        //总注分
        public void GameUISetLblBetAll(double v) {
            UICommonHelp.SetText(LblBetAll, GameBase.ParseValue(v), "");
        }

        //赢分
        public void GameUISetLblWin(double v) {
            // During free spins the free-spin total replaces whatever value the caller passed.
            if (isCurrGameFree)
                v = _iFreeAllMoney;
            UICommonHelp.SetText(LblWin, GameBase.ParseValue(v), "");
        }

        /// <summary>
        /// Writes the target value only.
        /// </summary>
        public void GameUISetLblWinRoll(int from, int to = 0) {
            UICommonHelp.SetText(LblWin, GameBase.ParseValue(to), "");
        }

        //从上往下拉动的水果数字
        public void GameUISetLbWinScore(double v) {

            // Shows the drop-down box and replays its animation for each win.
            LblWinScore.transform.parent.gameObject.SetActive(true);
            LblWinScore.transform.parent.gameObject.GetComponent<Animation>().Play();
            UICommonHelp.SetText(LblWinScore, GameBase.ParseValue(v), "");
            // Stopping by name restarts the two-second hide timer, so a second win within two
            // seconds keeps the box visible for a full two seconds.
            StopCoroutine("GameUIHideLbWinScore");
            StartCoroutine("GameUIHideLbWinScore");
        }

        /// <summary>
        /// Started by name in GameUISetLbWinScore so it can be stopped by the same name.
        /// </summary>
        IEnumerator GameUIHideLbWinScore() {
            yield return new WaitForSeconds(2);
            LblWinScore.transform.parent.gameObject.SetActive(false);
        }

        //免费游戏的次数显示健
        public void GameUISetLbFreeCount(bool isEnable, int v = 0) {
            // The count text is only rewritten when the box is being shown; hiding keeps the old
            // text.
            if (isEnable) {
                LbFreeCount.text = v.ToString();
            }
            UICommonHelp.SetActiveStatus(isEnable, GoFreeCount);
        }

        //是否允许翻倍操作
        public void GameUISetBtnRateStatus(bool isEnable) {
            UICommonHelp.SetActiveStatus(isEnable, BtnRate.gameObject);
        }

        //超级财金关闭
        public void GameUIHidePoolPrize() {
            // Hides the super-pool flash; the pool label itself is left as it is.
            UICommonHelp.SetActiveStatus(false, GoSuperCaiJinFlash);
        }

        //是否允许点击压线数减少
        public void GameUISetBetLineMinusStatus(bool isEnable) {
            // Each bet-button setter maps true to Normal and false to Disabled; SetBtnEnableStatus
            // also tints the button background.
            if (isEnable)
                this.SetBtnEnableStatus(UIButtonColor.State.Normal, BtnBetLineMinus);
            else
                this.SetBtnEnableStatus(UIButtonColor.State.Disabled, BtnBetLineMinus);
        }

        //是否允许点击压线数增加
        public void GameUISetBetLineAddStatus(bool isEnable) {
            if (isEnable)
                this.SetBtnEnableStatus(UIButtonColor.State.Normal, BtnBetLineAdd);
            else
                this.SetBtnEnableStatus(UIButtonColor.State.Disabled, BtnBetLineAdd);
        }

        //是否允许点击压注减少
        public void GameUISetBetScoreMinusStatus(bool isEnable) {
            if (isEnable)
                this.SetBtnEnableStatus(UIButtonColor.State.Normal, BtnBetScoreMinus);
            else
                this.SetBtnEnableStatus(UIButtonColor.State.Disabled, BtnBetScoreMinus);
        }

        //是否允许点击压注增加
        public void GameUISetBetScoreAddStatus(bool isEnable) {
            if (isEnable)
                this.SetBtnEnableStatus(UIButtonColor.State.Normal, BtnBetScoreAdd);
            else
                this.SetBtnEnableStatus(UIButtonColor.State.Disabled, BtnBetScoreAdd);
        }

        //是否允许快速押分?----------
        public void GameUISetBetBetterStatus(bool isEnable) {
            if (isEnable)
                this.SetBtnEnableStatus(UIButtonColor.State.Normal, BtnBetterNote);
            else
                this.SetBtnEnableStatus(UIButtonColor.State.Disabled, BtnBetterNote);
        }
        //--------------------------

        public void GameUISetSideRayState(bool state) {
            // Shows or hides the side-ray decoration used for special prizes.
            GoGameSpecialPrize.SetActive(state);
        }

        //设置图标（灰/正常），如果是处于免费状态选游戏奖池中的图标设置成灰图
        public void SetAllResult(bool isGrey, params byte[] result) {
            // Normal mode sets at most min(result length, 15) icons; grey mode greys all 15 and
            // never reads result.
            int length = Mathf.Min(result.Length, Items.Length);
            if (isGrey) {
                length = Items.Length;
            }
            // All icon cells are made visible before any sprite changes.
            UICommonHelp.SetActiveStatus(true, Items);
            for (int i = 0; i < length; i++) {
                GameObject go = Items[i];
                if (go != null) {
                    Transform ts = UICommonHelp.FindChildByName<Transform>(go.gameObject, "Icon");
                    if (ts) {
                        UISprite sprite = ts.GetComponent<UISprite>();
                        //显示全灰色
                        if (!isGrey) {
                            // The icon id is mapped to an EIconName value, and that enum name is
                            // used as the sprite name.
                            EIconName enumType = CommonHelp.GetEnumTypeByIndex<EIconName>(result[i]);
                            UICommonHelp.SetIcon(sprite, enumType.ToString(), false);
                        }
                        else {
                            //设置灰图
                            if (!sprite.spriteName.Contains("Grey")) {
                                UICommonHelp.SetIcon(sprite, string.Format("{0}Grey", sprite.spriteName), false);
                            }
                        }
                    }
                }
            }
        }

        // 刷新游戏UI状态
        public void GameUIResetGame() {
            // 线数清空
            GameUIHideLines();

            // 根据游戏配置允许压线数加减操作
            GameUISetBtnStartState(true);
            GameUISetBetLineMinusStatus(true);
            GameUISetBetLineAddStatus(true);
            GameUIEnableBtnStart(true);
            GameUISetBetScoreMinusStatus(true);
            GameUISetBetScoreAddStatus(true);
            GameUISetBetBetterStatus(true);
            GameUISetBtnRateStatus(false);
            GameUIHidePoolPrize();

        }


        //长按和单击事件
        private void OnBtnStartCallback(GameObject go, bool _flag) {
            // Press stores the time and arms the long-press check in Update. Release within one
            // second counts as a tap and starts a spin; a longer hold has already opened the auto
            // list and starts nothing. Example: press at 5.0 s and release at 5.4 s gives 0.4 < 1,
            // so a spin starts.
            if (_flag) {
                pressTime = Time.time;
                isChooseAudo = true;
            }
            else {
                if (Time.time - pressTime < 1) {
                    EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("bell"));
                    // The start button is made unclickable so a second tap cannot send another
                    // spin request before the result arrives.
                    GameUIEnableBtnStart(false);
                    StartCoroutine(StartCallback());
                }
                pressTime = 0;
                isChooseAudo = false;
            }
        }

        //中断，主要对滚动进行中断--------------------
        private void OnBtnStopCallback() {
            EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("bell"));
            // Disabled first so only one stop request is made per roll.
            GameUIEnableBtnStop(false);
            AllStopCallback();
        }

        //翻倍功能
        private void OnBtnRateCallback() {
            // Double-up ends auto play and hides its own button before sending the request.
            EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("bell"));
            GameUISetBtnRateStatus(false);
            //跳出自动状态
            _isGameAuto = false;
            _isGameAutoGuaJi = false;
            BtnAutoCancel.gameObject.SetActive(false);
            // Sends the enter-guess request; the guess panel is not opened here.
            GameManager.Instance.SendGameData(2000180, (int)ASS_GAME_TYPE.GM_SUB_C_ENTRY_GUESSBIGSMALL);
        }

        //快速下注
        private void OnBtnBetBetterNoteCallback() {
            // Picks the highest chip index and the maximum line count. Example: chip 100 at index
            // 9 and 25 lines give a total bet of 2500.
            EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("bell"));
            _dataPointNum = _dataPointMax;
            _dataLineCount = _dataLineMax;
            GameUISetLblBetPoint(_dataChips[_dataPointNum]);
            GameUISetLblBetLine(_dataLineCount);
            GameUISetLblBetAll(_dataLineCount * _dataChips[_dataPointNum]);
            // Like every bet change, this cancels auto play.
            UpdateGameStatusByMoney();
        }

        //每点压注增加
        private void OnBtnBetPointAddCallback() {
            EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("bell"));
            // Wraps round: past _dataPointMax the index returns to _dataPointMin. Example: max 9,
            // index 9 goes to 0.
            _dataPointNum++;
            if (_dataPointNum > _dataPointMax)
                _dataPointNum = _dataPointMin;
            GameUISetLblBetPoint(_dataChips[_dataPointNum]);
            GameUISetLblBetAll(_dataLineCount * _dataChips[_dataPointNum]);
            UpdateGameStatusByMoney();
        }

        //每点压注减少
        private void OnBtnBetPointMinusCallback() {
            EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("bell"));
            // Wraps the other way: below 0 the index jumps to _dataPointMax.
            _dataPointNum--;
            if (_dataPointNum < _dataPointMin)
                _dataPointNum = _dataPointMax;
            GameUISetLblBetPoint(_dataChips[_dataPointNum]);
            GameUISetLblBetAll(_dataLineCount * _dataChips[_dataPointNum]);
            UpdateGameStatusByMoney();
        }

        //线路数量
        private void OnBtnBetLineAddCallback() {
            EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("bell"));
            // Wraps round: past _dataLineMax the count returns to 1. Example: 25 goes to 1.
            _dataLineCount++;
            if (_dataLineCount > _dataLineMax)
                _dataLineCount = _dataLineMin;
            GameUISetLblBetLine(_dataLineCount);
            GameUISetLblBetAll(_dataLineCount * _dataChips[_dataPointNum]);
            UpdateGameStatusByMoney();
        }

        //线路数量
        private void OnBtnBetLineMinusCallback() {
            EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("bell"));
            // Below 1 the count wraps to _dataLineMax.
            _dataLineCount--;
            if (_dataLineCount < _dataLineMin)
                _dataLineCount = _dataLineMax;
            GameUISetLblBetLine(_dataLineCount);
            GameUISetLblBetAll(_dataLineCount * _dataChips[_dataPointNum]);
            UpdateGameStatusByMoney();
        }

        //宝池记录
        private void OnBtnBaoChiCallback() {
            // Opens the pool-record panel only if it is closed; NoteBaoChiData refreshes it while
            // it stays open.
            if (UiBaoChiList != null) {
                if (!UiBaoChiList.gameObject.activeSelf) {
                    UiBaoChiList.gameObject.SetActive(true);
                    UiBaoChiList.ShowUi(baoChiList);
                }
            }
        }

        //用户详情
        private void OnBtnPlayerInfoCallback(GameObject gameName) {
            // The last character of the clicked object's name is the seat index. Example:
            // "Player_4" gives 4. Only one digit is read, so seats must stay 0 to 9.
            string index = gameName.name.Substring(gameName.name.Length - 1, 1);
            int i = int.Parse(index);
            PlayerInfo pi = players[i].GetPlayerInfo();
            // Empty seats hold UserId -1, so clicking them does nothing.
            if (pi.UserId > 0) {
                UiPlayerInfo.gameObject.SetActive(true);
                UiPlayerInfo.Show(pi);
            }
        }

        private void OnBtnBankCallback() {
            EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("bell"));
            // A bank that still needs binding only shows a message; otherwise the bank opens and a
            // refresh event carries 1 or -1 depending on whether transfers are shown.
            if (StaticData.IsNeedBindBank) {
                CshapTolLua.ShowLblMsgText("请先绑定手机，再进入仓库进行操作！");
            }
            else {
                CshapTolLua.OpenBank(null);
                bool isEnter = CommonBase.IsShowBankTransfer;
                EventManager.Instance.Excute(HallUIMsgDefine.UiToLogicBankRefresh, new EventParams(isEnter ? 1 : -1));
            }
        }

        /// <summary>
        /// 游戏设置
        /// </summary>
        private void OnBtnSettingCallback() {
            EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("bell"));
            CshapTolLua.OpenGameSet();
        }


        /// <summary>
        /// 菜单按钮事件
        /// </summary>
        private void OnBtnMenuCallback() {
            // The menu's current y chooses the direction: below 300 it slides from 147 up to 576,
            // otherwise back down. ResetToBeginning makes each click play from the new start
            // point.
            if (TwpMenu.transform.localPosition.y < 300) {
                TwpMenu.from = new Vector3(570, 147, 0);
                TwpMenu.to = new Vector3(570, 576, 0);
                TwpMenu.enabled = true;
                TwpMenu.ResetToBeginning();
                TwpMenu.PlayForward();
            }
            else {
                TwpMenu.from = new Vector3(570, 576, 0);
                TwpMenu.to = new Vector3(570, 147, 0);
                TwpMenu.enabled = true;
                TwpMenu.ResetToBeginning();
                TwpMenu.PlayForward();
            }
        }

        /// <summary>
        /// 场景内自动选择
        /// </summary>
        private void OnBtnAutoListCallback() {
            // Only opens the box when it is hidden (y -290 is below -100), and turns on its
            // collider so a tap on it hides it again.
            if (TwpAuto.transform.localPosition.y < -100) {
                BtnAutoHide.GetComponent<Collider>().enabled = true;
                TwpAuto.from = new Vector3(0, -290, 0);
                TwpAuto.to = new Vector3(0, 0, 0);
                TwpAuto.enabled = true;
                TwpAuto.ResetToBeginning();
                TwpAuto.PlayForward();
            }
        }

        /// <summary>
        /// 玩法帮助
        /// </summary>
        private void OnBtnHelpCallback() {
            EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("bell"));
            // The help panel is shown only when the lookup found it.
            if (UiHelp) {
                UiHelp.gameObject.SetActive(true);
                UiHelp.Show();
            }
        }

        /// <summary>
        /// 场景内对话
        /// </summary>
        private void OnBtnChatCallback() {
            // Clears the unread red dot when chat opens.
            EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("bell"));
            CshapTolLua.OpenChat(null);
            if (GoRedDot)
                GoRedDot.SetActive(false);
        }

        /// <summary>
        /// 自动模式
        /// iAuto = 0表示正常自动//////iAuto == 1表示挂机(只要转动结束就开始转动)
        /// </summary>
        /// <param name="iAuto"></param>
        private void OnBtnAutoCallback(int iAuto) {
            // The choice box is hidden first; the two modes are set so that only one flag is true.
            EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("bell"));
            OnBtnAutoHideCallback();
            switch (iAuto) {
                case 0:
                    _isGameAuto = true;
                    _isGameAutoGuaJi = false;
                    this.BtnAutoCancel.gameObject.SetActive(true);
                    // While the reels turn, the new mode takes effect in PlayLightAnima after this
                    // roll.
                    if (mGameState != GameState.PLAY_STATE_ROLL)
                        GameAuto();
                    break;
                case 1:
                    _isGameAuto = false;
                    _isGameAutoGuaJi = true;
                    this.BtnAutoCancel.gameObject.SetActive(true);
                    if (mGameState != GameState.PLAY_STATE_ROLL)
                        GameAuto();
                    break;
            }
        }

        /// <summary>
        /// 关闭自动按钮事件
        /// </summary>
        public void OnBtnAutoCancelCallback() {
            // Auto play stops after the current roll; a spin already requested still completes.
            EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("bell"));
            _isGameAuto = false;
            _isGameAutoGuaJi = false;
            BtnAutoCancel.gameObject.SetActive(false);
        }

        /// <summary>
        /// 自动选择列表的隐藏动画
        /// </summary>
        public void OnBtnAutoHideCallback() {
            // Hides the box only while it is shown, and turns off its collider so it cannot be
            // clicked while hidden.
            if (TwpAuto.transform.localPosition.y > -100) {
                BtnAutoHide.GetComponent<Collider>().enabled = false;
                TwpAuto.from = new Vector3(0, 0, 0);
                TwpAuto.to = new Vector3(0, -290, 0);
                TwpAuto.enabled = true;
                TwpAuto.ResetToBeginning();
                TwpAuto.PlayForward();
            }
        }

        /// <summary>
        /// 退出游戏
        /// </summary>
        private void OnBtnExitCallback() {
            EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("bell"));
            string tipBoxMsg = string.Empty;
            // The prompt text depends on whether the reels are turning; the exit itself runs only
            // from the confirm callback.
            if (mGameState != GameState.PLAY_STATE_ROLL) {
                tipBoxMsg = "正在游戏中，您确定要退出游戏吗？";
            }
            else {
                tipBoxMsg = "您确定要直接退出游戏吗？";
            }
            CshapTolLua.ShowMessageBox(tipBoxMsg, () => {
                CMD_GM_Client_Exit clientData = new CMD_GM_Client_Exit();
                clientData.nUSerID = CommonBase.MyUserInfo.uiUserID;
                clientData.nDeskStation = 0;
                GameManager.Instance.SendGameData(clientData, 2000180, (int)ASS_GAME_TYPE.GM_SUB_C_HAND_EXITGAME);
                GameManager.Instance.GameBase_QuitGame();
            });
        }
        //=========================================================================================================
        #endregion-------------------------------------------------------

        #region -----------------------------------底层数据类------------------
        //=========================================================================================================
        //参加玩家数据包
        public void AllUserOpen(byte[] dataMsg) {
            // Shows another player's win on their seat; own wins and non-positive wins are
            // ignored.
            if (IsMatchLength<CMD_GM_BigWin_Board>(dataMsg)) {
                CMD_GM_BigWin_Board bigPrize = DataParse.BytesToStruct<CMD_GM_BigWin_Board>(dataMsg);
                if (bigPrize.uUserId == CommonBase.MyUserInfo.uiUserID) {
                    return;
                }
                if (bigPrize.iWinMoney <= 0) {
                    return;
                }
                // Every seat whose RateUserId returns true plays the animation; the big-prize
                // style follows cbBigPrize == 1.
                for (int i = 0; i < players.Length; i++) {
                    //返回true为该玩家
                    if (players[i].RateUserId((int)bigPrize.uUserId)) {
                        players[i].OpenPrizeAnimation(bigPrize.iPlayerMoney, bigPrize.iWinMoney, bigPrize.cbBigPrize == 1);
                    }
                }
            }
        }

        //有玩家进来
        public void InsertPlayer(SUserBaseInfo userInfo) {
            // Only seats 0 to 4 take other users. The first pass stops when the user is already
            // seated; the second takes the first empty seat (UserId ≤ 0). With all five full, the
            // new user is not shown.
            int cacheIndex = -1;
            for (int i = 0; i < 5; i++) {
                //提取玩家头像信息
                PlayerInfo pi = players[i].GetPlayerInfo();
                int iUserId = pi.UserId;
                //拒绝重复添加
                if (iUserId == userInfo.uiUserID) {
                    return;
                }
            }
            for (int i = 0; i < 5; i++) {
                //提取玩家头像信息
                PlayerInfo pi = players[i].GetPlayerInfo();
                int iUserId = pi.UserId;
                //寻找空位
                if (iUserId <= 0) {
                    cacheIndex = i;
                    break;
                }
            }
            //////////
            if (cacheIndex >= 0) {
                PlayerInfo pi = new PlayerInfo {
                    UserId = userInfo.uiUserID,
                    UserMoney = userInfo.iMoney,
                    UserName = userInfo.szNickName,
                    UserImageNO = userInfo.iImageNO,
                    iPhotoFrame = userInfo.iPhotoFrame,
                    szGameSign=userInfo.szGameSign,
                };
                players[cacheIndex].Set(pi);
            }
        }

        //有玩家离开
        public void RemovePlayer(SUserBaseInfo userInfo) {
            // Clears the first of seats 0 to 4 holding the leaving user by setting UserId to -1;
            // an unknown user changes nothing.
            int cacheIndex = -1;
            for (int i = 0; i < 5; i++) {
                //提取玩家头像信息
                PlayerInfo pi = players[i].GetPlayerInfo();
                int iUserId = pi.UserId;
                //寻找编号
                if (iUserId == userInfo.uiUserID) {
                    cacheIndex = i;
                    break;
                }
            }
            //////////
            if (cacheIndex >= 0) {
                PlayerInfo pi1 = new PlayerInfo {
                    UserId = -1,
                };
                players[cacheIndex].Set(pi1);
            }
        }

        //只要有人存钱，游戏币变换，游戏的玩家坐标就会发生变化
        public void UpDatePlayerInfo() {
            //随机数打乱玩家列表
            List<SUserBaseInfo> playerList = GameManager.Instance.UserBaseInfo;
            int rnum = 0;
            SUserBaseInfo user = new SUserBaseInfo();
            if (playerList.Count > 5) {
                for (int i = 0; i < playerList.Count; i++) {
                    rnum = UnityEngine.Random.Range(0, playerList.Count);
                    if (rnum != i) {
                        user = playerList[i];
                        playerList[i] = playerList[rnum];
                        playerList[rnum] = user;
                    }
                }
            }
            //去掉玩家自身，如果玩家已经在列表中，则移到末尾，否则添加
            List<PlayerInfo> giftList = new List<PlayerInfo>();
            // The local user is skipped here and placed on seat 5 separately below.
            for (int i = 0; i < playerList.Count; i++) {
                //玩家自己，则跳过
                if (playerList[i].uiUserID == CommonBase.MyUserInfo.uiUserID)
                    continue;
                PlayerInfo pi = new PlayerInfo {
                    UserId = playerList[i].uiUserID,
                    UserMoney = playerList[i].iMoney,
                    UserName = playerList[i].szNickName,
                    UserImageNO = playerList[i].iImageNO,
                    iPhotoFrame = playerList[i].iPhotoFrame,
                    szGameSign = playerList[i].szGameSign,
                };
                // When an entry with the same id is already in giftList, Remove is tried with the
                // new entry before it is appended.
                PlayerInfo pi1 = giftList.Find(item => item.UserId == playerList[i].uiUserID);
                //找到玩家，判断是
                if (pi1.UserId == playerList[i].uiUserID) {
                    //去掉玩家
                    giftList.Remove(pi);
                    giftList.Add(pi);
                }
                else {
                    //添加
                    giftList.Add(pi);
                }
            }
            //给玩家头像赋值
            for (int i = 0; i < 5; i++) {
                // The first five entries fill seats 0 to 4; seats past the list end are cleared
                // with UserId -1.
                if (i < giftList.Count) {
                    players[i].Set(giftList[i]);
                }
                else {
                    PlayerInfo pi1 = new PlayerInfo {
                        UserId = -1,
                    };
                    players[i].Set(pi1);
                }
            }
            //下面处理自己的游戏币
            long money = _dataPlayerMoney;
            // While free spins remain, the seat shows the balance without the free-spin total.
            // Example: balance 5000 and free total 800 show 4200.
            if (_iFreeCount > 0) {
                money -= _iFreeAllMoney;
            }
            PlayerInfo pi2 = new PlayerInfo {
                UserId = CommonBase.MyUserInfo.uiUserID,
                UserMoney = money,
                UserName = CommonBase.MyUserInfo.szNickName,
                UserImageNO = CommonBase.MyUserInfo.iImageNO,
                iPhotoFrame = CommonBase.MyUserInfo.iPhotoFrame,
                szGameSign = CommonBase.MyUserInfo.szGameSign,
            };
            players[5].Set(pi2);
        }
        public void ReSetBaoChiData(byte[] dataMsg) {

            // The list is replaced, not merged.
            baoChiList.Clear();

            // The first byte gives the record count N; N fixed-size records follow from offset 1.
            int iGetLength = dataMsg[0];

            int m_iSingleLength = DataParse.GetStructLength<PoolRecordItem>();

            for (int i = 0; i < iGetLength; i++) {

                byte[] result = new byte[m_iSingleLength];
                // Record i starts at i × size + 1. Example: with 40-byte records, record 2 starts
                // at byte 81.
                Array.Copy(dataMsg, i * m_iSingleLength + 1, result, 0, m_iSingleLength);

                if (IsMatchLength<PoolRecordItem>(result)) {
                    PoolRecordItem msgData = DataParse.BytesToStruct<PoolRecordItem>(result);
                    BaoChiInfo bc = new BaoChiInfo {
                        DataTime = new string(Encoding.ASCII.GetChars(msgData.sTime)),
                        UserName = CommonManager.ByteArrayToString(msgData.sNiChen),
                        WinMoney = msgData.iMoney.ToString()
                    };
                    baoChiList.Add(bc);
                }
            }
        }
        public void NoteBaoChiData(byte[] dataMsg) {
            // Adds one live pool win; it is kept only when the winner is in the room's user list,
            // and it is stamped with the local current time.
            if (IsMatchLength<BigPoolData>(dataMsg)) {
                BigPoolData findPlayerInfo = DataParse.BytesToStruct<BigPoolData>(dataMsg);
                SUserBaseInfo userInfo = GameManager.Instance.GetUserItemInfoById(findPlayerInfo.uUserId);
                if (userInfo != null) {
                    BaoChiInfo bc = new BaoChiInfo {
                        DataTime = DateTime.Now.ToString(),
                        UserName = userInfo.szNickName,
                        WinMoney = findPlayerInfo.iWinMoney.ToString()
                    };
                    // At 10 or more records the oldest (index 0) is dropped before adding, so a
                    // list of 10 stays at 10.
                    if (baoChiList.Count >= 10)
                        baoChiList.RemoveAt(0);
                    baoChiList.Add(bc);
                    if (UiBaoChiList != null) {
                        if (UiBaoChiList.gameObject.activeSelf) {
                            UiBaoChiList.UpdateUI(baoChiList);
                        }
                    }
                }
            }
        }
        //--------------------------
        private void UpdateGameStatusByMoney() {
            // Refreshes the buttons with a win of 0, which hides the double-up button, and ends
            // auto play; every bet change goes through here.
            UpdateGameUIBtnFuns(_dataPlayerMoney, 0);
            _isGameAutoGuaJi = false;
            _isGameAuto = false;
            BtnAutoCancel.gameObject.SetActive(false);
        }
        //游戏的状态控制器
        private IEnumerator StartCallback(bool isAuto = false) {
            // All bet controls are locked while a spin request is pending.
            GameUIHidePoolPrize();
            GameUISetBetLineMinusStatus(false);
            GameUISetBetLineAddStatus(false);
            GameUISetBetScoreMinusStatus(false);
            GameUISetBetScoreAddStatus(false);
            GameUISetBetBetterStatus(false);
            GameUISetBtnRateStatus(false);
            //如果你赢钱了，并且不是处于免费状态，则说明已经赢到钱了
            if (_dataWinScore > 0 && _iFreeCount <= 0) {
                _dataWinScore = 0;
                GameUISetLblBank(_dataPlayerMoney);
                GameUISetLblWin(0);
            }
            // Auto spins pause one second so the player can see the last result.
            if (isAuto)
                yield return new WaitForSeconds(1.0f);
            GameUIHideLines();
            // Checks the spin is affordable: balance minus stake per line times lines. Example:
            // 2000 − 100 × 25 = −500, so the spin is refused unless free spins remain.
            long tempdataPlayerMoney = _dataPlayerMoney - _dataChips[_dataPointNum] * _dataLineCount;
            // Free spins are sent even when the balance would not cover the bet.
            if (tempdataPlayerMoney >= 0 || _iFreeCount > 0) {
                CMD_GM_PlayGame dataParam = new CMD_GM_PlayGame() {
                    nLineCount = _dataLineCount,
                    nPlayerBet = (int)_dataChips[_dataPointNum]
                };
                // The local balance is not reduced here; PlayGame_Result takes the new balance
                // from the server.
                GameManager.Instance.SendGameData(dataParam, 2000180, (int)ASS_GAME_TYPE.GM_SUB_C_PLAY);
            }
            else {
                long bank = CommonBase.MyUserInfo.iBank;
                string tip = string.Empty;
                if (bank > 0) {
                    tip = " 您的金币不足,请到保险箱取钱!";
                }
                else {
                    tip = " 您的金币不足,请进行充值操作!";
                }
                // A refused spin restores the start button, shows the hint, stops auto play and
                // unlocks the controls.
                GameUIEnableBtnStart(true);
                CshapTolLua.ShowMessageBox(tip);
                _isGameAutoGuaJi = false;
                _isGameAuto = false;
                BtnAutoCancel.gameObject.SetActive(false);
                UpdateGameUIBtnFuns(_dataPlayerMoney, _dataWinScore);
            }
        }

        /// <summary>
        /// 更新游戏控制状态，只允许进入正常点击
        /// </summary>
        /// <param name="money"></param>
        /// <param name="winScore"></param>
        private void UpdateGameUIBtnFuns(long money, long winScore) {
            // Bet controls are unlocked only with no free spins left, no free roll on show and no
            // bonus turns; otherwise they stay locked and the double-up button keeps its current
            // state.
            if (_iFreeCount <= 0 && !isCurrGameFree && _iBounsCurCount <= 0) {
                GameUISetBetLineMinusStatus(true);
                GameUISetBetLineAddStatus(true);
                GameUISetBetScoreMinusStatus(true);
                GameUISetBetScoreAddStatus(true);
                GameUISetBetBetterStatus(true);
                //当赢分大于0且游戏币不少于赢分时，即可使用翻倍功能
                if (winScore > 0 && money >= winScore) {
                    GameUISetBtnRateStatus(true);
                }
                else {
                    GameUISetBtnRateStatus(false);
                }
            }
            else {
                GameUISetBetLineMinusStatus(false);
                GameUISetBetLineAddStatus(false);
                GameUISetBetScoreMinusStatus(false);
                GameUISetBetScoreAddStatus(false);
                GameUISetBetBetterStatus(false);
            }
            // The start button is made visible in every case.
            GameUISetBtnStartState(true);
        }

        //执行停止操作
        private void AllStopCallback() {
            // Cancels the delayed stop that auto mode schedules, so a manual stop and the timer do
            // not both stop the reels.
            if (IsInvoking("AllStopCallback")) {
                CancelInvoke("AllStopCallback");
            }
            rollLogic.QuitStop();
        }

        //启动自动模式
        private void GameAuto() {
            // Checks the flags again because either may have been cleared since it was scheduled.
            if (_isGameAuto || _isGameAutoGuaJi) {
                GameUIEnableBtnStart(false);
                StartCoroutine(StartCallback(true));
            }
        }
        #endregion

        #region ------------------------------------驱动类---------------------------------------
        //断线重连
        public void GameStation_Play(byte[] dataMsg) {
            // Restores a normal play session after a reconnect: bet settings, balance, win, free
            // spins, bonus data, board and seats.
            if (IsMatchLength<CMD_GM_Station_Play>(dataMsg)) {
                CMD_GM_Station_Play msgData = DataParse.BytesToStruct<CMD_GM_Station_Play>(dataMsg);
                //--------------------
                _dataLineCount = msgData.nBetLineCount;				//压线数
                _dataPlayerMoney = msgData.nPlayerMoney;			//玩家游戏币
                _dataWinScore = msgData.nWinScore;				//玩家赢分
                _iFreeAllMoney = msgData.nFreeMoney;               //免费累计金额
                _iFreeCount = msgData.nFreeCount;                 //免费次数
                _iBounsMaxCount = msgData.nBonusCount;            //小玛丽游戏总次数
                Array.Copy(msgData.byGameResult, _dataCurrGameResult, _dataCurrGameResult.Length);		//图标结果
                Array.Copy(msgData.nBounsPoint, _nBounsPoint, _nBounsPoint.Length);
                //下注筹码
                int[] tempChip = new int[10];
                Array.Copy(msgData.NoteChip, tempChip, tempChip.Length);
                for (int i = 0; i < tempChip.Length; i++) {
                    _dataChips[i] = tempChip[i];
                    // The selected stake becomes the last chip index whose value equals the server
                    // bet. If none matches, the previous index is kept, at most the last chip sent.
                    if (_dataChips[i] == msgData.nPlayerBet) {
                        _dataPointNum = i;
                    }
                }
                // Shows the free-spin box only when spins remain; the box is not hidden here when
                // there are none.
                if (_iFreeCount > 0) {
                    GameUISetLbFreeCount(true, _iFreeCount);
                }
                //开启奖池
                PoolPlaneRefresh(msgData.PoolMoney);


                _dataLineMin = 1;					//压线数最小值
                // The line maximum is 25, or the restored line count when that is more.
                _dataLineMax = Mathf.Max(25, _dataLineCount);					//压线数最大值

                _dataPointMin = 0;					//压注数最小值
                // The highest chip index is the chip count minus one, held within 0 to 9.
                // Examples: 6 chips give 5, 0 chips give 0, 15 chips give 9.
                _dataPointMax = Mathf.Clamp(msgData.NoteChipCount - 1, 0, 9);
                // Keeps the selected stake within the new maximum, so the label lookups below stay
                // inside the chips sent.
                _dataPointNum = Mathf.Min(_dataPointNum, _dataPointMax);

                GameUISetLblBetLine(_dataLineCount);
                GameUISetLblBetPoint(_dataChips[_dataPointNum]);
                GameUISetLblBetAll(_dataLineCount * _dataChips[_dataPointNum]);

                //图标数据
                SetAllResult(false, _dataCurrGameResult);
                //数据改变
                GameUISetLblBank(_dataPlayerMoney - _iFreeAllMoney);
                GameUISetLblWin(_dataWinScore);

                // Must come before UpdateGameUIBtnFuns: it unlocks everything, and the later call
                // locks controls again if free or bonus play is active.
                GameUIResetGame();
                //补发图标滚动所需信息               
                InstanceRollgic(_dataCurrGameResult);

                //补发玩家游戏币和文本框相关的所有更新
                UpdateGameUIBtnFuns(_dataPlayerMoney, _dataWinScore);
                UpDatePlayerInfo();
            }
        }

        //断线重连猜大小
        public void GameStation_BetRate(byte[] dataMsg) {
            // Restores a session that was in the double-up guess: same bet and board restore as
            // the play case, then the guess panel opens with the saved guess score.
            if (IsMatchLength<CMD_GM_Station_GuessBigSmall>(dataMsg)) {
                CMD_GM_Station_GuessBigSmall msgData = DataParse.BytesToStruct<CMD_GM_Station_GuessBigSmall>(dataMsg);
                //--------------------
                _dataLineCount = msgData.nBetLineCount;				//压线数
                _dataPlayerMoney = msgData.nPlayerMoney;			//玩家游戏币
                _datGuessScore = msgData.nPlayerGambleScore;               //猜大小的赢得分数
                _iBounsMaxCount = msgData.nBonusCount;			//小玛丽游戏总次数
                Array.Copy(msgData.byGameResult, _dataCurrGameResult, _dataCurrGameResult.Length);		//图标结果
                Array.Copy(msgData.nBounsPoint, _nBounsPoint, _nBounsPoint.Length);

                int[] tempChip = new int[10];
                Array.Copy(msgData.NoteChip, tempChip, tempChip.Length);
                for (int i = 0; i < tempChip.Length; i++) {
                    _dataChips[i] = tempChip[i];
                    if (_dataChips[i] == msgData.nPlayerBet) {
                        _dataPointNum = i;
                    }
                }
                //开启奖池
                PoolPlaneRefresh(msgData.PoolMoney);


                _dataLineMin = 1;					//压线数最小值
                // Same line and chip limits as the play reconnect; Mathf.Max keeps a restored
                // count above 25 reachable.
                _dataLineMax = Mathf.Max(25, _dataLineCount);					//压线数最大值

                _dataPointMin = 0;					//压注数最小值
                _dataPointMax = Mathf.Clamp(msgData.NoteChipCount - 1, 0, 9);
                _dataPointNum = Mathf.Min(_dataPointNum, _dataPointMax);


                GameUISetLblBetLine(_dataLineCount);
                GameUISetLblBetPoint(_dataChips[_dataPointNum]);
                GameUISetLblBetAll(_dataLineCount * _dataChips[_dataPointNum]);

                //图标数据
                SetAllResult(false, _dataCurrGameResult);
                //数据改变
                GameUISetLblBank(_dataPlayerMoney);

                GameUIResetGame();
                //补发图标滚动所需信息               
                InstanceRollgic(_dataCurrGameResult);
                //猜大小
                OpenBetRatePlane();
                // 玩家信息
                UpDatePlayerInfo();
            }
        }

        //断线重连小玛丽
        public void GameStation_BounsGame(byte[] dataMsg) {
            // Restores a session inside the bonus game, including bonus turns, bonus score and
            // free-spin state, then opens the bonus panel on the next frame.
            if (IsMatchLength<CMD_GM_Station_Bonus>(dataMsg)) {
                CMD_GM_Station_Bonus msgData = DataParse.BytesToStruct<CMD_GM_Station_Bonus>(dataMsg);
                //--------------------
                _dataLineCount = msgData.nBetLineCount;				//压线数
                _dataPlayerMoney = msgData.nPlayerMoney;			//玩家游戏币
                _datBounsScore = msgData.nPlayerBonusScore;               //小玛丽赢分
                _iBounsMaxCount = msgData.nBonusCount;              //小玛丽的取得次数
                _iBounsCurCount = msgData.nCurBonusCount;           //当前小玛丽次数
                _iFreeAllMoney = msgData.nFreeMoney;               //免费累计金额
                _iFreeCount = msgData.nFreeCount;                 //免费次数

                Array.Copy(msgData.byGameResult, _dataCurrGameResult, _dataCurrGameResult.Length);		//图标结果
                Array.Copy(msgData.nBounsPoint, _nBounsPoint, _nBounsPoint.Length);
                int[] tempChip = new int[10];
                Array.Copy(msgData.NoteChip, tempChip, tempChip.Length);
                for (int i = 0; i < tempChip.Length; i++) {
                    _dataChips[i] = tempChip[i];
                    if (_dataChips[i] == msgData.nPlayerBet) {
                        _dataPointNum = i;
                    }
                }

                //开启奖池
                PoolPlaneRefresh(msgData.PoolMoney);

                _dataLineMin = 1;					//压线数最小值
                _dataLineMax = Mathf.Max(25, _dataLineCount);					//压线数最大值


                _dataPointMin = 0;					//压注数最小值
                _dataPointMax = Mathf.Clamp(msgData.NoteChipCount - 1, 0, 9);
                _dataPointNum = Mathf.Min(_dataPointNum, _dataPointMax);

                GameUISetLblBetLine(_dataLineCount);
                GameUISetLblBetPoint(_dataChips[_dataPointNum]);
                GameUISetLblBetAll(_dataLineCount * _dataChips[_dataPointNum]);

                //图标数据
                SetAllResult(false, _dataCurrGameResult);
                //数据改变
                if (!isCurrGameFree) {
                    if (_dataWinScore > 0) {
                        GameUISetLblBank(_dataPlayerMoney - _dataWinScore);
                        this.SetMyInfo(_dataPlayerMoney - _dataWinScore);
                    }
                    else {
                        GameUISetLblBank(_dataPlayerMoney);
                        this.SetMyInfo(_dataPlayerMoney);
                    }
                }
                GameUIResetGame();
                //补发图标滚动所需信息               
                InstanceRollgic(_dataCurrGameResult);
                //小玛丽
                StartCoroutine(OpenBounsGamePlane());
                // 玩家信息
                UpDatePlayerInfo();
            }
        }
        /// <summary>
        /// Every parser in this class calls this first; a message whose length differs from the
        /// struct size is logged and ignored.
        /// </summary>
        private bool IsMatchLength<T>(byte[] dataMsg) {
            int msgLength = DataParse.GetStructLength<T>();
            if (msgLength != dataMsg.Length) {
                Debug.LogError("len not match! clent=" + msgLength + " server=" + dataMsg.Length);
                return false;
            }
            return true;
        }
        // 游戏滚动数据初始化
        public void InstanceRollgic(byte[] prize) {
            // Gives the reels the board to show without a roll.
            rollLogic.SetInitPrize(prize);
        }
        #endregion

        #region ------------------------------接受结果值类-----------------------------
        //=========================================================================================================
        /*滚动图标信息接收
         * 玩家的分数
         * 玩家的赢得分数
         * 当获得奖池的时候所获得的分数
         * 压线的个数
         * 小玛丽的观察对象
         * */
        public void PlayGame_Result(byte[] dataMsg) {
            // Order matters: isCurrGameFree is taken from the spin count before it changes, so the
            // roll now shown counts as free when spins were left before it.
            if (IsMatchLength<CMD_GM_PlayRollResult>(dataMsg)) {
                CMD_GM_PlayRollResult msgData = DataParse.BytesToStruct<CMD_GM_PlayRollResult>(dataMsg);
                isCurrGameFree = _iFreeCount > 0;
                _dataWinScore = msgData.nTotalWinScore;
                _dataPlayerMoney = msgData.nPlayerMoney;
                //免费减一次
                _iFreeCount = _iFreeCount > 0 ? _iFreeCount - 1 : 0;
                _iFreePrizeCount = msgData.iFreeCount - _iFreeCount;
                _iFreeCount = msgData.iFreeCount;
                _isBigPool = msgData.cbBigPool == 1;
                _isGoldMedel = msgData.cbGoldMedel == 1;
                Array.Clear(_byWinLine, 0, _byWinLine.Length);
                Array.Copy(msgData.byWinLine, _byWinLine, _byWinLine.Length);			//中奖线
                Array.Clear(_byLineData, 0, _byLineData.Length);
                Array.Copy(msgData.byLineData, _byLineData, _byLineData.Length);		//中奖线图标结果
                Array.Clear(_nLineWinScore, 0, _nLineWinScore.Length);
                Array.Copy(msgData.nLineWinScore, _nLineWinScore, _nLineWinScore.Length);	//每条线得分
                Array.Copy(msgData.byGameResult, _dataCurrGameResult, _dataCurrGameResult.Length);	//图标结果

                _iFreeAllMoney = msgData.iFreeWinMoney;			//免费累计金额
                _datBounsScore = 0;
                _datGuessScore = 0;
                _iPoolWinMoney = msgData.iPoolWinMoney;
                // A bonus ends auto play and sets the turn count to the stored maximum; a maximum
                // of 0 is turned into 3 when the panel opens.
                if (msgData.cbBonus > 0) {
                    _isGameAutoGuaJi = false;
                    _isGameAuto = false;
                    _iBounsCurCount = _iBounsMaxCount;
                }
                else {
                    _iBounsCurCount = 0;
                }
                _isFreeAnima = msgData.cbFree > 0;
                //预先设置玩家游戏币
                if (!isCurrGameFree) {
                    if (_dataWinScore > 0) {
                        GameUISetLblBank(_dataPlayerMoney - _dataWinScore);
                        this.SetMyInfo(_dataPlayerMoney - _dataWinScore);
                    }
                    else {
                        GameUISetLblBank(_dataPlayerMoney);
                        this.SetMyInfo(_dataPlayerMoney);
                    }
                }
                // 图标开始转动
                rollLogic.Init();
                mGameState = GameState.PLAY_STATE_ROLL;
                rollLogic.StartRun(_dataCurrGameResult);
                EventManager.Instance.Excute(AUDIOMANAGER.PLAYBGSOURCE, new EventParams("runeffect", true));
                // 按钮状态变更操作开始
                GameUISetBtnStartState(false);
                GameUIEnableBtnStop(true);
                // In this auto mode the reels stop themselves after 0.5 s; AllStopCallback cancels
                // the timer if stop is pressed first.
                if (_isGameAutoGuaJi) {
                    Invoke("AllStopCallback", 0.5f);
                }
            }
        }

        //猜大小的反回值
        public void PlayBetRate_Result(byte[] dataMsg) {
            if (IsMatchLength<CMD_GM_GuessBigSmall_Result>(dataMsg)) {
                CMD_GM_GuessBigSmall_Result msgData = DataParse.BytesToStruct<CMD_GM_GuessBigSmall_Result>(dataMsg);
                // Guess winnings add up across rounds; the card goes into the history before the
                // panel is told.
                _datGuessScore += msgData.nPlayerWinMoney;
                _dataPlayerMoney = msgData.nPlayerMoney;
                InsertBetRateData(msgData.bCard);
                //通知更新
                if (UiBetRate.gameObject.activeSelf) {
                    UiBetRate.ReceiveOpenPrize(msgData.bCard, _datGuessScore, msgData.nPlayerWinMoney, rateList);
                }
                // A lost round clears the guess score after the panel has received the total.
                if (msgData.nPlayerWinMoney <= 0)
                    _datGuessScore = 0;
            }
        }

        //Bonus返回的值
        public void PlayBonus_Result(byte[] dataMsg) {
            if (IsMatchLength<CMD_GM_Bonus>(dataMsg)) {
                CMD_GM_Bonus msgData = DataParse.BytesToStruct<CMD_GM_Bonus>(dataMsg);
                //--------------
                _datBounsScore += msgData.nWinMoney;		//取得分数
                int iBonusCount = msgData.nBonusCount;	//取得次数
                // While turns remain, the panel shows the prize only; on the last turn
                // CloseBounsGamePlane is passed so the result panel follows. Nothing is shown when
                // the bonus panel is closed.
                if (iBonusCount > 0) {
                    if (UiBounsGame.gameObject.activeSelf) {
                        UiBounsGame.OpenPrize(msgData.nPrizeIndex, msgData.nBonusCount, _datBounsScore, null);
                    }
                }
                else {
                    if (UiBounsGame.gameObject.activeSelf) {
                        UiBounsGame.OpenPrize(msgData.nPrizeIndex, msgData.nBonusCount, _datBounsScore, CloseBounsGamePlane);
                    }
                }
            }
        }

        //猜大小,开启猜大小的UI界面
        public void OpenBetRatePlane() {
            // On first open the card history is cleared and the close callback is set up to pay
            // the guess total onto seat 5 and update the bank label.
            if (UiBetRate != null) {
                if (!UiBetRate.gameObject.activeSelf) {
                    UiBetRate.gameObject.SetActive(true);
                    rateList.Clear();//猜大小数据复位
                    UiBetRate.ShowUi(() => {
                        if (_datGuessScore > 0) {
                            players[5].OpenPrizeAnimation(_dataPlayerMoney, _datGuessScore, _datGuessScore / _dataChips[_dataPointNum] >= 40);
                        }
                        else {
                            SetMyInfo(_dataPlayerMoney);
                        }
                        GameUISetLblBank(_dataPlayerMoney);
                    });
                }
                // Runs on every call, so a reconnect into an open panel still pushes the current
                // history and score.
                UiBetRate.ReSet(rateList, _datGuessScore);
                _dataWinScore = 0;
                GameUISetLblWin(0);
            }
        }

        //关闭猜大小UI界面
        public void CloseBetRatePlane() {
            if (UiBetRate.gameObject.activeSelf) {
                UiBetRate.HideUi();
            }
        }

        //猜大小缓存数据
        public void InsertBetRateData(byte target) {
            rateList.Add(target);
        }

        //第一个打开小玛丽默认为3次，其他为记录的次数
        public IEnumerator OpenBounsGamePlane(bool isDelay = false) {
            // A delayed open waits 2 s to match the bonus overlay from RollOver; otherwise it
            // waits one frame.
            if (isDelay) {
                yield return new WaitForSeconds(2);
            }
            else {
                yield return new WaitForEndOfFrame();
            }
            if (UiBounsGame != null) {
                if (!UiBounsGame.gameObject.activeSelf) {
                    //bonus显示
                    UiBounsGame.gameObject.SetActive(true);
                    // The first open with no stored turns starts the bonus round with 3.
                    if (_iBounsCurCount == 0) {
                        _iBounsCurCount = 3;
                    }
                    UiBounsGame.ShowUi();
                }
                // Prize amounts are multiplier times stake per line. Example: multiplier 5 with
                // stake 100 gives 500.
                long[] prizePoints = new long[11];
                for (int i = 0; i < prizePoints.Length; i++) {
                    prizePoints[i] = _nBounsPoint[i] * _dataChips[_dataPointNum];
                }
                UiBounsGame.ReSet(_iBounsCurCount, prizePoints, _datBounsScore);
                //刷新片面玩家信息
                _dataWinScore = 0;
                GameUISetLblWin(0);
            }
        }

        /// <summary>
        /// Closing the bonus game always leads on to the result panel.
        /// </summary>
        public void CloseBounsGamePlane() {
            //关闭bonus
            if (UiBounsGame.gameObject.activeSelf) {
                UiBounsGame.HideUi();
            }
            //游戏数据
            OpenBonusResultPlane();
        }

        //开启bonus的游戏结果面板
        private void OpenBonusResultPlane() {
            // The result panel opens once; its close callback settles the bonus and clears
            // _datBounsScore.
            if (UiBounsGameResult != null) {
                if (!UiBounsGameResult.gameObject.activeSelf) {
                    //bonus的胜利显示界面
                    UiBounsGameResult.gameObject.SetActive(true);
                    UiBounsGameResult.ShowUi(_datBounsScore, () => {
                        //玩家游戏币的计算
                        long pmoney = _dataPlayerMoney + _datBounsScore;
                        if (isCurrGameFree) {
                            pmoney = _dataPlayerMoney - _iFreeAllMoney;
                        }
                        else {
                            _dataPlayerMoney = pmoney;
                        }
                        if (_datBounsScore > 0)
                            players[5].OpenPrizeAnimation(pmoney, _datBounsScore, _datBounsScore / _dataChips[_dataPointNum] >= 40);
                        GameUISetLblBank(pmoney);
                        _datBounsScore = 0;
                    });
                }
            }
        }

        #endregion

        //===========================================================其他
        /// <summary>
        /// 设置奖池刷新
        /// </summary>
        /// <param name="poolData"></param>
        public void PoolPlaneRefresh(long poolData) {
            // A gold-medal roll writes the super-pool label and shows its flash; otherwise the
            // big-pool label is written and the flash hidden.
            if (_isGoldMedel) {
                GoSuperCaiJinFlash.SetActive(true);
                LbSuperCaiJin.text = AddDotToString(poolData);
            }
            else {
                GoSuperCaiJinFlash.SetActive(false);
                LbBigCaiJin.text = AddDotToString(poolData);
            }
        }
        /// <summary>
        /// Formats amounts through GameBase.ParseValueAddDot.
        /// </summary>
        private string AddDotToString(long target) {
            return GameBase.ParseValueAddDot(target);
        }

        //判定是否有特殊翻倍的情况
        private bool CheckSpecialPrize(byte[] prizeResult) {
            //第2，3位，3个
            byte[] iconList1 = new byte[3];
            byte[] iconList2 = new byte[3];
            for (int i = 0; i < 3; i++) {
                iconList1[i] = prizeResult[5 * i + 1];
                iconList2[i] = prizeResult[5 * i + 2];
            }
            // True when one special icon appears somewhere in both columns. Example: cell 6 and
            // cell 12 both 9 gives true; a special icon in only one column gives false.
            for (int j = 0; j < iSpecialIconIdex.Length; j++) {
                bool match1 = false;
                bool match2 = false;
                for (int i = 0; i < 3; i++) {
                    if (iconList1[i] == iSpecialIconIdex[j]) {
                        match1 = true;
                    }
                }
                for (int i = 0; i < 3; i++) {
                    if (iconList2[i] == iSpecialIconIdex[j]) {
                        match2 = true;
                    }
                }
                if (match1 && match2)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// 禁用或启用按钮
        /// </summary>
        /// <param name="state">Normal:启用,Disabled:禁用</param>
        /// <param name="btns">需要设置的按钮(可布置多个)</param>
        private void SetBtnEnableStatus(UIButtonColor.State state, params UIButton[] btns) {
            // Sets the button state and tints its Background child black when disabled or white
            // when normal; buttons without that child only get the state.
            UICommonHelp.SetBtnState(state, btns);
            for (int i = 0; i < btns.Length; i++) {
                UIButton btn = btns[i];
                if (btn) {
                    Transform bgSpriteTransform = UICommonHelp.FindChildByName<Transform>(btn.gameObject, EButtonCommonName.Background.ToString());
                    if (bgSpriteTransform) {
                        UISprite enableSprite = bgSpriteTransform.GetComponent<UISprite>();
                        switch (state) {
                            case UIButtonColor.State.Disabled:
                                enableSprite.color = new Color(0.0f, 0.0f, 0.0f, 1.0f);
                                break;
                            case UIButtonColor.State.Normal:
                                enableSprite.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
                                break;
                        }
                    }
                }
            }
        }

        //消息更新
        private void LogicToUiRedDotRefresh() {
            // The red dot turns on only while the chat button is visible and the dot object
            // exists.
            if (BtnChat.gameObject.activeSelf && GoRedDot) {
                GoRedDot.SetActive(true);
            }
        }

        /// <summary>
        /// Removes the red-dot handler registered in InitUI so the event manager does not call into
        /// a destroyed object.
        /// </summary>
        void OnDestroy() {
            //监听事件
            EventManager.Instance.UnRegist(HallUIMsgDefine.LogicToUiRedDotRefresh, LogicToUiRedDotRefresh);
        }

        #region 属性
        /// <summary>
        /// Looks for an existing instance in the scene first; only if none exists is a new
        /// GameObject made with this component, whose Awake then runs InitUI.
        /// </summary>
        public static GameUIManager Instance {
            get {
                if (_instance == null) {
                    _instance = FindObjectOfType(typeof(GameUIManager)) as GameUIManager;
                    if (_instance == null)
                        _instance = new GameObject("Singleton of " + typeof(GameUIManager).ToString(), typeof(GameUIManager)).GetComponent<GameUIManager>();
                }
                return _instance;
            }
        }
        #endregion
    }
}
