/*
 * Drives the end-of-round settlement panel. Awake caches child widgets by path, hooks the close
 * button to Hide, and keeps the big-win object and the own-result box hidden. Show sets the four
 * hand-type sprites and rates positions 1 to 3 against the banker position with BetterWinOrLose.
 * It then writes the banker amounts, and the local user's amounts when that user is not the
 * banker. Finally it passes the station and score arrays to ReSetPlayerBank, which rebuilds the
 * pooled player rows through UpdateRecord. Hide plays the Hide clip and deactivates the panel once
 * the clip ends.
 */
using Common;
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
namespace landeria
{
    public class UIJiesuan : MonoBehaviour
    {

        UIButton BtnClose;
        Animation Anim;
        GameObject GoWinObj;
        UISprite[] IconCardType = new UISprite[4];//麻将牌型（Icon）
        UISprite[] IconWinOrLose = new UISprite[4];//开奖结果图标
        GameObject GoUsXian;
        UILabel LbZhuangName, LbZhuangWinMoney, LbZhuangLoseMoney, LbUsXianName, LbUsXianWinMoney, LbUsXianLoseMoney;
        GameObject ItemParent, Obj_Pos, Obj_Iterm;
        List<UIJSPlayerItem> listLDIterm = new List<UIJSPlayerItem>();
        /// <summary>
        /// Row count read by UpdateRecord, which loops from 0 to mPlayerCount - 1 and indexes
        /// mMaxPlayerStation and mMaxPlayerSouce with it. ReSetPlayerBank sets it together with
        /// those arrays.
        /// </summary>
        private int mPlayerCount = Byte.MaxValue;
        private byte[] mMaxPlayerStation = new byte[5];
        private Int64[] mMaxPlayerSouce = new Int64[5];
        /// <summary>
        /// Indexed directly by the result of BetterWinOrLose: 0 picks the lose sprite, 1 the win
        /// sprite and 2 the tie sprite.
        /// </summary>
        string[] SYHName = { "UI_JS_lose", "UI_JS_win", "UI_JS_he" };
        /// <summary>
        /// Starting local position of the scroll view. ReSetPlayerBank restores it so each showing
        /// starts unscrolled.
        /// </summary>
        Vector3 mViewPos;

