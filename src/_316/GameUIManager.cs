/*
 * Runs the client UI of a game where the player sets a bet, spins a scrolling icon view and sees
 * wins and shared jackpot (pool) payouts, with five other players shown in seats around the table.
 * Awake wires the NGUI buttons, labels, tweens and seats by child path, then resets the UI and the
 * game data. Server messages are length-checked, parsed into structs and stored in the _data
 * fields that the button handlers read. A spin runs as follows: Start press, then StartCallback
 * sends a play request, then PlayGame_Result starts the scroll, then RollOver shows the win
 * effects, then PlayLightAnima re-enables Start and, in either auto mode, calls GameAuto for the
 * next spin. mGameState, the two auto flags and the bet index and multiplier are shared across
 * these steps.
 */
using Common;
using Common_Game;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace _316
{
    public class GameUIManager : MonoBehaviour
    {
        /// <summary>
        /// Phases of a spin. PlayGame_Result sets PLAY_STATE_ROLL, and RollOver moves through
        /// PLAY_STATE_SHOWACCTOUN to PLAY_STATE_SHOW_PRIZELINE. Only PLAY_STATE_ROLL is ever
        /// tested, by the auto and exit handlers, to tell whether a spin is still running. Until
        /// the first result arrives the field holds the enum default, PLAY_STATE_SELECTLINE.
        /// </summary>
        private enum GameState
        {
            PLAY_STATE_SELECTLINE,
            PLAY_STATE_ROLL,
            PLAY_STATE_SHOWACCTOUN,
            PLAY_STATE_SHOW_PRIZELINE
        }

        /// <summary>
        /// Cached by the Instance getter, which fills it on first access.
        /// </summary>
        private static GameUIManager _instance = null;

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
        private GameObject BtnStart;

        private UIButton BtnAutoCancel;
        private UIButton BtnAutoHide;
        private UIButton BtnAuto;
        private UIButton BtnGJAuto;

        private UIButton BtnYa;
        /// <summary>
        /// The three numbered multiplier buttons; the button at index k stands for multiplier k +
        /// 1, which is why OnBtnYaBetCallback indexes with _dataYaBet - 1.
        /// </summary>
        private UIButton[] BtnYaNum = new UIButton[3];

        private UILabel LblBank;
        private UILabel LblBetPoint;
        private UILabel LblBetPoint2;
        private UILabel LblBetAll;        
        private UILabel LblWin;
        private UILabel LblWinScore;

        // 彩金池
        private UILabel LbSmallCaiJin;
        private UILabel LbBigCaiJin;

        // 头像框
        private UISprite ImHeadBorder;
        private UISprite IconHead;
        
        private TweenPosition TwpMenu;
        private TweenPosition TwpAuto;

        /// <summary>
        /// Effect templates found under PanelSecond in the same order as GameObjNames. RollOver
        /// clones entry 0 for a pool payout and entry 1 for a big win, and never shows the
        /// templates themselves.
        /// </summary>
        private GameObject[] GoGameObj = new GameObject[2];
        private string[] GameObjNames = new string[2] { "BaoChi_Ani", "BigWin_Ani" };

        private GameObject PanelSecond;
        private GameUIHelp UiHelp;
        private GameUIBaoChiList UiBaoChiList;
        private GamePlayerInfor UiPlayerInfo;
        private IconScrollView rollLogic;

        private GameObject GoRedDot;        // 聊天气泡


        private GameObject GoSmallCaiJinFlash;  // 小彩金闪光
        private GameObject GoBigCaiJinFlash;    // 大彩金闪光
        /// <summary>
        /// Ray_0 to Ray_8 under WinRay_Ani; GameUIShowPrizeFlash lights the one picked by
        /// _iPrizeIndex.
        /// </summary>
        private GameObject[] GoPrizeFlash = new GameObject[9];//中奖闪光

        /// <summary>
        /// Seats 0 to 2 sit under Player_Right and seats 3 to 5 under Player_Left. Seats 0 to 4
        /// hold other players, an empty seat holding UserId -1, and seat 5 is always the local
        /// player.
        /// </summary>
        private UIPlayerGroup[] players = new UIPlayerGroup[6];

        // 游戏数据
        private long _dataPlayerMoney;
        /// <summary>
        /// The 15 result bytes, filled by GameStation_Play and PlayGame_Result and handed to
        /// rollLogic to set or run the icons.
        /// </summary>
        private byte[] _dataCurrGameResult = new byte[15];// 转之前
        /// <summary>
        /// Up to ten bet values sent by the server. _dataPointNum indexes this array and stays
        /// between _dataPointMin and _dataPointMax.
        /// </summary>
        private long[] _dataChips = new long[10];// 底分
        private long _dataWinScore;
        private int _dataPointMin;
        private int _dataPointMax = 9;
        /// <summary>
        /// Multiplier, cycled 1 to 3. The total bet shown and checked before a spin is _dataYaBet ×
        /// _dataChips[_dataPointNum].
        /// </summary>
        private int _dataYaBet = 1;
        private int _dataPointNum = 9;

        /// <summary>
        /// Two auto modes. Either one makes PlayLightAnima start the next spin. _isGameAutoGuaJi
        /// also schedules an automatic stop 0.5 s after each result arrives. Both are cleared on
        /// any chip change, on cancel, when money runs short and on a forced exit.
        /// </summary>
        private bool _isGameAuto; 
        private bool _isGameAutoGuaJi;
        private GameState mGameState;
        /// <summary>
        /// _iPrizeIndex picks the ray flash. When _iPoolWinMoney is above zero, _iPoolIndex picks
        /// the flash: 0 lights the big pool and any other value the small pool. RollOver zeroes
        /// _iPoolWinMoney, so one payout plays only once.
        /// </summary>
        private int _iPrizeIndex;
        private int _iPoolIndex;
        private long _iPoolWinMoney;
        private bool _isBigPool;
        private static Action ago = null;

        //显示彩金结果和播放声音
        List<BaoChiInfo> baoChiList = new List<BaoChiInfo>();
        //财神特效位置
        private Vector3 vCaiShenPos = new Vector3(0, 255, 0);
        /// <summary>
        /// Icon values checked by CheckSpecialPrize.
        /// </summary>
        private int[] iSpecialIconIdex ={ 9, 10, 11 }; //特殊图标（三个时有钻是大彩金 三个时有表是小彩金）


        public GameUIManager()
        {

        }

        /// <summary>
        /// InitUI runs once, when Unity wakes the component.
        /// </summary>
        private void Awake()
        {
            InitUI();
        }

        public void InitUI()
        {
            // Listening for server data starts 0.2 s later through a coroutine, so it only begins
            // after every lookup below has assigned its field.
            StartCoroutine(StartNetWorking());

            // PanelSecond holds the popups and receives the cloned win effects, so all of these
            // are looked up relative to it.
            PanelSecond = UICommonHelp.FindChildByName(transform.gameObject, "PanelSecond/UIStretch/Group").gameObject;

            UiHelp = UICommonHelp.FindChildByName<GameUIHelp>(PanelSecond, "Game_Help");
            UiPlayerInfo = UICommonHelp.FindChildByName<GamePlayerInfor>(PanelSecond, "GamePlayerInfor");
            UiBaoChiList = UICommonHelp.FindChildByName<GameUIBaoChiList>(PanelSecond, "Game_BaoChiList");
            UiHelp.gameObject.SetActive(false);
            UiPlayerInfo.gameObject.SetActive(false);
            UiBaoChiList.gameObject.SetActive(false);
            // The templates are found and then hidden here. RollOver only ever shows clones of
            // them.
            for(int i=0;i<GameObjNames.Length;i++)
            {
                GoGameObj[i] = UICommonHelp.FindChildByName(PanelSecond, GameObjNames[i]).gameObject;
                GoGameObj[i].SetActive(false);
            }
            
            BtnMenu = UICommonHelp.FindChildByName<UIButton>(this.gameObject, "UIStretch/Group/Game_Group/BtnMenu");
            EventDelegate.Set(BtnMenu.onClick, OnBtnMenuCallback);

            BtnHelp = UICommonHelp.FindChildByName<UIButton>(this.gameObject, "UIStretch/Group/Game_Group/Menu/Button_Help");
            EventDelegate.Set(BtnHelp.onClick, OnBtnHelpCallback);

            BtnSetting = UICommonHelp.FindChildByName<UIButton>(this.gameObject, "UIStretch/Group/Game_Group/Menu/Button_Set");
            EventDelegate.Set(BtnSetting.onClick, OnBtnSettingCallback);

            BtnExit = UICommonHelp.FindChildByName<UIButton>(this.gameObject, "UIStretch/Group/Game_Group/Menu/Button_Exit");
            EventDelegate.Set(BtnExit.onClick, OnBtnExitCallback);

            BtnChat = UICommonHelp.FindChildByName<UIButton>(this.gameObject, "UIStretch/Group/Game_Group/BtnChat");
            EventDelegate.Set(BtnChat.onClick, OnBtnChatCallback);

            BtnBank = UICommonHelp.FindChildByName<UIButton>(this.gameObject, "UIStretch/Group/Game_Group/Button_Team/Button_Bank");
            EventDelegate.Set(BtnBank.onClick, OnBtnBankCallback);

            BtnBetScoreMinus = UICommonHelp.FindChildByName<UIButton>(this.gameObject, "UIStretch/Group/Game_Group/Button_Team/Button_Note_-");
            EventDelegate.Set(BtnBetScoreMinus.onClick, OnBtnBetPointMinusCallback);

            BtnBetScoreAdd = UICommonHelp.FindChildByName<UIButton>(this.gameObject, "UIStretch/Group/Game_Group/Button_Team/Button_Note_+");
            EventDelegate.Set(BtnBetScoreAdd.onClick, OnBtnBetPointAddCallback);

            BtnBetterNote = UICommonHelp.FindChildByName<UIButton>(this.gameObject, "UIStretch/Group/Game_Group/Button_Team/Button_Max");
            EventDelegate.Set(BtnBetterNote.onClick, OnBtnBetBetterNoteCallback);

            // Start listens to onPress instead of onClick, so both press and release arrive with a
            // flag. A short press spins, while a hold of one second opens the auto list through
            // Update.
            BtnStart = UICommonHelp.FindChildByName(this.gameObject, "UIStretch/Group/Game_Group/Button_Team/Button_Start").gameObject;
            UIEventListener.Get(BtnStart).onPress = OnBtnStartCallback;

            BtnAllStop = UICommonHelp.FindChildByName<UIButton>(this.gameObject, "UIStretch/Group/Game_Group/Button_Team/Button_Stop");
            EventDelegate.Set(BtnAllStop.onClick, OnBtnStopCallback);

            BtnAutoCancel = UICommonHelp.FindChildByName<UIButton>(this.gameObject, "UIStretch/Group/Game_Group/Button_Team/Button_StopAuto");
            EventDelegate.Set(BtnAutoCancel.onClick, OnBtnAutoCancelCallback);

            BtnAutoHide = UICommonHelp.FindChildByName<UIButton>(this.gameObject, "UIStretch/Group/Game_Group/Button_Team/Auto_Group/Auto_Box");
            EventDelegate.Set(BtnAutoHide.onClick, OnBtnAutoHideCallback);

            BtnAuto = UICommonHelp.FindChildByName<UIButton>(this.gameObject, "UIStretch/Group/Game_Group/Button_Team/Auto_Group/Auto_Box/Button_ZD");
            // The two auto buttons share one handler: 0 selects plain auto and 1 selects the mode
            // that also stops the reels automatically.
            EventDelegate.Set(BtnAuto.onClick, () =>
            {
                OnBtnAutoCallback(0);
            });

            BtnGJAuto = UICommonHelp.FindChildByName<UIButton>(this.gameObject, "UIStretch/Group/Game_Group/Button_Team/Auto_Group/Auto_Box/Button_GJ");
            EventDelegate.Set(BtnGJAuto.onClick, () =>
            {
                OnBtnAutoCallback(1);
            });

            BtnBaoChi = UICommonHelp.FindChildByName<UIButton>(this.gameObject, "UIStretch/Group/Game_Group/Button_Team/Button_BaoChi");
            EventDelegate.Set(BtnBaoChi.onClick, OnBtnBaoChiCallback);

            BtnYa = UICommonHelp.FindChildByName<UIButton>(this.gameObject, "UIStretch/Group/Game_Group/BeiLv_Team/Button_Ya");
            EventDelegate.Set(BtnYa.onClick, OnBtnYaBetCallback);

            // Each numbered button passes its multiplier, 1 to 3, not its array index.
            BtnYaNum[0] = UICommonHelp.FindChildByName<UIButton>(this.gameObject, "UIStretch/Group/Game_Group/BeiLv_Team/Button_1");
            EventDelegate.Set(BtnYaNum[0].onClick, () =>
            {
                OnBtnYaNumBetCallback(1);
            });

            BtnYaNum[1] = UICommonHelp.FindChildByName<UIButton>(this.gameObject, "UIStretch/Group/Game_Group/BeiLv_Team/Button_2");
            EventDelegate.Set(BtnYaNum[1].onClick, () =>
            {
                OnBtnYaNumBetCallback(2);
            });

            BtnYaNum[2] = UICommonHelp.FindChildByName<UIButton>(this.gameObject, "UIStretch/Group/Game_Group/BeiLv_Team/Button_3");
            EventDelegate.Set(BtnYaNum[2].onClick, () =>
            {
                OnBtnYaNumBetCallback(3);
            });


            LblBank = UICommonHelp.FindChildByName<UILabel>(this.gameObject, "UIStretch/Group/Game_Group/Label_Coin");

            LblBetPoint = UICommonHelp.FindChildByName<UILabel>(this.gameObject, "UIStretch/Group/Game_Group/Label_TZ");

            LblBetPoint2 = UICommonHelp.FindChildByName<UILabel>(this.gameObject, "UIStretch/Group/Game_Group/Label_All");

            LblBetAll = UICommonHelp.FindChildByName<UILabel>(this.gameObject, "UIStretch/Group/Game_Group/BeiLv_Team/Label_Last");

            LblWin = UICommonHelp.FindChildByName<UILabel>(this.gameObject, "UIStretch/Group/Game_Group/Score_Box/Label_Win");

            LblWinScore = UICommonHelp.FindChildByName<UILabel>(this.gameObject, "UIStretch/Group/Game_Group/Win_Box/Label_Win");

            // 彩金池
            LbSmallCaiJin = UICommonHelp.FindChildByName<UILabel>(gameObject, "UIStretch/Group/Game_Group/Small_JiangChi/Label_Coin");
            LbBigCaiJin = UICommonHelp.FindChildByName<UILabel>(gameObject, "UIStretch/Group/Game_Group/Big_JiangChi/Label_Coin");

            // 头像框
            ImHeadBorder = UICommonHelp.FindChildByName<UISprite>(this.gameObject, "UIStretch/Group/Game_Group/IconHead_Box");
            IconHead = UICommonHelp.FindChildByName<UISprite>(this.gameObject, "UIStretch/Group/Game_Group/IconHead_Box/Icon_Head");

            TwpMenu = UICommonHelp.FindChildByName<TweenPosition>(gameObject, "UIStretch/Group/Game_Group/Menu");
            TwpAuto = UICommonHelp.FindChildByName<TweenPosition>(gameObject, "UIStretch/Group/Game_Group/Button_Team/Auto_Group/Auto_Box");

            rollLogic = UICommonHelp.FindChildByName<IconScrollView>(gameObject, "UIStretch/Group/Game_Group/Scroll View_Icon");

            //彩金闪光
            GoSmallCaiJinFlash = UICommonHelp.FindChildByName(this.gameObject, "UIStretch/Group/Game_Group/Small_JiangChi/Icon_Ray").gameObject;
            GoBigCaiJinFlash = UICommonHelp.FindChildByName(this.gameObject, "UIStretch/Group/Game_Group/Big_JiangChi/Icon_Ray").gameObject;
            //中大奖闪光
            for(int i=0;i<GoPrizeFlash.Length;i++)
            {
                GoPrizeFlash[i] = UICommonHelp.FindChildByName(this.gameObject, "UIStretch/Group/Game_Group/WinRay_Ani/Ray_" + i).gameObject;
            }

            // Each seat gets a UIPlayerGroup added at runtime. Its object name ends in the seat
            // digit (Player_0 to Player_5), and OnBtnPlayerInfoCallback reads that digit back to
            // find the seat.
            for (int i = 0; i < players.Length; i++)
            {
                if (i < 3)
                {
                    players[i] = UICommonHelp.FindChildByName(this.gameObject, "UIStretch/Group/Game_Group/Player_Group/Player_Right/Player_" + i).gameObject.AddComponent<_316.UIPlayerGroup>();
                }
                else
                {
                    players[i] = UICommonHelp.FindChildByName(this.gameObject, "UIStretch/Group/Game_Group/Player_Group/Player_Left/Player_" + i).gameObject.AddComponent<_316.UIPlayerGroup>();
                }

                UIEventListener.Get(players[i].gameObject).onClick = OnBtnPlayerInfoCallback;
            }

            // Chat and bank buttons appear only when the matching CommonBase flags allow them.
            UICommonHelp.SetBtnActiveStatus(CommonBase.IsShowChat, BtnChat);

            UICommonHelp.SetBtnActiveStatus(CommonBase.IsShowBank, BtnBank);

            //红点刷新
            EventManager.Instance.Regist(HallUIMsgDefine.LogicToUiRedDotRefresh, LogicToUiRedDotRefresh, true);


            // The new AudioManager object gets an AudioGameManager, which is initialised at half
            // background volume. It is parented under this UI, so it is destroyed along with it.
            GameObject audioManager = new GameObject("AudioManager");
            AudioGameManager audioMgr = audioManager.GetComponent<AudioGameManager>();
            if (audioMgr == null)
            {
                audioMgr = audioManager.AddComponent<AudioGameManager>();
            }
            audioMgr.InitUi();
            audioMgr.SetBgAudioSoureVolume(0.5f);
            UICommonHelp.SetParent(gameObject, audioManager);

            // Music and sound switches come from PlayerPrefs and default to on.
            EventManager.Instance.Excute(AUDIOMANAGER.BGSOURCESWITCH, new EventParams(UICommonHelp.GetPlayerPrefsBool("is_open_music_game", true)));
            EventManager.Instance.Excute(AUDIOMANAGER.SOURCESWITCH, new EventParams(UICommonHelp.GetPlayerPrefsBool("is_open_sound_game", true)));

            // Selects the highest bet index (_dataPointMax, 9 at this point), plays the bell and
            // clears both auto flags. The chip values are still zero here, so the labels show 0
            // until station data arrives.
            OnBtnBetBetterNoteCallback();

            // 头像
            UpdateHead(CommonBase.MyUserInfo.iImageNO, CommonBase.MyUserInfo.iPhotoFrame);

            //初始化设置界面
            ResetUI();
            //初始化游戏数据
            InitGameData();

            // Fills seats 0 to 4 from GameManager's user list and seat 5 from the local user.
            UpDatePlayerInfo();
        }

        System.Collections.IEnumerator StartNetWorking()
        {
            yield return new WaitForSeconds(0.2f);
            // Runs after the 0.2 s delay started at the top of InitUI.
            GameManager.Instance.GameBase_StartListenData();
        }

        /// <summary>
        /// Both ids are turned into sprite names by the static config, one for the frame and one
        /// for the avatar.
        /// </summary>
        public void UpdateHead(uint headId, uint borderId)
        {
            string headBorder = ConfigStatic.StaticData.GetHeadBorderById(borderId);
            UICommonHelp.SetIcon(ImHeadBorder, headBorder, false);

            string head = ConfigStatic.StaticData.GetHeadNameById(headId);
            UICommonHelp.SetIcon(IconHead, head, false);
        }

        /// <summary>
        /// 初始化游戏数据
        /// </summary>
        private void InitGameData()
        {
            // Resets to the start-up defaults: multiplier 1, index range 0 to 9 with index 9, no
            // win, no money, a zeroed result and auto off. _dataChips is kept, and
            // GameStation_Play overwrites it later.
            _dataYaBet = 1;
            _dataPointMin = 0;
            _dataPointMax = 9;
            _dataWinScore = 0;
            _dataPlayerMoney = 0;
            _dataPointNum = 9;
            Array.Clear(_dataCurrGameResult, 0, _dataCurrGameResult.Length);
            _isGameAuto = false;
            _isGameAutoGuaJi = false;
        }

        public void ResetUI()
        {
            // Placeholder values until server data arrives. The bet label shows 10, and the chip
            // buttons are greyed out while Start and the multipliers stay usable.
            GameUISetLblBank(0);
            GameUISetLblBetPoint(10);
            GameUISetLblBetAll(0);
            GameUISetLblWin(0);

            GameUISetBetScoreMinusStatus(false);
            GameUISetBetScoreAddStatus(false);
            GameUISetBetBetterStatus(false);
            GameUISetBtnStartState(true);
            GameUISetBtnYaState(true);
        }

        /// <summary>
        /// Set by OnBtnStartCallback when Start goes down and read by Update to detect a long
        /// press.
        /// </summary>
        private bool isChooseAudo;
        private float pressTime;
        /// <summary>
        /// Polls the held Start button. Once one second has passed it opens the auto list and
        /// clears the flag, so the list opens only once per hold. Example: pressed at t = 5.0, the
        /// list opens at 6.0, and on release at 6.3 the elapsed 1.3 s is at least 1, so no spin is
        /// sent.
        /// </summary>
        void Update()
        {
            if(isChooseAudo)
            {
                if ((Time.time - pressTime) >= 1)
                {
                    isChooseAudo = false;
                    OnBtnAutoListCallback();
                }
            }
        }

        /// <summary>
        /// Finishes a spin: stops the looping scroll sound, shows pool or big-win effects, credits
        /// the win to seat 5 and the labels, then hands over to PlayLightAnima after 0.1 s.
        /// </summary>
        public void RollOver()
        {
            EventManager.Instance.Excute(AUDIOMANAGER.STOPBGSOURCE);
            const float WINDOWDELAY = 0.1f;

            mGameState = GameState.PLAY_STATE_SHOWACCTOUN;

            // In a room that removes low balances, a balance below the entry minimum leaves the
            // room at once. No win effect plays, and Start is not re-enabled.
            if (GameManager.Instance.IsTickRoom && _dataPlayerMoney < CommonBase.iLessMoney2Enter)
            {
                // 房间检测
                GameOverLeftRoom();
                return;
            }
            // A pool payout takes precedence over the big-win effect. Otherwise a big win needs
            // win ÷ current chip ≥ 40 in integer division: with a chip of 100, a win of 4000 gives
            // 40 and plays the effect, while 3999 gives 39 and does not. Each clone is destroyed
            // after 3 s.
            if(_iPoolWinMoney>0)
            {
                if(_iPoolIndex==0)
                {
                    GoBigCaiJinFlash.SetActive(true);
                }
                else
                {
                    GoSmallCaiJinFlash.SetActive(true);
                }
                GameObject baoChi = GameObject.Instantiate(GoGameObj[0]);
                UICommonHelp.SetParent(PanelSecond, baoChi);
                EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("baochi"));
                // The pool amount is formatted with separators by GameBase.ParseValueAddDot.
                UICommonHelp.FindChildByName<UILabel>(baoChi, "Score_Box/Label_Score").text = AddDotToString(_iPoolWinMoney);
                _iPoolWinMoney = 0;
                GameObject.Destroy(baoChi,3f);
            }
            else if (_dataWinScore / _dataChips[_dataPointNum] >= 40)
            {
                GameObject winScore = GameObject.Instantiate(GoGameObj[1]);
                UICommonHelp.SetParent(PanelSecond, winScore);
                EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("prizeeffect2"));
                GameObject.Destroy(winScore, 3f);
            }
            

            // 播中奖声音
            if (_dataWinScore > 0)
            {
                // PlayGame_Result left seat 5 at the balance minus the win. Here a win runs seat
                // 5's prize animation toward _dataPlayerMoney with the same ≥ 40 big-win test, and
                // shows the win popup. A spin with no win sets the seat straight to the final
                // balance.
                EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("prizeeffect"));
                players[5].OpenPrizeAnimation(_dataPlayerMoney, _dataWinScore, _dataWinScore / _dataChips[_dataPointNum] >= 40);
                GameUIShowPrizeFlash();
                GameUISetLbWinScore(true, _dataWinScore);
            }
            else
            {
                SetMyInfo(_dataPlayerMoney);
            }

            // 刷新UI
            GameUISetLblWin(_dataWinScore);

            // rollLogic.ShowWinAni gets the win amount, and the controls come back 0.1 s later in
            // PlayLightAnima.
            mGameState = GameState.PLAY_STATE_SHOW_PRIZELINE;
            rollLogic.ShowWinAni(_dataWinScore);
            Invoke("PlayLightAnima", WINDOWDELAY);
        }

        /// <summary>
        /// The end of the spin cycle: it restores the bet controls, makes Start clickable again
        /// and, if either auto flag is still set, starts the next spin through GameAuto.
        /// StartCallback cancels this invoke if the player presses Start first.
        /// </summary>
        void PlayLightAnima()
        {
            CancelInvoke("PlayLightAnima");
            UpdateGameUIBtnFuns(_dataPlayerMoney, _dataWinScore);
            // 启用开始按钮
            GameUIEnableBtnStart(true);
            if (_isGameAutoGuaJi || _isGameAuto)
            {
                GameAuto();
            }
        }

        /// <summary>
        /// Forced exit when the balance is below the room minimum. It clears auto, shows a tip
        /// whose ending depends on whether the bank balance is above zero, sends the exit command
        /// for this user and quits the game.
        /// </summary>
        public void GameOverLeftRoom()
        {
            _isGameAutoGuaJi = false;
            _isGameAuto = false;

            string prefix = "游戏币低于房间游戏币！";
            long bank = CommonBase.MyUserInfo.iBank;
            string suffix = string.Empty;

            if (bank > 0)
            {
                suffix = " 请到保险箱取钱!";
            }
            else
            {
                suffix = " 请进行充值操作!";
            }

            string tip = prefix + suffix;

            CshapTolLua.ShowLblMsgText(tip);

            CMD_GM_Client_Exit tickRoom = new CMD_GM_Client_Exit()
            {
                nUSerID = CommonBase.MyUserInfo.uiUserID,
                nDeskStation = 0
            };

            GameManager.Instance.SendGameData(tickRoom, 2000180, (int)ASS_GAME_TYPE.GM_SUB_C_HAND_EXITGAME);
            GameManager.Instance.GameBase_QuitGame();
        }

        /// <summary>
        /// The cycling multiplier button and its three numbered buttons are always switched
        /// together.
        /// </summary>
        public void GameUISetBtnYaState(bool isEnable)
        {
            BtnYa.isEnabled = isEnable;
            BtnYaNum[0].isEnabled = isEnable;
            BtnYaNum[1].isEnabled = isEnable;
            BtnYaNum[2].isEnabled = isEnable;
        }

        /// <summary>
        /// Changes Start's active status through SetActiveStatus. GameUIEnableBtnStart changes only
        /// its click status through SetClickStatus. PlayGame_Result uses this one to take Start
        /// away during the roll, and the press and auto paths use the other to block double starts.
        /// </summary>
        public void GameUISetBtnStartState(bool isEnable)
        {
            UICommonHelp.SetActiveStatus(isEnable, BtnStart);
        }

        public void GameUIEnableBtnStart(bool isEnable)
        {
            if (null != BtnStart)
            {
                UICommonHelp.SetClickStatus(isEnable, new GameObject[] { BtnStart.gameObject });
            }
        }

        public void GameUIEnableBtnStop(bool isEnable)
        {
            if (null != BtnAllStop)
            {
                UICommonHelp.SetClickStatus(isEnable, BtnAllStop.gameObject);
            }
        }

        public void GameUISetLblBank(double v)
        {
            UICommonHelp.SetText(LblBank, GameBase.ParseValue(v), string.Empty, 16);
        }

        /// <summary>
        /// Rebuilds seat 5 from the local user's profile with the given money, so the seat can show
        /// a balance that differs from the profile's own.
        /// </summary>
        void SetMyInfo(long iMoney)
        {
            PlayerInfo myplayer = new PlayerInfo()
            {
                UserId = CommonBase.MyUserInfo.uiUserID,
                UserMoney = iMoney,
                UserName = CommonBase.MyUserInfo.szNickName,
                UserImageNO = CommonBase.MyUserInfo.iImageNO,
                iPhotoFrame = CommonBase.MyUserInfo.iPhotoFrame,
                szGameSign = CommonBase.MyUserInfo.szGameSign
            };
            players[5].Set(myplayer);
        }

        public void GameUISetLblBankRoll(long from, long to)
        {
            GameUISetLblBank(to);
        }

        /// <summary>
        /// Passes the pre-win and current balances, and the bank label ends on _dataPlayerMoney.
        /// </summary>
        public void BetRateUISetLblBankRoll(int winScore)
        {
            GameUISetLblBankRoll(_dataPlayerMoney - winScore, _dataPlayerMoney);
        }

        /// <summary>
        /// The two bet labels always show the same chip value, each with its own font size
        /// argument.
        /// </summary>
        public void GameUISetLblBetPoint(double v)
        {
            UICommonHelp.SetText(LblBetPoint, GameBase.ParseValue(v), string.Empty, 20);
            UICommonHelp.SetText(LblBetPoint2, GameBase.ParseValue(v), string.Empty, 14);
        }

        public void GameUISetLblBetAll(double v)
        {
            UICommonHelp.SetText(LblBetAll, GameBase.ParseValue(v), string.Empty, 14);
        }

        public void GameUISetLblWin(double v)
        {
            UICommonHelp.SetText(LblWin, GameBase.ParseValue(v), string.Empty, 15);
        }

        public void GameUISetLblWinRoll(int from, int to = 0)
        {
            GameUISetLblWin(to);
        }

        /// <summary>
        /// Shows the win popup box and replays its Animation. Restarting the name-based coroutine
        /// keeps the popup up for 2 s after the latest call. Starting it by name is what lets
        /// StopCoroutine(string) find it.
        /// </summary>
        public void GameUISetLbWinScore(bool state, double v)
        {
            LblWinScore.transform.parent.gameObject.SetActive(state);
            if(state)
            {
                LblWinScore.transform.parent.gameObject.GetComponent<Animation>().Play();
            }
            UICommonHelp.SetText(LblWinScore, GameBase.ParseValue(v), string.Empty, 26);
            StopCoroutine("GameUIHideLbWinScore");
            StartCoroutine("GameUIHideLbWinScore");
        }

        System.Collections.IEnumerator GameUIHideLbWinScore()
        {
            yield return new WaitForSeconds(2);
            LblWinScore.transform.parent.gameObject.SetActive(false);
        }

        public void GameUIHidePoolPrize()
        {
            UICommonHelp.SetActiveStatus(false, GoSmallCaiJinFlash);
            UICommonHelp.SetActiveStatus(false, GoBigCaiJinFlash);
        }

        /// <summary>
        /// There are only nine rays, 0 to 8, so prize index 9 shares ray 8. Any other index lights
        /// the ray of the same number.
        /// </summary>
        public void GameUIShowPrizeFlash()
        {
            if(_iPrizeIndex==9)
            {
                GoPrizeFlash[8].SetActive(true);
                return;
            }
            GoPrizeFlash[_iPrizeIndex].SetActive(true);
        }

        /// <summary>
        /// Hides every ray left on by GameUIShowPrizeFlash, whichever index lit it.
        /// </summary>
        public void GameUIHidePrizeFlash()
        {
            for(int i=0;i< GoPrizeFlash.Length;i++)
            {
                if(GoPrizeFlash[i].activeSelf)
                {
                    GoPrizeFlash[i].SetActive(false);
                }
            }
        }

        /// <summary>
        /// Normal or Disabled state plus the background tint, both through SetBtnEnableStatus; the
        /// same applies to the next two methods.
        /// </summary>
        public void GameUISetBetScoreMinusStatus(bool isEnable)
        {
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

        /// <summary>
        /// Full unlock after station data: Start shown and clickable, multipliers and chip buttons
        /// enabled, pool and prize flashes hidden.
        /// </summary>
        public void GameUIResetGame()
        {
            GameUISetBtnYaState(true);
            GameUISetBtnStartState(true);
            GameUIEnableBtnStart(true);
            GameUISetBetScoreMinusStatus(true);
            GameUISetBetScoreAddStatus(true);
            GameUISetBetBetterStatus(true);
            GameUIHidePoolPrize();
            GameUIHidePrizeFlash();
        }

        

        void OnBtnStartCallback(GameObject go, bool _flag)
        {
            // Press: records the time and arms the long-press check in Update.
            if (_flag)
            {
                pressTime = Time.time;
                isChooseAudo = true;
            }
            else
            {
                // Release within one second counts as a tap. It plays the bell, makes Start
                // unclickable against repeat taps, closes the auto list and runs StartCallback. A
                // longer hold only disarms the check.
                if ((Time.time - pressTime)<1)
                {
                    EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("bell"));
                    GameUIEnableBtnStart(false);
                    OnBtnAutoHideCallback();
                    StartCoroutine(StartCallback());
                }
                pressTime = 0f;
                isChooseAudo = false;
            }
        }

        /// <summary>
        /// Makes Stop unclickable so that one stop request is sent, then stops the reels.
        /// </summary>
        void OnBtnStopCallback()
        {
            EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("bell"));
            GameUIEnableBtnStop(false);
            AllStopCallback();
        }

        /// <summary>
        /// Jumps straight to the highest allowed chip. Like every chip change it ends with
        /// UpdateGameStatusByMoney, which also switches auto off.
        /// </summary>
        void OnBtnBetBetterNoteCallback()
        {
            EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("bell"));
            _dataPointNum = _dataPointMax;

            GameUISetLblBetPoint(_dataChips[_dataPointNum]);
            GameUISetLblBetAll(_dataYaBet * _dataChips[_dataPointNum]);
            UpdateGameStatusByMoney();
        } 

        /// <summary>
        /// Steps up with wrap-around. With _dataPointMax = 4, index 4 becomes 5, which is past the
        /// maximum, so it wraps to _dataPointMin = 0.
        /// </summary>
        void OnBtnBetPointAddCallback()
        {
            EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("bell"));
            _dataPointNum++;

            if (_dataPointNum > _dataPointMax)
            {
                _dataPointNum = _dataPointMin;
            }

            GameUISetLblBetPoint(_dataChips[_dataPointNum]);
            GameUISetLblBetAll(_dataYaBet * _dataChips[_dataPointNum]);
            
            UpdateGameStatusByMoney();
        }

        /// <summary>
        /// Steps down with wrap-around. Index 0 becomes -1, which is below the minimum, so it wraps
        /// to _dataPointMax.
        /// </summary>
        void OnBtnBetPointMinusCallback()
        {
            EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("bell"));
            _dataPointNum--;

            if (_dataPointNum < _dataPointMin)
            {
                _dataPointNum = _dataPointMax;
            }

            GameUISetLblBetPoint(_dataChips[_dataPointNum]);
            GameUISetLblBetAll(_dataYaBet * _dataChips[_dataPointNum]);
            UpdateGameStatusByMoney();
        }

        /// <summary>
        /// Opens the pool record list only while it is hidden and hands it the shared baoChiList.
        /// NoteBaoChiData refreshes the panel while it stays open.
        /// </summary>
        void OnBtnBaoChiCallback()
        {
            if (UiBaoChiList != null && !UiBaoChiList.gameObject.activeSelf)
            {
                UiBaoChiList.gameObject.SetActive(true);
                UiBaoChiList.ShowUi(baoChiList);
            }
        }

        /// <summary>
        /// Cycles the multiplier 1, 2, 3, then back to 1. It turns on the numbered toggle at index
        /// multiplier - 1 and swaps the button sprite to the name built from the multiplier. Unlike
        /// a chip change, it leaves auto running.
        /// </summary>
        void OnBtnYaBetCallback()
        {
            _dataYaBet++;
            if (_dataYaBet > 3)
            {
                _dataYaBet = 1;
            }

            BtnYaNum[_dataYaBet - 1].GetComponent<UIToggle>().value = true;

            string residence = "UI_BT_ya" + _dataYaBet + "_3";
            BtnYa.normalSprite = residence;

            GameUISetLblBetAll(_dataYaBet * _dataChips[_dataPointNum]);
        }

        /// <summary>
        /// Sets the multiplier directly from the button's value and updates the sprite and the
        /// total bet label.
        /// </summary>
        void OnBtnYaNumBetCallback(int index)
        {
            _dataYaBet = index;

            string residence = "UI_BT_ya" + _dataYaBet + "_3";
            BtnYa.normalSprite = residence;

            GameUISetLblBetAll(_dataYaBet * _dataChips[_dataPointNum]);
        }

        /// <summary>
        /// The seat index is the last character of the clicked object's name, so Player_3 gives
        /// seat 3. Empty seats hold UserId -1 and open no info panel.
        /// </summary>
        void OnBtnPlayerInfoCallback(GameObject gameName)
        {
            string gameNamestr = gameName.name.Substring(gameName.name.Length - 1, 1);
            int index = int.Parse(gameNamestr);
            PlayerInfo player = players[index].GetPlayerInfo();
            if (player.UserId > 0)
            {
                UiPlayerInfo.gameObject.SetActive(true);
                UiPlayerInfo.Show(player);
            }
        }

        /// <summary>
        /// When phone binding is required it only shows a tip. Otherwise it opens the bank and
        /// sends a refresh carrying 1 or -1, depending on whether bank transfer is shown.
        /// </summary>
        void OnBtnBankCallback()
        {
            EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("bell"));
            if (ConfigStatic.StaticData.IsNeedBindBank)
            {
                CshapTolLua.ShowLblMsgText("请先绑定手机，再进入仓库进行操作！");
            }
            else
            {
                CshapTolLua.OpenBank(null);

                bool isShowTransfer = CommonBase.IsShowBankTransfer;
                EventManager.Instance.Excute(HallUIMsgDefine.UiToLogicBankRefresh, new EventParams(isShowTransfer ? 1 : -1));
            }
        }

        void OnBtnSettingCallback()
        {
            EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("bell"));
            CshapTolLua.OpenGameSet();
        }

        /// <summary>
        /// Toggles the menu between y = 180 and y = 576. The current y, compared against 300, which
        /// lies between the two ends, tells which way to slide.
        /// </summary>
        void OnBtnMenuCallback()
        {
            if (TwpMenu.transform.localPosition.y < 300)
            {
                TwpMenu.from = new Vector3(587f, 180f, 0f);
                TwpMenu.to = new Vector3(587f, 576f, 0f);
                TwpMenu.enabled = true;
                TwpMenu.ResetToBeginning();
                TwpMenu.PlayForward();
            }
            else
            {
                TwpMenu.from = new Vector3(587f, 576f, 0f);
                TwpMenu.to = new Vector3(587f, 180f, 0f);
                TwpMenu.enabled = true;
                TwpMenu.ResetToBeginning();
                TwpMenu.PlayForward();
            }
        }

        /// <summary>
        /// Opens the auto list only while it is hidden, below y = -100. Turning on the Auto_Box
        /// collider lets a click on the box close it again.
        /// </summary>
        void OnBtnAutoListCallback()
        {
            if (TwpAuto.transform.localPosition.y < -100)
            {
                BtnAutoHide.GetComponent<Collider>().enabled = true;
                TwpAuto.from = new Vector3(0f, -290f, 0f);
                TwpAuto.to = new Vector3(0f, 0f, 0f);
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
            CshapTolLua.OpenChat(null);
            if (GoRedDot)
            {
                GoRedDot.SetActive(false);
            }
        }

        /// <summary>
        /// Both modes show the cancel button and start spinning at once unless a roll is under way.
        /// In that case PlayLightAnima starts the next spin when the roll finishes.
        /// </summary>
        void OnBtnAutoCallback(int iAuto)
        {
            EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("bell"));
            OnBtnAutoHideCallback();

            switch (iAuto)
            {
                case 0:
                    _isGameAuto = true;
                    _isGameAutoGuaJi = false;
                    BtnAutoCancel.gameObject.SetActive(true);
                    if (mGameState != GameState.PLAY_STATE_ROLL)
                    {
                        GameAuto();
                    }
                    break;
                case 1:
                    _isGameAuto = false;
                    _isGameAutoGuaJi = true;
                    BtnAutoCancel.gameObject.SetActive(true);
                    if (mGameState != GameState.PLAY_STATE_ROLL)
                    {
                        GameAuto();
                    }
                    break;
            }
        }

        /// <summary>
        /// Turning both flags off makes PlayLightAnima stop chaining spins; a spin already sent
        /// still finishes.
        /// </summary>
        public void OnBtnAutoCancelCallback()
        {
            EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("bell"));
            _isGameAuto = false;
            _isGameAutoGuaJi = false;
            BtnAutoCancel.gameObject.SetActive(false);
        }

        /// <summary>
        /// Slides the auto list down to y = -290 only while it is shown, above y = -100. It turns
        /// off the box collider so the hidden box takes no clicks.
        /// </summary>
        public void OnBtnAutoHideCallback()
        {

            if (TwpAuto.transform.localPosition.y > -100)
            {
                BtnAutoHide.GetComponent<Collider>().enabled = false;
                TwpAuto.from = new Vector3(0f, 0f, 0f);
                TwpAuto.to = new Vector3(0f, -290f, 0f);
                TwpAuto.enabled = true;
                TwpAuto.ResetToBeginning();
                TwpAuto.PlayForward();
            }
        }

        /// <summary>
        /// The confirmation text depends on whether the state is PLAY_STATE_ROLL. Only confirming
        /// sends the exit command and quits; cancelling does nothing.
        /// </summary>
        void OnBtnExitCallback()
        {
            EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("bell"));

            string tip = string.Empty;

            if (mGameState != GameState.PLAY_STATE_ROLL)
            {
                tip = "正在游戏中，您确定要退出游戏吗？";
            }
            else
            {
                tip = "您确定要直接退出游戏吗？";
            }

            CshapTolLua.ShowMessageBox(tip, () =>
            {
                CMD_GM_Client_Exit tickRoom = new CMD_GM_Client_Exit()
                {
                    nUSerID = CommonBase.MyUserInfo.uiUserID,
                    nDeskStation = 0
                };

                GameManager.Instance.SendGameData(tickRoom, 2000180, (int)ASS_GAME_TYPE.GM_SUB_C_HAND_EXITGAME);
                GameManager.Instance.GameBase_QuitGame();
            }, null);
        }

        /// <summary>
        /// Another player's win broadcast. Messages about the local user, or with a win of zero or
        /// less, are ignored. Every seat whose RateUserId matches plays the prize animation, with
        /// cbBigPrize == 1 choosing the big variant.
        /// </summary>
        public void AllUserOpen(byte[] dataMsg)
        {
            if (!IsMatchLength<CMD_GM_BigWin_Board>(dataMsg)) return;
            CMD_GM_BigWin_Board bigWin_board = DataParse.BytesToStruct<CMD_GM_BigWin_Board>(dataMsg);
            if (bigWin_board.uUserId == CommonBase.MyUserInfo.uiUserID || bigWin_board.iWinMoney <= 0) return;

            for (int i = 0; i < players.Length; i++)
            {
                if (players[i].RateUserId((int)bigWin_board.uUserId))
                {
                    players[i].OpenPrizeAnimation(bigWin_board.iPlayerMoney, bigWin_board.iWinMoney, bigWin_board.cbBigPrize == 1);
                }
            }
        }

        /// <summary>
        /// Seats a joining player in the first empty seat among 0 to 4, where an empty seat has
        /// UserId ≤ 0. A player already seated is left alone, and a joiner is not shown when all
        /// five seats are taken.
        /// </summary>
        public void InsertPlayer(SUserBaseInfo userInfo)
        {
            int index = -1;
            for (int i = 0; i < 5; i++)
            {
                PlayerInfo oldPlayer = players[i].GetPlayerInfo();
                int UserId = oldPlayer.UserId;
                if (UserId == userInfo.uiUserID)
                {
                    return;
                }
            }

            //查找空闲的用户位置
            for (int i = 0; i < 5; i++)
            {
                PlayerInfo oldPlayer = players[i].GetPlayerInfo();
                int UserId = oldPlayer.UserId;
                if (UserId <= 0)
                {
                    index = i;
                    break;
                }
            }

            //设置空闲位置的用户信息
            if (index >= 0)
            {
                PlayerInfo player = new PlayerInfo()
                {
                    UserId = userInfo.uiUserID,
                    UserMoney = userInfo.iMoney,
                    UserName = userInfo.szNickName,
                    UserImageNO = userInfo.iImageNO,
                    iPhotoFrame = userInfo.iPhotoFrame,
                    szGameSign = userInfo.szGameSign
                };

                players[index].Set(player);
            }
        }

        /// <summary>
        /// Empties the first seat among 0 to 4 that holds this user by setting UserId -1. Other
        /// players keep their seats, and the gap stays until InsertPlayer or UpDatePlayerInfo fills
        /// it.
        /// </summary>
        public void RemovePlayer(SUserBaseInfo userInfo)
        {
            int index = -1;
            for (int i = 0; i < 5; i++)
            {
                PlayerInfo oldPlayer = players[i].GetPlayerInfo();
                if (oldPlayer.UserId == userInfo.uiUserID)
                {
                    index = i;
                    break;
                }
            }

            if (index >= 0)
            {
                PlayerInfo player = new PlayerInfo()
                {
                    UserId = -1
                };

                players[index].Set(player);
            }
        }

        /// <summary>
        /// Rebuilds seats 0 to 4 from the full user list. With more than five users the list is
        /// first shuffled by swapping each position with a random one, so the five shown can differ
        /// on each call.
        /// </summary>
        public void UpDatePlayerInfo()
        {
            List<SUserBaseInfo> playerList = GameManager.Instance.UserBaseInfo;

            //随机打乱 列表
            int iRandom = 0;
            SUserBaseInfo temp = new SUserBaseInfo();
            if (playerList.Count > 5)
            {
                for (int i = 0; i < playerList.Count; i++)
                {
                    iRandom = UnityEngine.Random.Range(0, playerList.Count);
                    if (iRandom != i)
                    {
                        temp = playerList[i];
                        playerList[i] = playerList[iRandom];
                        playerList[iRandom] = temp;
                    }
                }
            }


            List<PlayerInfo> temps = new List<PlayerInfo>();

            // 筛选玩家
            for (int i = 0; i < playerList.Count; i++)
            {
                // The local user is skipped here because seat 5 is set separately at the end.
                if (playerList[i].uiUserID == CommonBase.MyUserInfo.uiUserID) continue;
                PlayerInfo newPlayer = new PlayerInfo()
                {
                    UserId = playerList[i].uiUserID,
                    UserMoney = playerList[i].iMoney,
                    UserName = playerList[i].szNickName,
                    UserImageNO = playerList[i].iImageNO,
                    iPhotoFrame = playerList[i].iPhotoFrame,
                    szGameSign = playerList[i].szGameSign
                };

                PlayerInfo containsPlayer = temps.Find(item => item.UserId == playerList[i].uiUserID);

                if (containsPlayer.UserId == playerList[i].uiUserID)
                {
                    temps.Remove(newPlayer);
                    temps.Add(newPlayer);
                }
                else
                {
                    temps.Add(newPlayer);
                }
            }

            // 设置默认玩家
            for (int i = 0; i < 5; i++)
            {
                // The first five entries fill seats 0 to 4 in order, and any seat beyond the list
                // becomes empty with UserId -1.
                if (i < temps.Count)
                {
                    players[i].Set(temps[i]);
                }
                else
                {
                    PlayerInfo newPlayer = new PlayerInfo()
                    {
                        UserId = -1
                    };

                    players[i].Set(newPlayer);
                }
            }

            // 设置自己
            PlayerInfo myplayer = new PlayerInfo()
            {
                UserId = CommonBase.MyUserInfo.uiUserID,
                UserMoney = CommonBase.MyUserInfo.iMoney,
                UserName = CommonBase.MyUserInfo.szNickName,
                UserImageNO = CommonBase.MyUserInfo.iImageNO,
                iPhotoFrame = CommonBase.MyUserInfo.iPhotoFrame,
                szGameSign = CommonBase.MyUserInfo.szGameSign
            };

            players[5].Set(myplayer);
        }

        public void ReSetBaoChiData(byte[] dataMsg)
        {
            // Replaces the pool record list from a bulk message. Byte 0 holds the record count N,
            // then come N fixed-size records with record i starting at 1 + i × structLength. For
            // example, with 40-byte records, record 2 starts at byte 81.
            baoChiList.Clear();

            int listLength = dataMsg[0];
            int structLength = DataParse.GetStructLength<PoolRecordItem>();
            for (int i = 0; i < listLength; i++)
            {
                byte[] barry = new byte[structLength];
                Array.Copy(dataMsg, i * structLength + 1, barry, 0, structLength);
                if (!IsMatchLength<PoolRecordItem>(barry)) continue;
                PoolRecordItem item = DataParse.BytesToStruct<PoolRecordItem>(barry);
                // The time is read from the record's ASCII bytes and the nickname through
                // CommonManager.ByteArrayToString; the amount is kept as text.
                BaoChiInfo info = new BaoChiInfo()
                {
                    DataTime = new string(System.Text.Encoding.ASCII.GetChars(item.sTime)),
                    UserName = CommonManager.ByteArrayToString(item.sNiChen),
                    WinMoney = item.iMoney.ToString()
                };
                baoChiList.Add(info);
            }
        }

        /// <summary>
        /// Adds one live pool win to the record list, stamped with the local time. A winner not
        /// found by GetUserItemInfoById adds nothing.
        /// </summary>
        public void NoteBaoChiData(byte[] dataMsg)
        {
            if (!IsMatchLength<BigPoolData>(dataMsg)) return;
            BigPoolData neapData = DataParse.BytesToStruct<BigPoolData>(dataMsg);
            SUserBaseInfo userInfo = GameManager.Instance.GetUserItemInfoById(neapData.uUserId);
            if (userInfo != null)
            {
                BaoChiInfo info = new BaoChiInfo()
                {
                    DataTime = DateTime.Now.ToString(),
                    UserName = userInfo.szNickName,
                    WinMoney = neapData.iWinMoney.ToString()
                };
                // The list keeps at most ten entries; the oldest, at index 0, is dropped first.
                if (baoChiList.Count >= 10)
                {
                    baoChiList.RemoveAt(0);
                }
                baoChiList.Add(info);

                if (UiBaoChiList != null && UiBaoChiList.gameObject.activeSelf)
                {
                    UiBaoChiList.UpdateUI(baoChiList);
                }
            }
        }

        /// <summary>
        /// Used after every chip change: it restores the bet controls and cancels both auto modes
        /// and the cancel button.
        /// </summary>
        void UpdateGameStatusByMoney()
        {
            UpdateGameUIBtnFuns(_dataPlayerMoney, 0);

            _isGameAutoGuaJi = false;
            _isGameAuto = false;
            BtnAutoCancel.gameObject.SetActive(false);
        }

        /// <summary>
        /// Prepares and sends one spin. A pending PlayLightAnima is cancelled so it cannot
        /// re-enable controls mid-request. Flashes are hidden, chip buttons locked, and any
        /// previous win cleared from the labels. Auto spins wait one second first.
        /// </summary>
        System.Collections.IEnumerator StartCallback(bool isAuto = false)
        {
            if (IsInvoking("PlayLightAnima"))
            {
                CancelInvoke("PlayLightAnima");
            }

            GameUIHidePoolPrize();
            GameUIHidePrizeFlash();

            GameUISetBetScoreMinusStatus(false);
            GameUISetBetScoreAddStatus(false);
            GameUISetBetBetterStatus(false);

            if (_dataWinScore > 0)
            {
                _dataWinScore = 0;
                GameUISetLblBank(_dataPlayerMoney);
                GameUISetLblWin(0);
            }

            if (isAuto)
            {
                yield return new WaitForSeconds(1f);
            }

            // The balance after the bet must not go below zero. With 500 money, a chip of 100 and
            // multiplier 3, the result is 200 and the spin is sent; with a chip of 200 it is -100
            // and the spin is refused. The local balance is not reduced here; the new one comes in
            // PlayGame_Result.
            long tempdataPlayerMoney = _dataPlayerMoney - _dataChips[_dataPointNum] * _dataYaBet;

            if (tempdataPlayerMoney >= 0)
            {
                // The chip value is sent as int and the multiplier (1 to 3) as a byte.
                CMD_GM_PlayGame dataParam = new CMD_GM_PlayGame()
                {
                    nPlayerBet = (int)_dataChips[_dataPointNum],
                    cbLevel = (byte)_dataYaBet
                };

                GameManager.Instance.SendGameData(dataParam, 2000180, (int)ASS_GAME_TYPE.GM_SUB_C_PLAY);
            }
            else
            {
                // Not enough money: shows a bank or recharge tip depending on the bank balance,
                // makes Start clickable again, ends both auto modes and restores the bet controls.
                long bank = CommonBase.MyUserInfo.iBank;
                string tip = string.Empty;

                if (bank > 0)
                {
                    tip = " 您的金币不足,请到保险箱取钱!";
                }
                else
                {
                    tip = " 您的金币不足,请进行充值操作!";
                }

                GameUIEnableBtnStart(true);

                CshapTolLua.ShowMessageBox(tip, null, null);

                _isGameAutoGuaJi = false;
                _isGameAuto = false;
                BtnAutoCancel.gameObject.SetActive(false);

                UpdateGameUIBtnFuns(_dataPlayerMoney, _dataWinScore);
            }
        }

        /// <summary>
        /// Re-enables the chip buttons, Start and the multiplier buttons together.
        /// </summary>
        void UpdateGameUIBtnFuns(long money, long winScore)
        {
            GameUISetBetScoreMinusStatus(true);
            GameUISetBetScoreAddStatus(true);
            GameUISetBetBetterStatus(true);
            GameUISetBtnStartState(true);
            GameUISetBtnYaState(true);
        }

        /// <summary>
        /// Clears any stop still scheduled by the auto-stop mode, so a manual stop and the timed
        /// one do not both reach rollLogic.QuitStop.
        /// </summary>
        void AllStopCallback()
        {
            if (IsInvoking("AllStopCallback"))
            {
                CancelInvoke("AllStopCallback");
            }
            rollLogic.QuitStop();
        }

        /// <summary>
        /// Starts the next spin only while an auto flag is set, with Start unclickable and the
        /// one-second auto delay in StartCallback.
        /// </summary>
        void GameAuto()
        {
            if (_isGameAuto || _isGameAutoGuaJi)
            {
                GameUIEnableBtnStart(false);
                StartCoroutine(StartCallback(true));
            }
        }

        //----------------------------消息处理


        public void GameStation_Play(byte[] dataMsg)
        {
            // Applies the table snapshot the server sends: balance, last icons, chip list, pool
            // amounts and the number of usable chips. It then redraws every label and unlocks the
            // controls.
            if (!IsMatchLength<CMD_GM_Station_Play>(dataMsg)) return;
            CMD_GM_Station_Play _dataAllData = DataParse.BytesToStruct<CMD_GM_Station_Play>(dataMsg);
            _dataPlayerMoney = _dataAllData.nPlayerMoney;
            Array.Copy(_dataAllData.byGameResult, _dataCurrGameResult, _dataCurrGameResult.Length);
            int[] chips = new int[10];
            Array.Copy(_dataAllData.NoteChip, chips, chips.Length);
            // Each chip value is copied into the long array, and the slot whose value equals the
            // server's current bet becomes the bet index. If several slots match, the last match
            // wins. If none match, the old index is kept, at most the last chip sent.
            for (int i=0;i< chips.Length; i++)
            {
                _dataChips[i] = chips[i];
                if(_dataChips[i]== _dataAllData.nPlayerBet)
                {
                    _dataPointNum = i;
                }
            }
            // The pool labels take big from index 0 and small from index 1.
            PoolPlaneRefresh(_dataAllData.PoolMoney);
            _dataWinScore = 0;
            _dataPointMin = 0;
            int iNoteCount = _dataAllData.NoteChipCount;
            // The bet index walks from 0 to NoteChipCount - 1, kept within the 10 slots of _dataChips.
            _dataPointMax = Mathf.Clamp(iNoteCount - 1, 0, 9);
            // Pulls the bet index into the new range. With NoteChipCount 5 the maximum is 4, so an
            // index of 9 left over from start-up becomes 4.
            _dataPointNum = Mathf.Min(_dataPointNum, _dataPointMax);

            GameUISetLblBetPoint(_dataChips[_dataPointNum]);
            GameUISetLblBetAll(_dataYaBet * _dataChips[_dataPointNum]);
            GameUISetLblBank(_dataPlayerMoney);
            GameUISetLblWin(_dataWinScore);

            GameUIResetGame();

            // Shows the last result on the icons without running them.
            InstanceRollgic(_dataCurrGameResult);
            UpdateGameUIBtnFuns(_dataPlayerMoney, _dataWinScore);
        }

        bool IsMatchLength<T>(byte[] dataMsg)
        {
            // A message must match the struct size exactly. On a mismatch it logs both sizes and
            // returns false, and every caller then drops the message.
            int len = DataParse.GetStructLength<T>();
            if (len != dataMsg.Length)
            {
                Debug.LogError("len not match! clent=" + len + " server=" + dataMsg.Length);
                return false;
            }
            return true;
        }

        public void InstanceRollgic(byte[] prize)
        {
            rollLogic.SetInitPrize(prize);
        }

        /// <summary>
        /// Spin result from the server. Money and win are stored, and until RollOver the bank label
        /// and seat 5 show the balance without the win. For example, with a balance of 1500 and a
        /// win of 300, they show 1200 while the icons run.
        /// </summary>
        public void PlayGame_Result(byte[] dataMsg)
        {
            if (!IsMatchLength<CMD_GM_PlayRollResult>(dataMsg)) return;
            CMD_GM_PlayRollResult dataAllData = DataParse.BytesToStruct<CMD_GM_PlayRollResult>(dataMsg);
            _dataWinScore = dataAllData.nWinScore;
            _dataPlayerMoney = dataAllData.nPlayerMoney;
            _iPrizeIndex = dataAllData.cbPrizeIndex;
            _iPoolIndex = dataAllData.cbPoolIndex;
            _isBigPool = dataAllData.cbBigPool==1;
            Array.Copy(dataAllData.cbRollData, _dataCurrGameResult, _dataCurrGameResult.Length);
            _iPoolWinMoney = dataAllData.nPoolWinMoney;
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

            // From here the roll is under way: the icons run with the result, the scroll sound
            // loops, Start and the multipliers are taken away and Stop becomes clickable.
            mGameState = GameState.PLAY_STATE_ROLL;
            rollLogic.StartRun(_dataCurrGameResult);
            EventManager.Instance.Excute(AUDIOMANAGER.PLAYBGSOURCE, new EventParams("runeffect", true));

            GameUISetBtnStartState(false);
            GameUISetBtnYaState(false);
            GameUIEnableBtnStop(true);

            // In the auto-stop mode the reels are stopped by themselves 0.5 s later through
            // AllStopCallback.
            if (_isGameAutoGuaJi)
            {
                Invoke("AllStopCallback", 0.5f);
            }
        }

        #region 彩金
        public void PoolPlaneRefresh(long[] poolData)
        {
            // poolData must hold at least two amounts: big at index 0 and small at index 1.
            LbBigCaiJin.text = AddDotToString(poolData[0]);
            LbSmallCaiJin.text = AddDotToString(poolData[1]);
        }

        string AddDotToString(long target)
        {
            return GameBase.ParseValueAddDot(target);
        }
        #endregion

        /// <summary>
        /// Reads bytes 1, 6 and 11 into one group and bytes 2, 7 and 12 into another, a stride of
        /// 5. It returns true as soon as some value from iSpecialIconIdex appears in both groups,
        /// and false otherwise.
        /// </summary>
        bool CheckSpecialPrize(byte[] prizeResult)
        {
            byte[] iconlist = new byte[3];
            byte[] iconlist2 = new byte[3];
            for (int i = 0; i < 3; i++)
            {
                iconlist[i] = prizeResult[5 * i+1];
                iconlist2[i] = prizeResult[5 * i+2];
            }
            for (int i = 0; i < iSpecialIconIdex.Length; i++)
            {
                bool bWinFlag = false;
                bool bWinFlag2 = false;
                for (int j = 0; j < 3; j++)
                {
                    if (iSpecialIconIdex[i] == iconlist[j])
                    {
                        bWinFlag = true;
                    }
                }
                for (int j = 0; j < 3; j++)
                {
                    if (iSpecialIconIdex[i] == iconlist2[j])
                    {
                        bWinFlag2 = true;
                    }
                }
                if (bWinFlag && bWinFlag2)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Sets the NGUI button state through UICommonHelp, then tints each button's "Background"
        /// child sprite: black when disabled, white when normal. Other states, missing buttons and
        /// buttons without that child keep their colour.
        /// </summary>
        void SetBtnEnableStatus(UIButtonColor.State state, params UIButton[] btns)
        {
            UICommonHelp.SetBtnState(state, btns);

            for (int i = 0; i < btns.Length; i++)
            {
                UIButton btn = btns[i];
                if (btn)
                {
                    Transform bg = UICommonHelp.FindChildByName<Transform>(btn.gameObject, "Background");
                    if (bg)
                    {
                        UISprite bgSprite = bg.GetComponent<UISprite>();
                        switch (state)
                        {
                            case UIButtonColor.State.Disabled:
                                bgSprite.color = new Color(0, 0, 0, 1.0f);
                                break;
                            case UIButtonColor.State.Normal:
                                bgSprite.color = new Color(1, 1, 1, 1);
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The chat dot is shown only while the chat button itself is visible.
        /// </summary>
        private void LogicToUiRedDotRefresh()
        {
            if (BtnChat.gameObject.activeSelf && GoRedDot)
            {
                GoRedDot.SetActive(true);
            }
        }

        void OnDestroy()
        {
            // Removes the handler registered in InitUI so the event manager no longer calls into a
            // destroyed object.
            EventManager.Instance.UnRegist(HallUIMsgDefine.LogicToUiRedDotRefresh, LogicToUiRedDotRefresh);
        }

        /// <summary>
        /// Returns the cached manager, else the first one found in the scene, else a new GameObject
        /// carrying this component.
        /// </summary>
        public static GameUIManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = FindObjectOfType(typeof(GameUIManager)) as GameUIManager;
                    if (_instance == null)
                    {
                        _instance = new GameObject("Singleton of " + (typeof(GameUIManager).ToString())
                                       , typeof(GameUIManager)).GetComponent<GameUIManager>();
                    }
                }
                return _instance;
            }
        }
    }
}
