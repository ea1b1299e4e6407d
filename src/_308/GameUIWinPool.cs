/*
 * Shows a prize-pool panel as a list of reusable UIPrizeItem rows under a UIGrid, plus show and
 * hide animations. UpdateUI replaces the stored PoolPrizeInfo list and calls UpdateRecord, which
 * fills rows through GetItermObj. GetItermObj reuses pooled rows by index and clones the
 * "UI_Group/Player_Item" template when the pool is too short. Awake must run before UpdateUI,
 * because it finds the grid and the template. HideUi plays a hide clip and deactivates the object
 * once the clip's length has passed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace _308
{
    public class GameUIWinPool : MonoBehaviour
    {

        /// <summary>
        /// Optional component: ShowUi and HideUi only play clips when it exists.
        /// </summary>
        Animation Anim;
        GameObject ItemParent;
        GameObject Obj_Iterm;
        /// <summary>
        /// Row pool. An index here matches the "iterm" + index object name, and rows are never
        /// destroyed, only hidden.
        /// </summary>
        List<UIPrizeItem> listIterm = new List<UIPrizeItem>();
        List<PoolPrizeInfo> listData = new List<PoolPrizeInfo>();
        Vector3 mViewPos;

        void Awake()
        {
            Anim = GetComponent<Animation>();
            ItemParent = Common.UICommonHelp.FindChildByName(transform.gameObject, "UI_Group/Grid").gameObject;
            Obj_Iterm = Common.UICommonHelp.FindChildByName(transform.gameObject, "UI_Group/Player_Item").gameObject;
        }

        public void UpdateRecord()
        {
            // Index of the last record. It is -1 when the list is empty.
            int Count = listData.Count - 1;
            // Rows are hidden only when there are fewer records than rows. GetItermObj then
            // switches back on just the rows that are needed, so the leftover rows stay hidden.
            if (Count < listIterm.Count - 1)
            {
                for (int i = 0; i < listIterm.Count; i++)
                {
                    listIterm[i].gameObject.SetActive(false);
                }
            }

            // Records go in reverse order, with row Count - i taking record i. With three records,
            // row 0 shows record 2, row 1 shows record 1 and row 2 shows record 0. An empty list
            // skips the loop, which leaves every row hidden.
            for (int i = Count; i >= 0; i--)
            {
                UIPrizeItem RecordItem = GetItermObj(Count - i);
                RecordItem.SetInfo(listData[i]);
            }
        }

        UIPrizeItem GetItermObj(int nIndex)
        {
            // A row already in the pool is reactivated and renamed rather than cloned again.
            if (nIndex < listIterm.Count)
            {
                listIterm[nIndex].gameObject.SetActive(true);
                listIterm[nIndex].gameObject.name = "iterm" + nIndex;
                return listIterm[nIndex];
            }

            GameObject IntemObj = Object.Instantiate(Obj_Iterm) as GameObject;
            IntemObj.name = "iterm" + nIndex;
            IntemObj.SetActive(true);
            IntemObj.transform.parent = ItemParent.transform;
            // The world position is set to zero here. Reposition, called next, then lays the
            // grid's children out.
            IntemObj.transform.position = Vector3.zero;
            IntemObj.transform.localScale = Vector3.one;
            ItemParent.GetComponent<UIGrid>().Reposition();


            // Every new clone gets its UIPrizeItem added here and is appended, so the pool index
            // matches nIndex.
            UIPrizeItem iterm = IntemObj.AddComponent<UIPrizeItem>();
            listIterm.Add(iterm);
            return iterm;
        }

        /// <summary>
        /// Only plays the clip and does not call SetActive(true), so the caller must activate the
        /// object first.
        /// </summary>
        public void ShowUi()
        {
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

        public void UpdateUI(List<PoolPrizeInfo> ListInfo)
        {
            listData.Clear();
            listData.AddRange(ListInfo);
            UpdateRecord();
        }

        public void HideUi()
        {
            // An inactive object cannot run coroutines, so hiding it again is skipped.
            if (!gameObject.activeSelf)
                return;

            float animTime = 0;
            if (Anim)
            {
                AnimationClip clip = Anim.GetClip("JiangChi_Hide");
                if (clip)
                {
                    Anim.enabled = true;
                    Anim.Play("JiangChi_Hide");
                    animTime = clip.length;
                }
            }
            // Cancels an earlier pending yieldHide, so that only one deactivation timer runs. If
            // the clip is missing, animTime stays 0 and the object is deactivated after a zero
            // wait.
            StopAllCoroutines();
            StartCoroutine(yieldHide(animTime));
        }

        IEnumerator yieldHide(float time)
        {
            yield return new WaitForSeconds(time);
            gameObject.SetActive(false);
        }
    }
}
