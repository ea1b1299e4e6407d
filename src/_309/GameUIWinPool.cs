/*
 * Shows a list of prize-pool entries as rows under a grid, and plays show and hide animations for
 * the panel. UpdateUI copies the given list into listData and calls UpdateRecord. UpdateRecord
 * walks the data from last to first and gives each entry to a row from GetItermObj. Rows are
 * pooled in listIterm and cloned from the template row only when the pool is too short. HideUi
 * plays the hide clip if there is one, then a coroutine deactivates the object after the clip's
 * length. Awake must run before any update, because it finds the grid and the template row.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Common;
using UnityEngine;
namespace _309
{
    public class GameUIWinPool : MonoBehaviour
    {
        List<UIPrizeItem> listIterm = new List<UIPrizeItem>();
        List<PoolPrizeInfo> listData = new List<PoolPrizeInfo>();

        Animation Anim;
        GameObject ItemParent;
        GameObject Obj_Iterm;
        Vector3 mViewPos;

        void Awake()
        {
            Anim = GetComponent<Animation>();
            ItemParent = UICommonHelp.FindChildByName(transform.gameObject, "UI_Group/Grid").gameObject;
            Obj_Iterm = UICommonHelp.FindChildByName(transform.gameObject, "UI_Group/Player_Item").gameObject;
        }
        public void UpdateRecord()
        {
            // i is the last data index. Rows are hidden only when there are fewer entries than
            // rows; otherwise the existing rows are reused as they stand.
            int i = listData.Count - 1;
            if (i < listIterm.Count - 1)
            {
                // After this loop, rows that receive data are switched back on by GetItermObj, and
                // any leftover rows stay hidden.
                for (int j = 0; j < listIterm.Count; j++)
                {
                    listIterm[j].gameObject.SetActive(false);
                }
            }

            // Data index j goes to row i-j, so the last entry appears in row 0. With 3 entries,
            // listData[2] fills row 0, listData[1] fills row 1 and listData[0] fills row 2.
            for (int j = i; j >= 0; j--)
            {
                UIPrizeItem prize = GetItermObj(i-j);
                prize.SetInfo(listData[j]);
            }
        }
        UIPrizeItem GetItermObj(int nIndex)
        {
            // Indices below the pool size reuse an existing row. The first index past the end
            // clones the template and appends it, so the index always matches the row's position
            // in listIterm.
            if(nIndex<listIterm.Count)
            {
                listIterm[nIndex].gameObject.SetActive(true);
                listIterm[nIndex].gameObject.name = "iterm" + nIndex.ToString();
                return listIterm[nIndex];
            }
            else
            {
                GameObject newInstance = Instantiate(Obj_Iterm);
                newInstance.name = "iterm" + nIndex.ToString();
                newInstance.SetActive(true);
                newInstance.transform.parent = ItemParent.transform;
                newInstance.transform.position = UnityEngine.Vector3.zero;
                newInstance.transform.localScale = UnityEngine.Vector3.one;
                // The new row is parented first and then laid out by the grid, so it takes its
                // slot instead of staying at the zero position set above.
                ItemParent.GetComponent<UIGrid>().Reposition();
                // Each cloned row gets a new UIPrizeItem added, and that component is what gets
                // pooled and filled by SetInfo.
                UIPrizeItem item = newInstance.AddComponent<UIPrizeItem>();
                listIterm.Add(item);
                return item;
            }
        }
        public void ShowUi()
        {
            if (Anim != null)
            {
                AnimationClip clip = Anim.GetClip("JiangChi_Show");
                if (clip != null)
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
            // Returning early while the object is inactive avoids starting a coroutine on it,
            // which Unity does not allow.
            if (!this.gameObject.activeSelf)
            {
                return;
            }

            // If there is no Animation or no "JiangChi_Hide" clip, time stays 0 and the object is
            // deactivated after a zero-length wait.
            float time = 0;
            if (Anim != null)
            {
                AnimationClip clip = Anim.GetClip("JiangChi_Hide");
                if (clip != null)
                {
                    Anim.enabled = true;
                    Anim.Play("JiangChi_Hide");
                    time = clip.length;
                }
            }
            // Cancels any pending hide first, so repeated calls schedule only one deactivation.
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
