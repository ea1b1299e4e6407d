/*
 * Keeps a history of up to 100 byte codes and shows it newest-first as pooled UIRecordIterm rows
 * in a clipped panel. ReSet replaces the history and InsertRecordIterm appends one code; both put
 * the panel back at its Awake position before UpdateRecord rebuilds the rows. ClearLDIterm
 * destroys all pooled rows, and DestroyGameObj also destroys the panel.
 */
using System.Collections.Generic;
using Common;
using UnityEngine;

namespace _306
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
        private List<byte> listLDData = new List<byte>();

        private void Awake()
        {
            Obj_Pos = gameObject;
            ItemParent = UICommonHelp.FindChildByName(transform.gameObject, "UITable_First").gameObject;
            Obj_Iterm = UICommonHelp.FindChildByName(transform.gameObject, "Item_LZ").gameObject;

            mViewPos = Obj_Pos.transform.localPosition;
            // The panel is this object; its vertical clip offset is the negated local y, paired
            // with restoring mViewPos.
            Obj_Pos.GetComponent<UIPanel>().clipOffset = new Vector2(0f, -Obj_Pos.transform.localPosition.y);

        }

        public void ReSet(List<byte> listLD)
        {
            Obj_Pos.transform.localPosition = mViewPos;
            Obj_Pos.GetComponent<UIPanel>().clipOffset = new Vector2(0f, -Obj_Pos.transform.localPosition.y);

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
            GameObject obj = GameObject.Instantiate(Obj_Iterm) as GameObject;
            obj.name = "iterm" + nIndex;
            obj.SetActive(true);
            obj.transform.parent = ItemParent.transform;
            obj.transform.position = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            ItemParent.GetComponent<UIGrid>().Reposition();
            UIRecordIterm LdIterm = obj.AddComponent<UIRecordIterm>();
            listLDIterm.Add(LdIterm);

            return LdIterm;
        }

        public void InsertRecordIterm(byte iterm)
        {
            // With 100 entries the oldest is removed before the append, so the count stays at 100.
            while (100 <= listLDData.Count)
            {
                listLDData.RemoveAt(0);
            }
            listLDData.Add(iterm);

            Obj_Pos.transform.localPosition = mViewPos;
            Obj_Pos.GetComponent<UIPanel>().clipOffset = new Vector2(0f, -Obj_Pos.transform.localPosition.y);
            UpdateRecord();
        }

        public void UpdateRecord()
        {
            Debug.Log("更新录单");
            //显示个数
            int numIndex = listLDData.Count - 1;
            // numIndex is Count - 1. All pooled rows are hidden first only when there are at most
            // 18 entries; otherwise rows are reused in place.
            if (numIndex < 18)
            {
                for (int i = 0; i < listLDIterm.Count; i++)
                {
                    listLDIterm[i].gameObject.SetActive(false);
                }
            }
            // Row 0 gets the newest entry: with data a, b, c, numIndex is 2, so row 0 shows c
            // flagged as first, row 1 shows b and row 2 shows a. An empty list gives -1 and no
            // rows.
            for (int i = numIndex; 0 <= i; i--)
            {
                UIRecordIterm iterm = GetLDItermObj(numIndex - i);
                iterm.ReSet(listLDData[i], i == numIndex);
            }

        }


        public void ClearLDIterm()
        {
            for (int i = 0; i < listLDIterm.Count; i++)
            {
                UIRecordIterm iterm = listLDIterm[i];
                // The check skips rows already destroyed. The pool is then emptied so the next
                // UpdateRecord clones fresh rows, while the stored history is kept.
                if (iterm)
                {
                    GameObject.DestroyImmediate(iterm.gameObject);
                }
            }
            listLDIterm.Clear();
            Resources.UnloadUnusedAssets();
        }

        public void DestroyGameObj()
        {
            ClearLDIterm();
            GameObject.DestroyImmediate(gameObject);
            Resources.UnloadUnusedAssets();
        }
    }
}
