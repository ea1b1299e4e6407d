/*
 * Drives the table screen of a five-seat, three-card betting game, where seat 0 is always the
 * local player. Awake looks up the child objects and Start wires the buttons; half a second later
 * GameManager is told to start listening for data. Server messages then arrive through the public
 * methods (sit and leave, deal, turn notice, action result, look, compare, settlement, reconnect
 * snapshot, prize pool). These update the PlayData seats, which are indexed by view position
 * through GetLogicToUISit. Local actions go out as note-result messages through BetNote. The flags
 * IsInGame, IsGmaeOver, ShowAccountLock and ISInComPare are shared across these paths, and sit or
 * leave events that arrive during settlement are queued and replayed four seconds later.
 */
using UnityEngine;
using System.Collections;
using Common_Game;
using System.Collections.Generic;
using Common;
using System;

namespace _106
{
    /// <summary>
    /// Singleton MonoBehaviour: Awake stores the instance, and other code reaches this table UI
    /// through the static Instance property.
    /// </summary>
    public class GameUIManager : MonoBehaviour
    {

        /// <summary>
        /// Five seat components, found by child name "Playeritems/0" to "Playeritems/4". Index 0 is
        /// the local player, and any other player lands at the index that GetLogicToUISit computes
        /// from their desk station.
        /// </summary>
        public PlayData[] plays;
        public GameObject MenuBtn;
        public UIPlayTween MenuTween;

        public GameObject CloseBtn;
        public GameObject SettingBtn;
        public GameObject BankBtn;
        public GameObject HelpBtn;
        public GameObject BtnChat;
        public GameObject GoRedDot;
        public GameObject JiaZhu_Box;
        public GameObject LookCardBtn;
        public GameObject CompareCardBtn;
        public GameObject GiveUpCardBtn;
        /// <summary>
        /// Four raise buttons. Button i shows iAddNote[i] (doubled once the local hand is looked
        /// at) and is sent to the server as note index i + 1.
        /// </summary>
        public GameObject[] NoteBetBtn;
        /// <summary>
        /// Follow-to-end toggle: while it is on, a turn notice for the local seat sends a plain
        /// follow after 0.5 s instead of showing the action buttons. SendCard turns it off at each
        /// deal.
        /// </summary>
        public UIToggle GendaodiBtn;
        public GameObject AllBetBtn;
        public GameObject GenzhuBtn;
        /// <summary>
        /// Toggle shown after the local player folds or loses a compare; each click sends its
        /// current value as the enable-look-card flag.
        /// </summary>
        public UIToggle BtnJieSuLiangPai;
        public GameObject BtnLiangPai;
        public GameObject JiaZhuBtn;
        public GameObject JiaZhuBtn_m;
        public GameObject SendCardObj;

        public GameObject HuanZhuang;
        #region 第二级面板

        public GameObject PanelSecond;
        public UILabel Lb_Limit;
        public UILabel Label_ZongZhu;
        public UILabel Label_ChangCi;
        public UILabel Label_JuShu;

        private UILabel LbJiangChi;
        private UIButton BtnJiangChi;

        private GameUIJiangChi uiJiangChi;
        private GamePlayerInfor UiPlayerInfo;
        private GameObject uiWinPool;
        #endregion


        public Bipai BiPaiGroup;
        public UIClock ClockObj;
        public GameObject CM_Item;
        public GameObject CM_Item_2;
        /// <summary>
        /// Chips currently on the table that use the CM_Item template; they are moved to CM_Cache
        /// when the chips are gathered.
        /// </summary>
        List<GameObject> CM_ItemList = new List<GameObject>();
        /// <summary>
        /// Hidden CM_Item chips waiting for reuse; getchouma takes from the front of this list
        /// before it instantiates a new one.
        /// </summary>
        List<GameObject> CM_Cache = new List<GameObject>();
        /// <summary>
        /// The same pair of active and cached lists for the larger Gold_Item chip, which BetCM_Item
        /// uses for bets of at least three times the top raise.
        /// </summary>
        List<GameObject> CM_ItemList_2 = new List<GameObject>();
        List<GameObject> CM_Cache_2 = new List<GameObject>();
        /// <summary>
        /// Countdown ring of whichever seat is acting; Update drains its fillAmount from runtime
        /// and AllTime while iscanrun is true.
        /// </summary>
        private UISprite Sprite_Time;
        private float runtime;
        private float AllTime;
        private bool iscanrun;
        private UIRule uiRule;

        //  扎金花下分状态    下分后的显示状态?
        [HideInInspector]
        public bool IsInGame = false;        //是否已经下注,下注后不可退出    已經下分=TRUE
        //  是否游戏结束  结束后可以进行换桌的行为（游戏结束后会进行换桌操作，换桌后折牌，等待新一轮游戏开始）
        [HideInInspector]
        public bool IsGmaeOver;       //是否游戏结束  是否结算后等待可继续中

        /// <summary>
        /// Per desk station flags (indexed by logical station, not view seat) read in ShowAccount
        /// to decide whether a folded player's cards are shown face up. Awake creates five entries.
        /// </summary>
        public bool[] bEnableLookCard;
        #region 字段视图界面关联------------>  5    全局变量

        //视图
        //第二界面-视图

        // 最大一注的金额------->玩家操作界面的下注按钮的数值显示
        private long cbNoteMoney_now;
        private long zontzhu;
        /// <summary>
        /// Total pot. The setter also rewrites Label_ZongZhu, so every change must go through the
        /// property to keep the label in step.
        /// </summary>
        public long ZontZhu
        {
            set
            {
                zontzhu = value;
                Label_ZongZhu.text = GameBase.ParseValue(zontzhu,false) + string.Empty;
            }
            get
            {
                return zontzhu;
            }
        }
        //换桌按钮的关闭?
        private bool IsChanggeScene;
        /// <summary>
        /// True from the moment a settlement message arrives until ShowUIClock ends four seconds
        /// later, or until a table change. While it is set, PlayerSit and PlayerLeft only queue
        /// their events.
        /// </summary>
        private bool ShowAccountLock;



        /// <summary>
        /// 本手选择比牌！每手一次！
        /// </summary>
        private bool CompareSelect;

        /// <summary>
        /// Desk station named by the latest turn notice. NoteResult and LookCard compare it with
        /// the local station to know whether it is still the local player's turn.
        /// </summary>
        private byte NoteSitNow;            //        ----->本轮下注状态是谁  （可触发下一级事件 - 下注按键显示？）
        /// <summary>
        /// Circle count from the latest turn notice; IsCanQuanYa needs it to reach
        /// iStuffyCardCount.
        /// </summary>
        private uint uCurGameCircles;         //         -------->已经数圈
        /// <summary>
        /// Sit and leave events queued while ShowAccountLock is set, replayed in arrival order by
        /// ShowUIClock.
        /// </summary>
        List<PlayerSitOrLeft> PlayerSitOrLeftList = new List<PlayerSitOrLeft>();
        #endregion


        /// <summary>
        /// Set while a compare animation runs. A settlement that arrives in that window is stored
        /// in GM_Account and shown from the compare-finished callback.
        /// </summary>
        bool ISInComPare = false;
        //账目缓存
        GameDefine.CMD_GM_Account GM_Account;
        /// <summary>
        /// Draw depth for the next chip, starting at 300. Each chip takes the depth and its label
        /// takes depth + 1, then the counter moves up by 2, so later chips draw over earlier ones.
        /// </summary>
        private int ChoumaDeth = 300;

        #region 筹码返回动画中各种定义 (引用)
        /// <summary>
        /// Three card bytes per view seat, saved in ShowAccount so that ShowDistrubute can attach a
        /// winner's hand to a prize entry.
        /// </summary>
        private byte[][] UserCardData = new byte[5][];
        /// <summary>
        /// Prize pool history shown in the pool panel, kept to at most ten entries.
        /// </summary>
        List<GameDefine.JiangChiInfo> jiangChiList = new List<GameDefine.JiangChiInfo>();
        List<GameDefine.PoolPrizeInfo> prizeList = new List<GameDefine.PoolPrizeInfo>();
        /// <summary>
        /// ------->从服务发来
        /// </summary>
        byte[] distrubuteData = new byte[0];


        private long ipoolMoney;        //彩金池的值
        private int iTaxVlue;           //税收
        #endregion


