/*
 * Drives one seat's player panel. Awake resolves every label, sprite, animation and the five front
 * and back card slots by child path, records the cards' starting positions and hides everything.
 * ResetPlayerGroup loads a user's money, name, sex and head, and ResetReadyPlayerGroup clears one
 * round's state. InitCards, ShowCards and SetCardNtUp put card data into the UICard slots, KaiPai
 * runs the timed reveal coroutine, and ShowWinLost shows the result. userMoney is a running
 * balance that UpDatePool and ShowWinLost change before redrawing through ShowNickNameOrMoney.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Common;
using UnityEngine;

namespace _103
{
    public class UIPlayerGroup : MonoBehaviour
    {
        /// <summary>
        /// A value of 1 selects the male voice folder in GetAudioClipPath; any other value selects
        /// the female one.
        /// </summary>
        private int userbBoy = 1;

        private string userName = String.Empty;

        /// <summary>
        /// This is the balance drawn in LbMoney. It is changed locally by UpDatePool and
        /// ShowWinLost.
        /// </summary>
        private long userMoney;

        /// <summary>
        /// 玩家昵称
        /// </summary>
        UILabel LbNickName;
        /// <summary>
        /// 玩家钱币
        /// </summary>
        UILabel LbMoney;
        UILabel LbZhuMa;
        UILabel LbWinScore;
        UILabel LbLossScore;

        UISprite IconReady;
        UISprite IconNiuNiuTishi;
        UISprite IconLossOrWinBack;

        Animation AniOpenCard;
        TweenPosition TpBetPlane;
        UILabel LbBetVlue;
        UISprite ImHead;
        UISprite IconTime;
        GameObject GoGodeB;
        /// <summary>
        /// These are card slots 0 to 4. Every card method indexes these arrays, so an index outside
        /// 0..4 throws.
        /// </summary>
        GameObject[] IconCardGroup = new GameObject[5];
        GameObject[] GoCardBackGroup = new GameObject[5];
        /// <summary>
        /// Positions are captured in InitUi so that ResetReadyPlayerGroup can undo the moves made
        /// by the reveal animation.
        /// </summary>
        Vector3[] VecCardPos = new Vector3[5];
        Vector3[] VecCardBackPos = new Vector3[5];
        /// <summary>
        /// 0 marks the local player's own seat. It selects the "_0" reveal clips and locks card
        /// clicks after the reveal; other values use the plain clips.
        /// </summary>
        public int IsMyselfGroup = -1;

        GameObject WinEffect;

        /// <summary>
        /// 设置初始位置
        /// </summary>
        public Vector2 StartCardPosition = new Vector2();
        /// <summary>
        /// 牌发送偏移值
        /// </summary>
        public float AddXValue;
        public Vector3 InstanceChouMaPos = new Vector3();
        public Rect ChouMaToPosRange = new Rect();
        private int userbID;

        // 总时间
        private float allTime;

        protected UISprite ImHeadBorder;
     
        void Awake()
        {
            InitUi();
        }

        /// <summary>
        /// 初始化UI
        /// </summary>
        private void InitUi()
        {
            LbMoney = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "BgPlayer/LbMoney");
            LbNickName = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "BgPlayer/LbName");
            LbZhuMa = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "BgPlayer/GoGodeB/LbZhuMa");
            LbWinScore = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "GoLossOrWin/JS_Group/LbWinScore");
            LbLossScore = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "GoLossOrWin/JS_Group/LbLossScore");

            // Each slot pairs a face object "IconCard" + i with a back object "IconCard" + i +
            // "_0".
            for (int i = 0; i < 5; i++)
            {
                IconCardGroup[i] = UICommonHelp.FindChildByName(transform.gameObject, "CardItems/IconCard" + i).gameObject;
                GoCardBackGroup[i] = UICommonHelp.FindChildByName(transform.gameObject, "CardItems/IconCard" + i + "_0").gameObject;
                VecCardPos[i] = IconCardGroup[i].transform.localPosition;
                VecCardBackPos[i] = GoCardBackGroup[i].transform.localPosition;
            }
            AniOpenCard = UICommonHelp.FindChildByName<Animation>(transform.gameObject, "CardItems");
            IconNiuNiuTishi = UICommonHelp.FindChildByName<UISprite>(transform.gameObject, "CardItems/IconNiuNiu");
            IconReady = UICommonHelp.FindChildByName<UISprite>(transform.gameObject, "IconHeadBox/IconState_Target");
            IconLossOrWinBack = UICommonHelp.FindChildByName<UISprite>(transform.gameObject, "GoLossOrWin/JS_Group/IconLossOrWinBack");
            IconTime = UICommonHelp.FindChildByName<UISprite>(transform.gameObject, "IconHeadBox/Time");
            ImHead = UICommonHelp.FindChildByName<UISprite>(transform.gameObject, "IconHeadBox/ImHead");
            ImHeadBorder = UICommonHelp.FindChildByName<UISprite>(transform.gameObject, "HeadBorder");
            TpBetPlane = UICommonHelp.FindChildByName<TweenPosition>(transform.gameObject, "GoChouMa");
            LbBetVlue = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "GoChouMa/LbChouMa");
            GoGodeB = UICommonHelp.FindChildByName(transform.gameObject, "BgPlayer/GoGodeB").gameObject;
            WinEffect = UICommonHelp.FindChildByName(transform.gameObject, "CardItems/Win_Ani").gameObject;

            // The bet chip label starts at the base point value.
            LbBetVlue.text = GameBase.ParseValue(CommonBase.iBasePoint);
            HideAllUI();
        }

        public void HideAllUI()
        {
            GoGodeB.gameObject.SetActive(false);
            IconNiuNiuTishi.gameObject.SetActive(false);
            IconReady.gameObject.SetActive(false);
            LbWinScore.gameObject.SetActive(false);
            LbLossScore.gameObject.SetActive(false);
            IconLossOrWinBack.gameObject.SetActive(false);
            WinEffect.SetActive(false);
            ShowOrHideAllCards(false);
            TpBetPlane.gameObject.SetActive(false);
        }

        void FixedUpdate()
        {
            // Shrinks the timer ring by deltaTime/allTime per step. For example, allTime 15
            // empties a full ring in about 15 seconds, and draining stops once the fill reaches 0.
            if(IconTime.fillAmount > 0)
                IconTime.fillAmount -= Time.deltaTime * 1 / allTime;
        }

        /// <summary>
        /// fTime is the starting fill. The default of 0 leaves the ring empty, so nothing drains.
        /// </summary>
        public void SetStartTime(float iAllTime, float fTime = 0f)
        {
            allTime = iAllTime;
            IconTime.fillAmount = fTime;
        }

        /// <summary>
        /// 显示隐藏所有牌面
        /// </summary>
        /// <param name="isShow"></param>
        public void ShowOrHideAllCards(bool isShow)
        {
            for (int i = 0; i < IconCardGroup.Length; i++)
            {
                IconCardGroup[i].SetActive(isShow);
            }
        }

        /// <summary>
        /// 重设玩家组----刷新玩家组信息
        /// </summary>
        public void ResetPlayerGroup(SUserBaseInfo userInfo)
        {
            // The user is stored before redrawing so that ShowNickNameOrMoney and later sound
            // paths read the new values.
            userMoney = userInfo.iMoney;
            userbBoy = userInfo.bBoy;
            userName = userInfo.szNickName;
            userbID = userInfo.uiUserID;
            HideAllUI();

            UpdateHead(userInfo.iImageNO, userInfo.iPhotoFrame);
            ShowNickNameOrMoney();
        }

        /// <summary>
        /// 准备时重设
        /// </summary>
        public void ResetReadyPlayerGroup()
        {
            ///状态取消
            for (int i = 0; i < IconCardGroup.Length; i++)
            {
                // The reveal showed and moved the backs. Here they are hidden and restored to
                // their InitUi positions at scale 1.
                GoCardBackGroup[i].SetActive(false);
                IconCardGroup[i].transform.localPosition = VecCardPos[i];
                GoCardBackGroup[i].transform.localPosition = VecCardBackPos[i];
                GoCardBackGroup[i].transform.localScale = Vector3.one;
            }
            GoGodeB.gameObject.SetActive(false);
            IconReady.gameObject.SetActive(false);
            ShowOrHideAllCards(false);
            IconNiuNiuTishi.gameObject.SetActive(false);
            LbWinScore.gameObject.SetActive(false);
            LbLossScore.gameObject.SetActive(false);
            IconLossOrWinBack.gameObject.SetActive(false);
            WinEffect.SetActive(false);
        }

        /// <summary>
        /// 播放下注动画
        /// </summary>
        public void PlayBetTweenPos()
        {
            TpBetPlane.gameObject.SetActive(true);
            TpBetPlane.ResetToBeginning();
            TpBetPlane.PlayForward();
        }


        /// <summary>
        /// Adds the unsigned amount to the cached balance and redraws it.
        /// </summary>
        public void UpDatePool(UInt32 iMoney)
        {
            userMoney += iMoney;
            ShowNickNameOrMoney();
        }

        /// <summary>
        /// 显示玩家昵称
        /// </summary>
        public void ShowNickNameOrMoney()
        {
            LbNickName.text = userName;
            SetMoney(userMoney);
        }

        public void SetMoney(double v)
        {
            LbMoney.text = GameBase.ParseValue(v);
        }

        /// <summary>
        /// 显示是否准备
        /// </summary>
        /// <param name="state"></param>
        public void ShowOrHideReadyTishi(int state)
        {
            // 0 hides the icon, 1 shows the waiting text, and 2 shows the ready text and plays the
            // bet chip tween. Any other value changes nothing.
            if (state == 0)
            {
                IconReady.gameObject.SetActive(false);
            }
            else if (state == 1)
            {
                IconReady.gameObject.SetActive(true);
                IconReady.spriteName = "txt_game_dengdaizhong";
            }
            else if (state == 2)
            {
                IconReady.gameObject.SetActive(true);
                IconReady.spriteName = "txt_game_zhunbei";
                PlayBetTweenPos();
            }
        }

        /// <summary>
        /// 发牌时初始化牌数据
        /// </summary>
        /// <param name="cardData"></param>
        public void InitCards(byte[] cardData)
        {
            // Fills the slots starting at slot 0.
            InitCards(cardData, 0, StartCardPosition.x);
        }

        /// <summary>
        /// 设置是否能点击
        /// </summary>
        public void SetIsCanHit(bool isCanHit)
        {
            for (int i = 0; i < IconCardGroup.Length; i++)
            {
                // Every slot must carry a UICard component.
                IconCardGroup[i].GetComponent<UICard>().IsCanHit = isCanHit;
            }
        }

        /// <summary>
        /// 发牌时初始化牌数据
        /// </summary>
        /// <param name="cardData">客户端的牌数据</param>
        /// <param name="startIndex">开始移动的索引起始值</param>
        /// <param name="startPosition">移动的起始坐标x轴位置</param>
        public void InitCards(byte[] cardData, int startIndex, float startPosition)
        {
            //重设牌数据 和 牌位置
            for (int i = startIndex; i < cardData.Length + startIndex; i++)
            {
                // Writes cardData[k] into slot startIndex + k, so startIndex plus the array length
                // must not exceed 5. For example, startIndex 3 with two bytes fills slots 3 and 4.
                // Each card gets its sprite and the rest height StartCardPosition.y, then is
                // lowered.
                UICard card = IconCardGroup[i].GetComponent<UICard>();
                card.CardData = cardData[i - startIndex];
                card.SetCardSprite();
                card.CardStartYPosition = StartCardPosition.y;
                card.ResetCardYPosition();
            }
        }

        /// <summary>
        /// 取得手牌数据
        /// </summary>
        /// <param name="cardIndex"></param>
        /// <returns></returns>
        public byte GetCardData(int cardIndex)
        {
            return IconCardGroup[cardIndex].GetComponent<UICard>().CardData;
        }

        /// <summary>
        /// 隐藏牌
        /// </summary>
        /// <param name="cardIndex"></param>
        public void HideCards(int cardIndex)
        {
            IconCardGroup[cardIndex].SetActive(false);
        }

        /// <summary>
        /// 发牌动画
        /// </summary>
        /// <param name="cardIndex">牌索引</param>
        /// <param name="isBackCard">是否是牌背</param>
        public void ShowCards(int cardIndex, bool isBackCard)
        {
            IconCardGroup[cardIndex].SetActive(true);

            // A back sprite hides the value but keeps CardData, so a later SetCardSprite can
            // reveal the same card.
            if (isBackCard)
                IconCardGroup[cardIndex].GetComponent<UICard>().SetBackCardSprite();
            else
                IconCardGroup[cardIndex].GetComponent<UICard>().SetCardSprite();
        }

        /// <summary>
        /// 设置牌升起状态
        /// </summary>
        /// <param name="bCardUps"></param>
        public void SetCardNtUp(byte[] bCardUps)
        {
            if (bCardUps == null || bCardUps.Length <= 0)
                return;

            // Works on a copy so that matched cards can be removed without touching IconCardGroup.
            List<GameObject> listCard = new List<GameObject>(IconCardGroup);
            for (int i = 0; i < listCard.Count; i++)
            {
                UICard tempCardSc = listCard[i].GetComponent<UICard>();
                // Every card is lowered first, so the result reflects only this call.
                tempCardSc.ResetCardYPosition();
            }

            for (int i = 0; i < bCardUps.Length; i++)
            {
                byte keyCardValue = bCardUps[i];   //关键牌数据
                GameObject findCardObj = null;

                for (int j = 0; j < listCard.Count; j++)
                {
                    UICard cardSc = listCard[j].GetComponent<UICard>();
                    if (cardSc.CardData == keyCardValue)
                    {
                        findCardObj = listCard[j];

                        cardSc.SetCardUp();
                        break;
                    }
                }

                // Removing the matched card lets duplicate keys raise different cards: keys {5, 5}
                // with two cards holding 5 raise both. A key with no match is ignored.
                if (findCardObj != null)
                    listCard.Remove(findCardObj);
            }
        }

        public void PlayKaiPaiSound(int cardType)
        {
            string key = string.Empty;
            // Only values defined in NiuCardTypes play a sound. 0 uses "wuniu" and other values
            // use "nn" plus the number, so type 10 for a male player gives "Game/man/man_nn10".
            if (Enum.IsDefined(typeof(EnumUtils.NiuCardTypes), cardType))
            {
                if (cardType != 0)
                {
                    key += "nn" + cardType;
                }
                else
                {
                    key += "wuniu";
                }
                EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams(GetAudioClipPath(key)));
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
        /// <param name="bCard"></param>
        /// <param name="cardType"></param>
        public void KaiPai(bool isCut, byte[] bCard, int cardType)
        {
            // The coroutine runs on this component, so the object must be active.
            StartCoroutine(PlayKaiPai(isCut, bCard, cardType));
        }

        /// <summary>
        /// When not cut, the order is: wait 1 s, check the type, show all five backs at their
        /// original positions, wait 0.5 s, play the reveal clip, wait 0.5 s, then show the type
        /// sprite and the faces. When cut, the waits and the back-card animation are skipped.
        /// </summary>
        public IEnumerator PlayKaiPai(bool isCut, byte[] bCard, int cardType)
        {
            if (!isCut)
            {
                //等待1s
                yield return new WaitForSeconds(1f);
            }

            string spriteName = "txt_game_";
            if (Enum.IsDefined(typeof(EnumUtils.NiuCardTypes), cardType))
            {
                spriteName = "txt_game_" + cardType;
            }
            else
            {
                // An undefined type ends the reveal here, before any back, face or type sprite is
                // shown.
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
                //显示所有牌背
                //等待0.5s
                yield return new WaitForSeconds(0.5f);
                // Types 0 and 11 to 14 use the KaiPai clips; every other type uses the "_1"
                // variants.
                if (cardType == 0 || cardType == 11 || cardType == 14 || cardType == 13 || cardType == 12)
                {
                    //翻牌动画播放 ~~~~~~
                    if (IsMyselfGroup == 0)
                        AniOpenCard.Play("KaiPai_0");
                    else
                        AniOpenCard.Play("KaiPai");
                }
                else
                {
                    if (IsMyselfGroup == 0)
                        AniOpenCard.Play("KaiPai_0_1");
                    else
                        AniOpenCard.Play("KaiPai_1");
                }
                yield return new WaitForSeconds(0.5f);
            }

            IconNiuNiuTishi.gameObject.SetActive(true);
            IconNiuNiuTishi.GetComponent<UISprite>().spriteName = spriteName;
            IconNiuNiuTishi.GetComponent<Animation>().Play();
            // The faces are loaded, lowered and turned on only after the reveal clip has had its
            // time.
            InitCards(bCard);
            ShowOrHideAllCards(true);
            if (IsMyselfGroup == 0)
            {
                // The own hand is locked once revealed, so clicks no longer raise cards.
                SetIsCanHit(false);
            }
            //调度开牌声音
            PlayKaiPaiSound(cardType);
        }

        /// <summary>
        /// 显示牛牛提示
        /// </summary>
        /// <param name="cardType"></param>
        public void ShowNiuPai(int cardType)
        {
            // Unlike PlayKaiPai, this does not check the type against NiuCardTypes and plays no
            // animation.
            string spriteName = "txt_game_"+cardType;
            IconNiuNiuTishi.gameObject.SetActive(true);
            IconNiuNiuTishi.GetComponent<UISprite>().spriteName = spriteName;
            IconNiuNiuTishi.GetComponent<UISprite>().MakePixelPerfect();
        }

        /// <summary>
        /// 显示玩家输赢钱币
        /// </summary>
        /// <param name="walletMoney"></param>
        public void ShowWinLost(long walletMoney)
        {
            GoGodeB.SetActive(false);
            IconLossOrWinBack.gameObject.SetActive(true);

            //钱有两种情况  > 0 ? 赢         <0 ? 输    ==0？平了
            if (walletMoney >= 0)
            {
                // Zero counts as a win: it shows the win effect, the "+" prefixed score and the
                // green background.
                WinEffect.SetActive(true);
                LbWinScore.gameObject.SetActive(true);
                LbWinScore.text = "+" + GameBase.ParseValue(walletMoney);
                IconLossOrWinBack.spriteName = "om_jiesuan_green";
                //声音调度
                EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("Game/Effect/win"));
            }
            else
            {
                LbLossScore.gameObject.SetActive(true);
                // No sign is added here; the text is whatever ParseValue makes of the negative
                // amount.
                LbLossScore.text = string.Empty + GameBase.ParseValue(walletMoney);
                IconLossOrWinBack.spriteName = "om_jiesuan_yellow";
                //声音调度
                EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("Game/Effect/lost"));
            }
            // The result animation sits on the object two levels above the background, the parent
            // of JS_Group.
            IconLossOrWinBack.transform.parent.parent.gameObject.GetComponent<Animation>().Play();
            // ServeTax is subtracted on wins and losses alike. For example, a win of 500 with tax
            // 25 raises the balance by 475, and a loss of 300 with tax 25 lowers it by 325.
            userMoney += walletMoney - GameManager.Instance.ServeTax;
            ShowNickNameOrMoney();
        }


        /// <summary>
        /// 调度声音
        /// </summary>
        private string GetAudioClipPath(string clipName)
        {
            string sex = (userbBoy == 1) ? "man/man_" : "wom/wom_";
            return "Game/"+sex + clipName;
        }

        private void OnDestroy()
        {
            HideAllUI();
        }

        public void UpdateHead(uint headId, uint borderId)
        {
            // Both ids are mapped to sprite names through the static config table before being
            // applied.
            string strFrameRes = ConfigStatic.StaticData.GetHeadBorderById(borderId);
            UICommonHelp.SetIcon(this.ImHeadBorder, strFrameRes, false);

            string strHeadRes = ConfigStatic.StaticData.GetHeadNameById(headId);
            UICommonHelp.SetIcon(this.ImHead, strHeadRes,false);
        }
    }
}
