/*
 * Displays one round's win and loss results together with a scrollable list of other players'
 * scores. Awake finds every child widget by path, stores the scroll view's starting position, and
 * hides the big-win object and both score layouts. Show picks one of two layouts by comparing the
 * local player's desk station with zhuangStation and fills its labels. It then calls
 * ReSetPlayerBank, which restores the scroll view and has UpdateRecord fill pooled UIJSPlayerItem
 * rows. Finally Show plays the "Show" clip and activates the panel. Hide plays the "Hide" clip,
 * and yieldHide deactivates the panel once that clip's length has passed.
 */
using System;
using Common;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace _308
{
    public class UIJiesuan : MonoBehaviour
    {
        private UIButton BtnClose;
        private Animation Anim;

        /// <summary>
        /// Activated only when the local result is positive; InstanceHide and yieldHide turn it off
        /// again.
        /// </summary>
        private GameObject GoWinObj;
        /// <summary>
        /// Layout used when the local player's desk station equals zhuangStation; it holds only the
        /// local player's name and result.
        /// </summary>
        private GameObject GoUsZhuang;
        private UILabel LbUsZhuangName;
        private UILabel LbUsZhuangWinMoney;
        private UILabel LbUsZhuangLoseMoney;
        private UISprite IconUsZhuangLoseOrWin;

        /// <summary>
        /// Layout used otherwise, holding both the zhuangStation player's labels and the local
        /// player's labels below.
        /// </summary>
        private GameObject GoUsXian;
        private UILabel LbZhuangName;
        private UILabel LbZhuangWinMoney;
        private UILabel LbZhuangLoseMoney;
        private UISprite IconZhuangLoseOrWin;

        private UILabel LbUsXianName;
        private UILabel LbUsXianWinMoney;
        private UILabel LbUsXianLoseMoney;
        private UISprite IconUsXianLoseOrWin;

        private GameObject ItemParent;
        private GameObject Obj_Pos;
        private GameObject Obj_Iterm;

        /// <summary>
        /// Local position of the scroll view captured in Awake and restored on every
        /// ReSetPlayerBank, so each showing starts unscrolled.
        /// </summary>
        private Vector3 mViewPos;

        /// <summary>
        /// Pool of rows that only grows; UpdateRecord hides them all and reactivates the ones it
        /// fills.
        /// </summary>
        private List<UIJSPlayerItem> listLDIterm = new List<UIJSPlayerItem>();

        /// <summary>
        /// Number of rows UpdateRecord fills, taken from ReSetPlayerBank.
        /// </summary>
        private int mPlayerCount = 255;
        /// <summary>
        /// Read by row index in UpdateRecord, so both arrays need at least mPlayerCount entries.
        /// </summary>
        byte[] mMaxPlayerStation = new byte[5];
        long[] mMaxPlayerSouce = new long[5];


        void Awake()
        {
            BtnClose = UICommonHelp.FindChildByName<UIButton>(gameObject, "UIGroup/BtnClose");
            if (BtnClose)
            {
                // Closing goes through Hide so the hide animation plays before the panel is
                // deactivated.
                EventDelegate.Set(BtnClose.onClick, () =>
                {
                    Hide();
                });
            }
            Anim = transform.GetComponent<Animation>();

            GoWinObj = UICommonHelp.FindChildByName(gameObject, "Big_Win").gameObject;
            GoUsZhuang = UICommonHelp.FindChildByName(gameObject, "UIGroup/Score_Group1").gameObject;
            LbUsZhuangName = UICommonHelp.FindChildByName<UILabel>(gameObject, "UIGroup/Score_Group1/IconBox_Zhuang/Label_Name");
            LbUsZhuangWinMoney = UICommonHelp.FindChildByName<UILabel>(gameObject, "UIGroup/Score_Group1/IconBox_Zhuang/Label_Win");
            LbUsZhuangLoseMoney = UICommonHelp.FindChildByName<UILabel>(gameObject, "UIGroup/Score_Group1/IconBox_Zhuang/Label_Lose");
            IconUsZhuangLoseOrWin = UICommonHelp.FindChildByName<UISprite>(gameObject, "UIGroup/Score_Group1/IconBox_Zhuang/Icon_LossOrWin_Target");

            GoUsXian = UICommonHelp.FindChildByName(gameObject, "UIGroup/Score_Group0").gameObject;
            LbZhuangName = UICommonHelp.FindChildByName<UILabel>(gameObject, "UIGroup/Score_Group0/IconBox_Zhuang/Label_Name");
            LbZhuangWinMoney = UICommonHelp.FindChildByName<UILabel>(gameObject, "UIGroup/Score_Group0/IconBox_Zhuang/Label_Win");
            LbZhuangLoseMoney = UICommonHelp.FindChildByName<UILabel>(gameObject, "UIGroup/Score_Group0/IconBox_Zhuang/Label_Lose");
            IconZhuangLoseOrWin = UICommonHelp.FindChildByName<UISprite>(gameObject, "UIGroup/Score_Group0/IconBox_Zhuang/Icon_LossOrWin_Target");

            LbUsXianName = UICommonHelp.FindChildByName<UILabel>(gameObject, "UIGroup/Score_Group0/IconBox_Xian/Label_Name");
            LbUsXianWinMoney = UICommonHelp.FindChildByName<UILabel>(gameObject, "UIGroup/Score_Group0/IconBox_Xian/Label_Win");
            LbUsXianLoseMoney = UICommonHelp.FindChildByName<UILabel>(gameObject, "UIGroup/Score_Group0/IconBox_Xian/Label_Lose");
            IconUsXianLoseOrWin = UICommonHelp.FindChildByName<UISprite>(gameObject, "UIGroup/Score_Group0/IconBox_Xian/Icon_LossOrWin_Target");

            Obj_Pos = UICommonHelp.FindChildByName(gameObject, "UIGroup/ScrollView_Player").gameObject;
            ItemParent = UICommonHelp.FindChildByName(gameObject, "UIGroup/ScrollView_Player/Grid").gameObject;
            Obj_Iterm = UICommonHelp.FindChildByName(gameObject, "UIGroup/ScrollView_Player/Item_Player").gameObject;

            mViewPos = Obj_Pos.transform.localPosition;
            // Sets the panel clip offset to the negated world x of the scroll view;
            // ReSetPlayerBank repeats this after restoring the position.
            Obj_Pos.GetComponent<UIPanel>().clipOffset = new Vector2(-Obj_Pos.transform.position.x, 0);

            // Starts with neither score layout nor the big-win object showing until Show chooses
            // one.
            InstanceHide();
        }

        void InstanceHide()
        {
            GoWinObj.SetActive(false);
            GoUsZhuang.SetActive(false);
            GoUsXian.SetActive(false);
        }

        public void ReSetPlayerBank(int mplayCount, byte[] station, long[] source)
        {
            // Resets the scroll before rows are rebuilt, so a list scrolled during an earlier
            // showing opens at its start.
            Obj_Pos.transform.localPosition = mViewPos;
            Obj_Pos.GetComponent<UIPanel>().clipOffset = new Vector2(-Obj_Pos.transform.position.x, 0);
            mMaxPlayerStation = new byte[5];
            mMaxPlayerSouce = new long[5];
            mPlayerCount = mplayCount;
            // Stores the caller's arrays themselves, not copies, so changes the caller makes later
            // are seen by the next UpdateRecord.
            mMaxPlayerStation = station;
            mMaxPlayerSouce = source;
            UpdateRecord();
        }

        /// <summary>
        /// Returns row nIndex, reactivating a pooled one if it exists; otherwise it clones the
        /// template under the grid, repositions the grid, adds a UIJSPlayerItem, calls Init on it
        /// and appends it to the pool.
        /// </summary>
        UIJSPlayerItem GetLDItermObj(int nIndex)
        {
            if (nIndex < listLDIterm.Count)
            {
                listLDIterm[nIndex].gameObject.SetActive(true);
                return listLDIterm[nIndex];
            }

            var NewItermObj = GameObject.Instantiate(Obj_Iterm) as GameObject;
            NewItermObj.name = "iterm" + nIndex;
            NewItermObj.SetActive(true);
            NewItermObj.transform.parent = ItemParent.transform;
            NewItermObj.transform.position = Vector3.zero;
            NewItermObj.transform.localScale = Vector3.one;
            ItemParent.GetComponent<UIGrid>().Reposition();

            UIJSPlayerItem LDIterm = NewItermObj.AddComponent<UIJSPlayerItem>();
            LDIterm.Init();
            listLDIterm.Add(LDIterm);
            return LDIterm;
        }

        /// <summary>
        /// Hides every pooled row, then fills rows 0 to mPlayerCount-1. For example, with 3 players
        /// and 5 pooled rows, rows 0 to 2 are shown and rows 3 and 4 stay hidden. With 0 players
        /// the loop does not run and every row stays hidden.
        /// </summary>
        public void UpdateRecord()
        {
            var nCount = mPlayerCount - 1;
            for (int i = 0; i < listLDIterm.Count; i++)
            {
                listLDIterm[i].gameObject.SetActive(false);
            }
            for (int i = 0; i <= nCount; i++)
            {
                var userInfo = GameManager.Instance.GetUserByStation(mMaxPlayerStation[i]);
                // A station with no user logs a message and leaves that row hidden.
                if (userInfo != null)
                {
                    var obj = GetLDItermObj(i);
                    if (obj != null)
                    {
                        obj.ReSetInstance(i, userInfo.szNickName, mMaxPlayerSouce[i]);
                    }
                }
                else
                    LogUtility.Log(false, "玩家为空！" + mMaxPlayerStation[i]);
            }

        }

    

       /// <summary>
       /// Both the local and the zhuangStation results are shown with a "+" prefix when they are
       /// zero or more. Negative values go to the separate loss label without a prefix.
       /// </summary>
       public void Show(long myWinLose, long zhuangWinLose, int zhuangStation, byte[] playerStation, long[] playerwinSource, int PlayerCount)
        {
            // A zero or negative result leaves the big-win object in whatever state it was in;
            // Hide turns it off.
            if (myWinLose > 0 && !GoWinObj.activeSelf)
            {
                GoWinObj.SetActive(true);
            }
            if (zhuangStation != CommonBase.MyUserInfo.iDeskStation)
            {
                GoUsZhuang.SetActive(false);
                GoUsXian.SetActive(true);
                LbZhuangWinMoney.text = GameBase.ParseValue(zhuangWinLose);
                var userInfo = GameManager.Instance.GetUserByStation(zhuangStation);
                if (userInfo != null)
                {
                    LbZhuangName.text = userInfo.szNickName;
                }
                else
                    LogUtility.Log(false, "玩家为空！" + zhuangStation);

                // Example: zhuangWinLose 0 shows the win label with "+" plus the formatted value,
                // while -50 shows only the loss label.
                if (zhuangWinLose >= 0)
                {
                    LbZhuangLoseMoney.gameObject.SetActive(false);
                    LbZhuangWinMoney.gameObject.SetActive(true);
                    LbZhuangWinMoney.text = "+" + GameBase.ParseValue(zhuangWinLose);
                }
                else
                {
                    LbZhuangWinMoney.gameObject.SetActive(false);
                    LbZhuangLoseMoney.gameObject.SetActive(true);
                    LbZhuangLoseMoney.text =  GameBase.ParseValue(zhuangWinLose);
                }
            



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

                // The local player is at zhuangStation here, so the labels show myWinLose and the
                // local nickname.
                GoUsZhuang.SetActive(true);
                GoUsXian.SetActive(false);
                LbUsZhuangWinMoney.text = GameBase.ParseValue(zhuangWinLose);
                LbUsZhuangName.text = CommonBase.MyUserInfo.szNickName;
                if (myWinLose >= 0)
                {
                    LbUsZhuangLoseMoney.gameObject.SetActive(false);
                    LbUsZhuangWinMoney.gameObject.SetActive(true);
                    LbUsZhuangWinMoney.text = "+" + GameBase.ParseValue(myWinLose);
                }
                else
                {
                    LbUsZhuangWinMoney.gameObject.SetActive(false);
                    LbUsZhuangLoseMoney.gameObject.SetActive(true);
                    LbUsZhuangLoseMoney.text = GameBase.ParseValue(myWinLose);
                }
            }
            // Rows are rebuilt before the show animation starts, so they are filled when the panel
            // appears.
            ReSetPlayerBank(PlayerCount, playerStation, playerwinSource);

            // The "Show" clip plays only if the Animation component exists and contains that clip;
            // the panel is activated either way.
            if (Anim)
            {
                AnimationClip ac = Anim.GetClip("Show");
                if (ac)
                {
                    Anim.enabled = true;
                    Anim.Play("Show");
                }
            }

            gameObject.SetActive(true);

        }


        /// <summary>
        /// Does nothing if the panel is already inactive, because a coroutine cannot be started on
        /// an inactive object.
        /// </summary>
        public void Hide()
        {
            if (!gameObject.activeSelf)
                return;

            // Stays 0 when there is no "Hide" clip, so yieldHide deactivates the panel after a
            // zero-second wait.
            float time = 0;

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
            // Cancels a pending yieldHide so repeated Hide calls do not stack delayed
            // deactivations.
            this.StopAllCoroutines();
            StartCoroutine(yieldHide(time));
        }

        /// <summary>
        /// After the wait, turns off the big-win object and the whole panel; the score layouts are
        /// left as they are for the next Show to set.
        /// </summary>
        IEnumerator yieldHide(float time)
        {
            yield return new WaitForSeconds(time);

            UICommonHelp.SetActiveStatus(false, GoWinObj);
            gameObject.SetActive(false);
        }

    }
}
