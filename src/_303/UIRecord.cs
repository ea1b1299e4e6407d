/*
 * Shows a horizontally scrolling history of up to 100 byte records, newest first, on pooled clones
 * of a template item laid out by a UIGrid. ReSet and InsertRecordIterm fill the record list, reset
 * the scroll and call UpdateRecord. UpdateRecord maps each record onto a pooled item. The buttons
 * slide the clipped panel one item spacing at a time, changing its position and clipOffset
 * together.
 */
using UnityEngine;
using System.Collections.Generic;

namespace _303
{
    public class UIRecord : MonoBehaviour {

        public UIButton UIBtn_Left;
        public UIButton UIBtn_Right;
        public GameObject UIGird_1;
        public GameObject Obj_Pos;//位置
        public GameObject Obj_Iterm;//第一个LD对象

        /// <summary>
        /// Pool index k shows the k-th newest record; only ClearLDIterm removes items.
        /// </summary>
        private List<UIRecordIterm> listLDIterm = new List<UIRecordIterm>();//对象池
        private List<byte> listLDData = new List<byte>();//数据
        private Vector3 mViewPos;
        /// <summary>
        /// Stays 0 until UpdateRecord measures the x gap between the first two items.
        /// </summary>
        private float mDistane=0;//要移动的间距
        private int mShowNum=0;
        void Start()
        {
            //手动绑定事件
            EventDelegate.Set(UIBtn_Left.onClick, OnBtnLeftBtnPress);
            EventDelegate.Set(UIBtn_Right.onClick, OnBtnRightBtnPress);

            mViewPos = Obj_Pos.transform.position;

            // Scroll code keeps clipOffset at minus the panel's x; here the world x is used.
            Obj_Pos.GetComponent<UIPanel>().clipOffset = new Vector2(-Obj_Pos.transform.position.x, 0);
        }

        public void ReSet(List<byte> listLD)
        {
            Obj_Pos.transform.position = mViewPos;
            Obj_Pos.GetComponent<UIPanel>().clipOffset = new Vector2(-Obj_Pos.transform.position.x, 0);

            listLDData.Clear();
            listLDData.AddRange(listLD);
            UpdateRecord();

        }

        //输入index获取对象
        UIRecordIterm GetLDItermObj(int nIndex)
        {
            if(nIndex < listLDIterm.Count)
            {
                listLDIterm[nIndex].gameObject.SetActive(true);
                return listLDIterm[nIndex];
            }

            //初始化对象池
            GameObject objIterm = GameObject.Instantiate(Obj_Iterm) as GameObject;
            objIterm.name = "iterm" + nIndex;
            objIterm.SetActive(true);
            objIterm.transform.parent = UIGird_1.transform;
            objIterm.transform.position = Vector3.zero;
            objIterm.transform.localScale = Vector3.one;
            UIGird_1.GetComponent<UIGrid>().Reposition();

            UIRecordIterm ldIterm = objIterm.GetComponent<UIRecordIterm>();
            listLDIterm.Add(ldIterm);

            return ldIterm;
        }

        public void InsertRecordIterm(byte iterm)
        {
            //超过最大值,移除第一个
            while(100 <= listLDData.Count)
            {
                listLDData.RemoveAt(0);
            }
            listLDData.Add(iterm);
            Obj_Pos.transform.position = mViewPos;
            Obj_Pos.GetComponent<UIPanel>().clipOffset = new Vector2(-Obj_Pos.transform.position.x, 0);
            UpdateRecord();
        }

        //更新数据
        public void UpdateRecord()
        {
            Debug.Log("更新录单");

            int nLDTermCount = listLDData.Count-1;

            //1.多余的隐藏
            if (nLDTermCount < 18)
            {
                for (int i = 0; i < listLDIterm.Count; i++)
                {
                    listLDIterm[i].gameObject.SetActive(false);
                }
            }


            //2.列表数据源，从小到大
            for(int i = nLDTermCount; 0<=i; i--)
            {
                GetLDItermObj(nLDTermCount - i).ReSet(listLDData[i],i == nLDTermCount);
            }

            //3.初始化移动距离
            if(mDistane<=0 && 2 < listLDIterm.Count)
            {
                float fRes = UIBtn_Right.gameObject.transform.localPosition.x - UIBtn_Left.gameObject.transform.localPosition.x;
                mDistane = listLDIterm[1].transform.localPosition.x - listLDIterm[0].transform.localPosition.x;
                mShowNum =(int)( fRes / mDistane);
            }
        }

        void OnBtnLeftBtnPress()
        {
            Vector3 Pos = Obj_Pos.transform.localPosition;
            int mHideNum = listLDIterm.Count - mShowNum;
            if (mHideNum <= 0)
                return;

            // Half a spacing of slack absorbs float error: 15 items, 10 shown and spacing 40 give
            // a limit of -180, so five presses stop the panel at -200.
            if(Pos.x <= -mHideNum*mDistane+mDistane/2)
            {
                return;
            }

            Pos.x -= mDistane;
            Obj_Pos.transform.localPosition = Pos;
            Obj_Pos.GetComponent<UIPanel>().clipOffset = new Vector2(-Pos.x, 0);
        }

        void OnBtnRightBtnPress()
        {
            Vector3 Pos = Obj_Pos.transform.localPosition;
            // Stops once the panel is back near x 0, again with half a spacing of slack.
            if (Pos.x + mDistane / 2  >=0)
            {
                return;
            }

            Pos.x += mDistane;
            Obj_Pos.transform.localPosition = Pos;
            Obj_Pos.GetComponent<UIPanel>().clipOffset = new Vector2(-Pos.x, 0);
        }


        //外部调用释放资源
        public void ClearLDIterm()
        {
            for (int i = 0; i < listLDIterm.Count; i++)
            {
                UIRecordIterm iterm = listLDIterm[i];
                if (iterm)
                    GameObject.DestroyImmediate(iterm.gameObject); //销毁图标对象
            }
            listLDIterm.Clear();
            Resources.UnloadUnusedAssets();
        }

        public void DestroyGameObj()
        {
            ClearLDIterm();
            GameObject.DestroyImmediate(gameObject);
            Resources.UnloadUnusedAssets();
        }
    }
}
