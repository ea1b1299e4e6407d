/*
 * A Unity jackpot popup that shows the pool amount, three card-type percentages and a scrolling
 * list of winner rows. The rows are pooled in listIterm. UpdateUI copies the records into
 * listData, and UpdateRecord fills rows from the pool. GetItermObj clones the Player_Item template
 * under Grid only when the pool has too few rows. After each refresh the scroll view goes back to
 * the position and clip offset saved in Awake. ShowUi and HideUi play optional clips, and HideUi
 * deactivates the object after the hide clip ends.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using Common;

namespace _105
{
    public class GameUIJiangChi : MonoBehaviour
    {
          #region PrivateData
            private UIButton BtnClose;
            private Animation  Anim;            
            private UILabel LbJiangChiMoney; //奖池金额
            private UILabel[] LbPoints = new UILabel[3]; // 牌形数量百分比  
            private GameObject ItemParent;
            private GameObject Obj_Pos;
            private GameObject Obj_Iterm;
            private Vector3 mViewPos;          
            private List<UIPlayerInfo> listIterm = new List<UIPlayerInfo>();
            private List<JiangChiInfo> listData = new List<JiangChiInfo>();
        #endregion

#region PublicMethod
        private void Awake()
        {
            Anim = GetComponent<Animation>();
            BtnClose = UICommonHelp.FindChildByName<UIButton>(gameObject, "Black_BoxCollider");
            EventDelegate.Set(BtnClose.onClick, OnPressClose);
            for (int i = 0; i < 3; i++)
			{
                LbPoints[i] = UICommonHelp.FindChildByName<UILabel>(gameObject, "UI_Group/PaiXing_Team/Label_" + i);
			}  
            LbJiangChiMoney = UICommonHelp.FindChildByName<UILabel>(gameObject, "UI_Group/Label_JiangChi");
            Obj_Pos = UICommonHelp.FindChildByName(gameObject, "UI_Group/Rank_Team/Rank_ScrollView").gameObject;
            ItemParent = UICommonHelp.FindChildByName(gameObject, "UI_Group/Rank_Team/Rank_ScrollView/Grid").gameObject;
            Obj_Iterm = UICommonHelp.FindChildByName(gameObject, "UI_Group/Rank_Team/Rank_ScrollView/Player_Item").gameObject;
            // This is the scroll view's starting position, which UpdateUI restores.
            mViewPos = Obj_Pos.transform.localPosition;
            // The clip offset is the negated local x, so the clipped area stays in place. A local
            // x of 40 gives an offset of (-40, 0).
            Obj_Pos.GetComponent<UIPanel>().clipOffset = new Vector2(-Obj_Pos.transform.localPosition.x,0);
        }
        public void SetPlane(int[] points)
        {
            // The labels are filled in reverse order: label 0 gets points[2], label 1 gets
            // points[1] and label 2 gets points[0].
            for (int i = 0; i < points.Length; i++)
            {                
                if(i <LbPoints.Length)
                    LbPoints[i].text = points[2 - i].ToString() + "%";
            }
        }
        public void UpdateRecord()
        {
            // Rows are filled newest first. With 3 records, i = 2 fills row 0 and i = 0 fills row
            // 2. With no records the loop never runs, and any pooled rows stay hidden.
            int index = listData.Count - 1;
            // With fewer records than rows, every row is hidden first so rows from a longer earlier
            // list do not linger. The rows used below are turned back on by GetItermObj.
            if (listData.Count < listIterm.Count)
            {
                for (int i = 0; i < listIterm.Count; i++)
                {
                    listIterm[i].gameObject.SetActive(false);
                }
            }
            for (int i = index; 0 <= i; i--)
            {
                UIPlayerInfo obj = GetItermObj(index - i);
                obj.SetInfo(listData[i]);
            }
        }
        // 获取列表项对象
        private UIPlayerInfo GetItermObj(int nIndex)
        {
            // An existing row is reused. It is turned back on and renamed to match its slot.
            if (nIndex < listIterm.Count)
            {
                listIterm[nIndex].gameObject.SetActive(true);
                listIterm[nIndex].gameObject.name = "iterm"+nIndex;
                return listIterm[nIndex];
            }
            // The template sits beside Grid rather than inside it, so new rows are clones moved
            // under Grid. Reposition then lays the grid out again with the new row.
            GameObject Iterm = GameObject.Instantiate(Obj_Iterm) as GameObject;
            Iterm.name = "iterm" + nIndex;
            Iterm.SetActive(true);
            Iterm.transform.parent = ItemParent.transform;
            Iterm.transform.position = Vector3.zero;
            Iterm.transform.localScale = Vector3.one;
            ItemParent.GetComponent<UIGrid>().Reposition();
            // Each new row gets a UIPlayerInfo added and is kept in the pool, so later refreshes
            // reuse it.
            UIPlayerInfo info = Iterm.AddComponent<UIPlayerInfo>();
            listIterm.Add(info);
            return info;
        }       


        /// <summary>
        ///  点击关闭按钮
        /// </summary>
        private void OnPressClose()
        {
            // The button stays off until ShowUi turns it back on, so the close action cannot be
            // clicked again while hiding.
            BtnClose.enabled = false;
            HideUi();
        }
        
        /// <summary>
        /// 打开界面
        /// </summary>        
        public void ShowUi(long poolMoney)
        {          
            LbJiangChiMoney.text = GameBase.ParseValue(poolMoney, false);
            BtnClose.enabled = true;
            if (Anim)
            {
                AnimationClip clip = Anim.GetClip("JiangChi_Show");
                if (clip)
                {
                    Anim.enabled = true;
                    Anim.Play("JiangChi_Show");
                }
            }
        }
        /// <summary>
        /// 更新奖池金额
        /// </summary>
        /// <param name="poolMoney"></param>
        public void UpdatePoolData(long poolMoney)
        {
            LbJiangChiMoney.text = GameBase.ParseValue(poolMoney, false);
        }
        /// <summary>
        /// 更新玩家中奖数据
        /// </summary>
        public void UpdateUI(List<JiangChiInfo> ListInfo)
        {
            // The records are copied into this class's own list, so adding or removing items in
            // the caller's list afterwards does not change what is shown.
            listData.Clear();
            listData.AddRange(ListInfo);
            UpdateRecord();

            // The scroll view returns to its starting position. Its clip offset is set again to
            // match, as in Awake.
            Obj_Pos.transform.localPosition = mViewPos;
            Obj_Pos.GetComponent<UIPanel>().clipOffset = new Vector2(-Obj_Pos.transform.localPosition.x , 0);
        }
        /// <summary>
        /// 关闭界面
        /// </summary>
        public void HideUi()
        {
            // An inactive object is left alone, because Unity cannot start a coroutine on an
            // inactive GameObject.
            if (!gameObject.activeSelf)
            {
                return;
            }
            float fTime = 0f;
            if (Anim)
            {
                AnimationClip clip = Anim.GetClip("JiangChi_Hide");
                if (clip)
                {
                    Anim.enabled = true;
                    Anim.Play("JiangChi_Hide");
                    fTime = clip.length;
                }
            }
            // This cancels any earlier pending deactivation before the timer for this clip's
            // length starts. Without a clip the wait is zero.
            StopAllCoroutines();
            StartCoroutine(yieldHide(fTime));
        }

        private System.Collections.IEnumerator yieldHide(float time)
        {
            yield return new WaitForSeconds(time);
            gameObject.SetActive(false);
        }
#endregion
    }
}
