/*
 * Keeps a list of prize-pool records and shows them in a grid of rows made from one template, with
 * show and hide animations. UpdateUI copies the records and calls UpdateRecord. UpdateRecord hides
 * surplus rows and fills rows in reverse record order through GetItermObj, which reuses a pooled
 * row or clones the template. HideUi plays the hide clip and then deactivates the object once that
 * clip's length has passed.
 */
using UnityEngine;
using Common;
using System.Collections;
using System.Collections.Generic;

namespace landeria
{
    public class GameUIWinPool : MonoBehaviour
    {
        /// <summary>
        /// Row pool. Rows are only appended, never removed, and a row's index in the list is its
        /// position in the grid.
        /// </summary>
        List<UIPrizeItem>   listIterm = new List<UIPrizeItem>();
        /// <summary>
        /// Holds its own copy of the records from the last UpdateUI call, so the caller's list can
        /// change afterwards.
        /// </summary>
        List<PoolPrizeInfo> listData = new List<PoolPrizeInfo>();

        Animation Anim;

        GameObject ItemParent;
        GameObject Obj_Iterm;

        private Vector3 mViewPos;

        void Awake()
        {
            Anim = GetComponent<Animation>();
            ItemParent = UICommonHelp.FindChildByName(transform.gameObject, "UI_Group/Grid").gameObject;
            Obj_Iterm = UICommonHelp.FindChildByName(transform.gameObject, "UI_Group/Player_Item").gameObject;
        }

        #region 刷新UI 更新记录
        public void UpdateRecord()
        {
            // Index of the last record. It is -1 for an empty list, and then every existing row is
            // hidden and the fill loop does not run.
            int nCount = listData.Count - 1;
            // Rows are hidden first only when there are fewer records than rows. Each row that gets
            // a record is re-activated in GetItermObj.
            if (nCount < listIterm.Count - 1)
            {
                for (int i = 0; i < listIterm.Count; i++)
                {
                    listIterm[i].gameObject.SetActive(false);
                }
            }
            // Records are shown newest-last-first. With 3 records, row 0 gets listData[2] and row
            // 2 gets listData[0].
            for (int i = nCount; 0 <= i; i--)
            {
                UIPrizeItem uiItem = GetItermObj(nCount - i);
                uiItem.SetInfo(listData[i]);
            }
            
        }

        /// <summary>
        /// Indices arrive in increasing order from 0, so a missing row is always the next one to
        /// append.
        /// </summary>
        UIPrizeItem GetItermObj(int nIndex)
        {
            if (nIndex < listIterm.Count)
            {
                listIterm[nIndex].gameObject.SetActive(true);
                listIterm[nIndex].gameObject.name = "iterm" + nIndex;
                return listIterm[nIndex];
            }

            GameObject gameObject = GameObject.Instantiate(Obj_Iterm);
            gameObject.name = "iterm" + nIndex;
            gameObject.SetActive(true);
            gameObject.transform.parent = ItemParent.transform;
            gameObject.transform.position = Vector3.zero;
            gameObject.transform.localScale = Vector3.one;
            // Re-laying out the grid after parenting places the new clone in its slot.
            ItemParent.GetComponent<UIGrid>().Reposition();
            UIPrizeItem temp = gameObject.AddComponent<UIPrizeItem>();
            listIterm.Add(temp);
            return temp;
        }
        #endregion

        #region 显示隐藏UI
        /// <summary>
        /// Only plays the show clip; activating the object is up to the caller.
        /// </summary>
        public void ShowUi()
        {
            if (Anim)
            {
                AnimationClip ShowClip = Anim.GetClip("JiangChi_Show");
                if (ShowClip)
                {
                    Anim.enabled = true;
                    Anim.Play("JiangChi_Show");
                }
            }
        }

        public void UpdateUI(List<PoolPrizeInfo> ListInfo)
        {
            listData.Clear();
            listData.AddRange(ListInfo);
            UpdateRecord();
        }

        public void HideUi()
        {
            // An inactive object is skipped, because Unity cannot start a coroutine on an inactive
            // GameObject.
            if (!gameObject.activeSelf)
            {
                return;
            }
            // With no hide clip this stays 0, so the object is deactivated after a zero-length
            // wait.
            float fAnimTime = 0;
            if (Anim)
            {
                AnimationClip HideClip = Anim.GetClip("JiangChi_Hide");
                if (HideClip)
                {
                    Anim.enabled = true;
                    Anim.Play("JiangChi_Hide");
                    fAnimTime = HideClip.length;
                }
            }
            // Cancels any earlier pending hide so repeated calls leave only one deactivation
            // timer.
            StopAllCoroutines();
            StartCoroutine(yieldHide(fAnimTime));
        }

        /// <summary>
        /// 延时关闭
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        IEnumerator yieldHide(float time)
        {
            yield return new WaitForSeconds(time);
            gameObject.SetActive(false);
        }
        #endregion
    }
}