        private static GameUIManager instance;
        public static GameUIManager Instance
        {
            get
            {
                return instance;
            }
        }
        /// <summary>
        /// The order matters: PanelSecond, the seats and every button must be found before init()
        /// runs, because init touches all of them and reads plays[0].
        /// </summary>
        void Awake()
        {
            // Starts true so a prize pool payout that arrives before any hand is dealt is shown at
            // once by PoolDataDistrubute.
            IsGmaeOver = true;
            IsChanggeScene = false;
            CompareSelect = false;
            iscanrun = false;
            instance = this;
            ShowAccountLock = false;
            
            bEnableLookCard = new bool[5];
            plays = new PlayData[5];
            PanelSecond = Common.UICommonHelp.FindChildByName(GameManager.Instance.gameObject, "UI_ZJH/PanelSecond/UIStretch/Group").gameObject;
            //初始化5个玩家 赋值Playdata 方便后续引用及操作---->长有功能
            for (int i = 0; i < 5; i++)
            {
                // Each seat must exist under Playeritems with names "0" to "4"; a missing child
                // throws here.
                plays[i] = transform.FindChild("Playeritems/" + i.ToString()).gameObject.GetComponent<PlayData>();
            }
            // Seat 0 is flagged as the local player's seat, matching GetLogicToUISit, which maps
            // the local desk station to 0.
            plays[0].IsMy = true;

            MenuTween = transform.FindChild("Btn_Group/Menu_RightBox").gameObject.GetComponent<UIPlayTween>();
            MenuBtn = transform.FindChild("Btn_Group/BtnMenu_Right").gameObject;
            CloseBtn = transform.FindChild("Btn_Group/Menu_RightBox/BtnClose").gameObject;
            SettingBtn = transform.FindChild("Btn_Group/Menu_RightBox/BtnSet").gameObject;
            BankBtn = transform.FindChild("Btn_Group/Menu_RightBox/BtnBank").gameObject;
            HelpBtn = transform.FindChild("Btn_Group/Menu_RightBox/BtnRule").gameObject;
            HuanZhuang =transform.FindChild("Btn_Group/BtnHuangZhuo").gameObject;
            LookCardBtn = transform.FindChild("Playeritems/0/CardItems/BtnKanPai").gameObject;
            CompareCardBtn = transform.FindChild("Btn_Group/BtnBiPai").gameObject;
            GiveUpCardBtn = transform.FindChild("Btn_Group/BtnQiPai").gameObject;
            AllBetBtn = transform.FindChild("Btn_Group/BtnQuanYa").gameObject;
            BtnJieSuLiangPai = transform.FindChild("Btn_Group/BtnJieSuLiangPai").gameObject.GetComponent<UIToggle>();
            BtnLiangPai = transform.FindChild("Btn_Group/BtnLiangPai").gameObject;
            JiaZhu_Box = transform.FindChild("Btn_Group/JiaZhu_Box").gameObject;
            // Exactly four raise buttons, BtnCM0 to BtnCM3, matching iAddNote[0..3].
            NoteBetBtn = new GameObject[4];
            for (int i = 0; i < 4; i++)
            {
                NoteBetBtn[i] = transform.FindChild("Btn_Group/JiaZhu_Box/BtnCM" + i.ToString()).gameObject;
            }
            JiaZhuBtn = transform.FindChild("Btn_Group/BtnMenPaiJiaZhu").gameObject;
            JiaZhuBtn_m = transform.FindChild("Btn_Group/BtnMingPaiJiaZhu").gameObject;
            GendaodiBtn = transform.FindChild("Btn_Group/BtnGenDaoDi").gameObject.GetComponent<UIToggle>();
            GenzhuBtn = transform.FindChild("Btn_Group/BtnGenZhu").gameObject;
            BiPaiGroup = transform.FindChild("BiPai_Group").gameObject.GetComponent<Bipai>();
            CM_Item = transform.FindChild("CM_Group/CM_Item").gameObject;
            // The two chip templates stay hidden; chips are clones of them created in getchouma
            // and getchouma2.
            CM_Item.SetActive(false);
            CM_Item_2 = transform.FindChild("CM_Group/Gold_Item").gameObject;
            CM_Item_2.SetActive(false);

            Lb_Limit = transform.FindChild("BtnGameBack/Lb_Limit").GetComponent<UILabel>();
            Label_ZongZhu = transform.FindChild("Room_Infor/Label_ZongZhu").GetComponent<UILabel>();
            Label_ChangCi = transform.FindChild("Room_Infor/Label_ChangCi").GetComponent<UILabel>();
            Label_JuShu = transform.FindChild("Room_Infor/Label_JuShu").GetComponent<UILabel>();
            // The first three characters of the room name are dropped, so the name must have at
            // least three characters or Substring throws.
            Label_ChangCi.text = CommonBase.szGameRoomName.Substring(3, CommonBase.szGameRoomName.Length - 3);
            Label_JuShu.text = "第0圈";

            #region 获取奖池及相关组件的变量
            LbJiangChi = Common.UICommonHelp.FindChildByName<UILabel>(this.transform.gameObject, "BtnJiangChi/Label_Coin");
            BtnJiangChi = Common.UICommonHelp.FindChildByName<UIButton>(this.transform.gameObject, "BtnJiangChi");
            //点击---->OpenJiangChiPlane
            EventDelegate.Set(BtnJiangChi.onClick, new EventDelegate.Callback(OpenJiangChiPlane));
            #endregion
            // The toggle's value has already changed when the click arrives, so wenqipai sends the
            // new state.
            UIEventListener.Get(BtnJieSuLiangPai.gameObject).onClick = (go) => {
                wenqipai();
            };
            ClockObj = transform.FindChild("TipsGroup/LbTime").gameObject.GetComponent<UIClock>();
            ClockObj.gameObject.SetActive(false);
            BtnChat = transform.FindChild("BtnChat").gameObject;
            BtnChat.SetActive(CommonBase.IsShowChat);
            GoRedDot = transform.FindChild("BtnChat/IconRedDot").gameObject;
            SendCardObj = transform.FindChild("SendCard").gameObject;
            uiRule = Common.UICommonHelp.FindChildByName<UIRule>(PanelSecond, "GameHelp");
            uiJiangChi = Common.UICommonHelp.FindChildByName<GameUIJiangChi>(PanelSecond, "Game_JiangChi");
            UiPlayerInfo = Common.UICommonHelp.FindChildByName<GamePlayerInfor>(PanelSecond, "GamePlayerInfor");
            uiWinPool = Common.UICommonHelp.FindChildByName(PanelSecond, "Game_JiangChi_Win").gameObject;
            // init hides every action control; ZontZhu = 0 then clears the pot label through the
            // setter.
            init();
            ZontZhu = 0;
            BtnJieSuLiangPai.value = false;
        }

        /// <summary>
        /// Tells the server whether the local desk station lets others see its cards, sending 1
        /// when the toggle is on and 0 when it is off. SetContorNowPlayer also calls it after a
        /// reconnect to send the preference again.
        /// </summary>
        public void wenqipai()
        {
            GameDefine.CMD_GM_Enable_LookCard CMD_GM_Enable_LookCard = new GameDefine.CMD_GM_Enable_LookCard();
            CMD_GM_Enable_LookCard.cbDeskStation = (byte)CommonBase.MyUserInfo.iDeskStation;

            CMD_GM_Enable_LookCard.cbEnable = (byte)(BtnJieSuLiangPai.value?1:0);
            GameManager.Instance.SendGameData<GameDefine.CMD_GM_Enable_LookCard>(CMD_GM_Enable_LookCard, (int)GameRoomConfig.NetMsgMain.ASS_GR_GAME_BASE, GameDefine.CMD_GM_ENABLE_LOOKCARD);

        
        }
        /// <summary>
        /// 重连后的隐藏
        /// </summary>
        private void init()
        {
            uiRule.gameObject.SetActive(false);
            uiJiangChi.gameObject.SetActive(false);
            UiPlayerInfo.gameObject.SetActive(false);
            uiWinPool.gameObject.SetActive(false);
            JiaZhuBtn.SetActive(false);
            JiaZhuBtn_m.SetActive(false);
            CompareCardBtn.SetActive(false);
            GiveUpCardBtn.SetActive(false);
            GendaodiBtn.gameObject.SetActive(false);
            GenzhuBtn.SetActive(false);
            JiaZhu_Box.SetActive(false);
            BtnJieSuLiangPai.gameObject.SetActive(false);
            AllBetBtn.SetActive(false);
            if (!plays[0].IsActive || plays[0].IsLook|| !IsInGame)
            {
                LookCardBtn.SetActive(false);
            }      
            BtnLiangPai.SetActive(false);

            BtnJieSuLiangPai.value = false;
        }

