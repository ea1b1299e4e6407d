/*
 * Shows a scrollable list of records in a pooled grid and animates the panel in and out. ShowUi or
 * UpdateUI copies the incoming list into listData. UpdateRecord then maps those records onto
 * pooled rows obtained from GetItermObj, and the scroll view is moved back to the position
 * captured in Awake. Rows are cloned from a template child only when the pool is too small, and
 * they are reused, hidden or shown, on later updates. HideUi plays the exit clip and deactivates
 * the object afterwards.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Common;

namespace _312
{
    public class GameUIBaoChiList : MonoBehaviour
    {
        UIButton BtnClose;
        Animation Anim;
        GameObject ItemParent;//Grid  
        GameObject Obj_Pos;//ScrollView
        GameObject Obj_Iterm;//Item
        List<UIPlayerInfo> listIterm = new List<UIPlayerInfo>();
        List<BaoChiInfo> listData = new List<BaoChiInfo>();
        Vector3 mViewPos;
        void Awake()
        {
            Anim = GetComponent<Animation>();
            BtnClose = UICommonHelp.FindChildByName<UIButton>(transform.gameObject, "ColliderBlack");
            EventDelegate.Set(BtnClose.onClick, OnPressClose);
            Obj_Pos = UICommonHelp.FindChildByName(transform.gameObject, "UI_Group/BaoChi_Box/Scroll View").gameObject;
            ItemParent = UICommonHelp.FindChildByName(transform.gameObject, "UI_Group/BaoChi_Box/Scroll View/Grid_Items").gameObject;
            Obj_Iterm = UICommonHelp.FindChildByName(transform.gameObject, "UI_Group/BaoChi_Box/Scroll View/Items").gameObject;
            // The starting scroll position is stored so each refresh can return to it. The clip
            // offset is set to the negated x so the panel's clipping region matches that position.
            mViewPos = Obj_Pos.transform.localPosition;
            Obj_Pos.GetComponent<UIPanel>().clipOffset = new Vector2(-Obj_Pos.transform.localPosition.x, 0);
        }
        public void UpdateRecord()
        {
            //优化处理。
            int nNum = listData.Count - 1;
            // nNum is the last index, so this branch runs for 20 or fewer records. Every pooled
            // row is hidden first, and the loop below reactivates only the rows it needs; with
            // more records the hiding pass is skipped.
            if (nNum < 20)
            {
                for (int i = 0; i < listIterm.Count; i++)
                {
                    listIterm[i].gameObject.SetActive(false);
                }
            }
                // Records are written in reverse order: row k receives listData[nNum - k]. With
                // three records, row 0 gets listData[2], row 1 gets listData[1] and row 2 gets
                // listData[0].
                for (int i = nNum; i >= 0; i--)
            {
                UIPlayerInfo tpInfo = GetItermObj(nNum-i);
                tpInfo.SetInfo(listData[i]);
            }
        }        
        /// 从对象池中获取。如果没有足够的，则重新创建一个。
        private UIPlayerInfo GetItermObj(int nIndex)
        {
            // UpdateRecord asks for indexes in ascending order, so the pool only grows by one at
            // its end and listIterm[n] always holds the row for index n.
            if (nIndex < listIterm.Count)
            {
                listIterm[nIndex].gameObject.SetActive(true);
                listIterm[nIndex].gameObject.name = "iterm" + nIndex;
                return listIterm[nIndex];
            }
            else
            {
                // A new row is cloned from the template, parented under the grid and placed by the
                // grid's Reposition. It gets a fresh UIPlayerInfo component, which receives its
                // record through SetInfo.
                GameObject go = (GameObject)GameObject.Instantiate(Obj_Iterm);
                go.name = "iterm" + nIndex;
                go.SetActive(true);
                go.transform.parent = ItemParent.transform;
                go.transform.position = Vector3.zero;
                go.transform.localScale = Vector3.one;
                ItemParent.GetComponent<UIGrid>().Reposition();
                UIPlayerInfo tpInfo = go.AddComponent<UIPlayerInfo>();
                listIterm.Add(tpInfo);
                return tpInfo;
            }
        }
        void OnPressClose()
        {
            // Disabling the close button blocks repeated clicks while the exit clip plays; ShowUi
            // enables it again.
            BtnClose.enabled = false;
            HideUi();
        }
        public void ShowUi(List<BaoChiInfo> ListInfo)
        {
            UpdateUI(ListInfo);
            BtnClose.enabled = true;
            if (Anim)
            {
                AnimationClip clip = Anim.GetClip("BaoChi_In");
                if (clip)
                {
                    Anim.enabled = true;
                    Anim.Play("BaoChi_In");
                }
            }
        }
        public void UpdateUI(List<BaoChiInfo> ListInfo)
        {
            // The caller's list is copied, so later changes to it do not reach the rows until the
            // next update.
            listData.Clear();
            listData.AddRange(ListInfo);

            UpdateRecord();

            // Every update scrolls the list back to its starting position and realigns the
            // clipping to match.
            Obj_Pos.transform.localPosition = mViewPos;
            Obj_Pos.GetComponent<UIPanel>().clipOffset = new Vector2(-Obj_Pos.transform.localPosition.x, 0);
        }
        public void HideUi()
        {
            if (this.gameObject.activeSelf == false) return;
            float time = 0;
            if (Anim)
            {
                AnimationClip clip = Anim.GetClip("BaoChi_Out");
                if (clip)
                {
                    Anim.enabled = true;
                    Anim.Play("BaoChi_Out");
                    time = clip.length;
                }
            }
            StopAllCoroutines();
            StartCoroutine(yieldHide(time));
        }
        IEnumerator yieldHide(float time)
        {
            yield return new WaitForSeconds(time);
            this.gameObject.SetActive(false);
        }
    }
}
