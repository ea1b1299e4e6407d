/*
 * Runs the slot-game screen. On Awake it finds its widgets in the scene hierarchy, wires the
 * button callbacks and turns server packets into UI state. Each packet handler checks the byte
 * buffer's length against its struct before parsing, then copies the values into private fields.
 * Each spin runs as a loop: the start button or GameAuto sends a play request, PlayGame_Result
 * stores the result and starts the reels, and then RollOver (public, and never called by this
 * class) picks one celebration, draws the winning lines and schedules PlayLightAnima.
 * PlayLightAnima re-enables input and, if an auto mode flag is set, starts the next spin. The chip
 * index, chip table, free-spin count and win score are shared by all these steps, so a handler
 * that changes them changes both the labels and the next request.
 */
using Common;
using System.Collections.Generic;
using UnityEngine;
using Common_Game;
using System.Collections;
using System.Text;
using System;

namespace solrenex
{
    /// <summary>
    /// A single component holds the widget references and the cached round state for one game
    /// scene. Instance at the bottom of the class finds or creates it for outside callers.
    /// </summary>
    public class GameUIManager : MonoBehaviour
    {
        #region 界面变量定义
        private UIButton BtnMenu;
        private UIButton BtnHelp;
        private UIButton BtnSetting;
        private UIButton BtnExit;
        private UIButton BtnBank;
        private UIButton BtnChat;
        private UIButton BtnBetScoreMinus;
        private UIButton BtnBetScoreAdd;
        private UIButton BtnBetterNote;
        private UIButton BtnAllStop;
        private UIButton BtnBaoChi;
        /// <summary>
        /// The start button is kept as a plain GameObject because it listens to press and release
        /// through UIEventListener.onPress. It does not use onClick, because the hold time decides
        /// between a single spin and opening the auto list.
        /// </summary>
        private GameObject BtnStart;
        private UIButton BtnAutoCancel;
        private UIButton BtnAutoHide;
        private UIButton BtnAuto;
        private UIButton BtnGJAuto;

        private UILabel LblBank;
        private UILabel LblBetPoint;
        private UILabel LblBetAll;
        private UILabel LblWin;
        private UILabel LblWinScore;
        private UILabel LbCaiJin;
        private UILabel LbFreeCount;
        private UISlider SdCaiShenVlue;
        /// <summary>
        /// Both tweens are reused for opening and closing. The menu and auto-list callbacks
        /// overwrite from/to and replay them, choosing the direction from the current local y
        /// position.
        /// </summary>
        private TweenPosition TwpMenu;
        private TweenPosition TwpAuto;

        private GameObject PanelSecond;
        #endregion
        #region 界面物体定义 
        /// <summary>
        /// Index i belongs to the scene object Line_(i+1) and to flag i of _byWinLine, so the array
        /// length must stay equal to the number of win lines the server reports.
        /// </summary>
        private GameObject[] Lines = new GameObject[9];                     //9条线
        private GameObject[] ItemFlash = new GameObject[15];                //闪光
        /// <summary>
        /// Index i belongs to Icon_(i+1) and to byte i of a 15-byte result. CheckSpecialPrize reads
        /// a result as three rows of five, at index 5*row+column.
        /// </summary>
        private GameObject[] Items = new GameObject[15];                    //15个图标
        /// <summary>
        /// These are hidden templates. RollOver clones index 0 for a free-spin award, index 1 for a
        /// pool win and index 2 for a big win, and never shows the templates themselves.
        /// </summary>
        private GameObject[] GoGameObj = new GameObject[3];                 //等待游戏对象，但还没有初始化的对象
        /// <summary>
        /// The order of these names fixes the GoGameObj indices that RollOver relies on, so
        /// reordering them changes which popup each win type shows.
        /// </summary>
        private string[] GameObjNames = new string[] { "Game_GetFree", "BaoChi_Ani", "BigWin_Ani" };
        private GameUIHelp UiHelp;
        private GameUIBonus UiBounsGame;                    //奖池函数
        private GameUIBonusResult UiBounsGameResult;
        private GameUIFreeResult UiFreeGameResult;
        private GameUIBaoChiList UiBaoChiList;
        /// <summary>
        /// Seats 0–2 sit under Player_Right and seats 3–5 under Player_Left. Seat 5 is always the
        /// local player, and the other-player methods only fill seats 0–4.
        /// </summary>
        private UIPlayerGroup[] players = new UIPlayerGroup[6];             //与客户端显示有关的,6个玩家
        private GamePlayerInfor UiPlayerInfo;               //玩家信息
        private IconScrollView rollLogic;                  //界面滚动
        private GameObject GoRedDot;
        private GameObject GoBigCaiJinFlash;
        private GameObject GoFreeCount;
        private GameObject GoGameSpecialPrize;
        private GameObject GoCaiShenEffect;
        private GameObject GoGameUIPrize;
        #endregion

        #region 数据相关
        /// <summary>
        /// Holds the current 15 symbol bytes, three rows of five. Every station packet and every
        /// play result overwrites it, and RollOver reads it for the red-packet and special-icon
        /// effects.
        /// </summary>
        private byte[] _dataCurrGameResult = new byte[15];                  //第一次服务器传递的结果
        private int _dataRedCount = 0;                                      //红包个数
        /// <summary>
        /// The per-position red-packet values from the latest result. They go to the reel view
        /// together with _dataRedCount and the current chip value.
        /// </summary>
        private byte[] _dataRedPoint = new byte[15];                        //红包倍数；
        /// <summary>
        /// Chip values indexed by _dataPointNum. A station packet copies all ten, but only indices
        /// up to _dataPointMax can be selected. The bet sent to the server is the chip value at the
        /// current index.
        /// </summary>
        private long[] _dataChips = new long[10];                           //筹码系列
        /// <summary>
        /// Energy per chip index. The slider shows the entry for the current index divided by
        /// _dataMaxEnergyValue, so changing the stake also changes the bar.
        /// </summary>
        private int[] _dataEnergyValue = new int[10];                       //财神值
        private long _dataPlayerMoney = 0;                                  //玩家当前金币
        private long _dataWinScore = 0;                                     //玩家赢得分数
        private int _dataLineCount = 9;                                     //线数
        private int _dataPointMin = 0;                                      //倍数最小值
        private long _datBounsScore = 0;                                    //奖池幸运得分
        /// <summary>
        /// The selected chip index. The add and minus buttons wrap it inside [_dataPointMin,
        /// _dataPointMax], and station packets clamp it to the chip count the server reports.
        /// </summary>
        private int _dataPointNum = 9;                                      //当前倍数索引
        private int _dataPointMax = 9;

        /// <summary>
        /// Starts at 66 but is replaced by every station packet. It is the divisor for the slider
        /// and the amount taken off the energy when a bonus triggers.
        /// </summary>
        private int _dataMaxEnergyValue = 66;                               //满能量值

        /// <summary>
        /// Normal auto mode: after each round, PlayLightAnima starts the next spin.
        /// </summary>
        private bool _isGameAuto = false;                                   //自动转
        /// <summary>
        /// The second auto mode also spins again after each round, and it calls AllStopCallback
        /// half a second after each result so the reels stop early.
        /// </summary>
        private bool _isGameAutoGuaJi = false;                              //挂机
        /// <summary>
        /// Set to ROLL when a result arrives, and to SHOWACCTOUN and then SHOW_PRIZELINE inside
        /// RollOver. The auto and exit buttons read it to tell whether the reels are moving.
        /// </summary>
        private GameUIManager.GameState mGameState = GameState.PLAY_STATE_SELECTLINE;                //当前游戏状态
        /// <summary>
        /// Symbol ids that CheckSpecialPrize looks for in the second and third columns.
        /// </summary>
        private int[] iSpecialIconIdex = new int[] { 9, 10, 11 };
        #endregion

        #region 服务器传递的数据保存

        /// <summary>
        /// One byte per line. A value of 1 makes RollOver light the line and play its win
        /// animation.
        /// </summary>
        private readonly byte[] _byWinLine = new byte[9];
        /// <summary>
        /// Ten bytes per line for nine lines. RollOver copies block i*10 through i*10+9 for line i
        /// and hands it to the reel view.
        /// </summary>
        private readonly byte[] _byLineData = new byte[90];
        private readonly int[] _nLineWinScore = new int[9];
        private List<byte> rateList = new List<byte>();
        private List<BaoChiInfo> baoChiList = new List<BaoChiInfo>();       //保存数据列表

        /// <summary>
        /// Set from each result. When it is positive, RollOver shows the pool popup with this
        /// amount and then resets it to zero.
        /// </summary>
        private long _iPoolWinMoney = 0;                                    //奖池
        private bool _isFreeAnima = false;                                  //免费动画
        private bool _isGoldMedel = false;                                  //金色文字
        private bool _isBigPool = false;                                    //大奖池中奖
        /// <summary>
        /// Set by a result whose bonus flag is positive. RollOver then opens the bonus panel, and
        /// OpenBounsGamePlane clears the flag again.
        /// </summary>
        private bool _isBonus = false;
        /// <summary>
        /// Only restored from the bonus station packet, and passed to the bonus panel so it can
        /// resume mid-game.
        /// </summary>
        private int _iBonusRowIndex = 0;                                    //成功搜集彩金中挂了几个    
        private int _iFreeCount = 0;
        /// <summary>
        /// Running free-spin winnings from the server. While isCurrGameFree is true, the win label
        /// shows this value instead of the value passed in.
        /// </summary>
        private long _iFreeAllMoney = 0;                                     //免费总金额
        /// <summary>
        /// Free spins added by the latest result. PlayGame_Result works this out as the new server
        /// count minus the count left after this spin.
        /// </summary>
        private int _iFreePrizeCount = 0;
        #endregion
        /// <summary>
        /// Set at the start of each result from whether free spins were left before that spin. So
        /// it describes the spin just played, not the spins still to come.
        /// </summary>
        private bool isCurrGameFree = false;                                //当前接受数据免费，但不代表就是粉红色

        void Awake()
        {
            // Everything is looked up here, so other components that call the public methods
            // before this Awake has run would find null widget fields.
            InitUI();
        }