        /// <summary>
        /// Registers the chat red-dot event (OnDestroy removes it), builds the audio object,
        /// applies the saved sound settings and binds the button handlers.
        /// </summary>
        private void Start()
        {
            EventManager.Instance.Regist(HallUIMsgDefine.LogicToUiRedDotRefresh, LogicToUiRedDotRefresh, true);
            GameObject audiogoj = new GameObject("AudioManager");
            // A new GameObject carries only a Transform, so this lookup finds nothing and the
            // component is added on the next line.
            AudioGameManager audiocompent = audiogoj.GetComponent<AudioGameManager>();
            if (audiocompent == null)
                //挂载声音管理类到对象上
                audiocompent = audiogoj.AddComponent<AudioGameManager>();

            //初始化游戏声音管理类
            audiocompent.InitUi();

            //设置背景音乐音量
            audiocompent.SetBgAudioSoureVolume(0.5f);
  
            //把管理声音的对象放到游戏的对象下 作为子对象 避免加载放慢 造成的资源加载慢 可以直接访问播放声音
            Common.UICommonHelp.SetParent(gameObject, audiogoj);

            // Music and effects switches come from saved preferences, and both default to on when
            // nothing is saved.
            EventManager.Instance.Excute(AUDIOMANAGER.BGSOURCESWITCH, new EventParams(Common.UICommonHelp.GetPlayerPrefsBool("is_open_music_game", true)));
            EventManager.Instance.Excute(AUDIOMANAGER.SOURCESWITCH, new EventParams(Common.UICommonHelp.GetPlayerPrefsBool("is_open_sound_game", true)));

            UIEventListener.Get(SettingBtn).onClick = OnBtnSettingCallback;
            UIEventListener.Get(CloseBtn).onClick = OnBtnClosePress;
            UIEventListener.Get(LookCardBtn).onClick = OnBtnLookCard;
            UIEventListener.Get(GiveUpCardBtn).onClick = OnBtnGiveUpCard;
            UIEventListener.Get(AllBetBtn).onClick = OnBtnAllBet;
            UIEventListener.Get(GenzhuBtn).onClick = OnBtnGenzhu;
            // Each press flips the selection; OnCompareCard then either shows the target buttons
            // on the seats or hides them again.
            UIEventListener.Get(CompareCardBtn).onClick = (go) =>
            {
                CompareSelect = !CompareSelect;
                OnCompareCard();
            };
            UIEventListener.Get(HelpBtn).onClick = OnHelpPress;
            UIEventListener.Get(BankBtn).onClick = OnBankPress;
            UIEventListener.Get(HuanZhuang).onClick = OnHuanZhuang;
            UIEventListener.Get(BtnChat).onClick = OnChatBtn;
            // The show-hand button after settlement always sends enable = 1 and hides itself,
            // unlike the toggle, which sends its current state.
            UIEventListener.Get(BtnLiangPai).onClick = (go) =>
            {
                BtnLiangPai.SetActive(false);
                GameDefine.CMD_GM_Enable_LookCard CMD_GM_Enable_LookCard = new GameDefine.CMD_GM_Enable_LookCard();
                CMD_GM_Enable_LookCard.cbDeskStation = (byte)CommonBase.MyUserInfo.iDeskStation;

                CMD_GM_Enable_LookCard.cbEnable = 1;
                GameManager.Instance.SendGameData<GameDefine.CMD_GM_Enable_LookCard>(CMD_GM_Enable_LookCard, (int)GameRoomConfig.NetMsgMain.ASS_GR_GAME_BASE, GameDefine.CMD_GM_ENABLE_LOOKCARD);

            };
            for (int i = 0; i < NoteBetBtn.Length; i++)
            {
                UIEventListener.Get(NoteBetBtn[i]).onClick = OnNoteBet;
            }
            // The hidden-hand and shown-hand raise buttons both open the same chip box; NoteNotice
            // and LookCard decide which of the two is visible.
            UIEventListener.Get(JiaZhuBtn).onClick = (go) =>
            {
                JiaZhu_Box.gameObject.SetActive(true);
            };
            UIEventListener.Get(JiaZhuBtn_m).onClick = (go) =>
            {
                JiaZhu_Box.gameObject.SetActive(true);
            };
            EventManager.Instance.Excute(AUDIOMANAGER.PLAYBGSOURCE, new EventParams("cheerful"));
            // Listening starts only after every handler above has been bound.
            StartCoroutine(StartNetWorking());
        }
        /// <summary>
        /// Waits 0.5 s, then asks GameManager to begin receiving game data.
        /// </summary>
        private IEnumerator StartNetWorking()
        {
            yield return new WaitForSeconds(0.5f);
            GameManager.Instance.GameBase_StartListenData();
        }

        private void OnBtnSettingCallback(GameObject go)
        {
            CshapTolLua.OpenGameSet();
        }
        /// <summary>
        /// Quitting is refused while a bet is down. The check runs again inside the confirm
        /// callback, because IsInGame can change while the dialog is open.
        /// </summary>
        void OnBtnClosePress(GameObject go)
        {
            if (IsInGame)
            {
                CshapTolLua.ShowMessageBox("您已经下注！请等待开奖后再退出！");
            }
            else
            {
                CshapTolLua.ShowMessageBox("是否退出游戏？", () =>
                {
                    if (IsInGame)
                    {
                        CshapTolLua.ShowLblMsgText("您已经下注！请等待开奖后再退出！");
                    }
                    else
                    {
                        GameManager.Instance.GameBase_QuitGame();
                    }
                });
            }
        }

        void OnHelpPress(GameObject go)
        {
            if (uiRule != null)
            {
                uiRule.gameObject.SetActive(true);
                uiRule.ShowUi(iTaxVlue);
            }
        }
        /// <summary>
        /// 仓库
        /// </summary>
        /// <param name="go"></param>
        void OnBankPress(GameObject go)
        {
            if (IsInGame)
            {
                CshapTolLua.ShowLblMsgText("正在游戏中，不能打开仓库！");
                return;
            }
            //如果没有绑定手机号则提示绑定
            if (ConfigStatic.StaticData.IsNeedBindBank)
            {
                CshapTolLua.ShowLblMsgText("请先绑定手机，再进入仓库进行操作！");
                return;
            }
            CshapTolLua.OpenBank();
            bool isBankTransfer = CommonBase.IsShowBankTransfer;
            //计算是否可以打开转账界面 1：普通仓库 -1：转账仓库
            EventManager.Instance.Excute(HallUIMsgDefine.UiToLogicBankRefresh, new EventParams((isBankTransfer ? 1 : -1)));
        }
        /// <summary>
        /// Table change works only when the room rule allows auto-sit and the player is not in a
        /// hand. The button's collider is disabled for one second through Invoke, the table UI is
        /// cleared, every seat is hidden and the loading screen is shown until the local PlayerSit
        /// arrives.
        /// </summary>
        void OnHuanZhuang(GameObject go)
        {
            LogUtility.Log(false, "换桌");
            if (IsInGame)
            {
                CshapTolLua.ShowMessageBox("你正在游戏中，不能换桌！");
                return;
            }
            if (CommonManager.IsAutoSit(CommonBase.dwRoomRule))
            {

                HuanZhuang.GetComponent<BoxCollider>().enabled = false;
                // Marks the change as under way so that PlayerLeft for the local user during the
                // move does not quit the game; PlayerSit for the local user clears it.
                IsChanggeScene = true;
                init();
                ClockObj.ResetTimeOutEvent();
                GetBackChouma();
                for (int i = 0; i < plays.Length; i++)
                {
                    if (plays[i].gameObject.activeInHierarchy)
                    {
                        plays[i].gameObject.SetActive(false);
                    }

                }
                ShowOrHideJoinGameLoading(true);
                Invoke("resethuanzhuobtn", 1f);
                // This stops only the settlement coroutine that ShowAccount started by name. Any
                // queued sit or leave events are then dropped on the next line without being
                // replayed.
                StopCoroutine("ShowUIClock");
                PlayerSitOrLeftList.Clear();
                ISInComPare = false;
                ShowAccountLock = false;
                plays[0].cbactive = false;
                plays[0].IsActive = false;
                // Two raw messages under the game main id, with sub ids 1 and 11, are sent in this
                // order.
                GameManager.Instance.SendGameData((int)GameRoomConfig.NetMsgMain.ASS_GR_GAME_BASE, 1);
                GameManager.Instance.SendGameData((int)GameRoomConfig.NetMsgMain.ASS_GR_GAME_BASE, 11);
            }
            else
            {
                CshapTolLua.ShowMessageBox("换桌失败！");
            }
        }

        public void ShowPlayInfo(SUserBaseInfo userInfo)
        {
            if (UiPlayerInfo != null)
            {
                UiPlayerInfo.gameObject.SetActive(true);
                UiPlayerInfo.ShowInfor(userInfo);
            }
        }

        void resethuanzhuobtn()
        {
            HuanZhuang.GetComponent<BoxCollider>().enabled = true;
        }
        /// <summary>
        /// Lights the chat red dot only while the chat button itself is visible.
        /// </summary>
        void LogicToUiRedDotRefresh()
        {
            if (BtnChat.gameObject.activeSelf)
            {
                GoRedDot.SetActive(true);
            }
        }
        void OnChatBtn(GameObject go)
        {
            CshapTolLua.OpenChat();
        }

        public void ShowOrHideContinueBtns(bool isShow)
        {
            HuanZhuang.SetActive(isShow);
        }
        /// <summary>
        /// While loading is shown, the table-change button is hidden, and hiding the loading screen
        /// brings it back.
        /// </summary>
        public void ShowOrHideJoinGameLoading(bool isShow)
        {
            LogUtility.Log(false, "===== >> 开始进入游戏 << ======");
            if (isShow)
            {
                CshapTolLua.OpenUIGameLoad();
            }
            else
            {
                GameManager.Instance.GameBase_HideGameLoadingScene();
                CshapTolLua.HideUIGameLoad();
            }
            ShowOrHideContinueBtns(!isShow);
        }

        //时间动画Update
        void Update()
        {
            if (iscanrun)
            {
                runtime += Time.deltaTime;
                float time = 1.0f;
                if (AllTime > runtime)
                {
                    time = (AllTime - runtime) / AllTime;
                }
                else
                {
                    time = 0.0f;
                    iscanrun = false;
                }
                if (time <= 0f)
                {
                    iscanrun = false;
                }
                Sprite_Time.fillAmount = time;
            }
            
        }
        //玩家坐下
        public void PlayerSit(SUserBaseInfo userInfo)
        {
            if (userInfo.iDeskStation > 4)
            {
                return;
            }
            if (ShowAccountLock)
            {
                PlayerSitOrLeftList.Add(new PlayerSitOrLeft() { indext = 1, iDeskStation = userInfo.iDeskStation, myuserInfo = userInfo });
                return;
            }

            if (userInfo.uiUserID == CommonBase.MyUserInfo.uiUserID)
            {

                ShowOrHideJoinGameLoading(false);
                IsChanggeScene = false;
                plays[0].SetPlayerInfo(userInfo);

            }
            else
            {
                for (int i = 0; i < 5; i++)
                {
                    if (plays[i].userInfo != null)
                    {
                        if (plays[i].userInfo.uiUserID == userInfo.uiUserID)
                        {
                            plays[i].PlayerLeft(); //先清掉以前坐在改位置上的信息
                        }

                    }
                }
                if (userInfo.iDeskStation != CommonBase.MyUserInfo.iDeskStation)
                {
                    int logictoUisit = GetLogicToUISit(userInfo.iDeskStation);
                    Debug.Log(logictoUisit + "         " + userInfo.iDeskStation + "     " + CommonBase.MyUserInfo.iDeskStation);
                    plays[logictoUisit].SetPlayerInfo(userInfo);
                }
            }
        }
        //更新玩家信息
        public void UdataUserInfo(SUserBaseInfo userInfo)
        {
            if (userInfo.iDeskStation > 4)
            {
                return;
            }
            int logictoUisit = GetLogicToUISit(userInfo.iDeskStation);
            plays[logictoUisit].userInfo = userInfo;
        }
        //玩家离开
        public void PlayerLeft(SUserBaseInfo userInfo)
        {
            if (ShowAccountLock)
            {
                PlayerSitOrLeftList.Add(new PlayerSitOrLeft() { indext = 2,iDeskStation = userInfo.iDeskStation, myuserInfo = userInfo });
                return;
            }
            if ((!IsChanggeScene) && userInfo.uiUserID == CommonBase.MyUserInfo.uiUserID)
            {
                GameManager.Instance.GameBase_QuitGame();
                return;
            }
            for (int i = 1; i < 5; i++)
            {
                if (plays[i].userInfo != null)
                {
                    if (userInfo.uiUserID == plays[i].userInfo.uiUserID)
                    {
                        plays[i].PlayerLeft(); //先清掉以前坐在改位置上的信息
                    }
                }
            }
        }
        //初始化下注Ui信息
        public void InitBet()
        {
            for (int i = 0; i < 4; i++)
            {
                if (plays[0].IsLook)
                {
                    NoteBetBtn[i].transform.FindChild("Label").GetComponent<UILabel>().text = GameBase.ParseValue(GameManager.Instance.iAddNote[i]*2);
                }
                else
                {
                    NoteBetBtn[i].transform.FindChild("Label").GetComponent<UILabel>().text = GameBase.ParseValue(GameManager.Instance.iAddNote[i]);
                }
                
            }
        }

