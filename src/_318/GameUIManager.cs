/*
 * Drives the slot-machine game screen. Awake wires up every button, label, reel cell, payline and
 * player seat under this transform, creates an audio manager, and starts listening to the network
 * after a short delay. Server messages reach GameStation_Play, GameStation_BounsGame,
 * PlayGame_Result and PlayBonus_Result; each one checks the byte length, parses a struct and
 * copies it into private fields. A spin goes from the start button through StartCallback, which
 * sends the play request, to PlayGame_Result, which starts the reels. Update then drives the reels
 * every frame and calls RollOver once they stop; RollOver shows wins, free-spin or bonus screens
 * and may chain the next auto spin. The bet is an index into the chip table plus a line count, and
 * both wrap within limits the server sends.
 */
using System;
using System.Collections.Generic;
using Common;
using UnityEngine;
using System.Collections;
using Common_Game;

namespace _318
{
	/// <summary>
	/// Reached through the static Instance property; the network side calls the public message
	/// handlers on it.
	/// </summary>
	public class GameUIManager : MonoBehaviour
	{
		//button
		private UIButton BtnMenu;
		private UIButton BtnHelp;
		private UIButton BtnSetting;
		private UIButton BtnExit;
		private UIButton BtnBank;
		private UIButton BtnChat;
		private UIButton BtnBetLineMinus;
		private UIButton BtnBetLineAdd;
		private UIButton BtnBetScoreMinus;
		private UIButton BtnBetScoreAdd;
		private UIButton BtnBetterNote;
		private UIButton BtnAllStop;
		/// <summary>
		/// Kept as a plain GameObject because it uses a press listener, not a click, so both press
		/// and release times are seen. A short tap spins; holding for a second opens the auto menu.
		/// </summary>
		private GameObject BtnStart;
		private UIButton BtnAutoCancel;
		private UIButton BtnAutoHide;
		private UIButton BtnAuto;
		private UIButton BtnGJAuto;

		//label
		private UILabel LbUserName;
		private UILabel LblBank;
		private UILabel LblBetLine;
		private UILabel LblBetPoint;
		private UILabel LblBetAll;
		private UILabel LblWin;
		private UILabel LblWinScore;
		private UILabel LbFreeCount;

		//sprite
		private UISprite ImHeadBorder;	//头像框
		private UISprite IconHead;		//头像
	
		//tweenPosition
		private TweenPosition TwpMenu;
		private TweenPosition TwpAuto;
	
		//gameObject
		private GameObject PanelSecond;
		/// <summary>
		/// Nine payline objects, Line_1 to Line_9. GameUISetLblBetLine shows the first N of them,
		/// and GameUIShowLine ignores higher indices.
		/// </summary>
		private GameObject[] Lines = new GameObject[9];

		private GameUIHelp UiHelp;	
		private GameUIBonus UiBounsGame;	
		private GamePlayerInfor UiPlayerInfo;
		private AnimationRollLogic rollLogic;

		//数据
		private byte[] _dataCurrGameResult = new byte[15];
		/// <summary>
		/// Chip values copied from the server. The per-line bet is _dataChips[_dataPointNum] and
		/// the total bet is that times _dataLineCount. Until a station message arrives every entry
		/// is zero.
		/// </summary>
		private long[] _dataChips = new long[10];
		private long _dataPlayerMoney = 0;
		private long _dataWinScore = 0;
		/// <summary>
		/// Bonus winnings, summed over PlayBonus_Result messages. Cleared when a new spin result
		/// arrives and after CloseBounsGamePlane has shown it.
		/// </summary>
		private long _datBounsScore = 0;
		/// <summary>
		/// Per-slot bonus points from the bonus station message. They are handed to the bonus panel
		/// only when resuming a bonus already under way.
		/// </summary>
		private int[] _datBounsPrize = new int[20];
		private int _dataPointMin = 0;
		private int _dataLineCount = 1;
		/// <summary>
		/// Plain auto play: RollOver keeps chaining spins through GameAuto.
		/// </summary>
		private bool _isGameAuto = false;
		/// <summary>
		/// Second auto mode. It chains spins like _isGameAuto, and PlayGame_Result also calls
		/// rollLogic.SetAutoStop(true,false) after each spin starts.
		/// </summary>
		private bool _isGameAutoGuaJi = false;
		/// <summary>
		/// Popup templates found under PanelSecond, in this order: free-spin award, big win, bonus
		/// total. The templates stay hidden; copies are instantiated for display.
		/// </summary>
		private string[] GameObjNames = { "Game_GetFree", "BigWin_Ani", "Game_BonusGameWin" };
		private GameObject[] GoGameObj = new GameObject[3];
		private GameObject GoRedDot;
		private GameObject GoFreeCount;
		/// <summary>
		/// Six seats. Indices 0 to 4 hold other players and index 5 is the local player.
		/// </summary>
		private UIPlayerGroup[] players = new UIPlayerGroup[6];
		/// <summary>
		/// Set from cbFree in a spin result and consumed once by RollOver to show the free-spin
		/// award popup.
		/// </summary>
		private bool _isFreeAnima = false;
		private bool _isBonus = false;
		private int _iBonusRowIndex = 0;
		/// <summary>
		/// Remaining free spins as last reported by the server. A value above zero lets
		/// StartCallback send a spin without checking money.
		/// </summary>
		private int _iFreeCount = 0;
		/// <summary>
		/// Total won during the current free-spin series. The win label shows it while
		/// isCurrGameFree is set, and it is subtracted from displayed money because
		/// _dataPlayerMoney already includes it.
		/// </summary>
		private long _iFreeAllMoney = 0;
		/// <summary>
		/// Free spins newly awarded by the last result, worked out in PlayGame_Result and shown on
		/// the free-spin popup.
		/// </summary>
		private int _iFreePrizeCount = 0;
		/// <summary>
		/// True when the spin just resolved was itself a free spin. It is taken from _iFreeCount
		/// before the new count overwrites it.
		/// </summary>
		private bool isCurrGameFree = false;
		private int _iQuestionIndex = 0;
		private GameObject GoGameSpecialPrize = null;
		/// <summary>
		/// The popup copy on screen. A newer popup destroys the previous one at once, and each copy
		/// is destroyed after three seconds.
		/// </summary>
		private GameObject GoGameUIPrize = null;

		//app数据
		private int _dataLineMax = 25;
		private int _dataLineMin = 1;
		private int _dataPointMax = 9;//总下注筹码数
		private int _dataPointNum = 9;//下注筹码数
		/// <summary>
		/// Starts at its first member. PlayGame_Result sets it to ROLL, which Update watches, and
		/// RollOver moves it through SHOWACCTOUN to SHOW_PRIZELINE.
		/// </summary>
		GameUIManager.GameState mGameState;

		private GameObject[] Items = new GameObject[15];
		private GameObject[] ItemFlash = new GameObject[15];

		/// <summary>
		/// Per-line data from the last spin result, cleared then copied in PlayGame_Result.
		/// _byWinLine flags lit lines with 1, and _byLineData is passed to the prize animation.
		/// </summary>
		private readonly byte[] _byWinLine = new byte[9];
		private readonly byte[] _byLineData = new byte[9 * 10];
		private readonly int[] _nLineWinScore = new int[9];

		private static GameUIManager _instance = null;
		private static System.Action agv;

        private void Awake()
		{
			InitUI();
		}

