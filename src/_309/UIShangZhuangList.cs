/*
 * Drives a slide-in panel listing the seats queued for ShangZhuang. Awake finds the buttons,
 * labels, scroll view, grid and row template by child path and wires the click handlers, so it
 * must run before ShowUI, HideUI or SetShangZhuanglistInfo. SetShangZhuanglistInfo copies the
 * incoming seat list into mPlayerStation and calls UpdateRecord, which resolves each seat to a
 * user and fills pooled rows from GetLDItermObj. ShowUI and HideUI tween the same box between x
 * -666 and -366 and use x -400 to tell whether it is shown or hidden. The two button handlers send
 * the same command numbers with the local seat, and differ only in state 0 or 1.
 */
using Common;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace _309
{
    public class UIShangZhuangList:MonoBehaviour
    {

        /// <summary>
        /// Only one of these two buttons is active at a time; ShowUI and SetShangZhuanglistInfo
        /// switch between them.
        /// </summary>
        private UIButton BtnShangZhuang, BtnXiaZhuang;
        private UILabel LbLeastMoney;
        private UILabel LbShangZhuangCount;

        private GameObject ItemParent;
        private GameObject Obj_Pos;
        private GameObject Obj_Iterm;

        /// <summary>
        /// Pool of row components created by GetLDItermObj; rows are hidden rather than destroyed,
        /// so rows beyond the current seat count stay in this list but inactive.
        /// </summary>
        private List<UIPlayerInfo> listSZIterm = new List<UIPlayerInfo>();
        /// <summary>
        /// Local copy of the last seat list passed to SetShangZhuanglistInfo, which UpdateRecord
        /// reads.
        /// </summary>
        private List<byte> mPlayerStation = new List<byte>();
        private TweenPosition BoxAnimaPos;
        private Vector3 mViewPos;//记录初始化坐标

        private void Awake()
        {
            BtnShangZhuang = UICommonHelp.FindChildByName<UIButton>(this.transform.gameObject, "Shanghuang_Box/Button_ShangZhuang");
            if (BtnShangZhuang)
            {
                EventDelegate.Set(BtnShangZhuang.onClick, BtnShangZhuangPress);
            }
            BtnXiaZhuang = UICommonHelp.FindChildByName<UIButton>(this.transform.gameObject, "Shanghuang_Box/Button_XiaZhuang");
            if (BtnXiaZhuang)
            {
                EventDelegate.Set(BtnXiaZhuang.onClick, BtnXiaZhuangPress);
            }


            LbLeastMoney = UICommonHelp.FindChildByName<UILabel>(this.transform.gameObject, "Shanghuang_Box/IconTips_0/Label_Coin");
            LbShangZhuangCount = UICommonHelp.FindChildByName<UILabel>(this.transform.gameObject, "Shanghuang_Box/IconTips_1/Label_PaiDui");


            BoxAnimaPos = UICommonHelp.FindChildByName<TweenPosition>(this.transform.gameObject, "Shanghuang_Box");
            // Clicking the box itself hides it; HideUI disables its collider while it slides out,
            // and ShowUI re-enables it.
            EventDelegate.Set(BoxAnimaPos.GetComponent<UIButton>().onClick, HideUI);

            Obj_Pos = UICommonHelp.FindChildByName(this.transform.gameObject, "Shanghuang_Box/Shangzhuang_ScrollView").gameObject;
            ItemParent = UICommonHelp.FindChildByName(this.transform.gameObject, "Shanghuang_Box/Shangzhuang_ScrollView/Zhuang_Grid").gameObject;
            Obj_Iterm = UICommonHelp.FindChildByName(this.transform.gameObject, "Shanghuang_Box/Shangzhuang_ScrollView/Item_Zhuang").gameObject;

            // Saved so ShowUI can restore the scroll view's y and z to this origin, with
            // clipOffset zeroed to match.
            mViewPos = Obj_Pos.transform.localPosition;
            Obj_Pos.GetComponent<UIPanel>().clipOffset = Vector2.zero;
        }

        #region 按钮事件

        /// <summary>
        /// 申请上装
        /// </summary>
        private void BtnShangZhuangPress()
        {
            CMD_GM_NtInfo ntinfo = new CMD_GM_NtInfo();
            ntinfo.state = 0;
            // The seat is narrowed to a byte, the same form as the seats held in mPlayerStation.
            ntinfo.bDeskStation = (byte)CommonBase.MyUserInfo.iDeskStation;
            GameManager.Instance.SendGameData(ntinfo, 2000180, (int)ASS_GAME_MSG_TYPE.GM_SUB_NT_INFO);
        }
        /// <summary>
        /// 申请下装
        /// </summary>
        private void BtnXiaZhuangPress()
        {
            CMD_GM_NtInfo ntinfo = new CMD_GM_NtInfo();
            ntinfo.state = 1;
            ntinfo.bDeskStation = (byte)CommonBase.MyUserInfo.iDeskStation;
            GameManager.Instance.SendGameData(ntinfo, 2000180, (int)ASS_GAME_MSG_TYPE.GM_SUB_NT_INFO);
        }
        #endregion
        /// <summary>
        /// 显示界面
        /// </summary>
        public void ShowUI(bool ShangOrXiaZhuang = true)
        {
            // true shows the ShangZhuang button and false shows the XiaZhuang button; this swap
            // and the scroll reset run even when the box is already out.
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
            // Keeps the current x but restores the saved y and z, returning the list to its
            // initial scroll position; clipOffset is zeroed so the clipped region matches the
            // moved panel.
            Obj_Pos.transform.localPosition = new Vector3(Obj_Pos.transform.localPosition.x, mViewPos.y, mViewPos.z);
            Obj_Pos.GetComponent<UIPanel>().clipOffset = Vector2.zero;
            // The box sits at x -366 when shown and -666 when hidden, so any x right of -400
            // counts as already shown and the slide-in is skipped; e.g. x = -366 returns here.
            if (BoxAnimaPos.transform.localPosition.x > -400)
            {
                return;
            }
            BoxAnimaPos.GetComponent<Collider>().enabled = true;
            BoxAnimaPos.from = new Vector3(-666, 56, 0);
            BoxAnimaPos.to = new Vector3(-366, 56, 0);
            BoxAnimaPos.enabled = true;
            // ResetToBeginning snaps the box to from before PlayForward, so the slide always
            // starts at -666 even if an earlier tween was mid-way.
            BoxAnimaPos.ResetToBeginning();
            BoxAnimaPos.PlayForward();
        }

        /// <summary>
        /// 获取上装玩家列表
        /// </summary>
        /// <param name="leastMoney">上庄最小金额</param>
        /// <param name="playerStationList">上庄玩家座位号集合</param>
        public void SetShangZhuanglistInfo(long leastMoney, List<byte> playerStationList)
        {
            // The count label shows the raw length of the incoming list, including seats that
            // UpdateRecord later skips because they have no user.
            LbLeastMoney.text = GameBase.ParseValue(leastMoney, false);
            LbShangZhuangCount.text = playerStationList.Count.ToString();

            mPlayerStation.Clear();
            mPlayerStation.AddRange(playerStationList);

            // If the local seat is neither queued nor the current StationZhuang, the ShangZhuang
            // button is forced back on; otherwise the buttons keep whatever ShowUI last set.
            if (!mPlayerStation.Contains((byte)CommonBase.MyUserInfo.iDeskStation) && GameUIManager.Instance.StationZhuang != CommonBase.MyUserInfo.iDeskStation)
            {
                BtnShangZhuang.gameObject.SetActive(true);
                BtnXiaZhuang.gameObject.SetActive(false);
            }

            UpdateRecord();
        }

        /// <summary>
        /// 隐藏界面
        /// </summary>
        public void HideUI()
        {
            // Mirrors ShowUI's check: an x left of -400 means the box is already hidden, so the
            // tween and collider change are skipped.
            if (BoxAnimaPos.transform.localPosition.x < -400)
            {
                return;
            }
            // The collider is disabled first so the box cannot be clicked again while it slides
            // from -366 to -666.
            BoxAnimaPos.GetComponent<Collider>().enabled = false;
            BoxAnimaPos.from = new Vector3(-366, 56, 0);
            BoxAnimaPos.to = new Vector3(-666, 56, 0);
            BoxAnimaPos.enabled = true;
            BoxAnimaPos.ResetToBeginning();
            BoxAnimaPos.PlayForward();
        }

        /// <summary>
        /// 获取预设物对象
        /// </summary>
        /// <param name="nIndex"></param>
        /// <returns></returns>
        UIPlayerInfo GetLDItermObj(int nIndex)
        {
            // Reuses the pooled row at this index when one exists and re-activates it; otherwise a
            // new row is cloned from the template.
            if (nIndex < listSZIterm.Count)
            {
                listSZIterm[nIndex].gameObject.SetActive(true);
                return listSZIterm[nIndex];
            }
            GameObject obj = UnityEngine.Object.Instantiate(Obj_Iterm) as GameObject;
            obj.name = "iterm" + nIndex;
            obj.SetActive(true);
            // The clone is parented under the grid and reset to local zero and unit scale, and
            // Reposition then lets UIGrid place it among the existing rows.
            obj.transform.parent = ItemParent.transform;
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            ItemParent.GetComponent<UIGrid>().Reposition();
            // UIPlayerInfo is added to the clone at runtime, and the row is appended, so its
            // position in the pool equals nIndex only when indices are requested in order from 0.
            UIPlayerInfo iterm = obj.AddComponent<UIPlayerInfo>();
            listSZIterm.Add(iterm);
            return iterm;
        }
        /// <summary>
        /// 更新上装列表
        /// </summary>
        public void UpdateRecord()
        {
            // Every pooled row is hidden first, so rows for seats that are no longer listed do not
            // stay visible.
            for (int i = 0; i < listSZIterm.Count; i++)
            {
                listSZIterm[i].gameObject.SetActive(false);
            }
            for (int i = 0; i < mPlayerStation.Count; i++)
            {
                // A seat that resolves to no user is logged and gets no row, but the loop index
                // still advances, so later seats keep the index of their own position.
                SUserBaseInfo user = GameManager.Instance.GetUserByStation(mPlayerStation[i]);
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
                    LogUtility.Log(false, string.Format("UpdateRecord ==>>station = {0}  SUserBaseInfo user is null ! ", mPlayerStation[i]));
                }
            }
        }
    }
}