        #region
        /// <summary>
        /// 获取逻辑操作1-3
        /// </summary>
        /// <param name="iDeskStation"></param>
        /// <returns></returns>
        public int GetLogicToUISit(int iDeskStation)
        {
            int logictoui = iDeskStation - CommonBase.MyUserInfo.iDeskStation + 5;
            logictoui = logictoui % 5;
            return logictoui;
        }
        #endregion


        //设置用户当前界面上的显示金钱
        public void UpdateMoney()
        {

        }
        //设置当前庄家
        public void SetNtDeskStation(byte deskid)
        {
            int ui_deskid = GetLogicToUISit(deskid);
            for (int i = 0; i < plays.Length; i++)
            {
                if (ui_deskid == i)
                {
                    plays[i].zhuangjiaobj.SetActive(true);
                }
                else
                {
                    plays[i].zhuangjiaobj.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Starts a hand: it resets the pot and note and walks logical stations 0 to 4. A seat that
        /// is occupied and flagged active in cbActive is dealt. A flagged-inactive seat, or an
        /// empty or hidden one, is marked inactive. When cbActive is null, occupied seats keep
        /// their flags.
        /// </summary>
        public void SendCard(GameDefine.CMD_GM_SendCard sendcard)
        {
            IsGmaeOver = false;
            init();
            ZontZhu = 0;
            cbNoteMoney_now = GameManager.Instance.iBaseNote;
            Label_JuShu.text = string.Format("第0/{0}圈", GameManager.Instance.iMaxGameCount);
            for (int i = 0; i < 5; i++)
            {
                int logiUiId = GetLogicToUISit(i);

                if (plays[logiUiId].gameObject.activeSelf && plays[logiUiId].userInfo != null)
                {
                    if (sendcard.cbActive != null)
                    {
                        if (sendcard.cbActive[i] == 1)
                        {
                            plays[logiUiId].SendCard();
                        }
                        else
                        {
                            plays[logiUiId].IsActive = false;
                            plays[logiUiId].cbactive = false;
                        }
                    }
                }
                else
                {
                    plays[logiUiId].IsActive = false;
                    plays[logiUiId].cbactive = false;
                }
            }

            // Chips left over from the previous hand are cleared at once, and a second later
            // BetChouma places the new antes.
            GetBackChouma();
            IsInGame = true;
            iscanrun = false;
            if (Sprite_Time != null)
            {
                Sprite_Time.gameObject.SetActive(false);
            }
            this.BtnJieSuLiangPai.gameObject.SetActive(false);
            Invoke("BetChouma", 1f);
            InitBet();
            ClockObj.ResetTimeOutEvent();
            ReSetButtonActive();
            StartCoroutine(PlaySenCard());
            // A compare selection still open from the previous hand is closed and its seat buttons
            // are hidden.
            if (CompareSelect)
            {
                CompareSelect = false;
                OnCompareCard();
            }
            GendaodiBtn.value = false;
        }
        /// <summary>
        /// Deals three rounds, 0.3 s apart. In each round every active occupied seat shows one more
        /// card back, which flies from (0, 94, 0) to that card's start position over 0.4 s.
        /// </summary>
        IEnumerator PlaySenCard()
        {
            SendCardObj.SetActive(true);
            for (int i = 0; i < 3; i++)
            {
                foreach (PlayData pl in plays)
                {
                    if (pl.gameObject.activeSelf && pl.userInfo != null && pl.IsActive)
                    {
                        pl.HandCard[i].gameObject.SetActive(true);
                        pl.HandCard[i].SetBackCardSprite();
                        pl.HandCard[i].transform.localPosition = new Vector3(0, 94, 0);
                        TweenPosition.Begin(pl.HandCard[i].gameObject, 0.4f, pl.HandCard[i].CardStartPosition);
                    }
                }
                EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("sendcard"));
                yield return new WaitForSeconds(0.3f);
            }
            SendCardObj.SetActive(false);
        }
        /// <summary>
        /// 初始筹码
        /// </summary>
        private void BetChouma()
        {
            for (int i = 0; i < plays.Length; i++)
            {
                if (plays[i].gameObject.activeSelf && plays[i].userInfo != null)
                {
                    if (plays[i].cbactive == true)
                    {
                        BetCM_Item(plays[i].position, GameManager.Instance.iBaseNote);
                        plays[i].AllBetMoney = GameManager.Instance.iBaseNote;
                        ZontZhu += GameManager.Instance.iBaseNote;
                    }
                }

            }
        }

        /// <summary>
        /// Action buttons differ only in kind and note index: look and fold send 0, follow sends 0
        /// and all-in sends 5. The amount is always sent as 0.
        /// </summary>
        void OnBtnLookCard(GameObject go)
        {
            BetNote(GameDefine.gametype.ENUM_OP_LOOKCARD, 0);
            LookCardBtn.SetActive(false);
        }
        void OnBtnGiveUpCard(GameObject go)
        {
            BetNote(GameDefine.gametype.ENUM_OP_GIVEUP, 0);
        }
        void OnBtnAllBet(GameObject go)
        {
            BetNote(GameDefine.gametype.ENUM_OP_NOTE, 5);
        }
        void OnBtnGenzhu(GameObject go)
        {
            BetNote(GameDefine.gametype.ENUM_OP_NOTE, 0);
            Debug.LogError("发送跟注");
        }

        /// <summary>
        /// Finds which raise button was clicked. The raise is sent only when the money left after
        /// this hand's bets, iMoney − AllBetMoney, is at least iAddNote[i].
        /// </summary>
        void OnNoteBet(GameObject go)
        {
            for (int i = 0; i < NoteBetBtn.Length; i++)
            {
                if (go == NoteBetBtn[i])
                {
                    if (CommonBase.MyUserInfo.iMoney - plays[0].AllBetMoney >= GameManager.Instance.iAddNote[i])
                    {
                        BetNote(GameDefine.gametype.ENUM_OP_NOTE, (byte)(i + 1));
                    }
                    else
                    {
                        CshapTolLua.ShowMessageBox("金币不足！");
                    }

                }
            }
        }
        /// <summary>
        /// Compare cost is twice the current note, doubled again when the local hand has been
        /// looked at, so a note of 100 gives 400. If the money left after bets is below that, a
        /// message is shown and the seat buttons stay as they are. Otherwise each active seat's
        /// compare target is shown or hidden to match CompareSelect.
        /// </summary>
        void OnCompareCard()
        {
            long bimoney = cbNoteMoney_now * 2;
            if (plays[0].IsLook)
            {
                bimoney = bimoney * 2;
            }
            if (bimoney > CommonBase.MyUserInfo.iMoney - plays[0].AllBetMoney)
            {
                CshapTolLua.ShowMessageBox("金币不足，不能比牌！");
                return;
            }

            foreach (PlayData pl in plays)
            {
                if (pl.gameObject.activeSelf && pl.userInfo != null)
                {
                    if (pl.IsActive && pl.CompareCardBtn)
                    {
                        pl.CompareCardBtn.transform.parent.gameObject.SetActive(CompareSelect);
                    }
                }
            }
        }
        /// <summary>
        /// Sends a compare request against the given desk station, which travels in the note index
        /// field, and then hides every seat's compare target.
        /// </summary>
        public void PlayerCompare(byte iDeskStation)
        {
            BetNote(GameDefine.gametype.ENUM_OP_COMPARE, iDeskStation);
            foreach (PlayData pl in plays)
            {
                if (pl.gameObject.activeSelf)
                {
                    if (pl.CompareCardBtn)
                    {
                        pl.CompareCardBtn.transform.parent.gameObject.SetActive(false);
                    }
                }
            }
        }

        /// <summary>
        /// Closes any open compare selection first, then sends the action for the local desk
        /// station. The server works out the amount, so cbNoteMoney is always 0.
        /// </summary>
        public void BetNote(GameDefine.gametype ty, byte notetype)
        {
            if (CompareSelect)
            {
                CompareSelect = false;
                OnCompareCard();
            }
            GameDefine.CMD_GM_NoteResult ctocs_upstatus = new GameDefine.CMD_GM_NoteResult();
            ctocs_upstatus.cbDeskStation = (byte)CommonBase.MyUserInfo.iDeskStation;
            ctocs_upstatus.cbOperateKind = (byte)ty;
            ctocs_upstatus.cbNoteIndex = notetype;
            ctocs_upstatus.cbNoteMoney = 0;
            GameManager.Instance.SendGameData<GameDefine.CMD_GM_NoteResult>(ctocs_upstatus, (int)GameRoomConfig.NetMsgMain.ASS_GR_GAME_BASE, GameDefine.GM_SUB_NOTE_RESULT);
        }

        /// <summary>
        /// Handles a turn notice. On the local turn it either follows automatically (follow-to-end)
        /// or starts the local timer and shows the raise button that fits the look state. On
        /// another seat's turn it hides the local raise controls and times that seat. It then sets
        /// look, compare, all-in, follow and fold visibility and records the new note.
        /// </summary>
        public void NoteNotice(GameDefine.CMD_GM_NoteNotice note)
        {
            NoteSitNow = note.bDeskStation;
            uCurGameCircles = note.uCurGameCircles;
            bool isme = false;
            if (Sprite_Time != null)
            {
                Sprite_Time.gameObject.SetActive(false);
            }
            if (note.bDeskStation == CommonBase.MyUserInfo.iDeskStation)
            {
                if (GendaodiBtn.value)
                {
                    // The automatic follow waits 0.5 s so the deal animation can finish first.
                    Invoke("waitfornote", 0.5f);//等待发牌完毕
                    JiaZhuBtn_m.SetActive(false);
                    JiaZhuBtn.SetActive(false);
                    AllBetBtn.SetActive(false);
                }
                else
                {
                    isme = true;
                    plays[0].Sprite_Time.gameObject.SetActive(true);
                    Sprite_Time = plays[0].Sprite_Time;
                    // The thinking time comes in milliseconds, so a tick of 15000 becomes a 15 s
                    // ring.
                    AllTime = GameManager.Instance.iThinkOperateTick / 1000f;
                    runtime = 0;
                    iscanrun = true;
                    if (plays[0].IsLook)
                    {
                        JiaZhuBtn_m.SetActive(true);
                        JiaZhuBtn.SetActive(false);
                    }
                    else
                    {
                        JiaZhuBtn.SetActive(true);
                        JiaZhuBtn_m.SetActive(false);
                    }
                }

                // A turn notice for an inactive seat marks it active; for the local seat it also
                // restores the in-hand flags.
                if (!plays[0].IsActive)
                {
                    plays[0].IsActive = true;
                    IsInGame = true;
                    IsGmaeOver = false;
                }
            }
            else
            {
                isme = false;
                JiaZhu_Box.SetActive(false);
                JiaZhuBtn.SetActive(false);
                JiaZhuBtn_m.SetActive(false);
                int logictoui = GetLogicToUISit(note.bDeskStation);
                plays[logictoui].Sprite_Time.gameObject.SetActive(true);
                Sprite_Time = plays[logictoui].Sprite_Time;
                AllTime = GameManager.Instance.iThinkOperateTick / 1000f;
                runtime = 0;
                iscanrun = true;
                if (!plays[logictoui].IsActive)
                {
                    plays[logictoui].IsActive = true;
                }
            }
            // Looking is allowed only once the circle count reaches iStuffyCardCount, and only for
            // an active local hand that has not yet been looked at.
            if (note.uCurGameCircles >= GameManager.Instance.iStuffyCardCount && !plays[0].IsLook && plays[0].IsActive)
            {//看牌     ---->视图应用操作2
                LookCardBtn.SetActive(true);
            }
            else
            {
                LookCardBtn.SetActive(false);
            }

            if (isme)
            {//轮到我操作时的界面显示
                AllBetBtn.GetComponent<BoxCollider>().enabled = IsCanQuanYa();
                if (note.uCurGameCircles >= GameManager.Instance.iStuffyCardCount)
                {
                    // This cost check uses the notice's own note amount against the whole of
                    // iMoney. OnCompareCard later uses the stored note and the money left after
                    // bets.
                    long bimoney = note.iCurNoteMoney * 2;
                    if (plays[0].IsLook)
                    {
                        bimoney = bimoney * 2;
                    }
                    if (bimoney <= CommonBase.MyUserInfo.iMoney)
                    {
                        CompareCardBtn.GetComponent<BoxCollider>().enabled = true;
                    }
                    else
                    {
                        CompareCardBtn.GetComponent<BoxCollider>().enabled = false;
                    }
                }
                else
                {
                    CompareCardBtn.GetComponent<BoxCollider>().enabled = false;
                }
            }
            CompareCardBtn.SetActive(isme);
            AllBetBtn.SetActive(isme);
            // The circle count is shown one-based against the maximum, so circle 0 of 10 reads
            // 1/10.
            Label_JuShu.text = string.Format("第{0}/{1}圈", note.uCurGameCircles + 1, GameManager.Instance.iMaxGameCount);
            GiveUpCardBtn.SetActive(plays[0].IsActive);
            if (plays[0].IsActive)
            {
                GendaodiBtn.gameObject.SetActive(!isme);
            }
            else
            {
                GendaodiBtn.gameObject.SetActive(false);
            }
            GenzhuBtn.SetActive(isme);
            if (CompareSelect)
            {
                CompareSelect = false;
                OnCompareCard();
            }
            // Stored only at the end, so the checks above still see the previous note in
            // cbNoteMoney_now.
            cbNoteMoney_now = note.iCurNoteMoney;
        }
        /// <summary>
        /// Sent by the follow-to-end Invoke: a plain follow with note index 0.
        /// </summary>
        void waitfornote()
        {
            BetNote(GameDefine.gametype.ENUM_OP_NOTE, 0);
        }



        /// <summary>
        /// Applies one player's action. Every kind except look stops the running ring and hides
        /// that seat's timer, because a look does not end the turn.
        /// </summary>
        public void NoteResult(GameDefine.CMD_GM_NoteResult note)
        {
            int deskstation = GetLogicToUISit(note.cbDeskStation);
            GameDefine.gametype gaem_tyleype = (GameDefine.gametype)note.cbOperateKind;
            if (gaem_tyleype != GameDefine.gametype.ENUM_OP_LOOKCARD)
            {
                iscanrun = false;

                plays[deskstation].Sprite_Time.gameObject.SetActive(false);
            }

            switch (gaem_tyleype)
            {
                // A compare also costs money: it adds to the seat and the pot, then reuses the
                // ring with the compare duration while the result is pending.
                case GameDefine.gametype.ENUM_OP_COMPARE:
                    plays[deskstation].AllBetMoney += note.cbNoteMoney;
                    ZontZhu += note.cbNoteMoney;
                    plays[deskstation].SetType(GameDefine.gametype.ENUM_OP_COMPARE, 0);
                    plays[deskstation].Sprite_Time.gameObject.SetActive(true);
                    Sprite_Time = plays[deskstation].Sprite_Time;
                    AllTime = GameManager.Instance.iCompareCardTick / 1000f;
                    runtime = 0;
                    iscanrun = true;
                    break;
                case GameDefine.gametype.ENUM_OP_GIVEUP:
                    plays[deskstation].IsActive = false;
                    plays[deskstation].SetType(GameDefine.gametype.ENUM_OP_GIVEUP, 0);
                    // A local fold ends the local hand and offers the show-hand toggle. Another
                    // player's fold that leaves exactly two players on the local turn refreshes
                    // the all-in button so it becomes usable.
                    if (deskstation == 0)
                    {
                        IsInGame = false;
                        init();
                        this.BtnJieSuLiangPai.gameObject.SetActive(true);
                    }
                    else if (IsCanQuanYa() && NoteSitNow == CommonBase.MyUserInfo.iDeskStation)
                    {
                        AllBetBtn.SetActive(false);
                        AllBetBtn.GetComponent<BoxCollider>().enabled = true;
                        AllBetBtn.SetActive(true);
                    }
                    // When the folder was not the player whose turn it is, the current ring
                    // resumes from its elapsed time, because runtime is not reset here.
                    if (note.cbDeskStation != NoteSitNow)
                    {
                        iscanrun = true;
                    }

                    break;
                case GameDefine.gametype.ENUM_OP_LOOKCARD:
                    plays[deskstation].SetType(GameDefine.gametype.ENUM_OP_LOOKCARD, 0);
                    if (deskstation == 0)
                        InitBet();
                    break;
                case GameDefine.gametype.ENUM_OP_NOTE:
                    plays[deskstation].SetType(GameDefine.gametype.ENUM_OP_NOTE, note.cbNoteIndex);
                    plays[deskstation].AllBetMoney += note.cbNoteMoney;
                    ZontZhu += note.cbNoteMoney;
                    BetCM_Item(plays[deskstation].position, note.cbNoteMoney);
                    // Raise buttons below the amount just bet are locked for the rest of the hand.
                    // Index 2 disables buttons 0 and 1, and all-in (5) disables all four plus both
                    // raise buttons. ReSetButtonActive unlocks them at the next deal.
                    if (note.cbNoteIndex == 5)
                    {
                        SetButtonActive(4);
                    }
                    else if (note.cbNoteIndex > 0 && note.cbNoteIndex < 5)
                    {
                        SetButtonActive(note.cbNoteIndex);
                    }
                    // After its own bet, the local player gets back only follow-to-end and fold
                    // while still active, or the show-hand toggle after folding.
                    if (deskstation == 0)
                    {
                        init();
                        if (plays[0].IsActive)
                        {
                            GendaodiBtn.gameObject.SetActive(true);
                            GiveUpCardBtn.SetActive(true);
                        }
                        else if (plays[0].IsQipai)
                        {
                            this.BtnJieSuLiangPai.gameObject.SetActive(true);
                        }
                    }
                    break;

            }
        }
        /// <summary>
        /// Disables the first index raise buttons; at index 4 (all of them) the two raise buttons
        /// are disabled too.
        /// </summary>
        void SetButtonActive(int index)
        {
            for (int i = 0; i < index; i++)
            {
                NoteBetBtn[i].GetComponent<BoxCollider>().enabled = false;
            }
            if (index == NoteBetBtn.Length)
            {
                JiaZhuBtn.GetComponent<BoxCollider>().enabled = false;
                JiaZhuBtn_m.GetComponent<BoxCollider>().enabled = false;
            }
        }
        void ReSetButtonActive()
        {
            for (int i = 0; i < NoteBetBtn.Length; i++)
            {
                NoteBetBtn[i].GetComponent<BoxCollider>().enabled = true;
            }
            JiaZhuBtn.GetComponent<BoxCollider>().enabled = true;
            JiaZhuBtn_m.GetComponent<BoxCollider>().enabled = true;
        }
        /// <summary>
        /// For the local station it shows the cards face up, and if it is the local turn it swaps
        /// in the shown-hand raise button and relabels the amounts doubled. For another station
        /// only that seat's look marker is set.
        /// </summary>
        public void LookCard(GameDefine.CMD_GM_LookCard look)
        {
            if (look.cbDeskStation == CommonBase.MyUserInfo.iDeskStation)
            {
                plays[0].ShowCard(look.cbCardData, true);
                plays[0].SetType(GameDefine.gametype.ENUM_OP_LOOKCARD, 0);
                LookCardBtn.SetActive(false);
                if (NoteSitNow == CommonBase.MyUserInfo.iDeskStation)
                {
                    JiaZhuBtn.SetActive(false);
                    JiaZhuBtn_m.SetActive(true);

                }
                InitBet();
            }
            else
            {
                int logicIddesk = GetLogicToUISit(look.cbDeskStation);
                plays[logicIddesk].SetType(GameDefine.gametype.ENUM_OP_LOOKCARD, 0);
            }
            
        }
        /// <summary>
        /// Plays a compare between two stations. Station 0 of the pair is the challenger, and the
        /// animation is told whether the challenger won. The finished callback marks the loser and,
        /// when a settlement was held back during the animation, shows it now.
        /// </summary>
        public void ComPare(GameDefine.CMD_GM_CompareCard compare)
        {
            ISInComPare = true;
            plays[GetLogicToUISit(compare.cbDeskStation[0])].SetType(GameDefine.gametype.ENUM_OP_COMPARE, 0);
            SUserBaseInfo userone = plays[GetLogicToUISit(compare.cbDeskStation[0])].userInfo;
            SUserBaseInfo usertwo = plays[GetLogicToUISit(compare.cbDeskStation[1])].userInfo;
            var iswin = compare.cbWiner == compare.cbDeskStation[0];
            BiPaiGroup.ShowBipai(userone, usertwo, iswin);
            BiPaiGroup.ComPareFinish = () =>
            {
                // The loser is whichever of the two stations is not the winner.
                var outputdesk = compare.cbWiner == compare.cbDeskStation[0] ? compare.cbDeskStation[1] : compare.cbDeskStation[0];
                int logicInputDesk = GetLogicToUISit(outputdesk);
                plays[logicInputDesk].ShowLost();

                ISInComPare = false;
                if (ShowAccountLock && !IsGmaeOver)
                {
                    ShowAccount();
                }
                // With one player or none left the controls are hidden. A local loss takes the
                // player out of the hand. A local win as one of the pair restores follow-to-end
                // and fold.
                if (ActivePlayerNum() <= 1)
                {
                    init();
                }
                else if (logicInputDesk == 0)
                {               //比牌输家
                    IsInGame = false;
                    init();
                    if (plays[0].IsQipai)
                    {
                        this.BtnJieSuLiangPai.gameObject.SetActive(true);
                    }
                }
                else if (compare.cbDeskStation[0] == CommonBase.MyUserInfo.iDeskStation || compare.cbDeskStation[1] == CommonBase.MyUserInfo.iDeskStation)
                {//如果比牌的双方有自己
                    init();
                    GendaodiBtn.gameObject.SetActive(true);
                    GiveUpCardBtn.SetActive(true);
                }
            };
        }

        /// <summary>
        /// Shows the settlement. The lock is set first, so sit and leave events queue from now on.
        /// If a compare is animating, the message is stored and replayed when the compare ends.
        /// </summary>
        public void ShowAccount(GameDefine.CMD_GM_Account account)
        {
            ShowAccountLock = true;
            if (ISInComPare)
            {
                GM_Account = account;
                return;
            }
            init();
            IsInGame = false;
            IsGmaeOver = true;
            for (int i = 0; i < 5; i++)
            {
                int logictoUiId = GetLogicToUISit(i);
                // Settlement cards come as three bytes per logical station, so station i reads
                // bytes i*3 to i*3+2.
                if (plays[logictoUiId].gameObject.activeSelf && plays[logictoUiId].userInfo != null && plays[logictoUiId].cbactive && account.bCardData.Length>=3)
                {
                    byte[] userCard = new byte[3];
                    Array.Copy(account.bCardData, i * 3, userCard, 0, 3);
                    UserCardData[logictoUiId] = userCard;
                    // Cards are shown face up for the local seat, for any player who did not fold,
                    // and for a folded player whose station allowed it.
                    bool isok = bEnableLookCard[i] || !plays[logictoUiId].IsQipai || logictoUiId == 0;
                    if (isok)
                    {
                        plays[logictoUiId].ShowCard(userCard, true);
                    }
                    else
                    {
                        plays[logictoUiId].ShowCard(userCard, false);
                    }

                    var cardtype = (GameDefine.CardType)account.bCardType[i];
                    
                    //显示账目 和输赢
                    if (account.WinMoney[i] != 0)
                        plays[logictoUiId].ShowAccount(account.WinMoney[i], account.PlayerMoney[i], cardtype, account.WinMoney[i], isok);

                    //清空筹码动画  有输赢的人
                    if (account.WinMoney[i] > 0)
                    {
                        // The first winner's coroutine moves every chip on the table, because it
                        // empties the active lists before its first yield; a later winner finds
                        // them empty.
                        StartCoroutine(GetBackChoumaByAccount(plays[logictoUiId].position));
                        if (logictoUiId == 0)
                        {//自己
                            EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("win"));
                        }
                        else
                        {
                            //其他人
                            EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("lost"));
                        }
                    }
                }
            }
            this.BtnJieSuLiangPai.gameObject.SetActive(false);
            // Started by name so OnHuanZhuang can stop it with StopCoroutine("ShowUIClock").
            StartCoroutine("ShowUIClock");
            // A local player who folded and had not enabled look-card gets the show-hand button.
            if (plays[0].IsQipai && !bEnableLookCard[CommonBase.MyUserInfo.iDeskStation])
            {
                BtnLiangPai.SetActive(true);
            }
            // A prize payout that arrived before this settlement is shown now and then discarded.
            ShowDistrubute(distrubuteData);
            distrubuteData = new byte[0];
        }
        /// <summary>
        /// Replays the settlement stored while a compare was animating.
        /// </summary>
        void ShowAccount()
        {
            ShowAccount(GM_Account);
        }
        /// <summary>
        /// Reveals three bytes per logical station from the payload for every occupied, visible
        /// seat.
        /// </summary>
        public void ShowCard(GameDefine.ShowCardData showcard)
        {
            for (int i = 0; i < 5; i++)
            {
                int logictoui = GetLogicToUISit(i);
                if (plays[logictoui].gameObject.activeSelf && plays[logictoui].userInfo != null)
                {
                    byte[] UserCard = new byte[3];
                    Array.Copy(showcard.bCardData, i * 3, UserCard, 0, 3);
                    plays[logictoui].ShowCard(UserCard, true);
                }
            }
        }
        /// <summary>
        /// Asks the rotated seat to show its cards as it already holds them.
        /// </summary>
        public void IsShowCard(int cbDeskStation)
        {
            int logictoui = GetLogicToUISit(cbDeskStation);
            plays[logictoui].ShowCard();
        }