		/// <summary>
		/// Must run before any server message is handled, because the handlers use the references
		/// found here. Each path is dereferenced directly, so every named child has to exist.
		/// </summary>
		public void InitUI()
		{
			// The coroutine waits 0.2 seconds before it starts listening. This whole method runs
			// in one frame, so every lookup below is done before data can arrive.
			StartCoroutine(StartNetWorking());//开启后台程序
			PanelSecond = Common.UICommonHelp.FindChildByName(transform.gameObject, "PanelSecond/UIStretch/Group").gameObject;
			UiHelp = Common.UICommonHelp.FindChildByName<GameUIHelp>(PanelSecond, "Game_Help");
			UiPlayerInfo = Common.UICommonHelp.FindChildByName<GamePlayerInfor>(PanelSecond, "GamePlayerInfor");
			UiBounsGame = Common.UICommonHelp.FindChildByName<GameUIBonus>(PanelSecond, "Game_BonusGame");
			// These panels stay hidden until their buttons or game events open them.
			UiHelp.gameObject.SetActive(false);
			UiPlayerInfo.gameObject.SetActive(false);
			UiBounsGame.gameObject.SetActive(false);
			for (int i = 0; i < GameObjNames.Length; i++)
			{
				GoGameObj[i] = Common.UICommonHelp.FindChildByName(PanelSecond, GameObjNames[i]).gameObject;
				GoGameObj[i].SetActive(false);
			}

            #region 按钮函数初始化

			BtnMenu = Common.UICommonHelp.FindChildByName<UIButton>(transform.gameObject, "UIStretch/Group/Game_Group/BtnMenu");
			EventDelegate.Set(BtnMenu.onClick, OnBtnMenuCallback);

			BtnHelp = Common.UICommonHelp.FindChildByName<UIButton>(transform.gameObject, "UIStretch/Group/Game_Group/Menu/Button_Help");
			EventDelegate.Set(BtnHelp.onClick, OnBtnHelpCallback);

			BtnSetting = Common.UICommonHelp.FindChildByName<UIButton>(transform.gameObject, "UIStretch/Group/Game_Group/Menu/Button_Set");
			EventDelegate.Set(BtnSetting.onClick, OnBtnSettingCallback);

			BtnExit = Common.UICommonHelp.FindChildByName<UIButton>(transform.gameObject, "UIStretch/Group/Game_Group/Menu/Button_Exit");
			EventDelegate.Set(BtnExit.onClick, OnBtnExitCallback);

			BtnChat = Common.UICommonHelp.FindChildByName<UIButton>(transform.gameObject, "UIStretch/Group/Game_Group/BtnChat");
			EventDelegate.Set(BtnChat.onClick, OnBtnChatCallback);

			BtnBank = Common.UICommonHelp.FindChildByName<UIButton>(transform.gameObject, "UIStretch/Group/Game_Group/Button_Team/Button_Bank");
			EventDelegate.Set(BtnBank.onClick, OnBtnBankCallback);

			BtnBetLineMinus = Common.UICommonHelp.FindChildByName<UIButton>(transform.gameObject, "UIStretch/Group/Game_Group/Button_Team/Button_Line_-");
			EventDelegate.Set(BtnBetLineMinus.onClick, OnBtnBetLineMinusCallback);

			BtnBetLineAdd = Common.UICommonHelp.FindChildByName<UIButton>(transform.gameObject, "UIStretch/Group/Game_Group/Button_Team/Button_Line_+");
			EventDelegate.Set(BtnBetLineAdd.onClick, OnBtnBetLineAddCallback);

			BtnBetScoreMinus = Common.UICommonHelp.FindChildByName<UIButton>(transform.gameObject, "UIStretch/Group/Game_Group/Button_Team/Button_Note_-");
			EventDelegate.Set(BtnBetScoreMinus.onClick, OnBtnBetPointMinusCallback);

			BtnBetScoreAdd = Common.UICommonHelp.FindChildByName<UIButton>(transform.gameObject, "UIStretch/Group/Game_Group/Button_Team/Button_Note_+");
			EventDelegate.Set(BtnBetScoreAdd.onClick, OnBtnBetPointAddCallback);

			BtnBetterNote = Common.UICommonHelp.FindChildByName<UIButton>(transform.gameObject, "UIStretch/Group/Game_Group/Button_Team/Button_Max");
			EventDelegate.Set(BtnBetterNote.onClick, OnBtnBetBetterNoteCallback);

			BtnStart = Common.UICommonHelp.FindChildByName(transform.gameObject, "UIStretch/Group/Game_Group/Button_Team/Button_Start").gameObject;
			// A press listener fires on both press and release, so OnBtnStartCallback can time how
			// long the button is held.
			UIEventListener.Get(BtnStart).onPress = OnBtnStartCallback;

			BtnAllStop = Common.UICommonHelp.FindChildByName<UIButton>(transform.gameObject, "UIStretch/Group/Game_Group/Button_Team/Button_Stop");
			EventDelegate.Set(BtnAllStop.onClick, OnBtnStopCallback);

			BtnAutoCancel = Common.UICommonHelp.FindChildByName<UIButton>(transform.gameObject, "UIStretch/Group/Game_Group/Button_Team/Button_StopAuto");
			EventDelegate.Set(BtnAutoCancel.onClick, OnBtnAutoCancelCallback);

			BtnAutoHide = Common.UICommonHelp.FindChildByName<UIButton>(transform.gameObject, "UIStretch/Group/Game_Group/Button_Team/Auto_Group/Auto_Box");
			EventDelegate.Set(BtnAutoHide.onClick, OnBtnAutoHideCallback);

			BtnAuto = Common.UICommonHelp.FindChildByName<UIButton>(transform.gameObject, "UIStretch/Group/Game_Group/Button_Team/Auto_Group/Auto_Box/Button_ZD");
			// Both auto buttons share one handler: 0 selects plain auto and 1 selects the other
			// mode.
			EventDelegate.Set(BtnAuto.onClick, delegate () { OnBtnAutoCallback(0); });

			BtnGJAuto = Common.UICommonHelp.FindChildByName<UIButton>(transform.gameObject, "UIStretch/Group/Game_Group/Button_Team/Auto_Group/Auto_Box/Button_GJ");
			EventDelegate.Set(BtnGJAuto.onClick, delegate () { OnBtnAutoCallback(1); });

			#endregion

			for (int i = 0; i < Lines.Length; i++)
			{
				// Child names are 1-based, so index 0 maps to Line_1.
				Lines[i] = Common.UICommonHelp.FindChildByName(transform.gameObject, "UIStretch/Group/Game_Group/Line_Group/Line_" + (i + 1)).gameObject;
			}

			for (int i = 0; i < Items.Length; i++)
			{
				Items[i] = Common.UICommonHelp.FindChildByName(transform.gameObject, "UIStretch/Group/Game_Group/Scroll View_Icon/Sprite/Icon_" + (i + 1)).gameObject;
			}

			#region label初始化
			LbUserName = Common.UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "UIStretch/Group/Game_Group/Label_Name");

			LblBank = Common.UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "UIStretch/Group/Game_Group/Label_Coin");

