/*
 * Runs one seat's panel: name and coins, head and frame, the ready, banker and bid markers, bet
 * chips, a draining turn ring, five card slots with card-back overlays, and the round result.
 * Awake finds every child by path and then hides everything. ResetPlayerGroup loads a user, and
 * ResetReadyPlayerGroup clears a finished round. InitCards lays cards out from StartCardPosition
 * and AddXValue, and KaiPai starts the reveal coroutine that plays the flip animation, shows the
 * hand-type badge and speaks the type. userMoney is the seat's local coin figure; UpDatePool and
 * ShowWinLost change it, and ShowNickNameOrMoney writes it to the label.
 */
using UnityEngine;
using System.Collections;
using Common;
using System;
using System.Collections.Generic;

namespace _102
{
    /// <summary>
    /// 玩家的UI组
    /// </summary>
    public class UIPlayerGroup : MonoBehaviour
    {
        private UILabel LbNickName;              //玩家昵称
        private UILabel LbMoney;                 //玩家金币数
        private UILabel LbZhuMa1;                //玩家游戏中jb数
        private UILabel LbZhuMa2;                //使用此例玩家游戏中jb数
        private UILabel LbWinScore;              //赢的金币数
        private UILabel LbLossScore;             //输的金币数
        private UISprite IconQiangZhuangTishi;   //抢庄提示图标
        private UISprite IconReady;              //准备提示图标
        private UISprite IconNiuNiuTishi;        //牛牛提示图标
        private UISprite IconLossOrWinBack;      //游戏结束后赢或输的背景图
        private Animation AniOpenCard;           //游戏结束后的动画控制
        private UISprite ImHead;                 //玩家头像图标
        private UISprite IconTime;               //游戏倒计时图标
        private GameObject GoZhuang;             //庄家提示图标
        private GameObject GoGodeB;              //游戏中下注的JB值控制的组
        private TweenPosition TpGode;            //游戏筹码移动控制器
        private long userMoney;                  //服务器下发的金币数
        private int userbID;
        private string userName = string.Empty;
        private float allTime;                   //游戏总时间
        private int userbBoy = 1;                //用户性别，1男，0女

        /// <summary>
        /// Face-card slots. Each slot must carry a UICard, because InitCards, SetIsCanHit and
        /// SetCardNtUp fetch it.
        /// </summary>
        private GameObject[] IconCardGroup = new GameObject[5];                 //用户5张牛牛牌的组
        private GameObject[] GoCardBackGroup = new GameObject[5];               //用户玩家牌背的组
        /// <summary>
        /// Both position arrays are filled from the card-back objects' starting local positions.
        /// ResetReadyPlayerGroup uses them to return both sets of slots.
        /// </summary>
        private Vector3[] VecCardPos = new Vector3[5];                          //牌正面的位置数组
        private Vector3[] VecCardBackPos = new Vector3[5];                      //牌背面的位置数组
        /// <summary>
        /// 0 marks this client's own seat. It selects the KaiPai_0 animations and locks card clicks
        /// after a reveal.
        /// </summary>
        public int IsMyselfGroup = -1;                                          //是不是我自己的组
        public Vector2 StartCardPosition = new Vector2();                       //牛牛牌的起始位置
        /// <summary>
        /// Horizontal step between slots: slot i sits at the start x plus i * AddXValue.
        /// </summary>
        public float AddXValue;                                                 //牌与牌之间的间隙值
        protected UISprite ImHeadBorder;                                               