        public void InitUI()
        {
            // The coroutine runs up to its 0.2-second wait and returns at once. All the lookups
            // below finish in this same frame, before the server is told to start sending data, so
            // the packet handlers never see unset widgets.
            StartCoroutine(StartNetWorking());
            // Popups and sub-panels live under this group. Clones made in RollOver are parented
            // here, and the sub-panel lookups below search from it.
            PanelSecond = UICommonHelp.FindChildByName(gameObject, "PanelSecond/UIStretch/Group").gameObject;
            GoCaiShenEffect = UICommonHelp.FindChildByName(PanelSecond, "BounsIcon_Ani").gameObject;
            UiHelp = UICommonHelp.FindChildByName<GameUIHelp>(PanelSecond, "Game_Help");
            UiPlayerInfo = UICommonHelp.FindChildByName<GamePlayerInfor>(PanelSecond, "GamePlayerInfor");
            UiBounsGame = UICommonHelp.FindChildByName<GameUIBonus>(PanelSecond, "Game_BonusGame");
            UiBounsGameResult = UICommonHelp.FindChildByName<GameUIBonusResult>(PanelSecond, "Game_BonusGameWin");
            UiFreeGameResult = UICommonHelp.FindChildByName<GameUIFreeResult>(PanelSecond, "Game_FreeWin");
            UiBaoChiList = UICommonHelp.FindChildByName<GameUIBaoChiList>(PanelSecond, "Game_BaoChiList");

            // All sub-panels and effect templates start hidden and are only shown by their
            // triggers (button clicks, RollOver, station packets).
            GoCaiShenEffect.SetActive(false);
            UiHelp.gameObject.SetActive(false);
            UiPlayerInfo.gameObject.SetActive(false);
            UiBounsGame.gameObject.SetActive(false);
            UiBounsGameResult.gameObject.SetActive(false);
            UiFreeGameResult.gameObject.SetActive(false);
            UiBaoChiList.gameObject.SetActive(false);

            // GameObjNames and GoGameObj both have three entries, so each template found here
            // fills the matching slot.
            for (int i = 0; i < GameObjNames.Length; i++)
            {
                GoGameObj[i] = UICommonHelp.FindChildByName(PanelSecond, GameObjNames[i]).gameObject;
                GoGameObj[i].SetActive(false);
            }

            BtnMenu = UICommonHelp.FindChildByName<UIButton>(gameObject, "UIStretch/Group/Game_Group/BtnMenu");
            EventDelegate.Set(BtnMenu.onClick, OnBtnMenuCallback);
            BtnHelp = UICommonHelp.FindChildByName<UIButton>(gameObject, "UIStretch/Group/Game_Group/Menu/Button_Help");
            EventDelegate.Set(BtnHelp.onClick, OnBtnHelpCallback);
            BtnSetting = UICommonHelp.FindChildByName<UIButton>(gameObject, "UIStretch/Group/Game_Group/Menu/Button_Set");
            EventDelegate.Set(BtnSetting.onClick, OnBtnSettingCallback);
            BtnExit = UICommonHelp.FindChildByName<UIButton>(gameObject, "UIStretch/Group/Game_Group/Menu/Button_Exit");
            EventDelegate.Set(BtnExit.onClick, OnBtnExitCallback);
            BtnChat = UICommonHelp.FindChildByName<UIButton>(gameObject, "UIStretch/Group/Game_Group/BtnChat");
            EventDelegate.Set(BtnChat.onClick, OnBtnChatCallback);

            BtnBank = UICommonHelp.FindChildByName<UIButton>(gameObject, "UIStretch/Group/Game_Group/Button_Team/Button_Bank");
            EventDelegate.Set(BtnBank.onClick, OnBtnBankCallback);
            BtnBetScoreMinus = UICommonHelp.FindChildByName<UIButton>(gameObject, "UIStretch/Group/Game_Group/Button_Team/Button_Note_-");
            EventDelegate.Set(BtnBetScoreMinus.onClick, OnBtnBetPointMinusCallback);
            BtnBetScoreAdd = UICommonHelp.FindChildByName<UIButton>(gameObject, "UIStretch/Group/Game_Group/Button_Team/Button_Note_+");
            EventDelegate.Set(BtnBetScoreAdd.onClick, OnBtnBetPointAddCallback);
            BtnBetterNote = UICommonHelp.FindChildByName<UIButton>(gameObject, "UIStretch/Group/Game_Group/Button_Team/Button_Max");
            EventDelegate.Set(BtnBetterNote.onClick, OnBtnBetBetterNoteCallback);

            BtnStart = UICommonHelp.FindChildByName(gameObject, "UIStretch/Group/Game_Group/Button_Team/Button_Start").gameObject;
            // onPress fires with true on press and false on release. OnBtnStartCallback and Update
            // use these two events together to tell a tap from a one-second hold.
            UIEventListener.Get(BtnStart).onPress = OnBtnStartCallback;
            BtnAllStop = UICommonHelp.FindChildByName<UIButton>(gameObject, "UIStretch/Group/Game_Group/Button_Team/Button_Stop");
            EventDelegate.Set(BtnAllStop.onClick, OnBtnStopCallback);
            BtnAutoCancel = UICommonHelp.FindChildByName<UIButton>(gameObject, "UIStretch/Group/Game_Group/Button_Team/Button_StopAuto");
            EventDelegate.Set(BtnAutoCancel.onClick, OnBtnAutoCancelCallback);
            BtnAutoHide = UICommonHelp.FindChildByName<UIButton>(gameObject, "UIStretch/Group/Game_Group/Button_Team/Auto_Group/Auto_Box");
            EventDelegate.Set(BtnAutoHide.onClick, OnBtnAutoHideCallback);
            BtnAuto = UICommonHelp.FindChildByName<UIButton>(gameObject, "UIStretch/Group/Game_Group/Button_Team/Auto_Group/Auto_Box/Button_ZD");
            // Mode 0 turns on normal auto and mode 1 turns on the early-stop auto.
            // OnBtnAutoCallback switches on this number.
            EventDelegate.Set(BtnAuto.onClick, () => { OnBtnAutoCallback(0); });
            BtnGJAuto = UICommonHelp.FindChildByName<UIButton>(gameObject, "UIStretch/Group/Game_Group/Button_Team/Auto_Group/Auto_Box/Button_GJ");
            EventDelegate.Set(BtnGJAuto.onClick, () => { OnBtnAutoCallback(1); });

            BtnBaoChi = UICommonHelp.FindChildByName<UIButton>(gameObject, "UIStretch/Group/Game_Group/Button_Team/Button_BaoChi");
            EventDelegate.Set(BtnBaoChi.onClick, OnBtnBaoChiCallback);

            // Scene names count from 1, so array index i looks up Line_(i+1). The same holds for
            // the icons below.
            for (int i = 0; i < Lines.Length; ++i)
                Lines[i] = UICommonHelp.FindChildByName(gameObject, "UIStretch/Group/Game_Group/Line_Group/Line_" + (i + 1)).gameObject;

            for (int i = 0; i < Items.Length; ++i)
                Items[i] = UICommonHelp.FindChildByName(gameObject, "UIStretch/Group/Game_Group/Scroll View_Icon/Sprite/Icon_" + (i + 1)).gameObject;

            LblBank = UICommonHelp.FindChildByName<UILabel>(gameObject, "UIStretch/Group/Game_Group/Label_Coin");
            LblBetPoint = UICommonHelp.FindChildByName<UILabel>(gameObject, "UIStretch/Group/Game_Group/Label_TZ");
            LblBetAll = UICommonHelp.FindChildByName<UILabel>(gameObject, "UIStretch/Group/Game_Group/Label_All");
            LblWin = UICommonHelp.FindChildByName<UILabel>(gameObject, "UIStretch/Group/Game_Group/Score_Box/Label_Win");
            LblWinScore = UICommonHelp.FindChildByName<UILabel>(gameObject, "UIStretch/Group/Game_Group/Win_Box/Label_Win");
            LbCaiJin = UICommonHelp.FindChildByName<UILabel>(gameObject, "UIStretch/Group/Game_Group/Big_JiangChi/Label_Coin");
            LbFreeCount = UICommonHelp.FindChildByName<UILabel>(gameObject, "UIStretch/Group/Game_Group/FreeGame_Group/Free_Box/Label_Free");
            SdCaiShenVlue = UICommonHelp.FindChildByName<UISlider>(gameObject, "UIStretch/Group/Game_Group/Scroll View_Icon/Slider_BounsPower");
            TwpMenu = UICommonHelp.FindChildByName<TweenPosition>(gameObject, "UIStretch/Group/Game_Group/Menu");
            TwpAuto = UICommonHelp.FindChildByName<TweenPosition>(gameObject, "UIStretch/Group/Game_Group/Button_Team/Auto_Group/Auto_Box");

            rollLogic = UICommonHelp.FindChildByName<IconScrollView>(gameObject, "UIStretch/Group/Game_Group/Scroll View_Icon");
            GoBigCaiJinFlash = UICommonHelp.FindChildByName(gameObject, "UIStretch/Group/Game_Group/Big_JiangChi/Icon_Ray").gameObject;
            GoFreeCount = UICommonHelp.FindChildByName(gameObject, "UIStretch/Group/Game_Group/FreeGame_Group").gameObject;
            GoGameSpecialPrize = UICommonHelp.FindChildByName(gameObject, "UIStretch/Group/Game_Group/SideRay_Group").gameObject;


            // Seats 0–2 are looked up under the right group and 3–5 under the left, each named
            // Player_ followed by its index. A new UIPlayerGroup component is added to each seat
            // here.
            for (int i = 0; i < players.Length; i++)
            {
                if (i < 3)
                {
                    players[i] = UICommonHelp.FindChildByName(gameObject, "UIStretch/Group/Game_Group/Player_Group/Player_Right/Player_" + i).gameObject.AddComponent<UIPlayerGroup>();
                }
                else
                {
                    players[i] = UICommonHelp.FindChildByName(gameObject, "UIStretch/Group/Game_Group/Player_Group/Player_Left/Player_" + i).gameObject.AddComponent<UIPlayerGroup>();
                }
                // All six seats share one click handler. It recovers the seat index from the last
                // character of the clicked object's name.
                UIEventListener.Get(players[i].gameObject).onClick = OnBtnPlayerInfoCallback;
            }

            // The chat and bank buttons are shown or hidden according to the CommonBase flags, and
            // LogicToUiRedDotRefresh later checks the chat button's active state.
            UICommonHelp.SetBtnActiveStatus(CommonBase.IsShowChat, BtnChat);
            UICommonHelp.SetBtnActiveStatus(CommonBase.IsShowBank, BtnBank);

            // This registration is removed in OnDestroy, so the callback does not outlive this
            // component.
            EventManager.Instance.Regist(HallUIMsgDefine.LogicToUiRedDotRefresh, LogicToUiRedDotRefresh);

            GameObject go = new GameObject("AudioManager");
            // The GameObject was just created and has only a Transform, so GetComponent returns
            // null and AddComponent runs.
            AudioGameManager mAudioGameManager = go.GetComponent<AudioGameManager>();
            if (mAudioGameManager == null)
            {
                mAudioGameManager = go.AddComponent<AudioGameManager>();
            }

            mAudioGameManager.InitUi();
            mAudioGameManager.SetBgAudioSoureVolume(0.5f);
            // Parenting the audio object under this one ties its lifetime to the game screen.
            UICommonHelp.SetParent(gameObject, go);
            // The music and sound switches start from saved PlayerPrefs flags and default to on
            // when nothing is saved.
            EventManager.Instance.Excute(AUDIOMANAGER.BGSOURCESWITCH, new EventParams(UICommonHelp.GetPlayerPrefsBool("is_open_music_game", true)));
            EventManager.Instance.Excute(AUDIOMANAGER.SOURCESWITCH, new EventParams(UICommonHelp.GetPlayerPrefsBool("is_open_sound_game", true)));

            // Selects the highest chip index and plays the click sound. ResetUI then overwrites
            // the labels, and InitGameData sets the counters again until a station packet brings
            // real values.
            OnBtnBetBetterNoteCallback();
            ResetUI();
            InitGameData();
        }

