/*
 * Controls one bet area on the table: its three card slots, bet totals, bet button, and the reveal
 * sequence with its card-type icon, win/lose marks and win flash. BetType must be set before
 * InstanceUI runs. InstanceUI looks up the child controls (the bet, win/lose and lucky-tip
 * controls only when BetType is not 0), wires the button and clears the display through InitAllUI.
 * During betting, a button press sends a bet message for this area. At reveal, KaiPai starts
 * IEKaiPai, which waits for the open animation, fills the cards from bytes, plays a type sound and
 * sets the result display.
 */
using UnityEngine;
using System.Collections;
using Common;
using System.Collections.Generic;

namespace _110
{
    public class UIPlayerGroup : MonoBehaviour
    {
        #region 玩家押注区 - 需要外部设置的数据
        /// <summary>
        /// 0 marks a group with no betting controls. ShowTotalBetNum and ShowMyBetNum use controls
        /// that are only looked up when this is not 0, so they must not be called on such a group.
        /// </summary>
        [HideInInspector]
        public int BetType;
        #endregion

        #region 玩家押注区 - 需要赋值控件数据
        /// <summary>
        /// 总押注数额
        /// <summary>
        private UILabel LbTotalBet;

        /// <summary>
        /// 我押注数额
        /// <summary>
        private UILabel LbMyBet;

        /// <summary>
        /// 胜利动画
        /// <summary>
        private Transform TransWinEffect;

        /// <summary>
        /// 押注胜败文字
        /// <summary>
        private UISprite IconWinLose;

        /// <summary>
        /// 押住区背景地图
        /// <summary>
        private GameObject[] GoBlackBoxs = new GameObject[2];

        /// <summary>
        ///胜利闪烁效果
        /// <summary>
        private UISprite[] IconEffectArr = new UISprite[6];

        /// <summary>
        /// 胜负倍数
        ///0 - 赢 , 1 - 输 
        /// <summary>
        private UILabel[] LbWinLose = new UILabel[2];
        #endregion

        #region 玩家押注 - 筹码
        /// <summary>
        /// 押注按钮
        /// <summary>
        private UIButton BtnBetArea;

        /// <summary>
        /// 生成筹码队列
        /// <summary>
        private List<UIGoldAnima> ChouMaObjList = new List<UIGoldAnima>();

        /// <summary>
        /// 筹码中心
        /// <summary>
        private Vector3 Pos_CMCenter = Vector3.zero;
        #endregion
        #region 每门的三张牌
        /// <summary>
        /// 每门设置三张牌 数组
        /// <summary>
        private GameObject[] GoCards = new GameObject[3];
        /// <summary>
        /// 所有动画
        /// <summary>
        private Animation AnimaOpenCard;

        /// <summary>
        /// 每门优先显示牌第一张的X坐标
        /// </summary>
        private float StartCardPositionX;

        /// <summary>
        /// 增值X坐标
        /// </summary>
        private float AddXValue;

        /// <summary>
        /// 开牌图类型
        /// </summary>
        private UISprite IconNiuNiu;
        #endregion

        private GameObject GoLuckyTip;

        private int ChouMaSpriteDepth;

        // Use this for initialization
        void Start()
        {

        }

