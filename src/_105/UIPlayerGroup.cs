/*
 * Drives one seat's panel in a five-card round: name, money, head and frame, banker and
 * grab-banker markers, a multiplier label, card rows, the result popup, and flying coin or chip
 * effects. IsMyselfGroup 0 marks the local seat, which has a clickable row (GoCardGroup_A under
 * CardItems_A) in addition to the shown row (GoCardGroup under CardItems) that every seat has.
 * InitUi must run first, because it resolves all child references and then resets through
 * HideAllUI. A round then runs PlayOnesFaPaiAnimation with four cards, PlayTwosFaPaiAnimation with
 * five, CompleteFaPaiAnimation, PlayTanPaiAnimation and ShowWinLost, while the seat's money and
 * identity live in the user* fields.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using Common;
using ConfigStatic;

namespace _105
{
    public class UIPlayerGroup : MonoBehaviour
    {

        private UILabel LbNickName, LbMoney, LbXianJiaBeiLv, LbWinScore, LbLossScore;
        private GameObject GoKanPaiGroupAnima, GoTanPaiGroupAnima, GoLoseOrWinObj;
        private UISprite IconQiangZhuangTishi, IconNiuNiuTishi, IconFinishTips,IconLossOrWinBack,ImHead,IconTime;
        private GameObject GoZhuang,GoFinishTip,   GoZhuangAnima,GoWinHeadAnima, GoChouMa, GoParentChouMa;
        protected UISprite ImHeadBorder;

        /// <summary>
        /// Five slots per row; each card has a matching "_0" background object at the same index.
        /// </summary>
        private GameObject[] GoCardGroup_A = new GameObject[5];
        private GameObject[] GoCardGroup_A_BG = new GameObject[5];
        private GameObject[] GoCardGroup = new GameObject[5];
        private GameObject[] GoCardGroup_BG = new GameObject[5];

        /// <summary>
        /// 0 for the local seat. Any other value skips the clickable row, and every value becomes
        /// part of the deal clip names.
        /// </summary>
        public int IsMyselfGroup = -1;
        /// <summary>
        /// 起始牌组的位置，左上角坐标
        /// y:（2(startPos)+1）*34(衣服部分)+1*34(牌部分)
        /// </summary>
        public Vector2 StartCardPosition = new Vector2();
        /// <summary>
        /// Local spawn point for chip clones; the rectangle below is passed to GetChouMaPos for
        /// their targets.
        /// </summary>
        public Vector3 InstanceChouMaPos = new Vector3();
        public Rect ChouMaToPosRange = new Rect();
        
        private float AddXValue;
        private string userName = string.Empty;
        private long userMoney = 0;
        private int userbBoy = 1;
        private int userbID = 0;
        /// <summary>
        /// Seconds over which the head timer fill drains; set by SetStartTime.
        /// </summary>
        private float allTime = 0;

        void Awake()
        {
            // Reads the serialized seat value at wake time, so setting IsMyselfGroup later from
            // code does not change AddXValue.
            if(IsMyselfGroup == 0)
            {
                AddXValue = 106;
            }
            else
            {
                AddXValue = 30;
            }
        }


        public void InitUi()
        {
            LbMoney = Common.UICommonHelp.FindChildByName<UILabel>(gameObject, "BgPlayer/LbMoney");
            LbNickName = Common.UICommonHelp.FindChildByName<UILabel>(gameObject, "BgPlayer/LbName");
            LbXianJiaBeiLv = Common.UICommonHelp.FindChildByName<UILabel>(gameObject, "IconHeadBox/LbBeiLv");
            GoLoseOrWinObj = Common.UICommonHelp.FindChildByName(gameObject, "GoLoseOrWin").gameObject;
            LbWinScore = Common.UICommonHelp.FindChildByName<UILabel>(gameObject, "GoLoseOrWin/JS_Group/LbWinScore");
            LbLossScore = Common.UICommonHelp.FindChildByName<UILabel>(gameObject, "GoLoseOrWin/JS_Group/LbloseScore");

            // Only the local seat has the CardItems_A row; other seats leave GoKanPaiGroupAnima
            // null and the _A arrays full of nulls.
            if (IsMyselfGroup == 0)
            {

                GoKanPaiGroupAnima = Common.UICommonHelp.FindChildByName(gameObject, "CardItems_A").gameObject;

                for (int i = 0; i < 5; i++)
                {
                    GoCardGroup_A[i] = Common.UICommonHelp.FindChildByName(gameObject, "CardItems_A/IconCard" + i).gameObject;
                    GoCardGroup_A_BG[i] = Common.UICommonHelp.FindChildByName(gameObject, "CardItems_A/IconCard" + i + "_0").gameObject;

                }
            }

            GoTanPaiGroupAnima = Common.UICommonHelp.FindChildByName(gameObject, "CardItems").gameObject;
            for (int i = 0; i < 5; i++)
            {
                GoCardGroup[i] = Common.UICommonHelp.FindChildByName(gameObject, "CardItems/IconCard" + i).gameObject;
                GoCardGroup_BG[i] = Common.UICommonHelp.FindChildByName(gameObject, "CardItems/IconCard" + i + "_0").gameObject;
            }

            IconQiangZhuangTishi = Common.UICommonHelp.FindChildByName<UISprite>(gameObject, "IconHeadBox/IconQiangZhuang_Target");
            IconLossOrWinBack = Common.UICommonHelp.FindChildByName<UISprite>(gameObject, "GoLoseOrWin/JS_Group/IconLoseOrWinBack");
            IconNiuNiuTishi = Common.UICommonHelp.FindChildByName<UISprite>(gameObject, "CardItems/IconNiuNiu_Ani/IconNiuNiu");
            IconFinishTips = Common.UICommonHelp.FindChildByName<UISprite>(gameObject, "CardItems/IconFinishTips");
            IconTime = Common.UICommonHelp.FindChildByName<UISprite>(gameObject, "IconHeadBox/Time");
            ImHead = Common.UICommonHelp.FindChildByName<UISprite>(gameObject, "IconHeadBox/ImHead");
            ImHeadBorder = Common.UICommonHelp.FindChildByName<UISprite>(gameObject, "HeadBorder");
            GoZhuang = Common.UICommonHelp.FindChildByName(gameObject, "BgPlayer/XuanZhong_Zhuang_Ani").gameObject;
            GoFinishTip = Common.UICommonHelp.FindChildByName(gameObject, "CardItems/IconFinishTips").gameObject;
            GoZhuangAnima = Common.UICommonHelp.FindChildByName(gameObject, "BgPlayer/Xuan_Zhuang_Ani").gameObject;
            GoWinHeadAnima = Common.UICommonHelp.FindChildByName(gameObject, "BgPlayer/Win_Ani").gameObject;
            // Ends with a full reset, so a freshly bound panel starts with every marker, card and
            // popup hidden.
            HideAllUI();
        }

        /// <summary>
        /// 隐藏所有操作的UI
        /// </summary>
        private void HideAllUI()
        {

            // Hides the card-type badge through its parent, which carries the badge animation.
            IconNiuNiuTishi.transform.parent.gameObject.SetActive(false);
            ShowOrHideZhuangTishi(false);


            IconQiangZhuangTishi.gameObject.SetActive(false);

            GoFinishTip.SetActive(false);
            GoZhuangAnima.SetActive(false);
            GoZhuang.SetActive(false);

            LbWinScore.gameObject.SetActive(false);
            LbLossScore.gameObject.SetActive(false);
            GoLoseOrWinObj.SetActive(false);
            // Also hides the shared shelter on GameUIManager, so resetting any seat clears it.
            GameUIManager.Instance.ShowShelter(false);
            LbXianJiaBeiLv.text = string.Empty;
            LbXianJiaBeiLv.gameObject.SetActive(false);
            ShowOrHideQiangZhuangTishi(false, 0);
            ShowOrHideAllCards(false);
            // Destroys chips from the last round, if any.
            DestroyChouMa();
        }

        void FixedUpdate()
        {
            // Drains the head timer while it has fill; a start fill of 0, the default in
            // SetStartTime, leaves it idle.
            if (IconTime.fillAmount > 0)
            {
                IconTime.fillAmount -= Time.deltaTime * 1 / allTime;
            }
        }

        /// <summary>
        /// For example, SetStartTime(10, 1) starts full and empties over about 10 seconds of fixed
        /// steps.
        /// </summary>
        public void SetStartTime(float iAllTime, float fTime = 0)
        {
            allTime = iAllTime;
            IconTime.fillAmount = fTime;

        }

        /// <summary>
        /// 初始角色信息
        /// </summary>
        /// <param name="userInfo"></param>
        public void ResetPlayerGroup(SUserBaseInfo userInfo)
        {
            // Caches money, gender flag, name and ID; userbBoy later picks the voice folder in
            // GetAudioClipPath.
            userMoney = userInfo.iMoney;
            userbBoy = userInfo.bBoy;
            userName = userInfo.szNickName;
            userbID = userInfo.uiUserID;


            this.UpdateHead(userInfo.iImageNO, userInfo.iPhotoFrame);
            HideAllUI();
            ShowNickNameOrMoney();
        }

        /// <summary>
        ///  开始新的一轮，重置
        /// </summary>
        public void ResetCardData()
        {
            this.HideAllUI();
        }

        public void DownMyCards()
        {
            // Lowers every card of the local row. Each ResetCardYPosition also calls
            // RemoveCardPoint, whether the card was raised or not, and entries without a UICard
            // are skipped.
            for (int i = 0; i < GoCardGroup_A.Length; i++)
            {
                UICard uicard = GoCardGroup_A[i].GetComponent<UICard>();
                if(uicard)
                 uicard.ResetCardYPosition();

            }
        }
        /// <summary>
        /// 显示或者隐藏所有牌
        /// </summary>
        /// <param name="isShow"></param>
        public void ShowOrHideAllCards(bool isShow)
        {
            // Only the local seat owns the clickable row.
            if (IsMyselfGroup == 0)
            {
                ShowOrHideCards_A(isShow);
            }
            ShowOrHideCards_B(isShow);
        }

        public void ShowOrHideCards_A(bool isShow)
        {
            GoKanPaiGroupAnima.SetActive(false);
        }

        public void ShowOrHideCards_B(bool isShow)
        {
            // Restores the backgrounds of slots 3 and 4, which CompleteFaPaiAnimation turns off.
            GoCardGroup_BG[3].SetActive(true);
            GoCardGroup_BG[4].SetActive(true);
            
            for(int i=0;i<GoCardGroup.Length;i++)
            {
                // Lays the row out 34 units apart from StartCardPosition, undoing any offset
                // InitCards added. For example, x = -68 gives -68, -34, 0, 34, 68.
                GoCardGroup[i].transform.localPosition = new Vector3(StartCardPosition.x + i * 34, StartCardPosition.y, 0);
                GoCardGroup_BG[i].transform.localPosition = new Vector3(StartCardPosition.x + i * 34, StartCardPosition.y, 0);
            }
            // Then hides the whole row.
            GoTanPaiGroupAnima.SetActive(false);
           
        }

        /// <summary>
        /// 抢庄倍率动画
        /// </summary>
        /// <param name="ChouMa"></param>
        public void PlayChouMaAnimation(int ChouMa)
        {
            LbXianJiaBeiLv.gameObject.SetActive(true);
            // Same label as ShowChouMa but with an x prefix, for the grab-banker multiplier.
            LbXianJiaBeiLv.text = "x" + FunctionManager.Instance.GetStringToZhuMa(ChouMa);
        }

        public void ShowChouMa(int ChouMa)
        {
            LbXianJiaBeiLv.gameObject.SetActive(true);
            LbXianJiaBeiLv.text = FunctionManager.Instance.GetStringToZhuMa(ChouMa);
        }
        /// <summary>
        /// 清理数据
        /// </summary>
        public void ResetReadyPlayerGroup()
        {
            ShowOrHideZhuangTishi(false);
            DestroyChouMa();
            ShowOrHideAllCards(false);
            IconNiuNiuTishi.transform.parent.gameObject.SetActive(false);
            LbWinScore.gameObject.SetActive(false);
            LbLossScore.gameObject.SetActive(false);
            GoLoseOrWinObj.SetActive(false);
            GameUIManager.Instance.ShowShelter(false);
        }

        /// <summary>
        /// Adds iMoney to the cached balance and redraws it.
        /// </summary>
        public void UpDatePool(uint iMoney)
        {
            userMoney += iMoney;
            ShowNickNameOrMoney();
        }


        public void ShowNickNameOrMoney()
        {
            LbNickName.text = userName;
            SetMoney(userMoney);
        }
        /// <summary>
        /// Formats the value through GameBase.ParseValue; this does not change userMoney.
        /// </summary>
        public void SetMoney(double v)
        {
            LbMoney.text = GameBase.ParseValue(v);

        }

        /// <summary>
        /// 设置当前我的牌型点击状态
        /// </summary>
        /// <param name="isCanHit"></param>

        public void SetIsCanHit(bool isCanHit)
        {
            // Only valid for the local seat; other seats hold null in GoCardGroup_A.
            for (int i = 0; i < GoCardGroup_A.Length; i++)
            {

                GoCardGroup_A[i].GetComponent<UICard>().IsCanHit = isCanHit;
            }
            
        }


        /// <summary>
        /// 第一次发牌动画
        /// </summary>
        /// <param name="cardData"></param>
        public void PlayOnesFaPaiAnimation(byte[] cardData)
        {
            // The clip name carries the seat value; for example, seat 2 plays SendCard2_A here and
            // SendCard2_B on the second deal.
            string aniName = "SendCard" + IsMyselfGroup + "_A";
            if (IsMyselfGroup == 0)
            {
                // The first deal fills four cards; slot 4 and its background stay hidden until the
                // second deal.
                InitCards(cardData, 4, GoCardGroup_A);

                GoCardGroup_A[4].SetActive(false);
                GoCardGroup_A_BG[4].SetActive(false);


                // The local seat shows its clickable row and hides the shown row.
                GoTanPaiGroupAnima.SetActive(false);
                GoKanPaiGroupAnima.SetActive(true);
                GoKanPaiGroupAnima.GetComponent<Animation>().Play(aniName);
            }
            else
            {
                InitCards(cardData, 4, GoCardGroup);
                GoTanPaiGroupAnima.SetActive(true);

                GoCardGroup[4].SetActive(false);
                GoCardGroup_BG[4].SetActive(false);

                GoTanPaiGroupAnima.GetComponent<Animation>().Play(aniName);
            }
        }

        /// <summary>
        /// 第二次发牌动画
        /// </summary>
        /// <param name="cardData"></param>
        public void PlayTwosFaPaiAnimation(byte[] cardData)
        {
            string aniName = "SendCard" + IsMyselfGroup + "_B";

            if (IsMyselfGroup == 0)
            {
              // The second deal refills all five slots, so cardData must hold five entries, and it
              // reveals slot 4.
              InitCards(cardData, 5, GoCardGroup_A);
                
                GoCardGroup_A[4].SetActive(true);
                GoCardGroup_A_BG[4].SetActive(true);
               
                
               
                GoKanPaiGroupAnima.SetActive(true);
                GoKanPaiGroupAnima.GetComponent<Animation>().Play(aniName);
            }
            else
            {
                InitCards(cardData, 5, GoCardGroup);
                GoCardGroup[4].SetActive(true);
                GoCardGroup_BG[4].SetActive(true);
                
                GoTanPaiGroupAnima.SetActive(true);
                GoTanPaiGroupAnima.GetComponent<Animation>().Play(aniName);
            }
        }

        /// <summary>
        /// 完成两次发牌动画,显示卡牌位置
        /// </summary>
        public void CompleteFaPaiAnimation()
        {
            // All-zero bytes make every SetCardSprite show the back sprite, so the rows show card
            // backs once dealing ends.
            byte[] cardData = new byte[5];
            if (IsMyselfGroup == 0)
            {
                // The local seat also resets its shown row and swaps back to it from the clickable
                // row.
                InitCards(cardData, 5, GoCardGroup_A);
                InitCards(cardData, 5, GoCardGroup);
                if (GoKanPaiGroupAnima.activeSelf)
                {
                    GoKanPaiGroupAnima.SetActive(false);
                }
                if (!GoTanPaiGroupAnima.activeSelf)
                {

                    GoTanPaiGroupAnima.SetActive(true);
                }

            }
            else
            {
                InitCards(cardData, 5, GoCardGroup);
                if (!GoTanPaiGroupAnima.activeSelf)
                {
                    GoTanPaiGroupAnima.SetActive(true);
                }
            }

            
            // Shows the finished tip and hides the slot 3 and 4 backgrounds until the next
            // ShowOrHideCards_B.
            GoFinishTip.SetActive(true);

            GoCardGroup_BG[3].SetActive(false);
            GoCardGroup_BG[4].SetActive(false);
        }

        /// <summary>
        /// 播放显示出牌动画
        /// </summary>
        /// <param name="cardData"></param> 顺序与游戏中的一致，隐藏的牌放入最后2个 
        /// <param name="cardType"></param>
        public void PlayTanPaiAnimation(byte[] cardData, int cardType)
        {
            // The tip is hidden before validation, so an unknown cardType leaves it hidden with no
            // badge, sound or card update.
            GoFinishTip.SetActive(false);
            string spriteName = "txt_game_";

            if (Enum.IsDefined(typeof(EnumUtils.NiuCardTypes), cardType))
            {
                spriteName = "txt_game_" + cardType;
            }
            else
            {
                LogUtility.LogError(false, "开牌相应数据错误！  cardType:" + cardType);
                return;
            }

            // The badge sprite is txt_game_ plus the type value, played through the parent's
            // animation.
            IconNiuNiuTishi.transform.parent.gameObject.SetActive(true);
            IconNiuNiuTishi.GetComponent<UISprite>().spriteName = spriteName;
            IconNiuNiuTishi.transform.parent.GetComponent<Animation>().Play();

            // The voice is chosen by gender; for example, userbBoy 1 and cardType 3 give
            // Game/man/man_nn3.
            EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams(GetAudioClipPath("nn" + cardType)));

            // These types keep the five cards together. Every other type shifts slots 3 and 4
            // right by 11 units to set them apart.
            if (cardType == (int)EnumUtils.NiuCardTypes.NO_POINT
                || cardType == (int)EnumUtils.NiuCardTypes.BULL_WUHUANIU
                || cardType == (int)EnumUtils.NiuCardTypes.BULL_WUXIAONIU
                || cardType == (int)EnumUtils.NiuCardTypes.BULL_HULU
                || cardType == (int)EnumUtils.NiuCardTypes.BULL_SIZHA)
            {
                InitCards(cardData, 5, GoCardGroup);
            }
            else
            {
                float moveDuation = 11f;

                InitCards(cardData, 5, GoCardGroup, moveDuation);

            }
            // The local seat's cards stop taking clicks once its hand is shown.
            if (IsMyselfGroup == 0)
                SetIsCanHit(false);


        }



        /// <summary>
        /// 初始牌
        /// </summary>
        /// <param name="cardData">当前发的牌</param>
        /// <param name="endIndex">发牌数量</param>
        /// <param name="ObjCardGroup">发牌的预制体组</param>
        /// <param name="moveDuation"></param>
        public void InitCards(byte[] cardData, int endIndex, GameObject[] ObjCardGroup, float moveDuation = 0)
        {
            // Sets the first endIndex cards; cardData must have at least endIndex entries.
            for (int i = 0; i < endIndex; i++)
            {
                UICard uicard = ObjCardGroup[i].GetComponent<UICard>();
                uicard.CardData = cardData[i];
                uicard.SetCardSprite();
                // Only slots 3 and 4 move, and the shift adds to the current position, so repeated
                // calls accumulate until ShowOrHideCards_B lays the row out again.
                if (moveDuation > 0 && i > 2)
                {
                    uicard.transform.localPosition = (ObjCardGroup[i].transform.localPosition + new Vector3(moveDuation, 0, 0));
                }
                else
                {
                    // Without an offset, the position is reassigned unchanged.
                    uicard.transform.localPosition =  ObjCardGroup[i].transform.localPosition;
                }
            }

        }





        /// <summary>
        /// 输赢显示，和游戏的GameEnd 逻辑相同
        /// </summary>
        public void ShowWinLost(long walletMoney)
        {
            // Zero counts as a win.
            if (walletMoney >= 0)
            {
               
                    // Shows the win label with a leading + and the box1 background.
                    LbWinScore.gameObject.SetActive(true);
                    LbWinScore.text = "+" + GameBase.ParseValue(walletMoney);
                    IconLossOrWinBack.spriteName = "icon_jsnbr_box1";
                    EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("Game/Effect/win"));
               
            }
            else
            {
               
                    // ParseValue is given the negative amount as it is, and no sign is added here.
                    LbLossScore.gameObject.SetActive(true);
                    LbLossScore.text = GameBase.ParseValue(walletMoney);
                    IconLossOrWinBack.spriteName = "icon_jsnbr_box2";
                    EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("Game/Effect/lost"));
                
            }
            GoLoseOrWinObj.SetActive(true);
            GoLoseOrWinObj.GetComponent<Animation>().Play();
            // Server tax is subtracted in both cases. For example, +1000 with a tax of 50 adds
            // 950, and -500 removes 550.
            userMoney += walletMoney - GameManager.Instance.ServeTax;
            ShowNickNameOrMoney();



           
        }
        /// <summary>
        /// 客户端播放系统Hu金币动画
        /// </summary>
        public void PlayGoldAnimation(GameObject goldItem, Vector3 formPos, Vector3 toPos)
        {
            // Coins spawn one by one from a coroutine on this component, so deactivating the panel
            // stops the stream.
            StartCoroutine(OneByOnePlayGoldAnimation(goldItem, formPos, toPos));
        }

        private IEnumerator OneByOnePlayGoldAnimation(GameObject goldItem, Vector3 formPos, Vector3 toPos)
        {
            float MaxTick = 0.6f;

            // Coin count depends on distance: 30 up to 799 units, because integer division keeps
            // the extra at 0 below 800; 80 from 800 to 999; and 50 at 1000 or more.
            int TotalCount = 30;
            float Distance = Vector3.Distance(formPos, toPos);
            if (Distance >= 1000)
            {
                TotalCount = 50;
            }
            else if (Distance > 300)
            {
                TotalCount += ((int)Distance - 300) / 500 * 50;
            }

            for (int i = 0; i < TotalCount; i++)
            {
                // Each coin starts within 50 units of formPos on x and y, with z set to 0.
                Vector3 EndformPos = GetRandomPostion(formPos);
                GameObject item = GameObject.Instantiate(goldItem);
                // Clones go under the template's parent, and the template must carry a
                // TweenPosition.
                Common.UICommonHelp.SetParent(goldItem.transform.parent.gameObject, item);
                item.transform.localScale = new Vector3(0.7f,0.7f,1);
                item.transform.localPosition = EndformPos;
                TweenPosition animaPos = item.GetComponent<TweenPosition>();
                animaPos.from = EndformPos;
                animaPos.to = toPos;

                // Flight time is 0.06 per unit, capped at MaxTick, so any distance of 10 or more
                // flies in 0.6 seconds.
                float Tick = Vector3.Distance(formPos, toPos) * 0.06f;
                if (Tick > MaxTick)
                {
                    Tick = MaxTick;
                }

                animaPos.duration = Tick;
                item.SetActive(true);
               
                animaPos.PlayForward();
                //动画完成后销毁自身
                Destroy(item, MaxTick);
                
                // Spacing each spawn by MaxTick/TotalCount spreads all spawns over about 0.6
                // seconds; for example, 30 coins come every 0.02 seconds.
                yield return new WaitForSeconds(MaxTick / TotalCount);

            }
        }

        public void PlayWinHeadAnima()
        {
            GoWinHeadAnima.GetComponent<Animation>().Play();
        }

        private Vector3 GetRandomPostion(Vector3 v)
        {
            float randX = UnityEngine.Random.Range(v.x  - 50, v.x  + 50);
            float randY = UnityEngine.Random.Range(v.y - 50, v.y + 50);
            return new Vector3(randX, randY,0);
        }
        /// <summary>
        /// 抢庄倍率动画
        /// </summary>
        /// <param name="isShow"></param>
        /// <param name="QiangIndex"></param>
        public void ShowOrHideQiangZhuangTishi(bool isShow, int QiangIndex)
        {
            // The sprite name is txt_game_qiangzhuang plus QiangIndex; hiding leaves the sprite as
            // it was.
            IconQiangZhuangTishi.gameObject.SetActive(isShow);
            if (isShow)
            {
                IconQiangZhuangTishi.spriteName = "txt_game_qiangzhuang" + QiangIndex;
            }
        }

        /// <summary>
        /// 显示隐藏庄家提示
        /// </summary>
        public void ShowOrHideZhuangTishi(bool isShow)
        {
            // Showing replays the banker animation on each call, even when it is already visible.
            if (isShow)
            {
                if (!GoZhuang.activeSelf)
                {
                    GoZhuang.SetActive(isShow);
                }
                GoZhuang.GetComponent<Animation>().Play();
            }
            else
            {
                if (GoZhuang.activeSelf)
                {
                    GoZhuang.SetActive(isShow);
                }
            }
        }


        /// <summary>
        /// 播放选择庄动画
        /// </summary>
        public void RandomZhuang()
        {
            if (!GoZhuangAnima.activeSelf)
            {
                GoZhuangAnima.SetActive(true);
            }
            // Hides the selection animation 0.25 seconds after each call.
            StartCoroutine(HideZhuangAnima());
        }

        private IEnumerator HideZhuangAnima()
        {
            yield return new WaitForSeconds(0.25f);
            if (GoZhuangAnima.activeSelf)
            {
                GoZhuangAnima.gameObject.SetActive(false);
            }
        }

        private void InstanceChouMa(int chouMa)
        {
            // All chips share one new container under the template's parent, so DestroyChouMa
            // removes them together.
            GoParentChouMa = new GameObject("parentChouMa");
            GoParentChouMa.transform.parent = GoChouMa.transform.parent;
            GoParentChouMa.transform.localPosition = Vector3.zero;
            GoParentChouMa.transform.localRotation = Quaternion.identity;
            GoParentChouMa.transform.localScale = Vector3.one;

            // One chip is cloned per entry that ComparedData returns; an entry k selects sprite
            // ico_chouma_(k+1).
            List<int> listComp = FunctionManager.Instance.ComparedData(chouMa);

            foreach (int comp in listComp)
            {
                GameObject ObjChouMa = GameObject.Instantiate(GoChouMa) as GameObject;
                ObjChouMa.transform.parent = GoParentChouMa.transform;
                ObjChouMa.SetActive(true);
                ObjChouMa.transform.localPosition = InstanceChouMaPos;
                ObjChouMa.transform.localRotation = Quaternion.identity;
                ObjChouMa.transform.localScale = Vector3.one;

                ObjChouMa.GetComponent<UISprite>().spriteName = "ico_chouma_" + (comp + 1);
                ObjChouMa.GetComponent<TweenPosition>().from = InstanceChouMaPos;
                ObjChouMa.GetComponent<TweenPosition>().to = FunctionManager.Instance.GetChouMaPos(ChouMaToPosRange);
                // Random flight times between 0.2 and 1.2 seconds stagger the chips' arrivals.
                ObjChouMa.GetComponent<TweenPosition>().duration = UnityEngine.Random.Range(0.2f, 1.2f);
                ObjChouMa.GetComponent<TweenPosition>().enabled = true;
            }
        }

        private void DestroyChouMa()
        {
            if (GoParentChouMa != null)
            {
                Destroy(GoParentChouMa.gameObject);
            }
        }

        /// <summary>
        /// 获取音频播出资源地址
        /// </summary>
        /// <returns></returns>
        private string GetAudioClipPath(string clipName)
        {
            // userbBoy 1 selects the man folder; any other value selects wom.
            string sexPath = userbBoy == 1 ? "man/man_" : "wom/wom_";
            string path = "Game/" + sexPath + clipName;
            return path;
        }

        public void UpdateHead(uint headId, uint borderId)
        {
            // Frame and head sprite names come from static lookups by ID.
            string oBorderName = ConfigStatic.StaticData.GetHeadBorderById(borderId);
            Common.UICommonHelp.SetIcon(ImHeadBorder, oBorderName, false);
            
            string headname = ConfigStatic.StaticData.GetHeadNameById(headId);
            Common.UICommonHelp.SetIcon(ImHead, headname, false);
           
        }
    }
}