        IEnumerator StartNetWorking()
        {
            // The short wait gives this component's set-up a head start before GameManager starts
            // passing packets to the handlers here.
            yield return new WaitForSeconds(0.2f);
            GameManager.Instance.GameBase_StartListenData();
        }

        //游戏进来的时候，初始化所需要的值
        void InitGameData()
        {
            // A line count of 1 replaces the field default of 9 until a station packet sets the
            // real count.
            _dataLineCount = 1;
            _dataPointMin = 0;
            _dataPointMax = 9;
            _dataWinScore = 0;
            _dataPlayerMoney = 0;
            // Index 9 is the top of the ten-entry chip table. Station packets later clamp it to
            // the chip count the server actually sends.
            _dataPointNum = 9;

            // The result is cleared so no effect reads symbols left over from an earlier session
            // before the first station packet arrives.
            Array.Clear(_dataCurrGameResult, 0, _dataCurrGameResult.Length);
            _isGameAuto = false;
            _isGameAutoGuaJi = false;

        }
        #region 整个游戏UI界面的状态变化
        //重置游戏界面
        public void ResetUI()
        {
            // Puts the screen into a neutral state before any server data arrives. It hides the
            // lines, shows placeholder labels and greys out all bet buttons. The start button
            // stays shown. GameUIResetGame later turns the bet buttons back on.
            GameUIHideLines();

            GameUISetLblBank(0);                    //玩家积分
            // The 10 is only a placeholder. Station packets replace it with line count times chip
            // value.
            GameUISetLblBetPoint(10);                //投注积分
            GameUISetLblBetAll(0);                  //总投注积分{投注积分*线数}
            GameUISetLblWin(0);                            //得分
            GameUISetLbWinScore(false, 0);         //显示得分

            GameUISetBetScoreMinusStatus(false);     //投注变化按钮状态
            GameUISetBetScoreAddStatus(false);     //投注变化按钮状态
            GameUISetBetBetterStatus(false);        //最大投注按钮状态

            GameUISetBtnStartState(true);
        }