        /// <summary>
        /// 初始化所有数据
        /// </summary>
        public void InstanceUI()
        {
            // Card slots are found for every group, so InitAllUI, InitCards and the per-card
            // methods work whatever BetType is.
            for (int i = 0; i < 3; i++)
            {
                GoCards[i] = UICommonHelp.FindChildByName(this.gameObject, "Cards/IconCard" + i).gameObject;
            }
            if (BetType != 0)
            {
                LbTotalBet = UICommonHelp.FindChildByName<UILabel>(this.gameObject, "BtnArea/LbTotalBet");
                LbMyBet = UICommonHelp.FindChildByName<UILabel>(this.gameObject, "BtnArea/LbMyBet");
                GoBlackBoxs[0] = UICommonHelp.FindChildByName(this.gameObject, "BtnArea/IconBlackBox").gameObject;
                GoBlackBoxs[1] = UICommonHelp.FindChildByName(this.gameObject, "BtnArea/IconBlackBox1").gameObject;
                BtnBetArea = UICommonHelp.FindChildByName<UIButton>(this.gameObject, "BtnArea");
                TransWinEffect = UICommonHelp.FindChildByName(this.gameObject, "Cards/Win_Flash");
                GoLuckyTip = UICommonHelp.FindChildByName(this.gameObject, "Icon_LuckySign").gameObject;
                for (int i = 0; i < 6; i++)
                {
                    IconEffectArr[i] = UICommonHelp.FindChildByName<UISprite>(this.gameObject, "Cards/Win_Flash/Sprite_" + (i + 1));
                }
                LbWinLose[0] = UICommonHelp.FindChildByName<UILabel>(this.gameObject, "Cards/Label_WinBei");
                LbWinLose[1] = UICommonHelp.FindChildByName<UILabel>(this.gameObject, "Cards/Label_LoseBei");
                IconWinLose = UICommonHelp.FindChildByName<UISprite>(this.gameObject, "Cards/Font_Target");
            }
            AnimaOpenCard = UICommonHelp.FindChildByName<Animation>(this.gameObject, "Cards");
            IconNiuNiu = UICommonHelp.FindChildByName<UISprite>(this.gameObject, "Cards/IconBox/IconNiuNiu");

            // This evaluates to 30. StartCardPositionX records the first card's local x as placed
            // in the scene.
            AddXValue = 150 * 0.2f;
            StartCardPositionX = GoCards[0].transform.localPosition.x;

            if (BtnBetArea != null)
            {
                // EventDelegate.Set replaces any earlier handler, so calling InstanceUI again does
                // not add a second bet handler.
                EventDelegate.Set(BtnBetArea.onClick, OnBtnBetPress);
            }
            InitAllUI();
        }

        /// <summary>
        ///@return null
        ///初始化所有可视化UI
        /// </summary>
        public void InitAllUI()
        {
            for (int i = 0; i < GoCards.Length; i++)
            {
                GoCards[i].SetActive(false);
            }
            if (TransWinEffect != null)
            {
                TransWinEffect.gameObject.SetActive(false);
            }
            if (GoLuckyTip != null)
            {
                GoLuckyTip.SetActive(false);
            }

            // Guarded because these controls exist only for betting groups; the type icon's parent
            // box below is hidden for every group.
            if (BetType != 0)
            {
                LbTotalBet.text = string.Empty;
                LbMyBet.text = string.Empty;
                GoBlackBoxs[0].SetActive(false);
                GoBlackBoxs[1].SetActive(false);
                LbWinLose[0].text = string.Empty;
                LbWinLose[1].text = string.Empty;
                IconWinLose.gameObject.SetActive(false);
            }
            IconNiuNiu.transform.parent.gameObject.SetActive(false);
        }

        /// <summary>
        ///@return null
        /// 重新初始化游戏数据，（一般用在之前没有押注房间，和 发牌动画播放中）
        /// </summary>
        public void ResetPlayerGroup()
        {
            InitAllUI();
        }

        /// <summary>
        /// 按钮下注
        /// </summary>
        private void OnBtnBetPress()
        {
            Debug.Log("开始押注！！！");
            // Bets are accepted only in the betting state, and only when there is a banker who is
            // not the local user. Each press sends one bet for this area's BetType, using the chip
            // value at the currently selected chip index.
            if (GameManager.Instance.CurrentGameState == GAME_STATE.GS_XIAZHU)
            {
                if (GameManager.Instance.ZhuangUser == null)
                {
                    CshapTolLua.ShowLblMsgText("没有庄家，不能下注!");
                    return;
                }
                if (GameManager.Instance.ZhuangUser.uiUserID == CommonBase.MyUserInfo.uiUserID)
                {
                    CshapTolLua.ShowLblMsgText("自己是庄家，不能下注!");
                    return;
                }
                MD_GM_NoteResult victory;
                victory = new MD_GM_NoteResult();
                victory.itype = BetType;
                victory.iNum = GameManager.Instance.ChouMa[GameUIManager.Instance.ChouMaIndex];
                victory.bDeskStation = (byte)CommonBase.MyUserInfo.iDeskStation;
                GameManager.Instance.SendGameData(victory, 2000180, (int)GAME_MSG_TYPE.GM_SUB_NOTERESULT);
            }
        }

