using System.Collections;
using System.Collections.Generic;
using Common;
using UnityEngine;

namespace _313
{
    /// <summary>
    /// 游戏层UI：滚轴、小游戏（摘花）与其结算、免费游戏面板、玩家头像。
    /// </summary>
    public class GameUIManager : MonoBehaviour
    {
        private GameBonus UiBonus;
        private GameBonusWin UiBonusWin;
        private GetGameFree UiFree;
        private IconScrollView rollLogic;
        private GameObject GoSideRay;
        private UIPlayerGroup[] players = new UIPlayerGroup[6];
        private long _dataPlayerMoney;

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
            StartCoroutine(StartNetWorking());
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
            for (int i = 0; i < players.Length; i++)
            {
                string side = i < 3 ? "Player_Right" : "Player_Left";
                players[i] = UICommonHelp.FindChildByName(gameObject, "UIStretch/Group/Game_Group/Player_Group/" + side + "/Player_" + i).gameObject.AddComponent<UIPlayerGroup>();
            }
            _dataPlayerMoney = CommonBase.MyUserInfo.iMoney;
            UpDatePlayerInfo();
        }

        IEnumerator StartNetWorking()
        {
            yield return new WaitForSeconds(0.2f);
            GameManager.Instance.GameBase_StartListenData();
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
        /// 滚轴全部停止：结算自己的游戏币
        /// </summary>
        public void ShowAcont()
        {
            HiedSideRayGroup();
            SetMyInfo();
        }

        public void UpDatePlayerInfo()
        {
            List<SUserBaseInfo> others = GameManager.Instance.UserBaseInfo.FindAll(u => u.uiUserID != CommonBase.MyUserInfo.uiUserID);
            for (int i = 0; i < 5; i++)
            {
                players[i].Set(i < others.Count ? Info(others[i], others[i].iMoney) : new PlayerInfo { UserId = -1 });
            }
            SetMyInfo();
        }

        private void SetMyInfo()
        {
            players[5].Set(Info(CommonBase.MyUserInfo, _dataPlayerMoney));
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
