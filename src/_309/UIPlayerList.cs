/*
 * Popup that lists players in a scrollable grid. ShowUI and HideUI are guarded by isShow, so
 * repeated calls are ignored. Showing enables a blocker collider, resets the scroll position,
 * plays the "Show" clip and copies the given list before rebuilding rows. Rows come from a pool of
 * cloned Item_Player templates that only grows, and hiding plays "Hide" without deactivating the
 * object here.
 */
using UnityEngine;
using System.Collections.Generic;
using Common;

namespace _309
{
    public class UIPlayerList : MonoBehaviour
    {
        UIButton Close;
        GameObject ItemParent;
        GameObject Obj_Pos;
        GameObject Obj_Iterm;
        Collider colliderBlack;
        Vector3 mViewPos;
        float mDistane;
        int mShowNum;
        bool isShow;
        List<UIPlayerGroup> listLDIterm = new List<UIPlayerGroup>();
        List<PlayerInfo> listLDData = new List<PlayerInfo>();

        void Awake()
        {
            // Blocker collider that is enabled only while the popup is shown, so input behind it
            // is caught just during that time.
            colliderBlack = UICommonHelp.FindChildByName<Collider>(this.transform.gameObject, "ColliderBlack");
            Close = UICommonHelp.FindChildByName<UIButton>(this.transform.gameObject, "UIGroup/Button_Close");
            EventDelegate.Set(Close.onClick, HideUI);

            Obj_Pos = UICommonHelp.FindChildByName(this.transform.gameObject, "UIGroup/Player_ScrollView").gameObject;
            ItemParent = UICommonHelp.FindChildByName(this.transform.gameObject, "UIGroup/Player_ScrollView/Player_Grid").gameObject;
            Obj_Iterm = UICommonHelp.FindChildByName(this.transform.gameObject, "UIGroup/Player_ScrollView/Item_Player").gameObject;
            mViewPos = Obj_Pos.transform.localPosition;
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
                listLDData.Clear();
                // The entries are copied, so later changes to the caller's list do not alter the
                // rows until the next ShowUI.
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
                // Only the clip runs here; the object stays active, and setting isShow to false
                // lets the next ShowUI through.
                gameObject.GetComponent<Animation>().Play("Hide");
            }
        }

        /// <summary>
        /// Returns the pooled row for nIndex or clones a new one under the grid. AddComponent on
        /// the active clone runs UIPlayerGroup.Awake right away, so its labels are found before
        /// UpdateRecord calls Set.
        /// </summary>
        private UIPlayerGroup GetLDItermObj(int nIndex)
        {
            if (nIndex < listLDIterm.Count)
            {
                listLDIterm[nIndex].gameObject.SetActive(true);
                return listLDIterm[nIndex];
            }

            GameObject go = Instantiate(Obj_Iterm);
            go.name = "iterm" + nIndex;
            go.SetActive(true);
            UICommonHelp.SetParent(ItemParent, go);
            ItemParent.GetComponent<UIGrid>().Reposition();
            UIPlayerGroup ld = go.AddComponent<UIPlayerGroup>();
            listLDIterm.Add(ld);
            return ld;
        }

        public void UpdateRecord()
        {
            Debug.Log("更新录单");
            int len = listLDData.Count;
            // With fewer entries than pooled rows, all pooled rows are hidden before the first len rows are
            // reactivated.
            if (len < listLDIterm.Count)
            {
                for (int i = 0; i < listLDIterm.Count; i++)
                {
                    listLDIterm[i].gameObject.SetActive(false);
                }
            }
            // Example: with 5 pooled rows and 3 entries, all five are hidden and rows 0 to 2 come
            // back; with 7 entries, rows 0 to 4 are reused as they are and rows 5 and 6 are
            // cloned.
            for (int i = 0; i < len; i++)
            {
                UIPlayerGroup ld = GetLDItermObj(i);
                ld.Set(listLDData[i]);
            }
        }
    }

}