        /// <summary>
        /// 显示总押注
        /// </summary>
        public void ShowTotalBetNum(long totalBetNum)
        {
            // Zero or negative totals clear the label and hide its background box.
            if (totalBetNum > 0)
            {
                LbTotalBet.text = GameUIManager.Instance.GetNoteStr(totalBetNum) + string.Empty;
                GoBlackBoxs[0].SetActive(true);
            }
            else
            {
                GoBlackBoxs[0].SetActive(false);
                LbTotalBet.text = string.Empty;
            }
        }

        /// <summary>
        /// 显示自己押注
        /// </summary>
        public void ShowMyBetNum(long myBetNum)
        {
            if (myBetNum > 0)
            {
                LbMyBet.text = GameUIManager.Instance.GetNoteStr(myBetNum) + string.Empty;
                GoBlackBoxs[1].SetActive(true);
            }
            else
            {
                GoBlackBoxs[1].SetActive(false);
                LbMyBet.text = string.Empty;
            }
        }

        /// <summary>
        /// 显示或隐藏牌
        /// </summary>
        public void ShowOrHideAllCards(bool isShow)
        {
            for (int i = 0; i < GoCards.Length; i++)
            {
                GoCards[i].SetActive(isShow);
            }
        }

        /// <summary>
        /// 显示所有卡牌数据 - 设置正确的牌显示
        /// </summary>
        /// <param name="cardData">显示3张牌的值</param>
        public void InitCards(byte[] cardData)
        {
            // Null or empty input leaves the cards unchanged. Each byte fills the slot with the
            // same index, so more than three bytes would run past GoCards. SetCardSprite also
            // clears CardIsUp but does not activate a hidden slot.
            if (cardData != null && cardData.Length > 0)
            {
                for (int i = 0; i < cardData.Length; i++)
                {
                    UICard card = GoCards[i].GetComponent<UICard>();
                    card.CardData = cardData[i];
                    card.SetCardSprite();
                }
            }
        }
        
        /// <summary>
        /// 获取UICard上的牌面数据
        /// </summary>
        /// <param name="cardIndex">第几张牌</param>
        /// <returns>卡牌数据</returns>
        public byte GetCardData(int cardIndex)
        {
            // Returns the stored byte, which may not match what is shown while the slot displays
            // the back sprite.
            return GoCards[cardIndex].GetComponent<UICard>().CardData;
        }
        /// <summary>
        /// 隐藏卡牌
        /// </summary>
        /// <param name="cardIndex">第几张牌</param>
        public void HideCards(int cardIndex)
        {
            GoCards[cardIndex].SetActive(false);
        }

        /// <summary>
        /// 显示卡牌开关
        /// </summary>
        public void ShowCards(int cardIndex, bool isBackCard)
        {
            GoCards[cardIndex].SetActive(true);
            if (isBackCard)
            {
                // The back sprite leaves CardData untouched, so a later SetCardSprite shows the
                // stored face.
                GoCards[cardIndex].GetComponent<UICard>().SetBackCardSprite();
            }
            else
            {
                GoCards[cardIndex].GetComponent<UICard>().SetCardSprite();
            }
        }

        /// <summary>
        /// 开牌对应声音
        /// </summary>
        /// <param name="cardType">播放什么声音</param>
        public void PlayKaiPaiSound(int cardType)
        {
            string strSoundName = string.Empty;

            // Unknown types are logged and play nothing. Types 0 and 1 build no sound name; any
            // other type, for example 5, plays "cardType5".
            if (System.Enum.IsDefined(typeof(JinHuaCardTypes), cardType))  //判断是否存在该柚举
            {
                if (cardType != 0 && cardType != 1)
                {
                    strSoundName = "cardType" + cardType;
                }
            }
            else
            {
                Debug.LogError("开牌相应数据错误！  cardType:" + cardType);
                return;
            }
            EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams(strSoundName));
        }

        /// <summary>
        /// 开牌动画，并显示牌数据与类型
        /// <param name="bCard">3张卡牌的值 </param>
        /// <param name="isWinOrLose">true 表示输，false 表示赢</param>
        /// <param name="isPlayKaiPaiAni">播放开牌动画 </param>
        /// </summary>
        public void KaiPai(byte[] bCard, int cardType, int zhuangCardType,bool isPlayKaiPaiAni, bool isWinOrLose = false)
        {
            if (isPlayKaiPaiAni)
            {
                // Plays the Animation's default clip. IEKaiPai waits that clip's length before
                // touching the cards, so the faces appear after the open animation.
                AnimaOpenCard.Play();
            }
            StartCoroutine(IEKaiPai(bCard, cardType, zhuangCardType, isPlayKaiPaiAni, isWinOrLose));
        }

