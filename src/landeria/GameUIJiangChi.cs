/*
 * Runs a JiangChi popup; InstanceUI must be called first to find the close collider, labels,
 * scroll view, grid and row template by child path. ShowUi sets the pool amount and plays the show
 * clip, UpdatePoolData refreshes only the amount, and UpdateUI replaces listData, rebuilds the
 * rows through UpdateRecord and resets the scroll view. GetItermObj pools rows in listIterm and
 * hides them instead of destroying them. HideUi plays the hide clip if there is one and
 * deactivates the GameObject after it through the yieldHide coroutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Common;

namespace landeria
{
    public   class GameUIJiangChi : MonoBehaviour
    {
        private UIButton BtnClose;//关闭按钮
        private Animation Anim;//动画
        private UILabel LbJiangChiMoney;//奖池金额
        private UILabel[] LbPoints = new UILabel[3];//牌型,牌型倍数
        private UILabel LbTopTip;//顶部提示文本

        private GameObject ItemParent;//子物体父亲对象
        private GameObject Obj_Pos;//滚动视图初始位置
        private GameObject Obj_Iterm;//item 预设物体

        private Vector3 mViewPos;//记录初始化坐标
        private List<UIPlayerInfo> listIterm = new List<UIPlayerInfo>();//记录对象
        private List<JiangChiInfo> listData = new List<JiangChiInfo>();//数据
        /// <summary>
        /// 初始化UI控件
        /// </summary>
        public void InstanceUI()
        {
            Anim = GetComponent<Animation>();
            BtnClose = UICommonHelp.FindChildByName<UIButton>(this.transform.gameObject, "Black_BoxCollider");
            EventDelegate.Set(BtnClose.onClick, OnPressClose);
            for (int i = 0; i < 3; i++)
            {
                LbPoints[i] = UICommonHelp.FindChildByName<UILabel>(this.transform.gameObject, "UI_Group/PaiXing_Team/Label_" + i, false);
            }
            LbJiangChiMoney = UICommonHelp.FindChildByName<UILabel>(this.transform.gameObject, "UI_Group/Label_JiangChi");
            LbTopTip = UICommonHelp.FindChildByName<UILabel>(this.transform.gameObject, "UI_Group/Label_Tips");

            Obj_Pos = UICommonHelp.FindChildByName(this.transform.gameObject, "UI_Group/Rank_Team/Rank_ScrollView").gameObject;
            ItemParent = UICommonHelp.FindChildByName(this.transform.gameObject, "UI_Group/Rank_Team/Rank_ScrollView/Grid").gameObject;
            Obj_Iterm = UICommonHelp.FindChildByName(this.transform.gameObject, "UI_Group/Rank_Team/Rank_ScrollView/Player_Item").gameObject;

            mViewPos = Obj_Pos.transform.localPosition;
            // clipOffset is set to the panel's negated x so the clipped area stays aligned with
            // the panel's current position; UpdateUI repeats this after moving the panel back to
            // mViewPos.
            Obj_Pos.GetComponent<UIPanel>().clipOffset = new Vector2(-Obj_Pos.transform.localPosition.x,0);
        }
        /// <summary>
        /// 设置奖池信息
        /// </summary>
        /// <param name="points">牌型集合</param>
        ///  <param name="fetchPercent">提取彩金的比例</param>
        public void SetPlane(int[] points, int fetchPercent)
        {
            // Only the top tip is chosen here: exactly 100 selects the first text, and any other
            // value, including 0 or values above 100, selects the second.
            if (fetchPercent == 100)
            {
                LbTopTip.text = "同一类型场次中，系统全部金币计入彩池中,奖金系统随机抽取发放。";
            }
            else
            {
                LbTopTip.text = "同一类型场次中，系统部分金币计入彩池中,奖金系统随机抽取发放。";
            }
        }
        /// <summary>
        /// 更新列表
        /// </summary>
        public void UpdateRecord()
        {
            // Rows are filled newest first, with the last entry of listData going to row 0; e.g.
            // with 3 entries, j = 2, 1, 0 maps to rows 0, 1, 2.
            int i = listData.Count - 1;
            // Pooled rows are hidden only when fewer than 10 entries arrive; with 10 or more
            // entries, rows that are not refilled keep their earlier state.
            if (listData.Count < 10)
            {
                for (int k = 0; k < listIterm.Count; k++)
                {
                    listIterm[k].gameObject.SetActive(false);
                }
            }
            for (int j = i; j >= 0; j--)
            {
                UIPlayerInfo item = GetItermObj(i - j);
                item.SetInfo(listData[j]);
            }
        }
        UIPlayerInfo GetItermObj(int nIndex)
        {
            if (nIndex < listIterm.Count)
            {
                // A reused row is renamed to match the index it now holds.
                listIterm[nIndex].gameObject.SetActive(true);
                listIterm[nIndex].name = "iterm" + nIndex;
                return listIterm[nIndex];
            }
            GameObject obj = (GameObject)UnityEngine.Object.Instantiate(Obj_Iterm);
            obj.name = "iterm" + nIndex;
            obj.SetActive(true);
            obj.transform.parent = ItemParent.transform;
            obj.transform.position = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            // Reposition lets UIGrid lay out the new row among the existing ones; UIPlayerInfo is
            // then added to the clone, and the row is appended to the pool.
            ItemParent.GetComponent<UIGrid>().Reposition();
            UIPlayerInfo iterm = obj.AddComponent<UIPlayerInfo>();
            listIterm.Add(iterm);
            return iterm;
        }
        /// <summary>
        /// 关闭界面
        /// </summary>
        void OnPressClose()
        {
            // The close button is disabled before hiding so a second click cannot restart the
            // hide; ShowUi re-enables it.
            BtnClose.enabled = false;
            HideUi();
        }

        /// <summary>
        /// 显示
        /// </summary>
        public void ShowUi(long poolMoney)
        {
            LbJiangChiMoney.text = GameBase.ParseValue(poolMoney, false);
            BtnClose.enabled = true;
            // The show clip plays only if the Animation component exists and holds a clip with
            // that name; otherwise the amount is still updated and nothing animates.
            if (Anim)
            {
                AnimationClip clip = Anim.GetClip("JiangChi_Show");
                if (clip)
                {
                    Anim.enabled = true;
                    Anim.Play("JiangChi_Show");
                }
            }
        }
        /// <summary>
        /// 更新池底数据
        /// </summary>
        /// <param name="poolMoney"></param>
        public void UpdatePoolData(long poolMoney)
        {
            LbJiangChiMoney.text = GameBase.ParseValue(poolMoney, false);
        }
        /// <summary>
        /// 更新奖池信息
        /// </summary>
        /// <param name="ListInfo"></param>
        public void UpdateUI(List<JiangChiInfo> ListInfo)
        {
            listData.Clear();
            listData.AddRange(ListInfo);
            UpdateRecord();
            // After the rows are rebuilt, the scroll view moves back to its saved start so the
            // list is shown from its initial position.
            Obj_Pos.transform.localPosition = mViewPos;
            Obj_Pos.GetComponent<UIPanel>().clipOffset = new Vector2(-Obj_Pos.transform.localPosition.x, 0);
        }
        /// <summary>
        /// 隐藏界面
        /// </summary>
        public void HideUi()
        {
            // An inactive popup returns at once, so StartCoroutine is never called on an inactive
            // object.
            if (!gameObject.activeSelf)
                return;
            // time stays 0 when there is no hide clip, so the object is deactivated almost at once
            // instead of after a clip length.
            float time = 0;
            if (Anim)
            {
                AnimationClip clip = Anim.GetClip("JiangChi_Hide");
                if (clip)
                {
                    Anim.enabled = true;
                    Anim.Play("JiangChi_Hide");
                    time = clip.length;
                }
            }
            // StopAllCoroutines cancels any pending yieldHide so two waits cannot overlap; only
            // the latest hide's timing applies.
            StopAllCoroutines();
            StartCoroutine(yieldHide(time));
        }
        IEnumerator yieldHide(float time)
        {
            // Waits for the hide clip's length before deactivating, e.g. 0.5 s for a 0.5 s clip,
            // so the animation can finish.
            yield return new WaitForSeconds(time);
            gameObject.SetActive(false);
        }
    }
}