			LblBetLine = Common.UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "UIStretch/Group/Game_Group/Label_Line");

			LblBetPoint = Common.UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "UIStretch/Group/Game_Group/Label_TZ");

			LblBetAll = Common.UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "UIStretch/Group/Game_Group/Label_All");

			LblWin = Common.UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "UIStretch/Group/Game_Group/Score_Box/Label_Win");

			LblWinScore = Common.UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "UIStretch/Group/Game_Group/Win_Box/Label_Win");

			LbFreeCount = Common.UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "UIStretch/Group/Game_Group/FreeGame_Group/Free_Box/Label_Free");
			#endregion

			//头像框
			ImHeadBorder = Common.UICommonHelp.FindChildByName<UISprite>(transform.gameObject, "UIStretch/Group/Game_Group/IconHead_Box");

			//头像
			IconHead = Common.UICommonHelp.FindChildByName<UISprite>(transform.gameObject, "UIStretch/Group/Game_Group/IconHead_Box/Icon_Head");

			TwpMenu = Common.UICommonHelp.FindChildByName<TweenPosition>(transform.gameObject, "UIStretch/Group/Game_Group/Menu");

			TwpAuto = Common.UICommonHelp.FindChildByName<TweenPosition>(transform.gameObject, "UIStretch/Group/Game_Group/Button_Team/Auto_Group/Auto_Box");

			//滚动轴
			rollLogic = Common.UICommonHelp.FindChildByName<AnimationRollLogic>(transform.gameObject, "UIStretch/Group/Game_Group/Scroll View_Icon");
			
			//免费游戏
			GoFreeCount = Common.UICommonHelp.FindChildByName(transform.gameObject, "UIStretch/Group/Game_Group/FreeGame_Group").gameObject;

			//特殊奖 比如005奖励轴
			GoGameSpecialPrize = Common.UICommonHelp.FindChildByName(transform.gameObject, "UIStretch/Group/Game_Group/SideRay_Group").gameObject;

			// Seats 0 to 2 are under Player_Right and 3 to 5 under Player_Left. The digit at the
			// end of each object name equals its array index, which OnBtnPlayerInfoCallback relies
			// on.
			for (int i = 0; i < this.players.Length; i++)
			{
				if (i < 3)
				{
					players[i] = Common.UICommonHelp.FindChildByName(transform.gameObject, "UIStretch/Group/Game_Group/Player_Group/Player_Right/Player_" + i).gameObject.AddComponent<UIPlayerGroup>();
				}
				else
				{
					players[i] = Common.UICommonHelp.FindChildByName(transform.gameObject, "UIStretch/Group/Game_Group/Player_Group/Player_Left/Player_" + i).gameObject.AddComponent<UIPlayerGroup>();
				}

				UIEventListener.Get(this.players[i].gameObject).onClick = OnBtnPlayerInfoCallback;
			}

			Common.UICommonHelp.SetBtnActiveStatus(CommonBase.IsShowChat, new UIButton[] { BtnChat });
			Common.UICommonHelp.SetBtnActiveStatus(CommonBase.IsShowBank, new UIButton[] { BtnBank });
			// Unregistered again in OnDestroy.
			EventManager.Instance.Regist(HallUIMsgDefine.LogicToUiRedDotRefresh, LogicToUiRedDotRefresh, true);
			//====添加声音
			GameObject goAdm = new GameObject("AudioManager");
			AudioGameManager audioManager = goAdm.GetComponent<AudioGameManager>();
			if (audioManager == null)
			{
				audioManager = goAdm.AddComponent<AudioGameManager>();
			}
			// The background source is set to half volume. Music and sound switches come from
			// PlayerPrefs and default to on.
			audioManager.InitUi();
			audioManager.SetBgAudioSoureVolume(0.5f);
			UICommonHelp.SetParent(this.gameObject, goAdm);
			EventManager.Instance.Excute(AUDIOMANAGER.BGSOURCESWITCH, new EventParams(new object[] { UICommonHelp.GetPlayerPrefsBool("is_open_music_game", true) }));
			EventManager.Instance.Excute(AUDIOMANAGER.SOURCESWITCH, new EventParams(new object[] { UICommonHelp.GetPlayerPrefsBool("is_open_sound_game", true) }));
            //====
            OnBtnBetBetterNoteCallback();

			//用户信息
			UpdateHead(CommonBase.MyUserInfo.iImageNO, CommonBase.MyUserInfo.iPhotoFrame);

			ResetUI();
			InitGameData();
			// Hands the 15 reel cells and the side prize group to the reel logic. It runs last so
			// the reels start with the data defaults already in place.
			rollLogic.StartUI(Items, GoGameSpecialPrize);
		}

		/// <summary>
		/// 开启网络后台程序
		/// </summary>
		/// <returns></returns>
		IEnumerator StartNetWorking()
		{
			// Short delay before the game base begins delivering server data to the handlers.
			yield return new WaitForSeconds(0.2f);
			GameManager.Instance.GameBase_StartListenData();
		}

		/// <summary>
		/// 更换头像显示
		/// </summary>
		/// <param name="headId"></param>
		public void UpdateHead(uint headId, uint borderId)
		{
			//获取头像框
			string iconBorderName = ConfigStatic.StaticData.GetHeadBorderById(borderId);
			UICommonHelp.SetIcon(ImHeadBorder, iconBorderName, false);
			//获取头像
			string headName = ConfigStatic.StaticData.GetHeadNameById(headId);
			UICommonHelp.SetIcon(IconHead, headName, false);
		}

		/// <summary>
		/// Resets bet limits, money, win and result bytes to defaults and turns both auto modes
		/// off. The chip table is left as it is.
		/// </summary>
		private void InitGameData()
		{
			_dataLineCount = 1;
			_dataPointMin = 0;
			_dataPointMax = 9;
			_dataLineMin = 1;
			_dataLineMax = 25;
			_dataWinScore = 0;
			_dataPlayerMoney = 0;
			_dataPointNum = 9;

			Array.Clear(_dataCurrGameResult, 0, _dataCurrGameResult.Length);
			//关闭自动
			_isGameAuto = false;
			_isGameAutoGuaJi = false;
			rollLogic.SetAutoStop(false,false);
		}

		/// <summary>
		/// 重置UI
		/// </summary>
		public void ResetUI()
		{
			LbUserName.text = CommonBase.MyUserInfo.szNickName;

			GameUIHideLines();
			GameUISetLblBank(0);
			GameUISetLblBetLine(0);
			GameUISetLblBetPoint(10);
			GameUISetLblBetAll(0);
			GameUISetLblWin(0);

			GameUISetBetLineMinusStatus(false);
			GameUISetBetLineAddStatus(false);
			GameUISetBetScoreMinusStatus(false);
			GameUISetBetScoreAddStatus(false);
			GameUISetBetBetterStatus(false);
			GameUISetBtnStartState(true);
		}

		/// <summary>
		/// Long-press tracking for the start button, set on press and cleared on release or when
		/// Update opens the auto menu.
		/// </summary>
		private bool isChooseAudo;
		private float pressTime;

		void Update()
		{
			// While rolling, the reels are advanced each frame. When they stop, RollOver runs
			// exactly once, because it changes the state at once.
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

			//自动框显示
			if (isChooseAudo && Time.time - pressTime >= 1f)
			{
				isChooseAudo = false;
				OnBtnAutoListCallback();
			} 
		}

		/// <summary>
		/// Runs when the reels stop. It can leave the room for low money, picks one popup, shows
		/// winning lines and money, settles the end of a free-spin series, starts prize animations
		/// and then re-enables controls.
		/// </summary>
		void RollOver()
		{
			EventManager.Instance.Excute(AUDIOMANAGER.STOPBGSOURCE);
			mGameState = GameState.PLAY_STATE_SHOWACCTOUN;
			// The minimum-money check applies only in tick rooms, and only when no bonus is
			// pending and no free spins remain. Leaving returns before any win is shown.
			if (!_isBonus && _iFreeCount <= 0 && GameManager.Instance.IsTickRoom)
			{
				//判断是否需要等级进入
				if (_dataPlayerMoney < CommonBase.iLessMoney2Enter)
				{
					//退出
					GameOverLeftRoom();
					return;
				}
			}


			//免费出现连线动画
			if (_isFreeAnima)
			{
				_isFreeAnima = false;
				//播放动画
				var pri = GameObject.Instantiate(GoGameObj[0]);
				UICommonHelp.SetParent(PanelSecond, pri);
				if (GoGameUIPrize != null)
				{
					Destroy(GoGameUIPrize);
				}
				GoGameUIPrize = pri;
				Common.UICommonHelp.FindChildByName<UILabel>(pri, "UI_Group/Free_Box/Label_Free").text = _iFreePrizeCount.ToString();
				EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams(new object[] { "free" }));
				Destroy(GoGameUIPrize, 3f);
			}
			//中奖动画
			else if (_isBonus)
			{
				//进入Bonus界面
				OpenBounsGamePlane();
			}
			else if (_dataWinScore / _dataChips[_dataPointNum] >= 40)
			{
				//播放大奖动画
				var pri = GameObject.Instantiate(GoGameObj[1]);
				UICommonHelp.SetParent(PanelSecond, pri);
				if (GoGameUIPrize != null)
				{
					Destroy(GoGameUIPrize);
				}
				GoGameUIPrize = pri;
				EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams(new object[] { "prizeeffect2" }));
				Destroy(GoGameUIPrize,3f);
			}

			if (_dataWinScore > 0)
			{
				// Lights only the lines the server flagged as winning, not the whole bet range.
				for (int i = 0; i < Lines.Length; i++)
				{
					if (_byWinLine[i] == 1)
					{
						Lines[i].SetActive(true);
					}
				}
				// Outside free spins the money display catches up now. During the spin it showed
				// money minus this win.
				if (!isCurrGameFree)
				{
					players[5].OpenPrizeAnimation(_dataPlayerMoney, _dataWinScore, _dataWinScore / _dataChips[_dataPointNum] >= 40);
					//金币数增加
					GameUISetLblBank(_dataPlayerMoney);
				}
				EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams(new object[] { "prizeeffect" }));
				GameUISetLbWinScore(_dataWinScore);
			}
			else
			{
				if (!isCurrGameFree)
				{
					SetMyInfo(_dataPlayerMoney);
				}
			}

			//免费游戏赢金币额处理
			if (_iFreeCount <= 0 && isCurrGameFree)
			{
				if (_iFreeAllMoney > 0)
				{
					players[5].OpenPrizeAnimation(_dataPlayerMoney, _iFreeAllMoney, _iFreeAllMoney / _dataChips[_dataPointNum] >= 40);
					GameUISetLblBank(_dataPlayerMoney);
				}
				else
				{
					SetMyInfo(_dataPlayerMoney);
				}

				_iFreeAllMoney = 0;
				isCurrGameFree = false;
				_dataWinScore = 0;
			}

			GameUISetLblWin(_dataWinScore);

			mGameState = GameState.PLAY_STATE_SHOW_PRIZELINE;
			rollLogic.StopAnimations();
			rollLogic.PlayQuestionMarkAnimation(_dataCurrGameResult, _iQuestionIndex);
			// Passes the win as a multiple of the per-line chip; for example a win of 600 on a
			// chip of 20 gives 30.
			rollLogic.PlayPrizeAnimation(_byLineData, Mathf.FloorToInt(_dataWinScore / _dataChips[_dataPointNum]), true, true);
			PlayLightAnima();
		}

		/// <summary>
		/// Re-enables the controls and updates the free-spin counter. If either auto mode is on, it
		/// queues the next spin.
		/// </summary>
		void PlayLightAnima()
		{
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
			if (_isGameAutoGuaJi || _isGameAuto)
			{
				GameAuto();
			}
		}

		#region 滚动摇
		/// <summary>
		/// Turns off both auto modes first so no queued spin follows. It shows a message whose
		/// second part depends on whether the bank holds money, then sends the exit packet and
		/// quits.
		/// </summary>
		public void GameOverLeftRoom()
		{
			_isGameAutoGuaJi = false;
			rollLogic.SetAutoStop(false,false);
			_isGameAuto = false;
			var tip1 = "游戏币低于房间游戏币！";
			var bank = CommonBase.MyUserInfo.iBank;
			var tip2 = string.Empty;
			if (bank > 0)
			{
				tip2 = " 请到保险箱取钱!";
			}
			else
			{
				tip2 = " 请进行充值操作!";
			}
			var tip = tip1 + tip2;
			CshapTolLua.ShowLblMsgText(tip);
			CMD_GM_Client_Exit dataParam = new CMD_GM_Client_Exit() {
				nUSerID = CommonBase.MyUserInfo.uiUserID,
				nDeskStation = 0,
			};
			GameManager.Instance.SendGameData(dataParam, 2000180, (int)ASS_GAME_TYPE.GM_SUB_C_HAND_EXITGAME);
			GameManager.Instance.GameBase_QuitGame();
		}
		#endregion

		#region 游戏界面UI控制
		/// <summary>
		/// 显示连线
		/// </summary>
		/// <param name="index">从0开始</param>
		public void GameUIShowLine(int index)
		{
			// Only the upper bound is checked, so callers must pass a non-negative index.
			if (index >= Lines.Length)
			{
				return;
			}
			Common.UICommonHelp.SetActiveStatus(true, Lines[index]);
		}

		/// <summary>
		/// 隐藏连线
		/// </summary>
		public void GameUIHideLines()
		{
			Common.UICommonHelp.SetActiveStatus(false, Lines);
		}

		/// <summary>
		/// 设置开始按钮显示状态
		/// </summary>
		/// <param name="isEnable"></param>
		public void GameUISetBtnStartState(bool isEnable)
		{
			Common.UICommonHelp.SetActiveStatus(isEnable, BtnStart);
		}

		/// <summary>
		/// 开始按钮是否可点击
		/// </summary>
		/// <param name="isEnable"></param>
		public void GameUIEnableBtnStart(bool isEnable)
		{
			if (BtnStart != null)
			{
				Common.UICommonHelp.SetClickStatus(isEnable, BtnStart.gameObject);
			}
		}

		/// <summary>
		/// 全部停止按钮是否可点击
		/// </summary>
		/// <param name="isEnable"></param>
		public void GameUIEnableBtnStop(bool isEnable)
		{
			if (BtnAllStop != null)
			{
				Common.UICommonHelp.SetClickStatus(isEnable, this.BtnAllStop.gameObject);
			}
		}

		/// <summary>
		/// 设置金币显示
		/// </summary>
		/// <param name="v"></param>
		public void GameUISetLblBank(double v)
		{
			Common.UICommonHelp.SetText(LblBank, GameBase.ParseValue(v, false), string.Empty, 26);
		}

		/// <summary>
		/// Sets the local seat (index 5) to the given money, using the rest of the details from the
		/// user info.
		/// </summary>
		private void SetMyInfo(long pmoney)
		{
			PlayerInfo info = new PlayerInfo()
			{
				UserId = CommonBase.MyUserInfo.uiUserID,
				UserMoney = pmoney,
				UserName = CommonBase.MyUserInfo.szNickName,
				UserImageNO = CommonBase.MyUserInfo.iImageNO,
                iPhotoFrame = CommonBase.MyUserInfo.iPhotoFrame,
                szGameSign = CommonBase.MyUserInfo.szGameSign
            };
			players[5].Set(info);
		}

		/// <summary>
		/// 用于统一输赢表现
		/// </summary>
		/// <param name="from"></param>
		/// <param name="to"></param>
		public void GameUISetLblBankRoll(long from, long to)
		{
			GameUISetLblBank(to);
		}
		/// <summary>
		/// 胜率界面变化调用
		/// </summary>
		/// <param name="winScore">赢分</param>
		public void BetRateUISetLblBankRoll(int winScore)
		{
			// The label ends at current money. For example, with 10000 and a win of 500 the range
			// is 9500 to 10000, and 10000 is shown.
			GameUISetLblBankRoll(_dataPlayerMoney - winScore, _dataPlayerMoney);
		}

		/// <summary>
		/// 设置下注线数
		/// </summary>
		/// <param name="v"></param>
		public void GameUISetLblBetLine(int v)
		{
			Common.UICommonHelp.SetText(LblBetLine, v, string.Empty, 26);
			GameUIHideLines();
			for (int i = 0; i < v; i++)
			{
				GameUIShowLine(i);
			}
		}

		/// <summary>
		/// 设置下注倍数
		/// </summary>
		/// <param name="v"></param>
		public void GameUISetLblBetPoint(double v)
		{
			Common.UICommonHelp.SetText(LblBetPoint, GameBase.ParseValue(v, false), string.Empty, 26);
		}

		/// <summary>
		/// 设置总下注数
		/// </summary>
		/// <param name="v"></param>
		public void GameUISetLblBetAll(double v)
		{
			Common.UICommonHelp.SetText(LblBetAll, GameBase.ParseValue(v, false), string.Empty, 26);
		}

		public void GameUISetLblWin(double v)
		{
			// During a free-spin series the label shows the series total and ignores the value
			// passed in.
			if (isCurrGameFree)
			{
				v = _iFreeAllMoney;
			}
			Common.UICommonHelp.SetText(LblWin, GameBase.ParseValue(v, false), string.Empty, 20);
		}

		/// <summary>
		/// Shows the target value, which defaults to 0.
		/// </summary>
		public void GameUISetLblWinRoll(int from,int to = 0)
		{
			Common.UICommonHelp.SetText(LblWin, GameBase.ParseValue(to, false), string.Empty, 20);
		}

		//自身轮盘框显示赢分数2017-08-21
		public void GameUISetLbWinScore(double v)
		{
			// Shows the win box and plays its animation.
			LblWinScore.transform.parent.gameObject.SetActive(true);
			LblWinScore.transform.parent.gameObject.GetComponent<Animation>().Play();
			Common.UICommonHelp.SetText(LblWinScore, GameBase.ParseValue(v, false), string.Empty, 20);
			// Uses the string form of Start/StopCoroutine so that a new win restarts the 2-second
			// hide timer instead of hiding the box early.
			StopCoroutine("GameUIHideLbWinScore");
			StartCoroutine("GameUIHideLbWinScore");
		}
		IEnumerator GameUIHideLbWinScore()
		{
			yield return new WaitForSeconds(2);
			LblWinScore.transform.parent.gameObject.SetActive(false);
		}
		/// <summary>
		/// When hiding, the counter text is left as it was; only the group is hidden.
		/// </summary>
		public void GameUISetLbFreeCount(bool isEnable, int v = 0)
		{
			if (isEnable)
			{
				LbFreeCount.text = v.ToString();
			}
			Common.UICommonHelp.SetActiveStatus(isEnable, this.GoFreeCount);
		}

		/// <summary>
		/// 设置减线按钮是否可用
		/// </summary>
		/// <param name="isEnable"></param>
		public void GameUISetBetLineMinusStatus(bool isEnable)
		{
			if (isEnable)
			{
				SetBtnEnableStatus(UIButtonColor.State.Normal, BtnBetLineMinus);
			}
			else
			{
				SetBtnEnableStatus(UIButtonColor.State.Disabled, BtnBetLineMinus);
			}
		}

		/// <summary>
		/// 设置增线按钮是否可用
		/// </summary>
		/// <param name="isEnable"></param>
		public void GameUISetBetLineAddStatus(bool isEnable)
		{
			if (isEnable)
			{
				SetBtnEnableStatus(UIButtonColor.State.Normal, BtnBetLineAdd);
			}
			else
			{
				SetBtnEnableStatus(UIButtonColor.State.Disabled, BtnBetLineAdd);
			}
		}

		/// <summary>
		/// 设置下注减分按钮是否可用
		/// </summary>
		/// <param name="isEnable"></param>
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

		/// <summary>
		/// 设置下注加分按钮是否可用
		/// </summary>
		/// <param name="isEnable"></param>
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

		/// <summary>
		/// 设置下注最大按钮是否可用
		/// </summary>
		/// <param name="isEnable"></param>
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
		/// 结算处理
		/// </summary>
		/// <param name="isGrey">是否置灰</param>
		/// <param name="result">结果图标</param>
		public void SetAllResult(bool isGrey, params byte[] result)
		{

			int size = Mathf.Min(result.Length, Items.Length);
			if (isGrey)
			{
				size = Items.Length;
			}
			UICommonHelp.SetActiveStatus(true, Items);

			//设置序列状态
			for (int i = 0; i < size; i++)
			{
				var rollItem = Items[i];
				if (rollItem != null)
				{
					Transform ts = UICommonHelp.FindChildByName<Transform>(rollItem.gameObject, "Icon");
					if (ts)
					{
						UISprite iconState = ts.GetComponent<UISprite>();

						if (!isGrey)
						{
							EIconName enumItem = result[i].GetEnumTypeByIndex<EIconName>();
							UICommonHelp.SetIcon(iconState, enumItem.ToString());
						}
						else
						{
							// The Contains check keeps the suffix from being added twice when
							// greying is repeated.
							if (!iconState.spriteName.Contains("Grey"))
							{
								UICommonHelp.SetIcon(iconState, string.Format("{0}Grey", iconState.spriteName));
							}
						}
					}
				}
			}

		}

		/// <summary>
		/// 重置游戏
		/// </summary>
		public void GameUIResetGame()
		{
			GameUIHideLines();
			GameUISetBtnStartState(true);
			GameUISetBetLineMinusStatus(true);
			GameUISetBetLineAddStatus(true);
			GameUIEnableBtnStart(true);
			GameUISetBetScoreMinusStatus(true);
			GameUISetBetScoreAddStatus(true);
			GameUISetBetBetterStatus(true);
		}
		#endregion

		#region 游戏界面点击回调函数控制
		/// <summary>
		/// 开始按钮回调
		/// </summary>
		void OnBtnStartCallback(GameObject go, bool _flag)
		{
			if (_flag)
			{
				pressTime = Time.time;
				isChooseAudo = true;
			}
			else
			{
				if (Time.time - pressTime < 1f)
				{
					EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams(new object[] { "bell" }));
					GameUIEnableBtnStart(false);
					StartCoroutine(StartCallback());
				}
				pressTime = 0f;
				isChooseAudo = false;
			} 
		}
	
		/// <summary>
		/// 停止按钮回调
		/// </summary>
		void OnBtnStopCallback()
		{
			EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams(new object[] { "bell" }));
			GameUIEnableBtnStop(false);
			AllStopCallback();
		}

		/// <summary>
		/// 下注最大回调
		/// </summary>
		void OnBtnBetBetterNoteCallback()
		{
			EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams(new object[] { "bell" }));
			_dataPointNum = _dataPointMax;
			_dataLineCount = _dataLineMax;
			GameUISetLblBetPoint(_dataChips[_dataPointNum]);
			GameUISetLblBetLine(_dataLineCount);
			GameUISetLblBetAll(_dataLineCount * _dataChips[_dataPointNum]);
			// Any bet change also cancels both auto modes through UpdateGameStatusByMoney.
			UpdateGameStatusByMoney();
		}

		/// <summary>
		/// 下注加分回调
		/// </summary>
		void OnBtnBetPointAddCallback()
		{
			EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams(new object[] { "bell" }));
			_dataPointNum++;
			if (_dataPointNum > _dataPointMax)
			{
				_dataPointNum = _dataPointMin;
			}
			GameUISetLblBetPoint(_dataChips[_dataPointNum]);
			GameUISetLblBetAll(_dataLineCount * _dataChips[_dataPointNum]);
			UpdateGameStatusByMoney();
		}

		/// <summary>
		/// 下注减分回调
		/// </summary>
		void OnBtnBetPointMinusCallback()
		{
			EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams(new object[] { "bell" }));
			_dataPointNum--;
			if (_dataPointNum < _dataPointMin)
			{
				_dataPointNum = _dataPointMax;
			}
			GameUISetLblBetPoint(_dataChips[_dataPointNum]);
			GameUISetLblBetAll(_dataLineCount * _dataChips[_dataPointNum]);
			UpdateGameStatusByMoney();
		}

		/// <summary>
		/// 增线回调
		/// </summary>
		void OnBtnBetLineAddCallback()
		{
			EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams(new object[] { "bell" }));
			_dataLineCount++;
			if (_dataLineCount > _dataLineMax)
			{
				_dataLineCount = _dataLineMin;
			}
			GameUISetLblBetLine(_dataLineCount);
			GameUISetLblBetAll(_dataLineCount * _dataChips[_dataPointNum]);
			UpdateGameStatusByMoney();

		}

		/// <summary>
		/// 减线回调
		/// </summary>
		void OnBtnBetLineMinusCallback()
		{
			EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams(new object[] { "bell" }));
			_dataLineCount--;
			if (_dataLineCount < _dataLineMin)
			{
				_dataLineCount = _dataLineMax;
			}
			GameUISetLblBetLine(_dataLineCount);
			GameUISetLblBetAll(_dataLineCount * _dataChips[_dataPointNum]);
			UpdateGameStatusByMoney();
		}

		/// <summary>
		/// 显示玩家信息,界面下方5个小人点击显示
		/// </summary>
		/// <param name="gameName"></param>
		void OnBtnPlayerInfoCallback(GameObject gameName)
		{
			string ss = gameName.name.Substring(gameName.name.Length - 1, 1);
			int id = int.Parse(ss);
			PlayerInfo info = players[id].GetPlayerInfo();
			if (info.UserId > 0)
			{
				UiPlayerInfo.gameObject.SetActive(true);
				UiPlayerInfo.Show(info);
			}
		}

		/// <summary>
		/// 银行按钮回调
		/// </summary>
		void OnBtnBankCallback()
		{
			EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams(new object[] { "bell" }));

			// When a phone binding is required, only a message is shown. Otherwise the bank opens
			// and a refresh event is sent carrying 1 or -1, taken from the transfer flag.
			if (ConfigStatic.StaticData.IsNeedBindBank)
			{
				CshapTolLua.ShowLblMsgText("请先绑定手机，再进入仓库进行操作！");
			}
			else
			{
				CshapTolLua.OpenBank();
                bool bFlag = CommonBase.IsShowBankTransfer;
                EventManager.Instance.Excute(HallUIMsgDefine.UiToLogicBankRefresh, new EventParams(new object[] { bFlag ? 1 : -1 }));
            }
		}

        /// <summary>
        /// 设置按钮回调
        /// </summary>
        void OnBtnSettingCallback()
		{
			EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams(new object[] { "bell" }));
			CshapTolLua.OpenGameSet();
		}

		/// <summary>
		/// 菜单按钮回调
		/// </summary>
		void OnBtnMenuCallback()
		{
			if (TwpMenu.transform.localPosition.y < 300f)
			{
				TwpMenu.from = new Vector3(582f, 180f, 0f);
				TwpMenu.to = new Vector3(582f, 576F, 0f);
				TwpMenu.enabled = true;
				TwpMenu.ResetToBeginning();
				TwpMenu.PlayForward();
			}
			else
			{
				TwpMenu.from = new Vector3(582f, 576f, 0f);
				TwpMenu.to = new Vector3(582f, 180f, 0f);
				TwpMenu.enabled = true;
				TwpMenu.ResetToBeginning();
				TwpMenu.PlayForward();
			}
		}

		/// <summary>
		/// 自动菜单回调
		/// </summary>
		void OnBtnAutoListCallback()
		{
			if (TwpAuto.transform.localPosition.y < -100f)
			{
				BtnAutoHide.GetComponent<Collider>().enabled = true;
				TwpAuto.from = new Vector3(0f, -290f, 0f);
				TwpAuto.to = new Vector3(0f, 0f, 0f);
				TwpAuto.enabled = true;
				TwpAuto.ResetToBeginning();
				TwpAuto.PlayForward();
			}
		}

		/// <summary>
		/// 帮助按钮回调
		/// </summary>
		void OnBtnHelpCallback()
		{
			EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams(new object[] { "bell" }));
			if (UiHelp)
			{
				UiHelp.gameObject.SetActive(true);
				UiHelp.Show();
			}
		}

		/// <summary>
		/// 聊天按钮回调
		/// </summary>
		void OnBtnChatCallback()
		{
			EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams(new object[] { "bell" }));
			CshapTolLua.OpenChat();
			if (GoRedDot)
			{
				GoRedDot.SetActive(false);
			}
		}

		/// <summary>
		/// 自动摇
		/// </summary>
		/// <param name="iAuto">0自动 1挂机</param>
		void OnBtnAutoCallback(int iAuto)
		{
			EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams(new object[] { "bell" }));
			OnBtnAutoHideCallback();
			switch (iAuto)
			{
				case 0:
					_isGameAuto = true;
					_isGameAutoGuaJi = false;
                    rollLogic.SetAutoStop(false,false);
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
		/// 关闭自动摇
		/// </summary>
		public void OnBtnAutoCancelCallback()
		{
			EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams(new object[] { "bell" }));
			_isGameAuto = false;
			_isGameAutoGuaJi = false;
			rollLogic.SetAutoStop(false,false);
			BtnAutoCancel.gameObject.SetActive(false);
		}

		/// <summary>
		/// 关闭自动摇界面
		/// </summary>
		public void OnBtnAutoHideCallback()
		{
			if (TwpAuto.transform.localPosition.y > -100f)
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
		///  退出按钮回调
		/// </summary>
		void OnBtnExitCallback()
		{
			EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams(new object[] { "bell" }));
			string tip = string.Empty;
			if (mGameState != GameState.PLAY_STATE_ROLL)
			{
				tip = "正在游戏中，您确定要退出游戏吗？";
			}
			else
			{
				tip = "您确定要直接退出游戏吗？";
			}
			CshapTolLua.ShowMessageBox(tip, new System.Action(() =>
			{
				//发送退出码
				CMD_GM_Client_Exit dataParam = new CMD_GM_Client_Exit()
				{
					nUSerID = CommonBase.MyUserInfo.uiUserID,
					nDeskStation = 0,
				};
				GameManager.Instance.SendGameData(dataParam, 2000180, (int)ASS_GAME_TYPE.GM_SUB_C_HAND_EXITGAME);
				GameManager.Instance.GameBase_QuitGame();
			}), null);
		}
		#endregion

		#region UI获得玩家数据显示
		/// <summary>
		/// 群发玩家的中奖信息
		/// </summary>
		/// <param name="dataMsg"></param>
		public void AllUserOpen(byte[] dataMsg)
		{
			if (!IsMatchLength<CMD_GM_BigWin_Board>(dataMsg))
			{
				return;
			}
			CMD_GM_BigWin_Board dataInfor = dataMsg.BytesToStruct<CMD_GM_BigWin_Board>();
			if (dataInfor.uUserId == CommonBase.MyUserInfo.uiUserID || dataInfor.iWinMoney <= 0)
			{
				return;
			}
			for (int i=0; i < this.players.Length; i++)
			{
				if (this.players[i].RateUserId((int)dataInfor.uUserId)){
					this.players[i].OpenPrizeAnimation(dataInfor.iPlayerMoney, dataInfor.iWinMoney, dataInfor.cbBigPrize== 1);
}
			}
		}

		/// <summary>
		/// Only seats 0 to 4 are considered. A user already seated is ignored, otherwise the first
		/// seat with UserId 0 or less is filled. When all five are taken, nothing changes.
		/// </summary>
		public void InsertPlayer(SUserBaseInfo userInfo)
		{
			int updex = -1;
			for (int i = 0; i < 5; i++)
			{
				PlayerInfo player = this.players[i].GetPlayerInfo();
				int playeId = player.UserId;
				if (playeId == userInfo.uiUserID)
				{
					return;
				}
			}
			for (int i = 0; i < 5; i++)
			{
				PlayerInfo player = this.players[i].GetPlayerInfo();
				int playeId = player.UserId;
				if (playeId <= 0)
				{
					updex = i;
					break;
				}
			}
			if (updex >= 0)
			{
				PlayerInfo info = new PlayerInfo() {
					UserId = userInfo.uiUserID,
					UserMoney = userInfo.iMoney,
					UserName = userInfo.szNickName,
					UserImageNO = userInfo.iImageNO,
					iPhotoFrame = userInfo.iPhotoFrame,
                    szGameSign = userInfo.szGameSign
                };
				this.players[updex].Set(info);
			}
		}

		/// <summary>
		/// Clears the seat holding this user by setting its UserId to -1, which later code treats
		/// as empty.
		/// </summary>
		public void RemovePlayer(SUserBaseInfo userInfo)
		{
			int updex = -1;
			for (int i = 0; i < 5; i++)
			{
				PlayerInfo player = this.players[i].GetPlayerInfo();
				if (player.UserId == userInfo.uiUserID)
				{
					updex = i;
					break;
				}
			}
			if (updex >= 0)
			{
				PlayerInfo info = new PlayerInfo() {
					UserId = -1
				};
				this.players[updex].Set(info);
			}
		}

		/// <summary>
		/// With more than five players, the list is shuffled by swapping each position with a
		/// random one, so a different subset may fill the five seats. The local user is skipped,
		/// the first five remaining entries fill seats 0 to 4, and any seats left over are set to
		/// -1.
		/// </summary>
		public void UpDatePlayerInfo()
		{
			List<SUserBaseInfo> playerList = GameManager.Instance.UserBaseInfo;
			int randomNumber = 0;
			SUserBaseInfo product = new SUserBaseInfo();
			if (playerList.Count > 5)
			{
				for (int m = 0; m < playerList.Count; m++)
				{
					randomNumber = UnityEngine.Random.Range(0, playerList.Count);

					if (randomNumber != m)
					{
						product = playerList[m];
						playerList[m] = playerList[randomNumber];
						playerList[randomNumber] = product;
					}
				}
			}
			List<PlayerInfo> listInfo = new List<PlayerInfo>();
			for (int i = 0; i < playerList.Count; i++)
			{
				if (playerList[i].uiUserID == CommonBase.MyUserInfo.uiUserID)
				{
					continue;
				}

				PlayerInfo info = new PlayerInfo()
				{
					UserId = playerList[i].uiUserID,
					UserMoney = playerList[i].iMoney,
					UserName = playerList[i].szNickName,
					UserImageNO = playerList[i].iImageNO,
                    iPhotoFrame = playerList[i].iPhotoFrame,
                    szGameSign = playerList[i].szGameSign
                };
				PlayerInfo temp = listInfo.Find(item => (item.UserId == playerList[i].uiUserID));
				if (temp.UserId == playerList[i].uiUserID)
				{
					listInfo.Remove(info);
					listInfo.Add(info);
				}
				else
				{
					listInfo.Add(info);
				}
			}
			for (int i = 0; i < 5; i++)
			{
				if (i < listInfo.Count)
				{
					this.players[i].Set(listInfo[i]);
				}
				else
				{
					PlayerInfo info = new PlayerInfo() {
						UserId = -1
					};
					this.players[i].Set(info);
				}
			}
			long info_money = _dataPlayerMoney;
			// While free spins remain, the local seat shows money without the free winnings so
			// far, matching the bank label.
			if (_iFreeCount > 0)
			{
				info_money = _dataPlayerMoney - _iFreeAllMoney;
			}
			PlayerInfo self_info = new PlayerInfo()
			{
				UserId = CommonBase.MyUserInfo.uiUserID,
				UserMoney = info_money,
				UserName = CommonBase.MyUserInfo.szNickName,
				UserImageNO = CommonBase.MyUserInfo.iImageNO,
				iPhotoFrame = CommonBase.MyUserInfo.iPhotoFrame,
                szGameSign = CommonBase.MyUserInfo.szGameSign
            };
			this.players[5].Set(self_info);
		}
		#endregion

		/// <summary>
		/// Any bet change re-enables the controls and cancels both auto modes, hiding the cancel
		/// button.
		/// </summary>
		private void UpdateGameStatusByMoney()
		{
			UpdateGameUIBtnFuns(_dataPlayerMoney);
			_isGameAutoGuaJi = false;
			_isGameAuto = false;
            rollLogic.SetAutoStop(false,false);
			BtnAutoCancel.gameObject.SetActive(false);
		}

		/// <summary>
		/// 延迟旋转
		/// </summary>
		/// <returns></returns>
		IEnumerator StartCallback(bool isAuto = false)
		{
			GameUISetBetLineMinusStatus(false);
			GameUISetBetLineAddStatus(false);
			GameUISetBetScoreMinusStatus(false);
			GameUISetBetScoreAddStatus(false);
			GameUISetBetBetterStatus(false);
			if (_dataWinScore > 0 && _iFreeCount <= 0)
			{
				_dataWinScore = 0;
				GameUISetLblBank(_dataPlayerMoney);
				GameUISetLblWin(0);
			}
			if (isAuto)
			{
				yield return new WaitForSeconds(1f);
			}
			GameUIHideLines();
			// The cost is chip times line count. For example, with money 1000, chip 50 and 25
			// lines, the result is 1000 - 1250 = -250, so the spin is refused unless it is a free
			// spin.
			long tempdataPlayerMoney = _dataPlayerMoney - _dataChips[_dataPointNum] * _dataLineCount*1;
			if (tempdataPlayerMoney >= 0 || _iFreeCount > 0)
			{
                CMD_GM_PlayGame dataParam = new CMD_GM_PlayGame()
                {
                    nLineCount = _dataLineCount,
                    nPlayerBet = (int)_dataChips[_dataPointNum],
                };
                // The start button stays disabled after sending; PlayGame_Result hides it and
                // PlayLightAnima brings it back.
                GameManager.Instance.SendGameData(dataParam, 2000180, (int)ASS_GAME_TYPE.GM_SUB_C_PLAY);

            }
			else
			{
				var bank = CommonBase.MyUserInfo.iBank;
				var tip = string.Empty;
				if (bank > 0)
				{
					tip = " 您的金币不足,请到银行取钱!";
				} 
				else
				{
					tip = " 您的金币不足,请进行充值操作!";
				}
				// On refusal, start is re-enabled, auto is cancelled and the bet buttons are
				// restored, so no auto loop keeps trying.
				GameUIEnableBtnStart(true);
				CshapTolLua.ShowMessageBox(tip);
				_isGameAutoGuaJi = false;
				_isGameAuto = false;
				rollLogic.SetAutoStop(false,false);
				BtnAutoCancel.gameObject.SetActive(false);
				UpdateGameUIBtnFuns(_dataPlayerMoney, _dataWinScore);
			}
		}

		/// <summary>
		/// 更新按钮的状态
		/// </summary>
		/// <param name="money">金币</param>
		/// <param name="winScore">奖</param>
		private void UpdateGameUIBtnFuns(long money, long winScore = 0)
		{
			if (_iFreeCount <= 0 && !isCurrGameFree && !_isBonus)
			{
				GameUISetBetLineMinusStatus(true);
				GameUISetBetLineAddStatus(true);
				GameUISetBetScoreMinusStatus(true);
				GameUISetBetScoreAddStatus(true);
				GameUISetBetBetterStatus(true);
			}
			else
			{
				GameUISetBetLineMinusStatus(false);
				GameUISetBetLineAddStatus(false);
				GameUISetBetScoreMinusStatus(false);
				GameUISetBetScoreAddStatus(false);
				GameUISetBetBetterStatus(false);
			}
			GameUISetBtnStartState(true);
		}

		/// <summary>
		/// 全部停止
		/// </summary>
		void AllStopCallback()
		{
			if (rollLogic.IsRunning())
			{
				rollLogic.StopRun();
			}
		}

		/// <summary>
		/// 游戏自动运行
		/// </summary>
		private void GameAuto()
		{
			if (_isGameAuto || _isGameAutoGuaJi)
			{
				GameUIEnableBtnStart(false);
				StartCoroutine(StartCallback(true));
			}
		}

		/// <summary>
		/// Restores a session in normal play from the server snapshot: bet, money, win, free spins,
		/// chips and reel symbols. It then redraws labels and reels and refills the seats.
		/// </summary>
		public void GameStation_Play(byte[] dataMsg)
		{
			if (IsMatchLength<CMD_GM_Station_Play>(dataMsg))
			{
				CMD_GM_Station_Play dataInfor = dataMsg.BytesToStruct<CMD_GM_Station_Play>();
				_dataLineCount = dataInfor.nBetLineCount;
				_dataPlayerMoney = dataInfor.nPlayerMoney;
				_dataWinScore = dataInfor.nWinScore;
				_iFreeAllMoney = dataInfor.nFreeMoney;
				_iFreeCount = dataInfor.nFreeCount;
				// On resume the next resolved spin counts as free if free spins remain.
				isCurrGameFree = _iFreeCount > 0;

				Array.Copy(dataInfor.byGameResult, _dataCurrGameResult, _dataCurrGameResult.Length);
				int[] tempChips = new int[10];
				Array.Copy(dataInfor.NoteChip,tempChips,tempChips.Length);
				int chipsLen = tempChips.Length;
				for (int i = 0; i < chipsLen; i++)
				{
					_dataChips[i] = tempChips[i];
					// Selects the chip slot matching the server's current bet. If none matches,
					// the previous index stays, at most the last chip sent.
					if (_dataChips[i] == dataInfor.nPlayerBet)
					{
						_dataPointNum = i;
					}
				}
				if (_iFreeCount > 0)
				{
					GameUISetLbFreeCount(true, _iFreeCount);
				}
				_dataLineMin = 1;
				// The line limit is 25, or the server's line count when that is more. Increase
				// and decrease wrap within 1 to this value.
				_dataLineMax = Mathf.Max(25, _dataLineCount);
				_dataPointMin = 0;
				// The chip index range is 0 to (NoteChipCount - 1), kept within 0 and 9. Increase
				// and decrease wrap inside it.
				_dataPointMax = Mathf.Clamp(dataInfor.NoteChipCount - 1, 0, 9);
				// Keeps the restored index inside the new range. For example, NoteChipCount 5
				// gives a max of 4, so an index of 7 becomes 4.
				_dataPointNum = Mathf.Min(_dataPointNum, _dataPointMax);
				GameUISetLblBetLine(_dataLineCount);
				GameUISetLblBetPoint(_dataChips[_dataPointNum]);
				GameUISetLblBetAll(_dataLineCount * _dataChips[_dataPointNum]);
				SetAllResult(false, _dataCurrGameResult);
				// Money shown excludes the free-spin winnings already included in the server
				// total.
				GameUISetLblBank(_dataPlayerMoney - _iFreeAllMoney);
				GameUISetLblWin(_dataWinScore);
				// Enables everything first. The next call then disables the bet controls again if
				// free spins are pending, so this order matters.
				GameUIResetGame();
				InstanceRollgic(_dataCurrGameResult);
				UpdateGameUIBtnFuns(_dataPlayerMoney, _dataWinScore);
				UpDatePlayerInfo();
			}
		}

		/// <summary>
		/// Same restore as GameStation_Play for a session that is inside bonus play. It also loads
		/// the bonus row, score and point table, then reopens the bonus panel in resume mode.
		/// </summary>
		public void GameStation_BounsGame(byte[] dataMsg)
		{
			if (IsMatchLength<CMD_GM_Station_Bonus>(dataMsg))
			{
				CMD_GM_Station_Bonus dataInfor = dataMsg.BytesToStruct<CMD_GM_Station_Bonus>();
				_dataLineCount = dataInfor.nBetLineCount;
				_dataPlayerMoney = dataInfor.nPlayerMoney;
				_datBounsScore = dataInfor.nPlayerBonusScore;
				_iBonusRowIndex = dataInfor.nCurBonusCount;
				_iFreeAllMoney = dataInfor.nFreeMoney;
				_iFreeCount = dataInfor.nFreeCount;
				isCurrGameFree = _iFreeCount > 0;
				Array.Copy(dataInfor.byGameResult, _dataCurrGameResult,_dataCurrGameResult.Length);
				Array.Copy(dataInfor.nBonusPoint, _datBounsPrize, _datBounsPrize.Length);
				int[] tempChips = new int[10];
				Array.Copy(dataInfor.NoteChip, tempChips, tempChips.Length);
				int chipsLen = tempChips.Length;
				for (int i = 0; i < chipsLen; i++)
				{
					_dataChips[i] = tempChips[i];
					if (_dataChips[i] == dataInfor.nPlayerBet)
					{
						_dataPointNum = i;
					}
				}
				_dataLineMin = 1;
				_dataLineMax = Mathf.Max(25, _dataLineCount);
				_dataPointMin = 0;
				_dataPointMax = Mathf.Clamp(dataInfor.NoteChipCount - 1, 0, 9);
				_dataPointNum = Mathf.Min(_dataPointNum, _dataPointMax);
				GameUISetLblBetLine(_dataLineCount);
				GameUISetLblBetPoint(_dataChips[_dataPointNum]);
				GameUISetLblBetAll(_dataLineCount * _dataChips[_dataPointNum]);
				SetAllResult(false, _dataCurrGameResult);
				GameUISetLblBank(_dataPlayerMoney);
				GameUIResetGame();
				InstanceRollgic(_dataCurrGameResult);
				OpenBounsGamePlane(true);
				UpDatePlayerInfo();
			}
		}

		/// <summary>
		/// 校验数据是否匹配
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="dataMsg"></param>
		/// <returns></returns>
		private bool IsMatchLength<T>(byte[] dataMsg)
		{
			int len = DataParse.GetStructLength<T>();
			if (len != dataMsg.Length)
			{
				UnityEngine.Debug.LogError("len not match! clent=" + len + " server=" + dataMsg.Length);
				return false;
			}
			return true;
		}

		public void InstanceRollgic(byte[] prize)
		{
			rollLogic.InitAnimation(prize);
		}

		/// <summary>
		/// 游戏数据返回
		/// </summary>
		/// <param name="dataMsg"></param>
		public void PlayGame_Result(byte[] dataMsg)
		{
			if (IsMatchLength<CMD_GM_PlayRollResult>(dataMsg))
			{
				CMD_GM_PlayRollResult dataInfor = dataMsg.BytesToStruct<CMD_GM_PlayRollResult>();
				// Taken before the count is updated, so it reflects whether the spin just played
				// was free.
				isCurrGameFree = _iFreeCount > 0;
				_dataWinScore = dataInfor.nTotalWinScore;
				_dataPlayerMoney = dataInfor.nPlayerMoney;
				// The spin used one free spin, so the previous count drops by one and the
				// difference from the server's new count is the number newly awarded. For example,
				// 3 free spins drop to 2 after this spin; if the server reports 7, then 5 were
				// awarded. A paid spin starting from 0 that gets 10 counts all 10 as awarded.
				_iFreeCount = _iFreeCount > 0 ? _iFreeCount - 1 : 0;
				_iFreePrizeCount = dataInfor.iFreeCount - _iFreeCount;
				_iFreeCount = dataInfor.iFreeCount;
				_iQuestionIndex = dataInfor.cbToIconIndex;

				Array.Clear(_byWinLine, 0, _byWinLine.Length);
				Array.Copy(dataInfor.byWinLine, _byWinLine, _byWinLine.Length);

				Array.Clear(_byLineData, 0, _byLineData.Length);
				Array.Copy(dataInfor.byLineData, _byLineData, _byLineData.Length);
				Array.Clear(_nLineWinScore, 0, _nLineWinScore.Length);
				Array.Copy(dataInfor.nLineWinScore, _nLineWinScore, _nLineWinScore.Length);
				Array.Copy(dataInfor.byGameResult, _dataCurrGameResult, _dataCurrGameResult.Length);
				
				_iFreeAllMoney = dataInfor.iFreeWinMoney;
				_datBounsScore = 0;
				// A bonus trigger turns off auto so the player handles the bonus panel, which
				// RollOver opens.
				if (dataInfor.cbBonus > 0)
				{
					//中奖了
					_isBonus = true;
					//关闭自动
					_isGameAutoGuaJi = false;
					_isGameAuto = false;
					rollLogic.SetAutoStop(false,false);
				}
				else
				{
					_isBonus = false;
				}
				_isFreeAnima = dataInfor.cbFree > 0;
				// Outside free spins the bank shows money before the win while the reels turn. For
				// example, with money 5200 and a win of 200 it shows 5000, and RollOver then shows
				// 5200.
				if (!isCurrGameFree)
				{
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
				rollLogic.StopAnimations();
				// Setting ROLL makes Update drive the reels and later call RollOver.
				mGameState = GameState.PLAY_STATE_ROLL;
				rollLogic.SetPrize(dataInfor.byGameResult, false);
				rollLogic.StartRun();
				EventManager.Instance.Excute(AUDIOMANAGER.PLAYBGSOURCE, new EventParams(new object[] { "runeffect", true }));
				GameUISetBtnStartState(false);
				GameUIEnableBtnStop(true);
				// In the second auto mode the reel logic is told to stop by itself after this spin
				// starts.
				if (_isGameAutoGuaJi)
				{
					rollLogic.SetAutoStop(true,false);
				}
			}
		}

		/// <summary>
		/// bonus游戏
		/// </summary>
		/// <param name="dataMsg"></param>
		public void PlayBonus_Result(byte[] dataMsg)
		{
			// Adds each bonus pick to the running score. It forwards the pick to the panel only
			// while the panel is active, though the score grows either way.
			if (IsMatchLength<CMD_GM_Bonus>(dataMsg))
			{
				CMD_GM_Bonus dataInfor = dataMsg.BytesToStruct<CMD_GM_Bonus>();
				_datBounsScore += dataInfor.nWinMoney;
				if (UiBounsGame.gameObject.activeSelf)
				{
					UiBounsGame.OpenPrize(dataInfor.nBonusCount, dataInfor.nIndex, dataInfor.nBonusPoint, _datBounsScore);
				}
			}
		}

		/// <summary>
		/// 打开boons游戏
		/// </summary>
		public void OpenBounsGamePlane(bool isCatLine = false)
		{
			_isGameAutoGuaJi = false;
			_isGameAuto = false;
			rollLogic.SetAutoStop(false,false);
			BtnAutoCancel.gameObject.SetActive(false);
			if (UiBounsGame != null)
			{
				if (UiBounsGame.gameObject.activeSelf == false)
				{
					UiBounsGame.gameObject.SetActive(true);
					UiBounsGame.ShowUi(CloseBounsGamePlane);
				}

				if (isCatLine)
				{
					UiBounsGame.ReSet(_dataChips[_dataPointNum],true, _iBonusRowIndex, _datBounsScore,_datBounsPrize);
				}
				else
				{
					UiBounsGame.ReSet(_dataChips[_dataPointNum], false, 0, 0L, null);
				}
				_isBonus = false;
				_dataWinScore = 0;
				GameUISetLblWin(0);
			}

		}
		/// <summary>
		/// 关闭boons游戏
		/// </summary>
		public void CloseBounsGamePlane()
		{
			GameObject goBonusWin = GameObject.Instantiate(GoGameObj[2]);
			UICommonHelp.SetParent(this.PanelSecond, goBonusWin);
			Common.UICommonHelp.FindChildByName<UILabel>(goBonusWin, "UI_Group/Label_Coin").text = GameBase.ParseValue(_datBounsScore, false);
			Destroy(goBonusWin, 3);
			EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams(new object[] { "prizeeffect2" }));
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
				players[5].OpenPrizeAnimation(allMoney, _datBounsScore, (_datBounsScore / _dataChips[_dataPointNum]) >= 40);
			}
			GameUISetLblBank(allMoney);
			_datBounsScore = 0;
		}
		/// <summary>
		/// 增加逗号
		/// </summary>
		/// <param name="target"></param>
		/// <returns></returns>
		private string AddDotToString(int target)
		{
			string momeny = target.ToString();
			string momenyDot = string.Empty;
			for (int i = 0; i < momeny.Length; i += 3)
			{
				momenyDot += (i + 3) < momeny.Length ? momeny.Substring(i, 3) + "," : momeny.Substring(i);
			}
			return momenyDot;
		}

		private enum GameState
		{
			PLAY_STATE_SELECTLINE,
			PLAY_STATE_ROLL,
			PLAY_STATE_SHOWACCTOUN,
			PLAY_STATE_SHOW_PRIZELINE
		}

		/// <summary>
		/// Returns the cached instance. Otherwise it looks for one in the scene, and failing that
		/// creates a new object carrying the component.
		/// </summary>
		public static GameUIManager Instance
		{
			get
			{
				if (GameUIManager._instance == null)
				{
					GameUIManager._instance = (FindObjectOfType(typeof(GameUIManager)) as GameUIManager);
					if (GameUIManager._instance == null)
					{
						GameUIManager._instance = new GameObject("Singleton of " + typeof(GameUIManager).ToString(), new Type[] { typeof(GameUIManager) }).GetComponent<GameUIManager>();
					}
				}
				return GameUIManager._instance;
			}
		}

		/// <summary>
		/// 设置按钮是否可用
		/// </summary>
		/// <param name="state"></param>
		private void SetBtnEnableStatus(UIButtonColor.State state, params UIButton[] btns)
		{
			UICommonHelp.SetBtnState(state, btns);
			for (int i = 0; i < btns.Length; i++)
			{
				UIButton foundButton = btns[i];
				if (foundButton)
				{
					Transform ts = UICommonHelp.FindChildByName<Transform>(foundButton.gameObject, "Background");
					if (ts)
					{
						UISprite backgroundSprite = ts.GetComponent<UISprite>();
						switch (state)
						{
							case UIButtonColor.State.Disabled:
								backgroundSprite.color = new Color(0f, 0f, 0f, 1f);
								break;
							case UIButtonColor.State.Normal:
								backgroundSprite.color = new Color(1f, 1f, 1f, 1f);
								break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Shows the chat red dot only when the chat button is visible and a dot object is set.
		/// </summary>
		private void LogicToUiRedDotRefresh()
		{
			if (this.BtnChat.gameObject.activeSelf && GoRedDot)
			{
				GoRedDot.SetActive(true);
			}
		}
		/// <summary>
		/// Removes the handler registered in InitUI.
		/// </summary>
		private void OnDestroy()
		{
			EventManager.Instance.UnRegist(HallUIMsgDefine.LogicToUiRedDotRefresh, LogicToUiRedDotRefresh);
		}
	}
}
