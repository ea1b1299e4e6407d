/*
 * Renders the pool win records into a grid of reused rows. Rows are cloned from a hidden template
 * only when the list outgrows the pool. Extra rows are hidden, not destroyed. ShowUi and UpdateUI
 * do the same work.
 */
using System.Collections.Generic;
using Common;
using UnityEngine;

namespace _316
{
    /// <summary>
    /// 宝池中奖记录，最新的一条在最上面。
    /// </summary>
    public class GameUIBaoChiList : MonoBehaviour
    {
        GameObject ItemParent;
        GameObject Obj_Iterm;
        List<UIPlayerInfo> listIterm = new List<UIPlayerInfo>();

        void Awake()
        {
            EventDelegate.Set(UICommonHelp.FindChildByName<UIButton>(gameObject, "ColliderBlack").onClick, delegate () { gameObject.SetActive(false); });
            ItemParent = UICommonHelp.FindChildByName(gameObject, "UI_Group/BaoChi_Box/Scroll View/Grid_Items").gameObject;
            Obj_Iterm = UICommonHelp.FindChildByName(gameObject, "UI_Group/BaoChi_Box/Scroll View/Items").gameObject;
            Obj_Iterm.SetActive(false);
        }

        public void ShowUi(List<BaoChiInfo> listInfo)
        {
            UpdateUI(listInfo);
        }

        public void UpdateUI(List<BaoChiInfo> listInfo)
        {
            for (int i = 0; i < listInfo.Count; i++)
            {
                // The pool grows by one row exactly when the index reaches its size, so cloned
                // rows line up with indices.
                if (i == listIterm.Count)
                {
                    GameObject go = (GameObject)GameObject.Instantiate(Obj_Iterm);
                    go.SetActive(true);
                    go.transform.parent = ItemParent.transform;
                    go.transform.localScale = Vector3.one;
                    listIterm.Add(go.AddComponent<UIPlayerInfo>());
                }
                listIterm[i].gameObject.SetActive(true);
                // Rows are filled in reverse: with 4 records, row 0 shows listInfo[3] and row 3
                // shows listInfo[0].
                listIterm[i].SetInfo(listInfo[listInfo.Count - 1 - i]);
            }
            // Rows beyond the current list, left from a longer earlier list, are hidden.
            for (int i = listInfo.Count; i < listIterm.Count; i++)
            {
                listIterm[i].gameObject.SetActive(false);
            }
            // The grid is repositioned after the visibility changes, so hidden rows leave no gaps.
            ItemParent.GetComponent<UIGrid>().Reposition();
        }
    }
}
