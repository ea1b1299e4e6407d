/*
 * Drives the client screen of a nine-line reel game with a five-by-three icon grid. It finds every
 * widget under its own transform and wires the button callbacks. It turns server messages into
 * reel spins, win displays, free-game counters and the guess panel. Snapshots (GameStation_Play,
 * GameStation_BetRate) and spin results (PlayGame_Result) fill the shared fields: money, win
 * score, win lines and free counts. A spin then passes through GameState: PlayGame_Result sets
 * ROLL, Update drives the reels until they stop, RollOver and PlayPrizeFlash show the result, and
 * PlayLightAnima cycles the winning lines before handing over to auto play.
 */
using UnityEngine;
using System.Collections;
using System;

namespace _311
{

    public class GameUIManager : MonoBehaviour
    {
        #region singleton class: GamepuzzleManager

        /// <summary>
        /// Cached instance, filled lazily by Instance and returned on every later call.
        /// </summary>
        private static GameUIManager _instance = null;

        /// <summary>
        /// Phases of one spin. Update only acts in PLAY_STATE_ROLL. PlayLightAnima stops cycling
        /// lines as soon as the state is no longer PLAY_STATE_SHOW_PRIZELINE.
        /// </summary>
        private enum GameState
        {
            PLAY_STATE_SELECTLINE,                     // 选择线路
            PLAY_STATE_ROLL,                               // 滚动状态
            PLAY_STATE_SHOWACCTOUN,                  // 结算状态
            PLAY_STATE_SHOW_PRIZELINE,               // 显示中奖线路
        };

        /// <summary>
        /// Returns the cached instance. If there is none, it returns the first GameUIManager found
        /// in the scene, or else a new GameObject created with one attached. Unity's null
        /// comparison also treats a destroyed component as null, so after a destroy the lookup runs
        /// again.
        /// </summary>
        public static GameUIManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = (GameUIManager)FindObjectOfType(typeof(GameUIManager));
                    if (_instance == null)
                    {
                        // Need to create a new GameObject to attach the singleton to.
                        _instance = new GameObject("Singleton of " + (typeof(GameUIManager)).ToString(), typeof(GameUIManager)).GetComponent<GameUIManager>();
                    }
                }

