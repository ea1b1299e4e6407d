/*
 * Shows a popup list of PlayerInfo rows, built from pooled UIPlayerGroup components reused by
 * index. ShowUI, guarded by isShow, enables the background collider, resets the scroll view to its
 * Awake position, plays "Show", copies the given list and rebuilds the rows. HideUI disables the
 * collider and plays "Hide" without deactivating the object.
 */
using System.Collections.Generic;
using Common;
using UnityEngine;

namespace _306
{
    public class UIPlayerList : MonoBehaviour
    {

        private UIButton Close;                        //关闭
        private GameObject ItemParent;
        private GameObject Obj_Pos;
        private GameObject Obj_Iterm;
        /// <summary>
        /// Enabled only while the list is shown.
        /// </summary>
        private Collider colliderBlack;

        private Vector3 mViewPos;
        private float mDistane;
        private int mShowNum;
        private List<UIPlayerGroup> listLDIterm = new List<UIPlayerGroup>();
        /// <summary>
        /// Private copy of the caller's list, so later changes to that list don't change what
        /// UpdateRecord reads.
        /// </summary>
        private List<PlayerInfo> listLDData = new List<PlayerInfo>();

        /// <summary>
        /// While true, ShowUI ignores new data; new data takes effect only after HideUI and another
        /// ShowUI.
        /// </summary>
        private bool isShow = false;

        private void Awake()
        {
            colliderBlack = UICommonHelp.FindChildByName<Collider>(transform.gameObject, "ColliderBlack");
            Close = UICommonHelp.FindChildByName<UIButton>(transform.gameObject, "UIGroup/Button_Close");
            EventDelegate.Set(Close.onClick, HideUI);

            Obj_Pos = UICommonHelp.FindChildByName(gameObject, "UIGroup/Player_ScrollView").gameObject;
            ItemParent = UICommonHelp.FindChildByName(gameObject, "UIGroup/Player_ScrollView/Player_Grid").gameObject;
            Obj_Iterm = UICommonHelp.FindChildByName(gameObject, "UIGroup/Player_ScrollView/Item_Player").gameObject;

            mViewPos = Obj_Pos.transform.localPosition;
            Obj_Pos.GetComponent<UIPanel>().clipOffset = new Vector2(-Obj_Pos.transform.position.x, 0f);
        }

        public void ShowUI(List<PlayerInfo> listLD)
        {
            if (!isShow)
            {
                isShow = true;
                colliderBlack.enabled = true;
                Obj_Pos.transform.localPosition = mViewPos;
                Obj_Pos.GetComponent<UIPanel>().clipOffset = new Vector2(-Obj_Pos.transform.position.x, 0f);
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
        /// Same pool scheme: indices below the pool size reuse a row, and the next index clones the
        /// template under the grid. AddComponent on the active clone runs UIPlayerGroup.Awake at
        /// once, so Set can be called on the returned row right away.
        /// </summary>
        UIPlayerGroup GetLDItermObj(int nIndex)
        {
            if (nIndex < listLDIterm.Count)
            {
                listLDIterm[nIndex].gameObject.SetActive(true);
                return listLDIterm[nIndex];
            }
            GameObject obj = Instantiate(Obj_Iterm) as GameObject;
            obj.name = "iterm" + nIndex;
            obj.SetActive(true);
            UICommonHelp.SetParent(ItemParent, obj);
            ItemParent.GetComponent<UIGrid>().Reposition();
            UIPlayerGroup LdIterm = obj.AddComponent<UIPlayerGroup>();
            listLDIterm.Add(LdIterm);

            return LdIterm;
        }

        public void UpdateRecord()
        {
            Debug.Log("更新录单");
            //显示个数
            int mShowNum = listLDData.Count;
            // With fewer entries than pooled rows, every pooled row is hidden before refilling, so
            // only the first Count rows stay visible.
            if (mShowNum < listLDIterm.Count)
            {
                for (int i = 0; i < listLDIterm.Count; i++)
                {
                    listLDIterm[i].gameObject.SetActive(false);
                }
            }
            // Example: with five pooled rows and three entries, all five were hidden and rows 0 to
            // 2 come back filled. With seven entries, rows 0 to 4 are reused and rows 5 and 6 are
            // created.
            for (int i = 0; i < mShowNum; i++)
            {
                UIPlayerGroup iterm = GetLDItermObj(i);
                iterm.Set(listLDData[i]);
            }
        }
    }
}
