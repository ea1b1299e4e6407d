/*
 * Shows the prize-pool panel: the pool total, a tip line and a scrolling list of past pool
 * records. InstanceUI must run before any other method, since it alone looks up the child widgets
 * and wires the close button. ShowUi sets the total and plays the show clip, and UpdateUI replaces
 * the stored records, refills the list through UpdateRecord and GetItermObj, and scrolls back to
 * the top. HideUi plays the hide clip and deactivates the object once the clip's length has
 * passed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Common;

namespace _309
{
    /// <summary>
    /// 奖池
    /// </summary>
    public class GameUIJiangChi : MonoBehaviour
    {
        #region UI

        private UIButton BtnClose;//关闭按钮
        private Animation Anim; //显示关闭动画
        private UILabel LbJiangChiMoney; //奖池总金额

        private UILabel[] LbPoints = new UILabel[6];//牌型对应的概率
        private UILabel LbTopTip;//类型场次中，系统部分金币计入彩池中,奖金系统随机抽取发放。

        private UnityEngine.GameObject ItemParent;
        private UnityEngine.GameObject Obj_Pos;
        private UnityEngine.GameObject Obj_Iterm;

        #endregion

        List<UIPlayerInfo> listIterm = new List<UIPlayerInfo>(); 
        /// <summary>
        /// Records copied in by UpdateUI; UpdateRecord lists them from last to first.
        /// </summary>
        List<JiangChiInfo> listData = new List<JiangChiInfo>();//历史记录数据

        Vector3 mViewPos;//初始化视角的位置

        /// <summary>
        /// 初始化界面
        /// </summary>
        public void InstanceUI()
        {
            Anim = this.GetComponent<Animation>();

            BtnClose = UICommonHelp.FindChildByName<UIButton>(this.transform.gameObject, "Black_BoxCollider");
            EventDelegate.Set(BtnClose.onClick, OnPressClose);

            for (int i = 0; i < 6; i++)
            {
                LbPoints[i] = UICommonHelp.FindChildByName<UILabel>(this.transform.gameObject, "UI_Group/PaiXing_Team/Label_" + i, false);
            }
            LbJiangChiMoney = UICommonHelp.FindChildByName<UILabel>(this.transform.gameObject, "UI_Group/Label_JiangChi");
            LbTopTip = UICommonHelp.FindChildByName<UILabel>(this.transform.gameObject, "UI_Group/Label_Tips");
            
            Obj_Pos = UICommonHelp.FindChildByName(this.transform.gameObject, "UI_Group/Rank_Team/Rank_ScrollView").gameObject;
            ItemParent = UICommonHelp.FindChildByName(this.transform.gameObject, "UI_Group/Rank_Team/Rank_ScrollView/Grid").gameObject;
            Obj_Iterm = UICommonHelp.FindChildByName(this.transform.gameObject, "UI_Group/Rank_Team/Rank_ScrollView/Player_Item").gameObject;

            mViewPos = Obj_Pos.transform.localPosition;
            // The clip offset is set to the opposite of the view's x; UpdateUI repeats this pair
            // after restoring mViewPos.
            Obj_Pos.GetComponent<UIPanel>().clipOffset = new Vector2(-Obj_Pos.transform.localPosition.x, 0);
        }


        /// <summary>
        /// 设置彩池规则(活水量)
        /// </summary>
        /// <param name="points">活水量百分比对应的点数，活水量比如5%</param>
        /// <param name="fetchPercent">抽奖百分比</param>
        public void SetPlane(int[] points, int fetchPercent)
        {
            // Only an exact 100 selects the wording that all coins go to the pool; any other
            // value, 0 included, gets the wording for part of the coins, and points is not read
            // here.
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
        /// 更新视角数据
        /// </summary>
        public void UpdateRecord()
        {
            // dataCount is the index of the last record, or -1 when there are none.
            int dataCount = listData.Count - 1;
            int maxItermCount = 10;
            // Rows are hidden beforehand only when fewer than 10 records arrive; with 10 or more,
            // existing rows are not hidden first.
            if (listData.Count < maxItermCount)
            {
                #region isHide or Show
                for (int i = 0; i < listIterm.Count; i++)
                {
                    listIterm[i].gameObject.SetActive(false);
                }
                #endregion
            }
            // Records are placed in reverse: with 3 records, i = 2 fills row 0, i = 1 fills row 1
            // and i = 0 fills row 2, so the last record is at the top. With no records the loop
            // does not run and the rows hidden above stay hidden.
            for (int i = dataCount; i >=0; i--)
            {
                UIPlayerInfo iterm = GetItermObj(dataCount-i);
                iterm.SetInfo(listData[i]);
            }
        }

        private UIPlayerInfo GetItermObj(int nIndex)
        {
            // Reused rows are renamed to match their index; new ones are cloned from the template,
            // parented under the grid, and the grid is repositioned.
            if (nIndex < listIterm.Count)
            {
                listIterm[nIndex].gameObject.SetActive(true);
                listIterm[nIndex].gameObject.name = "iterm" + nIndex;
                return listIterm[nIndex];
            }
            GameObject iterm = GameObject.Instantiate(Obj_Iterm);
            iterm.name = "iterm" + nIndex;
            iterm.SetActive(true);
            iterm.transform.parent = ItemParent.transform;
            iterm.transform.position = Vector3.zero;
            iterm.transform.localScale = Vector3.one;
            ItemParent.GetComponent<UIGrid>().Reposition();
            UIPlayerInfo script = iterm.AddComponent<UIPlayerInfo>();
            listIterm.Add(script);
            return script;
        }

        /// <summary>
        /// 关闭按钮点击事件
        /// </summary>
        void OnPressClose()
        {
            // The close button stays switched off until ShowUi turns it back on.
            BtnClose.enabled = false;
            HideUi();
        }

        /// <summary>
        /// 显示界面
        /// </summary>
        public void ShowUi(long poolMoney)
        {
            LbJiangChiMoney.text = GameBase.ParseValue(poolMoney, false);//需求 不要小数点
            BtnClose.enabled = true;
            if (Anim)
            {
                // The show clip plays only when the Animation component and a clip of that name
                // both exist; otherwise only the label and button change.
                AnimationClip clip = Anim.GetClip("JiangChi_Show");
                if (clip)
                {
                    Anim.enabled = true;
                    Anim.Play("JiangChi_Show");
                }
            }
        }

        /// <summary>
        /// 更新界面上的奖池金额
        /// </summary>
        /// <param name="poolMoney">奖池金额</param>
        public void UpdatePoolData(long poolMoney)
        {
            LbJiangChiMoney.text = GameBase.ParseValue(poolMoney, false);//需求 不要小数点
        }

        /// <summary>
        /// 更新界面
        /// </summary>
        /// <param name="ListInfo">奖池记录</param>
        public void UpdateUI(List<JiangChiInfo> ListInfo)
        {
            listData.Clear();
            listData.AddRange(ListInfo);
            UpdateRecord();
            Obj_Pos.transform.localPosition = mViewPos;//视角回到顶端
            Obj_Pos.GetComponent<UIPanel>().clipOffset = new Vector2(-Obj_Pos.transform.localPosition.x, 0);
        }

        /// <summary>
        /// 隐藏界面
        /// </summary>
        public void HideUi()
        {
            // An object that is already inactive is left alone, which also keeps StartCoroutine
            // from being called on an inactive object.
            if (!this.gameObject.activeSelf) return;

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

            // Any pending hide is cancelled so only the latest delay applies; with no hide clip,
            // time stays 0 and the object is still deactivated from the coroutine.
            StopAllCoroutines();
            StartCoroutine(yieldHide(time));
        }

        IEnumerator yieldHide(float time)
        {
            // Waits the hide clip's length so the clip can finish before the object is
            // deactivated.
            yield return new WaitForSeconds(time);
            gameObject.SetActive(false);
        }
    }
}
