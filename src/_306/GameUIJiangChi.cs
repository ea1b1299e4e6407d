/*
 * Prize-pool panel that shows the pool amount, a tip line and a scrolling list of pool records.
 * InstanceUI must run first because it finds every widget and the row template. UpdateUI stores a
 * new record list, fills pooled rows in reverse order and scrolls the list back to its start.
 * ShowUi and HideUi play the show and hide clips, and HideUi deactivates the panel once its clip
 * ends. The close button calls HideUi and stays disabled until ShowUi enables it again.
 */
using UnityEngine;
using System.Collections;
using _306;
using Common;
using System.Collections.Generic;

namespace _306
{
    public class GameUIJiangChi : MonoBehaviour
    {
        UIButton BtnClose;
        Animation Anim;
        UILabel LbJiangChiMoney;
        UILabel LbTopTip;
        UILabel[] LbPoints = new UILabel[3];
        private GameObject ItemParent;
        List<UIPlayerInfo> listIterm = new List<UIPlayerInfo>();
        List<JiangChiInfo> listData = new List<JiangChiInfo>();
        private GameObject Obj_Pos;
        private GameObject Obj_Iterm;
        private Vector3 mViewPos;

        /// <summary>
        /// Caches widgets and the row template under fixed child paths. It also records the scroll
        /// view's start position, which UpdateUI later restores.
        /// </summary>
        public void InstanceUI()
        {
            Anim = GetComponent<Animation>();
            BtnClose = UICommonHelp.FindChildByName<UIButton>(transform.gameObject, "Black_BoxCollider");
            EventDelegate.Set(BtnClose.onClick, OnPressClose);

            for (int i = 0; i < 3; i++)
            {
                LbPoints[i] = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "UI_Group/PaiXing_Team/Label_" + i, false);
            }
            LbJiangChiMoney = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "UI_Group/Label_JiangChi");
            LbTopTip = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "UI_Group/Label_Tips");

            Obj_Pos = UICommonHelp.FindChildByName(transform.gameObject, "UI_Group/Rank_Team/Rank_ScrollView").gameObject;
            ItemParent = UICommonHelp.FindChildByName(transform.gameObject, "UI_Group/Rank_Team/Rank_ScrollView/Grid").gameObject;
            Obj_Iterm = UICommonHelp.FindChildByName(transform.gameObject, "UI_Group/Rank_Team/Rank_ScrollView/Player_Item").gameObject;
            mViewPos = Obj_Pos.transform.localPosition;
            // Moving the panel and setting the clip offset to the negated x position keep the
            // clipped area over the same visible region. UpdateUI repeats this pair after
            // resetting the position.
            Obj_Pos.GetComponent<UIPanel>().clipOffset = new Vector2(-Obj_Pos.transform.localPosition.x, 0);
        }

        /// <summary>
        /// Only a fetchPercent of exactly 100 selects the first tip text. Any other value, such as
        /// 99 or 0, selects the second.
        /// </summary>
        public void SetPlane(int[] points, int fetchPercent)
        {
            if (fetchPercent == 100)
            {
                this.LbTopTip.text = "同一类型场次中，系统全部金币计入彩池中,奖金系统随机抽取发放。";
            }
            else
            {
                this.LbTopTip.text = "同一类型场次中，系统部分金币计入彩池中,奖金系统随机抽取发放。";
            }
        }
        public void UpdateRecord()
        {
            int count = listData.Count - 1;
            // With fewer entries than rows all rows are hidden first. GetItermObj then re-activates
            // only the rows that get filled.
            if (listData.Count < listIterm.Count)
            {
                for (int t = 0; t < listIterm.Count; t++)
                {
                    listIterm[t].gameObject.SetActive(false);
                }
            }
            // Walks the data from last to first, so row 0 shows the newest-appended entry. With 3
            // entries, count is 2: i=2 fills row 0 with listData[2], and i=0 fills row 2 with
            // listData[0]. An empty list gives count -1, so no row is filled.
            for (int i = count; 0 <= i; i--)
            {
                UIPlayerInfo iterm = GetItermObj(count - i);
                iterm.SetInfo(listData[i]);
            }
        }
        /// <summary>
        /// Reuses a pooled row when one exists. Otherwise it clones the template under the grid,
        /// re-lays out the grid and adds the clone to the pool. Indices arrive as 0, 1, 2 and so
        /// on, so a new row's nIndex always equals its position in listIterm.
        /// </summary>
        UIPlayerInfo GetItermObj(int nIndex)
        {
            if (nIndex < listIterm.Count)
            {
                listIterm[nIndex].gameObject.SetActive(true);
                listIterm[nIndex].gameObject.name = "iterm" + nIndex;
                return listIterm[nIndex];
            }
            GameObject newObj = GameObject.Instantiate(Obj_Iterm);
            newObj.name = "iterm" + nIndex;
            newObj.SetActive(true);
            newObj.transform.parent = ItemParent.transform;
            newObj.transform.position = Vector3.zero;
            newObj.transform.localScale = Vector3.one;

            ItemParent.GetComponent<UIGrid>().Reposition();
            UIPlayerInfo info = newObj.AddComponent<UIPlayerInfo>();
            listIterm.Add(info);
            return info;
        }
        void OnPressClose()
        {
            this.BtnClose.enabled = false;
            HideUi();
        }
        /// <summary>
        /// Also re-enables the close button that OnPressClose disabled. The panel does not activate
        /// its own GameObject here.
        /// </summary>
        public void ShowUi(long poolMoney)
        {
            LbJiangChiMoney.text = GameBase.ParseValue(poolMoney);
            BtnClose.enabled = true;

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
        public void UpdatePoolData(long poolMoney)
        {
            LbJiangChiMoney.text = GameBase.ParseValue(poolMoney);
        }

        public void UpdateUI(List<JiangChiInfo> ListInfo)
        {
            listData.Clear();
            listData.AddRange(ListInfo);
            UpdateRecord();

            // Returns the scroll view to where InstanceUI found it, so a refreshed list starts
            // from the top.
            Obj_Pos.transform.localPosition = mViewPos;
            Obj_Pos.GetComponent<UIPanel>().clipOffset = new Vector2(-Obj_Pos.transform.localPosition.x, 0);
        }
        public void HideUi()
        {
            if (this.gameObject.activeSelf == false)
            {
                return;
            }
            float maxtime = 0;
            if (Anim)
            {
                AnimationClip clip = Anim.GetClip("JiangChi_Hide");
                if (clip)
                {
                    Anim.enabled = true;
                    Anim.Play("JiangChi_Hide");
                    maxtime = clip.length;
                }
            }

            // Cancels any earlier hide still waiting, so repeated calls do not stack. With no hide
            // clip the wait is zero seconds before the panel is deactivated.
            StopAllCoroutines();
            StartCoroutine(yieldHide(maxtime));
        }
        IEnumerator yieldHide(float time)
        {
            yield return new WaitForSeconds(time);
            this.gameObject.SetActive(false);
        }
    }
}
