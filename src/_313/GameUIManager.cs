/*
 * Drives the spin game screen. Awake finds the bonus, bonus-win and free panels, the reels, the 9
 * win lines and 6 head slots, wires Start and Stop, and starts network listening after a short
 * delay. OnBtnStart sends a spin request and blocks repeats through _isPlaying. PlayGame_Result
 * stores the result, shows the balance minus the win and starts the reels. ShowAcont then draws
 * the winning lines, settles the own balance and may open the free-game panel. The bonus methods
 * pass station and result data to GameBonus and GameBonusWin.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Common;
using UnityEngine;

namespace _313
{
    /// <summary>
    /// 游戏层UI：旋转与滚轴、中奖线、小游戏（摘花）与其结算、免费游戏面板、玩家头像。
    /// </summary>
    public class GameUIManager : MonoBehaviour
    {
        private GameBonus UiBonus;
        private GameBonusWin UiBonusWin;
        private GetGameFree UiFree;
        private IconScrollView rollLogic;
        private GameObject GoSideRay;
        /// <summary>
        /// Entry i is Line_(i+1) and matches byWinLine[i].
        /// </summary>
        private GameObject[] Lines = new GameObject[9];
        /// <summary>
        /// Slots 0 to 2 are found under Player_Right and 3 to 5 under Player_Left. Slot 5 shows the
        /// local player and slots 0 to 4 the others.
        /// </summary>
        private UIPlayerGroup[] players = new UIPlayerGroup[6];
        /// <summary>
        /// Own balance as last sent by the server or raised by UpdateMyInfo; the own head is drawn
        /// from it.
        /// </summary>
        private long _dataPlayerMoney;
        private long _dataWinScore;
        private int _dataLineCount;
        private int _dataPlayerBet;
        /// <summary>
        /// _iFreeCount is the server's remaining free spins; _iFreePrizeCount is the free spins won
        /// by the latest result.
        /// </summary>
        private int _iFreeCount;
        private int _iFreePrizeCount;
        private bool _isFreeAnima;
        /// <summary>
        /// _isPlaying is set from the spin request until ShowAcont and blocks new requests.
        /// _isRolling lets Stop act only while the reels turn.
        /// </summary>
        private bool _isPlaying;
        private bool _isRolling;
        /// <summary>
        /// Copies of the latest result's win flags and line bytes, held until ShowAcont reads them.
        /// </summary>
        private readonly byte[] _byWinLine = new byte[9];
        private readonly byte[] _byLineData = new byte[90];

        private static GameUIManager _instance;

        public static GameUIManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = FindObjectOfType<GameUIManager>();
                }
                return _instance;
            }
        }

        void Awake()
        {
            // The coroutine waits 0.2 s, so listening starts only after this Awake has found every
            // panel the handlers use.
            StartCoroutine(StartNetWorking());
            Common_Game.AudioGameManager audio = new GameObject("AudioManager").AddComponent<Common_Game.AudioGameManager>();
            audio.InitUi();
            UICommonHelp.SetParent(gameObject, audio.gameObject);
            GameObject panelSecond = UICommonHelp.FindChildByName(gameObject, "PanelSecond/UIStretch/Group").gameObject;
            UiBonus = UICommonHelp.FindChildByName<GameBonus>(panelSecond, "Game_BonusGame");
            UiBonusWin = UICommonHelp.FindChildByName<GameBonusWin>(panelSecond, "Game_Bonus_Win");
            UiFree = UICommonHelp.FindChildByName<GetGameFree>(panelSecond, "Game_Free");
            UiBonus.gameObject.SetActive(false);
            UiBonusWin.gameObject.SetActive(false);
            UiFree.gameObject.SetActive(false);
            rollLogic = UICommonHelp.FindChildByName<IconScrollView>(gameObject, "UIStretch/Group/Game_Group/Scroll View_Icon");
            GoSideRay = UICommonHelp.FindChildByName(gameObject, "UIStretch/Group/Game_Group/SideRay_Group").gameObject;
            GoSideRay.SetActive(false);
            UIEventListener.Get(UICommonHelp.FindChildByName(gameObject, "UIStretch/Group/Game_Group/Button_Team/Button_Start").gameObject).onClick = OnBtnStart;
            UIEventListener.Get(UICommonHelp.FindChildByName(gameObject, "UIStretch/Group/Game_Group/Button_Team/Button_Stop").gameObject).onClick = OnBtnStop;
            for (int i = 0; i < Lines.Length; i++)
            {
                Lines[i] = UICommonHelp.FindChildByName(gameObject, "UIStretch/Group/Game_Group/Line_Group/Line_" + (i + 1)).gameObject;
                Lines[i].SetActive(false);
            }
            for (int i = 0; i < players.Length; i++)
            {
                string side = i < 3 ? "Player_Right" : "Player_Left";
                players[i] = UICommonHelp.FindChildByName(gameObject, "UIStretch/Group/Game_Group/Player_Group/" + side + "/Player_" + i).gameObject.AddComponent<UIPlayerGroup>();
            }
            // Seeds the own balance from the login info until a station packet replaces it.
            _dataPlayerMoney = CommonBase.MyUserInfo.iMoney;
            UpDatePlayerInfo();
        }

        IEnumerator StartNetWorking()
        {
            yield return new WaitForSeconds(0.2f);
            GameManager.Instance.GameBase_StartListenData();
        }

        public void GameStation_Play(GameDefine.CMD_GM_Station_Play station)
        {
            _dataLineCount = station.nBetLineCount;
            _dataPlayerBet = station.nPlayerBet;
            _dataPlayerMoney = station.nPlayerMoney;
            _iFreeCount = station.nFreeCount;
            SetMyInfo(_dataPlayerMoney);
        }

        /// <summary>
        /// 旋转：按状态中的线数与下注额请求，结果回来前不再请求
        /// </summary>
        void OnBtnStart(GameObject go)
        {
            // Ignores Start until ShowAcont clears the flag, so only one spin request is in
            // flight.
            if (_isPlaying)
            {
                return;
            }
            _isPlaying = true;
            HideLines();
            GameDefine.CMD_GM_PlayGame play = new GameDefine.CMD_GM_PlayGame();
            play.nDeskStation = CommonBase.MyUserInfo.iDeskStation;
            // Line count and bet come from the last station packet, not from any control on this
            // screen.
            play.nLineCount = _dataLineCount;
            play.nPlayerBet = _dataPlayerBet;
            GameManager.Instance.SendGameData(play, 2000180, GameDefine.GM_SUB_C_PLAY);
        }

        void OnBtnStop(GameObject go)
        {
            // Stop acts only between the result arriving and ShowAcont.
            if (_isRolling)
            {
                rollLogic.QuitStop();
            }
        }

        /// <summary>
        /// 开奖结果：先显示扣除本局赢钱的游戏币，滚轴停在结果上
        /// </summary>
        public void PlayGame_Result(GameDefine.CMD_GM_PlayRollResult result)
        {
            _dataPlayerMoney = result.nPlayerMoney;
            _dataWinScore = result.nTotalWinScore;
            // 本局赢得的免费次数：服务器的剩余次数减去本局用掉一次后的次数
            _iFreeCount = _iFreeCount > 0 ? _iFreeCount - 1 : 0;
            // Example: 3 free spins left before this spin leaves 2 after use. If the server
            // reports 5, then 3 were won here. With 0 left and 10 reported, 10 were won.
            _iFreePrizeCount = result.iFreeCount - _iFreeCount;
            _iFreeCount = result.iFreeCount;
            _isFreeAnima = result.cbFree == 1;
            Array.Copy(result.byWinLine, _byWinLine, _byWinLine.Length);
            Array.Copy(result.byLineData, _byLineData, _byLineData.Length);
            // Example: a server balance of 1,000 with a 200 win shows 800 until ShowAcont settles
            // the 200.
            SetMyInfo(_dataPlayerMoney - _dataWinScore);
            rollLogic.Init();
            // Stays true until ShowAcont, so Start clicks are ignored while the reels run.
            _isPlaying = true;
            _isRolling = true;
            rollLogic.StartRun(result.byGameResult);
        }

        /// <summary>
        /// 断线重连回到小游戏：已选的花重新显示
        /// </summary>
        public void OpenBounsGamePlane(GameDefine.CMD_GM_Station_Bonus station)
        {
            UiBonus.Show(station);
        }

        public void PlayBonus_Result(GameDefine.CMD_GM_Bonus bonus)
        {
            // Bonus results are dropped while the bonus panel is closed.
            if (UiBonus.gameObject.activeSelf)
            {
                UiBonus.OpenBonus(bonus);
            }
        }

        /// <summary>
        /// 小游戏结束，显示总赢钱
        /// </summary>
        public void CloseBounsGamePlane(long winMoney)
        {
            UiBonusWin.Show(winMoney);
        }

        /// <summary>
        /// 领取后加到自己的游戏币上
        /// </summary>
        public void UpdateMyInfo(long winMoney)
        {
            // Adding to the stored balance keeps the bonus in every later SetMyInfo call.
            _dataPlayerMoney += winMoney;
            players[5].OpenPrizeAnimation(_dataPlayerMoney, winMoney, false);
        }

        /// <summary>
        /// 面板关闭后回到开始状态
        /// </summary>
        public void ReSetToStart()
        {
            rollLogic.Init();
            HiedSideRayGroup();
        }

        public void ShowSideRayGroup()
        {
            GoSideRay.SetActive(true);
        }

        public void HiedSideRayGroup()
        {
            GoSideRay.SetActive(false);
        }

        /// <summary>
        /// 滚轴全部停止：显示中奖线，结算自己的游戏币，赢得免费次数时显示免费游戏
        /// </summary>
        public void ShowAcont()
        {
            // Clearing both flags lets Start send again and stops Stop from acting.
            HiedSideRayGroup();
            _isRolling = false;
            _isPlaying = false;
            // 每条线占10个字节，前5个对应5列
            for (int i = 0; i < Lines.Length; i++)
            {
                if (_byWinLine[i] == 1)
                {
                    byte[] wins = new byte[10];
                    // Line i takes bytes i*10 to i*10+9; the line at index 4 reads bytes 40 to 49.
                    Array.Copy(_byLineData, i * 10, wins, 0, 10);
                    rollLogic.ShowWinAni(i, wins);
                    Lines[i].SetActive(true);
                }
            }
            // With a win, the final balance and the win go to the own head's prize animation.
            // Without one, the final balance is set directly, replacing the reduced value shown
            // during the spin.
            if (_dataWinScore > 0)
            {
                players[5].OpenPrizeAnimation(_dataPlayerMoney, _dataWinScore, false);
            }
            else
            {
                SetMyInfo(_dataPlayerMoney);
            }
            // The flag is cleared so the free panel opens once per result, with the number of
            // spins won.
            if (_isFreeAnima)
            {
                _isFreeAnima = false;
                UiFree.ShowFree(_iFreePrizeCount);
            }
        }

        private void HideLines()
        {
            for (int i = 0; i < Lines.Length; i++)
            {
                Lines[i].SetActive(false);
            }
        }

        public void UpDatePlayerInfo()
        {
            // Others exclude the local user. The first five get slots, and unused slots get a
            // UserId of -1; for example, with 2 others, slots 2 to 4 are empty.
            List<SUserBaseInfo> others = GameManager.Instance.UserBaseInfo.FindAll(u => u.uiUserID != CommonBase.MyUserInfo.uiUserID);
            for (int i = 0; i < 5; i++)
            {
                players[i].Set(i < others.Count ? Info(others[i], others[i].iMoney) : new PlayerInfo { UserId = -1 });
            }
            // The own slot uses _dataPlayerMoney rather than the list's iMoney, so a refresh keeps
            // the balance this screen tracks.
            SetMyInfo(_dataPlayerMoney);
        }

        private void SetMyInfo(long money)
        {
            players[5].Set(Info(CommonBase.MyUserInfo, money));
        }

        private PlayerInfo Info(SUserBaseInfo user, long money)
        {
            return new PlayerInfo
            {
                UserId = user.uiUserID,
                UserImageNO = user.iImageNO,
                iPhotoFrame = user.iPhotoFrame,
                UserName = user.szNickName,
                UserMoney = money,
                szGameSign = user.szGameSign,
            };
        }
    }
}
