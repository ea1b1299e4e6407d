/*
 * Slide-in panel listing past round results, one row per byte array. ShowUi slides it in with the
 * TweenPosition from x -1000 to -380 and shows the close button; the close button slides it back
 * out and hides itself. ReSet copies the results and rebuilds the rows through UpdateRecord, which
 * reuses UIRecordIterm rows by index and clones the GameLZItem template when more are needed.
 */
using System.Collections.Generic;
using UnityEngine;
using Common;


namespace _401
{
    public class UIRecord : MonoBehaviour
    {
        private TweenPosition TPAnima;

        GameObject BtnClose;
        GameObject ItemParent;//数据集
        GameObject Obj_Pos;//数据集
        GameObject Obj_Iterm;
        List<UIRecordIterm> listLDIterm = new List<UIRecordIterm>();
        List<byte[]> listLDData = new List<byte[]>();

        Vector3 mViewPos;
        float mDistane;
        int mShowNum;

        bool isShow = false;

        void Awake()
        {
            TPAnima = this.gameObject.GetComponent<TweenPosition>();
            BtnClose = UICommonHelp.FindChildByName(gameObject, "BtnBack").gameObject;
            UIEventListener.Get(BtnClose).onClick = (go) =>
            {
                if (isShow)
                {
                    isShow = false;
                    BtnClose.SetActive(false);
                    // Reverse of ShowUi: slides from the shown position -380 back to -1000, and
                    // ResetToBeginning restarts the tween from the new from value.
                    TPAnima.from = new Vector3(-380, 0, 0);
                    TPAnima.to = new Vector3(-1000, 0, 0);
                    TPAnima.ResetToBeginning();
                    TPAnima.PlayForward();
                }
            };
            BtnClose.SetActive(false);
            Obj_Pos = UICommonHelp.FindChildByName(gameObject, "Scroll View LZ").gameObject;
            ItemParent = UICommonHelp.FindChildByName(gameObject, "Scroll View LZ/Grid").gameObject;
            Obj_Iterm = UICommonHelp.FindChildByName(gameObject, "Scroll View LZ/GameLZItem").gameObject;

            mViewPos = Obj_Pos.transform.localPosition;
            Obj_Pos.GetComponent<UIPanel>().clipOffset = new Vector2(-Obj_Pos.transform.localPosition.x, 0);
        }

        /// <summary>
        /// 重设记录数据
        /// </summary>
        /// <param name="listLD"></param>
        public void ReSet(List<byte[]> listLD)
        {
            listLDData.Clear();
            listLDData.AddRange(listLD);
            UpdateRecord();
        }

        private UIRecordIterm GetLDItermObj(int nIndex)
        {

            if (nIndex < listLDIterm.Count)
            {
                listLDIterm[nIndex].gameObject.SetActive(true);
                listLDIterm[nIndex].gameObject.name = "iterm" + nIndex;
                return listLDIterm[nIndex];
            }
            else
            {
                GameObject OneObjectItem = GameObject.Instantiate(Obj_Iterm);
                OneObjectItem.name = "iterm" + nIndex;
                OneObjectItem.SetActive(true);
                OneObjectItem.transform.parent = ItemParent.transform;
                // World position is zeroed and scale reset before the grid repositions the new row
                // into its slot.
                OneObjectItem.transform.position = Vector3.zero;
                OneObjectItem.transform.localScale = Vector3.one;
                ItemParent.GetComponent<UIGrid>().Reposition();

                UIRecordIterm itermScript = OneObjectItem.AddComponent<UIRecordIterm>();
                listLDIterm.Add(itermScript);
                return itermScript;
            }
        }

        /// <summary>
        /// 更新记录
        /// </summary>
        public void UpdateRecord()
        {
            // nRecordNum is the last data index, not a count. The hide test compares last indices,
            // so it is true exactly when there are fewer records than rows; an empty list gives -1
            // and hides every row.
            int nRecordNum = listLDData.Count - 1;

            //隐藏所有子类
            if (nRecordNum < listLDIterm.Count - 1)
            {
                for (int i = 0; i < listLDIterm.Count; i++)
                {
                    listLDIterm[i].gameObject.SetActive(false);
                }
            }
            // Walks the data backwards so the newest entry fills row 0; e.g. three records put
            // data[2] in row 0, data[1] in row 1 and data[0] in row 2.
            for (int i = nRecordNum; 0 <= i; i--)
            {
                UIRecordIterm itermspript = GetLDItermObj(nRecordNum - i);
                itermspript.ReSet(listLDData[i]);
            }
        }

        /// <summary>
        /// 显示窗口
        /// </summary>
        public void ShowUi()
        {
            // The close button and the scroll reset run on every call; the slide runs only when
            // the panel is hidden.
            BtnClose.SetActive(true);
            if (!isShow)
            {
                isShow = true;
                TPAnima.from = new Vector3(-1000, 0, 0);
                TPAnima.to = new Vector3(-380, 0, 0);
                TPAnima.ResetToBeginning();
                TPAnima.PlayForward();
            }
            Obj_Pos.transform.localPosition = mViewPos;
            Obj_Pos.GetComponent<UIPanel>().clipOffset = new Vector2(-Obj_Pos.transform.localPosition.x, 0);
        }
    }
}