        /// <summary>
        /// Keeps the settlement on screen for 4 s, then lifts the lock and replays the queued sit
        /// and leave events in order. If the queued leave is the local user's, the game quits and
        /// the coroutine ends without clearing the queue. Otherwise it starts the next-hand clock
        /// and sends sub id 1.
        /// </summary>
        IEnumerator ShowUIClock()
        {
            yield return new WaitForSeconds(4);

            ShowAccountLock = false;
            foreach (PlayerSitOrLeft plsitleft in PlayerSitOrLeftList)
            {
                if (plsitleft.indext == 1)
                {
                    PlayerSit(plsitleft.myuserInfo);
                }
                else if (plsitleft.indext == 2)
                {
                    if (plsitleft.myuserInfo.uiUserID == CommonBase.MyUserInfo.uiUserID)
                    {
                        GameManager.Instance.GameBase_QuitGame();
                        yield break;
                    }
                    else
                    {
                        for (int i = 0; i < 5; i++)
                        {
                            if (plays[i].userInfo != null)
                            {
                                if (plsitleft.myuserInfo.uiUserID == plays[i].userInfo.uiUserID)
                                {
                                    plays[i].PlayerLeft(); //先清掉以前坐在改位置上的信息
                                }

                            }
                        }
                    }

                }
            }
            PlayerSitOrLeftList.Clear();
            // The clock covers the rest of the next-game delay after the 4 s already spent: a tick
            // of 10000 ms gives 10 − 4 = 6 s.
            ClockObj.StartClock(GameManager.Instance.iNextGameTick / 1000 - 4, null);
            GameManager.Instance.SendGameData((int)GameRoomConfig.NetMsgMain.ASS_GR_GAME_BASE, 1);
        }
        void SendAgreen()
        {
        }
        /// <summary>
        /// All-in needs exactly two active players and a circle count of at least iStuffyCardCount.
        /// </summary>
        private bool IsCanQuanYa()
        {
            return ActivePlayerNum() == 2 && !(uCurGameCircles < GameManager.Instance.iStuffyCardCount);
        }


