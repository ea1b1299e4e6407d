/*
 * Keeps the recent round history as packed uint values and shows each one as a row in a vertical
 * scroll list. ReSet replaces the whole history, while InsertRecordIterm appends one value. Both
 * scroll back to the start and call UpdateRecord, which reuses or clones UIRecordIterm rows by
 * index and marks the newest one. ShowUi and the close button play the slide-in and slide-out
 * clips, guarded by isShow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Common;

namespace _309
{
    public class UIRecord : MonoBehaviour
    {
        UIButton BtnClose;
        GameObject ItemParent;
        GameObject Obj_Pos;
        GameObject Obj_Iterm;
        Vector3 mViewPos;
        float mDistane;
        int mShowNum;
        bool isShow;
        List<UIRecordIterm> listLDIterm = new List<UIRecordIterm>();
        List<uint> listLDData = new List<uint>();

        void Awake()
        {
            BtnClose = UICommonHelp.FindChildByName<UIButton>(this.transform.gameObject, "Plane/Button_Left");
            EventDelegate.Set(BtnClose.onClick, delegate()
            {
                if (isShow)
                {
                    isShow = false;
                    gameObject.GetComponent<Animation>().Play("Effect_LZ_Out");
                }
            });

            Obj_Pos = UICommonHelp.FindChildByName(this.transform.gameObject, "LZ_ScrollView").gameObject;
            ItemParent = UICommonHelp.FindChildByName(this.transform.gameObject, "LZ_ScrollView/UITable_First").gameObject;
            Obj_Iterm = UICommonHelp.FindChildByName(this.transform.gameObject, "LZ_ScrollView/Item_LZ").gameObject;
            mViewPos = Obj_Pos.transform.localPosition;
            // This list scrolls vertically, so the clip offset follows the negated local y; ReSet
            // and InsertRecordIterm reapply it after restoring mViewPos.
            Obj_Pos.GetComponent<UIPanel>().clipOffset = new Vector2(0, -Obj_Pos.transform.localPosition.y);
        }

        public void ReSet(List<uint> listLD)
        {
            Obj_Pos.transform.localPosition = mViewPos;
            Obj_Pos.GetComponent<UIPanel>().clipOffset = new Vector2(0, -Obj_Pos.transform.localPosition.y);
            listLDData.Clear();
            listLDData.AddRange(listLD);
            UpdateRecord();
        }

        /// <summary>
        /// Reused rows are renamed too, keeping the name "iterm" plus index in step with the data
        /// slot they show.
        /// </summary>
        private UIRecordIterm GetLDItermObj(int nIndex)
        {
            if (nIndex < listLDIterm.Count)
            {
                listLDIterm[nIndex].gameObject.SetActive(true);
                listLDIterm[nIndex].gameObject.name = "iterm" + nIndex;
                return listLDIterm[nIndex];
            }

            GameObject go = Instantiate(Obj_Iterm);
            go.name = "iterm" + nIndex;
            go.SetActive(true);
            go.transform.parent = ItemParent.transform;
            go.transform.position = Vector3.zero;
            go.transform.localScale = Vector3.one;
            ItemParent.GetComponent<UIGrid>().Reposition();
            UIRecordIterm ld = go.AddComponent<UIRecordIterm>();
            listLDIterm.Add(ld);
            return ld;
        }

        public void InsertRecordIterm(uint iterm)
        {
            // Keeps at most 100 entries by dropping the oldest from the front; with 100 stored,
            // index 0 is removed and the new value brings the count back to 100.
            while (100 <= listLDData.Count)
            {
                listLDData.RemoveAt(0);
            }
            listLDData.Add(iterm );
            Obj_Pos.transform.localPosition = mViewPos;
            Obj_Pos.GetComponent<UIPanel>().clipOffset = new Vector2(0, -Obj_Pos.transform.localPosition.y);
            UpdateRecord();
        }

        public void UpdateRecord()
        {
            // Index of the newest entry; it is -1 on an empty history, which hides every row and
            // skips the fill loop.
            int emptyIdx = listLDData.Count - 1;
            // Pooled rows are hidden first only when there are at most 20 entries; longer
            // histories leave existing rows active and overwrite them in place.
            if (emptyIdx < 20)
            {
                for (int i = 0; i < listLDIterm.Count; i++)
                {
                    listLDIterm[i].gameObject.SetActive(false);
                }
            }
            for (int i = 0; i <= emptyIdx; i++)
            {
               UIRecordIterm ld = GetLDItermObj(i);
               // Only the last entry, the newest, gets bFirst true, which switches on its
               // highlight ray.
               ld.ReSet(listLDData[i], i == emptyIdx);
            }
        }

        public void ShowUi()
        {
            if (!isShow)
            {
                isShow = true;
                gameObject.GetComponent<Animation>().Play("Effect_LZ_In");
            }
        }
    }
}
