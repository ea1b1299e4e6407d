/*
 * Drives a Unity/NGUI popup that shows a money total, four percentage labels and a scrollable list
 * of ranked rows. Awake finds the child widgets and records the scroll view's starting position.
 * UpdateUI copies incoming records into listData, fills pooled rows through UpdateRecord and
 * GetItermObj, then scrolls back to that start. ShowUi and HideUi play optional show and hide
 * clips, and HideUi deactivates the object once its clip has finished.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace _103
{
    public class GameUIJiangChi : MonoBehaviour
    {
        UIButton BtnClose;
        Animation Anim;
        UILabel LbJiangChiMoney;
        /// <summary>
        /// Four labels, filled by SetPlane in reverse order of the points array.
        /// </summary>
        UILabel[] LbPoints=new UILabel[4];

        GameObject ItemParent;
        GameObject Obj_Pos;
        GameObject Obj_Iterm;
        /// <summary>
        /// Pool of row components that is only ever appended to; rows are reused by index and
        /// hidden when unused.
        /// </summary>
        List<UIPlayerInfo> listIterm=new List<UIPlayerInfo>();
        List<JiangChiInfo> listData=new List<JiangChiInfo>();

        /// <summary>
        /// Scroll view local position captured in Awake; UpdateUI restores it to scroll back to the
        /// start.
        /// </summary>
        Vector3 mViewPos;

        void Awake()
        {
            Anim = GetComponent<Animation>();
            BtnClose = Common.UICommonHelp.FindChildByName<UIButton>(gameObject, "Black_BoxCollider");
            EventDelegate.Set(BtnClose.onClick, OnPressClose);
            for (int i = 0; i < LbPoints.Length; i++)
            {
                LbPoints[i] = Common.UICommonHelp.FindChildByName<UILabel>(gameObject, "UI_Group/PaiXing_Team/Label_" + i);
            }
           LbJiangChiMoney= Common.UICommonHelp.FindChildByName<UILabel>(gameObject, "UI_Group/Label_JiangChi");
           Obj_Pos = Common.UICommonHelp.FindChildByName(gameObject, "UI_Group/Rank_Team/Rank_ScrollView").gameObject;
           ItemParent = Common.UICommonHelp.FindChildByName(gameObject, "UI_Group/Rank_Team/Rank_ScrollView/Grid").gameObject;
           Obj_Iterm = Common.UICommonHelp.FindChildByName(gameObject, "UI_Group/Rank_Team/Rank_ScrollView/Player_Item").gameObject;
            mViewPos = Obj_Pos.transform.localPosition;
           // The panel's clip offset is kept equal to minus the view's x position so the clipped
           // region lines up with the moved view.
           Obj_Pos.GetComponent<UIPanel>().clipOffset = new Vector2(-Obj_Pos.transform.localPosition.x, 0);
        }

        public void SetPlane(int[] points)
        {
            for (int i = 0; i < points.Length; i++)
            {
                if (i < LbPoints.Length)
                {
                    // Label i gets points[3 - i]: for {10,20,30,40}, Label_0 shows "40%" and
                    // Label_3 shows "10%". Entries past the fourth are skipped.
                    LbPoints[i].text =""+ points[3 - i] + "%";
                }
            }
        }

        public void UpdateRecord()
        {
            int dataIndex = listData.Count - 1; //当前数据
            // With fewer records than pooled items, every pooled item is hidden first so rows left over
            // from a longer earlier list do not stay visible. Otherwise, existing rows are
            // simply overwritten.
            if (listData.Count < listIterm.Count)
            {
                for (int i = 0; i < listIterm.Count; i++)
                {
                    listIterm[i].gameObject.SetActive(false); 
                }
            }
            // Row index is dataIndex - i, so rows hold the records newest-first: with three
            // records, row 0 gets listData[2] and row 2 gets listData[0]. An empty list runs no
            // iterations.
            for (int i = dataIndex; 0 <= i; i--)
            {
                UIPlayerInfo  GetItem = GetItermObj(dataIndex-i);
                GetItem.SetInfo(listData[i]);

            }
        }

        private UIPlayerInfo GetItermObj(int nIndex)
        {
            // Indices are requested in order from 0, so a missing index always equals
            // listIterm.Count and the new row is appended at that slot.
            if (nIndex < listIterm.Count)
            {
                listIterm[nIndex].gameObject.SetActive(true);
                listIterm[nIndex].gameObject.name = "iterm" + nIndex;
                return listIterm[nIndex];
            }
            GameObject obj = GameObject.Instantiate(Obj_Iterm) as GameObject;
            obj.name = "iterm" + nIndex;
            obj.SetActive(true);
            obj.transform.parent = ItemParent.transform;
            obj.transform.position = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            // The grid re-lays out its children after each new row is parented to it.
            ItemParent.GetComponent<UIGrid>().Reposition();
         UIPlayerInfo    itemScrpit = obj.AddComponent<UIPlayerInfo>();
            listIterm.Add(itemScrpit);
            return itemScrpit;
        }

        void OnPressClose()
        {
          // Disabling the button ignores further clicks until ShowUi enables it again.
          BtnClose.enabled = false;
          HideUi(); 
        }

        public void ShowUi(long poolMoney)
        {
            LbJiangChiMoney.text = GameBase.ParseValue(poolMoney, false);
            BtnClose.enabled = true;
            if (null != Anim)
            {
                AnimationClip animClip = Anim.GetClip("JiangChi_Show");
                if (null != animClip)
                {
                    Anim.enabled = true;
                    Anim.Play("JiangChi_Show");
                }
            }
        }

        public void UpdatePoolData(long poolMoney)
        {
            LbJiangChiMoney.text = GameBase.ParseValue(poolMoney, false);
        }

        /// <summary>
        /// Replaces the stored records rather than appending, then rebuilds the rows before
        /// resetting the scroll position.
        /// </summary>
        public void UpdateUI(List<JiangChiInfo> ListInfo)
        {
            listData.Clear();
            listData.AddRange(ListInfo);
            UpdateRecord();
            Obj_Pos.transform.localPosition =mViewPos;
            Obj_Pos.GetComponent<UIPanel>().clipOffset = new Vector2(-Obj_Pos.transform.localPosition.x, 0);
        }

        public void HideUi()
        {
            // Returning early on an inactive object avoids starting a coroutine, which Unity
            // refuses there.
            if (gameObject.activeSelf == false)
            {
                return;
            }
            float _animTime = 0;
            if (null != Anim)
            {
                AnimationClip animClip = Anim.GetClip("JiangChi_Hide");
                if (null != animClip)
                {
                    Anim.enabled = true;
                    Anim.Play("JiangChi_Hide");
                    _animTime = animClip.length;
                }
            }
            // Cancels any pending hide so only one deactivation timer runs; without a hide clip
            // the wait is zero seconds.
            StopAllCoroutines();
            StartCoroutine(yieldHide(_animTime));
        }
        System.Collections.IEnumerator yieldHide(float time)
        {
            yield return new WaitForSeconds(time);
            gameObject.SetActive(false);
        }
    }
}
