/*
 * Pop-up list of players. ShowUI copies the given PlayerInfo list, enables the blocking collider,
 * resets the scroll view and plays Show. UpdateRecord then fills one pooled UIPlayerGroup row per
 * entry. HideUI disables the collider and plays Hide while leaving the object active. The isShow
 * flag makes both calls do nothing when the panel is already in the requested state.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Common;
namespace landeria
{
    public class UIPlayerList : MonoBehaviour
    {

        UIButton Close;
        GameObject ItemParent, Obj_Pos, Obj_Iterm;
        Collider colliderBlack;
        Vector3 mViewPos;
        float mDistane;
        int mShowNum;
        /// <summary>
        /// Guards ShowUI and HideUI. While it is true, further ShowUI calls are ignored, including
        /// the new data they carry.
        /// </summary>
        bool isShow;
        List<UIPlayerGroup> listLDIterm = new List<UIPlayerGroup>();
        List<PlayerInfo> listLDData = new List<PlayerInfo>();
        void Awake()
        {
            colliderBlack = UICommonHelp.FindChildByName<Collider>(transform.gameObject, "ColliderBlack");
            Close = UICommonHelp.FindChildByName<UIButton>(transform.gameObject, "UIGroup/Button_Close");

            EventDelegate.Set(Close.onClick, HideUI);

            Obj_Pos = UICommonHelp.FindChildByName(transform.gameObject, "UIGroup/Player_ScrollView").gameObject;
            ItemParent = UICommonHelp.FindChildByName(transform.gameObject, "UIGroup/Player_ScrollView/Player_Grid").gameObject;
            Obj_Iterm = UICommonHelp.FindChildByName(transform.gameObject, "UIGroup/Player_ScrollView/Item_Player").gameObject;

            mViewPos = Obj_Pos.transform.localPosition;
            // The clip offset is set to the negated world x of the scroll view so the clipped area
            // lines up with where it starts. ShowUI repeats this after restoring mViewPos.
            Obj_Pos.GetComponent<UIPanel>().clipOffset = new Vector2(-Obj_Pos.transform.position.x, 0);
        }

        public void ShowUI(List<PlayerInfo> listLD)
        {
            if (!isShow)
            {
                isShow = true;
                colliderBlack.enabled = true;
                Obj_Pos.transform.localPosition = mViewPos;
                Obj_Pos.GetComponent<UIPanel>().clipOffset = new Vector2(-Obj_Pos.transform.position.x, 0);
                gameObject.GetComponent<Animation>().Play("Show");

                // The list is copied, so later changes to the caller's list do not alter the rows
                // until the next ShowUI.
                listLDData.Clear();
                listLDData.AddRange(listLD);

                UpdateRecord();
            }


        }
        public void HideUI()
        {
            if (isShow)
            {
                isShow = false;
                colliderBlack.enabled = false;
                // Only the animation hides the panel; the object itself stays active.
                gameObject.GetComponent<Animation>().Play("Hide");
            }
        }

        /// <summary>
        /// 获得录单
        /// </summary>
        UIPlayerGroup GetLDItermObj(int nIndex)
        {
            if (nIndex < listLDIterm.Count)
            {
                listLDIterm[nIndex].gameObject.SetActive(true);
                return listLDIterm[nIndex];
            }
            // New rows are clones of the template placed under the grid with
            // UICommonHelp.SetParent, and the grid is then repositioned to include them.
            GameObject TempGameObject = GameObject.Instantiate(Obj_Iterm);
            TempGameObject.name = "iterm" + nIndex;
            TempGameObject.SetActive(true);
            UICommonHelp.SetParent(ItemParent, TempGameObject);
            ItemParent.GetComponent<UIGrid>().Reposition();

            // The clone is already active, so UIPlayerGroup's Awake runs during AddComponent and
            // its widgets are found before Set is called.
            UIPlayerGroup TempInstance = TempGameObject.AddComponent<UIPlayerGroup>();
            listLDIterm.Add(TempInstance);
            return TempInstance;
        }

        public void UpdateRecord()
        {
            UnityEngine.Debug.Log("更新录单");
            int nCount = listLDData.Count;
            // Rows are hidden first when there are fewer entries than pooled rows. Every row
            // up to nCount is reactivated by GetLDItermObj.
            if (nCount < listLDIterm.Count)
            {
                for (int i = 0; i < listLDIterm.Count; i++)
                {
                    listLDIterm[i].gameObject.SetActive(false);

                }
            }

            for (int i = 0; i < nCount; i++)
            {
                UIPlayerGroup item = GetLDItermObj(i);
                item.Set(listLDData[i]);
            }
        }
    }
}
