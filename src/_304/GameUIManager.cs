/*
 * Runs the client side of a 25-line, 15-icon reel game. It binds the scene's buttons, labels and
 * effect objects, turns bet choices into play requests, and plays back the server's results. A
 * spin runs as a cycle: StartCallback checks money and sends the play command, PlayGame_Result
 * stores the result in shared fields and starts the reels, Update polls the roll until it stops,
 * RollOver picks a celebration effect and updates money, and PlayLightAnima cycles the winning
 * lines before GameAuto may start the next spin. The GameStation_ methods rebuild the same fields
 * from a server snapshot, and the guess panel is fed through the BetRate methods. The three auto
 * flags, the free-game counters and mGameState are shared by all of these and decide which step
 * runs next.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Common;
using Common_Game;
using System;
using System.Linq;

namespace _304
{
	public class GameUIManager: MonoBehaviour
	{
		/// <summary>
		/// Phase of the spin cycle. Update acts only in PLAY_STATE_ROLL, and PlayLightAnima keeps
		/// cycling lines only in PLAY_STATE_SHOW_PRIZELINE. The field's zero default is
		/// PLAY_STATE_SELECTLINE, so Update does nothing until a play result sets PLAY_STATE_ROLL.
		/// </summary>
		private enum GameState
		{
			PLAY_STATE_SELECTLINE = 0,
			PLAY_STATE_ROLL,
			PLAY_STATE_SHOWACCTOUN,
			PLAY_STATE_SHOW_PRIZELINE
		};

		private UIButton BtnMenu ;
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
		private UIButton BtnRate;
		private UIButton BtnStart;
		private UIButton BtnAllStop;
		private UIButton BtnAutoCancel;
		private UIPopupList BtnAutoList;
		private UIPopupList BtnBackScore;
		private UILabel LblTip;
		private UILabel LblBank;
		private UILabel LblBetLine;
		private UILabel LblBetPoint;
		private UILabel LblBetAll;
		private UILabel LblWin;
		private UILabel LbBackScore;
		private UILabel LbSmallCaiJin;
		private UILabel LbBigCaiJin;
		private UILabel LbSuperCaiJin;
		private TweenPosition TwpMenu;
		private GameObject PanelSecond;
		private GameUIHelp UiHelp;
		private GameUIBetRate UiBetRate;
		private GamePlayerInfor UiPlayerInfo;
		/// <summary>
		/// Line buttons Line_1 to Line_25; OnBtnLineChooseCallback parses a clicked button's name
		/// back into a line count.
		/// </summary>
		private GameObject[] BtnLine = new GameObject[25];
		/// <summary>
		/// Lines mark the bet lines (Lian_n) and are shown for indices 0 to count-1; WinLines
		/// (Xian_n) are hidden together by HideAllWinLine.
		/// </summary>
		private GameObject[] Lines = new GameObject[25];
		private GameObject[] WinLines = new GameObject[25];
		private GameObject[] ItemFlash = new GameObject[15];
		/// <summary>
		/// The 15 reel icon slots, handed to the roll logic in InitUI and re-skinned by
		/// SetAllResult.
		/// </summary>
		private GameObject[] Items = new GameObject[15];
		/// <summary>
		/// Templates found through GameObjNames at the same index. RollOver clones index 0 for a
		/// high win ratio, 1 for free games, 2 for the coin win, and 3, 4 and 5 for pool indices 2,
		/// 1 and 0.
		/// </summary>
		private GameObject[] GoGameObj = new GameObject[6];
		private string[] GameObjNames = new string[]{ "Ani_Long", "Ani_Kongque", "Ani_Coin_Big", "Ani_Wealth_Small", "Ani_Wealth", "Game_CaiJinNote" };
		/// <summary>
		/// Seat widgets: 0-2 sit under Player_Right and 3-5 under Player_Left. Slot 5 always shows
		/// the local player, and other players fill only slots 0-4.
		/// </summary>
		private UIPlayerGroup[] players = new UIPlayerGroup[6];
		private AnimationRollLogic rollLogic;
		private GameObject GoRedDot;
		private GameObject GoSmallCaiJinFlash;
		private GameObject GoBigCaiJinFlash;
		private GameObject GoSuperCaiJinFlash;
		private GameObject GoGameBigPrize;
		/// <summary>
		/// Icon bytes of the last result, 15 bytes with one per reel slot, copied from server
		/// messages and passed to SetAllResult and the roll logic.
		/// </summary>
		private byte[] _dataCurrGameResult = new byte[15];
		private long _dataPlayerMoney;
		private long _dataWinScore;
		/// <summary>
		/// Base score per unit. The total bet is lines × points × this value; for example, 25 × 10
		/// × 10 = 2500.
		/// </summary>
		private long _dataBackScore = 10;
		/// <summary>
		/// Chip values from the server, in the same order as the base-score popup items, so a popup
		/// index selects the chip.
		/// </summary>
		protected int[] dataBets = new int[10];
		/// <summary>
		/// Lines and points wrap inside their min/max range when stepped. The station messages
		/// raise each max to at least 25 and 10.
		/// </summary>
		private int _dataLineCount = 1;
		private int _dataLineMax = 25;
		private int _dataLineMin = 1;
		private int _dataPointNum = 1;
		private int _dataPointMin = 1;
		private int _dataPointMax = 10;
		private bool _isGameAuto = false;
		private bool _isGameAutoQuick = false;
		private bool _isGameAutoGuaJi = false;
		private long _iPoolWinMoney=0;
		/// <summary>
		/// Which jackpot pool the last result won: 0 is super, 1 is big and 2 is small, matching
		/// PoolPlaneRefresh. RollOver sets it to 255 after playing the effect, so the effect plays
		/// only once.
		/// </summary>
		private byte _bPoolIndex=0;
		/// <summary>
		/// One byte per line, where 1 marks a winning line. PlayLightAnima scans it to choose which
		/// line to light.
		/// </summary>
		private readonly byte[] _byWinLine = new byte[25];
		/// <summary>
		/// Ten bytes of line data for each of the 25 lines; line i starts at offset i × 10 when
		/// passed to PlayLineAnimation.
		/// </summary>
		private readonly byte[] _byLineData = new byte[10 * 25];
		private readonly int[] _nLineWinScore = new int[25];
		private bool _isCoinAnima;
		private bool _isFreeAnima;
		private bool _isLongAnima;
		/// <summary>
		/// Free-game counters from the last result. While _iFreeCount is above zero, no money check
		/// is made before a spin and the bet controls stay locked.
		/// </summary>
		private int _iFreeCount=0;
		private long _iFreeMoney=0;
		private int _iFreePrizeCount=0;

		/// <summary>
		/// True when the result being shown was played while free games remained. It keeps the bank
		/// label and the seat from being updated and makes the win label show _iFreeMoney.
		/// </summary>
		private bool isCurrGameFree = false;
		/// <summary>
		/// History of guess-game values for the guess panel. Only non-zero bytes from snapshots and
		/// the low nibble of each new card are stored.
		/// </summary>
		private List<byte> rateList = new List<byte> ();
		private GameState mGameState;
		private string[] strNoteTip = new string[]{ "免费游戏可以重复赢取", "请点击【开始】", "五个金龙赢取1000倍", "3个凤凰同时出现时赢取10个免费游戏",
			"三个“累计彩金“发发发", "金龙是白搭，可以代替金凤凰和铜钱以外的任意图标" };
		/// <summary>
		/// Index of the winning line shown last by PlayLightAnima; -1 means the next call starts
		/// again from the first winning line.
		/// </summary>
		private int prizeLineCount = -1;
		/// <summary>
		/// Timer handle for the alternating tip text. It is cancelled before every new tip and in
		/// OnDestroy, so only one tip timer runs.
		/// </summary>
		private vp_Timer.Handle _handleTip = new vp_Timer.Handle();

		#region 
		/// <summary>
		/// Cache behind the lazy Instance property.
		/// </summary>
		private static GameUIManager _instance = null;


		#endregion
		void Awake()
		{		
			InitUI();
		}
		/// <summary>
		/// Wires the whole scene by fixed child paths, then sets the starting bet state. The
		/// coroutine yields before its first real step, so GameBase_StartListenData runs 0.2 s
		/// later, after every lookup below has completed in this frame. The final calls apply the
		/// max bet, reset the labels and buttons to a disabled state, reset the bet data, and give
		/// the reel slots to the roll logic.
		/// </summary>
		public void InitUI()
		{
			StartCoroutine (StartNetWorking ());
			PanelSecond = UICommonHelp.FindChildByName (gameObject, "PanelSecond/UIStretch/Group").gameObject;
			UiHelp = UICommonHelp.FindChildByName<GameUIHelp> (PanelSecond, "Game_Help");
			UiBetRate = UICommonHelp.FindChildByName<GameUIBetRate> (PanelSecond, "Game_DaXiao");
			UiPlayerInfo = UICommonHelp.FindChildByName<GamePlayerInfor> (PanelSecond, "GamePlayerInfor");
			UiHelp.gameObject.SetActive (false);
			UiBetRate.gameObject.SetActive (false);
			UiPlayerInfo.gameObject.SetActive (false);
			// Effect templates are hidden here; RollOver shows effects by instantiating copies
			// under PanelSecond and destroying them on a timer.
			for (int i = 0; i < GameObjNames.Length; i++) {
				GoGameObj [i] = UICommonHelp.FindChildByName (PanelSecond, GameObjNames [i]).gameObject;
				GoGameObj [i].SetActive (false);
			}
			BtnMenu = UICommonHelp.FindChildByName<UIButton> (gameObject, "UIStretch/Group/Game_Group/BtnMenu");
			EventDelegate.Set (BtnMenu.onClick, OnBtnMenuCallback);
			BtnHelp= UICommonHelp.FindChildByName<UIButton> (gameObject, "UIStretch/Group/Game_Group/Menu/Button_Help");
			EventDelegate.Set (BtnHelp.onClick, OnBtnHelpCallback);
			BtnSetting= UICommonHelp.FindChildByName<UIButton> (gameObject, "UIStretch/Group/Game_Group/Menu/Button_Set");
			EventDelegate.Set (BtnSetting.onClick, OnBtnSettingCallback);
			BtnExit= UICommonHelp.FindChildByName<UIButton> (gameObject, "UIStretch/Group/Game_Group/Menu/Button_Exit");
			EventDelegate.Set (BtnExit.onClick, OnBtnExitCallback);
			BtnChat = UICommonHelp.FindChildByName<UIButton> (gameObject, "UIStretch/Group/Game_Group/BtnChat");
			EventDelegate.Set (BtnChat.onClick, OnBtnChatCallback);
			BtnBank = UICommonHelp.FindChildByName<UIButton> (gameObject, "UIStretch/Group/Game_Group/Button_Team/Button_Bank");
			EventDelegate.Set (BtnBank.onClick, OnBtnBankCallback);
			BtnBetLineMinus= UICommonHelp.FindChildByName<UIButton> (gameObject, "UIStretch/Group/Game_Group/Button_Team/Button_Line_-");
			EventDelegate.Set (BtnBetLineMinus.onClick, OnBtnBetLineMinusCallback);
			BtnBetLineAdd= UICommonHelp.FindChildByName<UIButton> (gameObject, "UIStretch/Group/Game_Group/Button_Team/Button_Line_+");
			EventDelegate.Set (BtnBetLineAdd.onClick, OnBtnBetLineAddCallback);
			BtnBetScoreMinus= UICommonHelp.FindChildByName<UIButton> (gameObject, "UIStretch/Group/Game_Group/Button_Team/Button_Note_-");
			EventDelegate.Set (BtnBetScoreMinus.onClick, OnBtnBetPointMinusCallback);
			BtnBetScoreAdd= UICommonHelp.FindChildByName<UIButton> (gameObject, "UIStretch/Group/Game_Group/Button_Team/Button_Note_+");
			EventDelegate.Set (BtnBetScoreAdd.onClick, OnBtnBetPointAddCallback);
			BtnBetterNote= UICommonHelp.FindChildByName<UIButton> (gameObject, "UIStretch/Group/Game_Group/Button_Team/Button_Max");
			EventDelegate.Set (BtnBetterNote.onClick, OnBtnBetBetterNoteCallback);
			BtnRate= UICommonHelp.FindChildByName<UIButton> (gameObject, "UIStretch/Group/Game_Group/Button_Team/Button_Bocai");
			EventDelegate.Set (BtnRate.onClick, OnBtnRateCallback);
			BtnStart= UICommonHelp.FindChildByName<UIButton> (gameObject, "UIStretch/Group/Game_Group/Button_Team/Button_Start");
			EventDelegate.Set (BtnStart.onClick, OnBtnStartCallback);
			BtnAllStop = UICommonHelp.FindChildByName<UIButton> (gameObject, "UIStretch/Group/Game_Group/Button_Team/Button_Stop");
			EventDelegate.Set (BtnAllStop.onClick, OnBtnStopCallback);
			BtnAutoCancel= UICommonHelp.FindChildByName<UIButton> (gameObject, "UIStretch/Group/Game_Group/Panel_Auto/Button_AutoStop");
			EventDelegate.Set (BtnAutoCancel.onClick, OnBtnAutoCancelCallback);
			BtnAutoList= UICommonHelp.FindChildByName<UIPopupList> (gameObject, "UIStretch/Group/Game_Group/Panel_Auto/List_Auto");
			EventDelegate.Set (BtnAutoList.onChange, OnBtnAutoCallback);
			BtnBackScore= UICommonHelp.FindChildByName<UIPopupList> (gameObject, "UIStretch/Group/Game_Group/Panel_Base/List_Base");
			EventDelegate.Set (BtnBackScore.onChange, OnBtnBackScoreCallback);
		
			for (int i = 0; i < BtnLine.Length; i++)
			{
				BtnLine[i] = UICommonHelp.FindChildByName(gameObject, "UIStretch/Group/Game_Group/Line_Team/Line_" + (i + 1)) .gameObject;
				UIEventListener.Get(BtnLine[i].gameObject).onClick = OnBtnLineChooseCallback;
			}
			for (int i = 0; i < Lines.Length; i++)
			{
				Lines[i] = UICommonHelp.FindChildByName(gameObject, "UIStretch/Group/Game_Group/Lianxian_Team/Lian_" + (i + 1)) .gameObject;
				WinLines[i] = UICommonHelp.FindChildByName(gameObject, "UIStretch/Group/Game_Group/Lianxian_Team/Xian_" + (i + 1)) .gameObject;
			}

			for (int i = 0; i < Items.Length; i++) 
			{
				Items[i] = UICommonHelp.FindChildByName (gameObject, "UIStretch/Group/Game_Group/Scroll View Icon/Icon_" + (i+1)).gameObject;
			}

			// Each seat gets a new UIPlayerGroup component and a click handler that opens the
			// player info panel.
			for (int i = 0; i < players.Length; i++)
			{
				if(i<3){
					players [i] = UICommonHelp.FindChildByName (gameObject, "UIStretch/Group/Game_Group/Player_Group/Player_Right/Player_" + i).gameObject.AddComponent<UIPlayerGroup> ();
				}else{
					players [i] = UICommonHelp.FindChildByName (gameObject, "UIStretch/Group/Game_Group/Player_Group/Player_Left/Player_" + i).gameObject.AddComponent<UIPlayerGroup> ();
				}
				UIEventListener.Get (players[i].gameObject).onClick = OnBtnPlayerInfoCallback;
			}
			LblTip = UICommonHelp.FindChildByName<UILabel> (gameObject, "UIStretch/Group/Game_Group/Zoumadeng_Group/Scroll View/Label") ;
			LblBank = UICommonHelp.FindChildByName<UILabel>(gameObject, "UIStretch/Group/Game_Group/Label_Coin");
			LblBetLine = UICommonHelp.FindChildByName<UILabel>(gameObject, "UIStretch/Group/Game_Group/Label_Line");
			LblBetPoint = UICommonHelp.FindChildByName<UILabel>(gameObject, "UIStretch/Group/Game_Group/Label_Base");
			LblBetAll = UICommonHelp.FindChildByName<UILabel>(gameObject, "UIStretch/Group/Game_Group/Label_TZ");
			LblWin = UICommonHelp.FindChildByName<UILabel>(gameObject, "UIStretch/Group/Game_Group/Label_Win");
			LbBackScore= UICommonHelp.FindChildByName<UILabel>(gameObject, "UIStretch/Group/Game_Group/Panel_Base/List_Base/Label");
			LbSmallCaiJin= UICommonHelp.FindChildByName<UILabel>(gameObject, "UIStretch/Group/Game_Group/Champ_Small/Label_Small");
			LbBigCaiJin= UICommonHelp.FindChildByName<UILabel>(gameObject, "UIStretch/Group/Game_Group/Champ_Big/Label_Big");
			LbSuperCaiJin= UICommonHelp.FindChildByName<UILabel>(gameObject, "UIStretch/Group/Game_Group/Champ_Super/Label_Super");
			TwpMenu = UICommonHelp.FindChildByName<TweenPosition>(gameObject, "UIStretch/Group/Game_Group/Menu");
			rollLogic = UICommonHelp.FindChildByName<AnimationRollLogic>(gameObject, "UIStretch/Group/Game_Group/Scroll View Icon");
			GoSmallCaiJinFlash= UICommonHelp.FindChildByName(gameObject, "UIStretch/Group/Game_Group/Champ_Small/Flash").gameObject;
			GoBigCaiJinFlash= UICommonHelp.FindChildByName(gameObject, "UIStretch/Group/Game_Group/Champ_Big/Flash").gameObject;
			GoSuperCaiJinFlash= UICommonHelp.FindChildByName(gameObject, "UIStretch/Group/Game_Group/Champ_Super/Flash").gameObject;

			UICommonHelp.SetBtnActiveStatus (CommonBase.IsShowChat, BtnChat);
			UICommonHelp.SetBtnActiveStatus (CommonBase.IsShowBank, BtnBank);
			EventManager.Instance.Regist (HallUIMsgDefine.LogicToUiRedDotRefresh, LogicToUiRedDotRefresh);
			// A fresh GameObject carries only a Transform, so AddComponent always runs here. The
			// audio manager is then parented under this object, and the music and sound switches
			// are read from PlayerPrefs, defaulting to on.
			GameObject audioGo = new GameObject ("AudioManager");
			AudioGameManager audioManager = audioGo.GetComponent<AudioGameManager>();
			if (audioManager == null) {
				audioManager = audioGo.AddComponent<AudioGameManager>();
			}
			audioManager.InitUi ();
			audioManager.SetBgAudioSoureVolume (0.5f);
			UICommonHelp.SetParent (this.gameObject, audioGo);
			EventManager.Instance.Excute (AUDIOMANAGER.BGSOURCESWITCH,
				new EventParams (UICommonHelp.GetPlayerPrefsBool ("is_open_music_game", true)));
			EventManager.Instance.Excute (AUDIOMANAGER.SOURCESWITCH, 
				new EventParams (UICommonHelp.GetPlayerPrefsBool ("is_open_sound_game",true)));
			OnBtnBetBetterNoteCallback();
			ResetUI();
			InitGameData();
			rollLogic.StartUI(Items);
		}
		IEnumerator StartNetWorking()
		{
			yield return new WaitForSeconds(0.2f);
			GameManager.Instance.GameBase_StartListenData();
		}
		/// <summary>
		/// Resets bet data to 1 line at 10 points with ranges 1-25 and 1-10, and zeroes the money,
		/// the win and the last result. It also clears all three auto modes along with the roll
		/// logic's auto-stop.
		/// </summary>
		void InitGameData()
		{
			_dataLineCount = 1;
			_dataPointMin = 1;
			_dataPointMax = 10;
			_dataLineMin = 1;
			_dataLineMax = 25;
			_dataWinScore = 0;
			_dataPlayerMoney = 0;
			_dataPointNum = 10;
			Array.Clear(_dataCurrGameResult, 0, _dataCurrGameResult.Length);
			_isGameAuto = false;
			_isGameAutoQuick = false;
			_isGameAutoGuaJi = false;
			rollLogic.SetAutoStop(false, false);
		}
		/// <summary>
		/// Puts the UI in a locked idle state: zero labels, bet controls disabled and Start
		/// visible. GameUIResetGame or UpdateGameUIBtnFuns enable the controls again once server
		/// data arrives.
		/// </summary>
		public void ResetUI()
		{
			GameUIHideLines();
			HideAllWinLine();
			GameUIHideTip();
			GameUISetLblBank(0);
			GameUISetLblBetLine(0);
			GameUISetLblBetPoint(10);
			GameUISetLblBetAll(0);
			GameUISetLblWin(0);
			GameUISetBetLineMinusStatus(false);
			GameUISetBetLineAddStatus(false);
			GameUISetBtnLineStatus(false);
			GameUISetBetScoreMinusStatus(false);
			GameUISetBetScoreAddStatus(false);
			GameUISetBetBetterStatus(false);
			GameUISetBackScoreStatus(false);
			GameUISetBtnRateStatus(false);
			GameUIShowBtnStart();
		}
		/// <summary>
		/// Drives the reels each frame while rolling. When the roll logic reports it has stopped,
		/// RollOver runs once, because it moves the state out of PLAY_STATE_ROLL.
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
		/// Ends a spin. It may leave the room, then shows a tip, plays at most one effect, updates
		/// the money display and schedules the winning-line cycle.
		/// </summary>
		void RollOver()
		{
			EventManager.Instance.Excute (AUDIOMANAGER.STOPBGSOURCE);
			mGameState = GameState.PLAY_STATE_SHOWACCTOUN;
			// Outside free games, in a room that kicks players, a balance below the entry minimum
			// ends the session here instead of showing the result.
			if (_iFreeCount <= 0 && GameManager.Instance.IsTickRoom && _dataPlayerMoney < CommonBase.iLessMoney2Enter)
			{
				GameOverLeftRoom();
				return;
			}
			if (_iFreeCount > 0)
			{
				GameUIShowTip("您有" + _iFreeCount + "次免费游戏", String.Empty);
			}
			else
			{
				GameUIShowTip(strNoteTip[UnityEngine.Random.Range(0,strNoteTip.Length)], String.Empty);
			}

			// The effects form an else-if chain, so only the first match plays, in this order:
			// high win ratio, free games, coins, small pool, big pool, super pool.
			if (_isLongAnima)
			{
				_isLongAnima = false;
				GameObject goLongAnima = Instantiate(GoGameObj[0]) as GameObject;
				UICommonHelp.SetParent(PanelSecond, goLongAnima);
				EventManager.Instance.Excute (AUDIOMANAGER.PLAYSOURCE, new EventParams ("bigwin"));
				UICommonHelp.FindChildByName<UILabel>(goLongAnima, "Label_DJ").text = AddDotToString(_dataWinScore);
				Destroy(goLongAnima, 3.0f);
			}else if (_isFreeAnima)
			{
				_isFreeAnima = false;
				GameObject goKongQueAnima = Instantiate(GoGameObj[1]) as GameObject;
				UICommonHelp.SetParent(PanelSecond, goKongQueAnima);
				EventManager.Instance.Excute (AUDIOMANAGER.PLAYSOURCE, new EventParams ("bigwin"));
				Destroy(goKongQueAnima, 3.0f);
			}
			else if (_isCoinAnima)
			{
				_isCoinAnima = false;
				GameObject goCoinBigAnima = Instantiate(GoGameObj[2]) as GameObject;
				UICommonHelp.SetParent(PanelSecond, goCoinBigAnima);
				// Only one coin or pool effect is kept in GoGameBigPrize; a newer one destroys the
				// previous one before its 2 s timer expires.
				if (GoGameBigPrize != null)
				{
					Destroy(GoGameBigPrize);
				}
				GoGameBigPrize = goCoinBigAnima;
				EventManager.Instance.Excute (AUDIOMANAGER.PLAYSOURCE, new EventParams ("bigwin"));
				UICommonHelp.FindChildByName<UILabel>(goCoinBigAnima, "Label").text = AddDotToString(_dataWinScore);
				Destroy(goCoinBigAnima, 2.0f);
			}else if (_bPoolIndex == 2)
			{
				_bPoolIndex = 255;
				UICommonHelp.SetActiveStatus(true, GoSmallCaiJinFlash);
				GameObject goSmallCoinAnima = Instantiate(GoGameObj[3]) as GameObject;
				UICommonHelp.SetParent(PanelSecond, goSmallCoinAnima);
				if (GoGameBigPrize != null)
				{
					Destroy(GoGameBigPrize);
				}
				GoGameBigPrize = goSmallCoinAnima;
				EventManager.Instance.Excute (AUDIOMANAGER.PLAYSOURCE, new EventParams ("PoolSound"));
				UICommonHelp.FindChildByName<UILabel>(goSmallCoinAnima, "Label").text = AddDotToString(_iPoolWinMoney);
				Destroy(goSmallCoinAnima, 2.0f);
			}else if (_bPoolIndex==1)
			{
				_bPoolIndex = 255;
				UICommonHelp.SetActiveStatus(true, GoBigCaiJinFlash);
				GameObject goBigCoinAnima = Instantiate(GoGameObj[4]) as GameObject;
				UICommonHelp.SetParent(PanelSecond, goBigCoinAnima);
				if (GoGameBigPrize != null)
				{
					Destroy(GoGameBigPrize);
				}
				GoGameBigPrize = goBigCoinAnima;
				EventManager.Instance.Excute (AUDIOMANAGER.PLAYSOURCE, new EventParams ("PoolSound"));
				UICommonHelp.FindChildByName<UILabel>(goBigCoinAnima, "Label").text = AddDotToString(_iPoolWinMoney);
				Destroy(goBigCoinAnima, 2.0f);
			}else if (_bPoolIndex==0)
			{
				_bPoolIndex = 255;
				UICommonHelp.SetActiveStatus(true, GoSuperCaiJinFlash);
				GameObject goSuperCoinAnima = Instantiate(GoGameObj[5]) as GameObject;
				UICommonHelp.SetParent(PanelSecond, goSuperCoinAnima);
				if (GoGameBigPrize != null)
				{
					Destroy(GoGameBigPrize);
				}
				GoGameBigPrize = goSuperCoinAnima;
				EventManager.Instance.Excute (AUDIOMANAGER.PLAYSOURCE, new EventParams ("PoolSound"));
				UICommonHelp.FindChildByName<UILabel>(goSuperCoinAnima, "Note/Label").text = AddDotToString(_iPoolWinMoney);
				Destroy(goSuperCoinAnima, 2.0f);
			}

			// With a win outside free games, the seat plays its prize animation and the bank label
			// jumps to the final balance. Without a win, the seat is simply refreshed.
			if (_dataWinScore > 0)
			{
				if (!isCurrGameFree)
				{
					// The last flag marks a big prize when the win reaches 40 times the point
					// count; for example, a win of 400 at 10 points gives 400 / 10 = 40, which is
					// true.
					players[5].OpenPrizeAnimation(_dataPlayerMoney, _dataWinScore, (_dataWinScore / _dataPointNum >= 40));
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
			GameUISetLblWin(_dataWinScore);
			mGameState = GameState.PLAY_STATE_SHOW_PRIZELINE;
			EventManager.Instance.Excute (AUDIOMANAGER.PLAYSOURCE, new EventParams ("win"));
			// Resets the line cycle and stops the reel animations; the first winning line is lit
			// 0.5 s later.
			prizeLineCount = -1;
			rollLogic.StopAnimations();
			Invoke("PlayLightAnima", 0.5f);
		}
		/// <summary>
		/// Lights one winning line per call and reschedules itself every 1 s, so the winning lines
		/// are shown in turn. With no winning line, it goes straight to GameAuto.
		/// </summary>
		void PlayLightAnima()
		{
			UpdateGameUIBtnFuns(_dataPlayerMoney, _dataWinScore);
			bool bWinLine = false;
			for (int i = 0; i < _byWinLine.Length; i++)
			{
				if (_byWinLine[i] == 1)
				{
					bWinLine = true;
					break;
				}
			}
			if (!bWinLine)
			{
				GameAuto();
				return;
			}
			// The next call is scheduled before the checks below, so every exit path that should
			// stop the cycle has to cancel it.
			Invoke("PlayLightAnima", 1.0f);
			// Leaving the prize-line phase cancels the cycle and may auto-start, but the method
			// does not return here, so the line search below still runs once.
			if (mGameState != GameState.PLAY_STATE_SHOW_PRIZELINE)
			{
				CancelInvoke("PlayLightAnima");
				GameAuto();
			}
			int temp = prizeLineCount;
			for (int i = 0; i < _byWinLine.Length; i++)
			{
				if (_byWinLine[i] == 1 && i > prizeLineCount)
				{
					prizeLineCount = i;
					rollLogic.StopAnimations();
					// The line data offset is line × 10. The multiplier is win / base / points;
					// for example, 5000 / 10 / 10 = 50.
					rollLogic.PlayLineAnimation(_byLineData, prizeLineCount * 10, prizeLineCount,
					                            Mathf.FloorToInt(_dataWinScore / _dataBackScore / _dataPointNum), true, true);
					// In the hang-up auto mode, only the first winning line is lit before the next
					// spin starts.
					if (_isGameAutoGuaJi)
					{
						CancelInvoke("PlayLightAnima");
						GameAuto();
					}
					break;
				}
			}
			// Nothing came after the last line shown, so the cycle restarts from the first line.
			// In the normal and quick auto modes, the next spin starts instead.
			if (prizeLineCount == temp)
			{
				prizeLineCount = -1;
				if (_isGameAutoQuick||_isGameAuto)
				{
					CancelInvoke("PlayLightAnima");
					GameAuto();
				}
			}
		}
		/// <summary>
		/// Stops the line cycle and all auto modes, then shows a low-balance message whose second
		/// half depends on whether the bank holds money. It then sends the exit command and quits
		/// the game.
		/// </summary>
		public void GameOverLeftRoom()
		{
			if (IsInvoking("PlayLightAnima"))
			{
				CancelInvoke("PlayLightAnima");
			}
			_isGameAutoGuaJi = false;
			_isGameAutoQuick = false;
			_isGameAuto = false;
			rollLogic.SetAutoStop(false, false);
			string tip = "游戏币低于房间游戏币！"; 
			long bank = CommonBase.MyUserInfo.iBank;
			string Bank = string.Empty;
			if (bank > 0)
			{
				Bank = " 请到保险箱取钱!"; 
			}
			else
			{
				Bank = " 请进行充值操作!"; 
			}
			string strShow = tip + Bank;
			CshapTolLua.ShowLblMsgText(strShow);
			CMD_GM_Client_Exit cmd = new CMD_GM_Client_Exit()
			{
				nUSerID = CommonBase.MyUserInfo.uiUserID,
				nDeskStation = 0
			};
			GameManager.Instance.SendGameData<CMD_GM_Client_Exit>(cmd, 2000180, (int)ASS_GAME_TYPE.GM_SUB_C_HAND_EXITGAME);
			GameManager.Instance.GameBase_QuitGame();
		}
		/// <summary>
		/// Indices at or past the end are ignored; the same check guards GameUIShowLine.
		/// </summary>
		public void GameUIShowWinLine(int index)
		{
			if (index >= WinLines.Length)
			{
				return;
			}
			UICommonHelp.SetActiveStatus(true, WinLines[index]);
		}
		void HideAllWinLine()
		{
			UICommonHelp.SetActiveStatus(false, WinLines);
		}
		public void GameUIShowLine(int index)
		{
			if (index >= Lines.Length)
			{
				return;
			}
			UICommonHelp.SetActiveStatus(true, Lines[index]);
		}

		public void GameUIHideLines()
		{
			UICommonHelp.SetActiveStatus(false, Lines);
		}

		public void GameUIHideBtnStart()
		{
			UICommonHelp.SetBtnActiveStatus(false, BtnStart);
		}

		public void GameUIShowBtnStart()
		{
			UICommonHelp.SetBtnActiveStatus(true, BtnStart);
		}

		public void GameUIEnableBtnStart(bool isEnable)
		{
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
		/// <summary>
		/// Shows `one` at once, then on every timer tick swaps the label between `two` and `one`.
		/// With no second text, the tick is 0.7 s, so the tip blinks between `one` and blank;
		/// otherwise, it is 1 s.
		/// </summary>
		public void GameUIShowTip(string one, string two = "")
		{
			_handleTip.Cancel();
			string str = one;
			float time = 1f;
			if (String.IsNullOrEmpty(two))
			{
				time = 0.7f;
			}
			bool isChange = true;
			UICommonHelp.SetText(LblTip, str, string.Empty, 22);
			vp_Timer.In(time,()=>{
				str = isChange ? two : one;
				UICommonHelp.SetText(LblTip, str, string.Empty, 22);
				isChange = !isChange;
				// Stops the timer if the label has been destroyed, so the tick does not keep
				// writing to it.
				if (LblTip == null && _handleTip != null) {
					_handleTip.Cancel();
				}
			},-1,_handleTip);
		}
		public void GameUIHideTip()
		{
			UICommonHelp.SetLblActiveStatus(false, LblTip);
		}
		public void GameUISetLblBank(double v)
		{
			UICommonHelp.SetText(LblBank, GameBase.ParseValue(v, false));
		}
		/// <summary>
		/// Refreshes the local player's seat, slot 5, with the given money and the stored user
		/// profile.
		/// </summary>
		void SetMyInfo(long pmoney)
		{
			PlayerInfo myInfo = new PlayerInfo()
			{
				UserId = CommonBase.MyUserInfo.uiUserID,
				UserMoney = pmoney,
				UserName = CommonBase.MyUserInfo.szNickName,
				UserImageNO = CommonBase.MyUserInfo.iImageNO,
				iPhotoFrame=CommonBase.MyUserInfo.iPhotoFrame,
				szGameSign=CommonBase.MyUserInfo.szGameSign,
			};
			players[5].Set(myInfo);
		}

		public void GameUISetBackScore(double v)
		{
			UICommonHelp.SetText(LbBackScore, GameBase.ParseValue(v, false));
		}
		public void GameUISetBackScore(string v)
		{
			UICommonHelp.SetText(LbBackScore, GameBase.ParseValue(v, false));
		}
		public void GameUISetLblBankRoll(long from, long to)
		{
			UICommonHelp.SetText(LblBank, GameBase.ParseValue(to, false));
		}

		/// <summary>
		/// Shows the current money on the bank label; the first argument, money minus the win, goes
		/// to GameUISetLblBankRoll.
		/// </summary>
		public void BetRateUISetLblBankRoll(long winScore)
		{
			GameUISetLblBankRoll(_dataPlayerMoney - winScore, _dataPlayerMoney);
		}

		/// <summary>
		/// Rebuilds the base-score popup from the first `index` chips, keeping the item order
		/// aligned with dataBets.
		/// </summary>
		public void GameUISetLbBackScore(int[] chips, int index)
		{
			BtnBackScore.items.Clear();
			for (int i = 0; i < index; i++)
			{
				BtnBackScore.items.Add(GameBase.ParseValue(chips[i], false));
			}
		}

		/// <summary>
		/// Sets the line label and shows exactly the first N bet lines; for example, 5 shows
		/// Lines[0] to Lines[4].
		/// </summary>
		public void GameUISetLblBetLine(int lineTotalScore)
		{
			UICommonHelp.SetText(LblBetLine, lineTotalScore);
			GameUIHideLines();
			for (int i = 0; i < lineTotalScore; ++i)
			{
				GameUIShowLine(i);
			}
		}
		public void GameUISetLblBetPoint(double pointTotalScore)
		{
			UICommonHelp.SetText(LblBetPoint, pointTotalScore);
		}
		public void GameUISetLblBetAll(double betAllScore)
		{
			UICommonHelp.SetText(LblBetAll, GameBase.ParseValue(betAllScore, false));
		}
		/// <summary>
		/// During a free game, the label shows the accumulated free-game money instead of the value
		/// passed in.
		/// </summary>
		public void GameUISetLblWin(double winScore)
		{
			if (isCurrGameFree)
			{
				winScore = _iFreeMoney;
			}
			UICommonHelp.SetText(LblWin, GameBase.ParseValue(winScore, false));
		}

		public void GameUISetLblWinRoll(long from, long to = 0)
		{
			UICommonHelp.SetText(LblWin, GameBase.ParseValue(to, false));
		}
		/// <summary>
		/// Changes the button's look and state through SetBtnEnableStatus. GameUIEnableBtnRate
		/// instead toggles only its clickability.
		/// </summary>
		public void GameUISetBtnRateStatus(bool isEnable)
		{
			if (isEnable)
			{
				SetBtnEnableStatus(UIButtonColor.State.Normal, BtnRate);
			}
			else
			{
				SetBtnEnableStatus(UIButtonColor.State.Disabled, BtnRate);
			}
		}

		public void GameUIEnableBtnRate(bool isEnable)
		{
			UICommonHelp.SetClickStatus(isEnable, BtnRate.gameObject);
		}

		public void GameUIHidePoolPrize()
		{
			UICommonHelp.SetActiveStatus(false, GoSmallCaiJinFlash);
			UICommonHelp.SetActiveStatus(false, GoBigCaiJinFlash);
			UICommonHelp.SetActiveStatus(false, GoSuperCaiJinFlash);
		}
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
		public void GameUISetBtnLineStatus(bool isEnable)
		{
			UICommonHelp.SetClickStatus(isEnable, BtnLine);
		}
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
		public void GameUISetBackScoreStatus(bool isEnable)
		{
			BtnBackScore.enabled = isEnable;
		}

		/// <summary>
		/// In grey mode, every slot's current sprite gets a Grey suffix unless its name already
		/// contains it, and `result` is ignored. Otherwise, each result byte is mapped to an
		/// EIconName value and the icon is set for up to 15 slots.
		/// </summary>
		public void SetAllResult(bool isGrey, params byte[] result)
		{
			int count = Mathf.Min(result.Length, Items.Length);
			if (isGrey) {
				count = Items.Length;
			}
			UICommonHelp.SetActiveStatus (true, Items);
			for (int i = 0; i < count; i++)
			{
				GameObject go = Items[i];
				if (go != null)
				{
					Transform icon = UICommonHelp.FindChildByName<Transform>(go.gameObject, "Icon");
					if (icon)
					{
						UISprite now = icon.GetComponent<UISprite>();
						if (!isGrey) {
							EIconName name = CommonHelp.GetEnumTypeByIndex<EIconName> (result [i]);
							UICommonHelp.SetIcon (now, name.ToString (), false);
						} else if (!now.spriteName.Contains ("Grey")) {
							UICommonHelp.SetIcon (now, string.Format ("{0}Grey",now.spriteName), false);
						}
					}
				}
			}
		}
		/// <summary>
		/// Returns the UI to a ready-to-bet state: random tip, lines hidden, bet controls enabled,
		/// guess button disabled and pool flashes off.
		/// </summary>
		public void GameUIResetGame()
		{
			GameUIShowTip(strNoteTip[UnityEngine.Random.Range(0,strNoteTip.Length)], String.Empty);
			HideAllWinLine();
			GameUIHideLines();
			GameUIShowBtnStart();
			GameUISetBetLineMinusStatus(true);
			GameUISetBetLineAddStatus(true);
			GameUISetBtnLineStatus(true);
			GameUIEnableBtnStart(true);
			GameUISetBetScoreMinusStatus(true);
			GameUISetBetScoreAddStatus(true);
			GameUISetBetBetterStatus(true);
			GameUISetBackScoreStatus(true);
			GameUISetBtnRateStatus(false);
			GameUIHidePoolPrize();
		}

		#region Btn-CallBack
		/// <summary>
		/// A manual start cancels every auto mode. Start is disabled until UpdateGameUIBtnFuns
		/// turns it back on, which blocks a second press while the request is pending.
		/// </summary>
		void OnBtnStartCallback()
		{
			EventManager.Instance.Excute (AUDIOMANAGER.PLAYSOURCE, new EventParams ("start"));
			_isGameAuto = false;
			_isGameAutoQuick = false;
			_isGameAutoGuaJi = false;
			rollLogic.SetAutoStop(false, false);
			BtnAutoCancel.gameObject.SetActive(false);
			GameUIEnableBtnStart (false);
			StartCoroutine(StartCallback(false));
		}

		/// <summary>
		/// Cancels auto play and asks the roll logic to stop the reels early; the Stop button is
		/// disabled so it fires once.
		/// </summary>
		void OnBtnStopCallback()
		{
			EventManager.Instance.Excute (AUDIOMANAGER.PLAYSOURCE, new EventParams ("stop"));
			GameUIEnableBtnStop(false);
			_isGameAuto = false;
			_isGameAutoQuick = false;
			_isGameAutoGuaJi = false;
			rollLogic.SetAutoStop(false, false);
			BtnAutoCancel.gameObject.SetActive(false);
			AllStopCallback();
		}
		/// <summary>
		/// Enters the guess game: auto play and the line cycle are cancelled first, so no new spin
		/// starts, then the entry request is sent.
		/// </summary>
		void OnBtnRateCallback()
		{
			EventManager.Instance.Excute (AUDIOMANAGER.PLAYSOURCE, new EventParams ("more"));
			GameUISetBtnRateStatus(false);
			_isGameAuto = false;
			_isGameAutoQuick = false;
			_isGameAutoGuaJi = false;
			rollLogic.SetAutoStop(false, false);
			BtnAutoCancel.gameObject.SetActive(false);
			if (IsInvoking("PlayLightAnima"))
			{
				CancelInvoke("PlayLightAnima");
			}
			GameManager.Instance.SendGameData(2000180, (int)ASS_GAME_TYPE.GM_SUB_C_ENTRY_GUESSBIGSMALL);
		}
		/// <summary>
		/// Jumps to the maximum points and lines and recomputes the total bet. Like every bet
		/// change, it also cancels auto play.
		/// </summary>
		void OnBtnBetBetterNoteCallback()
		{
			EventManager.Instance.Excute (AUDIOMANAGER.PLAYSOURCE, new EventParams ("deal"));
			_dataPointNum = _dataPointMax;
			_dataLineCount = _dataLineMax;
			GameUISetLblBetPoint(_dataPointNum);
			GameUISetLblBetLine(_dataLineCount);
			GameUISetLblBetAll(_dataLineCount * _dataPointNum * _dataBackScore);
			UpdateGameStatusByMoney();
		}
		/// <summary>
		/// Steps points up and wraps past the max to the min; for example, with a range of 1-10, 10
		/// becomes 1. The minus and line handlers wrap the same way.
		/// </summary>
		void OnBtnBetPointAddCallback()
		{
			EventManager.Instance.Excute (AUDIOMANAGER.PLAYSOURCE, new EventParams ("increase"));
			_dataPointNum++;
			if (_dataPointNum > _dataPointMax)
			{
				_dataPointNum = _dataPointMin;
			}
			GameUISetLblBetPoint(_dataPointNum);
			GameUISetLblBetAll(_dataLineCount * _dataPointNum * _dataBackScore);
			UpdateGameStatusByMoney();
		}
		void OnBtnBetPointMinusCallback()
		{
			EventManager.Instance.Excute (AUDIOMANAGER.PLAYSOURCE, new EventParams ("decrease"));
			_dataPointNum--;
			if (_dataPointNum < _dataPointMin)
			{
				_dataPointNum = _dataPointMax;
			}
			GameUISetLblBetPoint(_dataPointNum);
			GameUISetLblBetAll(_dataLineCount * _dataPointNum * _dataBackScore);
			UpdateGameStatusByMoney();
		}
		void OnBtnBetLineAddCallback()
		{
			EventManager.Instance.Excute (AUDIOMANAGER.PLAYSOURCE, new EventParams ("increase"));
			_dataLineCount++;
			if (_dataLineCount > _dataLineMax)
			{
				_dataLineCount = _dataLineMin;
			}
			GameUISetLblBetLine(_dataLineCount);
			GameUISetLblBetAll(_dataLineCount * _dataPointNum * _dataBackScore);
			UpdateGameStatusByMoney();
		}
		void OnBtnBetLineMinusCallback()
		{
			EventManager.Instance.Excute (AUDIOMANAGER.PLAYSOURCE, new EventParams ("decrease"));
			_dataLineCount--;
			if (_dataLineCount < _dataLineMin)
			{
				_dataLineCount = _dataLineMax;
			}
			GameUISetLblBetLine(_dataLineCount);
			GameUISetLblBetAll(_dataLineCount * _dataPointNum * _dataBackScore);
			UpdateGameStatusByMoney();
		}
		/// <summary>
		/// Button names have the form Line_N, so the text after the first five characters is the
		/// line count; for example, Line_12 gives 12.
		/// </summary>
		void OnBtnLineChooseCallback(GameObject go)
		{
			string str = go.name.Substring(5, go.name.Length - 5);
			int nNum = int.Parse(str);
			_dataLineCount = nNum;
			GameUISetLblBetLine(_dataLineCount);
			GameUISetLblBetAll(_dataLineCount * _dataPointNum * _dataBackScore);
			UpdateGameStatusByMoney();
		}

		/// <summary>
		/// The last character of the seat's name is its index, which covers Player_0 to Player_5.
		/// The info panel opens only for an occupied seat, one whose UserId is above zero.
		/// </summary>
		void OnBtnPlayerInfoCallback(GameObject gameName)
		{
			string num = gameName.name.Substring(gameName.name.Length - 1, 1);
			int n = int.Parse(num);
			PlayerInfo info = players [n].GetPlayerInfo ();
			if (info.UserId > 0) {
				UiPlayerInfo.gameObject.SetActive (true);
				UiPlayerInfo.Show(info);
			}
		}
		void OnBtnBankCallback()
		{
			EventManager.Instance.Excute (AUDIOMANAGER.PLAYSOURCE, new EventParams ("option"));
			CshapTolLua.OpenBank(null);
		}
		void OnBtnSettingCallback()
		{
			EventManager.Instance.Excute (AUDIOMANAGER.PLAYSOURCE, new EventParams ("option"));
			CshapTolLua.OpenGameSet();
		}
		/// <summary>
		/// The menu's local y decides the direction: below 300 it slides from y 200 to 526,
		/// otherwise back from 526 to 200, and the arrow sprite is switched to match.
		/// </summary>
		void OnBtnMenuCallback()
		{
			if (TwpMenu.transform.localPosition.y < 300f)
			{
				BtnMenu.normalSprite ="UI_BT_Down";
				TwpMenu.from = new Vector3(583, 200, 0);
				TwpMenu.to = new Vector3(583, 526, 0);
				TwpMenu.enabled = true;
				TwpMenu.ResetToBeginning();
				TwpMenu.PlayForward();
			}
			else
			{
				BtnMenu.normalSprite = "UI_BT_Up";
				TwpMenu.from = new Vector3(583, 526, 0);
				TwpMenu.to = new Vector3(583, 200, 0);
				TwpMenu.enabled = true;
				TwpMenu.ResetToBeginning();
				TwpMenu.PlayForward();
			}

		}
		void OnBtnHelpCallback()
		{
			EventManager.Instance.Excute (AUDIOMANAGER.PLAYSOURCE, new EventParams ("option"));
			if (UiHelp)
			{
				UiHelp.gameObject.SetActive(true);
				UiHelp.Show();
			}
		}
		void OnBtnChatCallback()
		{
			EventManager.Instance.Excute (AUDIOMANAGER.PLAYSOURCE, new EventParams ("option"));
			CshapTolLua.OpenChat(null);
			if (GoRedDot) {
				GoRedDot.SetActive (false);
			}
		}
		/// <summary>
		/// Chooses an auto mode from the popup text. If the reels are not rolling, a spin starts at
		/// once; otherwise the mode takes effect when the current spin ends.
		/// </summary>
		void OnBtnAutoCallback()
		{
			EventManager.Instance.Excute (AUDIOMANAGER.PLAYSOURCE, new EventParams ("option"));
			string val = BtnAutoList.value;
			switch (val)
			{
			case "自动":
				_isGameAuto = true;
				_isGameAutoQuick = false;
				_isGameAutoGuaJi = false;
				rollLogic.SetAutoStop(false, false);
				BtnAutoCancel.gameObject.SetActive(true);
				if (mGameState != GameState.PLAY_STATE_ROLL)
				{
					GameAuto();
				}
				break;
			// The quick and hang-up modes do not reset auto-stop here; PlayGame_Result switches
			// the roll logic's auto-stop on for them on every spin.
			case "快速自动":
				_isGameAuto = false;
				_isGameAutoQuick = true;
				_isGameAutoGuaJi = false;
				BtnAutoCancel.gameObject.SetActive(true);
				if (mGameState != GameState.PLAY_STATE_ROLL)
				{
					GameAuto();
				}
				break;
			case "挂机自动":
				_isGameAuto = false;
				_isGameAutoQuick = false;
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
		/// Finds the index of the chosen popup text, falling back to 0 when it is not found, and
		/// uses the chip at that index as the new base score.
		/// </summary>
		void OnBtnBackScoreCallback()
		{
			EventManager.Instance.Excute (AUDIOMANAGER.PLAYSOURCE, new EventParams ("option"));
			string str = BtnBackScore.value;
			int sindex = 0;
			for (int i = 0; i < BtnBackScore.items.Count; i++) {
				if (BtnBackScore.items [i] == str) {
					sindex = i;
					break;
				}
			}
			if (sindex >= 0 && sindex < dataBets.Length) {
				_dataBackScore = dataBets [sindex];
			}
			UICommonHelp.SetText (LbBackScore, str);
			GameUISetLblBetAll(_dataLineCount * _dataPointNum * _dataBackScore);
		}
		public void  OnBtnAutoCancelCallback()
		{	
			EventManager.Instance.Excute (AUDIOMANAGER.PLAYSOURCE, new EventParams ("option"));
			_isGameAuto = false;
			_isGameAutoQuick = false;
			_isGameAutoGuaJi = false;
			rollLogic.SetAutoStop(false, false);
			BtnAutoCancel.gameObject.SetActive(false);
		}

		/// <summary>
		/// Picks one of two confirmation texts by whether the reels are rolling; confirming sends
		/// the exit command and quits.
		/// </summary>
		void OnBtnExitCallback()
		{
			EventManager.Instance.Excute (AUDIOMANAGER.PLAYSOURCE, new EventParams ("option"));
			string str=String.Empty;
			if (mGameState != GameState.PLAY_STATE_ROLL) {
				str="正在游戏中，您确定要退出游戏吗？";
			} else {
				str="您确定要直接退出游戏吗？";
			}
			CshapTolLua.ShowMessageBox (str, () => {
				CMD_GM_Client_Exit cmd=new CMD_GM_Client_Exit()
				{
					nUSerID = CommonBase.MyUserInfo.uiUserID,
					nDeskStation = 0
				};
				GameManager.Instance.SendGameData<CMD_GM_Client_Exit>(cmd, 2000180, (int)ASS_GAME_TYPE.GM_SUB_C_HAND_EXITGAME);
				GameManager.Instance.GameBase_QuitGame();
			});

		}
		#endregion
		/// <summary>
		/// Broadcast of another player's win. The local player and non-positive wins are skipped;
		/// the prize animation plays on every seat whose RateUserId matches the sender.
		/// </summary>
		public void AllUserOpen(byte[] dataMsg)
		{
			if (IsMatchLength<CMD_GM_BigWin_Board>(dataMsg))
			{
				CMD_GM_BigWin_Board rev = DataParse.BytesToStruct<CMD_GM_BigWin_Board>(dataMsg);
				if (rev.uUserId == CommonBase.MyUserInfo.uiUserID || rev.iWinMoney <= 0)
				{
					return;
				}
				for (int i = 0; i < players.Length; i++)
				{
					if (players[i].RateUserId((int)rev.uUserId))
					{
						players[i].OpenPrizeAnimation(rev.iPlayerMoney, rev.iWinMoney, (rev.cbBigPrize == 1));
					}
				}
			}
		}

		/// <summary>
		/// Seats a joining player in the first empty slot from 0 to 4, where empty means UserId ≤
		/// 0. A player already seated, or a full table, leaves the seats unchanged.
		/// </summary>
		public void InsertPlayer(SUserBaseInfo userInfo)
		{
			int index = -1;
			for (int i = 0; i < 5; i++)
			{
				PlayerInfo scoreInfo = players[i].GetPlayerInfo();
				int nUserId = scoreInfo.UserId;
				if (nUserId == userInfo.uiUserID)
				{
					return;
				}
			}
			for (int i = 0; i < 5; i++)
			{
				PlayerInfo scoreInfo = players[i].GetPlayerInfo();
				int nUserId = scoreInfo.UserId;
				if (nUserId <= 0)
				{
					index = i;
					break;
				}
			}
			if (index >= 0)
			{
				PlayerInfo info;
				info= new PlayerInfo()
				{
					UserId = userInfo.uiUserID,
					UserMoney = userInfo.iMoney,
					UserName = userInfo.szNickName,
					UserImageNO = userInfo.iImageNO,
					iPhotoFrame=userInfo.iPhotoFrame,
					szGameSign=userInfo.szGameSign,
				};
				players[index].Set(info);
			}
		}
		/// <summary>
		/// Clears the seat holding this user by setting its UserId to -1, which later counts as
		/// empty.
		/// </summary>
		public void RemovePlayer(SUserBaseInfo userInfo)
		{
			int index = -1;
			for (int i = 0; i < 5; i++)
			{
				PlayerInfo info = players[i].GetPlayerInfo();
				if (info.UserId == userInfo.uiUserID)
				{
					index = i;
					break;
				}
			}
			if (index >= 0)
			{
				PlayerInfo info;
				info= new PlayerInfo()
				{
					UserId = -1
				};
				players[index].Set(info);
			}

		}
		/// <summary>
		/// Rebuilds seats 0-4 from the game manager's user list, skipping the local player, then
		/// refreshes seat 5 with the local player's data.
		/// </summary>
		public void UpDatePlayerInfo()
		{
			List<SUserBaseInfo> playerList = GameManager.Instance.UserBaseInfo;
			int iRr = 0;
			SUserBaseInfo _temp = new SUserBaseInfo();
			// With more than five users, each position is swapped with a random one, so a
			// different subset may fill the five seats each time.
			if (playerList.Count > 5) {
				for (int i = 0; i < playerList.Count; i++) {
					iRr = UnityEngine.Random.Range (0, playerList.Count);
					if (iRr != i) {
						_temp = playerList [i];
						playerList [i] = playerList [iRr];
						playerList [iRr] = _temp;
					}
				}
			}
			//使玩家显示随机
			List<PlayerInfo> _tempInfo = new List<PlayerInfo>();
			for (int i = 0; i < playerList.Count; i++)
			{
				if(playerList[i].uiUserID == CommonBase.MyUserInfo.uiUserID)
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
					szGameSign=playerList[i].szGameSign
				};
                // A user id already present in the list is removed and added again, so it keeps
                // one entry at the end.
                PlayerInfo temp = _tempInfo.Find(item => item.UserId == playerList[i].uiUserID);
                if (temp.UserId == playerList[i].uiUserID)
                {
                    _tempInfo.Remove(info);
                    _tempInfo.Add(info);
                }
                else {
                    _tempInfo.Add(info);
                }
			}
			// Seats beyond the number of collected players are cleared with UserId -1.
			for (int i = 0; i < 5; i++)
			{
				if (i < _tempInfo.Count)
				{
					players[i].Set(_tempInfo[i]);
				}
				else
				{
					PlayerInfo info = new PlayerInfo()
					{
						UserId = -1
					};
					players[i].Set(info);
				}
			}
			//设置自己显示
			long a=0;
			// While free games remain, the shown money is reduced by the free-game count.
			if (_iFreeCount > 0) {
				a = _dataPlayerMoney-_iFreeCount;
			} else {
				a = _dataPlayerMoney;
			}
			PlayerInfo mineInfo = new PlayerInfo()
			{
				UserId = CommonBase.MyUserInfo.uiUserID,
				UserMoney = a,
				UserName = CommonBase.MyUserInfo.szNickName,
				UserImageNO = CommonBase.MyUserInfo.iImageNO,
				iPhotoFrame = CommonBase.MyUserInfo.iPhotoFrame,
				szGameSign=CommonBase.MyUserInfo.szGameSign
			};
			players[5].Set(mineInfo);
		}
		/// <summary>
		/// Any bet change re-enables the bet controls for the current money and cancels all auto
		/// modes, along with the Auto Cancel button.
		/// </summary>
		void UpdateGameStatusByMoney()
		{
			UpdateGameUIBtnFuns(_dataPlayerMoney, 0);
			_isGameAutoQuick = false;
			_isGameAutoGuaJi = false;
			_isGameAuto = false;
			rollLogic.SetAutoStop(false, false);
			BtnAutoCancel.gameObject.SetActive(false);
		}
		/// <summary>
		/// Prepares and sends a spin. It stops the line cycle, locks the bet controls, settles a
		/// pending win, optionally waits in auto mode, then either sends the play command or
		/// reports that money is short.
		/// </summary>
		IEnumerator StartCallback(bool isAuto = false)
		{
			if (IsInvoking("PlayLightAnima"))
			{
				CancelInvoke("PlayLightAnima");
			}
			GameUIHidePoolPrize();
			GameUISetBetLineMinusStatus(false);
			GameUISetBetLineAddStatus(false);
			GameUISetBtnLineStatus(false);
			GameUISetBetScoreMinusStatus(false);
			GameUISetBetScoreAddStatus(false);
			GameUISetBetBetterStatus(false);
			GameUISetBackScoreStatus(false);
			GameUISetBtnRateStatus(false);
			// Outside free games, a previous win is shown as settled: the win label goes to 0 and
			// the bank to the full balance, and the 1.5 s pause lets that show before the win is
			// cleared.
			if (_dataWinScore > 0 && _iFreeCount == 0)
			{
				GameUISetLblWinRoll(_dataWinScore, 0);
				GameUISetLblBankRoll(_dataPlayerMoney - _dataWinScore, _dataPlayerMoney);
				yield return new WaitForSeconds(1.5f);
				_dataWinScore = 0;
			}
			if (isAuto)
			{
				yield return new WaitForSeconds(1.0f);
			}
			GameUIHideLines();
			// The cost check uses points × lines × base; for example, money 3000 and bet 10 × 25 ×
			// 10 = 2500 leave 500, so the play is sent. Free games skip the check.
			long tempdataPlayerMoney = _dataPlayerMoney - _dataPointNum * _dataLineCount * _dataBackScore;
			if (tempdataPlayerMoney >= 0 || _iFreeCount > 0)
			{
				CMD_GM_PlayGame dataParam = new CMD_GM_PlayGame()
				{
					nLineCount = _dataLineCount,
					nPlayerBet = (int)_dataBackScore,
					nPlayerPoint = (byte)_dataPointNum
				};
				GameManager.Instance.SendGameData(dataParam, 2000180, (int)ASS_GAME_TYPE.GM_SUB_C_PLAY);
			}
			else
			{
				long bank = CommonBase.MyUserInfo.iBank;
				string tip=string.Empty;
				if (bank > 0)
				{
					tip = " 您的金币不足,请到保险箱取钱!"; 
				}
				else
				{
					tip = " 您的金币不足,请进行充值操作!"; 
				}
				CshapTolLua.ShowMessageBox (tip, null);
				_isGameAutoQuick = false;
				_isGameAutoGuaJi = false;
				_isGameAuto = false;
				rollLogic.SetAutoStop(false, false);
				BtnAutoCancel.gameObject.SetActive(false);
				UpdateGameUIBtnFuns(_dataPlayerMoney, _dataWinScore);
			}
		}
		/// <summary>
		/// Outside free games, all bet controls are enabled, and the guess button only when there
		/// is a win the balance covers (win &gt; 0 and money ≥ win). During free games, the bet
		/// controls stay disabled. Start is always re-enabled and shown.
		/// </summary>
		void UpdateGameUIBtnFuns(long money, long winScore)
		{
			if (_iFreeCount==0 && !isCurrGameFree) {
				GameUISetBetLineMinusStatus (true);
				GameUISetBetLineAddStatus (true);
				GameUISetBtnLineStatus (true);
				GameUISetBetScoreMinusStatus (true);
				GameUISetBetScoreAddStatus (true);
				GameUISetBetBetterStatus (true);
				GameUISetBackScoreStatus (true);
				if (winScore > 0 && money >= winScore) {
					GameUISetBtnRateStatus (true);
				} else {
					GameUISetBtnRateStatus (false);
				}
			} else {
				GameUISetBetLineMinusStatus (false);
				GameUISetBetLineAddStatus (false);
				GameUISetBtnLineStatus (false);
				GameUISetBetScoreMinusStatus (false);
				GameUISetBetScoreAddStatus (false);
				GameUISetBetBetterStatus (false);
				GameUISetBackScoreStatus (false);
			}
			GameUIEnableBtnStart (true);
			GameUIShowBtnStart ();

		}
		void AllStopCallback()
		{
			if (rollLogic.IsRunning()) {
				rollLogic.StopRun ();
			}
		}
		/// <summary>
		/// Starts the next spin only if one of the three auto modes is on; StartCallback(true) adds
		/// a 1 s pause first.
		/// </summary>
		void GameAuto()
		{
			if (_isGameAuto || _isGameAutoQuick || _isGameAutoGuaJi)
			{
				GameUIEnableBtnStart(false);
				StartCoroutine(StartCallback(true));
			}
		}


		#region Rpc
		/// <summary>
		/// Restores a game in the play phase from a server snapshot. It copies the bet, money,
		/// result, chips, guess history and pools, resets the base score to the first chip,
		/// rebuilds all labels and reels, and cancels auto play.
		/// </summary>
		public void GameStation_Play(byte[] dataMsg)
		{
			if (IsMatchLength<CMD_GM_Station_Play>(dataMsg))
			{
				CMD_GM_Station_Play rev = DataParse.BytesToStruct<CMD_GM_Station_Play>(dataMsg);
				_dataLineCount = rev.nBetLineCount;
				_dataPlayerMoney = rev.nPlayerMoney;
				_dataWinScore = rev.nWinScore;
				_dataPointNum = rev.nPlayerPoint;
				_iFreeMoney = rev.nFreeMoney;
				Array.Copy(rev.byGameResult, _dataCurrGameResult, _dataCurrGameResult.Length);
				// Only NoteChipCount chips are copied into dataBets; entries past that keep their
				// previous values.
				Array.Copy(rev.NoteChip, dataBets, rev.NoteChipCount);
				GameUISetLbBackScore(rev.NoteChip, rev.NoteChipCount);
				ReSetBetRateData(rev.byHistory);
				PoolPlaneRefresh(rev.PoolMoney);
				_dataBackScore = rev.NoteChip[0];
				_dataLineMin = 1;
				// The ranges never shrink below 25 lines and 10 points, but they grow when the
				// snapshot's bet is larger.
				_dataLineMax = Mathf.Max(1 * 25, _dataLineCount);
				_dataPointMin = 1;
				_dataPointMax = Mathf.Max(1 * 10, _dataPointNum);
				GameUISetBackScore(rev.NoteChip[0]);
				GameUISetLblBetLine(_dataLineCount);
				GameUISetLblBetPoint(_dataPointNum);
				GameUISetLblBetAll(_dataLineCount * _dataPointNum * _dataBackScore);
				SetAllResult (false, _dataCurrGameResult);
				// The bank label excludes free-game money from the balance.
				GameUISetLblBank (_dataPlayerMoney - _iFreeMoney);
				GameUISetLblWin(_dataWinScore);
				GameUIResetGame();
				InstanceRollgic (_dataCurrGameResult);
				UpdateGameUIBtnFuns(_dataPlayerMoney, _dataWinScore);
				UpDatePlayerInfo ();
				_isGameAuto = false;
				_isGameAutoQuick = false;
				_isGameAutoGuaJi = false;
				rollLogic.SetAutoStop(false, false);
				BtnAutoCancel.gameObject.SetActive(false);
			}
		}
		/// <summary>
		/// Same restore as GameStation_Play for the guess phase, except that it opens the guess
		/// panel at the end and leaves the auto modes untouched.
		/// </summary>
		public void GameStation_BetRate(byte[] dataMsg)
		{
			if(IsMatchLength<CMD_GM_Station_GuessBigSmall>(dataMsg))
			{
				CMD_GM_Station_GuessBigSmall rev = DataParse.BytesToStruct<CMD_GM_Station_GuessBigSmall>(dataMsg);
				_dataLineCount = rev.nBetLineCount;
				_dataPlayerMoney = rev.nPlayerMoney;
				_dataWinScore = rev.nWinScore;
				_dataPointNum = rev.nPlayerPoint;
				Array.Copy(rev.byGameResult, _dataCurrGameResult, _dataCurrGameResult.Length);
				Array.Copy(rev.NoteChip, dataBets, rev.NoteChipCount);
				GameUISetLbBackScore(rev.NoteChip, rev.NoteChipCount);
				ReSetBetRateData(rev.byHistory);
				PoolPlaneRefresh(rev.PoolMoney);
				_dataBackScore = rev.NoteChip[0];
				_dataLineMin = 1;
				_dataLineMax = Mathf.Max(1 * 25, _dataLineCount);
				_dataPointMin = 1;
				_dataPointMax = Mathf.Max(1 * 10, _dataPointNum);
				GameUISetBackScore(rev.NoteChip[0]);
				GameUISetLblBetLine(_dataLineCount);
				GameUISetLblBetPoint(_dataPointNum);
				GameUISetLblBetAll(_dataLineCount * _dataPointNum * _dataBackScore);
				SetAllResult(false, _dataCurrGameResult);
				GameUISetLblBank(_dataPlayerMoney);
				GameUISetLblWin(_dataWinScore);
				GameUIResetGame();
				InstanceRollgic(_dataCurrGameResult);
				OpenBetRatePlane();
				UpDatePlayerInfo();
			}
		}
		/// <summary>
		/// Checks that a message is exactly as long as struct T. A mismatch is logged and returns
		/// false, and every handler then drops the message.
		/// </summary>
		public bool IsMatchLength<T>(byte[] dataMsg)
		{
			int structLength =DataParse.GetStructLength <T>();
			if (structLength != dataMsg.Length)
			{
				Debug.LogError("len not match! clent=" + structLength + " server=" + dataMsg.Length);
				return false;
			}
			return true;
		}
		public void InstanceRollgic(byte[] prize)
		{
			rollLogic.InitAnimation(prize);
		}

		/// <summary>
		/// Applies a spin result. It stores the win, money, free-game state, line data, result and
		/// pool win, chooses which effect RollOver will play, and then starts the reels in
		/// PLAY_STATE_ROLL.
		/// </summary>
		public void PlayGame_Result(byte[] dataMsg)
		{
			if (IsMatchLength<CMD_GM_PlayRollResult>(dataMsg))
			{
				CMD_GM_PlayRollResult rev = DataParse.BytesToStruct<CMD_GM_PlayRollResult>(dataMsg);
				_dataWinScore = rev.nTotalWinScore;
				_dataPlayerMoney = rev.nPlayerMoney;
				// The spin counts as free if free games remained before this result; that decides
				// how money is displayed for the whole spin.
				isCurrGameFree = _iFreeCount > 0;
				_iFreeCount = _iFreeCount > 0 ? _iFreeCount-- : 0;
				// New free games won are the server's count minus the local count, taken before
				// the local count is overwritten.
				_iFreePrizeCount = rev.iFreeCount-_iFreeCount;
				_iFreeCount = rev.iFreeCount;
				_iFreeMoney = rev.iFreeWinMoney;
				// These copies use the local array lengths (25, 250, 25, 15), so the message
				// arrays must be at least that long.
				Array.Clear(_byWinLine, 0,_byWinLine.Length);
				Array.Copy(rev.byWinLine, _byWinLine, _byWinLine.Length);
				Array.Clear(_byLineData, 0,_byLineData.Length);
				Array.Copy(rev.byLineData, _byLineData, _byLineData.Length);
				Array.Clear(_nLineWinScore, 0, _nLineWinScore.Length);
				Array.Copy(rev.nLineWinScore, _nLineWinScore, _nLineWinScore.Length);
				Array.Copy(rev.byGameResult, _dataCurrGameResult, _dataCurrGameResult.Length);
				_iPoolWinMoney = rev.iPoolWinMoney;
				LogUtility.Log(false, "_iPoolWinMoney = " + rev.iPoolWinMoney);
				_bPoolIndex = rev.bPoolIndex;
				_isFreeAnima = rev.cbFree>0;
				// The coin effect needs three or more coin icons.
				_isCoinAnima = rev.cbTongQianCount > 2;
				// The effect for a high win ratio needs win / total bet above 10 in integer
				// division; for example, 30000 / (25 × 10 × 10) = 12, which is true.
				_isLongAnima = rev.nTotalWinScore / (_dataLineCount * _dataPointNum * _dataBackScore) > 10;

				PoolPlaneRefresh(rev.PoolMoney);
				// Outside free games, the bank label and seat first show the money without the
				// win; RollOver shows the win landing once the reels stop.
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
				// The state becomes PLAY_STATE_ROLL before StartRun, so the next Update polls the
				// reels; Start is hidden and Stop enabled for the duration.
				rollLogic.StopAnimations();
				mGameState = GameState.PLAY_STATE_ROLL;
				rollLogic.SetPrize(rev.byGameResult);
				rollLogic.StartRun();
				EventManager.Instance.Excute (AUDIOMANAGER.PLAYBGSOURCE, new EventParams ("spin_1"));
				GameUIHideBtnStart();
				GameUIEnableBtnStop(true);
				GameUIEnableBtnRate(false);
				if (_isGameAutoGuaJi || _isGameAutoQuick)
				{
					rollLogic.SetAutoStop(true, false);
				}
			}
		}
		/// <summary>
		/// Updates the money, adds the card to the guess history and forwards the outcome to the
		/// guess panel only while it is open.
		/// </summary>
		public void PlayBetRate_Result(byte[] dataMsg)
		{
			if (IsMatchLength<CMD_GM_GuessBigSmall_Result>(dataMsg))
			{
				CMD_GM_GuessBigSmall_Result rev = DataParse.BytesToStruct<CMD_GM_GuessBigSmall_Result>(dataMsg);
				_dataPlayerMoney = rev.nPlayerMoney;
				InsertBetRateData(rev.bCard);
				if(UiBetRate.gameObject.activeSelf)
				{
					UiBetRate.ReceiveOpenPrize(rev.bCard, rev.nPlayerWinMoney,rateList);
				}
			}
		}

		/// <summary>
		/// Opens the panel if it is hidden and hands it the history and the current win. The win is
		/// then cleared here, so it is counted only in the panel.
		/// </summary>
		public void OpenBetRatePlane()
		{
			if (UiBetRate != null)
			{
				if (!UiBetRate.gameObject.activeSelf)
				{
					UiBetRate.gameObject.SetActive(true);
					UiBetRate.ShowUi();
				}
				UiBetRate.ReSet(rateList, _dataWinScore);
				_dataWinScore = 0;
				GameUISetLblWin(0);
			}
		}
		public void CloseBetRatePlane()
		{
			if (UiBetRate.gameObject.activeSelf)
			{
				UiBetRate.HideUi();
			}
		}
		public void ExitBetRatePlane()
		{
			GameUISetLblBank(_dataPlayerMoney);
		}

		/// <summary>
		/// Replaces the guess history with the non-zero bytes of `result`.
		/// </summary>
		public void ReSetBetRateData(byte[] result)
		{
			rateList.Clear();
			for (int i = 0; i < result.Length; i++)
			{
				if (result[i] !=0)
				{
					rateList.Add(result[i]);
				}
			}
		}
		/// <summary>
		/// Keeps only the low four bits of the card; for example, 0x2B becomes 0x0B, which is 11.
		/// </summary>
		public void InsertBetRateData(byte target)
		{
			int re = target & 0x0F;
			rateList.Add((byte)re);
		
		}
		#endregion
		/// <summary>
		/// Expects at least three pools: index 2 is the small pool, 1 the big pool and 0 the super
		/// pool.
		/// </summary>
		public void PoolPlaneRefresh(long[] poolData)
		{
			LbSmallCaiJin.text= AddDotToString(poolData[2]);
			LbBigCaiJin.text = AddDotToString(poolData[1]);
			LbSuperCaiJin.text = AddDotToString(poolData[0]);
		}
		string AddDotToString(long target)
		{
			return GameBase.ParseValueAddDot (target); 
		}
		/// <summary>
		/// Sets the state on all the buttons, then tints each one's Background sprite black when
		/// disabled or white when normal; other states leave the colour as it is.
		/// </summary>
		void SetBtnEnableStatus(UIButtonColor.State state,params UIButton[] btns)
		{
			UICommonHelp.SetBtnState(state, btns);
			for (int i = 0; i < btns.Length; i++) {
				UIButton now = btns [i];
				if (now) {
					Transform tt = UICommonHelp.FindChildByName<Transform> (now.gameObject,"Background");
					if (tt) {
						UISprite uiSprite = tt.GetComponent<UISprite> ();
						switch (state) {
						case UIButtonColor.State.Disabled:
							uiSprite.color=new Color(0,0,0,1);
							break;
						case UIButtonColor.State.Normal:
							uiSprite.color=new Color(1,1,1,1);
							break;
						}		
					}
				}
			}
		}
		#region rpc net
		void LogicToUiRedDotRefresh()
		{
			if (BtnChat.gameObject.activeSelf && GoRedDot) {
				GoRedDot.SetActive (true);
			}
		}
		#endregion
		/// <summary>
		/// Removes the red-dot listener and stops the tip timer, so neither calls into this
		/// destroyed object.
		/// </summary>
		void OnDestroy(){
			EventManager.Instance.UnRegist (HallUIMsgDefine.LogicToUiRedDotRefresh, LogicToUiRedDotRefresh);
			if (_handleTip != null) {
				_handleTip.Cancel ();
			}
			
		}
		#region Get&Set
		/// <summary>
		/// Returns the cached manager, otherwise finds one in the scene, otherwise creates a new
		/// GameObject carrying this component.
		/// </summary>
		public static GameUIManager Instance {
			get{
				if (_instance == null) {
					_instance = FindObjectOfType(typeof(GameUIManager)) as GameUIManager;
					if (_instance == null) {
						_instance = new GameObject("Singleton of "+typeof(GameUIManager).ToString(),typeof(GameUIManager)).
							GetComponent<GameUIManager>();
					}
				}
				return _instance;
			}
		}
		#endregion
	}
}
