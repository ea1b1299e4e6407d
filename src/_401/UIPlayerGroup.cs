/*
 * Drives one betting area of the table: five card slots, each with a front object and a separate
 * back object, plus the total and personal bet labels, the lucky and win markers, and the
 * card-type sprite. InstanceUI must be called first; it looks up the children, binds the area
 * button and resets everything through InitAllUI. Area 0 is treated as the banker's area and has
 * no bet labels, button, lucky tip or win effect, so those fields stay null and later code guards
 * them by BetType or a null check. Pressing the area during the betting state sends a bet request.
 * KaiPai runs the card-opening sequence as a coroutine that writes the card values, optionally
 * animates, then shows the fronts and the card-type sprite.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using EnumUtils;
using Common;

namespace _401
{
    //玩家下注区域
    public class UIPlayerGroup : MonoBehaviour
    {
        //总下注筹码
        private UILabel LbTotalBet;
        //我的下注筹码
        private UILabel LbMyBet;
        //下注区域的牌
        private GameObject[] GoCards = new GameObject[5];
        //下注区域的牌背面
        private GameObject[] GoCardsBack = new GameObject[5];
        //赢了后的光效
        public GameObject GoWinEffect;
        //下注区域触发按钮
        private UIButton BtnBetArea;
        //开牌的动画
        private Animation AnimaOpenCard;
        //开牌的x轴起始位置
        private float StartCardPositionX;
        //下一张牌x轴增加的值
        private float AddXValue;
        //牛牛的标识位置
        private UISprite IconNiuNiu;
        //幸运下注的标识图片
        private GameObject GoLuckyTip;
        //筹码动画集合
        private List<UIGoldAnima> ChouMaObjList = new List<UIGoldAnima>();

        //筹码动画中间的值
        private Vector3 Pos_CMCenter = Vector3.zero;

        //筹码图片的层级关系
        private int ChouMaSpriteDepth;

        /// <summary>
        /// 区域类型
        /// </summary>
        [HideInInspector]
        public int BetType;

        #region Unity生命周期

        void Start()
        {
        }


        /// <summary>
        /// 由UIChip实例化
        /// </summary>
        public void InstanceUI()
        {
            for (int i = 0; i < 5; i++)
            {
                GoCards[i] =
                       UICommonHelp.FindChildByName(gameObject, "Cards/IconCard" + i).gameObject;
                GoCardsBack[i] =
                       UICommonHelp.FindChildByName(gameObject, "Cards/IconCard" + i + "_0").gameObject;
            }

            // For area 0 these five fields are not looked up and stay null (GoWinEffect keeps any
            // Inspector value), so BetType must be assigned before InstanceUI runs.
            if (BetType != 0) //客户端特殊处理庄家的区域
            {
                LbTotalBet =
                       UICommonHelp.FindChildByName<UILabel>(gameObject, "BtnArea/LbTotalBet");
                LbMyBet =
                       UICommonHelp.FindChildByName<UILabel>(gameObject, "BtnArea/LbMyBet");
                BtnBetArea =
                    UICommonHelp.FindChildByName<UIButton>(gameObject, "BtnArea");
                GoLuckyTip =
                    UICommonHelp.FindChildByName(gameObject, "Icon_LuckySign").gameObject;
                GoWinEffect =
                    UICommonHelp.FindChildByName(gameObject, "Cards/Win_Flash").gameObject;
            }

            AnimaOpenCard =
                UICommonHelp.FindChildByName<Animation>(gameObject, "Cards");

            IconNiuNiu =
                UICommonHelp.FindChildByName<UISprite>(gameObject, "Cards/IconNiuNiu");

            AddXValue = 30;
            StartCardPositionX = GoCards[0].transform.localPosition.x;

            if (BtnBetArea != null)
            {
                // EventDelegate.Set replaces any earlier click handlers rather than adding one, so
                // the area triggers only OnBtnBetPress.
                EventDelegate.Set(BtnBetArea.onClick, new EventDelegate.Callback(OnBtnBetPress));
            }

            InitAllUI();
        }

        public void InitAllUI()
        {
            // Relies on InstanceUI having filled both card arrays; on a fresh instance the slots
            // are still null.
            for (int i = 0; i < GoCards.Length; i++)
            {
                GoCards[i].SetActive(false);
                GoCardsBack[i].SetActive(false);
            }

            if (GoWinEffect != null)
            {
                GoWinEffect.SetActive(false);
            }
            if (GoLuckyTip != null)
            {
                GoLuckyTip.SetActive(false);
            }

            // Only non-banker areas have bet labels to clear.
            if (BetType != 0)
            {
                LbTotalBet.text = string.Empty;
                LbMyBet.text = string.Empty;
            }
            IconNiuNiu.gameObject.SetActive(false);

        }

        /// <summary>
        /// 再来一次后重置当前区域
        /// </summary>
        public void ResetPlayerGroup()
        {
            //重置所有UI
            InitAllUI();
        }

        /// <summary>
        /// 下注区域按钮按下的事件
        /// </summary>
        private void OnBtnBetPress()
        {
            // Presses outside the betting state are ignored without any message.
            if (GameManager.Instance.CurrentGameState == GAME_STATE.GS_XIAZHU)
            {
                //检查下注金币下限
                if (GameManager.Instance.iLowNoteLimit > 0)
                {
                    // With a positive lower limit, a player holding less money is refused
                    // silently; a limit of zero or less disables the check.
                    if (CommonBase.MyUserInfo.iMoney < GameManager.Instance.iLowNoteLimit)
                    {
                        return;
                    }
                }
                // Refused with an on-screen message when no banker is seated, or when the local
                // player is the banker.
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
                //向逻辑服务器发送按下的下注请求
                MD_GM_NoteResult noteData = new MD_GM_NoteResult();
                noteData.itype = BetType;
                // The bet amount is the chip value at the index currently selected in
                // GameUIManager. Nothing on screen changes here; the labels only update when
                // ShowTotalBetNum and ShowMyBetNum are called.
                noteData.iNum = GameManager.Instance.ChouMa[GameUIManager.Instance.ChouMaIndex];
                noteData.bDeskStation = (byte)CommonBase.MyUserInfo.iDeskStation;
                GameManager.Instance.SendGameData<MD_GM_NoteResult>(noteData, 2000180, (int)GAME_MSG_TYPE.GM_SUB_NOTERESULT);
            }
        }

        /// <summary>
        /// 累存总下注筹码
        /// </summary>
        /// <param name="totalBetNum"></param>
        public void ShowTotalBetNum(long totalBetNum)
        {
            // Totals of zero or less clear the label instead of showing 0. LbTotalBet is null for
            // area 0, so this only works on the other areas.
            if (totalBetNum > 0)
            {
                LbTotalBet.text = GameUIManager.Instance.GetNoteStr(totalBetNum);
            }
            else
            {
                LbTotalBet.text = string.Empty;
            }
        }
        /// <summary>
        /// 累存玩家下注筹码
        /// </summary>
        /// <param name="myBetNum"></param>
        public void ShowMyBetNum(long myBetNum)
        {
            // Same rule as the total: zero or less clears the label.
            if (myBetNum > 0)
            {
                LbMyBet.text = GameUIManager.Instance.GetNoteStr(myBetNum);
            }
            else
            {
                LbMyBet.text = string.Empty;
            }
        }

       
        #region 开牌的动画

        /// <summary>
        /// 显示/隐藏 牌的正面 
        /// </summary>
        /// <param name="isShow"> false:隐藏 true:显示 </param>
        public void ShowOrHideAllCards(bool isShow)
        {
            // Backs are always hidden here, whether the fronts are shown or hidden.
            for (int i = 0; i < GoCards.Length; i++)
            {
                GoCards[i].SetActive(isShow);
                GoCardsBack[i].SetActive(false);
            }
        }

        /// <summary>
        /// 初始化下注区域的牌型-牌值
        /// </summary>
        public void InitCards(byte[] cardData)
        {
            //初始化牌
            InitCards(cardData, 0);

        }

        public void InitCards(byte[] cardData, int startIndex)
        {
            // Fills the slots from startIndex onward. For example, a two-byte array with
            // startIndex 3 sets slots 3 and 4 from cardData[0] and cardData[1]. Other slots are
            // untouched, and startIndex plus the array length above 5 throws
            // IndexOutOfRangeException.
            for (int i = startIndex; i < cardData.Length + startIndex; i++)
            {
                UICard uiCard = GoCards[i].GetComponent<UICard>();
                uiCard.CardData = cardData[i - startIndex];
                // Only the sprite changes; whether the card is visible is set separately.
                uiCard.SetCardSprite();
            }
        }

        /// <summary>
        /// 得到指定索引的牌值 
        /// </summary>
        /// <param name="cardIndex"> 牌索引 </param>
        /// <returns> 返回指定牌值 </returns>
        public byte GetCardData(int cardIndex)
        {
            return GoCards[cardIndex].GetComponent<UICard>().CardData;
        }

        /// <summary>
        /// 隐藏指定索引的牌
        /// </summary>
        /// <param name="cardIndex"> 牌索引值 </param>
        public void HideCards(int cardIndex)
        {
            GoCards[cardIndex].SetActive(false);
        }

        /// <summary>
        /// 展示正/反面牌
        /// </summary>
        /// <param name="isBackCard"> true:反面牌 false:正面牌 </param>
        /// <param name="cardIndex"> 牌索引值 </param>
        public void ShowCards(int cardIndex, bool isBackCard)
        {
            GoCards[cardIndex].SetActive(true);
            GoCardsBack[cardIndex].SetActive(false);
            if (isBackCard)
            {
                // The back face is drawn on the front object itself, so the separate back object
                // is hidden either way.
                GoCards[cardIndex].GetComponent<UICard>().SetBackCardSprite();
            }
            else
            {
                GoCards[cardIndex].GetComponent<UICard>().SetCardSprite();
            }
        }

        /// <summary>
        /// 播放开牌时的语音
        /// </summary>
        /// <param name="cardType"> 牌型 </param>
        public void PlayKaiPaiSound(int cardType)
        {
            string soundID = string.Empty;

            // Values not defined in NiuCardTypes are logged and play nothing. Defined values map
            // to "nn" plus the number, e.g. 3 gives "nn3", except 0 and -1, which both give "nn0".
            if (System.Enum.IsDefined(typeof(NiuCardTypes), cardType))
            {
                //牛牛类型为0的类型为“没牛” 
                if (cardType != 0 && cardType != -1)
                    soundID = "nn" + cardType;
                else
                    soundID = "nn0";
            }
            else
            {
                Debug.LogError("开牌相应数据错误！  cardType:" + cardType);
                return;
            }

            // Only the clip name is sent, so the sound plays once without looping.
            EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE,
                    new EventParams(new object[] { soundID }));
        }

        /// <summary>
        /// 开牌的方法对外提供
        /// </summary>
        public void KaiPai(byte[] bCardNt, byte[] bCardPoint, byte[] bCard, int cardType, bool isPlayKaiPaiAni)
        {
            // The coroutine belongs to this component, so deactivating the area's GameObject stops
            // it partway.
            StartCoroutine(IEKaiPai(bCardNt, bCardPoint, bCard, cardType, isPlayKaiPaiAni));
        }

        /// <summary>
        /// 开排动画的携程
        /// </summary>
        /// <returns></returns>
        private IEnumerator IEKaiPai(byte[] bCardNt, byte[] bCardPoint, byte[] bCard, int cardType, bool isPlayKaiPaiAni)
        {
            //先统一把牌背面显示出来，然后再播放动画
            for (int i = 0; i < GoCards.Length; i++)  //卡反转的动画
            {
                // Backs cover the fronts before the new card values are written below, so the
                // values are never seen changing.
                GoCardsBack[i].SetActive(true);
            }

            // Types 0 and -1 play "KaiPai 1"; all other types play "KaiPai_2".
            if (isPlayKaiPaiAni) //判断是否需要播放动画
            {
                //如果“没牛”
                if (cardType == 0 || cardType == -1)
                {
                    //没牛的开牌动画时间
                    AnimaOpenCard.Play("KaiPai 1");
                }
                else
                {
                    //有牛的开牌动画时间
                    AnimaOpenCard.Play("KaiPai_2");
                }
            }

            //初始化收到的开牌数据
            if (cardType == 0 || cardType == -1)
            {
                // Without a bull the card bytes are used as given, filling as many slots as bCard
                // has entries.
                InitCards(bCard);
            }
            else
            {
                //构建5张卡片数据就行
                byte[] NCard = new byte[5];
                // With a bull the five slots are built from the first three bytes of bCardNt and
                // the first two of bCardPoint, e.g. {a,b,c} and {d,e} give {a,b,c,d,e}; shorter
                // arrays throw.
                for (int i = 0; i < 5; i++)
                {
                    if (i < 3)
                    {
                        NCard[i] = bCardNt[i];
                    }
                    else
                    {
                        NCard[i] = bCardPoint[i - 3];
                    }
                }
                InitCards(NCard);
            }

            if (isPlayKaiPaiAni)
            {
                // Waits for the length of the Animation's default clip, then plays the type sound
                // and hides the backs. Without the animation there is no wait and no sound, and
                // the backs stay up until ShowOrHideAllCards below.
                yield return new WaitForSeconds(AnimaOpenCard.clip.length);

                //播放开牌的声音
                PlayKaiPaiSound(cardType);
                for (int i = 0; i < GoCards.Length; i++)  //卡反转的动画
                {
                    GoCardsBack[i].SetActive(false);
                }
            }

            #region 显示输赢信息

            string SpriteName = string.Empty;

            // Defined types show the fronts and set the sprite to "txt_game_" plus the type, with
            // -1 using "txt_game_0". An undefined type is logged and the coroutine ends with the
            // card backs still showing.
            if (System.Enum.IsDefined(typeof(NiuCardTypes), cardType))
            {
                if (cardType != -1) SpriteName = "txt_game_" + cardType;
                else SpriteName = "txt_game_0";

                ShowOrHideAllCards(true);

                IconNiuNiu.gameObject.SetActive(true);

                IconNiuNiu.spriteName = SpriteName;
            }
            else
            {
                Debug.LogError("开牌相应数据错误！  cardType:" + cardType);
                yield break;
            }


            #endregion
        }
        #endregion

        /// <summary>
        /// 筹码移动的声音
        /// </summary>
        public void PlayHumanSound()
        {
            // Raises the "chouma" effect once, without looping.
            EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE,
                    new EventParams(new object[] { "chouma" }));
        }

        /// <summary>
        /// The lucky marker is shown here and hidden again only by InitAllUI.
        /// </summary>
        public void LuckyNote()
        {
            if (GoLuckyTip != null)
            {
                GoLuckyTip.SetActive(true);
            }
        }

        /// <summary>
        /// 播放赢牌特效
        /// </summary>
        public void PlayWinEffect()
        {
            // Area 0 never shows a win effect.
            if (BetType != 0)
            {
                GoWinEffect.SetActive(true);
            }
        }

        #endregion

    }
}
