/*
 * Shows a list of prize-pool winners as NGUI rows, keeping one UIPrizeItem per row and reusing it.
 * UpdateUI copies the incoming list, shifts the grid and calls UpdateRecord. UpdateRecord fills
 * the rows newest-first through GetItermObj, which either reuses a pooled row or clones the
 * Player_Item template under the grid. ShowUi plays the JiangChi_Show clip when it exists. HideUi
 * plays the JiangChi_Hide clip when it exists and deactivates the object once that clip's length
 * has passed. Awake must run before any of these, because they all rely on the cached children.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace _102
{
    public class GameUIWinPool : MonoBehaviour
    {
        private Animation Anim;
        private GameObject ItemParent;
        private GameObject Obj_Iterm;
        private Vector3 mViewPos;

        /// <summary>
        /// Rows created so far, in slot order. A slot's index is its position here, so new rows are
        /// only appended at the end.
        /// </summary>
        private List<UIPrizeItem> listIterm = new List<UIPrizeItem>();
        /// <summary>
        /// Copy of the latest list given to UpdateUI. It is shown in reverse order, with the last
        /// entry in slot 0.
        /// </summary>
        private List<PoolPrizeInfo> listData = new List<PoolPrizeInfo>();

        private void Awake()
        {
            Anim = GetComponent<Animation>();
            ItemParent = Common.UICommonHelp.FindChildByName(gameObject,"UI_Group/Grid").gameObject;
            Obj_Iterm = Common.UICommonHelp.FindChildByName(gameObject, "UI_Group/Player_Item").gameObject;
        }

        /// <summary>
        /// 更新记录
        /// </summary>
        public void UpdateRecord()
        {
            // Index of the last entry, or -1 when the list is empty. With at most five entries
            // every pooled row is hidden first, and GetItermObj reactivates only the slots it
            // fills. With six or more entries this pass is skipped.
            int temCount=listData.Count-1;
            if (temCount < 5)
            {
                for (int i = 0; i < listIterm.Count; i++)
                {
                    listIterm[i].gameObject.SetActive(false);
                }
            }
            // Walks the entries from last to first, so slot temCount - i receives entry i. With
            // three entries, i=2 fills slot 0, i=1 fills slot 1 and i=0 fills slot 2. Slots are
            // requested in rising order, so GetItermObj appends a new row exactly when the index
            // reaches the pool size.
            for (int i = temCount; 0<=i; i--)
            {
                UIPrizeItem ltItem = GetItermObj(temCount - i);
                ltItem.SetInfo(listData[i]);
            }
        }

        /// <summary>
        /// 获取
        /// </summary>
        private UIPrizeItem GetItermObj(int nIndex)
        {
            // Existing slot: it is reactivated and renamed so that its name tracks its slot index.
            if (nIndex < listIterm.Count)
            {
                listIterm[nIndex].gameObject.SetActive(true);
                listIterm[nIndex].gameObject.name = "iterm" + nIndex;
                return listIterm[nIndex];
            }
             
            // New slot: the template is cloned, placed under the grid at unit scale, and UIGrid
            // then lays out its children again.
            GameObject iterm = (GameObject)Instantiate(Obj_Iterm);
            iterm.name = "iterm" + nIndex;
            iterm.SetActive(true);
            iterm.transform.parent = ItemParent.transform;
            iterm.transform.position = Vector3.zero;
            iterm.transform.localScale = Vector3.one;

            ItemParent.GetComponent<UIGrid>().Reposition();    

            // The row behaviour is attached here at runtime rather than expected on the template.
            UIPrizeItem item = iterm.AddComponent<UIPrizeItem>();

            listIterm.Add(item);
            return item;
        }

        /// <summary>
        /// 显示UI
        /// </summary>
        public void ShowUi()
        {
            if (Anim)
            {

                AnimationClip clipOpen = Anim.GetClip("JiangChi_Show");
                if (clipOpen)
                {
                    Anim.enabled = true;
                    Anim.Play("JiangChi_Show");
                }
            }
        }

        /// <summary>
        /// 更新UI
        /// </summary>
        public void UpdateUI(List<PoolPrizeInfo> ListInfo)
        {
            listData.Clear();
            listData.AddRange(ListInfo);
            // Shifts the grid right by 120 units for each entry beyond the first. For example, 3
            // entries put it at x = 240, and an empty list gives x = -120.
            int temPosX = 120 * (listData.Count - 1);
            ItemParent.transform.localPosition = new Vector3(temPosX, 0, 0);
            UpdateRecord();
        }

        /// <summary>
        /// 隐藏UI
        /// </summary>
        public void HideUi()
        {
            // If the object is already inactive there is nothing to animate, and a coroutine could
            // not be started on it anyway.
            if (!gameObject.activeSelf)
            {
                return;
            }

            // Stays 0 when there is no Animation or no hide clip, so the object is deactivated
            // after a single yield.
            float closeTime = 0;
            if (Anim)
            {

                AnimationClip clipClose = Anim.GetClip("JiangChi_Hide");
                if (clipClose)
                {
                    Anim.enabled = true;
                    Anim.Play("JiangChi_Hide");
                    closeTime = clipClose.length;
                }
            }
            // Cancels a hide that is already waiting, so repeated calls deactivate once, timed
            // from the latest clip start.
            StopAllCoroutines();
            StartCoroutine(yieldHide(closeTime));
           
        }

        IEnumerator yieldHide(float time)
        {
            yield return new WaitForSeconds(time);
            gameObject.SetActive(false);
        }


    }
}
