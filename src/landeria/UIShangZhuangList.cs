/*
 * Drives a sliding panel that shows a queue of desk stations, each row showing that station's
 * nickname and money. Awake resolves every child reference and wires the buttons, so it must run
 * before ShowUI, HideUI or SetShangZhuanglistInfo are called. The two buttons send the same
 * CMD_GM_NtInfo message for the local desk station, differing only in state.
 * SetShangZhuanglistInfo stores a copy of the incoming station list, and UpdateRecord rebuilds the
 * rows from that copy using a pool of row objects that only grows. ShowUI and HideUI move the box
 * between x = -666 and x = -366 with one shared TweenPosition.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Common;

namespace landeria
{
    public class UIShangZhuangList : MonoBehaviour
    {
        UIButton BtnShangZhuang;
        UIButton BtnXiaZhuang;

        UILabel LbLeastMoney;
        UILabel LbShangZhuangCount;

        /// <summary>
        /// Pool of row views, reused across refreshes; entries are only added, never removed, and
        /// unused ones are just deactivated.
        /// </summary>
        List<UIPlayerInfo> listSZIterm = new List<UIPlayerInfo>();
        /// <summary>
        /// Private copy of the last station list, so the caller's list can change without affecting
        /// the rows.
        /// </summary>
        List<byte> mPlayerStation = new List<byte>();

        GameObject ItemParent;//存放 Item_Zhuang 增加的游戏物体的父物体
        GameObject Obj_Pos;//上庄列表界面的坐标点
        GameObject Obj_Iterm;

        TweenPosition BoxAnimaPos;
        private void Awake()
        {
            #region 上庄按钮
            BtnShangZhuang = UICommonHelp.FindChildByName<UIButton>(this.gameObject, "Shanghuang_Box/Button_ShangZhuang");
            if (BtnShangZhuang)
            {
                EventDelegate.Set(BtnShangZhuang.onClick, BtnShangZhuangPress);
            }
            #endregion

            #region 下庄按钮
            BtnXiaZhuang = UICommonHelp.FindChildByName<UIButton>(this.gameObject, "Shanghuang_Box/Button_XiaZhuang");
            if (BtnXiaZhuang)
            {
                EventDelegate.Set(BtnXiaZhuang.onClick, BtnXiaZhuangPress);
            }
            #endregion

            #region 最低起始分数
            LbLeastMoney = UICommonHelp.FindChildByName<UILabel>(this.gameObject, "Shanghuang_Box/IconTips_0/Label_Coin");
            #endregion

            #region 上庄排队个数
            LbShangZhuangCount = UICommonHelp.FindChildByName<UILabel>(this.gameObject, "Shanghuang_Box/IconTips_1/Label_PaiDui");
            #endregion

            #region 动画组件
            BoxAnimaPos = UICommonHelp.FindChildByName<TweenPosition>(this.gameObject, "Shanghuang_Box");
            // Tapping the box itself closes it, so the box object must carry a UIButton as well as
            // the TweenPosition.
            EventDelegate.Set(BoxAnimaPos.GetComponent<UIButton>().onClick, HideUI); ;
            #endregion
            Obj_Pos = UICommonHelp.FindChildByName(this.gameObject, "Shanghuang_Box/Shangzhuang_ScrollView").gameObject;
            ItemParent = UICommonHelp.FindChildByName(this.gameObject, "Shanghuang_Box/Shangzhuang_ScrollView/Zhuang_Grid").gameObject;
            Obj_Iterm = UICommonHelp.FindChildByName(this.gameObject, "Shanghuang_Box/Shangzhuang_ScrollView/Item_Zhuang").gameObject;

            // Start position of the scroll view, kept so ShowUI can scroll the list back to its
            // top each time it opens.
            mViewPos = Obj_Pos.transform.localPosition;
            Obj_Pos.GetComponent<UIPanel>().clipOffset = Vector2.zero;

        }
        void BtnShangZhuangPress()
        {
            CMD_GM_NtInfo srvSd = new CMD_GM_NtInfo();
            // State 0 here and 1 in BtnXiaZhuangPress is the only difference between the two
            // requests.
            srvSd.state = 0;
            srvSd.bDeskStation = (byte)CommonBase.MyUserInfo.iDeskStation;
            GameManager.Instance.SendGameData<CMD_GM_NtInfo>(srvSd, 2000180, (int)ASS_GAME_MSG_TYPE.GM_SUB_NT_INFO);
        }
        void BtnXiaZhuangPress()
        {
            CMD_GM_NtInfo srvSd = new CMD_GM_NtInfo();
            srvSd.state = 1;
            srvSd.bDeskStation = (byte)CommonBase.MyUserInfo.iDeskStation;
            GameManager.Instance.SendGameData<CMD_GM_NtInfo>(srvSd, 2000180, (int)ASS_GAME_MSG_TYPE.GM_SUB_NT_INFO);
        }
        Vector3 mViewPos;
        /// <summary>
        /// True shows only BtnShangZhuang, false shows only BtnXiaZhuang; the button swap and
        /// scroll reset run even if the panel is already open.
        /// </summary>
        public void ShowUI(bool ShangOrXiaZhuang = true)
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
            Obj_Pos.transform.localPosition = new Vector3(Obj_Pos.transform.localPosition.x, mViewPos.y, mViewPos.z);
            Obj_Pos.GetComponent<UIPanel>().clipOffset = Vector2.zero;
            // -400 lies between the closed x (-666) and the open x (-366), so a box that is open,
            // or tweened past -400, is not replayed.
            if (BoxAnimaPos.transform.localPosition.x > -400)
            {
                return;
            }
            // The collider is turned on only while open, so a tap can close the panel; HideUI
            // turns it off again.
            BoxAnimaPos.GetComponent<Collider>().enabled = true; 
            BoxAnimaPos.from = new Vector3(-666f, 56, 0);
            BoxAnimaPos.to = new Vector3(-366, 56, 0);
            BoxAnimaPos.enabled = true;
            // Rewinding to `from` before PlayForward makes every open start at -666, whatever the
            // tween's last state was.
            BoxAnimaPos.ResetToBeginning();
            BoxAnimaPos.PlayForward();
        }
        public void SetShangZhuanglistInfo(long leastMoney, List<byte> playerStationList)
        {
            LbLeastMoney.text = GameBase.ParseValue(leastMoney, false);
            LbShangZhuangCount.text = playerStationList.Count.ToString();
            mPlayerStation.Clear();
            mPlayerStation.AddRange(playerStationList);
            // BtnShangZhuang is forced on only when the local station is neither queued nor equal
            // to StationZhuang; otherwise the buttons keep their current state.
            if (!mPlayerStation.Contains((byte)CommonBase.MyUserInfo.iDeskStation)&& GameUIManager.Instance.StationZhuang!= CommonBase.MyUserInfo.iDeskStation)
            {
                BtnShangZhuang.gameObject.SetActive(true);
                BtnXiaZhuang.gameObject.SetActive(false);
            }
            UpdateRecord();
        }

        public void HideUI()
        {
            // Mirror of ShowUI's check: an already closed box, at x below -400, is left alone.
            if (BoxAnimaPos.transform.localPosition.x < -400)
            {
                return;
            }
            BoxAnimaPos.GetComponent<Collider>().enabled = false; 
            BoxAnimaPos.from = new Vector3(-366f, 56, 0);
            BoxAnimaPos.to = new Vector3(-666, 56, 0);
            BoxAnimaPos.enabled = true;
            BoxAnimaPos.ResetToBeginning();
            BoxAnimaPos.PlayForward();
        }
        #region 上庄列表动态生成
        /// <summary>
        /// Returns pooled row nIndex if it exists; otherwise it clones the template and appends it,
        /// so the pool grows by one per call past its end.
        /// </summary>
        private UIPlayerInfo GetLDItermObj(int nIndex)
        {
            if (nIndex < listSZIterm.Count)
            {
                listSZIterm[nIndex].gameObject.SetActive(true);
                return listSZIterm[nIndex];
            }
            else
            {
                GameObject itermObj = GameObject.Instantiate(Obj_Iterm) as GameObject;
                itermObj.name = "iterm" + nIndex;
                itermObj.SetActive(true);
                itermObj.transform.parent = ItemParent.transform;
                itermObj.transform.localPosition = Vector3.zero;
                itermObj.transform.localScale = Vector3.one;
                // The grid is re-laid out after each new child is parented, so new rows take their
                // grid slot instead of staying at the origin.
                ItemParent.GetComponent<UIGrid>().Reposition();
                UIPlayerInfo itermScript = itermObj.AddComponent<UIPlayerInfo>();
                listSZIterm.Add(itermScript);

                return itermScript;
            }
        }

        #endregion
        public void UpdateRecord()
        {
            // Hiding every pooled row first ensures rows left over from a longer previous list
            // disappear.
            for (int i = 0; i < listSZIterm.Count; i++)
            {
                listSZIterm[i].gameObject.SetActive(false);
            }


            for (int i = 0; i < mPlayerStation.Count; i++)
            {
                // A station with no user is logged and skipped, so its row stays hidden while
                // later stations still get rows.
                var user = GameManager.Instance.GetUserByStation(mPlayerStation[i]);
                if (user != null)
                {
                    UIPlayerInfo tempObj = GetLDItermObj(i);
                    if (tempObj != null)
                    {
                        tempObj.SetInfo(user.szNickName, user.iMoney);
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