        /// <summary>
        /// 开牌动画 协程，
        /// </summary>
        /// <returns></returns>
        IEnumerator IEKaiPai(byte[] bCard, int cardType,int zhuangCardType, bool isPlayKaiPaiAni, bool isWinOrLose)
        {
            if (isPlayKaiPaiAni)
            {
                yield return new WaitForSeconds(AnimaOpenCard.clip.length);
            }

            // InitCards sets the faces here, but the slots only become visible through
            // ShowOrHideAllCards in the valid-type branch below.
            InitCards(bCard);
            for (int i = 0; i < GoCards.Length; i++)
            {
                UICard card = GoCards[i].GetComponent<UICard>();
                // The cards are drawn from the new data set by InitCards above.
                card.SetCardSprite(); //卡牌赋值
            }
            if (isPlayKaiPaiAni)
            {
                yield return new WaitForSeconds(0.2f);
                // Without the animation, the cards are set at once and no type sound plays.
                PlayKaiPaiSound(cardType);  //开牌声音
            }

            string SpriteName = string.Empty;
            // For a type outside JinHuaCardTypes, the error is logged and the type box is left as
            // it was, but the win/lose display below still runs.
            if (!System.Enum.IsDefined(typeof(JinHuaCardTypes), cardType))  //判断是否存在该柚举
            {
                Debug.LogError("开牌相应数据错误！  cardType:" + cardType);
            }
            else
            {
                if (cardType != 0 && cardType != 1)
                {
                    // Type icons are numbered from 0 starting at type 2: cardType 4 gives
                    // "txt_game_2". Types 0 and 1 get no icon name.
                    SpriteName = "txt_game_" + (cardType - 2);
                }
                InitCards(bCard);
                ShowOrHideAllCards(true);
                IconNiuNiu.transform.parent.gameObject.SetActive(true);
                //赋值开牌类型
                IconNiuNiu.spriteName = SpriteName;
            }
            if (BetType != 0)
            {
                IconWinLose.gameObject.SetActive(true);
                // true means this area lost, so the lose label shows the banker type's multiplier.
                // false means it won: it shows its own multiplier and starts the win flash, so
                // cardType 6 shows "x4".
                if (isWinOrLose)
                {
                    IconWinLose.spriteName = "txt_Game_fu";
                    LbWinLose[0].text = string.Empty;
                    LbWinLose[1].text = "x" + GetAearBet(zhuangCardType);
                }
                else
                {
                    IconWinLose.spriteName = "txt_Game_sheng";
                    LbWinLose[0].text = "x" + GetAearBet(cardType);
                    LbWinLose[1].text = string.Empty;
                    PlayWinEffect();
                }
            }
            // After 8 s, only a win clears its flash. Win_Flash itself stays active until
            // InitAllUI.
            yield return new WaitForSeconds(8f);
            if (!isWinOrLose)
            {
                ReSetWinEffect(); //重置效果
            }
        }

        /// <summary>
        ///  获取倍数
        /// </summary>
        /// <param name="cardType"></param>
        /// <returns></returns>
        private int GetAearBet(int cardType)
        {
            // Types 2 and 3 give 1; from type 4 up, the multiplier is cardType - 2, so type 5
            // gives 3.
            if (cardType == 2 || cardType == 3)
            {
                return 1;
            }
            return cardType - 2;
        }
        /// <summary>
        /// 声音 - 丢筹码 声音
        /// </summary>
        public void PlayHumanSound()
        {
            EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("chouma"));
        }

        public void LuckyNote()
        {
            // GoLuckyTip is only looked up for betting groups, hence the null check.
            if (GoLuckyTip != null)
            {
                GoLuckyTip.SetActive(true);
            }
        }
        /// <summary>
        ///  开奖的效果
        /// </summary>
        public void PlayWinEffect()
        {
            if (TransWinEffect != null)
            {
                TransWinEffect.gameObject.SetActive(true);
            }
        }
        public void ReSetWinEffect()
        {
            if (TransWinEffect != null)
            {
                for (int i = 0; i < 6; i++)
                {
                    // Fades the flash by setting alpha instead of deactivating it, so
                    // TransWinEffect stays active.
                    IconEffectArr[i].alpha = 0;
                }
            }
        }
    }

}