        /// <summary>
        /// Counts seats that are visible, active and occupied.
        /// </summary>
        private int ActivePlayerNum()
        {
            int num = 0;
            for (int i = 0; i < plays.Length; i++)
            {
                if (plays[i].gameObject.activeSelf && plays[i].IsActive && plays[i].userInfo != null)
                {
                    num++;
                }
            }
            return num;
        }

        //金额值 ---->即是下注1000 ---->用label显示出来
        public void BetCM_Item(Vector3 position, long betmoney)
        {
            if (betmoney <= 0)
                return;
            GameObject ch;

            if (betmoney >= GameManager.Instance.iAddNote[3] * 3)
            {
                //初始化 筹码显示模型
                ch = getchouma2();
            }
            else
            {
                ch = getchouma();
                if (betmoney >= GameManager.Instance.iAddNote[3] * 2)
                {
                    ch.GetComponent<UISprite>().spriteName = "UI_Chouma_05";
                }
                else if (betmoney >= GameManager.Instance.iAddNote[3])
                {
                    ch.GetComponent<UISprite>().spriteName = "UI_Chouma_04";
                }
                else if (betmoney >= GameManager.Instance.iAddNote[2])
                {
                    ch.GetComponent<UISprite>().spriteName = "UI_Chouma_03";
                }
                else if (betmoney >= GameManager.Instance.iAddNote[1])
                {
                    ch.GetComponent<UISprite>().spriteName = "UI_Chouma_02";
                }
                else if (betmoney >= GameManager.Instance.iAddNote[0])
                {
                    ch.GetComponent<UISprite>().spriteName = "UI_Chouma_01";
                }
                else
                {
                    ch.GetComponent<UISprite>().spriteName = "UI_Chouma_00";
                }
            }
            // The random tilt of up to 15 degrees either way, together with the random target,
            // scatters the chips so they do not stack exactly.
            ch.transform.localRotation = Quaternion.Euler(0, 0, UnityEngine.Random.Range(-15f, 15f));
            ch.GetComponent<UISprite>().depth = ChoumaDeth;
            UILabel chlabel = ch.transform.FindChild("Label").GetComponent<UILabel>();
            chlabel.text = GameBase.ParseValueToDouble(betmoney) + string.Empty;
            chlabel.depth = ChoumaDeth + 1;
            ch.SetActive(true);

            //赋值 from 和 to  来指定筹码的移动位置---->执行 PlayForward 开始执行动画   同样Playreverse 则将从to----from
            TweenPosition Touweici = ch.GetComponent<TweenPosition>();
            Touweici.ResetToBeginning();
            Touweici.from = position;
            Touweici.to = new Vector3(UnityEngine.Random.Range(-110f, 110f), UnityEngine.Random.Range(-60f, 80f), 0f);
            Touweici.enabled = true;
            Touweici.PlayForward();

            ChoumaDeth += 2;
            //播放筹码移动的声音
            EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("choumamove"));
        }

