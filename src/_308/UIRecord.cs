/*
 * Shows a history of results as a row of icons, keeping at most 100 byte codes, oldest first.
 * ReSet replaces the whole history, and InsertRecordIterm appends one code and drops the oldest
 * entries beyond the cap. Both reset the scroll and call UpdateRecord, which draws the newest code
 * first into pooled UIRecordIterm rows and flags it. ClearLDIterm destroys the rows but keeps the
 * data. DestroyGameObj also destroys the panel itself.
 */
using Common;
using UnityEngine;
using System.Collections.Generic;

namespace _308
{
    public class UIRecord : MonoBehaviour
    {
        private GameObject ItemParent;

        private GameObject Obj_Pos;
        private GameObject Obj_Iterm;

        private Vector3 mViewPos;
        private float mDistane;

        private int mShowNum;

        private List<UIRecordIterm> listLDIterm = new List<UIRecordIterm>();

        /// <summary>
        /// Result codes in arrival order; the last element is the newest.
        /// </summary>
        private List<byte> listLDData = new List<byte>();

        void Awake()
        {
            // The clipping panel is on this object itself, not on a child.
            Obj_Pos = gameObject;
            ItemParent = UICommonHelp.FindChildByName(gameObject, "UITable_First").gameObject;
            Obj_Iterm = UICommonHelp.FindChildByName(gameObject, "Item_LZ").gameObject;
            // Uses the world position, and ReSet and InsertRecordIterm restore that same world
            // position.
            mViewPos = Obj_Pos.transform.position;
            Obj_Pos.GetComponent<UIPanel>().clipOffset = new Vector2(-Obj_Pos.transform.position.x, 0);
        }

        public void ReSet(List<byte> listLD)
        {
            Obj_Pos.transform.position = mViewPos;
            Obj_Pos.GetComponent<UIPanel>().clipOffset = new Vector2(-Obj_Pos.transform.position.x, 0);
            listLDData.Clear();
            listLDData.AddRange(listLD);
            UpdateRecord();
        }

        UIRecordIterm GetLDItermObj(int nIndex)
        {
            if (nIndex < listLDIterm.Count)
            {
                listLDIterm[nIndex].gameObject.SetActive(true);
                return listLDIterm[nIndex];
            }

            var NewItermObj = GameObject.Instantiate(Obj_Iterm) as GameObject;
            NewItermObj.name = "iterm" + nIndex;
            NewItermObj.SetActive(true);
            NewItermObj.transform.parent = ItemParent.transform;
            NewItermObj.transform.position = Vector3.zero;
            NewItermObj.transform.localScale = Vector3.one;
            ItemParent.GetComponent<UIGrid>().Reposition();

            UIRecordIterm LDIterm = NewItermObj.AddComponent<UIRecordIterm>();
            listLDIterm.Add(LDIterm);
            return LDIterm;
        }

        public void InsertRecordIterm(byte iterm)
        {
            // Trims to 99 before adding, so the history never exceeds 100. For example, 100
            // entries lose the oldest and the new code brings the count back to 100.
            while (100 <= listLDData.Count)
            {
                listLDData.RemoveAt(0);
            }
            listLDData.Add(iterm);
            Obj_Pos.transform.position = mViewPos;
            Obj_Pos.GetComponent<UIPanel>().clipOffset=new Vector2(-Obj_Pos.transform.position.x, 0); 
            UpdateRecord();
        }

        public void UpdateRecord()
        {
            Debug.Log("更新录单");
            // Index of the newest entry; it is -1 when the history is empty, so the drawing loop
            // does not run.
            var nMaxCount = listLDData.Count - 1;
            // Rows are hidden first only when there are 18 or fewer entries. With more, every row
            // up to the entry count is refreshed in place.
            if (nMaxCount < 18)
            {
                for (int i = 0; i < listLDIterm.Count; i++)
                {
                    listLDIterm[i].gameObject.SetActive(false);
                }
            }

            // Walks the data from newest to oldest into rows nMaxCount - i. For example, 3 entries
            // put entry 2 in row 0 (flagged as newest), entry 1 in row 1 and entry 0 in row 2.
            for (int i = nMaxCount; 0 <= i; i--)
            {
                var obj = GetLDItermObj(nMaxCount - i);
                obj.ReSet(listLDData[i], i == nMaxCount);
            }
        }

        /// <summary>
        /// Destroys the pooled rows and empties the pool, so the next UpdateRecord clones fresh
        /// rows; listLDData is kept.
        /// </summary>
        public void ClearLDIterm()
        {
            for (int i = 0; i < listLDIterm.Count; i++)
            {
                var obj = listLDIterm[i];
                // Skips rows whose objects are already destroyed, which Unity's overloaded null
                // test reports as false.
                if (obj)
                    GameObject.DestroyImmediate(obj.gameObject);
            }
            listLDIterm.Clear();
            Resources.UnloadUnusedAssets();
        }


        /// <summary>
        /// Clears the rows first so they are destroyed before the panel that holds them.
        /// </summary>
        public void DestroyGameObj()
        {
            ClearLDIterm();
            GameObject.DestroyImmediate(gameObject);
            Resources.UnloadUnusedAssets();
        }
    }
}
