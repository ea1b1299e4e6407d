/*
 * Shows a slide-in list of player entries, drawing each entry on a row cloned from a template and
 * kept in a pool for reuse. Awake finds the child objects by path, wires the close button to
 * HideUI and saves the scroll view's starting position. ShowUI acts only while the list is hidden.
 * It puts the scroll view back at that saved position, plays "Show", copies the given list and
 * calls UpdateRecord, which fills rows through GetLDItermObj. HideUI plays "Hide" and switches off
 * the background collider, and the rows stay in the pool for the next show.
 */
using System.Collections.Generic;
using Common;
using UnityEngine;

namespace _110
{
    public class UIPlayerList : MonoBehaviour {
        //公共部分
        UIButton     Close                       = null;     //关闭按钮
        GameObject   ItemParent                  = null;     //List的父物体
        GameObject   Obj_Pos                     = null;     //静止时的位置（超出范围会被遮住）
        GameObject   Obj_Iterm                   = null;     //显示Inform的预设体
        Collider     colliderBlack;                          //黑背景物体
        Vector3      mViewPos                    = Vector3.zero; //位置
        float        mDistane                    = 0; //距离
        int          mShowNum                    = 0;//显示的个数
        bool         isShow                      = false;    //状态，true为已显示
        List<UIPlayerInfo> listLDIterm           = new List<UIPlayerInfo>(); // 显示的所有Inform的列表
		List<PlayerInfo> listLDData = new List<PlayerInfo>(); //当前的Inform纪录列表  
		
		void Awake(){
            // The background collider is enabled only while the list is shown; ShowUI and HideUI
            // toggle it.
            colliderBlack = UICommonHelp.FindChildByName<Collider>(gameObject, "ColliderBlack");

            Close = UICommonHelp.FindChildByName<UIButton>(gameObject, "UIGroup/Button_Close");
            EventDelegate.Set(Close.onClick, HideUI);

            Obj_Pos = UICommonHelp.FindChildByName(gameObject, "UIGroup/Player_ScrollView").gameObject;
            ItemParent = UICommonHelp.FindChildByName(gameObject, "UIGroup/Player_ScrollView/Player_Grid").gameObject;
            Obj_Iterm = UICommonHelp.FindChildByName(gameObject, "UIGroup/Player_ScrollView/Item_Player").gameObject;
            // ShowUI moves the scroll view back to this saved position, so each show starts
            // unscrolled.
            mViewPos = Obj_Pos.transform.localPosition;
            Obj_Pos.GetComponent<UIPanel>().clipOffset = new Vector2(-Obj_Pos.transform.position.x, 0);
        }
		public void ShowUI(List<PlayerInfo> listLD){
            // A call made while the list is already shown is ignored entirely, including the list
            // it passes.
            if(!isShow)
            {
                isShow = true;
                colliderBlack.enabled = true;
                Obj_Pos.transform.localPosition = mViewPos;
                Obj_Pos.GetComponent<UIPanel>().clipOffset = new Vector2(-Obj_Pos.transform.position.x, 0);
                gameObject.GetComponent<Animation>().Play("Show");
				// The list is copied, so later adds or removals on the caller's list do not change
				// what UpdateRecord draws.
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
        /// Returns the pooled row at nIndex after reactivating it, or clones the template when
        /// nIndex is past the end of the pool. UpdateRecord asks for indexes in order, so a new row
        /// always lands at the matching position: with 3 pooled rows, index 3 creates "iterm3".
        /// </summary>
        UIPlayerInfo GetLDItermObj(int nIndex)
        {
            UIPlayerInfo newTermObj = null;
            if (nIndex < listLDIterm.Count)
            {
                listLDIterm[nIndex].gameObject.SetActive(true);
                return listLDIterm[nIndex];
            }
            else
            {
                GameObject newIterm = GameObject.Instantiate(Obj_Iterm) as GameObject;
                newIterm.name = "iterm" + nIndex;
                newIterm.SetActive(true);
                UICommonHelp.SetParent(ItemParent, newIterm);
                // The grid is repositioned after each new child so the clone takes its place in
                // the layout.
                ItemParent.GetComponent<UIGrid>().Reposition();
                // The clone gets its UIPlayerInfo component added at runtime.
                newTermObj = newIterm.AddComponent<UIPlayerInfo>();
                listLDIterm.Add(newTermObj);
            }
            return newTermObj;
        }

        public void UpdateRecord()
        {
            int nLDMax = listLDData.Count;
            // When the pool holds more rows than records, all rows are hidden and the loop turns
            // back on only the first nLDMax.
            if (listLDIterm.Count > nLDMax)
            {
                for (int j = 0; j < listLDIterm.Count; j++)
                {
                    listLDIterm[j].gameObject.SetActive(false);
                }
            }
            // With 5 pooled rows and 2 records, all 5 rows are hidden and then rows 0 and 1 are
            // shown again and filled. With 2 rows and 5 records nothing is hidden, and rows 2 to 4
            // are created.
            for (int i = 0; i < nLDMax; i++)
            {
                UIPlayerInfo tempIterm = GetLDItermObj(i);
                tempIterm.Set(listLDData[i]);
            }
		}
    }
}
