/*
 * A popup listing players in a scroll view. ShowUI resets the scroll, enables the blocking
 * collider, plays "Show", copies the list and rebuilds pooled UIPlayerGroup rows. HideUI clears
 * the flag, disables the collider and plays "Hide" without deactivating the object. The isShow
 * flag makes each of the two methods act only when the popup is in the opposite state.
 */
using Common;
using UnityEngine;
using System.Collections.Generic;

namespace _308
{
    public class UIPlayerList : MonoBehaviour
    {

        private UIButton Close;
        private GameObject ItemParent;

        private GameObject Obj_Pos;
        private GameObject Obj_Iterm;
        /// <summary>
        /// Enabled only while the popup is shown, and disabled again by HideUI.
        /// </summary>
        private Collider colliderBlack;

        private Vector3 mViewPos;
        private float mDistane;

        private int mShowNum;

        /// <summary>
        /// Guards ShowUI and HideUI so each runs only on a real state change.
        /// </summary>
        private bool isShow;

        private List<UIPlayerGroup> listLDIterm = new List<UIPlayerGroup>();

        /// <summary>
        /// A private copy of the caller's list, so changes the caller makes after ShowUI do not
        /// alter the rows until the next ShowUI.
        /// </summary>
        private List<PlayerInfo> listLDData = new List<PlayerInfo>();

        void Awake()
        {
            colliderBlack = UICommonHelp.FindChildByName<Collider>(gameObject, "ColliderBlack");

            Close = UICommonHelp.FindChildByName<UIButton>(gameObject, "UIGroup/Button_Close");
            // The close button is wired to HideUI, so it only plays the hide animation and leaves
            // the object active.
            EventDelegate.Set(Close.onClick, HideUI);
            Obj_Pos = UICommonHelp.FindChildByName(this.gameObject, "UIGroup/Player_ScrollView").gameObject;
            ItemParent = UICommonHelp.FindChildByName(gameObject, "UIGroup/Player_ScrollView/Player_Grid").gameObject;
            Obj_Iterm = UICommonHelp.FindChildByName(gameObject, "UIGroup/Player_ScrollView/Item_Player").gameObject;
            mViewPos = Obj_Pos.transform.localPosition;
            Obj_Pos.GetComponent<UIPanel>().clipOffset = new Vector2(-Obj_Pos.transform.position.x, 0);

        }


        /// <summary>
        /// A second call while already shown is ignored, including its new data; HideUI must run
        /// first.
        /// </summary>
        public void ShowUI(List<PlayerInfo> listLD)
        {
            if (!isShow)
            {
                isShow = true;
                colliderBlack.enabled = true;
                Obj_Pos.transform.localPosition = mViewPos;
                // Sets the clip offset again after restoring the position, as Awake does, so
                // clipping matches the reset scroll.
                Obj_Pos.GetComponent<UIPanel>().clipOffset = new Vector2(-Obj_Pos.transform.position.x, 0);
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
        /// Reuses row nIndex from the pool or clones the template under the grid. AddComponent on
        /// the active clone runs UIPlayerGroup.Awake at once, so its widgets are found before Set
        /// is called.
        /// </summary>
        UIPlayerGroup GetLDItermObj(int nIndex)
        {
            if (nIndex < listLDIterm.Count)
            {
                listLDIterm[nIndex].gameObject.SetActive(true);
                return listLDIterm[nIndex];
            }

            var NewItermObj = GameObject.Instantiate(Obj_Iterm) as GameObject;
            NewItermObj.name = "iterm" + nIndex;
            NewItermObj.SetActive(true);
          
            UICommonHelp.SetParent(ItemParent, NewItermObj);
            ItemParent.GetComponent<UIGrid>().Reposition();

            UIPlayerGroup LDIterm = NewItermObj.AddComponent<UIPlayerGroup>();
            listLDIterm.Add(LDIterm);
            return LDIterm;
        }

        /// <summary>
        /// Stale rows are hidden only when there are fewer entries than pooled rows. Otherwise the
        /// pooled rows up to the entry count are refreshed in place. Example: 5 entries after 8
        /// leaves rows 0 to 4 refilled and rows 5 to 7 hidden.
        /// </summary>
        public void UpdateRecord()
        {
            Debug.Log("更新录单");
            var nCount = listLDData.Count;

            if (nCount < listLDIterm.Count)
            {
                for (int i = 0; i < listLDIterm.Count; i++)
                {
                    listLDIterm[i].gameObject.SetActive(false);
                }
            }
            // Each entry fills the row with the same index, and new rows are cloned only past the
            // pool's end.
            for (int i = 0; i < nCount; i++)
            {
                var obj = GetLDItermObj(i);
                obj.Set(listLDData[i]);
            }
        }
    }
}
