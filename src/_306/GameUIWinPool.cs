/*
 * Shows a list of pool prize records in a grid of reused UIPrizeItem rows, newest record first,
 * and slides the panel in and out with the "JiangChi_Show" and "JiangChi_Hide" clips. UpdateUI
 * copies the caller's list into listData, and UpdateRecord maps it onto rows fetched through
 * GetItermObj, which reuses a row or clones the Player_Item template. Awake must have found the
 * grid and the template before UpdateUI runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Common;
namespace _306
{

    public class GameUIWinPool : MonoBehaviour
    {
        private Animation Anim;
        private GameObject ItemParent;
        private GameObject Obj_Iterm;
        private Vector3 mViewPos = Vector3.zero;
        private List<UIPrizeItem> listIterm = new List<UIPrizeItem>();
        private List<PoolPrizeInfo> listData = new List<PoolPrizeInfo>();
        void Awake()
        {
            Anim = GetComponent<Animation>();
            ItemParent = UICommonHelp.FindChildByName(transform.gameObject, "UI_Group/Grid").gameObject;
            Obj_Iterm = UICommonHelp.FindChildByName(transform.gameObject, "UI_Group/Player_Item").gameObject;
        }

        public void UpdateRecord()
        {
            // n is the index of the newest record. An empty list gives -1, so all rows are hidden
            // and the loop below never runs.
            int n = listData.Count - 1;
            // With fewer than six records every row is hidden first. GetItermObj then reactivates
            // one row per record.
            if (n < 5)
            {
                for (int i = 0; i < listIterm.Count; i++)
                {
                    listIterm[i].gameObject.SetActive(false);
                }
            }
            // Walks the records backwards so row 0 gets the last one. With three records, row 0
            // shows listData[2], row 1 shows listData[1] and row 2 shows listData[0].
            for (int i = n; 0 <= i; i--)
            {
                UIPrizeItem iermObj = GetItermObj(n - i);
                iermObj.SetInfo(listData[i]);
            }

        }

        UIPrizeItem GetItermObj(int nIndex)
        {
            // Indices arrive in order from 0, so a miss always equals listIterm.Count. The new row
            // appended below therefore lands at that index.
            if (nIndex < listIterm.Count)
            {
                listIterm[nIndex].gameObject.SetActive(true);
                listIterm[nIndex].gameObject.name = "iterm" + nIndex;
                return listIterm[nIndex];
            }
            else
            {
                GameObject goRecord = Instantiate(Obj_Iterm) as GameObject;
                goRecord.name = "iterm" + nIndex;
                goRecord.SetActive(true);
                goRecord.transform.parent = ItemParent.transform;
                goRecord.transform.position = Vector3.zero;
                goRecord.transform.localScale = Vector3.one;
                // Reposition re-lays the grid so the new child takes its slot.
                ItemParent.GetComponent<UIGrid>().Reposition();

                UIPrizeItem itermPrize = goRecord.AddComponent<UIPrizeItem>();
                listIterm.Add(itermPrize);

                return itermPrize;
            }
        }

        //UI 显示
        public void ShowUi()
        {
            if (Anim)
            {
                AnimationClip Clip = Anim.GetClip("JiangChi_Show");
                if (Clip)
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
        //UI 隐藏
        public void HideUi()
        {
            // Coroutines cannot be started on an inactive GameObject, so an already hidden panel
            // is left as is.
            if (!gameObject.activeSelf)
                return;

            float fHideTime = 0;

            if (Anim)
            {
                AnimationClip Clip = Anim.GetClip("JiangChi_Hide");
                if (Clip)
                {
                    Anim.enabled = true;
                    Anim.Play("JiangChi_Hide");
                    fHideTime = Clip.length;
                }
            }

            // Cancels an earlier pending hide so only this one deactivates the panel. That happens
            // after the clip length, or after zero seconds when there is no hide clip.
            StopAllCoroutines();
            StartCoroutine(yieldHide(fHideTime));
        }

        IEnumerator yieldHide(float time)
        {
            yield return new WaitForSeconds(time);
            gameObject.SetActive(false);
        }

    }
}