        /// <summary>
        /// Takes the oldest cached chip or clones the template under the same parent at zero
        /// position and unit scale, then records it as on the table.
        /// </summary>
        GameObject getchouma()
        {
            GameObject ch = null;

            //筹码对象集合----->
            if (CM_Cache.Count > 0)
            {
                ch = CM_Cache[0];       //筹码缓存赋值给ch
                CM_Cache.RemoveAt(0);    //从筹码缓存中移除

            }
            //缓存中没有可用筹码时实例化新的筹码
            if (ch == null)
            {
                ch = Instantiate(CM_Item);
                //传递父类
                ch.transform.parent = CM_Item.transform.parent;
                //赋值local
                ch.transform.localPosition = Vector3.zero;
                //赋值local
                ch.transform.localScale = Vector3.one;
            }
            //显示
            ch.SetActive(true);


            CM_ItemList.Add(ch);
            return ch;
        }

        /// <summary>
        /// Same as getchouma for the gold chip. The clone is parented under CM_Item's parent, so
        /// both chip kinds share one container.
        /// </summary>
        GameObject getchouma2()
        {
            GameObject ch = null;
            if (CM_Cache_2.Count > 0)
            {
                ch = CM_Cache_2[0];
                CM_Cache_2.RemoveAt(0);
            }
            if (ch == null)
            {
                ch = Instantiate(CM_Item_2);
                ch.transform.parent = CM_Item.transform.parent;
                ch.transform.localPosition = Vector3.zero;
                ch.transform.localScale = Vector3.one;
            }
            ch.SetActive(true);
            CM_ItemList_2.Add(ch);
            return ch;
        }

        /// <summary>
        /// 回收时随刷即可,展示时服从复用方式
        /// </summary>
        /// <returns></returns>
        IEnumerator GetBackChoumaByAccount(Vector3 position)
        {
            //动画执行
            for (int i = 0; i < CM_ItemList.Count; i++)
            {
                GameObject obj = CM_ItemList[i];
                obj.SetActive(true);
                TweenPosition tweenp = obj.GetComponent<TweenPosition>();
                tweenp.worldSpace = false;
                tweenp.ResetToBeginning();
                tweenp.from = tweenp.to;            //获取的执行Tween动画的举例位置
                tweenp.to = position;         //筹码移动的目标位置
                tweenp.enabled = true;  //继续执行动画
                tweenp.PlayForward();
                CM_Cache.Add(obj);
            }
            CM_ItemList.Clear();
            for (int i = 0; i < CM_ItemList_2.Count; i++)
            {
                GameObject obj = CM_ItemList_2[i];
                obj.SetActive(true);
                TweenPosition tweenp = obj.GetComponent<TweenPosition>();
                tweenp.worldSpace = false;
                tweenp.ResetToBeginning();
                tweenp.from = tweenp.to;
                tweenp.to = position;
                tweenp.enabled = true;
                tweenp.PlayForward();
                CM_Cache_2.Add(obj);
            }
            CM_ItemList_2.Clear();

            //执行中途离开动画后 筹码播放声音
            EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("winchouma"));
            //等待筹码到指定位置

            yield return new WaitForSeconds(1.6f);

            //回收存储在CM_Cache 集合中的筹码--------->结束掉执行的动画
            foreach (GameObject obj in CM_Cache)
            {
                obj.SetActive(false);
            }

