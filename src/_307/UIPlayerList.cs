/*
 * Pops up a list of players. ShowUI copies the given PlayerInfo list, enables a collider, restores
 * the scroll view to its saved start and plays a Show clip; UpdateRecord then fills pooled
 * UIPlayerGroup rows, cloning the row template only when more rows are needed. HideUI disables the
 * collider and plays Hide. The isShow flag turns repeated calls into no-ops, so a second ShowUI
 * while open neither reloads data nor restarts the clip.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Common;
namespace _307
{ 
    public class UIPlayerList : MonoBehaviour
    {
        private UIButton Close;

        private GameObject ItemParent;
        private GameObject Obj_Pos;
        private GameObject Obj_Iterm;


        private Collider colliderBlack;
        private Vector3 mViewPos = new Vector3();

        float mDistane = 0;
        int mShowNum = 0;
        private bool isShow = false;

        private List<UIPlayerGroup> listLDIterm = new List<UIPlayerGroup>();
        /// <summary>
        /// Own copy of the caller's list, so later changes to the caller's list do not alter the
        /// rows until the next ShowUI.
        /// </summary>
        List<PlayerInfo> listLDData = new List<PlayerInfo>();

        void Awake()
        {
            colliderBlack = UICommonHelp.FindChildByName<Collider>(transform.gameObject, "ColliderBlack");

            //关闭
            Close = UICommonHelp.FindChildByName<UIButton>(transform.gameObject, "UIGroup/Button_Close");
            EventDelegate.Set(Close.onClick, HideUI);


            Obj_Pos = UICommonHelp.FindChildByName(transform.gameObject, "UIGroup/Player_ScrollView").gameObject;
            ItemParent = UICommonHelp.FindChildByName(transform.gameObject, "UIGroup/Player_ScrollView/Player_Grid").gameObject;
            Obj_Iterm = UICommonHelp.FindChildByName(transform.gameObject, "UIGroup/Player_ScrollView/Item_Player").gameObject;
            mViewPos = Obj_Pos.transform.localPosition;
            Obj_Pos.GetComponent<UIPanel>().clipOffset = new Vector2(-Obj_Pos.transform.position.x, 0);


        }
        public void ShowUI(List<PlayerInfo> listLD)
        {
            if (!isShow)
            {
                isShow = true;
                colliderBlack.enabled = true;
                //恢复
                Obj_Pos.transform.localPosition = mViewPos;
                Obj_Pos.GetComponent<UIPanel>().clipOffset = new Vector2(-Obj_Pos.transform.position.x, 0);

                // The Animation component is required here; neither ShowUI nor HideUI checks for
                // it.
                gameObject.GetComponent<Animation>().Play("Show");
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
                gameObject.GetComponent<Animation>().Play("Hide");
            }


        }
        /// <summary>
        /// Reuses the row at nIndex if the pool is large enough; otherwise clones Item_Player into
        /// the grid and adds a UIPlayerGroup, whose Awake runs during AddComponent because the
        /// clone is already active, so Set can use its widgets at once.
        /// </summary>
        private UIPlayerGroup GetLDItermObj(int nIndex)
        {
            if (nIndex < listLDIterm.Count)
            {
                listLDIterm[nIndex].gameObject.SetActive(true);
                return listLDIterm[nIndex];
            }

            GameObject newOBJ = (GameObject)GameObject.Instantiate(Obj_Iterm);
            newOBJ.name = "iterm" + nIndex;

            newOBJ.SetActive(true);

            UICommonHelp.SetParent(ItemParent, newOBJ);
            ItemParent.GetComponent<UIGrid>().Reposition();

            UIPlayerGroup recordItem = newOBJ.AddComponent<UIPlayerGroup>();
            listLDIterm.Add(recordItem);
            return recordItem;
        }
        public void UpdateRecord()
        {
            Debug.Log("更新录单");
            // Rows are filled in list order; for example 25 entries with 10 existing rows reuse
            // rows 0 to 9 and clone 15 more.
            int site = listLDData.Count;
            // With 20 or more entries and no more rows than entries, the existing rows are not
            // hidden first. Rows 0 to count-1 are refreshed and reactivated by GetLDItermObj.
            if (site < 20 || site < listLDIterm.Count)
            {
                for (int i = 0; i < listLDIterm.Count; i++)
                {
                    listLDIterm[i].gameObject.SetActive(false);
                }
            }
            for (int i = 0; i < site; i++)
            {

                UIPlayerGroup currentLDItem = GetLDItermObj(i);
                currentLDItem.Set(listLDData[i]);

            }
        }

    }
}