        //长按开始按钮一秒后打开自动列表
        void Update()
        {
            // A press sets isChooseAudo. If the button is held for at least one second, the auto
            // list opens once, and clearing the flag stops it from reopening every frame.
            if (isChooseAudo && (Time.time - pressTime) >= 1)
            {
                isChooseAudo = false;
                OnBtnAutoListCallback();
            }
        }
        //一次转动完成之后（滚轮转动部分），显示界面转动之后的效果
        public void RollOver()
        {
            // Stops the looping reel sound that PlayGame_Result started.
            EventManager.Instance.Excute(AUDIOMANAGER.STOPBGSOURCE);
            // The state change marks the reels as stopped, so auto mode chosen from now on may
            // start a spin straight away.
            mGameState = GameState.PLAY_STATE_SHOWACCTOUN;

            // The player is only removed when no bonus and no free spins are pending, the room is
            // one that removes players, and money has fallen below the entry threshold. Returning
            // here skips all win display.
            if (!_isBonus && _iFreeCount <= 0 && GameManager.Instance.IsTickRoom && _dataPlayerMoney < CommonBase.iLessMoney2Enter)
            {
                GameOverLeftRoom();
                return;
            }
            // By default the screen is re-enabled 0.1 seconds after the reels stop. The bonus
            // branch raises this to 2 seconds so the bonus panel can open first.
            float DelayTime = 0.1f;
            // Only one celebration plays, chosen in this priority: free-spin award, bonus, pool
            // win, big win, end of a free-spin run.
            if (_isFreeAnima)//转出免费
            {
                _isFreeAnima = false;
                // Any earlier popup is destroyed before the new clone takes its place, so at most
                // one popup exists at a time. Each popup also removes itself after 3 seconds.
                GameObject go = GameObject.Instantiate<GameObject>(GoGameObj[0]);
                UICommonHelp.SetParent(PanelSecond, go);
                if (GoGameUIPrize != null)
                {
                    Destroy(GoGameUIPrize);
                }
                GoGameUIPrize = go;
                UICommonHelp.FindChildByName<UILabel>(go, "UI_Group/Free_Box/Label_Free").text = _iFreePrizeCount.ToString();
                EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("free"));
                Destroy(GoGameUIPrize, 3);
            }
            else if (_isBonus)          //是否彩金
            {
                // A bonus stops both auto modes and hides the cancel button, because the bonus
                // panel needs the player's input.
                DelayTime = 2f;
                _isGameAuto = false;
                _isGameAutoGuaJi = false;
                BtnAutoCancel.gameObject.SetActive(false);
                OpenBounsGamePlane(false);
            }
            else if (_iPoolWinMoney > 0)     //是否大奖池------不需要考虑服务器传送的红包类型是否不为0（一定是不为0）
            {
                GameObject go = GameObject.Instantiate<GameObject>(GoGameObj[1]);
                UICommonHelp.SetParent(PanelSecond, go);
                if (GoGameUIPrize != null)
                {
                    Destroy(GoGameUIPrize);
                }
                GoGameUIPrize = go;
                EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("baochi"));
                UICommonHelp.FindChildByName<UILabel>(GoGameUIPrize, "Score_Box/Label_Score").text = AddDotToString(_iPoolWinMoney);
                _iPoolWinMoney = 0;
                Destroy(GoGameUIPrize, 3);
            }
            else if (_dataWinScore / _dataChips[_dataPointNum] >= 40)       //是否大奖
            {
                GameObject go = GameObject.Instantiate<GameObject>(GoGameObj[2]);
                UICommonHelp.SetParent(PanelSecond, go);
                if (GoGameUIPrize != null)
                {
                    Destroy(GoGameUIPrize);
                }
                GoGameUIPrize = go;
                EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("bigwin"));
                Destroy(GoGameUIPrize, 3);

            }
            else if (_iFreeCount <= 0 && isCurrGameFree && UiFreeGameResult != null)    //免费结束界面
            {
                _isGameAuto = false;
                _isGameAutoGuaJi = false;
                BtnAutoCancel.gameObject.SetActive(false);
                if (!UiFreeGameResult.gameObject.activeSelf)
                {
                    UiFreeGameResult.gameObject.SetActive(true);
                    // The callback passed to the summary panel puts the run's total winnings on
                    // the local seat (or just refreshes it when the total is zero). It then clears
                    // the free-spin state and turns the bet buttons back on.
                    UiFreeGameResult.ShowUi(_iFreeAllMoney, () =>
                    {
                        if (_iFreeAllMoney > 0)
                        {
                            players[5].OpenPrizeAnimation(_dataPlayerMoney, _iFreeAllMoney, _iFreeAllMoney / _dataChips[_dataPointNum] >= 40);
                        }
                        else
                        {
                            SetMyInfo(_dataPlayerMoney);
                        }
                        GameUISetLblBank(_dataPlayerMoney);
                        isCurrGameFree = false;         //取消免费状态
                        _iFreeAllMoney = 0;
                        _dataWinScore = 0;
                        GameUISetLblWin(0);
                        UpdateGameUIBtnFuns(_dataPlayerMoney, 0);
                    });
                }
            }

            // During free spins the bank label and seat are left alone here. Free winnings are
            // shown as a running total in the win label and settled when the run ends.
            if (_dataWinScore > 0)   //玩家的赢得分数
            {
                EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("prizeeffect"));
                if (!isCurrGameFree)
                {
                    // The seat animation starts from the money after the win and is told whether
                    // the win reached 40 times the chip, the same rule as the big-win popup.
                    players[5].OpenPrizeAnimation(_dataPlayerMoney, _dataWinScore, _dataWinScore / _dataChips[_dataPointNum] >= 40);
                    GameUISetLblBank(_dataPlayerMoney);
                }
                GameUISetLbWinScore(true, _dataWinScore);
            }
            else
            {
                if (!isCurrGameFree)
                {
                    SetMyInfo(_dataPlayerMoney);
                }
            }
            // While isCurrGameFree is true, GameUISetLblWin shows the accumulated free winnings
            // instead of this round's score.
            GameUISetLblWin(_dataWinScore);
            mGameState = GameState.PLAY_STATE_SHOW_PRIZELINE;
            // The reel view is reset before the per-line win animations start.
            rollLogic.Init();

            for (int i = 0; i < 9; i++)
            {
                if (_byWinLine[i] == 1)          //当前线中奖；
                {
                    byte[] b = new byte[10];
                    Array.Copy(_byLineData, i * 10, b, 0, 10);
                    rollLogic.ShowWinAni(i, b);
                    Lines[i].SetActive(true);    //制线
                }
            }

            if (_dataRedCount > 0)            //红包动画
            {
                // The red-packet animation gets the full result, the per-position values, the
                // count and the current chip value.
                rollLogic.PlayHongBaoAnimation(_dataCurrGameResult, _dataRedPoint, _dataRedCount, _dataChips[_dataPointNum]);
            }

            //  检查特殊图标
            List<Vector3> caiShenPos = rollLogic.GetCaiShenPos(_dataCurrGameResult);      //得到当前的财神位置；
            // Each special icon found on the reels gets its own clone of the effect, starting at
            // that icon's position and tweening toward vCaiShenPos. The energy slider only updates
            // when a tween finishes.
            if (caiShenPos.Count > 0)
            {
                EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("caishenxiao"));
                for (int indexCai = 0; indexCai < caiShenPos.Count; indexCai++)
                {
                    GameObject moveGo = Instantiate(GoCaiShenEffect);
                    UICommonHelp.SetParent(rollLogic.transform.parent.gameObject, moveGo);
                    moveGo.transform.localPosition = caiShenPos[indexCai];
                    MoveTweePos(moveGo, caiShenPos[indexCai], vCaiShenPos);
                }
            }

            // Invoke is called by method name, so renaming PlayLightAnima silently breaks this.
            // StartCallback cancels the pending call if the player starts a new spin first.
            Invoke("PlayLightAnima", DelayTime);        //延时刷新界面状态
        }

        /// <summary>
        /// The end point for the energy effect tweens, in the local space of the reel view's
        /// parent.
        /// </summary>
        Vector3 vCaiShenPos = new Vector3(0, 255, 0);       //财神的初始位置；
        void PlayLightAnima()       //重新启用开始按钮，自动状态下继续转动
        {
            // Cancelling first keeps a second scheduled call from running the same re-enable and
            // auto-spin steps twice.
            CancelInvoke("PlayLightAnima");
            GameUISetLbWinScore(false, 0);
            // Bet buttons come back only when no free spins are left. The start button is shown
            // again and made clickable.
            UpdateGameUIBtnFuns(_dataPlayerMoney, _dataWinScore);
            GameUIEnableBtnStart(true);
            if (_iFreeCount > 0)
            {
                GameUISetLbFreeCount(true, _iFreeCount);
            }
            else
            {
                GameUISetLbFreeCount(false);
            }

            // The auto loop continues here. GameAuto starts the next spin, and the next result
            // eventually leads back through RollOver to this method.
            if (_isGameAutoGuaJi || _isGameAuto)
                GameAuto();
        }

        //玩法钱不够的时候，清空界面所有数据，自动踢出玩家
        public void GameOverLeftRoom()
        {
            // Auto modes are cleared first so nothing schedules another spin while the player is
            // being removed.
            _isGameAutoGuaJi = false;
            _isGameAuto = false;
            string sMsg = "游戏币低于房间游戏币！";
            long bankMoney = CommonBase.MyUserInfo.iBank;
            string bankMsg = string.Empty;
            // The message ending depends on whether the player has money in the bank, so it points
            // either to the bank or to topping up.
            if (bankMoney > 0)
            {
                bankMsg = " 请到保险箱取钱!";
            }
            else
            {
                bankMsg = " 请进行充值操作!";
            }
            sMsg = sMsg + bankMsg;

            CshapTolLua.ShowLblMsgText(sMsg);
            // The same exit packet and quit call as the exit button, sent without asking for
            // confirmation.
            CMD_GM_Client_Exit hbClient = new CMD_GM_Client_Exit();
            hbClient.nUSerID = CommonBase.MyUserInfo.uiUserID;
            hbClient.nDeskStation = 0;
            GameManager.Instance.SendGameData(hbClient, 2000180, (int)ASS_GAME_TYPE.GM_SUB_C_HAND_EXITGAME);
            GameManager.Instance.GameBase_QuitGame();
        }

        //玩家财神动画移动
        void MoveTweePos(GameObject target, Vector3 fromPos, Vector3 toPos)
        {
            // The target must carry a TweenPosition. The GoCaiShenEffect clones do, since they are
            // copies of that template.
            TweenPosition twp = target.GetComponent<TweenPosition>();
            twp.from = fromPos;
            twp.to = toPos;

            twp.ResetToBeginning();
            twp.PlayForward();
            // When the tween finishes, the slider shows the energy at the current chip index,
            // which PlayGame_Result has already updated. Then the clone is removed.
            twp.SetOnFinished(() =>
            {
                GameUISetSdCaiShenVlue(_dataEnergyValue[_dataPointNum]);
                Destroy(target);
            });
            // A fallback that removes the clone after 3 seconds even if the tween never reports
            // that it finished.
            Destroy(target, 3);
        }
        public void GameUIShowLine(int index)
        {
            // Indices from Lines.Length (9) upward are ignored.
            if (index >= Lines.Length)
                return;

            UICommonHelp.SetActiveStatus(true, Lines[index]);
        }

        //界面点击特效之后，界面图标的重置
        public void GameUIHideLines()
        {
            UICommonHelp.SetActiveStatus(false, Lines);
        }

        public void GameUISetBtnStartState(bool isEnable)
        {
            // Shows or hides the start button. GameUIEnableBtnStart below only changes whether it
            // can be clicked.
            UICommonHelp.SetActiveStatus(isEnable, BtnStart);
        }

        public void GameUIEnableBtnStart(bool isEnable)
        {
            // Both enable helpers check for a null button, so they can be called safely before
            // InitUI has finished the lookups.
            if (BtnStart != null)
            {
                UICommonHelp.SetClickStatus(isEnable, BtnStart.gameObject);
            }
        }

        public void GameUIEnableBtnStop(bool isEnable)
        {
            if (BtnAllStop != null)
            {
                UICommonHelp.SetClickStatus(isEnable, BtnAllStop.gameObject);
            }
        }

        //玩家财富
        public void GameUISetLblBank(double v)
        {
            // The value is formatted with GameBase.ParseValue before being written to the label.
            UICommonHelp.SetText(LblBank, GameBase.ParseValue(v), string.Empty, 12);
        }

        void SetMyInfo(long money)
        {
            // Rebuilds the local seat from the cached user info and the given money. Seat 5 is
            // reserved for the local player.
            PlayerInfo mInfo = new PlayerInfo()
            {
                UserId = CommonBase.MyUserInfo.uiUserID,
                UserMoney = money,
                UserName = CommonBase.MyUserInfo.szNickName,
                UserImageNO = CommonBase.MyUserInfo.iImageNO,
                iPhotoFrame = CommonBase.MyUserInfo.iPhotoFrame,
                szGameSign = CommonBase.MyUserInfo.szGameSign,
            };
            players[5].Set(mInfo);
        }


        //玩家财富滚动--适用于免费
        public void GameUISetLblBankRoll(long from, long to)
        {
            // Writes the final value straight to the bank label. The starting value is not used.
            GameUISetLblBank(to);
        }

        public void BetRateUISetLblBankRoll(int winScore)
        {
            // The starting value is the current money minus the given win, and the label ends at
            // the current money.
            GameUISetLblBankRoll(_dataPlayerMoney - winScore, _dataPlayerMoney);
        }

        //设置投注积分
        public void GameUISetLblBetPoint(double v)
        {
            UICommonHelp.SetText(LblBetPoint, GameBase.ParseValue(v), string.Empty, 20);
        }

        //设置全部投注
        public void GameUISetLblBetAll(double v)
        {
            UICommonHelp.SetText(LblBetAll, GameBase.ParseValue(v), string.Empty, 14);
        }

        //设置赢取积分
        public void GameUISetLblWin(double v)
        {
            // During free spins this label always shows the accumulated free winnings, whatever
            // value the caller passes.
            if (isCurrGameFree)
            {
                v = _iFreeAllMoney;
            }
            UICommonHelp.SetText(LblWin, GameBase.ParseValue(v), string.Empty, 15);
        }

        public void GameUISetLblWinRoll(int from, int to = 0)
        {
            // Only the end value is shown.
            UICommonHelp.SetText(LblWin, GameBase.ParseValue(to), string.Empty, 15);
        }

        //设置本次赢分显示
        public void GameUISetLbWinScore(bool state, double v)
        {
            // The whole win box is shown or hidden, and its Animation plays each time it is shown.
            LblWinScore.transform.parent.gameObject.SetActive(state);
            if (state) { LblWinScore.transform.parent.gameObject.GetComponent<Animation>().Play(); }

            UICommonHelp.SetText(LblWinScore, GameBase.ParseValue(v), string.Empty, 26);
        }

        //设置财神能量条
        public void GameUISetSdCaiShenVlue(int v)
        {
            // Multiplying by 1f forces float division. For example, energy 33 with a maximum of 66
            // fills the bar to 0.5. With integer division the bar would only ever be 0 or 1.
            SdCaiShenVlue.value = v * 1f / _dataMaxEnergyValue;
        }

        //设置免费次数
        public void GameUISetLbFreeCount(bool isEnable, int v = 0)
        {
            // The count label is only updated when the box is shown. Hiding the box leaves the old
            // text in place.
            if (isEnable) { LbFreeCount.text = v.ToString(); }
            UICommonHelp.SetActiveStatus(isEnable, GoFreeCount);
        }

        //奖池界面显示
        public void GameUIHidePoolPrize()
        {
            // Hides the pool light effect. It is called before every spin and in GameUIResetGame.
            UICommonHelp.SetActiveStatus(false, GoBigCaiJinFlash);
        }
        #endregion

        #region 玩家状态的切换
        public void GameUISetBetScoreMinusStatus(bool isEnable)
        {
            // The three bet-button setters each turn a flag into the Normal or Disabled state,
            // which SetBtnEnableStatus also shows as a background tint.
            if (isEnable)
            {
                SetBtnEnableStatus(UIButtonColor.State.Normal, BtnBetScoreMinus);
            }
            else
            {
                SetBtnEnableStatus(UIButtonColor.State.Disabled, BtnBetScoreMinus);
            }
        }
        public void GameUISetBetScoreAddStatus(bool isEnable)
        {
            if (isEnable)
            {
                SetBtnEnableStatus(UIButtonColor.State.Normal, BtnBetScoreAdd);
            }
            else
            {
                SetBtnEnableStatus(UIButtonColor.State.Disabled, BtnBetScoreAdd);
            }
        }

        public void GameUISetBetBetterStatus(bool isEnable)
        {
            if (isEnable)
            {
                SetBtnEnableStatus(UIButtonColor.State.Normal, BtnBetterNote);
            }
            else
            {
                SetBtnEnableStatus(UIButtonColor.State.Disabled, BtnBetterNote);
            }
        }

        //特殊图标显示状态（变彩）
        public void GameUISetSideRayState(bool state)
        {
            GoGameSpecialPrize.SetActive(state);
        }
        #endregion
        #region 界面滚轮状态重置
        //第一次进入界面的时候
        public void SetAllResult(bool isGrey, params byte[] result)
        {
            // Normally only the first min(result length, 15) icons are set. Grey mode always walks
            // all 15 icons and ignores the result.
            int _len = Mathf.Min(result.Length, Items.Length);
            if (isGrey)
            {
                _len = Items.Length;
            }
            // All icon objects are switched on first, so an icon hidden by an earlier effect comes
            // back before its sprite is set.
            UICommonHelp.SetActiveStatus(true, Items);
            for (int i = 0; i < _len; i++)
            {
                GameObject go = Items[i];
                if (go != null)
                {
                    Transform t = UICommonHelp.FindChildByName<Transform>(go.gameObject, "Icon");
                    if (t)
                    {
                        UISprite spr = t.GetComponent<UISprite>();
                        if (!isGrey)
                        {
                            // Each result byte is used as an index into EIconName, and the enum
                            // name doubles as the sprite name.
                            EIconName item = CommonHelp.GetEnumTypeByIndex<EIconName>(result[i]);
                            UICommonHelp.SetIcon(spr, item.ToString());
                        }
                        else if (!spr.spriteName.Contains("Grey"))
                        {
                            UICommonHelp.SetIcon(spr, spr.spriteName + "Grey");                 //置为灰色图标
                        }
                    }
                }
            }
        }

        //关于游戏界面按钮的互动事件的绑定；
        public void GameUIResetGame()       //转动之前布局；
        {
            // Restores the pre-spin layout: lines hidden, start shown and clickable, bet buttons
            // on, pool light off. Station handlers call UpdateGameUIBtnFuns afterwards to switch
            // the bet buttons off again during free spins.
            GameUIHideLines();
            GameUISetBtnStartState(true);
            GameUIEnableBtnStart(true);
            GameUISetBetScoreMinusStatus(true);
            GameUISetBetScoreAddStatus(true);
            GameUISetBetBetterStatus(true);
            GameUIHidePoolPrize();
        }
        #endregion
        #region 界面按钮响应
        /// <summary>
        /// Shared with Update: the press time and the pending-hold flag decide whether a release
        /// counts as a tap.
        /// </summary>
        private float pressTime = 0f;
        private bool isChooseAudo = false;
        void OnBtnStartCallback(GameObject go, bool _flag) //按下的时候
        {
            // Examples: releasing after 0.4 seconds disables the start button and starts one spin.
            // Releasing after 1.2 seconds does nothing more, because Update has already opened the
            // auto list.
            if (_flag)
            {
                pressTime = Time.time;
                isChooseAudo = true;
            }
            else
            {
                if ((Time.time - pressTime) < 1)
                {
                    EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("bell"));
                    GameUIEnableBtnStart(false);
                    StartCoroutine(StartCallback(false));
                }
                pressTime = 0f;
                isChooseAudo = false;
            }

        }

        /// <summary>
        /// The stop button is disabled before the reels are forced to stop, so the force-stop runs
        /// only once.
        /// </summary>
        void OnBtnStopCallback()
        {
            EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("bell"));
            GameUIEnableBtnStop(false);
            AllStopCallback();
        }


        void OnBtnBetBetterNoteCallback()
        {
            EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("bell"));
            // Jumps straight to the highest chip index. Both labels show line count times chip,
            // for example 1 line times 500 gives 500. Unlike the add and minus buttons, this does
            // not refresh the energy slider.
            _dataPointNum = _dataPointMax;
            GameUISetLblBetPoint(_dataLineCount * _dataChips[_dataPointNum]);
            GameUISetLblBetAll(_dataLineCount * _dataChips[_dataPointNum]);
            UpdateGameStatusByMoney();
        }
        void OnBtnBetPointAddCallback()
        {
            EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("bell"));
            // Wraps from the top back to the bottom. With indices 0 to 4, pressing add on 4 gives
            // 0.
            _dataPointNum++;
            if (_dataPointNum > _dataPointMax)
            {
                _dataPointNum = _dataPointMin;
            }
            GameUISetLblBetPoint(_dataLineCount * _dataChips[_dataPointNum]);
            GameUISetLblBetAll(_dataLineCount * _dataChips[_dataPointNum]);
            GameUISetSdCaiShenVlue(_dataEnergyValue[_dataPointNum]);
            UpdateGameStatusByMoney();
        }
        void OnBtnBetPointMinusCallback()
        {
            EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("bell"));
            // Wraps from the bottom to the top. With indices 0 to 4, pressing minus on 0 gives 4.
            _dataPointNum--;
            if (_dataPointNum < _dataPointMin)
            {
                _dataPointNum = _dataPointMax;
            }
            GameUISetLblBetPoint(_dataLineCount * _dataChips[_dataPointNum]);
            GameUISetLblBetAll(_dataLineCount * _dataChips[_dataPointNum]);
            GameUISetSdCaiShenVlue(_dataEnergyValue[_dataPointNum]);
            UpdateGameStatusByMoney();
        }

        void OnBtnBaoChiCallback()
        {
            // The record list opens only if it is hidden, and is filled from the records cached by
            // ReSetBaoChiData and NoteBaoChiData.
            if (UiBaoChiList != null && !UiBaoChiList.gameObject.activeSelf)
            {
                UiBaoChiList.gameObject.SetActive(true);
                UiBaoChiList.ShowUi(baoChiList);
            }
        }
        void OnBtnPlayerInfoCallback(GameObject gameName)
        {
            // Seat objects are named Player_0 to Player_5, so the last character is the seat
            // index. This needs seat numbers to stay single digits.
            string _num = gameName.name.Substring(gameName.name.Length - 1, 1);
            int num = int.Parse(_num);
            PlayerInfo _pInfo = players[num].GetPlayerInfo();
            // Empty seats carry a UserId of -1, so clicking them opens nothing.
            if (_pInfo.UserId > 0)
            {
                UiPlayerInfo.gameObject.SetActive(true);
                UiPlayerInfo.Show(_pInfo);
            }
        }

        void OnBtnBankCallback()
        {
            EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("bell"));
            // When a phone must be bound first, only a message is shown. Otherwise the bank opens
            // and a refresh event goes out with 1 or -1, depending on the transfer flag.
            if (ConfigStatic.StaticData.IsNeedBindBank)
            {
                CshapTolLua.ShowLblMsgText("请先绑定手机，再进入仓库进行操作！");
            }
            else {
                CshapTolLua.OpenBank();
                bool isReal = CommonBase.IsShowBankTransfer;
                EventManager.Instance.Excute(HallUIMsgDefine.UiToLogicBankRefresh, new EventParams(isReal ? 1 : -1));
            }
        }

        void OnBtnSettingCallback()
        {
            EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("bell"));
            CshapTolLua.OpenGameSet();
        }

        void OnBtnMenuCallback()
        {
            // Uses y = 300 as the dividing line. Below it the menu slides from 180 to 576, and
            // otherwise it slides back down to 180.
            if (TwpMenu.transform.localPosition.y < 300)
            {
                TwpMenu.from = new Vector3(587, 180, 0);
                TwpMenu.to = new Vector3(587, 576, 0);
                TwpMenu.enabled = true;

                TwpMenu.ResetToBeginning();
                TwpMenu.PlayForward();
            }
            else
            {
                TwpMenu.from = new Vector3(587, 576, 0);
                TwpMenu.to = new Vector3(587, 180, 0);
                TwpMenu.enabled = true;

                TwpMenu.ResetToBeginning();
                TwpMenu.PlayForward();
            }
        }
        void OnBtnAutoListCallback()
        {
            // Opens only when the box is below y = -100, meaning it is hidden. The box collider is
            // turned on so that tapping the box hides it again.
            if (TwpAuto.transform.localPosition.y < -100)
            {
                BtnAutoHide.GetComponent<Collider>().enabled = true;
                TwpAuto.from = new Vector3(0, -290, 0);
                TwpAuto.to = new Vector3(0, 0, 0);
                TwpAuto.enabled = true;

                TwpAuto.ResetToBeginning();
                TwpAuto.PlayForward();
            }
        }
        void OnBtnHelpCallback()
        {
            EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("bell"));
            if (UiHelp)
            {
                UiHelp.gameObject.SetActive(true);
                UiHelp.Show();
            }
        }

        void OnBtnChatCallback()
        {
            EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("bell"));
            CshapTolLua.OpenChat();
            if (GoRedDot)
            {
                GoRedDot.SetActive(false);
            }
        }

        void OnBtnAutoCallback(int iAuto)
        {
            EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("bell"));
            // The list is closed before the mode is set. If the reels are moving, the spin is not
            // started here, and PlayLightAnima picks the mode up after RollOver.
            OnBtnAutoHideCallback();
            switch (iAuto)
            {
                case 0:
                    _isGameAuto = true;
                    _isGameAutoGuaJi = false;
                    BtnAutoCancel.gameObject.SetActive(true);
                    if (mGameState != GameState.PLAY_STATE_ROLL)
                        GameAuto();
                    break;
                case 1:
                    _isGameAuto = false;
                    _isGameAutoGuaJi = true;
                    BtnAutoCancel.gameObject.SetActive(true);
                    if (mGameState != GameState.PLAY_STATE_ROLL)
                        GameAuto();
                    break;
            }
        }

        public void OnBtnAutoCancelCallback()
        {
            EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("bell"));
            // Only the flags are cleared. A spin already running finishes normally, and
            // PlayLightAnima simply stops continuing the loop.
            _isGameAuto = false;
            _isGameAutoGuaJi = false;
            BtnAutoCancel.gameObject.SetActive(false);
        }

        public void OnBtnAutoHideCallback()
        {
            // The opposite of opening the list: the box slides from 0 to -290 and its collider is
            // turned off. It is called before every spin, so the list never stays open during a
            // spin.
            if (TwpAuto.transform.localPosition.y > -100)
            {
                BtnAutoHide.GetComponent<Collider>().enabled = false;
                TwpAuto.from = new Vector3(0, 0, 0);
                TwpAuto.to = new Vector3(0, -290, 0);
                TwpAuto.enabled = true;

                TwpAuto.ResetToBeginning();
                TwpAuto.PlayForward();
            }
        }
        void OnBtnExitCallback()
        {
            EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("bell"));
            string _info = string.Empty;
            // The confirmation text depends on the current game state. The callback passed to the
            // message box sends the same exit packet as GameOverLeftRoom and then quits.
            if (mGameState != GameState.PLAY_STATE_ROLL)
            {
                _info = "正在游戏中，您确定要退出游戏吗？";
            }
            else
            {
                _info = "您确定要直接退出游戏吗？";
            }
            CshapTolLua.ShowMessageBox(_info, () =>
            {

                CMD_GM_Client_Exit hbClient = new CMD_GM_Client_Exit();
                hbClient.nUSerID = CommonBase.MyUserInfo.uiUserID;
                hbClient.nDeskStation = 0;
                GameManager.Instance.SendGameData(hbClient, 2000180, (int)ASS_GAME_TYPE.GM_SUB_C_HAND_EXITGAME);
                GameManager.Instance.GameBase_QuitGame();
            });
        }
        #endregion
        #region 玩家信息的获取
        //其他玩家中大奖时，播放该玩家的中奖动画
        public void AllUserOpen(byte[] dataMsg)
        {
            // Broadcasts about the local player or with no positive win are ignored. The local
            // player's wins are animated from RollOver.
            if (IsMatchLength<CMD_GM_BigWin_Board>(dataMsg))
            {
                CMD_GM_BigWin_Board bigWinBoard = DataParse.BytesToStruct<CMD_GM_BigWin_Board>(dataMsg);

                if (bigWinBoard.uUserId == CommonBase.MyUserInfo.uiUserID || bigWinBoard.iWinMoney <= 0)
                    return;
                // Every seat whose stored user matches the id plays the animation. The big-prize
                // flag comes from the packet, not from the 40-times rule.
                for (int i = 0; i < players.Length; i++)
                {
                    if (players[i].RateUserId((int)bigWinBoard.uUserId))
                    {
                        players[i].OpenPrizeAnimation(bigWinBoard.iPlayerMoney, bigWinBoard.iWinMoney, bigWinBoard.cbBigPrize == 1);
                    }
                }
            }
        }

        //添加玩家信息，已存在则不处理
        public void InsertPlayer(SUserBaseInfo userInfo)
        {
            int index = -1;
            // Only seats 0–4 are searched, because seat 5 is the local player. A user who is
            // already seated is ignored.
            for (int i = 0; i < 5; i++)//检查玩家是否之前存在玩家信息中
            {
                PlayerInfo item = players[i].GetPlayerInfo();
                int id = item.UserId;
                if (id == userInfo.uiUserID)
                {
                    return;
                }
            }

            // The first seat with a UserId of 0 or less is filled. If all five are taken, the new
            // user is not shown.
            for (int i = 0; i < 5; i++)
            {
                PlayerInfo item = players[i].GetPlayerInfo();
                int id = item.UserId;
                if (id <= 0)
                {
                    index = i;
                    break;
                }
            }
            if (index >= 0)
            {
                PlayerInfo info = new PlayerInfo()
                {
                    UserId = userInfo.uiUserID,
                    UserMoney = userInfo.iMoney,
                    UserName = userInfo.szNickName,
                    UserImageNO = userInfo.iImageNO,
                    iPhotoFrame = userInfo.iPhotoFrame,
                    szGameSign = userInfo.szGameSign,
                };
                players[index].Set(info);
            }
        }

        //如果存在玩家信息中，就删除
        public void RemovePlayer(SUserBaseInfo userInfo)
        {
            int index = -1;
            // The matching seat is reset to a placeholder with UserId -1, which the click handler
            // and InsertPlayer treat as empty.
            for (int i = 0; i < 5; i++)
            {
                PlayerInfo item = players[i].GetPlayerInfo();
                if (item.UserId == userInfo.uiUserID)
                {
                    index = i;
                    break;
                }
            }
            if (index >= 0)
            {
                PlayerInfo info = new PlayerInfo()
                {
                    UserId = -1
                };
                players[index].Set(info);
            }
        }

        //玩家的用户信息更新
        public void UpDatePlayerInfo()
        {
            List<SUserBaseInfo> playerList = GameManager.Instance.UserBaseInfo;
            int index = 0;
            SUserBaseInfo temp = new SUserBaseInfo();
            // With more than five users, the list is shuffled by swapping each position with a
            // random one, so different users can fill the five seats on each refresh.
            if (playerList.Count > 5)
            {
                for (int j = 0; j < playerList.Count; j++)
                {
                    index = UnityEngine.Random.Range(0, playerList.Count); //替换玩家
                    if (index != j)
                    {
                        temp = playerList[j];
                        playerList[j] = playerList[index];
                        playerList[index] = temp;
                    }
                }
            }

            List<PlayerInfo> _uInfo = new List<PlayerInfo>();
            for (int i = 0; i < playerList.Count; i++)
            {
                // The local player is left out here because seat 5 is always set from the cached
                // user info.
                if (playerList[i].uiUserID == CommonBase.MyUserInfo.uiUserID)
                {
                    continue;//突出自己，在其他位置不显示自己
                }
                else
                {
                    PlayerInfo info = new PlayerInfo()
                    {
                        UserId = playerList[i].uiUserID,
                        UserMoney = playerList[i].iMoney,
                        UserName = playerList[i].szNickName,
                        UserImageNO = playerList[i].iImageNO,
                        iPhotoFrame = playerList[i].iPhotoFrame,
                        szGameSign = playerList[i].szGameSign,
                    };

                    PlayerInfo user = _uInfo.Find(item =>
                    {
                        return (item).UserId == playerList[i].uiUserID;
                    });

                    if (user.UserId == playerList[i].uiUserID)
                    {
                        _uInfo.Remove(info);
                        _uInfo.Add(info);
                    }
                    else
                    {
                        _uInfo.Add(info);
                    }
                }
            }
            // Seats 0–4 are filled in list order, and seats with no user get the -1 placeholder,
            // so users who left are removed.
            for (int i = 0; i < 5; i++)
            {
                if (i < _uInfo.Count)
                {
                    players[i].Set(_uInfo[i]);
                }
                else
                {
                    PlayerInfo data = new PlayerInfo();
                    data.UserId = -1;//占位用户
                    players[i].Set(data);
                }
            }

            long allMoney = _dataPlayerMoney;
            // During free spins the cached money already includes the free winnings, so the seat
            // shows money minus the free total. For example, 10000 minus 1500 shows 8500.
            if (_iFreeCount > 0)
                allMoney -= _iFreeAllMoney;//得到玩家当前的数据；
            PlayerInfo info1 = new PlayerInfo()
            {
                UserId = CommonBase.MyUserInfo.uiUserID,
                UserMoney = allMoney,
                UserName = CommonBase.MyUserInfo.szNickName,
                UserImageNO = CommonBase.MyUserInfo.iImageNO,
                iPhotoFrame = CommonBase.MyUserInfo.iPhotoFrame,
                szGameSign = CommonBase.MyUserInfo.szGameSign,
            };
            players[5].Set(info1);
        }


        #endregion
        #region 奖池界面数据接受
        /// <summary>
        /// 保存奖池信息
        /// </summary>
        /// <param name="dataMsg"></param>
        public void ReSetBaoChiData(byte[] dataMsg)
        {
            baoChiList.Clear();
            // The first byte is the record count, and fixed-size records follow from offset 1.
            // With a record length of 40, record 2 starts at byte 81.
            int iCount = dataMsg[0];
            int len = DataParse.GetStructLength<PoolRecordItem>();
            for (int i = 0; i < iCount; i++)                    //遍历这些数据
            {
                byte[] b = new byte[len];
                Array.Copy(dataMsg, i * len + 1, b, 0, len);
                if (IsMatchLength<PoolRecordItem>(b))
                {
                    PoolRecordItem item = DataParse.BytesToStruct<PoolRecordItem>(b);
                    BaoChiInfo bItem = new BaoChiInfo()
                    {
                        DataTime = new string(Encoding.ASCII.GetChars(item.sTime)),
                        UserName = CommonManager.ByteArrayToString(item.sNiChen),
                        WinMoney = item.iMoney.ToString()
                    };
                    baoChiList.Add(bItem);
                }
            }
        }

        public void NoteBaoChiData(byte[] dataMsg)
        {
            if (IsMatchLength<BigPoolData>(dataMsg))                    //查找某个玩家的大奖信息
            {
                BigPoolData item = DataParse.BytesToStruct<BigPoolData>(dataMsg);
                // A pool win is only recorded if the winner can be found in GameManager's user
                // list. The time is taken from the local clock when the packet arrives.
                SUserBaseInfo userInfo = GameManager.Instance.GetUserItemInfoById(item.uUserId);
                if (userInfo != null)
                {
                    BaoChiInfo info = new BaoChiInfo
                    {
                        DataTime = System.DateTime.Now.ToString(),
                        UserName = userInfo.szNickName,
                        WinMoney = item.iWinMoney.ToString()
                    };
                    // The list keeps at most 10 entries. The oldest is dropped before a new one is
                    // added.
                    if (baoChiList.Count >= 10)
                    {
                        baoChiList.RemoveAt(0);
                    }
                    baoChiList.Add(info);
                    if (UiBaoChiList != null && UiBaoChiList.gameObject.activeSelf)
                    {
                        UiBaoChiList.UpdateUI(baoChiList);          //奖池子物体界面更新
                    }
                }
            }
        }
        #endregion

        #region 关于数据获取的判别和传递
        void UpdateGameStatusByMoney()
        {
            // Any stake change turns both auto modes off and hides their cancel button, so auto
            // play always runs at the stake it started with.
            UpdateGameUIBtnFuns(_dataPlayerMoney, 0);
            _isGameAutoGuaJi = false;
            _isGameAuto = false;
            BtnAutoCancel.gameObject.SetActive(false);
        }



        IEnumerator StartCallback(bool isAuto = false)               //开始按钮
        {
            // Cancelling a pending PlayLightAnima keeps it from re-enabling the start button or
            // starting an extra auto spin while this spin's request is in flight.
            if (IsInvoking("PlayLightAnima"))
            {
                CancelInvoke("PlayLightAnima");
            }
            OnBtnAutoHideCallback();
            GameUIHidePoolPrize();
            GameUISetBetScoreMinusStatus(false);
            GameUISetBetScoreAddStatus(false);
            GameUISetBetBetterStatus(false);

            // A win from the previous ordinary round is cleared before the new spin. During free
            // spins it is kept so the totals stay on screen.
            if (_dataWinScore > 0 && _iFreeCount <= 0)
            {
                _dataWinScore = 0;
                GameUISetLblBank(_dataPlayerMoney);
                GameUISetLblWin(0);
            }

            if (isAuto)
            {
                // Only auto spins wait one second, which leaves a gap between rounds. Manual spins
                // continue without pausing.
                yield return new WaitForSeconds(1f);//延时1秒重置
            }
            GameUIHideLines();

            /// 金额判断
            long tempdataPlayerMoney = _dataPlayerMoney - _dataChips[_dataPointNum] * _dataLineCount;     //当前的积分减去投注得到的值；
            if (tempdataPlayerMoney >= 0 || _iFreeCount > 0)                         //剩下的金额大于0 或者大于免费线数  发送（玩家的转动请求）
            {
                CMD_GM_PlayGame dataParam = new CMD_GM_PlayGame()
                {
                    nLineCount = _dataLineCount,
                    nPlayerBet = (int)_dataChips[_dataPointNum]
                };
                // The request carries only the line count and the chip value, cast to int.
                GameManager.Instance.SendGameData(dataParam, 2000180, (int)ASS_GAME_TYPE.GM_SUB_C_PLAY);
            }
            else
            {
                long bankMoney = CommonBase.MyUserInfo.iBank;
                string tip = string.Empty;
                if (bankMoney > 0)
                {
                    tip = " 您的金币不足,请到保险箱取钱!";
                }
                else
                {
                    tip = " 您的金币不足,请进行充值操作!";
                }

                // If the money is too low, the start button is re-enabled, a message is shown,
                // auto play stops and the bet buttons are refreshed. No request is sent.
                GameUIEnableBtnStart(true);
                CshapTolLua.ShowMessageBox(tip);

                _isGameAutoGuaJi = false;
                _isGameAuto = false;
                BtnAutoCancel.gameObject.SetActive(false);
                UpdateGameUIBtnFuns(_dataPlayerMoney, _dataWinScore);
            }
        }

        //免费状态下禁用按钮
        void UpdateGameUIBtnFuns(long money, long winScore)
        {
            // 免费
            if (_iFreeCount <= 0 && !isCurrGameFree)    //如果没有免费旋转的机会；且不是免费状态下的数据接受；
            {
                GameUISetBetScoreMinusStatus(true);
                GameUISetBetScoreAddStatus(true);
                GameUISetBetBetterStatus(true);
            }
            else
            {
                GameUISetBetScoreMinusStatus(false);
                GameUISetBetScoreAddStatus(false);
                GameUISetBetBetterStatus(false);
            }

            GameUISetBtnStartState(true);
        }

        void AllStopCallback()         //所有停止--当按下停止按键之后；所有的物体都要停下；
        {
            // A manual stop cancels the delayed stop that early-stop auto scheduled, so the reel
            // view is not told to stop twice.
            if (IsInvoking("AllStopCallback"))
            {
                CancelInvoke("AllStopCallback");
            }
            rollLogic.QuitStop();
        }

        //自动转动
        void GameAuto()
        {
            // Does nothing unless one of the auto flags is set. Otherwise it disables the start
            // button and runs the delayed form of StartCallback.
            if (_isGameAuto || _isGameAutoGuaJi)
            {
                GameUIEnableBtnStart(false);
                StartCoroutine(StartCallback(true));
            }
        }

        /// <summary>
        /// 检查特殊图标
        /// </summary>
        /// <param name="prizeResult"></param>
        private bool CheckSpecialPrize(byte[] prizeResult)
        {
            // Column 2 is read from indices 1, 6 and 11, and column 3 from 2, 7 and 12. Returns
            // true as soon as any one special id appears in both columns. For example, id 10 at
            // index 6 and at index 12 gives true.
            byte[] secondColumn = new byte[3];
            byte[] thirdColumn = new byte[3];
            for (int i = 0; i < 3; i++)
            {
                secondColumn[i] = prizeResult[5 * i + 1];
                thirdColumn[i] = prizeResult[5 * i + 2];
            }
            for (int j = 0; j < this.iSpecialIconIdex.Length; j++)
            {
                bool inSecondColumn = false;
                bool inThirdColumn = false;
                for (int k = 0; k < 3; k++)
                {
                    if (secondColumn[k] == this.iSpecialIconIdex[j])
                    {
                        inSecondColumn = true;
                    }
                }
                for (int l = 0; l < 3; l++)
                {
                    if (thirdColumn[l] == this.iSpecialIconIdex[j])
                    {
                        inThirdColumn = true;
                    }
                }
                if (inSecondColumn && inThirdColumn)
                {
                    return true;
                }
            }
            return false;
        }
        #endregion

        #region 图标UI状态转移（最重要）的核心是：接受到的数据-->完成图标的转动-->播放各种粒子系统--->实现界面状态的转移（为下次重新转动做准备）

        /// <summary>
        /// 朝向界面的第一次数据的获取
        /// </summary>
        /// <param name="dataMsg"></param>
        public void GameStation_Play(byte[] dataMsg)                    //第一次服务器传递的信息
        {
            // Restores a running game when the player joins. Every cached value is replaced from
            // the packet before any label is drawn.
            if (IsMatchLength<CMD_GM_Station_Play>(dataMsg))
            {
                CMD_GM_Station_Play gameData = DataParse.BytesToStruct<CMD_GM_Station_Play>(dataMsg);
                _dataMaxEnergyValue = gameData.iMaxEnergyValue;
                _dataLineCount = gameData.nBetLineCount;
                _dataPlayerMoney = gameData.nPlayerMoney;
                _dataWinScore = gameData.nWinScore;
                _iFreeAllMoney = gameData.nFreeMoney;
                _iFreeCount = gameData.nFreeCount;

                Array.Copy(gameData.byGameResult, _dataCurrGameResult, _dataCurrGameResult.Length);                 //最初的十五个数据；
                Array.Copy(gameData.iEnergyValue, _dataEnergyValue, _dataEnergyValue.Length);
                int[] NoteChip = new int[10];
                Array.Copy(gameData.NoteChip, NoteChip, NoteChip.Length);
                // The chip index is set to the chip that equals the player's bet. If no chip
                // matches, the index keeps its old value.
                for (int i = 0; i < NoteChip.Length; ++i)
                {
                    _dataChips[i] = NoteChip[i];
                    // The stake index is set to the chip that equals the player's current bet. If
                    // no chip matches, the index keeps its old value, at most the last chip sent.
                    if (_dataChips[i] == gameData.nPlayerBet)
                    {
                        _dataPointNum = i;
                    }
                }
                if (_iFreeCount > 0)
                {
                    GameUISetLbFreeCount(true, _iFreeCount);
                }

                PoolPlaneRefresh(gameData.PoolMoney);           //接受到的数据调出大奖池的显示
                _dataPointMin = 0;
                // With a chip count of 5 the top index is 4, so the default index 9 drops to 4. A
                // count of 0 or less clamps to 0.
                _dataPointMax = Mathf.Clamp(gameData.NoteChipCount - 1, 0, _dataChips.Length - 1);      //最大筹码索引
                _dataPointNum = Mathf.Min(_dataPointNum, _dataPointMax);
                /*当前玩家的赌注信息*/
                GameUISetLblBetPoint(_dataLineCount * _dataChips[_dataPointNum]);   //设置筹码和设置投注额-----都需要乘以线数
                GameUISetLblBetAll(_dataLineCount * _dataChips[_dataPointNum]);                         //投注额=筹码*线数；
                SetAllResult(false, _dataCurrGameResult);
                // The bank label leaves out free winnings that have not been settled yet, matching
                // what UpDatePlayerInfo shows on the local seat.
                GameUISetLblBank(_dataPlayerMoney - _iFreeAllMoney);                    //玩家财富
                GameUISetLblWin(_dataWinScore);                                 //赢得分数
                /* - - - - - - - - - - - - */
                GameUIResetGame();                  //重置界面（置空线，状态改变）；
                InstanceRollgic(_dataCurrGameResult);                  // 实例游戏滚轮图标及中心点；
                UpdateGameUIBtnFuns(_dataPlayerMoney, _dataWinScore);//根据传递过来的信息，后台界面按钮操作；
                GameUISetSdCaiShenVlue(_dataEnergyValue[_dataPointNum]);//财神值，设置能量条；
                UpDatePlayerInfo();                 //玩家的用户信息更新；
            }
        }
        #endregion

        #region 图标UI状态转移（最重要）的核心是：接受到的数据-->完成图标的转动-->播放各种粒子系统--->实现界面状态的转移（为下次重新转动做准备）
        //打开彩金界面；
        public void GameStation_BounsGame(byte[] dataMsg)               //第二次服务器传递的信息
        {
            // Used when the player joins during a bonus round. It restores the same values as the
            // play-state packet, plus the bonus score and collected count, and then reopens the
            // bonus panel with the server's points.
            if (IsMatchLength<CMD_GM_Station_Bonus>(dataMsg))
            {
                CMD_GM_Station_Bonus gameData = DataParse.BytesToStruct<CMD_GM_Station_Bonus>(dataMsg);
                _dataMaxEnergyValue = gameData.iMaxEnergyValue;
                _dataLineCount = gameData.nBetLineCount;
                _dataPlayerMoney = gameData.nPlayerMoney;
                _datBounsScore = gameData.nPlayerBonusScore;        //奖池金额
                _iFreeAllMoney = gameData.nFreeMoney;
                _iFreeCount = gameData.nFreeCount;
                _iBonusRowIndex = gameData.nCurBonusCount;          //彩金行数；

                Array.Copy(gameData.byGameResult, _dataCurrGameResult, _dataCurrGameResult.Length);
                Array.Copy(gameData.iEnergyValue, _dataEnergyValue, _dataEnergyValue.Length);

                int[] NoteChip = new int[10];
                Array.Copy(gameData.NoteChip, NoteChip, NoteChip.Length);       //赌注大小；
                for (int i = 0; i < NoteChip.Length; ++i)
                {
                    _dataChips[i] = NoteChip[i];
                    if (_dataChips[i] == gameData.nPlayerBet)
                    {
                        _dataPointNum = i;
                    }
                }

                PoolPlaneRefresh(gameData.PoolMoney);
                _dataPointMin = 0;
                _dataPointMax = Mathf.Clamp(gameData.NoteChipCount - 1, 0, _dataChips.Length - 1);
                _dataPointNum = Mathf.Min(_dataPointNum, _dataPointMax);

                GameUISetLblBetPoint(_dataLineCount * _dataChips[_dataPointNum]);
                GameUISetLblBetAll(_dataLineCount * _dataChips[_dataPointNum]);
                GameUISetSdCaiShenVlue(_dataEnergyValue[_dataPointNum]);      //接受的图标信息

                SetAllResult(false, _dataCurrGameResult);
                GameUISetLblBank(_dataPlayerMoney);
                GameUIResetGame();
                InstanceRollgic(_dataCurrGameResult);
                // Passing true makes the panel resume with _iBonusRowIndex and _datBounsScore
                // rather than starting a new round.
                OpenBounsGamePlane(true, gameData.nBonusPoint);
                UpDatePlayerInfo();
            }
        }
        #endregion
        #region 图标UI状态转移（最重要）的核心是：接受到的数据-->完成图标的转动-->播放各种粒子系统--->实现界面状态的转移（为下次重新转动做准备）

        /// 检查通讯数据包长度（T类型结构的长度）
        private bool IsMatchLength<T>(byte[] dataMsg)
        {
            int length = DataParse.GetStructLength<T>();
            // Only an exact byte match passes. Otherwise the handler logs both sizes and parses
            // nothing, so a struct layout that differs from the server's silently drops every
            // packet of that type.
            if (length != dataMsg.Length)
            {
                Debug.LogError("len not match! clent=" + length + " server=" + dataMsg.Length);
                return false;
            }
            return true;
        }

        public void InstanceRollgic(byte[] prize)
        {
            // Hands the reels their initial symbols when the player joins, with no spin animation.
            rollLogic.SetInitPrize(prize);          //第一次进入界面的时候摇杆初始化；
        }

        #endregion
        #region 图标UI状态转移（最重要）的核心是：接受到的数据-->完成图标的转动-->播放各种粒子系统--->实现界面状态的转移（为下次重新转动做准备）
        //第二次接受数据（普通转动结果数据）；
        public void PlayGame_Result(byte[] dataMsg)//点击开始按钮之后接受的数据；
        {
            if (IsMatchLength<CMD_GM_PlayRollResult>(dataMsg))
            {
                CMD_GM_PlayRollResult hbRollResult = DataParse.BytesToStruct<CMD_GM_PlayRollResult>(dataMsg);
                // This must be worked out before the free count changes below, so that it
                // describes the spin that produced this result.
                isCurrGameFree = _iFreeCount > 0;            //是否免费
                _dataWinScore = hbRollResult.nTotalWinScore;        //赢分；
                _dataPlayerMoney = hbRollResult.nPlayerMoney;       //玩家财富；
                _dataRedCount = hbRollResult.cbRedCount;            //红包个数；
                // One free spin is used up, if there was one. Example: 3 before, 2 after this
                // spin. If the server reports 5, the award is 5 − 2 = 3 and the count becomes 5.
                // With no free spins and 0 reported, the award is 0.
                _iFreeCount -= _iFreeCount > 0 ? 1 : 0;
                _iFreePrizeCount = hbRollResult.iFreeCount - _iFreeCount;
                _iFreeCount = hbRollResult.iFreeCount;
                _isBigPool = hbRollResult.cbBigPool == 1;          //大奖池
                _isGoldMedel = hbRollResult.cbGoldMedel == 1;      //奖励文字
                Array.Clear(_byWinLine, 0, _byWinLine.Length);
                Array.Copy(hbRollResult.byWinLine, _byWinLine, _byWinLine.Length);
                Array.Clear(_byLineData, 0, _byLineData.Length);
                Array.Copy(hbRollResult.byLineData, _byLineData, _byLineData.Length);
                Array.Clear(_nLineWinScore, 0, _nLineWinScore.Length);
                Array.Copy(hbRollResult.nLineWinScore, _nLineWinScore, _nLineWinScore.Length);
                Array.Copy(hbRollResult.byGameResult, _dataCurrGameResult, _dataCurrGameResult.Length);
                Array.Copy(hbRollResult.cbRedPoint, _dataRedPoint, _dataRedPoint.Length);
                _iFreeAllMoney = hbRollResult.iFreeWinMoney;     //免费总金额
                // The server's energy total replaces only the entry for the current chip index.
                _dataEnergyValue[_dataPointNum] = hbRollResult.iTotalEnergyValue;
                _datBounsScore = 0;
                _iPoolWinMoney = hbRollResult.iPoolWinMoney;
                if (hbRollResult.cbBonus > 0)                   //有彩金
                {
                    // A bonus takes one full bar off the energy. For example, 70 minus 66 leaves
                    // 4, which the slider shows after the effect tweens finish.
                    _dataEnergyValue[_dataPointNum] -= _dataMaxEnergyValue;
                    _isBonus = true;
                    _isGameAutoGuaJi = false;
                    _isGameAuto = false;
                }
                else
                {
                    _isBonus = false;
                }

                _isFreeAnima = hbRollResult.cbFree > 0;         //是否免费

                if (!isCurrGameFree)        //如果此次数据接受不是免费的,玩家当前剩余的财富在界面上的显示；
                {
                    // The bank label and seat first show money minus the win, and RollOver later
                    // animates the win on top. During free spins both are left alone.
                    if (_dataWinScore > 0)
                    {
                        GameUISetLblBank(_dataPlayerMoney - _dataWinScore);
                        SetMyInfo(_dataPlayerMoney - _dataWinScore);
                    }
                    else
                    {
                        GameUISetLblBank(_dataPlayerMoney);
                        SetMyInfo(_dataPlayerMoney);
                    }
                }

                rollLogic.Init();          // 重置游戏滚中心点；      
                mGameState = GameState.PLAY_STATE_ROLL;
                // The reel view gets the symbols and the free-spin flag, and the reel sound loops
                // until RollOver stops it.
                rollLogic.StartRun(_dataCurrGameResult, isCurrGameFree);     // 游戏启动，图标滚动；  //需要的转动数据；_dataCurrGameResult和免费
                EventManager.Instance.Excute(AUDIOMANAGER.PLAYBGSOURCE, new EventParams("runeffect", true));
                GameUISetBtnStartState(false);                  //开始按钮状态
                GameUIEnableBtnStop(true);                      //停止按钮状态
                if (_isGameAutoGuaJi)
                {                              //挂机状态
                    // In early-stop auto mode the reels are forced to stop half a second after
                    // they start.
                    Invoke("AllStopCallback", 0.5f);
                }
            }
        }


        #endregion
        #region 图标UI状态转移（最重要）的核心是：接受到的数据-->完成图标的转动-->播放各种粒子系统--->实现界面状态的转移（为下次重新转动做准备）
        /// <summary>
        /// 在奖池之间传递数据
        /// </summary>
        /// <param name="dataMsg"></param>
        public void PlayBonus_Result(byte[] dataMsg)
        {
            if (IsMatchLength<CMD_GM_Bonus>(dataMsg))
            {
                CMD_GM_Bonus bounsData = DataParse.BytesToStruct<CMD_GM_Bonus>(dataMsg);
                // Bonus winnings add up across picks. If the panel is hidden, the score still
                // grows but nothing is drawn.
                _datBounsScore += bounsData.nWinMoney;
                if (UiBounsGame.gameObject.activeSelf)              //更新
                {
                    UiBounsGame.OpenPrize(bounsData.nBonusCount, bounsData.cbSelectIndex, bounsData.nBonusPoint, _datBounsScore);
                }
            }
        }
        #endregion

        #region 界面切换传递数据和主界面内容刷新
        public void InsertBetRateData(byte target)
        {
            // Only appends the byte to the list.
            rateList.Add(target);
        }
        //打开奖池界面玩法
        public void OpenBounsGamePlane(bool isCatLine, int[] points = null)         //(物体初始化，物体改变，物体获取数据）
        {
            if (UiBounsGame != null)
            {

                // The panel is shown and given CloseBounsGamePlane only if it is hidden, so
                // repeated calls do not register the callback again.
                if (!UiBounsGame.gameObject.activeSelf)
                {
                    UiBounsGame.gameObject.SetActive(true);
                    UiBounsGame.ShowUi(CloseBounsGamePlane);
                }

                // true resumes with the saved collected count, score and points. false starts a
                // new round with zero values.
                if (isCatLine)
                {
                    UiBounsGame.ReSet(_dataChips[_dataPointNum], true, _iBonusRowIndex, _datBounsScore, points);
                }
                else
                {
                    UiBounsGame.ReSet(_dataChips[_dataPointNum], false, 0, 0, null);
                }

                // Clearing the flag and the win score keeps the next RollOver from opening the
                // panel again or showing the win twice.
                _isBonus = false;
                _dataWinScore = 0;
                GameUISetLblWin(0);             //赢得分数设置
            }
        }

        public void CloseBounsGamePlane()
        {
            // Nothing happens when the bonus earned nothing, so no result panel appears.
            if (_datBounsScore <= 0)
                return;
            if (UiBounsGameResult != null && !UiBounsGameResult.gameObject.activeSelf)
            {
                UiBounsGameResult.gameObject.SetActive(true);
                UiBounsGameResult.ShowUi(_datBounsScore, () =>
                {
                    // In normal play the bonus is added to cached money, for example 5000 + 800 =
                    // 5800. During free spins money is not changed, and the label shows money
                    // minus the free total.
                    long allMoney = _dataPlayerMoney + _datBounsScore;
                    if (isCurrGameFree)
                    {
                        allMoney = _dataPlayerMoney - _iFreeAllMoney;
                    }
                    else
                    {
                        _dataPlayerMoney = allMoney;
                    }
                    if (_datBounsScore > 0)
                    {
                        players[5].OpenPrizeAnimation(allMoney, _datBounsScore, _datBounsScore / _dataChips[_dataPointNum] >= 40);
                    }
                    GameUISetLblBank(allMoney);
                    // Zeroing the score keeps a later close from paying out the same bonus again.
                    _datBounsScore = 0;
                });
            }
        }

        #endregion
        #region 奖池显示

        public void PoolPlaneRefresh(long poolData)          //获取的奖池信息
        {
            // Letter spacing is reset before the formatted amount is written.
            LbCaiJin.spacingX = 0;
            LbCaiJin.text = AddDotToString(poolData);
        }

        /*增加千位符*/
        private string AddDotToString(long target)
        {
            // The thousands separators come from GameBase.ParseValueAddDot.
            return GameBase.ParseValueAddDot(target);
        }
        #endregion

        #region 界面辅助函数
        void SetBtnEnableStatus(UIButtonColor.State state, params UIButton[] btns)//参数是一个按钮进行列表；
        {
            // UICommonHelp sets the button state. This method then tints each button's Background
            // sprite: black when disabled, white when normal. Other states leave the tint
            // unchanged.
            UICommonHelp.SetBtnState(state, btns);
            for (int i = 0; i < btns.Length; i++)
            {
                UIButton btn = btns[i];
                if (btn)
                {
                    Transform t = UICommonHelp.FindChildByName<Transform>(btn.gameObject, "Background");
                    if (t)
                    {
                        UISprite bg = t.GetComponent<UISprite>();
                        switch (state)
                        {
                            case UIButtonColor.State.Disabled:
                                bg.color = new Color(0, 0, 0, 1);
                                break;
                            case UIButtonColor.State.Normal:
                                bg.color = new Color(1, 1, 1, 1);
                                break;
                        }
                    }
                }
            }
        }

        void LogicToUiRedDotRefresh()
        {
            // The dot is only shown while the chat button is visible and a red-dot object is set.
            if (BtnChat.gameObject.activeSelf && GoRedDot)
            {
                GoRedDot.SetActive(true);
            }
        }

        void OnDestroy()
        {
            // Removes the event registration made in InitUI.
            EventManager.Instance.UnRegist(HallUIMsgDefine.LogicToUiRedDotRefresh, LogicToUiRedDotRefresh);
        }
        #endregion

        private static GameUIManager _instance = null;
        public static GameUIManager Instance
        {
            get
            {
                // The first access searches the scene. If nothing is found, a new object with this
                // component is created, and its Awake runs InitUI and its hierarchy lookups.
                if (_instance == null)
                {
                    _instance = FindObjectOfType(typeof(GameUIManager)) as GameUIManager;
                    if (_instance == null)
                    {
                        _instance = new GameObject("Singleton of " + typeof(GameUIManager)).AddComponent<GameUIManager>();
                    }
                }
                return _instance;
            }
        }

        private static Action agi;

        /// <summary>
        /// Only the four states below are used. The auto and exit buttons compare against ROLL to
        /// tell whether the reels are moving.
        /// </summary>
        private enum GameState
        {
            PLAY_STATE_SELECTLINE = 0,
            PLAY_STATE_ROLL = 1,
            PLAY_STATE_SHOWACCTOUN = 2,
            PLAY_STATE_SHOW_PRIZELINE = 3,
        }
    }
}