            //回收存储在CM_Cache 集合中的筹码
            foreach (GameObject obj in CM_Cache_2)
            {
                obj.SetActive(false);
            }
        }
        /// <summary>
        /// 每一局----->清空移动到边界的筹码实例
        /// </summary>
        public void GetBackChouma()
        {
            for (int i = 0; i < CM_ItemList.Count; i++)
            {
                GameObject obj = CM_ItemList[i];
                obj.SetActive(false);
                CM_Cache.Add(obj);
            }
            CM_ItemList.Clear();

            for (int i = 0; i < CM_ItemList_2.Count; i++)
            {
                GameObject obj = CM_ItemList_2[i];
                obj.SetActive(false);
                CM_Cache_2.Add(obj);
            }


            CM_ItemList_2.Clear();
            ChoumaDeth = 300;
        }


        public void ReConnetNote(GameDefine.CMD_GM_Station_Note gmstat)
        {

        }
        //重连游戏后 设置的视比显示的值
        public void SetContorNowPlayer(GameDefine.CMD_GM_Station_Note gmstat)
        {
            Debug.LogWarning("=====>>>收到游戏状态! , 我的桌子号： " + CommonBase.MyUserInfo.iDeskNO);
            GetBackChouma();
            HuanZhuang.SetActive(true);
            ZontZhu = 0;
            for (int i = 0; i < 5; i++)
            {
                int logictoui = GetLogicToUISit(i);
                if (plays[logictoui].gameObject.activeSelf && plays[logictoui].userInfo != null)
                {
                    plays[logictoui].IsActive = gmstat.GmStation.cbActive[i] == 1 ? true : false;
                    plays[logictoui].cbactive = gmstat.GmStation.cbActive[i] == 1 ? true : false;
                    Debug.LogWarning("座位号："+i.ToString()+" ==>> "+ gmstat.GmStation.cbActive[i]);
                    if (!plays[logictoui].IsActive)
                    {
                        continue;
                    }
                    // Chip amounts are stored eleven slots per station, so station i's chips are
                    // NoteChip[i*11] to NoteChip[i*11 + count − 1].
                    for (int j = 0; j < gmstat.NoteChipCount[i]; j++)
                    {
                        BetCM_Item(plays[logictoui].position, gmstat.NoteChip[i * 11 + j]);      //下注的金额显示出来-->颜色等的指定
                    }
                    plays[logictoui].AllBetMoney = gmstat.iNoteMoney[i];
                    ZontZhu += gmstat.iNoteMoney[i];
                    // Every active seat starts with its cards face down; seat 0 is turned face up
                    // below if the snapshot says it already looked.
                    plays[logictoui].ShowCard(gmstat.cbCardData, false);
                    if (gmstat.cbLookCard[i] == 1)
                    {
                        plays[logictoui].SetType(GameDefine.gametype.ENUM_OP_LOOKCARD, 0);
                        if (logictoui == 0)
                        {
                            plays[logictoui].ShowCard();
                        }
                    }

                    //玩家操作状态
                    GameDefine.PlayType play = (GameDefine.PlayType)gmstat.cbPlayerState[i]; //cbPlayerState[i]: 状态对应 PlayType
                    switch (play)
                    {
                        case GameDefine.PlayType.ENUM_PLAYERSTATE_FAIL:      //比牌失败
                            plays[logictoui].ShowLost();
                            init();
                            break;
                        case GameDefine.PlayType.ENUM_PLAYERSTATE_GIVPUP:
                            if (logictoui == 0)
                            {
                                IsInGame = false;
                                init();
                                this.BtnJieSuLiangPai.gameObject.SetActive(true);
                            }
                            plays[logictoui].IsActive = false;
                            plays[logictoui].SetType(GameDefine.gametype.ENUM_OP_GIVEUP, 0);
                            break;
                        case GameDefine.PlayType.ENUM_PLAYERSTATE_NORMAL:
                            plays[logictoui].IsActive = true;
                            break;
                        // Any other state hides the seat and marks it inactive.
                        default:
                            plays[logictoui].gameObject.SetActive(false);
                            plays[logictoui].IsActive = false;
                            break;
                    }
                }
                else
                {
                    plays[logictoui].IsActive = false;
                    plays[logictoui].cbactive = false;
                }
            }
            // Whether the local player is in the hand follows the local seat's restored state.
            IsInGame = plays[0].IsActive;
            IsGmaeOver = false;
            Label_JuShu.text = string.Format("第{0}/{1}圈", gmstat.iCircles + 1,gmstat.GmStation.iMaxGameCount);
            // Reuses NoteNotice with the snapshot's current station, circle and note, so the timer
            // and buttons are set exactly as they are for a live turn.
            GameDefine.CMD_GM_NoteNotice note_notice = new GameDefine.CMD_GM_NoteNotice();
            note_notice.bDeskStation = gmstat.cbCurDeskStation;
            note_notice.uCurGameCircles = (uint)gmstat.iCircles;
            note_notice.iCurNoteMoney = gmstat.iCurNote;
            NoteNotice(note_notice);
            SendCardObj.SetActive(false);

            wenqipai();
        }


        #region 关于游戏奖池的交互
        /// <summary>
        /// 奖池按钮的显示状态
        /// </summary>
        public void SetBtnJiangChiState(bool state)
        {
            if (!state)
            {
                BtnJiangChi.gameObject.SetActive(false);
            }
        }
        /// <summary>
        /// 获取奖池值----更新
        /// </summary>
        /// <param name="_ipoolMoney"></param>
        public void PoolDataRefresh(long _ipoolMoney)
        {
            ipoolMoney = _ipoolMoney;
            LbJiangChi.text = GameBase.ParseValue(ipoolMoney);      //转化显示
            if (uiJiangChi != null)
            {
                if (uiJiangChi.gameObject.activeSelf)
                {
                    uiJiangChi.UpdatePoolData(ipoolMoney);
                }
            }
        }
        /// <summary>
        /// 接受发奖消息
        /// </summary>
        public void PoolDataDistrubute(byte[] dataMsg)
        {
            if (IsGmaeOver)//如果已经结算了！马上发奖
            {
                ShowDistrubute(dataMsg);
            }
            else  //如果结算还没还接受到！备份参数！
            {
                distrubuteData = new byte[dataMsg.Length];
                distrubuteData = dataMsg;
            }
        }
        /// <summary>
        /// 显示奖池发奖
        /// </summary>
        /// <param name="dataMsg"></param>
        public void ShowDistrubute(byte[] dataMsg)
        {
            if (dataMsg.Length == 0)
            {
                return;
            }
            prizeList.Clear();//奖池获奖玩家
            int len = DataParse.GetStructLength<GameDefine.CMD_GR_PoolData_Distrubute>();
            int num = dataMsg.Length / len;
            bool showprize = false;

            bool sedami = true;//是否播放飞金币
            for (int a = 0; a < num; a++)
            {
                byte[] temp = new byte[len];

                Array.Copy(dataMsg, a * len, temp, 0, len);
                GameDefine.CMD_GR_PoolData_Distrubute distrubute = DataParse.BytesToStruct<GameDefine.CMD_GR_PoolData_Distrubute>(temp);
                SUserBaseInfo user = GameManager.Instance.GetUserItemInfoById((int)distrubute.uUserId); //获取用户信息
                // Records for users this client cannot find are skipped and do not enter either
                // list.
                if (user == null) continue;
                // Winners at the local table also get a prize entry with the hand saved in
                // UserCardData for their view seat.
                if (CommonBase.MyUserInfo.iDeskNO == distrubute.uDeskId)//自己的桌子
                {
                    int uiSit = GameManager.Instance.GetPlayerDirectionView(user.iDeskStation);

                    //创建奖池获奖的列表！
                    GameDefine.PoolPrizeInfo prizeInfo = new GameDefine.PoolPrizeInfo();
                    prizeInfo.UserName = user.szNickName;
                    prizeInfo.UserImageNO = user.iImageNO;
                    prizeInfo.WinMoney = "" + distrubute.uPoolMoney;

                    prizeInfo.CardData = UserCardData[uiSit];
                    prizeInfo.uCardType = (int)distrubute.uCardType;

                    prizeList.Add(prizeInfo);

                    showprize = true;
                }
                //所有玩家
                //通用的创建获奖列表！
                string sDateTime = DateTime.Now.Hour + ":" + DateTime.Now.Minute + ":" + DateTime.Now.Second;
                GameDefine.JiangChiInfo jchi = new GameDefine.JiangChiInfo()
                {
                    DataTime = sDateTime,
                    UserName = user.szNickName,
                    UserImageNO = user.iImageNO,
                    WinMoney = "" + distrubute.uPoolMoney,
                    CardType = (int)distrubute.uCardType
                };
                // Drops the oldest entry so the history never holds more than ten.
                if (jiangChiList.Count >= 10)
                {
                    jiangChiList.RemoveAt(0);
                }
                jiangChiList.Add(jchi);
            }
            //一波动画 ，两个功能
            if (uiJiangChi != null)
            {
                if (uiJiangChi.gameObject.activeSelf) //刷新
                {
                    uiJiangChi.UpdateUI(jiangChiList);
                }
            }
            //播放动画中飞钱动画，结算动画
            if (showprize)
            {
                showprize = false;
                if (sedami)
                {
                    sedami = false;
                    GameObject uiWin = GameObject.Instantiate(uiWinPool) as GameObject;
                    uiWin.SetActive(true);
                    Common.UICommonHelp.SetParent(PanelSecond, uiWin);
                    uiWin.GetComponent<GameUIWinPool>().ShowUi();
                    uiWin.GetComponent<GameUIWinPool>().UpdateUI(prizeList);
                    Destroy(uiWin, 3f);
                }
            }
        }

        /// <summary>
        /// 规则界面配置参数
        /// </summary>
        public void PoolConfig(int[] config, int taxVlue, int fetchPercent)
        {
            iTaxVlue = taxVlue;
            if (uiJiangChi != null)
            {
                uiJiangChi.SetPlane(config, fetchPercent);
            }
        }
        /// <summary>
        /// Replaces the pool history with at most the first ten records. They are read from the
        /// last index down to 0, so record 0 ends up at the end of the list, where ShowDistrubute
        /// appends new entries.
        /// </summary>
        public void PoolRecord(byte[] dataMsg)
        {
            jiangChiList.Clear();
            int len = DataParse.GetStructLength<GameDefine.SUB_GM_PoolRecord>();
            int num = dataMsg.Length / len;
            if (num > 10)
                num = 10;
            for (int i = num - 1; i >= 0; i--)
            {
                byte[] temp = new byte[len];
                Array.Copy(dataMsg, i * len, temp, 0, len);
                GameDefine.SUB_GM_PoolRecord jiangchi = DataParse.BytesToStruct<GameDefine.SUB_GM_PoolRecord>(temp);
                GameDefine.JiangChiInfo jchi = new GameDefine.JiangChiInfo()
                {
                    DataTime = new string(System.Text.Encoding.ASCII.GetChars(jiangchi.sTime)),
                    UserName = CommonManager.ByteArrayToString(jiangchi.sName),
                    UserImageNO = jiangchi.cbFace,
                    WinMoney = jiangchi.iPoolMoney.ToString(),
                    CardType = jiangchi.bCardType
                };
                jiangChiList.Add(jchi);
            }

        }
        /// <summary>
        /// 按钮打开奖池界面--->不变的显示界面
        /// </summary>
        public void OpenJiangChiPlane()
        {
            if (uiJiangChi != null)
            {
                if (!uiJiangChi.gameObject.activeSelf)
                {
                    uiJiangChi.gameObject.SetActive(true);
                    uiJiangChi.ShowUi(ipoolMoney);
                    uiJiangChi.UpdateUI(jiangChiList);
                }
            }
        }
        #endregion
        /// <summary>
        /// Removes the red-dot handler registered in Start.
        /// </summary>
        void OnDestroy()
        {
            EventManager.Instance.UnRegist(HallUIMsgDefine.LogicToUiRedDotRefresh, LogicToUiRedDotRefresh);
        }



        /// <summary>
        /// One queued seat event: indext 1 replays as a sit and 2 as a leave. Replay uses the
        /// stored user info, not iDeskStation.
        /// </summary>
        class PlayerSitOrLeft
        {
            public int indext;
            public int iDeskStation;
            public SUserBaseInfo myuserInfo;
        }
    }
}
