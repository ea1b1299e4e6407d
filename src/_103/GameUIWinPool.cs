/*
 * Shows a prize-pool winner list. UpdateUI copies the supplied records, shifts the grid container
 * by 120 units for each record beyond the first, and UpdateRecord fills UIPrizeItem rows in
 * reverse order. GetItermObj clones rows from a template child on demand and keeps them in
 * listIterm for reuse, so the pool only grows. ShowUi and HideUi play the optional show and hide
 * clips, and HideUi deactivates the object once the hide clip's length has passed. Awake must run
 * first because it resolves the animation, grid and template references.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Timers;
using Common;

namespace _103
{
    public class GameUIWinPool : MonoBehaviour
    {
        Animation Anim;
        GameObject ItemParent;

        GameObject Obj_Iterm;

        /// <summary>
        /// Rows are indexed by display slot; they are reused and hidden, never removed.
        /// </summary>
        List<UIPrizeItem> listIterm = new List<UIPrizeItem>();
        List<PoolPrizeInfo> listData = new List<PoolPrizeInfo>();

        private Vector3 mViewPos;

        void Awake()
        {
            Anim = this.GetComponent<Animation>();
            ItemParent = UICommonHelp.FindChildByName(transform.gameObject, "UI_Group/Grid").gameObject;
            Obj_Iterm = UICommonHelp.FindChildByName(transform.gameObject, "UI_Group/Player_Item").gameObject;
        }

        /// <summary>
        /// Lists the records newest-first. With 3 records, index is 2, so listData[2] goes to slot
        /// 0 and listData[0] to slot 2. Rows are hidden first only when there are at most five
        /// records (index below 5). With zero records every row is hidden and the loop does
        /// nothing.
        /// </summary>
        public void UpdateRecord()
        {
            int index = listData.Count - 1;
            if (index < 5) {
                for (int i = 0; i < listIterm.Count; i++) {
                    listIterm[i].gameObject.SetActive(false);
                }
            }
            for (int i = index; i >= 0; i--) {
                UIPrizeItem item = GetItermObj(index - i);

                item.SetInfo(listData[i]);
            }
        }

        private UIPrizeItem GetItermObj(int nIndex)
        {
            // Reuses a pooled row when the slot already exists. Otherwise it clones the template
            // under the grid, has UIGrid reposition its children and adds UIPrizeItem. That
            // component's Awake runs during AddComponent because the clone is active, so SetInfo
            // works on it right away.
            if (nIndex < listIterm.Count) {
                listIterm[nIndex].gameObject.SetActive(true);
                listIterm[nIndex].gameObject.name = "iterm" + nIndex;
                return listIterm[nIndex];
            } else {
                GameObject obj = GameObject.Instantiate(Obj_Iterm);
                obj.name = "iterm" + nIndex;
                obj.SetActive(true);
                obj.transform.parent = ItemParent.transform;
                obj.transform.position = Vector3.zero;
                obj.transform.localScale = Vector3.one;
                ItemParent.GetComponent<UIGrid>().Reposition();
                UIPrizeItem item = obj.AddComponent<UIPrizeItem>();
                listIterm.Add(item);
                return item;
            }
        }

        public void ShowUi()
        {
            if (Anim) {
                AnimationClip clipInList = Anim.GetClip("JiangChi_Show");
                if (clipInList) {
                    Anim.enabled = true;
                    Anim.Play("JiangChi_Show");
                }
            }
        }

        public void UpdateUI(List<PoolPrizeInfo> ListInfo)
        {
            listData.Clear();
            listData.AddRange(ListInfo);
            // For example, 4 records put the grid at x = 360, and a single record leaves it at 0.
            int iMoveSize = 120 * (listData.Count - 1);
            ItemParent.transform.localPosition = new Vector3(iMoveSize, 0);
            UpdateRecord();
        }

        public void HideUi()
        {
            // A coroutine cannot be started on an inactive object, so an already hidden panel is
            // left alone.
            if (!gameObject.activeSelf) { return; }

            float fTime = 0f;
            if (Anim) {
                AnimationClip clipInList = Anim.GetClip("JiangChi_Hide");
                if (clipInList) {
                    Anim.enabled = true;
                    Anim.Play("JiangChi_Hide");
                    fTime = clipInList.length;
                }
            }
            // Cancels an earlier pending hide so the wait restarts from this call. Without a hide
            // clip the wait is zero and the object deactivates almost at once.
            StopAllCoroutines();
            StartCoroutine(yieldHide(fTime));
           
        }

       IEnumerator yieldHide(float time)
        {
            yield return new WaitForSeconds(time);
            gameObject.SetActive(false);
        }
    }
}