        /// <summary>
        /// InitUi must run first, because HideAllUI uses the references it fills in.
        /// </summary>
        void Awake()
        {
            InitUi();
            HideAllUI();
        }
        /// <summary>
        /// 初始化UI
        /// </summary>
        void InitUi()
        {
            LbMoney = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "BgPlayer/LbMoney");
            LbNickName = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "BgPlayer/LbName");
            LbZhuMa1 = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "BgPlayer/GoGodeB/LbZhuMa");
            LbZhuMa2 = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "GoChouMa/Label_Coin");
            LbWinScore = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "GoLossOrWin/JS_Group/LbWinScore");
            LbLossScore = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "GoLossOrWin/JS_Group/LbLossScore");
            AniOpenCard = UICommonHelp.FindChildByName<Animation>(transform.gameObject, "CardItems");

            // Five slots named IconCard0 to IconCard4, each with a back overlay named
            // IconCard{i}_0.
            for (int i = 0; i < 5; i++)
            {
                IconCardGroup[i] = UICommonHelp.FindChildByName(transform.gameObject, "CardItems/IconCard" + i).gameObject;
                GoCardBackGroup[i] = UICommonHelp.FindChildByName(transform.gameObject, "CardItems/IconCard" + i + "_0").gameObject;
                VecCardPos[i] = GoCardBackGroup[i].transform.localPosition;
                VecCardBackPos[i] = GoCardBackGroup[i].transform.localPosition;
            }

            IconQiangZhuangTishi = UICommonHelp.FindChildByName<UISprite>(transform.gameObject, "IconHeadBox/IconQiangZhuang");
            IconReady = UICommonHelp.FindChildByName<UISprite>(transform.gameObject, "IconHeadBox/IconReady");
            IconNiuNiuTishi = UICommonHelp.FindChildByName<UISprite>(transform.gameObject, "CardItems/IconNiuNiu");
            IconLossOrWinBack = UICommonHelp.FindChildByName<UISprite>(transform.gameObject, "GoLossOrWin/JS_Group/IconLossOrWinBack");
            IconTime = UICommonHelp.FindChildByName<UISprite>(transform.gameObject, "IconHeadBox/Time");
            ImHead = UICommonHelp.FindChildByName<UISprite>(transform.gameObject, "IconHeadBox/ImHead");
            ImHeadBorder = UICommonHelp.FindChildByName<UISprite>(transform.gameObject, "HeadBorder");
            GoZhuang = UICommonHelp.FindChildByName(transform.gameObject, "IconHeadBox/IconZhuang").gameObject;
            TpGode = UICommonHelp.FindChildByName<TweenPosition>(transform.gameObject, "GoChouMa");
            GoGodeB = UICommonHelp.FindChildByName(transform.gameObject, "BgPlayer/GoGodeB").gameObject;

        }

        /// <summary>
        /// 设置所有UI都隐藏
        /// </summary>
        private void HideAllUI()
        {
            GoGodeB.SetActive(false);
            TpGode.gameObject.SetActive(false);
            IconNiuNiuTishi.gameObject.SetActive(false);
            GoZhuang.SetActive(false);
            IconReady.gameObject.SetActive(false);
            IconQiangZhuangTishi.gameObject.SetActive(false);
            LbWinScore.gameObject.SetActive(false);
            LbLossScore.gameObject.SetActive(false);
            IconLossOrWinBack.gameObject.SetActive(false);
            ShowOrHideAllCards(false);
        }

        /// <summary>
        /// Drains the turn ring while it has fill left. With allTime 15, about 1/15 of the ring is
        /// removed per second.
        /// </summary>
        private void FixedUpdate()
        {
            if (IconTime.fillAmount > 0)
                IconTime.fillAmount -= Time.deltaTime * 1 / allTime;
        }

        /// <summary>
        /// fTime is the starting fill, from 0 to 1. With the default of 0 the ring stays empty,
        /// because FixedUpdate only drains a positive fill.
        /// </summary>
        public void SetStartTime(float iAllTime, float fTime = 0)
        {
            allTime = iAllTime;
            IconTime.fillAmount = fTime;
        }

        /// <summary>
        /// 显示或隐藏所有牌
        /// </summary>
        public void ShowOrHideAllCards(bool isShow)
        {
            for (int i = 0; i < IconCardGroup.Length; i++)
            {
                IconCardGroup[i].SetActive(isShow);
            }
        }

        /// <summary>
        /// 重置玩家UI
        /// </summary>
       public void ResetPlayerGroup(SUserBaseInfo userInfo)
        {
            // Cached so that later money updates, the name label and voice selection do not need
            // the info object again.
            userMoney = userInfo.iMoney;
            userbBoy = userInfo.bBoy;
            userName = userInfo.szNickName;
            userbID = userInfo.uiUserID;
            HideAllUI();
            UpdateHead(userInfo.iImageNO, userInfo.iPhotoFrame);
            ShowNickNameOrMoney();
        }

       public int GetUserId()
       {
           return userbID;
       }


        /// <summary>
        /// 播放筹码动画
        /// </summary>
        public void PlayChouMaAnimation(long ChouMa)
        {
            // Shows the bet group and writes the same formatted amount to both labels. ShowChouMa
            // writes the labels without changing what is visible.
            GoGodeB.SetActive(true);
            LbZhuMa1.text = GameBase.ParseValue(ChouMa);

            LbZhuMa2.text = GameBase.ParseValue(ChouMa);

        }
        /// <summary>
        /// 直接显示辙码值
        /// </summary>
        public void ShowChouMa(long ChouMa)
        {
            LbZhuMa1.text = GameBase.ParseValue(ChouMa);

            LbZhuMa2.text = GameBase.ParseValue(ChouMa);

        }
        /// <summary>
        /// 重置玩家开始游戏UI
        /// </summary>
        public void ResetReadyPlayerGroup()
        {
            // Hides the backs and restores both sets of slots to the positions and scale captured
            // in InitUi, undoing any movement from the previous round.
            for (int i = 0; i < IconCardGroup.Length; i++)
            {
                GoCardBackGroup[i].SetActive(false);
                IconCardGroup[i].transform.localPosition = VecCardPos[i];
                GoCardBackGroup[i].transform.localPosition = VecCardBackPos[i];
                GoCardBackGroup[i].transform.localScale = Vector3.one;
            }

            GoZhuang.SetActive(false);
            ShowOrHideAllCards(false);
            IconNiuNiuTishi.gameObject.SetActive(false);
            LbWinScore.gameObject.SetActive(false);
            LbLossScore.gameObject.SetActive(false);
            IconLossOrWinBack.gameObject.SetActive(false);
        }
        /// <summary>
        /// 中间有人中奖池减少更新界面
        /// </summary>
        /// <param name="iMoney"></param>
        public void UpDatePool(uint iMoney)
        {
            // Adds the amount to the cached coins and redraws the label; the uint is widened into
            // the long sum.
            userMoney += iMoney;
            ShowNickNameOrMoney();
        }
        /// <summary>
        /// 显示昵称与金币
        /// </summary>
        public void ShowNickNameOrMoney()
        {
            LbNickName.text = userName;
            LbMoney.text = GameBase.ParseValue(userMoney);
        }

        public void ShowOrHideReadyTishi(bool isVisible)
        {
            IconReady.gameObject.SetActive(isVisible);
        }



        /// <summary>
        /// 根据传入的服务端牌型数组显示给玩家方牌
        /// </summary>
        public void InitCards(byte[] cardData)
        {
            // Lays out the hand from slot 0, starting at the seat's configured start x.
            InitCards(cardData,0, StartCardPosition.x);
        }

        /// <summary>
        /// 设置牌是否可以摸起
        /// </summary>
        public void SetIsCanHit(bool isCanHit)
        { 
           for (int i = 0; i < IconCardGroup.Length; i++)
            {
                IconCardGroup[i].GetComponent<UICard>().IsCanHit = isCanHit;
            }
        }

        /// <summary>
        /// 显示4个人的牌
        /// </summary>
        public void InitCards(byte[] cardData, int startIndex, float startPosition)
        {

            // Fills slots startIndex to startIndex + length - 1, so startIndex plus the array
            // length must not exceed 5. The x position uses the slot index, not the array index:
            // with startPosition -72, AddXValue 30 and startIndex 2, the first card lands in slot
            // 2 at x = -12. The y baseline comes from StartCardPosition.y, not from a parameter.
            for (int i = startIndex; i < cardData.Length + startIndex; i++)
            {
                IconCardGroup[i].transform.localPosition = new Vector3(startPosition + i * AddXValue, IconCardGroup[i].transform.localPosition.y, IconCardGroup[i].transform.localPosition.z);

                UICard card = IconCardGroup[i].GetComponent<UICard>();
                card.CardData = cardData[i-startIndex];
                card.SetCardSprite();
                // The baseline must be set before ResetCardYPosition, which moves the card onto
                // it.
                card.CardStartYPosition = StartCardPosition.y;
                card.ResetCardYPosition();
            }
        }

        public byte GetCardData(int cardIndex)
        {
            return IconCardGroup[cardIndex].GetComponent<UICard>().CardData;
        }

        public void HideCards(int cardIndex)
        {
            IconCardGroup[cardIndex].SetActive(false);
        }

        /// <summary>
        /// Activates the slot and redraws its face from the CardData it already holds.
        /// SetCardSprite also clears the raised flag without moving the card.
        /// </summary>
        public void ShowCards(int cardIndex,bool isBackCard)
        {
            IconCardGroup[cardIndex].SetActive(true);
            IconCardGroup[cardIndex].GetComponent<UICard>().SetCardSprite();
        }



        /// <summary>
        /// 设置庄家5张牌是抬起的,没有抬起的为背面
        /// </summary>
        public void SetCardNtUp(byte[] bCardUps)
        {
            // Null or empty input leaves every card where it is.
            if (bCardUps == null || bCardUps.Length <= 0)
                return;

            // Working copy of the slots. A slot is removed once it has been raised, so it cannot
            // match again.
            List<GameObject> tempList = new List<GameObject>(IconCardGroup);
            for (int i = 0; i < tempList.Count; i++)
            {
                UICard card = tempList[i].GetComponent<UICard>();
                card.ResetCardYPosition();
            }

            // Raises the first remaining slot that holds each value. Duplicate values raise
            // different slots, and a value not found in the hand is skipped. For example, values
            // {5, 5} with two slots holding 5 raise both slots.
            for (int j = 0; j < bCardUps.Length; j++)
            {
                byte cardData = bCardUps[j];
                GameObject tempCard = null;
                for (int i = 0; i < tempList.Count; i++)
                {
                    UICard card = tempList[i].GetComponent<UICard>();
                    if (card.CardData == cardData)
                    {
                        tempCard = tempList[i];
                        card.SetCardUp();
                        break;
                    }
                }
                if (tempCard != null)
                {
                    tempList.Remove(tempCard);
                }
            }
        }


        /// <summary>
        /// 播放开牌时的语音
        /// </summary>
        public void PlayKaiPaiSound(int cardType)
        {
            string clipName = string.Empty;
            // Only values defined in the hand-type enum are spoken. Type 0 uses the "wuniu" clip
            // and other types use "nn" plus the number, so type 3 for a seat with userbBoy 1 plays
            // "Game/man/man_nn3".
            if (System.Enum.IsDefined(typeof(EnumUtils.NiuCardTypes), cardType))
            {
                if (cardType != 0)
                {
                    clipName += "nn" + cardType;
                }
                else
                {
                    clipName += "wuniu";
                }
                EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams(GetAudioClipPath(clipName)));
            }
            else
            {
                Debug.LogError("开牌相应数据错误！  cardType:" + cardType);
                return;
            }
        }

        /// <summary>
        /// 开牌
        /// </summary>
        public void KaiPai(bool isCut, byte[] bCard, int cardType)
        {
            StartCoroutine(PlayKaiPai(isCut, bCard, cardType));
        }
        public IEnumerator PlayKaiPai(bool isCut, byte[] bCard, int cardType)
        {

            // A normal reveal waits 1 s, shows the backs, waits 0.5 s, plays the flip and waits
            // another 0.5 s. When isCut is set, all of this is skipped and the result is shown at
            // once.
            if (!isCut)
            {
                yield return new WaitForSeconds(1);
            }


            string spriteName = "txt_game_";
            // An undefined type logs an error and stops before anything on screen changes.
            if (System.Enum.IsDefined(typeof(EnumUtils.NiuCardTypes), cardType))
            {
                spriteName = "txt_game_" + cardType;
            }
            else
            {
                LogUtility.LogError(false, "开牌相应数据错误！  cardType:" + cardType);
                yield break;
            }

            if (!isCut)
            {
                for (int i = 0; i < IconCardGroup.Length; i++)
                {
                    GoCardBackGroup[i].SetActive(true);
                    GoCardBackGroup[i].transform.localPosition = VecCardBackPos[i];
                    GoCardBackGroup[i].transform.localScale = Vector3.one;
                }
                yield return new WaitForSeconds(0.5f);
                // Types 0 and 11 to 14 use the KaiPai clips, and every other type uses the
                // KaiPai_1 clips. The _0 variants are used for the own seat.
                if (cardType == 0 || cardType == 11 || cardType == 14 || cardType == 13 || cardType == 12)
                {
                    if (IsMyselfGroup == 0)
                    {
                        AniOpenCard.Play("KaiPai_0");
                    }
                    else
                    {
                        AniOpenCard.Play("KaiPai");
                    }
                }
                else
                {
                    if (IsMyselfGroup == 0)
                    {
                        AniOpenCard.Play("KaiPai_0_1");
                    }
                    else
                    {
                        AniOpenCard.Play("KaiPai_1");
                    }
                }

                yield return new WaitForSeconds(0.5f);
            }



            IconNiuNiuTishi.gameObject.SetActive(true);
            IconNiuNiuTishi.GetComponent<UISprite>().spriteName = spriteName;
            IconNiuNiuTishi.GetComponent<Animation>().Play();

            // The hand is laid out and shown only after the flip, so the faces appear once the
            // animation has finished.
            InitCards(bCard);
            ShowOrHideAllCards(true);
            
            // After the reveal, the own seat's cards stop responding to clicks.
            if (IsMyselfGroup == 0)
            {
                SetIsCanHit(false);
            }
            PlayKaiPaiSound(cardType);

        }

        /// <summary>
        /// 牌已经在服务端开好牌，此方法得客户端直接开牌，不需要动态开牌
        /// </summary>
        /// <param name="cardType">牌型</param>
        public void ShowNiuPai(int cardType)
        {
            // Shows the badge without checking the type and without playing the flip or the voice.
            // MakePixelPerfect sizes the sprite to its image.
            string spriteName = "txt_game_" + cardType;
            IconNiuNiuTishi.gameObject.SetActive(true);
            IconNiuNiuTishi.GetComponent<UISprite>().spriteName = spriteName;
            IconNiuNiuTishi.GetComponent<UISprite>().MakePixelPerfect();
        }


        /// <summary>
        /// 显示玩家的输赢分数
        /// </summary>
        public void ShowWinLost(long walletMoney)
        {
            GoGodeB.SetActive(false);
            TpGode.gameObject.SetActive(false);
            IconLossOrWinBack.gameObject.SetActive(true);

            // Zero counts as a win and gets the "+" prefix and the win sound.
            if (walletMoney >= 0)
            {
                LbWinScore.gameObject.SetActive(true);
                LbWinScore.text = "+" + GameBase.ParseValue(walletMoney);
                IconLossOrWinBack.spriteName = "om_jiesuan_guangxiao1";
                EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("Game/Effect/win"));
            }
            else
            {
                LbLossScore.gameObject.SetActive(true);
                LbLossScore.text = GameBase.ParseValue(walletMoney) + "";
                IconLossOrWinBack.spriteName = "om_jiesuan_guangxiao2";
                EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("Game/Effect/lost"));
            }
            // The result animation sits on the background's grandparent, so the child hierarchy
            // must keep that shape.
            IconLossOrWinBack.transform.parent.parent.gameObject.GetComponent<Animation>().Play();

            // The tax is subtracted on both wins and losses. A result of 500 with tax 25 adds 475;
            // a result of -200 with tax 25 removes 225.
            userMoney += walletMoney - GameManager.Instance.ServeTax;
            ShowNickNameOrMoney();
        }


        /// <summary>
        /// 显示或隐藏抢庄提示图标
        /// </summary>
        public void ShowOrHideQiangZhuangTishi(bool isShow, bool isQiang)
        {
            IconQiangZhuangTishi.gameObject.SetActive(isShow);
            // The sprite and voice are set only when showing; hiding just deactivates the icon.
            if (isShow)
            {
                IconQiangZhuangTishi.spriteName = isQiang ? "txt_niuniu_jiaozhuang2" : "txt_niuniu_bujiao2";
                string clipName = isQiang ? "qiangzhuang" : "buqiang";
                EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams(GetAudioClipPath(clipName)));
            }
        }

        /// <summary>
        /// 显示或隐藏庄家图标
        /// </summary>
        public void ShowOrHideZhuangTishi(bool isShow)
        {
            GoZhuang.SetActive(isShow);
        }

        private string GetAudioClipPath(string clipName)
        { 
            // userbBoy 1 selects the man folder, and any other value selects the wom folder.
            string sex = userbBoy == 1 ? "man/man_" : "wom/wom_";
            return "Game/" + sex + clipName;
        }

        void OnDestroy()
        {
            HideAllUI();
        }

        /// <summary>
        /// 修改玩家头像及头像框
        /// </summary>
        /// <param name="headId">头像ID</param>
        /// <param name="borderId">头像框ID</param>
        public void UpdateHead(uint headId, uint borderId)
        {
            // The border and head are looked up by id in the static config and then applied
            // through UICommonHelp.
            string nameBorder = ConfigStatic.StaticData.GetHeadBorderById(borderId);
            UICommonHelp.SetIcon(ImHeadBorder, nameBorder);

            string nameIcon = ConfigStatic.StaticData.GetHeadNameById(headId);
            UICommonHelp.SetIcon(ImHead, nameIcon);
        }

    }
}
