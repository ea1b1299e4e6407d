/*
 * Shows a list of prize-pool winner rows. UpdateUI copies the records, shifts the grid 120 units
 * for each record past the first and calls UpdateRecord. UpdateRecord fills pooled UIPrizeItem
 * rows in reverse record order. GetItermObj clones rows from a template child when more are needed
 * and keeps them in listIterm for reuse. ShowUi and HideUi play the show and hide clips, and
 * HideUi deactivates the object once the hide clip has had time to run.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Common;

namespace _106
{
    public class GameUIWinPool : MonoBehaviour
    {
        Animation Anim;
        GameObject ItemParent;
        GameObject Obj_Iterm;
        /// <summary>
        /// Row pool, grown by GetItermObj and reused by index; this class never removes rows from
        /// it.
        /// </summary>
        List<UIPrizeItem> listIterm = new List<UIPrizeItem>();

        Vector3 mViewPos = Vector3.zero;

        List<GameDefine.PoolPrizeInfo> listData = new List<GameDefine.PoolPrizeInfo>();

        void Awake ()
        {
            Anim = GetComponent<Animation>();

            ItemParent = UICommonHelp.FindChildByName (this.gameObject, "UI_Group/Grid").gameObject;
            Obj_Iterm = UICommonHelp.FindChildByName (this.gameObject, "UI_Group/Player_Item").gameObject;
        }

        public void UpdateRecord ()
        {

            // Rows are filled in reverse. With three records rdCount is 2, so row 0 gets
            // listData[2] and row 2 gets listData[0]. An empty list gives rdCount -1, which hides
            // every row and fills none.
            int rdCount = listData.Count - 1;

            // With fewer than six records every pooled row is hidden first; GetItermObj
            // reactivates only the rows the loop below uses.
            if (rdCount < 5) {
                for (int i = 0; i < listIterm.Count; i++) {
                    listIterm [i].gameObject.SetActive (false);
                }
            }

            for (int i = rdCount; 0 <= i; i--) {
                UIPrizeItem uiRecordItem = GetItermObj (rdCount - i);
                Debug.Log ("uiRecordItem = " + uiRecordItem);
                uiRecordItem.SetInfo (listData [i]);
            }
        }

        /// <summary>
        /// Reuses and reactivates the pooled row at nIndex if one exists. Otherwise it clones the
        /// template under the grid, repositions the grid, adds a UIPrizeItem to the clone and
        /// appends it to the pool, so the new row's index equals nIndex only while rows are
        /// requested in order.
        /// </summary>
        UIPrizeItem GetItermObj (int nIndex)
        {
            if (nIndex < listIterm.Count) {
                listIterm [nIndex].gameObject.SetActive (true);
                listIterm [nIndex].gameObject.name = "iterm" + nIndex;
                return listIterm [nIndex];
            }
            GameObject temp = Instantiate (Obj_Iterm);
            temp.name = "iterm" + nIndex;
            temp.SetActive (true);
            temp.transform.parent = ItemParent.transform;
            temp.transform.position = Vector3.zero;
            temp.transform.localScale = Vector3.one;
            ItemParent.GetComponent<UIGrid> ().Reposition ();

            UIPrizeItem uiRecordItem = temp.AddComponent<UIPrizeItem> ();
            listIterm.Add (uiRecordItem);
            return uiRecordItem;
        }

        public void ShowUi ()
        {
            if (Anim) {
                var AnimClip = Anim.GetClip ("JiangChi_Show");

                if (AnimClip) {
                    Anim.enabled = true;
                    Anim.Play ("JiangChi_Show");
                }
            }
        }

        public void UpdateUI (List<GameDefine.PoolPrizeInfo> ListInfo)
        {
            listData.Clear ();
            listData.AddRange (ListInfo);
            // The offset grows with the record count: four records put the grid at x = 360, one
            // record at 0, and an empty list at -120.
            int posX = 120 * (listData.Count - 1);
            ItemParent.transform.localPosition = new Vector3 (posX, 0, 0);
            UpdateRecord ();
        }

        /// <summary>
        /// 隐藏UI
        /// </summary>
        public void HideUi ()
        {
            if (!gameObject.activeSelf) {
                return;
            }
            // Stays 0 when there is no Animation or no hide clip, so the object is deactivated
            // after a zero-second wait.
            float time = 0;
            if (Anim) {
                var AnimClip = Anim.GetClip ("JiangChi_Hide");

                if (AnimClip) {
                    Anim.enabled = true;
                    Anim.Play ("JiangChi_Hide");
                    time = AnimClip.length;
                }
            }
            // Cancels an earlier pending hide, so only the latest wait deactivates the object.
            StopAllCoroutines ();
            StartCoroutine (yieldHide (time));
        }

        IEnumerator yieldHide (float time)
        {
            yield return new WaitForSeconds (time);
            gameObject.SetActive (false);
        }
    }
}
