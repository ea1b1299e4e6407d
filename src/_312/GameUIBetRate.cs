/*
 * Runs a red-or-black double-up screen. The player guesses a card colour or collects, the choice
 * is sent to the server, and the server's result is animated on screen. ReSet loads the stake and
 * the history of past cards into a pooled grid. The Hei and Hong buttons send choices 0 and 1, and
 * the collect button sends 5. ReceiveOpenPrize starts OpenPrize, which shows the win or loss and
 * flips the card; on a loss it closes the screen, and on a win it calls ReSet with the new history
 * and amount.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Common;
using System;

namespace _312
{
    public class GameUIBetRate : MonoBehaviour
    {      
        UIButton BtnClose;
        UIButton BtnHei;
        UIButton BtnHong;
        UILabel LbWinAllScore;
        UILabel LbWinScore;
        Animation AniOpenCard;
        UISprite IconCard;
        /// <summary>
        /// winBet holds the current stake; the collect button passes it to GameUIManager only when
        /// it is above zero.
        /// </summary>
        long winBet = 0;

        /// 下注结果。
        string[] cardName = new string[] { "ico_CP_fangkuai", "ico_CP_meihua", "ico_CP_taoxin", "ico_CP_heitao", "ico_CP_paibei" };
        /// 记录显示
        GameObject winObj;  //赢
        GameObject loseObj;  //输
        GameObject GoWinScore;  //赢钱标志
        Animation Anim;
        GameObject ItemParent;
        GameObject Obj_Pos;
        GameObject Obj_Iterm;
        List<UISprite> listLDIterm = new List<UISprite>();
        List<byte> listLDData = new List<byte>();
        Vector3 mViewPos;
        float mDistane;
        int mShowNum;
        bool isShow;
        Action CallBack;

        void Awake()
        {
            Anim = this.gameObject.GetComponent<Animation>();

            BtnClose = UICommonHelp.FindChildByName<UIButton>(transform.gameObject, "UI_Group/Button_Get");
            // Collecting plays a sound and sends choice 5, then hands a positive stake to
            // GameUIManager to update the bankroll label.
            EventDelegate.Set(BtnClose.onClick, () =>
            {
                EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("bell"));   //音效

                SendData(5);

                if (winBet > 0) GameUIManager.Instance.BetRateUISetLblBankRoll(winBet);
            });
            BtnHei = UICommonHelp.FindChildByName<UIButton>(transform.gameObject, "UI_Group/BtnBlack");
            EventDelegate.Set(BtnHei.onClick, OnPressHei);
            BtnHong = UICommonHelp.FindChildByName<UIButton>(transform.gameObject, "UI_Group/BtnRed");
            EventDelegate.Set(BtnHong.onClick, OnPressHong);
            LbWinAllScore = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "UI_Group/Score_Box/Label_Win");
            LbWinScore = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "UI_Group/Win_Box/Label_Win");
            AniOpenCard = UICommonHelp.FindChildByName<Animation>(transform.gameObject, "UI_Group/KaiPai");
            IconCard = UICommonHelp.FindChildByName<UISprite>(transform.gameObject, "UI_Group/KaiPai/Card_1");

            GoWinScore = UICommonHelp.FindChildByName(transform.gameObject, "UI_Group/Win_Box").gameObject;
            winObj = UICommonHelp.FindChildByName(transform.gameObject, "UI_Group/Win").gameObject;
            loseObj = UICommonHelp.FindChildByName(transform.gameObject, "UI_Group/Lose").gameObject;
            Obj_Pos = UICommonHelp.FindChildByName(transform.gameObject, "UI_Group/Scroll View_History").gameObject;
            ItemParent = UICommonHelp.FindChildByName(transform.gameObject, "UI_Group/Scroll View_History/Grid").gameObject;
            Obj_Iterm = UICommonHelp.FindChildByName(transform.gameObject, "UI_Group/Scroll View_History/Record").gameObject;
            // The history scroll view's start position is stored so ReSet can return to it, and
            // the clipping is aligned with that position.
            mViewPos = Obj_Pos.transform.localPosition;
            Obj_Pos.GetComponent<UIPanel>().clipOffset = new Vector2(-Obj_Pos.transform.localPosition.x, 0);
        }
        /// <summary>
        /// 重置操作、初始化数据。
        /// </summary>
        public void ReSet(List<byte> listLD, long _winBet)
        {
            // Index 4 of cardName is the sprite shown before any card is revealed. Indexes 0 to 3
            // are the four card sprites used by SetCardData and by the history.
            IconCard.spriteName = cardName[4];
            winBet = _winBet;
            LbWinAllScore.text = GameBase.ParseValue(winBet);
            GoWinScore.SetActive(false);
            winObj.SetActive(false);
            loseObj.SetActive(false);
            Obj_Pos.transform.localPosition = mViewPos;
            Obj_Pos.GetComponent<UIPanel>().clipOffset = new Vector2(-Obj_Pos.transform.localPosition.x, 0);
            // The history is copied before UpdateRecord maps it onto the pooled sprites.
            listLDData.Clear();
            listLDData.AddRange(listLD);
            UpdateRecord();
        }
        /// <summary>
        /// 接收开奖。
        /// </summary>
        /// <param name="icard"></param>
        /// <param name="iMoney"></param>
        /// <param name="iWinMoney"></param>
        /// <param name="rateList">刷新记录列表。</param>
        public void ReceiveOpenPrize(int icard, long iMoney, long iWinMoney,List<byte> rateList)
        {
            // The result runs as a coroutine so the reveal is paced out: 1.5 seconds before
            // closing on a loss, and 2.5 seconds before the redraw on a win.
            StartCoroutine(OpenPrize(icard,iMoney,iWinMoney,rateList));            
        }
        IEnumerator OpenPrize(int icard, long iMoney, long iWinMoney, List<byte> rateList)
        {
            // The total label is updated straight away, before the card turns over.
            LbWinAllScore.text = GameBase.ParseValue(iMoney);
            if (iWinMoney > 0)
            {
                EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("ratewin"));   /// 音效                
                LbWinScore.text = GameBase.ParseValue(iWinMoney);
                GoWinScore.SetActive(true);
                winObj.SetActive(true);
            }
            else
            {
                EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("ratelose"));   /// 音效
                loseObj.SetActive(true);
            }

            AniOpenCard.Play();

            // The card face is set half a second into the flip animation.
            yield return new WaitForSeconds(0.5f);
            SetCardData(icard);

            yield return new WaitForSeconds(1f);
            // On a loss the screen closes after one more second. On a win it waits two seconds in
            // all, then ReSet redraws the screen with the new history and with iMoney as the new
            // stake, which hides the win and lose markers again.
            if (iWinMoney <= 0)
            {
                HideUi();
            }
            else
            {
                yield return new WaitForSeconds(1f);
                ReSet(rateList,iMoney);
            }
        }
        /// <summary>
        /// 设置扑克正反面
        /// </summary>
        void SetCardData(int CardData)
        {
            // CardData must be a valid index into cardName, from 0 to 4.
            IconCard.spriteName = cardName[CardData];
        }
        /// 从对象池中获取。如果没有足够的，则重新创建一个。
        private UISprite GetLDItermObj(int nIndex)
        {
            // UpdateRecord asks for indexes in ascending order, so the pool only grows at its end
            // and listLDIterm[n] matches index n.
            if (nIndex < listLDIterm.Count)
            {
                listLDIterm[nIndex].gameObject.SetActive(true);
                listLDIterm[nIndex].gameObject.name = "iterm" + nIndex;
                return listLDIterm[nIndex];
            }
            else
            {
                GameObject go = (GameObject)GameObject.Instantiate(Obj_Iterm);
                go.name = "iterm" + nIndex;
                go.SetActive(true);
                go.transform.parent = ItemParent.transform;
                go.transform.position = Vector3.zero;
                go.transform.localScale = Vector3.one;
                ItemParent.GetComponent<UIGrid>().Reposition();
                // The template's own UISprite is kept for the new entry instead of adding a
                // component.
                UISprite tpInfo = go.GetComponent<UISprite>();
                listLDIterm.Add(tpInfo);
                return tpInfo;
            }
        }
        public void UpdateRecord()
        {            
            int nNum = listLDData.Count-1;
            // With 20 or fewer entries, every pooled sprite is hidden before the needed ones are
            // reactivated.
            if(nNum<20)
            {
                for (int i = 0; i < listLDIterm.Count; i++)
                {
                    listLDIterm[i].gameObject.SetActive(false);
                }
            }
            // Entries are laid out in reverse. With history [0, 3, 1], sprite 0 shows cardName[1],
            // sprite 1 shows cardName[3] and sprite 2 shows cardName[0]; each byte must be in the
            // range 0 to 4.
            for (int i = nNum; i >= 0; i--)
            {
                UISprite tpInfo = GetLDItermObj(nNum - i);
                tpInfo.spriteName = cardName[listLDData[i]];
            }
        }
        /// <summary>
        /// 获取下注数据。
        /// </summary>
        void OnPressHei() { SendData(0); }
        /// <summary>
        /// 获取下注数据。
        /// </summary>
        void OnPressHong() { SendData(1); }
        /// <summary>
        /// Builds the guess message from this player's seat and the choice byte: the buttons pass 0
        /// or 1, and collecting passes 5.
        /// </summary>
        void SendData(byte chooseIndex)
        {
            //猜大小消息
            CMD_GM_Client_GuessBigSmall mGuessBigSmall = new CMD_GM_Client_GuessBigSmall();
            mGuessBigSmall.nDeskStation = CommonBase.MyUserInfo.iDeskStation;
            mGuessBigSmall.byPlayerChoose = chooseIndex;
            GameManager.Instance.SendGameData(mGuessBigSmall, 2000180, (int)ASS_GAME_TYPE.GM_SUB_C_GUESSBIGSMALL);
            
        }
        public void ShowUi(Action _CallBack)
        {
            this.CallBack = _CallBack;
            if (Anim)
            {
                AnimationClip clip = Anim.GetClip("Show");
                if (clip)
                {
                    Anim.enabled = true;
                    Anim.Play("Show");
                }
            }
        }
        public void HideUi()
        {
            // CallBack runs before the active check, so it fires even when the screen is already
            // hidden. ShowUi must have set it beforehand.
            this.CallBack();
            if (this.gameObject.activeSelf == false) return;
            float time = 0;
            if (Anim)
            {
                AnimationClip clip = Anim.GetClip("Hide");
                if (clip)
                {
                    Anim.enabled = true;
                    Anim.Play("Hide");
                    time = clip.length;
                }
            }
            // Stopping all coroutines also ends any OpenPrize sequence still running before the
            // hide wait starts.
            StopAllCoroutines();
            StartCoroutine(yieldHide(time));
        }
        IEnumerator yieldHide(float time)
        {
            yield return new WaitForSeconds(time);
            this.gameObject.SetActive(false);
        }
    }
}
