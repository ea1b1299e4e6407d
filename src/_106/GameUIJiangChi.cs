/*
 * Drives an NGUI prize-pool panel. Awake looks up the child widgets by path and wires the close
 * button. Callers set the tip text and the three percentage labels through SetPlane, and the pool
 * amount through ShowUi or UpdatePoolData. UpdateUI copies the record list and rebuilds the rows
 * in reverse order, reusing pooled rows before cloning a template. HideUi plays an optional hide
 * clip and deactivates the object once the clip's length has passed.
 */
using Common;
using static _106.GameDefine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace _106
{
    public class GameUIJiangChi : MonoBehaviour
    {
        private UIButton BtnClose;
        private Animation Anim;

        private UILabel LbJiangChiMoney;
        /// <summary>
        /// Always three entries, filled by SetPlane in reverse order of the points array.
        /// </summary>
        private UILabel[] LbPoints = new UILabel[3];
        private UILabel LbTopTip;

        private GameObject ItemParent;
        private GameObject Obj_Pos;
        private GameObject Obj_Iterm;
        /// <summary>
        /// Row instances are kept across refreshes and reused by index; the list grows but is never
        /// trimmed.
        /// </summary>
        private List<UIPlayerInfo> listIterm = new List<UIPlayerInfo>();
        /// <summary>
        /// The scroll view's starting local position, captured in Awake and restored by UpdateUI.
        /// </summary>
        private Vector3 mViewPos;

        private List<JiangChiInfo> listData = new List<JiangChiInfo>();

        private void Awake()
        {
            Anim = GetComponent<Animation>();
            BtnClose = UICommonHelp.FindChildByName<UIButton>(this.transform.gameObject, "Black_BoxCollider");
            EventDelegate.Set(BtnClose.onClick, OnPressClose);

            for (int i = 0; i < 3; i++)
            {
                LbPoints[i] = UICommonHelp.FindChildByName<UILabel>(this.transform.gameObject, "UI_Group/PaiXing_Team/Label_" + i);
            }
            LbJiangChiMoney = UICommonHelp.FindChildByName<UILabel>(this.transform.gameObject, "UI_Group/Label_JiangChi");
            LbTopTip = UICommonHelp.FindChildByName<UILabel>(this.transform.gameObject, "UI_Group/Label_Tips");

            Obj_Pos = UICommonHelp.FindChildByName(this.transform.gameObject, "UI_Group/Rank_Team/Rank_ScrollView").gameObject;
            ItemParent = UICommonHelp.FindChildByName(this.transform.gameObject, "UI_Group/Rank_Team/Rank_ScrollView/Grid").gameObject;
            Obj_Iterm = UICommonHelp.FindChildByName(this.transform.gameObject, "UI_Group/Rank_Team/Rank_ScrollView/Player_Item").gameObject;
            mViewPos = Obj_Pos.transform.localPosition;
            // Keeps the clip offset in step with the panel's local x, so the visible region
            // matches the current position.
            Obj_Pos.GetComponent<UIPanel>().clipOffset = new Vector2(-Obj_Pos.transform.localPosition.x, 0);
        }
        /// <summary>
        /// 设置最高牌面、抽成比例
        /// </summary>
        public void SetPlane(int[] points, int fetchPercent)
        {
            // Only exactly 100 picks the "all coins" tip; any other value picks the "part of the
            // coins" tip.
            if (fetchPercent == 100)
            {
                LbTopTip.text = "同一类型场次中，系统全部金币计入彩池中,奖金系统随机抽取发放。";
            }
            else
            {
                LbTopTip.text = "同一类型场次中，系统部分金币计入彩池中,奖金系统随机抽取发放。";
            }

            for (int i = 0; i < points.Length; i ++)
            {
                if (i < LbPoints.Length)
                {
                    // The order is reversed: points {5, 10, 20} gives Label_0 "20%", Label_1 "10%"
                    // and Label_2 "5%".
                    LbPoints[i].text = points[2 - i] + "%";
                }
            }
        }
        public void UpdateRecord()
        {
            int nMax = listData.Count - 1;
            // With fewer than ten records, every pooled row is hidden first, so only the rows
            // GetItermObj reactivates below stay visible.
            if (listData.Count < 10)
            {
                for (int i = 0; i < listIterm.Count; i ++)
                {
                    listIterm[i].gameObject.SetActive(false);
                }
            }
            // Records are walked from last to first, so the last entry lands in row 0. With 3
            // records, listData[2] goes to row 0 and listData[0] to row 2. An empty list gives
            // nMax = -1, so the loop does not run.
            for (int i = nMax; 0 <= i; i--)
            {
                UIPlayerInfo Iterm = GetItermObj(nMax - i);
                Iterm.SetInfo(listData[i]);
            }
        }
        /// <summary>
        /// Returns the pooled row at nIndex, reactivated and renamed. Otherwise it clones the
        /// template into the grid and appends it. That append lands at nIndex because UpdateRecord
        /// asks for indices 0, 1, 2 in order.
        /// </summary>
        private UIPlayerInfo GetItermObj(int nIndex)
        {
            if (nIndex < listIterm.Count)
            {
                listIterm[nIndex].gameObject.SetActive(true);
                listIterm[nIndex].gameObject.name = "iterm" + nIndex;
                return listIterm[nIndex];
            }
            GameObject obj = Instantiate(Obj_Iterm);
            obj.name = "iterm" + nIndex;
            obj.SetActive(true);
            obj.transform.parent = ItemParent.transform;
            obj.transform.position = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            ItemParent.GetComponent<UIGrid>().Reposition();

            UIPlayerInfo Iterm = obj.AddComponent<UIPlayerInfo>();
            listIterm.Add(Iterm);
            return Iterm;
        }
        // 退出
        private void OnPressClose()
        {
            // Blocks repeated clicks while the hide plays; ShowUi enables the button again.
            BtnClose.enabled = false;
            HideUi();
        }

        public void ShowUi(long poolMoney)
        {
            LbJiangChiMoney.text = GameBase.ParseValue(poolMoney, false);
            BtnClose.enabled = true;
            // The show animation plays only when the component and the named clip both exist.
            if (Anim)
            {
                AnimationClip state = Anim.GetClip("JiangChi_Show");
                if (state)
                {
                    Anim.enabled = true;
                    Anim.Play("JiangChi_Show");
                }
            }
        }
        /// <summary>
        /// 刷新彩池数据
        /// </summary>
        public void UpdatePoolData(long poolMoney)
        {
            LbJiangChiMoney.text = GameBase.ParseValue(poolMoney, false);
        }
        public void UpdateUI(List<JiangChiInfo> ListInfo)
        {
            listData.Clear();
            listData.AddRange(ListInfo);
            UpdateRecord();
            // Scrolls the list back to its starting position after each data refresh.
            Obj_Pos.transform.localPosition = mViewPos;
            Obj_Pos.GetComponent<UIPanel>().clipOffset = new Vector2(-Obj_Pos.transform.localPosition.x, 0);
        }
        /// <summary>
        /// 隐藏界面
        /// </summary>
        public void HideUi()
        {
            // An inactive object cannot run the hide coroutine, so hiding is skipped.
            if (!this.gameObject.activeSelf)
            {
                return;
            }
            float delay = 0;
            if (Anim)
            {
                AnimationClip state = Anim.GetClip("JiangChi_Hide");
                if (state)
                {
                    Anim.enabled = true;
                    Anim.Play("JiangChi_Hide");
                    // Deactivation waits for the whole hide clip. Without the clip, the delay
                    // stays 0.
                    delay = state.length;
                }
            }
            // Cancels any pending hide so only one deactivation coroutine runs.
            StopAllCoroutines();
            StartCoroutine(yieldHide(delay));
        }
        private IEnumerator yieldHide(float time)
        {
            yield return new WaitForSeconds(time);
            this.gameObject.SetActive(false);
        }
    }
}
