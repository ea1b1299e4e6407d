/*
 * Keeps a pooled column of result rows. Awake clones 18 rows from HistoryItem, and
 * UpdateResultList fills rows starting from the last list entry, giving only that row the flash.
 * GetMaxLimit reports the 100-entry cap to callers; this class does not trim the list itself.
 * DestroyGameObj destroys the rows and the panel and then calls Resources.UnloadUnusedAssets.
 */
using System.Collections.Generic;
using Common;
using UnityEngine;

namespace _307 
{
    public class UIResult : MonoBehaviour
    {
        private const int MaxResultCount = 100;
        private GameObject GOScrollView;
        private GameObject GoGrid;
        private UIPanel Panel;

        private GameObject HistoryItem;
        private Vector3 mViewPos = new Vector3();

        float mDistane = 0;
        int mShowNum = 0;

        private List<UIResultIterm> listIterm = new List<UIResultIterm>();


        private void Awake()
        {
            GOScrollView = UICommonHelp.FindChildByName(transform.gameObject, "Scroll View").gameObject;
            GoGrid = UICommonHelp.FindChildByName(transform.gameObject, "Scroll View/Grid").gameObject;
            Panel = GOScrollView.GetComponent<UIPanel>();

            HistoryItem = UICommonHelp.FindChildByName(transform.gameObject, "Scroll View/HistoryItem").gameObject;


            listIterm.Clear();
            // Pre-builds 18 rows, which stay active until the first update.
            for (int i = 0; i < 18; i++)
            {
                GetLDItermObj(i);
            }
        }
        public int GetMaxLimit()
        {
            return MaxResultCount;
        }
        public void UpdateResultList(List<int> listResult)
        {
            Debug.Log("更新录单");

            int maxIndex = listResult.Count - 1;   
            
            // All rows are hidden first unless there are more results than rows. Then every
            // row up to the count is reactivated anyway.
            if (maxIndex < listIterm.Count)
            {
                for (int i = 0; i < listIterm.Count; i++)
                {
                    listIterm[i].gameObject.SetActive(false);
                }
            }

            // Row k gets listResult[maxIndex - k], so the last result lands in row 0 with the
            // flash; for 3 results, rows 0, 1 and 2 receive entries 2, 1 and 0. An empty list
            // gives maxIndex -1 and the loop does not run.
            for (int i = maxIndex; 0 <= i;i-- )
            { 
                GetLDItermObj(maxIndex - i).Init(listResult[i], i == maxIndex);
            }
        }

       

        /// <summary>
        /// Reuses and reactivates a row below the pool size; otherwise clones HistoryItem into the
        /// grid and attaches UIResultIterm, whose Awake finds its icon and flash during
        /// AddComponent.
        /// </summary>
        private UIResultIterm GetLDItermObj(int nIndex)
        {
            if (nIndex < listIterm.Count)
            {
                listIterm[nIndex].gameObject.SetActive(true);
                return listIterm[nIndex];
            }

            GameObject newOBJ = (GameObject)GameObject.Instantiate(HistoryItem);
            newOBJ.name = "iterm" + nIndex;

            newOBJ.SetActive(true);

            UICommonHelp.SetParent(GoGrid, newOBJ);
            GoGrid.GetComponent<UIGrid>().Reposition();
            UIResultIterm recordItem = newOBJ.AddComponent<UIResultIterm>();
            listIterm.Add(recordItem);
            return recordItem;
        }

        public void DestroyGameObj()
        {
            for (int i = 0; i < listIterm.Count; i++)
            {
                Destroy(listIterm[i].gameObject);
                listIterm.RemoveAt(i); 
            }
            listIterm.Clear();
            Destroy(gameObject); 
            Resources.UnloadUnusedAssets();
        }
    }
}