                return _instance;
            }
        }



        #endregion

        #region UI命名

        private UIButton BtnMenu;
        private UIButton BtnHelp;
        private UIButton BtnSetting;
        private UIButton BtnExit;
        // game ui 2 组
        private UIButton BtnBank;
        private UIButton BtnChat;
        private UIButton BtnRate;
        private UIButton BtnStart;
        private UIButton BtnAllStop;
        private UIButton BtnAuto;
        private UIButton BtnAutoCancel;
        private UIPopupList BtnBackLine;
        private UIPopupList BtnBackScore;
        private UILabel LblTip;
        private UILabel LblBank;
        private UILabel LblBetAll;
        private UILabel LblWin;
        private UILabel LblBetLine;
        private UILabel LbBackScore;
        private UILabel LbAllFreeCount;
        private UILabel LbFreeCount;
        private TweenPosition TwpMenu;
        private UIAtlas[] Atlases = new UIAtlas[3];
        /// <summary>
        /// Line-count buttons. Indices 0-8 are the left column and 9-17 the right one. Both columns
        /// use the names Line_1..Line_9, so matching buttons select the same count.
        /// </summary>
        private GameObject[] BtnLine = new GameObject[18];
        private GameObject PanelSecond;
        private GameObject PanelFirst;
        private GameUIHelp UiHelp;
        private GameUIBetRate UiBetRate;
        private GamePlayerInfor UiPlayerInfo;
        private AnimationRollLogic rollLogic;
        /// <summary>
        /// One flash overlay per reel column, shown by PlayChangeJinFa over the columns it changes.
        /// </summary>
        private GameObject[] GoFaFlash = new GameObject[5];
        /// <summary>
        /// Lines are the plain line graphics shown for the chosen line count. WinLines are the
        /// boxes shown for a single winning line, and LbWinLines holds each box's score label. All
        /// three share the same line index.
        /// </summary>
        private GameObject[] Lines = new GameObject[9];
        private GameObject[] WinLines = new GameObject[9];
        private GameObject[] ItemFlash = new GameObject[15];
        private GameObject[] Items = new GameObject[15];
        private UILabel[] LbWinLines = new UILabel[9];
        private GameObject GoRedDot;
        /// <summary>
        /// Hidden templates found by the names in GameObjNames and only ever cloned. Index 0 is the
        /// free-game intro, 1 the all-same overlay, 2 and 3 the large-ratio wins, and 4 the overlay
        /// kept during free games.
        /// </summary>
        private GameObject[] GoGameObj = new GameObject[5];
        private string[] GameObjNames = new string[]{
            "CaiShenBaoXi_Ani", 
            "QuanPanJiang_Ani", 
            "JinTongYuNv_Ani", 
            "BigWin_Ani", 
            "BianFu_Ani"
        };
        private GameObject GoGameBigPrize;
        private GameObject GoBianFu;
        /// <summary>
        /// Current prize overlay clone. Each new overlay destroys the previous one before taking
        /// its place, so at most one is alive.
        /// </summary>
        private GameObject GoGameUIPrize;
        /// <summary>
        /// Free-game panel. Its active state doubles as the marker that free games are running,
        /// which UpdataFreePlane uses to detect their end.
        /// </summary>
        private GameObject GoGameUIFree;
        #endregion

        #region 数据定义
        /// <summary>
        /// Six avatar slots. Slots 0-4 show other players and slot 5 always shows the local player.
        /// InitUI takes 0-2 from the right group and 3-5 from the left group.
        /// </summary>
        private UIPlayerGroup[] players = new UIPlayerGroup[6];
        /// <summary>
        /// 当前反馈的图标数据。
        /// </summary>
        private byte[] _dataCurrGameResult = new byte[15];
        /// <summary>
        /// 玩家金币数。
        /// </summary>
        private long _dataPlayerMoney = 0;
        /// <summary>
        /// 赢得分数。
        /// </summary>
        private long _dataWinScore = 0;
        /// <summary>
        /// 押注。
        /// </summary>
        private long _dataBackScore = 10;
        /// <summary>
        /// 下注金额列表
        /// </summary>
        protected long[] dataBets = new long[10];
        /// <summary>
        /// 当前线路数量。
        /// </summary>
        private int _dataLineCount = 1;
        /// <summary>
        /// 线路最大值。
        /// </summary>
        private int _dataLineMax = 9;
        /// <summary>
        /// 线路最小值。
        /// </summary>
        private int _dataLineMin = 1;
        /// <summary>
        /// 自动游戏标识。
        /// </summary>
        private bool _isGameAuto = false;
        /// <summary>
        /// 免费游戏动画标识。
        /// </summary>
        private bool _isFreeAnima = false;
        /// <summary>
        /// 中奖线。
        /// </summary>
        private readonly byte[] _byWinLine = new byte[9];
        /// <summary>
        /// 中奖线数据。
        /// </summary>
        private readonly byte[] _byLineData = new byte[90];
        /// <summary>
        /// 线路中奖金币。
        /// </summary>
        private readonly int[] _nLineWinScore = new int[9];
        /// <summary>
        /// 整线图标。
        /// </summary>
        private int _iAllSameIndex = 12;
        /// <summary>
        /// 玩家猜大小的牌。
        /// </summary>
        private System.Collections.Generic.List<byte> rateList = new System.Collections.Generic.List<byte>();
        /// <summary>
        /// 免费次数。
        /// </summary>
        private int _iFreeCount = -1;
        /// <summary>
        /// 总免费次数。
        /// </summary>
        private int _iFreeAllCount = 0;
        /// <summary>
        /// 免费游戏总金额。
        /// </summary>
        private long _iFreeMoney = 0;
        /// <summary>
        /// 是不是当前盘是免费游戏。
        /// </summary>
        private bool isCurrGameFree = false;
        /// <summary>
        /// 是否变换狮子。
        /// </summary>
        private bool isChangeGold = false;
        /// <summary>
        /// 已播放线路次序。
        /// </summary>
        private int prizeLineCount = -1;
        /// <summary>
        /// 游戏状态。
        /// </summary>
        private GameState mGameState;
        /// <summary>
        /// 提示语。
        /// </summary>
        private string[] strNoteTip = new string[]{
            "请点击【开始】",
            "祝你好运",
            "全停",
            "比倍",
            "取分"
        };
        /// <summary>
        /// 获得奖励音效。 
        /// </summary>
        private string[] audioPrizeEffect = new string[11]
        {
            "zhongtongbi", 
            "zhongpao", 
            "zhongyu",
            "zhonggu", 
            "zhongnvhai", 
            "zhongnanhai", 
            "zhongcaisheng", 
            "zhongcaisheng",
            "狮子", 
            "银发", 
            "金发"
        };
        /// <summary>
        /// 全拍效果。
        /// </summary>
        private string[] quanbaiPrize = new string[11]
        {
            "Font_QuanPan_TongQian", 
            "Font_QuanPan_BianPao", 
            "Font_QuanPan_YuPei", 
            "Font_QuanPan_Gu",
            "Font_QuanPan_YuNv", 
            "Font_QuanPan_JinTong", 
            "Font_QuanPan_CaiShen", 
            "Font_QuanPan_FuShen", 
            "狮子", 
            "Font_QuanPan_Fa", 
            "Font_QuanPan_Fa"
        };
        #endregion
        /// <summary>
        /// Runs InitUI as soon as the component loads, so every widget field is filled before
        /// server data starts arriving.
        /// </summary>
        void Awake() {
            InitUI();
        }

        /// <summary>
        /// Handle of the tip timer. GameUIShowTip cancels it before starting a new one, and
        /// OnDestroy cancels it too.
        /// </summary>
        private vp_Timer.Handle _handleTip = new vp_Timer.Handle();
        /// <summary>
        /// Order matters here. Lookups and callbacks come first. ResetUI then locks betting until a
        /// snapshot arrives. InitGameData clears the shared values, and rollLogic.StartUI finally
        /// receives the icon and atlas arrays filled above. Every path goes through
        /// FindChildByName, so renaming a node in the hierarchy breaks the matching lookup here.
        /// </summary>
        public void InitUI()
        {
            // The coroutine runs only up to its first yield now. The call that starts listening
            // therefore happens at least 0.2 s later, after the rest of this method has finished.
            StartCoroutine(StartNetWorking());
            #region 初始化临时UI
            // The second panel holds the overlays and popups. The help, guess and player-info
            // popups start hidden and are opened by their buttons.
            PanelSecond = Common.UICommonHelp.FindChildByName(this.transform.gameObject, "PanelSecond/UIStretch/Group").gameObject;
            UiBetRate = Common.UICommonHelp.FindChildByName<GameUIBetRate>(PanelSecond, "Game_XuWan");
            UiHelp = Common.UICommonHelp.FindChildByName<GameUIHelp>(PanelSecond, "Game_Help");
            UiPlayerInfo = Common.UICommonHelp.FindChildByName<GamePlayerInfor>(PanelSecond, "GamePlayerInfor");
            UiBetRate.gameObject.SetActive(false);
            UiHelp.gameObject.SetActive(false);
            UiPlayerInfo.gameObject.SetActive(false);
            // Each prize template is found once and kept inactive. PlayPrizeFlash and
            // PlayBianFuAnima only instantiate copies of it.
            for (int i = 0; i < GameObjNames.Length; i++)
            {
                GoGameObj[i] = Common.UICommonHelp.FindChildByName(PanelSecond, GameObjNames[i]).gameObject;
                GoGameObj[i].SetActive(false);
            }
            PanelFirst = Common.UICommonHelp.FindChildByName(this.transform.gameObject, "UIStretch/Group/Game_Group").gameObject;
            #endregion
            #region 初始化常用按钮

            BtnMenu = Common.UICommonHelp.FindChildByName<UIButton>(this.transform.gameObject, "UIStretch/Group/Game_Group/BtnMenu");
            EventDelegate.Set(BtnMenu.onClick, OnBtnMenuCallback);
            BtnHelp = Common.UICommonHelp.FindChildByName<UIButton>(this.transform.gameObject, "UIStretch/Group/Game_Group/Menu/Button_Help");
            EventDelegate.Set(BtnHelp.onClick, OnBtnHelpCallback);
            BtnSetting = Common.UICommonHelp.FindChildByName<UIButton>(this.transform.gameObject, "UIStretch/Group/Game_Group/Menu/Button_Set");
            EventDelegate.Set(BtnSetting.onClick, OnBtnSettingCallback);
            BtnExit = Common.UICommonHelp.FindChildByName<UIButton>(this.transform.gameObject, "UIStretch/Group/Game_Group/Menu/Button_Exit");
            EventDelegate.Set(BtnExit.onClick, OnBtnExitCallback);
            BtnChat = Common.UICommonHelp.FindChildByName<UIButton>(this.transform.gameObject, "UIStretch/Group/Game_Group/BtnChat");
            EventDelegate.Set(BtnChat.onClick, OnBtnChatCallback);
            BtnBank = Common.UICommonHelp.FindChildByName<UIButton>(this.transform.gameObject, "UIStretch/Group/Game_Group/Button_Team/Button_Bank");
            EventDelegate.Set(BtnBank.onClick, OnBtnBankCallback);
            BtnRate = Common.UICommonHelp.FindChildByName<UIButton>(this.transform.gameObject, "UIStretch/Group/Game_Group/Button_Team/Button_XuWan");
            EventDelegate.Set(BtnRate.onClick, OnBtnRateCallback);
            BtnStart = Common.UICommonHelp.FindChildByName<UIButton>(this.transform.gameObject, "UIStretch/Group/Game_Group/Button_Team/Button_Start");
            EventDelegate.Set(BtnStart.onClick, OnBtnStartCallback);
            BtnAllStop = Common.UICommonHelp.FindChildByName<UIButton>(this.transform.gameObject, "UIStretch/Group/Game_Group/Button_Team/Button_AllStop");
            EventDelegate.Set(BtnAllStop.onClick, OnBtnStopCallback);
            BtnAutoCancel = Common.UICommonHelp.FindChildByName<UIButton>(this.transform.gameObject, "UIStretch/Group/Game_Group/Button_Team/Button_AutoStop");
            EventDelegate.Set(BtnAutoCancel.onClick, OnBtnAutoCancelCallback);
            BtnAuto = Common.UICommonHelp.FindChildByName<UIButton>(this.transform.gameObject, "UIStretch/Group/Game_Group/Button_Team/Button_Auto");
            EventDelegate.Set(BtnAuto.onClick, OnBtnAutoCallback);

            BtnBackLine = Common.UICommonHelp.FindChildByName<UIPopupList>(this.transform.gameObject, "UIStretch/Group/Game_Group/Panel_Line/List_Line");
            EventDelegate.Set(BtnBackLine.onChange, OnBtnBackLineCallback);
            BtnBackScore = Common.UICommonHelp.FindChildByName<UIPopupList>(this.transform.gameObject, "UIStretch/Group/Game_Group/Panel_Base/List_Base");
            EventDelegate.Set(BtnBackScore.onChange, OnBtnBackScoreCallback);
            #endregion
            #region 初始化 !常用按钮
            Atlases[0] = Common.UICommonHelp.FindChildByName<UISprite>(this.transform.gameObject, "UIStretch/Group/Game_Group/Scroll View Icon/Atlas1").atlas;
            Atlases[1] = Common.UICommonHelp.FindChildByName<UISprite>(this.transform.gameObject, "UIStretch/Group/Game_Group/Scroll View Icon/Atlas2").atlas;
            // Nine iterations fill both columns: index i gets the left Line_(i+1) and index i+9
            // the right one. Both share OnBtnLineChooseCallback, which reads the count from the
            // name.
            for (int i = 0; i < 9; i++)
            {
                BtnLine[i] = Common.UICommonHelp.FindChildByName(this.transform.gameObject, "UIStretch/Group/Game_Group/Line_Team/LineTeam_Left/Line_" + (i+1)).gameObject;
                UIEventListener.Get(BtnLine[i].gameObject).onClick = OnBtnLineChooseCallback;
                BtnLine[i+9] = Common.UICommonHelp.FindChildByName(this.transform.gameObject, "UIStretch/Group/Game_Group/Line_Team/LineTeam_Right/Line_" + (i + 1)).gameObject;
                UIEventListener.Get(BtnLine[i+9].gameObject).onClick = OnBtnLineChooseCallback;
            }
            // Win box, its label and the plain line for one index share the suffix (i+1), as in
            // Lian_3 and Xian_3.
            for (int i = 0; i < Lines.Length; i++)
            {
                WinLines[i] = Common.UICommonHelp.FindChildByName(this.transform.gameObject, "UIStretch/Group/Game_Group/Lianxian_Team/Lian_" + (i + 1)).gameObject;
                LbWinLines[i] = Common.UICommonHelp.FindChildByName<UILabel>(this.transform.gameObject, "UIStretch/Group/Game_Group/Lianxian_Team/Lian_" + (i + 1) + "/Box/Label_Win");
                Lines[i] = Common.UICommonHelp.FindChildByName(this.transform.gameObject, "UIStretch/Group/Game_Group/Lianxian_Team/Xian_" + (i + 1)).gameObject;
            }
            // Fifteen cells Icon_1..Icon_15, in the same order as the result bytes they display.
            for (int i = 0; i < Items.Length; i++)
            {
                Items[i] = Common.UICommonHelp.FindChildByName(this.transform.gameObject, "UIStretch/Group/Game_Group/Scroll View Icon/Icon_" + (i + 1)).gameObject;
            }
            // These nodes are numbered Fa_0..Fa_4, starting at zero, unlike the other node names
            // here.
            for (int i = 0; i < GoFaFlash.Length; i++)
            {
                GoFaFlash[i] = Common.UICommonHelp.FindChildByName(this.transform.gameObject, "UIStretch/Group/Game_Group/Fa_Ani/Fa_" + i).gameObject;
            }
            // Indices below 3 come from Player_Right and the rest from Player_Left. Each node
            // carries its own index as its last character, and a UIPlayerGroup is added to it at
            // runtime.
            for (int i = 0; i < players.Length; i++)
            {
                if (i < 3)
                {
                    players[i] = Common.UICommonHelp.FindChildByName(this.transform.gameObject, "UIStretch/Group/Game_Group/Player_Group/Player_Right/Player_" + i).gameObject.AddComponent<UIPlayerGroup>();
                }
                else
                {
                    players[i] = Common.UICommonHelp.FindChildByName(this.transform.gameObject, "UIStretch/Group/Game_Group/Player_Group/Player_Left/Player_" + i).gameObject.AddComponent<UIPlayerGroup>();
                }
                // The click handler recovers the slot index from the last character of the clicked
                // node's name.
                UIEventListener.Get(players[i].gameObject).onClick = OnBtnPlayerInfoCallback;
            }
            LblTip = Common.UICommonHelp.FindChildByName<UILabel>(this.transform.gameObject, "UIStretch/Group/Game_Group/Zoumadeng_Group/Scroll View/Label");
            LblBank = Common.UICommonHelp.FindChildByName<UILabel>(this.transform.gameObject, "UIStretch/Group/Game_Group/Lable_Team/Label_Coin");
            LblBetAll = Common.UICommonHelp.FindChildByName<UILabel>(this.transform.gameObject, "UIStretch/Group/Game_Group/Lable_Team/Label_TZ");
            LblWin = Common.UICommonHelp.FindChildByName<UILabel>(this.transform.gameObject, "UIStretch/Group/Game_Group/Lable_Team/Label_Win");
            LblBetLine = Common.UICommonHelp.FindChildByName<UILabel>(this.transform.gameObject, "UIStretch/Group/Game_Group/Panel_Line/List_Line/Label");
            LbBackScore = Common.UICommonHelp.FindChildByName<UILabel>(this.transform.gameObject, "UIStretch/Group/Game_Group/Panel_Base/List_Base/Label");
            LbAllFreeCount = Common.UICommonHelp.FindChildByName<UILabel>(this.transform.gameObject, "UIStretch/Group/Game_Group/Free_Game/Label_All");
            LbFreeCount = Common.UICommonHelp.FindChildByName<UILabel>(this.transform.gameObject, "UIStretch/Group/Game_Group/Free_Game/Label_Rank");
            GoGameUIFree = Common.UICommonHelp.FindChildByName(this.transform.gameObject, "UIStretch/Group/Game_Group/Free_Game").gameObject;
            TwpMenu = Common.UICommonHelp.FindChildByName<TweenPosition>(this.transform.gameObject, "UIStretch/Group/Game_Group/Menu");
            rollLogic = Common.UICommonHelp.FindChildByName<AnimationRollLogic>(this.transform.gameObject, "UIStretch/Group/Game_Group/Scroll View Icon");
            #endregion

            // 更新UI 状态。
            #region 是否显示 聊天 银行 按钮
            Common.UICommonHelp.SetBtnActiveStatus(CommonBase.IsShowChat, this.BtnChat);
            // The chat and bank buttons are visible only when the matching CommonBase flags allow
            // them.
            Common.UICommonHelp.SetBtnActiveStatus(CommonBase.IsShowBank, this.BtnBank);
            #endregion

            // Registered here and removed again in OnDestroy.
            EventManager.Instance.Regist(HallUIMsgDefine.LogicToUiRedDotRefresh, LogicToUiRedDotRefresh, true);

            // The audio manager is a fresh child object. The component is added when it is
            // missing, then initialised at half background volume.
            GameObject goAudio = new GameObject("AudioManager");
            Common_Game.AudioGameManager audioGameManager = goAudio.GetComponent<Common_Game.AudioGameManager>();
            if (audioGameManager == null)
            {
                audioGameManager = goAudio.AddComponent<Common_Game.AudioGameManager>();
            }
            audioGameManager.InitUi();
            audioGameManager.SetBgAudioSoureVolume(0.5f);
            // Parenting under this object makes Unity destroy the audio manager together with this
            // UI.
            Common.UICommonHelp.SetParent(this.gameObject, goAudio);
            // Music and sound switches are read from PlayerPrefs and default to on when nothing
            // was saved.
            EventManager.Instance.Excute(AUDIOMANAGER.BGSOURCESWITCH, new EventParams(new object[] { Common.UICommonHelp.GetPlayerPrefsBool("is_open_music_game",true)}));
            EventManager.Instance.Excute(AUDIOMANAGER.SOURCESWITCH, new EventParams(new object[] { Common.UICommonHelp.GetPlayerPrefsBool("is_open_sound_game", true) }));
            // ResetUI leaves Start visible but disables line, bet and guess controls until
            // GameStation_Play or GameStation_BetRate re-enables them.
            ResetUI();
            InitGameData();
            rollLogic.StartUI(Items, Atlases);
        }

        private IEnumerator StartNetWorking()
        {
            yield return new WaitForSeconds(0.2f);
            GameManager.Instance.GameBase_StartListenData();
        }
        /// <summary>
        /// 初始化游戏数据。
        /// </summary>
        private void InitGameData()
        {
            // Back to one line, range 1 to 9, no money and no win. The snapshot handlers overwrite
            // all of these later.
            _dataLineCount = 1;
            _dataLineMin = 1;
            _dataLineMax = 9;
            _dataWinScore = 0;
            _dataPlayerMoney = 0;
            // Clears all fifteen result bytes.
            Array.Clear(_dataCurrGameResult, 0, _dataCurrGameResult.Length);
            _isGameAuto = false;
        }
        /// <summary>
        /// 重置UI 状态。
        /// </summary>
        public void ResetUI()
        {
            // 隐藏线路状态。
            GameUIHideLines();
            // 隐藏所有中奖线。
            HideAllWinLine();
            // 隐藏提示语。
            GameUIHideTip();
            // 设置我的总分。
            GameUISetLblBank(0);
            // 设置线路个数
            GameUISetLblBetLine(0);
            // 设置总下注
            GameUISetLblBetAll(0);
            // 设置本次游戏赢的总分
            GameUISetLblWin(0);

            // 线路按钮为第一次无法点击
            GameUISetBakcLineStatus(false);
            // 设置所有的线路按钮为不可点击
            GameUISetBtnLineStatus(false);
            // 设置下注项为第一次无法点击。
            GameUISetBackScoreStatus(false);
            // 设置猜大小按钮为不可点击
            GameUISetBtnRateStatus(false);
            // 设置自动游戏按钮为可点击状态。
            GameUISetBtnAutoStatus(true);
            GameUIShowBtnStart();
        }

        #region Update game result
        /// <summary>
        /// Polls the reels every frame during a spin. Once rollLogic reports it has stopped,
        /// RollOver runs and leaves ROLL, so it runs once per spin.
        /// </summary>
        void Update()
        {
            if (mGameState == GameState.PLAY_STATE_ROLL)
            {
                if (rollLogic.IsRunning())
                {
                    rollLogic.UpdateUI();
                }
                else
                {
                    RollOver();
                }
            }
        }

        /// <summary>
        /// Restores the normal background music and enters settlement. With no free spins left and
        /// IsTickRoom set, a balance below CommonBase.iLessMoney2Enter ends the session in
        /// GameOverLeftRoom instead of showing the result. Otherwise the gold-change sequence runs
        /// first when the server flagged it. Both paths end in PlayPrizeFlash.
        /// </summary>
        private void RollOver()
        {

            EventManager.Instance.Excute(AUDIOMANAGER.PLAYBGSOURCE, new EventParams("beijing1", true));
            mGameState = GameState.PLAY_STATE_SHOWACCTOUN;
            // _iFreeCount starts at -1 and is 0 after free games end, so both values mean no free
            // spins remain.
            if (_iFreeCount <= 0)
            {
                if (GameManager.Instance.IsTickRoom)
                {
                    if (_dataPlayerMoney < CommonBase.iLessMoney2Enter)
                    {
                        // 进行低于房间可操作的内容
                        GameOverLeftRoom();
                        return;
                    }
                }
            }
            if (isChangeGold)
            {
                StartCoroutine(PlayChangeJinFa());
            }
            else
            {
                PlayPrizeFlash();
            }
        }
        /// <summary>
        /// 变换狮子为金发狮子。
        /// </summary>
        /// <returns></returns>
        private IEnumerator PlayChangeJinFa()
        {
            int fa = 0;
            // Reads the top row, indices 0-4, of the row-major 5x3 result. For a column whose top
            // byte is 10, fa becomes 11 and the middle (i+5) and bottom (i+10) bytes are
            // overwritten with 10. That column's flash is also shown. Example: result[2] = 10 sets
            // result[7] and result[12] to 10.
            for (int i = 0; i < 5; i++)
            {
                fa = _dataCurrGameResult[i] + 1;
                if (fa == 11)
                {
                    _dataCurrGameResult[i + 5] = 10;
                    _dataCurrGameResult[i + 10] = 10;
                    GoFaFlash[i].GetComponent<UISprite>().spriteName = "Fa_Flash_00";
                    GoFaFlash[i].SetActive(true);
                }
            }
            // After 4 s the reels are rebuilt from the changed result. Three seconds later the
            // flashes are hidden and the normal prize display begins, so this path delays
            // PlayPrizeFlash by about 7 s.
            yield return new WaitForSeconds(4);
            InstanceRollgic(_dataCurrGameResult);
            yield return new WaitForSeconds(3);
            for (int i = 0; i < GoFaFlash.Length; i++)
            {
                if (GoFaFlash[i].activeSelf)
                {
                    GoFaFlash[i].SetActive(false);
                }
            }
            PlayPrizeFlash();
        }
        /// <summary>
        /// 播放中奖效果。
        /// </summary>
        private void PlayPrizeFlash()
        {
            // Delay before the first PlayLightAnima call. It stays 0.1 s unless the free-game
            // intro plays, which takes 2 s.
            float temp = 0.1f;
            // Tip priority: remaining free spins first. After a win comes a random index 3 or 4,
            // since Random.Range with int bounds excludes the upper bound 5. Otherwise the prompt
            // at index 0.
            if (_iFreeCount > 0)
            {
                GameUIShowTip("您有" + _iFreeCount + "次免费游戏");
            }
            else if (_dataWinScore > 0)
            {
                GameUIShowTip(strNoteTip[UnityEngine.Random.Range(3, strNoteTip.Length)]);
            }
            else
            {
                GameUIShowTip(strNoteTip[0]);
            }
            // PlayGame_Result sets _isFreeAnima only when free games start from none. Clearing it
            // here makes the intro play once. The intro clone lives 2.5 s, and the free-game
            // overlay is created at 2 s by the named Invoke.
            if (_isFreeAnima)
            {
                temp = 2;
                _isFreeAnima = false;
                Invoke("PlayBianFuAnima", 2);
                GameObject temps = GameObject.Instantiate(GoGameObj[0]) as GameObject;
                Common.UICommonHelp.SetParent(PanelSecond, temps);
                if (GoGameUIPrize != null)
                {
                    Destroy(GoGameUIPrize);
                }
                GoGameUIPrize = temps;
                Destroy(GoGameUIPrize, 2.5f);
                GoGameUIPrize.transform.localScale = new Vector3(100, 100, 100);
            }
            else
            {
                // Values of _iAllSameIndex below 11 index both all-same tables. Index 8 shows
                // nothing. Values of 11 and above, including the initial 12, fall through to the
                // win-ratio checks.
                if (_iAllSameIndex < 11)
                {
                    if (_iAllSameIndex != 8)
                    {
                        // The sound and the overlay's target sprite both come from the same index
                        // into audioPrizeEffect and quanbaiPrize.
                        EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams(audioPrizeEffect[_iAllSameIndex]));

                        GameObject temps = GameObject.Instantiate(GoGameObj[1]) as GameObject;
                        Common.UICommonHelp.SetParent(PanelSecond, temps);
                        Common.UICommonHelp.SetParent(PanelFirst, temps);
                        if (GoGameUIPrize != null)
                        {
                            Destroy(GoGameUIPrize);
                        }
                        GoGameUIPrize = temps;
                        EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("bigwin"));
                        Common.UICommonHelp.FindChildByName<UILabel>(GoGameUIPrize, "Label_Win").text = GameBase.ParseValue(_dataWinScore);
                        Common.UICommonHelp.FindChildByName<UISprite>(GoGameUIPrize, "QuanPan_Target").spriteName = quanbaiPrize[_iAllSameIndex];

                        Destroy(GoGameUIPrize, 4);
                    }
                }
                else
                {
                    // The ratio is integer division of the win by the bet per line. At bet 10, a
                    // win of 600 gives 60 and template 2 plays; a win of 2000 gives 200 and
                    // template 3 plays. Below 50 no overlay appears.
                    if (_dataWinScore / _dataBackScore >= 50 && _dataWinScore / _dataBackScore < 200)
                    {
                        GameObject temps = GameObject.Instantiate(GoGameObj[2]) as GameObject;
                        Common.UICommonHelp.SetParent(PanelSecond, temps);
                        if (GoGameUIPrize != null)
                        {
                            Destroy(GoGameUIPrize);
                        }
                        GoGameUIPrize = temps;
                        EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("bigwin"));
                        Common.UICommonHelp.FindChildByName<UILabel>(GoGameUIPrize, "Label_Win").text = GameBase.ParseValue(_dataWinScore);
                        Destroy(GoGameUIPrize, 3);
                    }
                    else if (_dataWinScore / _dataBackScore >= 200)
                    {
                        GameObject temps = GameObject.Instantiate(GoGameObj[3]) as GameObject;
                        Common.UICommonHelp.SetParent(PanelSecond, temps);
                        if (GoGameUIPrize != null)
                        {
                            Destroy(GoGameUIPrize);
                        }
                        GoGameUIPrize = temps;
                        EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("bigwin"));
                        Common.UICommonHelp.FindChildByName<UILabel>(temps, "Label_BigWin").text = GameBase.ParseValue(_dataWinScore);
                        Destroy(GoGameUIPrize, 3);
                    }
                }
            }
            // During a free game the bank label and avatar stay as they are; the free money is
            // credited when free games end in UpdataFreePlane. Otherwise the local avatar animates
            // the win, flagged big at a ratio of 50 or more.
            if (_dataWinScore > 0)
            {
                // 中奖动画
                if(!isCurrGameFree){
                    players[5].OpenPrizeAnimation(_dataPlayerMoney, _dataWinScore, _dataWinScore / _dataBackScore >= 50);
                    GameUISetLblBank(_dataPlayerMoney);
                }
            }
            else
            {
                if (!isCurrGameFree)
                {
                    SetMyInfo(_dataPlayerMoney);
                }
            }
            // The free panel and win label are refreshed first. The state that PlayLightAnima
            // checks is then set, and the shown-line cursor is reset to -1 before its first call.
            UpdataFreePlane();
            GameUISetLblWin(_dataWinScore);
            mGameState = GameState.PLAY_STATE_SHOW_PRIZELINE;
            prizeLineCount = -1;
            Invoke("PlayLightAnima", temp);
        }
        /// <summary>
        /// Set on the call that shows the last winning line, so the next call finishes the cycle.
        /// </summary>
        private bool isPlayedLine = false;
        /// <summary>
        /// 播放线路动画及赢得分数。
        /// </summary>
        private void PlayLightAnima()
        {
            UpdateGameUIBtnFuns(_dataPlayerMoney, _dataWinScore);
            bool isPlayed = false;
            int _lastPrizeLineIndex = -1;
            // Finds the highest winning index. With no winning line the cycle ends at once and
            // GameAuto decides whether to spin again.
            for (int i = _byWinLine.Length - 1; i >= 0; i--)
            {
                if (_byWinLine[i] == 1)
                {
                    _lastPrizeLineIndex = i;
                    isPlayed = true;
                    break;
                }
            }
            if(!isPlayed){
            
                GameAuto();
                return;
            }
            // Any other state, such as ROLL after a new spin has started, stops the cycle and
            // hands control to GameAuto.
            if (mGameState != GameState.PLAY_STATE_SHOW_PRIZELINE)
            {
                CancelInvoke("PlayLightAnima");
                GameAuto();
                return;
            }
            // The next call is scheduled before drawing. The end-of-cycle branch below cancels it
            // again.
            Invoke("PlayLightAnima", 0.5f);
            for (int i = 0; i < _byWinLine.Length; i++)
            {
                if (_byWinLine[i] == 1)
                {
                    if (i > prizeLineCount)
                    {
                        prizeLineCount = i;
                        HideAllWinLine();
                        GameUIShowWinLine(prizeLineCount);

                        rollLogic.PlayLineAnimation(_byLineData, prizeLineCount * 10, prizeLineCount, Mathf.FloorToInt(_dataWinScore / _dataBackScore), true, true);
                        break;
                    }
                }
            }
            if (isPlayedLine)
            {
                isPlayedLine = false;
                HideAllWinLine();
                rollLogic.PlayPrizeAnimation(_byLineData,_dataCurrGameResult);
                prizeLineCount = -1;
                CancelInvoke("PlayLightAnima");
                // Auto play resumes only after the whole cycle has finished; a manual game waits
                // for Start.
                if (_isGameAuto)
                {
                    GameAuto();
                }
            }
            else
            {
                if (prizeLineCount == _lastPrizeLineIndex)
                {
                    isPlayedLine = true;
                }
            }
        }

        /// <summary>
        /// 游戏中途离开房间。
        /// </summary>
        public void GameOverLeftRoom()
        {
            // Stops the line cycle and auto play. It then tells the player why they are leaving:
            // withdraw if the bank holds money, otherwise top up. Finally it sends the exit
            // request and quits through GameManager.
            if (IsInvoking("PlayLightAnima"))
            {
                CancelInvoke("PlayLightAnima");
            }
            _isGameAuto = false;
            string leavecontent = "游戏币低于房间游戏币！";

            long Bank = CommonBase.MyUserInfo.iBank;
            /// 提示信息
            string contantInfo = string.Empty;

            // 如果服务器存入的游戏币不为0则显示存取操作，反之，提示充值
            if (Bank > 0)
            {
                contantInfo = " 请到保险箱取钱!";
            }
            else
            {
                contantInfo = " 请进行充值操作!";
            }

            string strLeave = leavecontent + contantInfo;
            CshapTolLua.ShowLblMsgText(strLeave);

            CMD_GM_Client_Exit exit = new CMD_GM_Client_Exit();
            exit.nUSerID = CommonBase.MyUserInfo.uiUserID;
            exit.nDeskStation = 0;
            GameManager.Instance.SendGameData<CMD_GM_Client_Exit>(exit, 2000180, (int)ASS_GAME_TYPE.GM_SUB_C_HAND_EXITGAME);
            GameManager.Instance.GameBase_QuitGame();
        }

        /// <summary>
        /// 游戏UI显示移动线路框图。
        /// </summary>
        /// <param name="index">Index.</param>
        public void GameUIShowWinLine(int index)
        {
            // Indices past the nine win boxes are ignored.
            if (index >= WinLines.Length)
            {
                return;
            }
            // Plays the per-line sound named xian1..xian9.
            EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("xian" + (index + 1)));
            // The label shows the line's score times the bet per line: a score of 5 at bet 20
            // shows 100.
            this.LbWinLines[index].text = GameBase.ParseValue(_nLineWinScore[index] * _dataBackScore);
            Common.UICommonHelp.SetActiveStatus(true, WinLines[index]);
        }
        /// <summary>
        /// 隐藏所有中奖线框。
        /// </summary>
        private void HideAllWinLine()
        {
            Common.UICommonHelp.SetActiveStatus(false, WinLines);
        }
        /// <summary>
        /// 游戏UI显示线路。
        /// </summary>
        /// <param name="index">Index.</param>
        public void GameUIShowLine(int index)
        {
            // Indices past the nine line graphics are ignored.
            if (index >= Lines.Length)
            {
                return;
            }
            Common.UICommonHelp.SetActiveStatus(true, Lines[index]);
        }
        /// <summary>
        /// 游戏UI隐藏所有线路。
        /// </summary>
        public void GameUIHideLines()
        {
            Common.UICommonHelp.SetActiveStatus(false, Lines);
        }
        /// <summary>
        /// 游戏UI隐藏开始按钮。
        /// </summary>
        public void GameUIHideBtnStart()
        {
            Common.UICommonHelp.SetBtnActiveStatus(false, this.BtnStart);
        }
        /// <summary>
        ///  游戏UI显示开始按钮。
        /// </summary>
        public void GameUIShowBtnStart()
        {
            Common.UICommonHelp.SetBtnActiveStatus(true, this.BtnStart);
        }
        /// <summary>
        /// 游戏UI对开始按钮进行可用不可用操作。
        /// </summary>
        /// <param name="isEnable">是否可用。</param>
        public void GameUIEnableBtnStart(bool isEnable)
        {
            // Does nothing while the button has not been found.
            if (BtnStart != null)
            {
                Common.UICommonHelp.SetClickStatus(isEnable, this.BtnStart.gameObject);
            }
        }
        /// <summary>
        /// 游戏UI对停止按钮进行可用不可用操作。
        /// </summary>
        /// <param name="isEnable">是否可用。</param>
        public void GameUIEnableBtnStop(bool isEnable)
        {
            // Does nothing while the button has not been found.
            if (BtnAllStop != null)
            {
                Common.UICommonHelp.SetClickStatus(isEnable, this.BtnAllStop.gameObject);
            }
        }
        /// <summary>
        /// 游戏UI显示提示。
        /// </summary>
        /// <param name="one">One.</param>
        /// <param name="two">Two.</param>
        public void GameUIShowTip(string one, string two = "")
        {
            // Only one tip timer runs at a time. The previous one is cancelled before the new text
            // is written.
            _handleTip.Cancel();
            string showTip = one;
            // With a second text, the two texts alternate once per second. Without one, the label
            // alternates between the text and an empty string every 0.7 s, which makes it blink.
            float forCount = 1;
            if (string.IsNullOrEmpty(two))
            {
                forCount = 0.7f;
            }
            bool isChange = true;
            Common.UICommonHelp.SetText(LblTip, showTip, string.Empty, 22);
            // isChange is captured by the closure, so each firing flips which text comes next. The
            // timer cancels itself once the label no longer exists.
            vp_Timer.In(forCount, () =>
            {
                showTip = isChange ? two : one;
                Common.UICommonHelp.SetText(LblTip, showTip, string.Empty, 22);
                isChange = !isChange;
                if (LblTip == null)
                {
                    if(_handleTip != null){
                        _handleTip.Cancel();
                    }
                }
            }, -1, _handleTip);
        }
        /// <summary>
        /// 游戏UI豁免提示。
        /// </summary>
        public void GameUIHideTip()
        {
            Common.UICommonHelp.SetLblActiveStatus(false, this.LblTip);
        }
        /// <summary>
        /// 游戏UI设置我的总分。
        /// </summary>
        /// <param name="v">V.</param>
        public void GameUISetLblBank(double v)
        {
            Common.UICommonHelp.SetText(LblBank, GameBase.ParseValue(v), string.Empty, 20);
        }

        public void GameUISetBackScore(double v)
        {
            Common.UICommonHelp.SetText(LbBackScore, GameBase.ParseValue(v), string.Empty, 20);
        }
        /// <summary>
        /// 我的总分滚动。
        /// </summary>
        /// <param name="from"></param>
        /// <param name="to"></param>
        public void GameUISetLblBankRoll(long from, long to)
        {
            GameUISetLblBank(to);
        }

        private void SetMyInfo(long iMoney)
        {

            // Builds the local player's card from CommonBase.MyUserInfo with the given money and
            // puts it in slot 5.
            PlayerInfo temp = new PlayerInfo();
            temp.UserId = CommonBase.MyUserInfo.uiUserID;
            temp.UserMoney = iMoney;
            temp.UserName = CommonBase.MyUserInfo.szNickName;
            temp.UserImageNO = CommonBase.MyUserInfo.iImageNO;
            temp.iPhotoFrame = CommonBase.MyUserInfo.iPhotoFrame;
            temp.szGameSign = CommonBase.MyUserInfo.szGameSign;
            players[5].Set(temp);
        }
        /// <summary>
        /// 滚动猜大小后的盘中获得的分数。
        /// </summary>
        /// <param name="winScore"></param>
        public void BetRateUISetLblBankRoll(long winScore)
        {
            // Passes the money before and after the guess win; the bank label ends on the current
            // money.
            GameUISetLblBankRoll(_dataPlayerMoney - winScore, _dataPlayerMoney);
        }

        /// <summary>
        /// 游戏UI初始化下注项。
        /// </summary>
        public void GameUISetLbBackScore(int[] chips, int index)
        {
            // Rebuilds the bet popup from the first index chip values, formatted by
            // GameBase.ParseValue. OnBtnBackScoreCallback maps the chosen text back to dataBets by
            // its position.
            BtnBackScore.items.Clear();
            for (int i = 0; i < index; i++)
            {
                BtnBackScore.items.Add(GameBase.ParseValue(chips[i]));
            }
        }

        /// <summary>
        /// 游戏UI初始化线路项。
        /// </summary>
        public void GameUISetLbBackLine()
        {
            // The line popup always lists 1 to 9 as text, which OnBtnBackLineCallback parses back
            // into a count.
            BtnBackLine.items.Clear();
            for (int i = 0; i < 9; i++)
            {
                BtnBackLine.items.Add((i + 1).ToString());
            }
        }
        /// <summary>
        /// 游戏UI投注数。
        /// </summary>
        /// <param name="v">V.</param>
        public void GameUISetLblBetLine(int v)
        {
            Common.UICommonHelp.SetText(LblBetLine, v, string.Empty, 20);
            // Hides every line, then shows the first v. For example, v = 3 shows Lines[0..2] and v
            // = 0 shows none.
            GameUIHideLines();
            for (int i = 0; i < v; i++)
            {
                GameUIShowLine(i);
            }
        }

        /// <summary>
        /// 游戏UI设置全下注分数。
        /// </summary>
        /// <param name="v">V.</param>
        public void GameUISetLblBetAll(double v)
        {
            Common.UICommonHelp.SetText(LblBetAll, GameBase.ParseValue(v), string.Empty, 20);
        }

        /// <summary>
        /// 游戏UI设置本次猜大小获得分数。
        /// </summary>
        /// <param name="v">V.</param>
        public void GameUISetLblWin(double v)
        {
            // During a free game the label always shows the accumulated free money, whatever value
            // is passed in.
            if (isCurrGameFree)
            {
                v = _iFreeMoney;
            }
            Common.UICommonHelp.SetText(LblWin,GameBase.ParseValue(v), string.Empty, 20);
        }

        /// <summary>
        /// 赢得分数滚动。
        /// </summary>
        /// <param name="from"></param>
        /// <param name="to"></param>
        public void GameUISetLblWinRoll(int from, int to = 0)
        {
            Common.UICommonHelp.SetText(LblWin, GameBase.ParseValue(to), string.Empty, 20);
        }
        /// <summary>
        /// 游戏UI对猜大小按钮进行可用不可用操作。
        /// </summary>
        /// <param name="isEnable">是否可用。</param>
        public void GameUISetBtnRateStatus(bool isEnable)
        {
            if (isEnable)
            {
                SetBtnEnableStatus(UIButtonColor.State.Normal, this.BtnRate);
            }
            else
            {
                SetBtnEnableStatus(UIButtonColor.State.Disabled, this.BtnRate);
            }
        }
        /// <summary>
        /// 游戏UI对自动游戏按钮进行可用不可用操作。
        /// </summary>
        /// <param name="isEnable">是否可用。</param>
        public void GameUISetBtnAutoStatus(bool isEnable)
        {
            if (isEnable)
            {
                SetBtnEnableStatus(UIButtonColor.State.Normal, this.BtnAuto);
            }
            else
            {
                SetBtnEnableStatus(UIButtonColor.State.Disabled, this.BtnAuto);
            }
        }

        public void GameUISetBakcLineStatus(bool isEnable)
        {
            this.BtnBackLine.enabled = isEnable;
        }

        public void GameUISetBtnLineStatus(bool isEnable)
        {
            Common.UICommonHelp.SetClickStatus(isEnable, BtnLine);
        }

        public void GameUISetBackScoreStatus(bool isEnable)
        {
            this.BtnBackScore.enabled = isEnable;
        }
        /// <summary>
        /// 设置所有图标的结果或置灰。
        /// </summary>
        /// <param name="isGrey">是否置灰。</param>
        public void SetAllResult(bool isGrey, params byte[] result)
        {
            // In result mode only min(result length, 15) cells change, so a short array leaves the
            // later cells as they were. Grey mode walks all fifteen cells and ignores result.
            int forNum = Mathf.Min(result.Length, Items.Length);
            if (isGrey)
            {
                forNum = Items.Length;
            }
            // All cells are made visible before their sprites are set.
            Common.UICommonHelp.SetActiveStatus(true, Items);
            for (int i = 0; i < forNum; i++)
            {
                GameObject go = Items[i];
                if (go != null)
                {
                    Transform trans = Common.UICommonHelp.FindChildByName<Transform>(go.gameObject, "Icon");
                    if (trans)
                    {
                        UISprite tempSprite = trans.GetComponent<UISprite>();
                        if (!isGrey)
                        {
                            // Each byte becomes an EIconName by index, and the enum's name is used
                            // as the sprite name.
                            EIconName enumIcon = Common.CommonHelp.GetEnumTypeByIndex<EIconName>(result[i]);
                            Common.UICommonHelp.SetIcon(tempSprite, enumIcon.ToString(), false);
                        }
                        else
                        {
                            // The Contains check keeps repeated greying from stacking suffixes, so
                            // a sprite named X becomes XGrey only once.
                            if (!tempSprite.spriteName.Contains("Grey"))
                            {
                                Common.UICommonHelp.SetIcon(tempSprite, string.Format("{0}Grey", tempSprite.spriteName),false);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 重置游戏。
        /// </summary>
        public void GameUIResetGame()
        {
            // Waiting state after a snapshot: prompt tip, no lines, betting and Start enabled,
            // guess disabled. Callers may override it afterwards with UpdateGameUIBtnFuns.
            GameUIShowTip(strNoteTip[0]); 
            HideAllWinLine();
            GameUIHideLines();
            GameUIShowBtnStart();
            // 设置下线路按钮为可用。
            GameUISetBakcLineStatus(true);
            // 设置下注项可点击
            GameUISetBtnLineStatus(true);
            // 设置开始按钮为可点击
            GameUIEnableBtnStart(true);
            // 设置下注项可点击。
            GameUISetBackScoreStatus(true);
            // 设置猜大小按钮为不可点击。
            GameUISetBtnRateStatus(false);
            // 设置自动游戏按钮为可点击
            GameUISetBtnAutoStatus(true);
        }
        #endregion
        #region GameUI BtnEvent

        /// <summary>
        /// 开始事件回调
        /// </summary>
        private void OnBtnStartCallback()
        {
            EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("bell"));
            // A manual start cancels auto play. Start stays disabled until UpdateGameUIBtnFuns
            // enables it again, so a second click cannot send another request meanwhile.
            _isGameAuto = false;
            BtnAutoCancel.gameObject.SetActive(false);
            GameUIEnableBtnStart(false);
            StartCoroutine(StartCallback());
        }

        /// <summary>
        /// 全停事件回调
        /// </summary>
        private void OnBtnStopCallback()
        {
            EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("bell"));
            GameUIEnableBtnStop(false);
            _isGameAuto = false;
            BtnAutoCancel.gameObject.SetActive(false);
            // Stops the reels early. Update then sees them stopped and runs RollOver as usual.
            AllStopCallback();
        }
        /// <summary>
        /// 猜大小按钮事件回调。
        /// </summary>
        private void OnBtnRateCallback()
        {
            EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("bell"));
            this.GameUISetBtnRateStatus(false);
            _isGameAuto = false;
            BtnAutoCancel.gameObject.SetActive(false);
            // The line cycle is stopped before the request to enter the guess game is sent, so no
            // pending call redraws lines behind the panel.
            if (IsInvoking("PlayLightAnima"))
            {
                CancelInvoke("PlayLightAnima");
            }
            GameManager.Instance.SendGameData(2000180, (int)ASS_GAME_TYPE.GM_SUB_C_ENTRY_GUESSBIGSMALL);
        }
        /// <summary>
        /// 下线路选项事件回调。
        /// </summary>
        private void OnBtnBackLineCallback()
        {
            EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("bell"));
            string temp = BtnBackLine.value;
            // The popup value is the count as text, 1-9. Total bet is lines times bet per line: 5
            // lines at 20 gives 100. UpdateGameStatusByMoney then refreshes the buttons and
            // cancels auto play.
            _dataLineCount =  System.Convert.ToInt32(temp);
            GameUISetLblBetLine(_dataLineCount);
            GameUISetLblBetAll(_dataLineCount * _dataBackScore);
            UpdateGameStatusByMoney();
        }
        /// <summary>
        /// 选线按钮事件回调。
        /// </summary>
        /// <param name="go">Go.</param>
        private void OnBtnLineChooseCallback(GameObject go)
        {
            // Names have the form Line_N, so skipping the five characters of "Line_" leaves N:
            // Line_7 gives 7 lines, from either column.
            string tempStr = go.name.Substring(5, go.name.Length - 5);
            int num = int.Parse(tempStr);
            _dataLineCount = num;
            GameUISetLblBetLine(_dataLineCount);
            GameUISetLblBetAll(_dataLineCount * _dataBackScore);
            UpdateGameStatusByMoney();
        }
        /// <summary>
        /// 玩家信息。
        /// </summary>
        /// <param name="gameName"></param>
        private void OnBtnPlayerInfoCallback(GameObject gameName)
        {
            // The last character of Player_N is the slot index. A slot whose UserId is 0 or
            // negative opens nothing.
            string temps = gameName.name.Substring(gameName.name.Length - 1, 1);
            int num = int.Parse(temps);
            PlayerInfo tempPlay = players[num].GetPlayerInfo();
            if (tempPlay.UserId > 0)
            {
                UiPlayerInfo.gameObject.SetActive(true);
                UiPlayerInfo.Show(tempPlay);
            }
        }
        /// <summary>
        /// Bank按钮事件回调。
        /// </summary>
        private void OnBtnBankCallback()
        {
            EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("bell"));
            // The bank opens only when no binding is required. The refresh event then carries 1 or
            // -1, depending on whether transfers are shown.
            if (ConfigStatic.StaticData.IsNeedBindBank)
            {
                CshapTolLua.ShowLblMsgText("请先绑定手机，再进入仓库进行操作！");
                return;
            }
            CshapTolLua.OpenBank(null);
            bool IsShowBank = CommonBase.IsShowBankTransfer;
            EventManager.Instance.Excute(HallUIMsgDefine.UiToLogicBankRefresh, new EventParams(IsShowBank ? 1 : -1));
        }

        /// <summary>
        /// Setting按钮事件回调。
        /// </summary>
        private void OnBtnSettingCallback()
        {
            EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("bell"));
            CshapTolLua.OpenGameSet();
        }

        /// <summary>
        /// Menu按钮事件回调。
        /// </summary>
        private void OnBtnMenuCallback()
        {
            // The current height picks the direction. Below y 300 the menu tweens from y 200 to
            // 526 and the button shows the down sprite; otherwise it tweens back to 200.
            // ResetToBeginning makes each click replay from the newly set start point.
            if (TwpMenu.transform.localPosition.y < 300)
            {
                this.BtnMenu.normalSprite = "UI_BT_Down";
                TwpMenu.from = new Vector3(583, 200, 0);
                TwpMenu.to = new Vector3(583, 526, 0);
                TwpMenu.enabled = true;
                TwpMenu.ResetToBeginning();
                TwpMenu.PlayForward();
            }
            else
            {
                this.BtnMenu.normalSprite = "UI_BT_Up";
                TwpMenu.from = new Vector3(583, 526, 0);
                TwpMenu.to = new Vector3(583, 200, 0);
                TwpMenu.enabled = true;
                TwpMenu.ResetToBeginning();
                TwpMenu.PlayForward();
            }
        }

        /// <summary>
        /// Help按钮事件回调。
        /// </summary>
        private void OnBtnHelpCallback()
        {
            EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("bell"));
            // 显示帮助说明
            if (UiHelp)
            {
                // Only opens when the help popup was found in InitUI.
                UiHelp.gameObject.SetActive(true);
                UiHelp.Show();
            }
        }

        /// <summary>
        /// Chat按钮事件回调。
        /// </summary>
        private void OnBtnChatCallback()
        {
            EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("bell"));
            CshapTolLua.OpenChat(null);
            if (GoRedDot)
            {
                GoRedDot.SetActive(false);
            }
        }

        /// <summary>
        /// Auto按钮事件回调。
        /// 当自动游戏按钮按下时，自动游戏开始运转。
        /// </summary>
        private void OnBtnAutoCallback()
        {
            EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("bell"));
            _isGameAuto = true;
            BtnAutoCancel.gameObject.SetActive(true);
            // During a spin the start is deferred: PlayLightAnima calls GameAuto after the result
            // has been shown.
            if (mGameState != GameState.PLAY_STATE_ROLL)
            {
                this.GameAuto();
            }
        }

        /// <summary>
        /// 下注项事件回调。
        /// </summary>
        private void OnBtnBackScoreCallback()
        {
            EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("bell"));
            string temp = BtnBackScore.value;
            // The chosen text is looked up among the popup items, and its position selects the
            // value from dataBets. Text that matches no item leaves index 0, the first chip.
            // Example: items 10, 20, 50 with 20 chosen gives dataBets[1].
            int index = 0;
            for (int i = 0; i < BtnBackScore.items.Count; i++)
            {
                if (BtnBackScore.items[i] == temp)
                {
                    index = i;
                    break;
                }
            }
            if (index >= 0 && index < dataBets.Length)
            {
                _dataBackScore = dataBets[index];
            }
            // The bet label and the total bet (lines times bet) are refreshed together.
            GameUISetBackScore(_dataBackScore);
            GameUISetLblBetAll(_dataLineCount * _dataBackScore);
        }
        /// <summary>
        /// AutoCancel按钮事件回调。
        /// </summary>
        public void OnBtnAutoCancelCallback()
        {
            EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("btncancel"));
            // Only clears the flag. A spin that was already requested still completes, and no
            // further auto spin starts.
            _isGameAuto = false;
            BtnAutoCancel.gameObject.SetActive(false);
        }

        /// <summary>
        /// Exit按钮事件回调。
        /// </summary>
        private void OnBtnExitCallback()
        {
            EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("bell"));
            string showContent = string.Empty;
            // The message text depends on whether the reels are spinning. Either way, confirming
            // sends the exit request and quits.
            if (this.mGameState != GameState.PLAY_STATE_ROLL)
            {
                showContent = "正在游戏中，您确定要退出游戏吗？";
            }
            else
            {
                showContent = "您确定要直接退出游戏吗？";
            }
            CshapTolLua.ShowMessageBox(showContent, () =>
            {
                CMD_GM_Client_Exit exit = new CMD_GM_Client_Exit();
                exit.nUSerID = CommonBase.MyUserInfo.uiUserID;
                exit.nDeskStation = 0;
                GameManager.Instance.SendGameData<CMD_GM_Client_Exit>(exit, 2000180, (int)ASS_GAME_TYPE.GM_SUB_C_HAND_EXITGAME);
                GameManager.Instance.GameBase_QuitGame();
            });
        }
        #endregion

        #region 游戏更新窗口操作
        /// <summary>
        /// 更新所有用户开牌数据。
        /// </summary>
        /// <param name="dataMsg"></param>
        public void AllUserOpen(byte[] dataMsg)
        {
            // Messages of the wrong length are dropped. Broadcasts about the local player or with
            // no win are ignored. Every shown slot whose user matches plays the win animation,
            // marked big when cbBigPrize is 1.
            if (!IsMatchLength<CMD_GM_BigWin_Board>(dataMsg))
            {
                return;
            }
            CMD_GM_BigWin_Board temp = DataParse.BytesToStruct<CMD_GM_BigWin_Board>(dataMsg);
            if (temp.uUserId == CommonBase.MyUserInfo.uiUserID || temp.iWinMoney <= 0)
            {
                return;
            }
            for (int i = 0; i < players.Length; i++)
            {
                if (players[i].RateUserId((int)temp.uUserId))
                {
                    players[i].OpenPrizeAnimation(temp.iPlayerMoney, temp.iWinMoney, temp.cbBigPrize == 1);
                }
            }
        }

        /// <summary>
        /// 将玩家添加到显示列表。
        /// </summary>
        /// <param name="userInfo"></param>
        public void InsertPlayer(SUserBaseInfo userInfo)
        {
            int insertIndex = -1;
            // Only slots 0-4 are searched, since slot 5 belongs to the local player. A user
            // already shown is not added twice.
            for (int i = 0; i < 5; i++)
            {
                PlayerInfo temp = players[i].GetPlayerInfo();
                int userId = temp.UserId;
                if (userId == userInfo.uiUserID)
                {
                    return;
                }
            }
            // The first slot with UserId 0 or below is free. When all five are taken the user is
            // simply not shown.
            for (int i = 0; i < 5; i++)
            {
                PlayerInfo temp = players[i].GetPlayerInfo();
                int userId = temp.UserId;
                if (userId <= 0)
                {
                    insertIndex = i;
                    break;
                }
            }
            if (insertIndex >= 0)
            {
                PlayerInfo add = new PlayerInfo();
                add.UserId = userInfo.uiUserID;
                add.UserMoney = userInfo.iMoney;
                add.UserName = userInfo.szNickName;
                add.UserImageNO = userInfo.iImageNO;
                add.iPhotoFrame = userInfo.iPhotoFrame;
                add.szGameSign = userInfo.szGameSign;
                players[insertIndex].Set(add);
            }
        }
        /// <summary>
        /// 将玩家从显示列表中移除。
        /// </summary>
        /// <param name="userInfo"></param>
        public void RemovePlayer(SUserBaseInfo userInfo)
        {
            int rm = -1;
            // Clearing sets UserId to -1, which InsertPlayer and the info click both treat as an
            // empty slot.
            for (int i = 0; i < 5; i++)
            {
                PlayerInfo temp = players[i].GetPlayerInfo();
                if (temp.UserId == userInfo.uiUserID)
                {
                    rm = i;
                    break;
                }
            }
            if (rm >= 0)
            {
                PlayerInfo remove = new PlayerInfo();
                remove.UserId = -1;
                players[rm].Set(remove);
            }
        }

        /// <summary>
        /// 更新玩家数据。
        /// </summary>
        public void UpDatePlayerInfo()
        {
            System.Collections.Generic.List<SUserBaseInfo> playerList = GameManager.Instance.UserBaseInfo;
            int ri = 0;
            SUserBaseInfo temp = new SUserBaseInfo();
            // With more than five users the list is shuffled by swapping each position with a
            // random one, so a random five get the slots.
            if (playerList.Count > 5)
            {
                for (int i = 0; i < playerList.Count; i++)
                {
                    ri = UnityEngine.Random.Range(0, playerList.Count);
                    if (ri != i)
                    {
                        temp = playerList[i];
                        playerList[i] = playerList[ri];
                        playerList[ri] = temp;
                    }
                }
            }
            System.Collections.Generic.List<PlayerInfo> uiList = new System.Collections.Generic.List<PlayerInfo>();
            for (int i = 0; i < playerList.Count; i++)
            {
                // The local player is skipped here and always placed in slot 5 below.
                if (playerList[i].uiUserID == CommonBase.MyUserInfo.uiUserID)
                {
                    continue;
                }
                PlayerInfo use = new PlayerInfo();
                use.UserId = playerList[i].uiUserID;
                use.UserMoney = playerList[i].iMoney;
                use.UserName = playerList[i].szNickName;
                use.UserImageNO = playerList[i].iImageNO;
                use.iPhotoFrame = playerList[i].iPhotoFrame;
                use.szGameSign = playerList[i].szGameSign;

                PlayerInfo sameid = uiList.Find((item) =>
                {
                    return item.UserId == playerList[i].uiUserID;
                });
                if (sameid.UserId == playerList[i].uiUserID)
                {
                    uiList.Remove(use);
                    uiList.Add(use);
                }
                else
                {
                    uiList.Add(use);
                }
            }
            // Slots past the end of the built list are cleared with UserId -1.
            for (int i = 0; i < 5; i++)
            {
                if (i < uiList.Count)
                {
                    players[i].Set(uiList[i]);
                }
                else
                {
                    PlayerInfo use = new PlayerInfo();
                    use.UserId = -1;
                    players[i].Set(use);
                }
            }
            // While a free-game total is counted, the avatar shows money minus the free winnings;
            // UpdataFreePlane credits those when free games end.
            long myMoney = this._dataPlayerMoney;
            if (_iFreeAllCount > 0)
            {
                myMoney -= _iFreeMoney;
            }
            PlayerInfo use1 = new PlayerInfo();
            use1.UserId = CommonBase.MyUserInfo.uiUserID;
            use1.UserMoney = myMoney;
            use1.UserName = CommonBase.MyUserInfo.szNickName;
            use1.UserImageNO = CommonBase.MyUserInfo.iImageNO;
            use1.iPhotoFrame = CommonBase.MyUserInfo.iPhotoFrame;
            use1.szGameSign = CommonBase.MyUserInfo.szGameSign;
            players[5].Set(use1);
        }


        /// <summary>
        /// 根据金币更新游戏展示状态
        /// </summary>
        private void UpdateGameStatusByMoney()
        {
            // Refreshes the buttons as if there were no win, which disables the guess button.
            // Changing the bet also cancels auto play.
            UpdateGameUIBtnFuns(_dataPlayerMoney, 0);
            _isGameAuto = false;
            BtnAutoCancel.gameObject.SetActive(false);
        }
        /// <summary>
        /// 游戏开始。
        /// </summary>
        /// <returns></returns>
        private IEnumerator StartCallback(bool isAuto = false)
        {
            // Stops the line cycle and locks every betting control for the spin.
            if (IsInvoking("PlayLightAnima"))
            {
                CancelInvoke("PlayLightAnima");
            }
            // 关闭开始按钮
            GameUISetBakcLineStatus(false);
            GameUISetBtnLineStatus(false);
            GameUISetBackScoreStatus(false);
            GameUISetBtnRateStatus(false);
            GameUISetBtnAutoStatus(false);
            // A previous win outside free games is cleared from the labels before the next spin
            // starts.
            if (_dataWinScore > 0 && _iFreeCount <= 0)
            {
                _dataWinScore = 0;
                GameUISetLblBank(_dataPlayerMoney);
                GameUISetLblWin(0);
            }
            // Auto spins wait 1 s so the previous result stays on screen.
            if (isAuto)
            {
                yield return new WaitForSeconds(1.0f);
            }
            GameUIHideLines();
            // Balance check: money 100 with 9 lines at bet 10 leaves 10, so the request is sent.
            // At bet 20 it would leave -80, and the message shows instead. Free spins skip the
            // check.
            long tempdataPlayerMoney = _dataPlayerMoney - _dataLineCount * _dataBackScore;
            if (tempdataPlayerMoney >= 0 || _iFreeCount > 0)
            {
                CMD_GM_PlayGame dataParam = new CMD_GM_PlayGame();
                dataParam.nLineCount = _dataLineCount;
                dataParam.nPlayerBet = (int)_dataBackScore;
                GameManager.Instance.SendGameData<CMD_GM_PlayGame>(dataParam, 2000180, (int)ASS_GAME_TYPE.GM_SUB_C_PLAY);
            }
            else
            {
                long Bank = CommonBase.MyUserInfo.iBank;
                /// 提示信息
                string tip = string.Empty;

                // 如果服务器存入的游戏币不为0则显示存取操作，反之，提示充值
                if (Bank > 0)
                {
                    tip = " 您的金币不足,请到保险箱取钱!";
                }
                else
                {
                    tip = " 您的金币不足,请进行充值操作!";
                }
			
                CshapTolLua.ShowMessageBox(tip);
                _isGameAuto = false;
                this.BtnAutoCancel.gameObject.SetActive(false);
                // On the failure path, auto play is stopped and the buttons are restored for the
                // current money and win.
                UpdateGameUIBtnFuns(_dataPlayerMoney, _dataWinScore);
            }
        }
        /// <summary>
        /// 更新按钮状态。
        /// </summary>
        /// <param name="money"></param>
        /// <param name="winScore"></param>
        private void UpdateGameUIBtnFuns(long money, long winScore)
        {
            // Betting controls are enabled only when no free spins remain and the finished spin
            // was not free. The guess button also needs a win no larger than the current money: a
            // win of 50 with money 200 enables it. In free games the guess button keeps its
            // previous state. Auto and Start are enabled in every case.
            if (_iFreeCount <= 0 && !isCurrGameFree)
            {
                GameUISetBakcLineStatus(true);
                GameUISetBtnLineStatus(true);
                GameUISetBackScoreStatus(true);
                if (winScore > 0 && money >= winScore)
                {
                    GameUISetBtnRateStatus(true);
                }
                else
                {
                    GameUISetBtnRateStatus(false);
                }
            }
            else
            {
                GameUISetBakcLineStatus(false);
                GameUISetBtnLineStatus(false);
                GameUISetBackScoreStatus(false);
            }
            GameUISetBtnAutoStatus(true);
            GameUIEnableBtnStart(true);
            GameUIShowBtnStart();
        }
        /// <summary>
        /// 停止游戏.
        /// </summary>
        private void AllStopCallback()
        {
            // Only stops reels that are still running; a second click does nothing more.
            if (rollLogic.IsRunning())
            {
                rollLogic.StopRun();
            }
        }
        /// <summary>
        /// 自动游戏。
        /// </summary>
        private void GameAuto()
        {

            // Does nothing unless auto play is on. Otherwise it disables Start and runs
            // StartCallback with its 1 s delay.
            if (_isGameAuto)
            {
                GameUIEnableBtnStart(false);
                StartCoroutine(StartCallback(true));
            }
        }

        #endregion
        #region 游戏服务器端通讯接口
        /// <summary>
        /// 接收游戏场次数据 GS_MesDeclareInfo.DlkGameStation_Play
        /// </summary>
        /// <param name="dataMsg">Data message.</param>
        public void GameStation_Play(byte[] dataMsg)
        {
            // Applies a full snapshot only when the byte length matches the struct; otherwise
            // nothing changes.
            if (IsMatchLength<CMD_GM_Station_Play>(dataMsg))
            {
                CMD_GM_Station_Play temp = DataParse.BytesToStruct<CMD_GM_Station_Play>(dataMsg);
                this._dataLineCount = temp.nBetLineCount;
                this._dataPlayerMoney = temp.nPlayerMoney;
                this._dataWinScore = temp.nWinScore;
                this._iFreeMoney = temp.nFreeMoney;
                this._iFreeAllCount = temp.nTotalFreeCount;
                this._iFreeCount = temp.nFreeCount;
                // 赋值结果
                System.Array.Copy(temp.byGameResult, _dataCurrGameResult, this._dataCurrGameResult.Length);
                // Chip values pass through a ten-slot buffer, so dataBets holds zeros past
                // NoteChipCount.
                int[] bets = new int[10];
                System.Array.Copy(temp.NoteChip,bets,temp.NoteChipCount);
                for (int i = 0; i < bets.Length; i++)
                {
                    dataBets[i] = bets[i];
                }
                GameUISetLbBackLine();
                GameUISetLbBackScore(temp.NoteChip, temp.NoteChipCount);
                ReSetBetRateData(temp.byHistory);
                // The first chip becomes the bet per line. The line maximum is at least 9.
                _dataBackScore = temp.NoteChip[0];
                _dataLineMin = 1;
                _dataLineMax = Mathf.Max(9, _dataLineCount);
                GameUISetBackScore(temp.NoteChip[0]);
                GameUISetLblBetLine(_dataLineCount);
                GameUISetLblBetAll(_dataLineCount * _dataBackScore);
                GameUISetLblBank(_dataPlayerMoney - _iFreeMoney);
                // The bank label hides winnings not yet shown. While free games run it shows money
                // minus the free money; otherwise money minus the last win; else the full money.
                // Money 1000 with a win of 200 shows 800.
                if (_iFreeAllCount > 0)
                {
                    GameUISetLblBank(_dataPlayerMoney - _iFreeMoney);
                }
                else if (_dataWinScore > 0)
                {
                    GameUISetLblBank(_dataPlayerMoney - _dataWinScore);
                }
                else
                {
                    GameUISetLblBank(_dataPlayerMoney);
                }

                // Reset comes before the reels, buttons and free panel, so UpdateGameUIBtnFuns can
                // override the defaults that GameUIResetGame sets.
                GameUIResetGame();


                InstanceRollgic(_dataCurrGameResult);
                UpdateGameUIBtnFuns(_dataPlayerMoney, _dataWinScore);

                UpdataFreePlane();

                UpDatePlayerInfo();
                EventManager.Instance.Excute(AUDIOMANAGER.PLAYBGSOURCE, new EventParams("beijing1", true));
            }
        }

        /// <summary>
        /// 接收游戏猜大小数据 GS_MesDeclareInfo.DlkGameStation_Guess
        /// </summary>
        /// <param name="dataMsg">Data message.</param>
        public void GameStation_BetRate(byte[] dataMsg)
        {
            // Same snapshot handling for a game that was inside the guess step. Here the bet comes
            // from nPlayerBet and the screen ends with the guess panel open.
            if (IsMatchLength<CMD_GM_Station_GuessBigSmall>(dataMsg))
            {
                CMD_GM_Station_GuessBigSmall temp = DataParse.BytesToStruct<CMD_GM_Station_GuessBigSmall>(dataMsg);
                this._dataLineCount = temp.nBetLineCount;
                this._dataPlayerMoney = temp.nPlayerMoney;
                this._dataWinScore = temp.nWinScore;
                // 赋值结果
                System.Array.Copy(temp.byGameResult, _dataCurrGameResult, this._dataCurrGameResult.Length);
                int[] bets = new int[10];
                System.Array.Copy(temp.NoteChip, bets, temp.NoteChipCount);
                for (int i = 0; i < bets.Length; i++)
                {
                    dataBets[i] = bets[i];
                }
                GameUISetLbBackLine();
                GameUISetLbBackScore(temp.NoteChip, temp.NoteChipCount);
                ReSetBetRateData(temp.byHistory);
                _dataBackScore = temp.nPlayerBet;
                _dataLineMin = 1;
                _dataLineMax = Mathf.Max(9, _dataLineCount);
                GameUISetBackScore(temp.NoteChip[0]);
                GameUISetLblBetLine(_dataLineCount);
                GameUISetLblBetAll(_dataLineCount * _dataBackScore);
                GameUISetLblBank(_dataPlayerMoney);

                // Money minus the win is shown in both the label and the avatar, matching
                // PlayGame_Result's display before settlement.
                if (_dataWinScore > 0)
                {
                    GameUISetLblBank(_dataPlayerMoney - _dataWinScore);
                    SetMyInfo(_dataPlayerMoney - _dataWinScore);
                }
                else
                {
                    // 这里设置刷新比倍界面的分数
                    GameUISetLblBank(_dataPlayerMoney);
                    SetMyInfo(_dataPlayerMoney);
                }

                GameUIResetGame();


                InstanceRollgic(_dataCurrGameResult);
                // OpenBetRatePlane hands the current win to the panel and then zeroes it in this
                // class.
                OpenBetRatePlane();

                UpDatePlayerInfo();
                EventManager.Instance.Excute(AUDIOMANAGER.PLAYBGSOURCE, new EventParams("erxuanyibj", true));
            }
        }
        /// <summary>
        /// 检查数据长度是否一致。
        /// </summary>
        public bool IsMatchLength<T>(byte[] dataMsg)
        {
            // Compares the marshalled size of T with the received length. A mismatch is logged
            // with both values and the message is rejected.
            int clLen = DataParse.GetStructLength<T>();
            if (clLen != dataMsg.Length)
            {
                Debug.LogError("len not match! clent=" + clLen + " server=" + dataMsg.Length);
                return false;
            }
            return true;
        }
        /// <summary>
        /// 实例化滚动图标类
        /// </summary>
        public void InstanceRollgic(byte[] prize)
        {
            rollLogic.InitAnimation(prize);
        }
        /// <summary>
        /// 收到服务器发来的游戏结果时，更新数据及UI。
        /// </summary>
        /// <param name="dataMsg"></param>
        public void PlayGame_Result(byte[] dataMsg)
        {
            if (IsMatchLength<CMD_GM_PlayRollResult>(dataMsg))
            {
                CMD_GM_PlayRollResult temp = DataParse.BytesToStruct<CMD_GM_PlayRollResult>(dataMsg);
                this._dataWinScore = temp.nTotalWinScore;
                this._dataPlayerMoney = temp.nPlayerMoney;
                // isCurrGameFree is taken from the count before this result, so it tells whether
                // this spin used a free spin.
                isChangeGold = temp.bChangeGold > 0;
                isCurrGameFree = _iFreeCount > 0;
                // When free games are awarded from none, the intro is flagged and the total equals
                // the new count. While already in free games the total grows by new - old + 1.
                // Example: total 10, old count 3, new count 7 gives 10 + 7 - 3 + 1 = 15.
                if (temp.cbFree > 0)
                {
                    if (_iFreeCount <= 0)
                    {
                        _isFreeAnima = true;
                    }
                    this._iFreeAllCount = _iFreeCount > 0 ? _iFreeAllCount + temp.iFreeCount - _iFreeCount + 1 : temp.iFreeCount;
                }
                _iFreeCount = temp.iFreeCount;
                _iFreeMoney = temp.iFreeWinMoney;
                _iAllSameIndex = temp.bAllSameObject;
                // Win lines, line data, line scores and the icon grid are all replaced with this
                // spin's data, which PlayLightAnima and PlayPrizeFlash read later.
                Array.Clear(_byWinLine, 0, _byWinLine.Length);
                Array.Copy(temp.byWinLine, _byWinLine, _byWinLine.Length);
                Array.Clear(_byLineData, 0, _byLineData.Length);
                Array.Copy(temp.byLineData, _byLineData, _byLineData.Length);
                Array.Clear(_nLineWinScore, 0, _nLineWinScore.Length);
                Array.Copy(temp.nLineWinScore, _nLineWinScore, _nLineWinScore.Length);
                Array.Copy(temp.byGameResult, _dataCurrGameResult, this._dataCurrGameResult.Length);
                // Outside free games the bank label and avatar show the money before the win.
                // PlayPrizeFlash adds the win once the reels stop.
                if (!isCurrGameFree)
                {
                    if (_dataWinScore > 0)
                    {
                        GameUISetLblBank(_dataPlayerMoney - _dataWinScore);
                        SetMyInfo(_dataPlayerMoney - _dataWinScore);
                    }
                    else
                    {
                        // 这里设置刷新比倍界面的分数
                        GameUISetLblBank(_dataPlayerMoney);
                        // 刷新玩家信息
                        SetMyInfo(_dataPlayerMoney);
                    }
                }
                HideAllWinLine();
                rollLogic.StopAnimations();
                // Entering ROLL hands the spin to Update. The final icons are set before StartRun
                // so the reels land on them.
                mGameState = GameState.PLAY_STATE_ROLL;
                rollLogic.SetPrize(temp.byGameResult, false);
                rollLogic.StartRun();
                GameUIHideBtnStart();
                GameUIEnableBtnStop(true);

                // Random index 1 or 2 of strNoteTip, since the upper bound 3 is excluded.
                GameUIShowTip(strNoteTip[UnityEngine.Random.Range(1, 3)]);
            }
        }
        /// <summary>
        /// 当服务器发送来了猜大小开牌后，刷新数据。
        /// </summary>
        /// <param name="dataMsg"></param>
        public void PlayBetRate_Result(byte[] dataMsg)
        {
            if (IsMatchLength<CMD_GM_GuessBigSmall_Result>(dataMsg))
            {
                CMD_GM_GuessBigSmall_Result temp = DataParse.BytesToStruct<CMD_GM_GuessBigSmall_Result>(dataMsg);
                // The card is added to the history even when the panel is closed; the panel
                // receives it only while active.
                this._dataPlayerMoney = temp.nPlayerMoney;
                InsertBetRateData(temp.bCard);
                if (UiBetRate.gameObject.activeSelf)
                {
                    UiBetRate.ReceiveOpenPrize(temp.bCard, temp.nPlayerWinMoney, rateList);
                }
            }
        }
        /// <summary>
        /// 开启猜大小界面
        /// </summary>
        public void OpenBetRatePlane()
        {
            if (UiBetRate != null)
            {
                // ShowUi runs only when the panel was hidden. ReSet runs every time with the
                // history and the current win, and the main win is then zeroed because it now
                // belongs to the guess game.
                if(!UiBetRate.gameObject.activeSelf){
                    UiBetRate.gameObject.SetActive(true);
                    UiBetRate.ShowUi();
                }
                UiBetRate.ReSet(rateList, _dataWinScore);
                _dataWinScore = 0;
                GameUISetLblWin(0);
            }
        }
        /// <summary>
        /// 关闭猜大小界面。
        /// </summary>
        public void CloseBetRatePlane()
        {
            if (UiBetRate.gameObject.activeSelf)
            {
                UiBetRate.HideUi();
            }
        }
        /// <summary>
        /// 退出猜大小游戏。
        /// </summary>
        public void ExitBetRatePlane()
        {
            // Shows the money last reported by the server, which PlayBetRate_Result keeps up to
            // date.
            GameUISetLblBank(_dataPlayerMoney);
        }
        /// <summary>
        /// 更新猜大小历史纪录。
        /// </summary>
        /// <param name="result"></param>
        public void ReSetBetRateData(byte[] result)
        {
            // Replaces the history with the server's bytes; InsertBetRateData appends single cards
            // after that.
            rateList.Clear();
            for (int i = 0; i < result.Length; i++)
            {
                rateList.Add(result[i]);
            }
        }
        /// <summary>
        /// 插入猜大小历史纪录。
        /// </summary>
        /// <param name="target"></param>
        public void InsertBetRateData(byte target)
        {
            rateList.Add(target);
        }
        /// <summary>
        /// 整数格式化。
        /// </summary>
        /// <param name="target"></param>
        /// <returns></returns>
        string AddDotToString(int target)
        {
            string temp = target.ToString();
            string str = "";
            for (int i = 0; i < temp.Length; i += 3)
            {
                str += i + 3 < temp.Length ? temp.Substring(i, 3) + "," : temp.Substring(i);
            }
            return str;
        }
        /// <summary>
        /// 更新免费游戏。
        /// </summary>
        public void UpdataFreePlane()
        {
            // While free spins remain, the panel is shown, switching to free-game music on first
            // show, and both counters are refreshed. When spins run out and the panel is still
            // visible, free games have just ended. The avatar then animates the free winnings, big
            // at a ratio of 40 or more. The labels reset, the panel hides and the overlay clone is
            // destroyed.
            if (_iFreeCount > 0)
            {
                if (!GoGameUIFree.activeSelf)
                {
                    EventManager.Instance.Excute(AUDIOMANAGER.PLAYBGSOURCE, new EventParams("freegamebeijing", true));
                    GoGameUIFree.SetActive(true);
                }
                LbAllFreeCount.text = _iFreeAllCount.ToString();
                LbFreeCount.text = _iFreeCount.ToString();
            }
            else
            {
                if (GoGameUIFree.activeSelf)
                {
                    EventManager.Instance.Excute(AUDIOMANAGER.PLAYBGSOURCE, new EventParams("beijing1", true));
                    players[5].OpenPrizeAnimation(_dataPlayerMoney, _iFreeMoney, _iFreeMoney / _dataBackScore >= 40);
                    GameUISetLblBank(_dataPlayerMoney);
                    GameUISetLblWin(0);
                    GoGameUIFree.SetActive(false);
                    DeletBianFu();
                }
            }
        }
        /// <summary>
        /// 播放边幅动画。
        /// </summary>
        public void PlayBianFuAnima()
        {
            // Invoked by name from PlayPrizeFlash. It keeps a single overlay clone, destroying any
            // earlier one.
            GameObject temp = GameObject.Instantiate(GoGameObj[4]) as GameObject;
            Common.UICommonHelp.SetParent(PanelSecond, temp);
            if (GoBianFu != null)
            {
                Destroy(GoBianFu);
            }
            GoBianFu = temp;
        }
        /// <summary>
        /// 删除边幅动画。
        /// </summary>
        public void DeletBianFu()
        {
            Destroy(GoBianFu);
        }
        #endregion



        #region UI提取的函数

        private void SetBtnEnableStatus(UIButtonColor.State state, params UIButton[] btns)
        {
            // Besides setting the button state, it tints the Background sprite black when disabled
            // and white when normal; other states leave the color unchanged.
            Common.UICommonHelp.SetBtnState(state, btns);
            for (int i = 0; i < btns.Length; i++)
            {
                UIButton temp = btns[i];
                if (temp)
                {
                    Transform bg = Common.UICommonHelp.FindChildByName<Transform>(temp.gameObject, "Background");
                    if (bg)
                    {
                        UISprite sp = bg.GetComponent<UISprite>();
                        switch (state)
                        {
                            case UIButtonColor.State.Disabled:
                                sp.color = new Color(0, 0, 0, 1);
                                break;
                            case UIButtonColor.State.Normal:
                                sp.color = new Color(1, 1, 1, 1);
                                break;
                        }
                    }

                }
            }
        }
        #endregion

        #region UI事件回调。
        void LogicToUiRedDotRefresh()
        {
            if (BtnChat.gameObject.activeSelf && GoRedDot)
            {
                this.GoRedDot.SetActive(true);
            }
        }
        #endregion

        #region 删除事件监听
        void OnDestroy()
        {
            // Removes the event listener and stops the tip timer so no callback runs after this
            // object is gone.
            EventManager.Instance.UnRegist(HallUIMsgDefine.LogicToUiRedDotRefresh, LogicToUiRedDotRefresh);
            if(_handleTip != null){
                _handleTip.Cancel();
            }
        }
        #endregion
    }
}