        void Awake()
        {
            BtnClose = UICommonHelp.FindChildByName<UIButton>(transform.gameObject, "UIGroup/BtnClose");
            // The close button is optional; without it the panel can still be closed by calling
            // Hide.
            if (BtnClose)
            {
                EventDelegate.Set(BtnClose.onClick, delegate ()
                {
                    Hide();
                });
            }
            Anim = transform.GetComponent<Animation>();
            GoWinObj = UICommonHelp.FindChildByName(transform.gameObject, "Big_Win").gameObject;
            for (int i = 0; i < IconCardType.Length; i++)
            {
                IconCardType[i] = UICommonHelp.FindChildByName<UISprite>(transform.gameObject, "UIGroup/Score_Group/Icon_PaiXing_" + i);
                IconWinOrLose[i] = UICommonHelp.FindChildByName<UISprite>(transform.gameObject, "UIGroup/Score_Group/Icon_WinOrLose_" + i);
            }
            GoUsXian = UICommonHelp.FindChildByName(transform.gameObject, "UIGroup/Score_Group/IconBox_Xian").gameObject;
            LbZhuangName = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "UIGroup/Score_Group/IconBox_Zhuang/Label_Name");
            LbZhuangWinMoney = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "UIGroup/Score_Group/IconBox_Zhuang/Label_Win");
            LbZhuangLoseMoney = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "UIGroup/Score_Group/IconBox_Zhuang/Label_Lose");
            LbUsXianName = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "UIGroup/Score_Group/IconBox_Xian/Label_Name");
            LbUsXianWinMoney = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "UIGroup/Score_Group/IconBox_Xian/Label_Win");
            LbUsXianLoseMoney = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "UIGroup/Score_Group/IconBox_Xian/Label_Lose");
            Obj_Pos = UICommonHelp.FindChildByName(transform.gameObject, "UIGroup/ScrollView_Player").gameObject;
            ItemParent = UICommonHelp.FindChildByName(transform.gameObject, "UIGroup/ScrollView_Player/Grid").gameObject;
            Obj_Iterm = UICommonHelp.FindChildByName(transform.gameObject, "UIGroup/ScrollView_Player/Item_Player").gameObject;
            mViewPos = Obj_Pos.transform.localPosition;
            // Sets the clip offset to the negated world x of the scroll view so the clipped area
            // lines up with its start. ReSetPlayerBank repeats this after restoring the position.
            Obj_Pos.GetComponent<UIPanel>().clipOffset = new Vector2(-Obj_Pos.transform.position.x, 0);

            // The win effect and the own-result box start hidden; Show turns them on when they
            // apply.
            InstanceHide();
        }
        void InstanceHide()
        {
            GoWinObj.SetActive(false);
            GoUsXian.SetActive(false);
        }

        /// <summary>
        /// 重置玩家赢取信息
        /// </summary>
        public void ReSetPlayerBank(int mplayCount, byte[] station, Int64[] source)
        {
            // Restores the saved scroll position before the rows are refilled, so the list is not
            // left scrolled from the previous round.
            Obj_Pos.transform.localPosition = mViewPos;
            Obj_Pos.GetComponent<UIPanel>().clipOffset = new Vector2(-Obj_Pos.transform.position.x, 0);
            mMaxPlayerStation = new byte[5];
            mMaxPlayerSouce = new Int64[5];
            mPlayerCount = mplayCount;
            // The arrays are stored by reference, not copied, so the caller's arrays are what
            // UpdateRecord reads. They need at least mplayCount entries.
            mMaxPlayerStation = station;
            mMaxPlayerSouce = source;
            UpdateRecord();
        }
        /// <summary>
        /// 获得录单
        /// </summary>
        UIJSPlayerItem GetLDItermObj(int nIndex)
        {
            // Rows are pooled. An index already in the list is reused and reactivated; otherwise a
            // new row is cloned from the template and appended.
            if (nIndex < listLDIterm.Count)
            {
                listLDIterm[nIndex].gameObject.SetActive(true);
                return listLDIterm[nIndex];
            }
            GameObject TempGameObject = GameObject.Instantiate(Obj_Iterm);
            TempGameObject.name = "iterm" + nIndex;
            TempGameObject.SetActive(true);
            // The clone is put under the grid and its scale is reset to one so it keeps the
            // template's size. Reposition then lays out the grid again, including the new row.
            TempGameObject.transform.parent = ItemParent.transform;
            TempGameObject.transform.position = Vector3.zero;
            TempGameObject.transform.localScale = Vector3.one;
            ItemParent.GetComponent<UIGrid>().Reposition();

            // The clone is already active when the component is added, so its Awake runs here,
            // before Init and before the caller's ReSetInstance.
            UIJSPlayerItem TempInstance = TempGameObject.AddComponent<UIJSPlayerItem>();
            TempInstance.Init();
            listLDIterm.Add(TempInstance);
            return TempInstance;
        }
        public void UpdateRecord()
        {
            // nCount is the last index, so the loop runs mPlayerCount times; for 3 players it
            // visits 0, 1 and 2.
            int nCount = mPlayerCount - 1;
            // Every pooled row is hidden first, so rows left over from a bigger previous round
            // stay hidden. GetLDItermObj turns back on only the rows it returns.
            for (int i = 0; i < listLDIterm.Count; i++)
            {
                listLDIterm[i].gameObject.SetActive(false);

            }
            for (int i = 0; i <= nCount; i++)
            {
                SUserBaseInfo playerInfo = GameManager.Instance.GetUserByStation(mMaxPlayerStation[i]);
                // A station with no known user gets no row and is only logged.
                if (playerInfo != null)
                {
                    UIJSPlayerItem item = GetLDItermObj(i);
                    if (item != null)
                        item.ReSetInstance(i, playerInfo.szNickName, mMaxPlayerSouce[i]);
                }
                else
                {
                    LogUtility.Log(false, "玩家为空！" + mMaxPlayerStation[i]);
                }
            }
        }
        public void Show(PrizeItem prizeData, long myWinLose, long zhuangWinLose, int zhuangStation, byte[] playerStation, Int64[] playerwinSource, int PlayerCount)
        {
            for (int i = 0; i < IconCardType.Length; i++)
            {
                // Points above 100 all map to the 200 sprite. For example, ZhuangPoint 150 gives
                // txt_JSpaixing_200, while 100 keeps txt_JSpaixing_100. Icon 0 is the banker and
                // icons 1 to 3 are the other three positions.
                if (i == 0)
                    IconCardType[i].spriteName = "txt_JSpaixing_" + (prizeData.ZhuangPoint > 100 ? 200 : prizeData.ZhuangPoint);
                else if (i == 1)
                    IconCardType[i].spriteName = "txt_JSpaixing_" + (prizeData.ShangPoint > 100 ? 200 : prizeData.ShangPoint);
                else if (i == 2)
                    IconCardType[i].spriteName = "txt_JSpaixing_" + (prizeData.ZhongPoint > 100 ? 200 : prizeData.ZhongPoint);
                else if (i == 3)
                    IconCardType[i].spriteName = "txt_JSpaixing_" + (prizeData.XiaPoint > 100 ? 200 : prizeData.XiaPoint);
            }
            // Each position's tiebreak value is the larger of its two tiles. The banker uses
            // MaJiangPoint[0] and [1], and the others use pairs [2,3], [4,5] and [6,7], so
            // MaJiangPoint needs at least eight entries.
            int dianShu1 = Max(prizeData.MaJiangPoint[0], prizeData.MaJiangPoint[1]);
            // The banker is passed as the first side, so each icon shows the result from the other
            // position's side: win when it beats the banker.
            IconWinOrLose[1].spriteName = SYHName[BetterWinOrLose(prizeData.ZhuangPoint, prizeData.ShangPoint, dianShu1, Max(prizeData.MaJiangPoint[2], prizeData.MaJiangPoint[3]))];
            IconWinOrLose[2].spriteName = SYHName[BetterWinOrLose(prizeData.ZhuangPoint, prizeData.ZhongPoint, dianShu1, Max(prizeData.MaJiangPoint[4], prizeData.MaJiangPoint[5]))];
            IconWinOrLose[3].spriteName = SYHName[BetterWinOrLose(prizeData.ZhuangPoint, prizeData.XiaPoint, dianShu1, Max(prizeData.MaJiangPoint[6], prizeData.MaJiangPoint[7]))];

            // The big-win effect is only turned on here. It is turned off again in yieldHide and
            // in Awake, not when a later round has no win.
            if (myWinLose > 0)
            {
                if (!GoWinObj.activeSelf)
                {
                    GoWinObj.SetActive(true);
                }
            }
            LbZhuangWinMoney.text = GameBase.ParseValue(zhuangWinLose);
            SUserBaseInfo info = GameManager.Instance.GetUserByStation(zhuangStation);//庄家信息
            if (info != null)
            {
                LbZhuangName.text = info.szNickName;
            }
            else
            {
                LogUtility.Log(false, "玩家为空！" + zhuangStation);
            }
            //庄家的成绩
            if (zhuangWinLose >= 0)
            {
                // Zero counts as a win: with zhuangWinLose 0 the win label shows "+" followed by
                // the formatted 0. Negative values go to the lose label with no prefix added.
                LbZhuangLoseMoney.gameObject.SetActive(false);
                LbZhuangWinMoney.gameObject.SetActive(true);
                LbZhuangWinMoney.text = "+" + GameBase.ParseValue(zhuangWinLose);
            }
            else
            {
                LbZhuangWinMoney.gameObject.SetActive(false);
                LbZhuangLoseMoney.gameObject.SetActive(true);
                LbZhuangLoseMoney.text = GameBase.ParseValue(zhuangWinLose);
            }
            //自己为闲家的话，则按他的情况来判断

            if (zhuangStation != CommonBase.MyUserInfo.iDeskStation)
            {
                // The own-result box is shown only when the local user's desk station differs from
                // the banker's, so a banker sees just the banker row. Amounts follow the same
                // zero-as-win rule as the banker labels.
                GoUsXian.SetActive(true);
                LbUsXianWinMoney.text = GameBase.ParseValue(myWinLose);
                LbUsXianName.text = CommonBase.MyUserInfo.szNickName;
                if (myWinLose >= 0)
                {
                    LbUsXianWinMoney.gameObject.SetActive(true);
                    LbUsXianLoseMoney.gameObject.SetActive(false);
                    LbUsXianWinMoney.text = "+" + GameBase.ParseValue(myWinLose);
                }
                else
                {
                    LbUsXianWinMoney.gameObject.SetActive(false);
                    LbUsXianLoseMoney.gameObject.SetActive(true);
                    LbUsXianLoseMoney.text = GameBase.ParseValue(myWinLose);
                }
            }
            else
            {
                GoUsXian.SetActive(false);
            }
            // Player rows are refilled before the Show clip starts, so they are already in place
            // when the panel animates in.
            ReSetPlayerBank(PlayerCount, playerStation, playerwinSource);
            if (Anim)
            {
                AnimationClip clipClose = Anim.GetClip("Show");
                // Without a Show clip the panel is filled but no animation runs.
                if (clipClose)
                {
                    Anim.enabled = true;
                    Anim.Play("Show");
                }
            }
        }
        /// <summary> 0为输,1为赢,2为和 </summary>
        public int BetterWinOrLose(int cardType1, int cardType2, int a1, int a2)
        {
            // A higher cardType2 wins (1) and a lower one loses (0). Equal nonzero types tie (2).
            // Equal types of 0 fall back to the tile values: a2 above a1 wins, equal ties, below
            // loses. For example, 0,0,5,7 gives 1 and 0,0,7,7 gives 2.
            int isLoseWin = 0;
            if (cardType1 == cardType2)
            {
                if (cardType1 == 0)
                {
                    if (a2 > a1)
                    {
                        isLoseWin = 1;
                    }
                    else if (a2 == a1)
                    {
                        isLoseWin = 2;
                    }
                }
                else
                {
                    isLoseWin = 2;
                }
            }
            else if (cardType2 > cardType1)
            {
                isLoseWin = 1;
            }
            return isLoseWin;
        }
        /// <summary>
        /// Returns the larger byte widened to int; equal values return a.
        /// </summary>
        public int Max(byte a, byte b)
        {
            if (a < b)
            {
                return b;
            }
            return a;
        }
        public void Hide()
        {
            // Hide on an inactive panel does nothing.
            if (!gameObject.activeSelf) return;
            float ftime = 0;
            if (Anim)
            {
                AnimationClip clipClose = Anim.GetClip("Hide");
                if (clipClose)
                {
                    Anim.enabled = true;
                    Anim.Play("Hide");
                    // The wait matches the clip length. With no Anim or no Hide clip, ftime stays
                    // 0 and the coroutine waits zero seconds before deactivating.
                    ftime = (clipClose.length );
                }
            }
            // Stopping earlier coroutines means a second Hide during the clip replaces the pending
            // deactivation instead of running both.
            StopAllCoroutines();
            StartCoroutine(yieldHide(ftime));
        }
        IEnumerator yieldHide(float time)
        {
            yield return new WaitForSeconds(time);
            // The big-win effect is reset before the panel goes inactive, so the next Show starts
            // without it unless that round is a win.
            UICommonHelp.SetActiveStatus(false, GoWinObj);
            gameObject.SetActive(false);
        }
    }
}
