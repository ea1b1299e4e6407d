/*
 * Popup list of players, opened with ShowUI and closed with HideUI or its close button, each
 * playing the GameObject's Show or Hide animation. Rows are clones of the Item_Player template
 * under Player_Grid, each given a UIPlayerInfo, kept in listLDIterm and reused by index on later
 * openings. isShow turns repeated ShowUI or HideUI calls into no-ops, and colliderBlack is enabled
 * only while the list is open.
 */
using System.Collections.Generic;
using UnityEngine;
using Common;

namespace _401
{
    public class UIPlayerList : MonoBehaviour
    {
        UIButton Close;

        GameObject ItemParent;//数据集
        GameObject Obj_Pos;//数据集
        GameObject Obj_Iterm;
        List<UIPlayerInfo> listLDIterm = new List<UIPlayerInfo>();
        List<PlayerInfo> listLDData = new List<PlayerInfo>();

        Collider colliderBlack;
        Vector3 mViewPos;
        float mDistane;
        int mShowNum;

        bool isShow = false;

        void Awake()
        {
            colliderBlack = UICommonHelp.FindChildByName<Collider>(gameObject, "ColliderBlack");
            Close = UICommonHelp.FindChildByName<UIButton>(gameObject, "UIGroup/Button_Close");
            EventDelegate.Set(Close.onClick, new EventDelegate.Callback(HideUI));
            Obj_Pos = UICommonHelp.FindChildByName(gameObject, "UIGroup/Player_ScrollView").gameObject;
            ItemParent = UICommonHelp.FindChildByName(gameObject, "UIGroup/Player_ScrollView/Player_Grid").gameObject;
            Obj_Iterm = UICommonHelp.FindChildByName(gameObject, "UIGroup/Player_ScrollView/Item_Player").gameObject;

            mViewPos = Obj_Pos.transform.localPosition;
            // Pairs the stored local position with a clip offset taken from the world x position,
            // so each opening can restore the scroll view to the same start.
            Obj_Pos.GetComponent<UIPanel>().clipOffset = new Vector2(-Obj_Pos.transform.position.x, 0);
        }


        public void ShowUI(List<PlayerInfo> listLD)
        {
            // While the list is open, further ShowUI calls are ignored, along with their player
            // data.
            if (!isShow)
            {
                isShow = true;
                colliderBlack.enabled = true;
                Obj_Pos.transform.localPosition = mViewPos;
                Obj_Pos.GetComponent<UIPanel>().clipOffset = new Vector2(-Obj_Pos.transform.position.x, 0);
                this.gameObject.GetComponent<Animation>().Play("Show");
                listLDData.Clear();
                // The caller's list is copied, so later changes to it do not alter the rows until
                // the next opening.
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
                this.gameObject.GetComponent<Animation>().Play("Hide");
            }
        }

        private UIPlayerInfo GetLDItermObj(int nIndex)
        {

            if (nIndex < listLDIterm.Count)
            {
                listLDIterm[nIndex].gameObject.SetActive(true);
                return listLDIterm[nIndex];
            }
            else
            {
                // New rows are created only when the pool is short, and the grid is repositioned
                // only then, since reused rows keep their places.
                GameObject OneObjectItem = GameObject.Instantiate(Obj_Iterm);
                OneObjectItem.name = "iterm" + nIndex;
                OneObjectItem.SetActive(true);

                UICommonHelp.SetParent(ItemParent, OneObjectItem);
                ItemParent.GetComponent<UIGrid>().Reposition();

                UIPlayerInfo itermScript = OneObjectItem.AddComponent<UIPlayerInfo>();
                listLDIterm.Add(itermScript);
                return itermScript;
            }
        }

        /// <summary>
        /// 更新记录
        /// </summary>
        public void UpdateRecord()
        {
            int nRecordNum = listLDData.Count;

            //隐藏所有子类
            if (nRecordNum < listLDIterm.Count)
            {
                for (int i = 0; i < listLDIterm.Count; i++)
                {
                    listLDIterm[i].gameObject.SetActive(false);
                }
            }
            for (int i = 0; i < nRecordNum; i++)
            {
                UIPlayerInfo itermspript = GetLDItermObj(i);
                itermspript.Set(listLDData[i]);
            }
        }
    }

}
