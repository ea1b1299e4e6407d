/*
 * Slide-in panel listing past round results. ReSet restores the scroll view, copies the PrizeItem
 * list and calls UpdateRecord, which fills one pooled UIRecordIterm row per entry and flags the
 * last one. ShowUi plays the in animation and the close button plays the out animation; isShow
 * keeps each from running twice in a row. Showing the panel and refilling it are separate calls.
 */
using UnityEngine;
using System.Collections.Generic;
using Common;
namespace landeria
{
    public class UIRecord : MonoBehaviour
    {
        UIButton BtnClose;
        GameObject ItemParent, Obj_Pos, Obj_Iterm;
        Vector3 mViewPos;
        float mDistane;
        int mShowNum;
        bool isShow;
        List<UIRecordIterm> listLDIterm = new List<UIRecordIterm>();
        List<PrizeItem> listLDData = new List<PrizeItem>();
        void Awake()
        {
            BtnClose = UICommonHelp.FindChildByName<UIButton>(transform.gameObject, "Plane/Button_Left");
            // Closing only plays the out clip and clears isShow; the object stays active.
            EventDelegate.Set(BtnClose.onClick, delegate ()
            {
                if (isShow)
                {
                    isShow = false;
                    gameObject.GetComponent<Animation>().Play("Effect_LZ_Out");
                }
            });
            Obj_Pos = UICommonHelp.FindChildByName(transform.gameObject, "LZ_ScrollView").gameObject;
            ItemParent = UICommonHelp.FindChildByName(transform.gameObject, "LZ_ScrollView/UITable_First").gameObject;
            Obj_Iterm = UICommonHelp.FindChildByName(transform.gameObject, "LZ_ScrollView/Item_LZ").gameObject;
            mViewPos = Obj_Pos.transform.localPosition;
            Obj_Pos.GetComponent<UIPanel>().clipOffset = new Vector2(-Obj_Pos.transform.position.x, 0);
        }
        public void ReSet(List<PrizeItem> listLD)
        {
            Obj_Pos.transform.localPosition = mViewPos;
            Obj_Pos.GetComponent<UIPanel>().clipOffset = new Vector2(-Obj_Pos.transform.position.x, 0);
            listLDData.Clear();
            listLDData.AddRange(listLD);
            UpdateRecord();
        }
        /// <summary>
        /// 获得录单
        /// </summary>
        UIRecordIterm GetLDItermObj(int nIndex)
        {
            if (nIndex < listLDIterm.Count)
            {
                listLDIterm[nIndex].gameObject.SetActive(true);
                // Reused rows are renamed to match their current index, the same way new ones are
                // named.
                listLDIterm[nIndex].gameObject.name = "iterm" + nIndex;
                return listLDIterm[nIndex];
            }
            GameObject TempGameObject = GameObject.Instantiate(Obj_Iterm);
            TempGameObject.name = "iterm" + nIndex;
            TempGameObject.SetActive(true);
            TempGameObject.transform.parent = ItemParent.transform;
            TempGameObject.transform.position = Vector3.zero;
            TempGameObject.transform.localScale = Vector3.one;
            ItemParent.GetComponent<UIGrid>().Reposition();

            UIRecordIterm TempInstance = TempGameObject.AddComponent<UIRecordIterm>();
            listLDIterm.Add(TempInstance);
            return TempInstance;
        }
        public void UpdateRecord()
        {
            // nCount is the last index, not the count. An empty list gives -1, so every pooled row
            // is hidden and the loop below does not run.
            int nCount = listLDData.Count - 1;
            // Pooled rows are hidden first only when there are at most 20 entries. With 21 or more
            // they are not hidden, and pooled rows past the end keep their previous state.
            if (nCount < 20)
            {
                for (int i = 0; i < listLDIterm.Count; i++)
                {
                    listLDIterm[i].gameObject.SetActive(false);

                }
            }
            for (int i = 0; i <= nCount; i++)
            {
                UIRecordIterm item = GetLDItermObj(i);
                // Only the row at the last index gets bFirst true. With 3 entries, rows 0 to 2 are
                // filled and only row 2 shows its marker.
                item.ReSet(listLDData[i], i==nCount);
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
