/*
 * Lists prize-pool winners as a column of pooled UIPrizeItem rows under a grid, with show and hide
 * animations. UpdateUI replaces the stored data and calls UpdateRecord, which writes the entries
 * in reverse order into rows fetched from GetItermObj. Rows are created on demand from a template
 * and kept for reuse. HideUi plays the hide clip, and a coroutine deactivates the object once the
 * clip length has passed.
 */
using UnityEngine;
using System.Collections;

namespace _303
{
    public class GameUIWinPool : MonoBehaviour
    {
        private Animation Anim;

        private GameObject ItemParent;
        private GameObject Obj_Iterm;
        private Vector3 mViewPos;

        private System.Collections.Generic.List<UIPrizeItem> listIterm = new System.Collections.Generic.List<UIPrizeItem>();
        private System.Collections.Generic.List<PoolPrizeInfo> listData = new System.Collections.Generic.List<PoolPrizeInfo>();
        private void Awake()
        {
            Anim = GetComponent<Animation>();

            ItemParent = Common.UICommonHelp.FindChildByName(transform.gameObject, "UI_Group/Grid").gameObject; 
            Obj_Iterm = Common.UICommonHelp.FindChildByName(transform.gameObject, "UI_Group/Player_Item").gameObject;

        }
        public void UpdateRecord()
        {
            // With fewer than six entries (last index below 5), every pooled row is hidden first
            // so rows left over from a longer list disappear. An empty list gives -1, which hides
            // them all and writes none.
            int nMaxIndex = listData.Count - 1;
            if (nMaxIndex < 5)
            {
                for (int m = 0; m < listIterm.Count; m++)
                {
                    listIterm[m].gameObject.SetActive(false);
                }
            }
            // Walks the data backwards so the last entry lands in row 0. With 3 entries, row 0
            // gets listData[2], row 1 gets listData[1] and row 2 gets listData[0].
            for (int i = nMaxIndex; 0 <= i; i--)
            {
                UIPrizeItem ui = GetItermObj(nMaxIndex - i);
                ui.SetInfo(listData[i]);
            }
        }

        UIPrizeItem GetItermObj(int nIndex)
        {
            if (nIndex < listIterm.Count)
            {
                listIterm[nIndex].gameObject.SetActive(true);
                listIterm[nIndex].gameObject.name = "iterm" + nIndex;
                return listIterm[nIndex];
            }
            // No pooled row exists at this index yet, so the template is cloned, parented under
            // the grid and the grid is laid out again.
            GameObject go = GameObject.Instantiate(Obj_Iterm) as GameObject;
            go.name = "iterm" + nIndex;
            go.SetActive(true);
            go.transform.parent = ItemParent.transform;
            go.transform.position = Vector3.zero;
            go.transform.localScale = Vector3.one;

            ItemParent.GetComponent<UIGrid>().Reposition();
            // The clone is activated before AddComponent, so UIPrizeItem's Awake runs here and
            // finds its widgets before SetInfo is called.
            UIPrizeItem info = go.AddComponent<UIPrizeItem>();
            listIterm.Add(info);
            return info;
        }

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

        public void UpdateUI(System.Collections.Generic.List<PoolPrizeInfo> ListInfo)
        {
            listData.Clear();
            listData.AddRange(ListInfo);
            UpdateRecord();
        }

        public void HideUi()
        {
            // Already hidden: the animation and the delayed deactivate are skipped.
            if (!this.gameObject.activeSelf)
            {
                return;
            }
            float timeout = 0f;
            if (Anim)
            {
                AnimationClip clip = Anim.GetClip("JiangChi_Hide");
                if (clip)
                {
                    Anim.enabled = true;
                    Anim.Play("JiangChi_Hide");
                    timeout = clip.length;
                }
            }
            // Cancels an earlier pending hide so only one delayed deactivate runs.
            StopAllCoroutines();
            StartCoroutine(yieldHide(timeout));
        }

        System.Collections.IEnumerator yieldHide(float time)
        {
            yield return new WaitForSeconds(time);
            gameObject.SetActive(false);
        }
    }
}
