/*
 * Drives a slide-in panel listing the seats waiting to become banker, with one button to join that
 * queue and one to leave it. Awake caches the child widgets by path and wires the buttons, and the
 * box itself is clickable to slide it back out. ShowUI and HideUI tween the box between x = -366
 * and x = -666, and use x = -400 to tell whether it is shown or hidden. SetShangZhuanglistInfo
 * copies the incoming seat list into mPlayerStation and calls UpdateRecord, which fills pooled
 * rows from GetLDItermObj with each seated user's nickname and money.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Common;

namespace _308
{
    /// <summary>
    /// 上庄列表界面
    /// </summary>
    public class UIShangZhuangList : MonoBehaviour
    {

        #region UI控件
        
        private UIButton BtnShangZhuang;
        private UIButton BtnXiaZhuang; 

        private UILabel LbLeastMoney; //上庄需要的银两
        private UILabel LbShangZhuangCount; //上庄的人数

        private UnityEngine.GameObject ItemParent;
        private UnityEngine.GameObject Obj_Pos;
        private UnityEngine.GameObject Obj_Iterm;

        private TweenPosition BoxAnimaPos;

        #endregion

        /// <summary>
        /// Pool of row views; it only grows, and rows beyond the current list length are hidden
        /// rather than destroyed.
        /// </summary>
        List<UIPlayerInfo> listSZIterm = new List<UIPlayerInfo>(); 
        /// <summary>
        /// Starting local position of the scroll view, captured in Awake so ShowUI can scroll the
        /// list back to its start.
        /// </summary>
        private Vector3 mViewPos; 

        /// <summary>
        /// Copy of the last seat list passed to SetShangZhuanglistInfo; UpdateRecord reads its
        /// order to fill the rows.
        /// </summary>
        List<byte> mPlayerStation = new List<byte>(); //上庄列表

        void Awake()
        {
            BtnShangZhuang = UICommonHelp.FindChildByName<UIButton>(this.transform.gameObject, "Shanghuang_Box/Button_ShangZhuang");
            if (BtnShangZhuang) EventDelegate.Set(BtnShangZhuang.onClick, BtnShangZhuangPress);

            BtnXiaZhuang = UICommonHelp.FindChildByName<UIButton>(this.transform.gameObject, "Shanghuang_Box/Button_XiaZhuang");
            if (BtnXiaZhuang) EventDelegate.Set(BtnXiaZhuang.onClick, BtnXiaZhuangPress);


            LbLeastMoney = UICommonHelp.FindChildByName<UILabel>(this.transform.gameObject, "Shanghuang_Box/IconTips_0/Label_Coin");
            LbShangZhuangCount = UICommonHelp.FindChildByName<UILabel>(this.transform.gameObject, "Shanghuang_Box/IconTips_1/Label_PaiDui");

            BoxAnimaPos = UICommonHelp.FindChildByName<TweenPosition>(this.transform.gameObject, "Shanghuang_Box");
            // Clicking the box itself slides it out; HideUI turns the box's collider off, so this
            // click only works while the box is shown.
            EventDelegate.Set(BoxAnimaPos.GetComponent<UIButton>().onClick, HideUI);

            Obj_Pos = UICommonHelp.FindChildByName(this.transform.gameObject, "Shanghuang_Box/Shangzhuang_ScrollView").gameObject;
            ItemParent = UICommonHelp.FindChildByName(this.transform.gameObject, "Shanghuang_Box/Shangzhuang_ScrollView/Zhuang_Grid").gameObject;
            Obj_Iterm = UICommonHelp.FindChildByName(this.transform.gameObject, "Shanghuang_Box/Shangzhuang_ScrollView/Item_Zhuang").gameObject;

            mViewPos = Obj_Pos.transform.localPosition;
            Obj_Pos.GetComponent<UIPanel>().clipOffset = Vector2.zero;
        }

        /// <summary>
        /// 上庄按钮按下
        /// </summary>
        void BtnShangZhuangPress()
        {
            CMD_GM_NtInfo set = new CMD_GM_NtInfo();
            set.state = 0; //上庄
            // The local seat number is narrowed to a byte to fit the message; state 0 here and 1
            // in BtnXiaZhuangPress tell the two requests apart.
            set.bDeskStation = (byte)CommonBase.MyUserInfo.iDeskStation;
            //发送上庄请求
            GameManager.Instance.SendGameData<CMD_GM_NtInfo>(set, 2000180, (int)ASS_GAME_MSG_TYPE.GM_SUB_NT_INFO);
        }

        /// <summary>
        /// 下庄按钮按下
        /// </summary>
        void BtnXiaZhuangPress()
        {
            CMD_GM_NtInfo set = new CMD_GM_NtInfo();
            set.state = 1; //下庄
            set.bDeskStation = (byte)CommonBase.MyUserInfo.iDeskStation;
            //发送下庄请求
            GameManager.Instance.SendGameData<CMD_GM_NtInfo>(set, 2000180, (int)ASS_GAME_MSG_TYPE.GM_SUB_NT_INFO);
        }

        /// <summary>
        /// 显示界面
        /// </summary>
        public void ShowUI(bool ShangOrXiaZhuang = true)//true 上庄
        {
            if (ShangOrXiaZhuang)
            {
                BtnShangZhuang.gameObject.SetActive(true);
                BtnXiaZhuang.gameObject.SetActive(false);
            }
            else
            {
                BtnShangZhuang.gameObject.SetActive(false);
                BtnXiaZhuang.gameObject.SetActive(true);
            }

            // Only y and z are restored from mViewPos, and the clip offset is cleared, so the list
            // is back at its start each time the panel is shown.
            Obj_Pos.transform.localPosition = new Vector3(Obj_Pos.transform.localPosition.x, mViewPos.y, mViewPos.z);
            Obj_Pos.GetComponent<UIPanel>().clipOffset = Vector2.zero;

            //已经显示就不再播放动画
            if (BoxAnimaPos.transform.localPosition.x > -400) return;

            // Shown rests at x = -366 and hidden at x = -666, so -400 separates them: a box at
            // -666 tweens to -366, while one already at -366 returned above. Turning the collider
            // on lets the box's own click close it.
            BoxAnimaPos.GetComponent<Collider>().enabled = true;
            BoxAnimaPos.from = new Vector3(-666, 56, 0);
            BoxAnimaPos.to = new Vector3(-366f, 56, 0);
            BoxAnimaPos.enabled = true;
            BoxAnimaPos.ResetToBeginning();
            BoxAnimaPos.PlayForward();
        }

        /// <summary>
        /// 设置上庄列表数据
        /// </summary>
        public void SetShangZhuanglistInfo(long leastMoney, List<byte> playerStationList)
        {
            LbLeastMoney.text = GameBase.ParseValue(leastMoney, false);
            LbShangZhuangCount.text = playerStationList.Count.ToString();//人数设置

            mPlayerStation.Clear();
            mPlayerStation.AddRange(playerStationList);

            // The join button is forced back only when the local seat is neither queued nor the
            // current banker; otherwise the buttons keep whatever state ShowUI set.
            if (!mPlayerStation.Contains((byte)CommonBase.MyUserInfo.iDeskStation)
                && GameUIManager.Instance.StationZhuang != CommonBase.MyUserInfo.iDeskStation)
            {
                BtnShangZhuang.gameObject.SetActive(true);
                BtnXiaZhuang.gameObject.SetActive(false);
            }
            //更新上庄列表
            UpdateRecord();
        }

        /// <summary>
        /// 关闭界面
        /// </summary>
        public void HideUI()
        {
            // Mirror of ShowUI: a box already at -666 is left alone, otherwise it tweens from -366
            // to -666 with its collider turned off.
            if (BoxAnimaPos.transform.localPosition.x < -400) return;

            BoxAnimaPos.GetComponent<Collider>().enabled = false;
            BoxAnimaPos.from = new Vector3(-366f, 56, 0);
            BoxAnimaPos.to = new Vector3(-666, 56, 0);
            BoxAnimaPos.enabled = true;
            BoxAnimaPos.ResetToBeginning();
            BoxAnimaPos.PlayForward();
        }

        /// <summary>
        /// 获取上庄列表项
        /// </summary>
        UIPlayerInfo GetLDItermObj(int nIndex)
        {
            // Rows are matched to list positions by index, so an existing row at that index is
            // reused and shown again.
            if (nIndex < listSZIterm.Count)
            {
                listSZIterm[nIndex].gameObject.SetActive(true);
                return listSZIterm[nIndex];
            }
            UnityEngine.GameObject iterm = UnityEngine.GameObject.Instantiate(Obj_Iterm);
            iterm.name = "iterm" + nIndex;
            iterm.SetActive(true);
            iterm.transform.parent = ItemParent.transform;
            iterm.transform.localPosition = UnityEngine.Vector3.zero;
            iterm.transform.localScale = UnityEngine.Vector3.one;
            // The grid is repositioned after each new child so the clone takes its place in the
            // layout.
            ItemParent.GetComponent<UIGrid>().Reposition();
            UIPlayerInfo script = iterm.AddComponent<UIPlayerInfo>();
            listSZIterm.Add(script);
            return script;
        }

        public void UpdateRecord()
        {
            #region isHide or Show
            // Every row is hidden first and only rows filled below are shown again, so a shorter
            // list leaves the extra rows hidden.
            for (int i = 0; i < listSZIterm.Count; i++)
            {
                listSZIterm[i].gameObject.SetActive(false);
            }
            #endregion
            for (int i = 0; i < mPlayerStation.Count; i++)
            {
                SUserBaseInfo user = GameManager.Instance.GetUserByStation(mPlayerStation[i]);
                // Seats with no user known to GameManager are logged and get no row.
                if (user != null)
                {
                    UIPlayerInfo iterm = GetLDItermObj(i);
                    if (iterm != null)
                    {
                        iterm.SetInfo(user.szNickName, user.iMoney);
                    }
                }
                else
                {
                    LogUtility.Log(false, string.Format("UpdateRecord ==>>station = {0}  SUserBaseInfo user is null ! ",
                        mPlayerStation[i]));
                }
            }
        }
    }
}
