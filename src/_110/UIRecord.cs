/*
 * Shows a slide-in history panel whose records are byte arrays, each drawn on a pooled row cloned
 * from a template. A full-screen black collider acts as the close control. It is active only while
 * the panel is shown, and clicking it plays "LD_Hide". ReSet replaces the data and redraws the
 * rows whether the panel is shown or not. ShowUi plays "LD_Show" only on the first show, but it
 * resets the scroll position on every call. UpdateRecord fills the rows in reverse, so the last
 * record lands in row 0.
 */
using System.Collections.Generic;
using Common;
using UnityEngine;
namespace _110
{
    public class UIRecord : MonoBehaviour
    {
        //公共部分
        GameObject BtnClose = null;     //关闭按钮
        GameObject ItemParent        = null; //List的父物体
        GameObject Obj_Pos           = null; //静止时的位置（超出范围会被遮住）
        GameObject Obj_Iterm         = null; //显示Inform的预设体
        Vector3    mViewPos          = Vector3.zero; //位置
        float      mDistane          = 0;    //距离
        int mShowNum                 = 0;    //显示的个数
        bool       isShow            = false;//状态，true为已显示
        List<UIRecordIterm> listLDIterm  = new List<UIRecordIterm>();// 显示的所有Inform的列表
		List<byte[]>    listLDData   = new List<byte[]>(); //当前的Inform纪录列表  
		void Awake(){
            // BlackCollider is the close control, and it is kept inactive while the panel is
            // hidden.
            BtnClose = UICommonHelp.FindChildByName(gameObject, "BlackCollider").gameObject;
            // Hiding is done only in this click handler; the class has no public hide method.
            UIEventListener.Get(BtnClose).onClick = delegate(GameObject go) {
                if (isShow)
                {
                    isShow = false;
                    BtnClose.SetActive(false);
                    gameObject.GetComponent<Animation>().Play("LD_Hide");
                }
            };
            BtnClose.SetActive(false);
            Obj_Pos = UICommonHelp.FindChildByName(gameObject, "LD_Group/Scroll View LZ").gameObject;
            ItemParent = UICommonHelp.FindChildByName(gameObject, "LD_Group/Scroll View LZ/Grid").gameObject;
            Obj_Iterm = UICommonHelp.FindChildByName(gameObject, "LD_Group/Scroll View LZ/GameLZItem").gameObject;
            mViewPos = Obj_Pos.transform.localPosition;
            // Here the clip offset follows the scroll view's local x, the same value ShowUi uses
            // when it resets the view.
            Obj_Pos.GetComponent<UIPanel>().clipOffset = new Vector2(-Obj_Pos.transform.localPosition.x,0);
		}
		/// <summary>
		/// ReSet redraws even while the panel is hidden, so data can be loaded before ShowUi is
		/// called.
		/// </summary>
		public void ReSet(List<byte[]> listLD){
            listLDData.Clear();
            listLDData.AddRange(listLD);
            UpdateRecord();
		}

        UIRecordIterm GetLDItermObj(int nIndex)
        {
            UIRecordIterm newTermObj = null;
            if (nIndex < listLDIterm.Count)
            {
                listLDIterm[nIndex].gameObject.SetActive(true);
                // Reused rows are renamed as well, so each name matches the row's current index.
                listLDIterm[nIndex].gameObject.name = "iterm" + nIndex;
                return listLDIterm[nIndex];
            }
            else
            {
                GameObject newIterm = GameObject.Instantiate(Obj_Iterm) as GameObject;
                newIterm.name = "iterm" + nIndex;
                newIterm.SetActive(true);
                newIterm.transform.parent = ItemParent.transform;
                // The clone's world position is zeroed and its scale forced to one, and then
                // Reposition places it in the grid.
                newIterm.transform.position = Vector3.zero;
                newIterm.transform.localScale = Vector3.one;
                ItemParent.GetComponent<UIGrid>().Reposition();
                newTermObj = newIterm.AddComponent<UIRecordIterm>();
                listLDIterm.Add(newTermObj);
            }
            return newTermObj;
        }

        public void UpdateRecord()
        {
            // nLDMax is the last index, not the count: 5 records give 4. So rows are hidden first
            // when there are fewer records than rows.
            int nLDMax = listLDData.Count - 1;
            // This test is the same as record count < pool count. For example, 2 records and 5
            // rows gives 1 < 4, so all rows are hidden first.
            if (nLDMax < listLDIterm.Count - 1)
            {
                for (int j = 0; j < listLDIterm.Count; j++)
                {
                    listLDIterm[j].gameObject.SetActive(false);
                }
            }
            // Rows are filled in reverse. With 3 records, i = 2 puts record 2 in row 0 and i = 0
            // puts record 0 in row 2. An empty list gives nLDMax = -1, so the loop does not run
            // and only the hiding above takes effect.
            for (int i = nLDMax; 0 <= i; i--)
            {
                UIRecordIterm tempIterm = GetLDItermObj(nLDMax - i);
                tempIterm.ReSet(listLDData[i]);
            }
		}


        public void ShowUi()
        {
            // The collider is re-enabled on every call, even when the panel is already shown.
            BtnClose.SetActive(true);
            if (!isShow)
            {
                isShow = true;
                gameObject.GetComponent<Animation>().Play("LD_Show");
            }
            // The scroll reset runs on every call, not only on the first show.
            Obj_Pos.transform.localPosition = mViewPos;
            Obj_Pos.GetComponent<UIPanel>().clipOffset = new Vector2(-Obj_Pos.transform.localPosition.x, 0);
        }
    }
}
