/*
 * Drives a round-settlement panel that shows three dice faces, the banker's and the local player's
 * win or loss, an optional big-win marker and a scrollable list of per-player results. Awake
 * resolves every child widget once and hides the big-win marker and the local player's box, so
 * Show relies on Awake having run. Show fills the fixed labels and then hands the player arrays to
 * ReSetPlayerBank. ReSetPlayerBank resets the scroll view and rebuilds the rows through
 * UpdateRecord, using a pool that grows but is never destroyed. Hide plays the closing clip and
 * deactivates the object only after the clip's length has passed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Collections;
using Common;

namespace _309
{
    public class UIJiesuan : MonoBehaviour
    {
        // 关闭
        UIButton BtnClose;

        // 动画
        Animation Anim;

        // 大赢家
        GameObject GoWinObj;

        // 本家的ui
        GameObject GoUsXian;
        UILabel LbZhuangName;
        UILabel LbZhuangWinMoney;
        UILabel LbZhuangLoseMoney;
        UILabel LbUsXianName;
        UILabel LbUsXianWinMoney;
        UILabel LbUsXianLoseMoney;

        // SHAIZI
        UISprite[] GoShaiZi = new UISprite[3];

        // PlayerItem
        GameObject ItemParent;
        GameObject Obj_Pos;
        GameObject Obj_Iterm;
        Vector3 mViewPos;
        List<UIJSPlayerItem> listLDIterm = new List<UIJSPlayerItem>();
        /// <summary>
        /// Row count used by UpdateRecord, replaced on every ReSetPlayerBank; UpdateRecord reads
        /// that many entries from the two arrays below, so they must be at least that long.
        /// </summary>
        private int mPlayerCount = 255;
        private byte[] mMaxPlayerStation = new byte[5];
        private long[] mMaxPlayerSouce = new long[5];

        /// <summary>
        /// Resolves widgets by path under this object; several paths are dereferenced with
        /// .gameObject right away, so those children have to exist in the prefab.
        /// </summary>
        private void Awake()
        {
            BtnClose = UICommonHelp.FindChildByName<UIButton>(this.transform.gameObject, "UIGroup/BtnClose");
            if (BtnClose)
            {
                // The close button only starts Hide; the actual deactivation happens later in
                // yieldHide.
                EventDelegate.Set(BtnClose.onClick, delegate()
                {
                    Hide();
                });
            }
            Anim = this.transform.GetComponent<Animation>();
            GoWinObj = UICommonHelp.FindChildByName(this.transform.gameObject, "Big_Win").gameObject;
            for (int i = 0; i < GoShaiZi.Length; i++)
            {
                GoShaiZi[i] = UICommonHelp.FindChildByName<UISprite>(this.transform.gameObject, "UIGroup/Score_Group/Icon_ShaiZi_Target" + i);
            }
            GoUsXian = UICommonHelp.FindChildByName(this.transform.gameObject, "UIGroup/Score_Group/IconBox_Xian").gameObject;
            LbZhuangName = UICommonHelp.FindChildByName<UILabel>(this.transform.gameObject, "UIGroup/Score_Group/IconBox_Zhuang/Label_Name");
            LbZhuangWinMoney = UICommonHelp.FindChildByName<UILabel>(this.transform.gameObject, "UIGroup/Score_Group/IconBox_Zhuang/Label_Win");
            LbZhuangLoseMoney = UICommonHelp.FindChildByName<UILabel>(this.transform.gameObject, "UIGroup/Score_Group/IconBox_Zhuang/Label_Lose");
            LbUsXianName = UICommonHelp.FindChildByName<UILabel>(this.transform.gameObject, "UIGroup/Score_Group/IconBox_Xian/Label_Name");
            LbUsXianWinMoney = UICommonHelp.FindChildByName<UILabel>(this.transform.gameObject, "UIGroup/Score_Group/IconBox_Xian/Label_Win");
            LbUsXianLoseMoney = UICommonHelp.FindChildByName<UILabel>(this.transform.gameObject, "UIGroup/Score_Group/IconBox_Xian/Label_Lose");

            Obj_Pos = UICommonHelp.FindChildByName(this.transform.gameObject, "UIGroup/ScrollView_Player").gameObject;
            ItemParent = UICommonHelp.FindChildByName(this.transform.gameObject, "UIGroup/ScrollView_Player/Grid").gameObject;
            Obj_Iterm = UICommonHelp.FindChildByName(this.transform.gameObject, "UIGroup/ScrollView_Player/Item_Player").gameObject;
            // The scroll view's starting local position is kept so each new result list can scroll
            // back to where it began.
            mViewPos = Obj_Pos.transform.localPosition;
            // Sets the panel clip offset to the negated world x of the scroll view, the same
            // pairing that ReSetPlayerBank reapplies after restoring mViewPos.
            Obj_Pos.GetComponent<UIPanel>().clipOffset = new Vector2(-Obj_Pos.transform.position.x, 0);
            InstanceHide();
        }

        void InstanceHide()
        {
            GoWinObj.SetActive(false);
            GoUsXian.SetActive(false);
        }

        public void ReSetPlayerBank(int mplayCount, byte[] station, long[] source)
        {
            // Undoes any scrolling left from a previous round before the rows are rebuilt.
            Obj_Pos.transform.localPosition = mViewPos;
            Obj_Pos.GetComponent<UIPanel>().clipOffset = new Vector2(-Obj_Pos.transform.position.x, 0);
            mMaxPlayerStation = new byte[5];
            mMaxPlayerSouce = new long[5];
            mPlayerCount = mplayCount;
            // The caller's arrays are stored by reference, so changing them afterwards changes
            // what a later UpdateRecord shows.
            mMaxPlayerStation = station;
            mMaxPlayerSouce = source;
            UpdateRecord();
        }

        /// <summary>
        /// Returns the row for nIndex, reactivating a pooled one when it exists and otherwise
        /// cloning the Item_Player template under the grid. New clones get world position zero and
        /// scale one before the grid repositions them, and UIJSPlayerItem.Init runs once per clone,
        /// not on reuse.
        /// </summary>
        private UIJSPlayerItem GetLDItermObj(int nIndex)
        {
            if (nIndex < listLDIterm.Count)
            {
                listLDIterm[nIndex].gameObject.SetActive(true);
                return listLDIterm[nIndex];
            }

            GameObject go = Instantiate(Obj_Iterm);
            go.name = "iterm" + nIndex;
            go.SetActive(true);
            go.transform.parent = ItemParent.transform;
            go.transform.position = Vector3.zero;
            go.transform.localScale = Vector3.one;
            ItemParent.GetComponent<UIGrid>().Reposition();
            UIJSPlayerItem ld = go.AddComponent<UIJSPlayerItem>();
            ld.Init();
            listLDIterm.Add(ld);
            return ld;
        }

        public void UpdateRecord()
        {
            // Index of the last row to fill; with mPlayerCount 0 it is -1 and the fill loop does
            // nothing, leaving every row hidden.
            int emptyIdx = mPlayerCount - 1;
            // All pooled rows are hidden first so rows from a round with more players do not stay
            // visible.
            for (int i = 0; i < listLDIterm.Count; i++)
            {
                listLDIterm[i].gameObject.SetActive(false);
            }
            for (int i = 0; i <= emptyIdx; i++)
            {
                // A station with no known user is only logged and gets no row filled.
                SUserBaseInfo userInfo = GameManager.Instance.GetUserByStation(mMaxPlayerStation[i]);
                if (userInfo != null)
                {
                    UIJSPlayerItem ld = GetLDItermObj(i);
                    if (ld != null)
                    {
                        ld.ReSetInstance(i, userInfo.szNickName, mMaxPlayerSouce[i]);
                    }
                }
                else
                {
                    LogUtility.Log(false, "玩家为空！" + mMaxPlayerStation[i]);
                }
            }
        }

        /// <summary>
        /// bShaiZi must hold at least three faces, one per dice sprite; a face of 4 selects the
        /// sprite "icon_shaizi_4". myWinLose and zhuangWinLose are signed: zero or more shows the
        /// win label, below zero shows the lose label.
        /// </summary>
        public void Show(byte[] bShaiZi, long myWinLose, long zhuangWinLose, int zhuangStation, byte[] playerStation, long[] playerwinSource, int PlayerCount)
        {
            for (int i = 0; i < GoShaiZi.Length; i++)
            {
                GoShaiZi[i].spriteName = "icon_shaizi_" + bShaiZi[i];
            }
            // The big-win marker is turned on only for a positive own result; it is turned off in
            // yieldHide, not here.
            if (myWinLose > 0 && !GoWinObj.activeSelf)
            {
                GoWinObj.SetActive(true);
            }

            // 庄家
            LbZhuangWinMoney.text = GameBase.ParseValue(zhuangWinLose, false);
            SUserBaseInfo za = GameManager.Instance.GetUserByStation(zhuangStation);
            if (za != null)
            {
                LbZhuangName.text = za.szNickName;
            }
            else
            {
                LogUtility.Log(false, "玩家为空！" + zhuangStation);
            }

            // Example: zhuangWinLose 0 counts as a win and shows "+" before the formatted zero;
            // -500 shows only the lose label, with whatever text ParseValue gives.
            if (zhuangWinLose >= 0L) 
            {
                LbZhuangLoseMoney.gameObject.SetActive(false);
                LbZhuangWinMoney.gameObject.SetActive(true); ;
                LbZhuangWinMoney.text = "+" + GameBase.ParseValue(zhuangWinLose, false);
            }
            else
            {
                LbZhuangWinMoney.gameObject.SetActive(false);
                LbZhuangLoseMoney.gameObject.SetActive(true);
                LbZhuangLoseMoney.text = GameBase.ParseValue(zhuangWinLose, false);
            }

            // The local player's own box appears only when the local player is not the banker,
            // because the banker's result is already in the banker box.
            if (zhuangStation != CommonBase.MyUserInfo.iDeskStation)
            {
                GoUsXian.SetActive(true);
                LbUsXianWinMoney.text = GameBase.ParseValue(myWinLose, false);
                LbUsXianName.text = CommonBase.MyUserInfo.szNickName;

                if (myWinLose >= 0L)
                {
                    LbUsXianWinMoney.gameObject.SetActive(true);
                    LbUsXianLoseMoney.gameObject.SetActive(false);
                    LbUsXianWinMoney.text = "+" + GameBase.ParseValue(myWinLose, false);
                }
                else
                {
                    LbUsXianWinMoney.gameObject.SetActive(false);
                    LbUsXianLoseMoney.gameObject.SetActive(true);
                    LbUsXianLoseMoney.text = GameBase.ParseValue(myWinLose, false);
                }
            }
            else
            {
                GoUsXian.SetActive(false);
            }
            // Rows are rebuilt before the Show clip starts, so the clip plays over filled content.
            ReSetPlayerBank(PlayerCount, playerStation, playerwinSource);
            // With no Animation component or no "Show" clip, the panel gets no opening effect.
            if (Anim)
            {
                AnimationClip ac = Anim.GetClip("Show");
                if (ac)
                {
                    Anim.enabled = true;
                    Anim.Play("Show");
                }
            }   
        }
        /// <summary>
        /// Does nothing when the panel is already inactive, so a close press on a hidden panel
        /// queues no hide.
        /// </summary>
        public void Hide()
        {
            if (!gameObject.activeSelf)
                return;

            // Stays 0 when there is no Hide clip, so yieldHide deactivates after a zero-second
            // wait.
            float time = 0;
            // 动画
            if (Anim)
            {
                AnimationClip ac = Anim.GetClip("Hide");
                if (ac)
                {
                    Anim.enabled = true;
                    Anim.Play("Hide");
                    time = ac.length;
                }
            }
            // Cancels any earlier pending yieldHide so only one timer deactivates the panel.
            StopAllCoroutines();
            StartCoroutine(yieldHide(time));
        }

        IEnumerator yieldHide(float time)
        {
            // Waiting for the clip's length lets the Hide animation finish first; switching the
            // object off sooner would cut the clip.
            yield return new WaitForSeconds(time);
            UICommonHelp.SetActiveStatus(false, GoWinObj);
            gameObject.SetActive(false);
        }
    }
}
