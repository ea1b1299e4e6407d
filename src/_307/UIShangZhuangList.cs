/*
 * Shows a count and a list of players identified by seat station. UpdateData copies the stations,
 * writes their count to the label and calls UpdateRecord. UpdateRecord hides every pooled
 * UIPlayerInfo row and fills a row with nickname and money for each station whose user is known.
 * ShowUI only restores the scroll view's y and z to the values saved in Awake and zeroes the clip
 * offset; it does not rebuild the rows.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Common;
namespace _307
{
    public class UIShangZhuangList : MonoBehaviour
    {
        private UILabel LbShangZhuangCount;
        private GameObject ItemParent;
        private GameObject Obj_Pos;
        //loop节点
        private GameObject Obj_Iterm;
        //上庄列表数据
        private List<UIPlayerInfo> listSZIterm = new List<UIPlayerInfo>();

        /// <summary>
        /// Copy of the last stations passed to UpdateData, read again by UpdateRecord.
        /// </summary>
        private List<byte> mPlayerStation = new List<byte>();
        //视图轴点位置
        private Vector3 mViewPos = new Vector3(); 
        private void Awake()
        {
            LbShangZhuangCount = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "Shanghuang_Box/IconTips/Label_Num");
            Obj_Pos = UICommonHelp.FindChildByName(transform.gameObject, "Shanghuang_Box/List_ScrollView").gameObject;
            ItemParent = UICommonHelp.FindChildByName(transform.gameObject, "Shanghuang_Box/List_ScrollView/Zhuang_Grid").gameObject;
            Obj_Iterm = UICommonHelp.FindChildByName(transform.gameObject, "Shanghuang_Box/List_ScrollView/Item_Zhuang").gameObject;
            mViewPos = Obj_Pos.transform.localPosition;
            Obj_Pos.GetComponent<UIPanel>().clipOffset = Vector2.zero;
        }

        /// <summary>
        /// The current x is kept while y and z are restored, so only the vertical scroll is reset.
        /// </summary>
        public void ShowUI()
        {
            //复原
            Obj_Pos.transform.localPosition = new Vector3(Obj_Pos.transform.localPosition.x, mViewPos.y, mViewPos.z);
            Obj_Pos.GetComponent<UIPanel>().clipOffset = Vector2.zero;
        }

        public void UpdateData(List<byte> playerStationList)
        {
            // The count shows every station passed in, including ones later skipped because no
            // user is found.
            LbShangZhuangCount.text = playerStationList.Count.ToString();
            mPlayerStation.Clear();
            mPlayerStation.AddRange(playerStationList);
            UpdateRecord();

        }
        private UIPlayerInfo GetLDItermObj(int nIndex)
        { 
            // Without a template every call returns null, and UpdateRecord then leaves that
            // station without a row.
            if (Obj_Iterm == null)
            {
                LogUtility.Log(false, "---------------------------->>>>>>>UpdateRecord ==>>Obj_Iterm  路单项 null ! ");
               return null;
            }
            // Any exception during reuse or cloning is swallowed and null is returned, which
            // UpdateRecord treats as a row it cannot fill.
            try
            {
                if (nIndex < listSZIterm.Count)
                {
                    listSZIterm[nIndex].gameObject.SetActive(true);
                    return listSZIterm[nIndex];
                }

                GameObject newOBJ = (GameObject)GameObject.Instantiate(Obj_Iterm);
                newOBJ.name = "iterm" + nIndex;

                newOBJ.SetActive(true);
                newOBJ.transform.parent = ItemParent.transform;
                newOBJ.transform.localPosition = Vector3.zero;
                newOBJ.transform.localScale = Vector3.one;
                ItemParent.GetComponent<UIGrid>().Reposition();

                // UIPlayerInfo's Awake runs during AddComponent because the clone is active, so
                // SetInfo can use its labels right away.
                UIPlayerInfo recordItem = newOBJ.AddComponent<UIPlayerInfo>();
                listSZIterm.Add(recordItem);
                return recordItem;
            }
            catch
            {
                return null;
            }
        }
        public void UpdateRecord()
        {
            for (int i = 0; i < listSZIterm.Count; i++)
            {
                listSZIterm[i].gameObject.SetActive(false);
            }

            for (int i = 0; i < mPlayerStation.Count; i++)
            {
                // Stations with no known user are logged with their index and get no row filled.
                SUserBaseInfo user =  GameManager.Instance.GetUserByStation(mPlayerStation[i]);
                 if (user != null)
                 {
                     UIPlayerInfo currentLDItem = GetLDItermObj(i);
                     if (currentLDItem != null)
                     {
                         currentLDItem.SetInfo(user.szNickName, user.iMoney);
                     }
                 }
                 else
                 {
                     LogUtility.Log(false, string.Format("UpdateRecord ==>>station = {0}, Index{1}  SUserBaseInfo user is null ! ",mPlayerStation[i],i));
                 }
            }

        }

    }
}
