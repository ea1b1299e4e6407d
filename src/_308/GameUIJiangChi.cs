/*
 * Drives a prize-pool popup built on NGUI: InstanceUI looks up the child widgets once and must run
 * before any other method, since every later call uses the fields it fills. UpdateUI copies the
 * record list, fills reusable row items through UpdateRecord and GetItermObj, and scrolls the list
 * back to its start. ShowUi and HideUi play the show or hide clips, and the object is only
 * deactivated after the hide clip's length has passed.
 */
using UnityEngine;
using System.Collections.Generic;

namespace _308
{
    public class GameUIJiangChi : UnityEngine.MonoBehaviour
    {

        private UIButton BtnClose;  // Button to close the game UI
        
        private Animation Anim;      // Animation component for the game UI

        private UILabel LbJiangChiMoney;    // Label to display the money in the jiangchi pool

        private UILabel LbTopTip;       // Label to display top tip

        /// <summary>
        /// Filled with exactly three labels by InstanceUI.
        /// </summary>
        private UILabel[] LbPoints = new UILabel[3];

        private GameObject ItemParent;    // Parent object for UI items

        private GameObject Obj_Pos;       // Position object

        private GameObject Obj_Iterm;     // Item object

        private List<UIPlayerInfo> listIterm = new List<UIPlayerInfo>();        // List to store UI items

        /// <summary>
        /// Scroll panel's starting local position, used by UpdateUI to reset the scroll.
        /// </summary>
        private Vector3 mViewPos;         // Position of the view

        private List<JiangChiInfo> listData = new List<JiangChiInfo>();       // List to store jiangchi data

        public void InstanceUI()
        {
            Anim = GetComponent<Animation>();

            BtnClose = Common.UICommonHelp.FindChildByName<UIButton>(gameObject, "Black_BoxCollider");

            EventDelegate.Set(BtnClose.onClick, OnPressClose);

            for (int i = 0; i < 3; i++)
            {
                LbPoints[i] = Common.UICommonHelp.FindChildByName<UILabel>(gameObject, "UI_Group/PaiXing_Team/Label_" + i, false);
            }

            LbJiangChiMoney = Common.UICommonHelp.FindChildByName<UILabel>(gameObject, "UI_Group/Label_JiangChi");

            LbTopTip = Common.UICommonHelp.FindChildByName<UILabel>(gameObject, "UI_Group/Label_Tips");

            Obj_Pos     = Common.UICommonHelp.FindChildByName(gameObject, "UI_Group/Rank_Team/Rank_ScrollView").gameObject;
            ItemParent  = Common.UICommonHelp.FindChildByName(gameObject, "UI_Group/Rank_Team/Rank_ScrollView/Grid").gameObject;
            Obj_Iterm   = Common.UICommonHelp.FindChildByName(gameObject, "UI_Group/Rank_Team/Rank_ScrollView/Player_Item").gameObject;
            mViewPos    = Obj_Pos.transform.localPosition;
            // Sets the clip offset to the negated panel x so the clipped region lines up with the
            // panel's starting position.
            Obj_Pos.GetComponent<UIPanel>().clipOffset = new Vector2(-Obj_Pos.transform.localPosition.x, 0);
        }

        /// <summary>
        /// Only fetchPercent picks the text: exactly 100 selects the first tip, and any other value
        /// selects the second.
        /// </summary>
        public void SetPlane(int[] points, int fetchPercent)
        {
            if (fetchPercent == 100)
            {
                LbTopTip.text = "同一类型场次中，系统全部金币计入彩池中,奖金系统随机抽取发放。";
            }
            else
            {
                LbTopTip.text = "同一类型场次中，系统部分金币计入彩池中,奖金系统随机抽取发放。";
            }
        }
        
        /// <summary>
        /// Rows are filled in reverse order: with 3 records, listNum is 2, so record 2 goes to item
        /// 0, record 1 to item 1 and record 0 to item 2. Surplus pooled items are hidden only when
        /// there are fewer than 10 records.
        /// </summary>
        public void UpdateRecord()
        {
            int listNum = listData.Count - 1;
            if (listData.Count < 10)
            {
                for (int i = 0; i < listIterm.Count; i++)
                {
                    listIterm[i].gameObject.SetActive(false);
                }
            }
            for (int i = listNum; i >= 0; i--)
            {
                UIPlayerInfo ui = GetItermObj(listNum - i);
                ui.SetInfo(listData[i]);
            }
        }

        /// <summary>
        /// Reuses the pooled item at nIndex if one exists. Otherwise it clones the template row
        /// under the grid and adds a UIPlayerInfo to it. Indices must grow one at a time so each
        /// new item lands at position nIndex.
        /// </summary>
        private UIPlayerInfo GetItermObj(int nIndex)
        {
            if (nIndex < listIterm.Count)
            {
                listIterm[nIndex].gameObject.SetActive(true);
                listIterm[nIndex].gameObject.name = "iterm" + nIndex;
                return listIterm[nIndex];
            }
            GameObject obj = (GameObject)Instantiate(Obj_Iterm);
            obj.name = "iterm"+nIndex;
            obj.SetActive(true);
            obj.transform.parent = ItemParent.transform;
            obj.transform.position = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            // Re-lays out the grid after each new child so the rows stay evenly spaced.
            ItemParent.GetComponent<UIGrid>().Reposition();
            UIPlayerInfo ItermUi = obj.AddComponent<UIPlayerInfo>();
            listIterm.Add(ItermUi);
            return ItermUi;
        }

        private void OnPressClose()
        {
            // Disabling the button blocks repeat presses while the hide clip plays. ShowUi turns
            // it back on.
            BtnClose.enabled = false;
            HideUi();
        }

        public void ShowUi(long poolMoney)
        {
            LbJiangChiMoney.text = GameBase.ParseValue(poolMoney, false);
            BtnClose.enabled = true;
            if (Anim)
            {
                AnimationClip ShowClip = Anim.GetClip("JiangChi_Show");
                if (ShowClip)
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

        public void UpdateUI(List<JiangChiInfo> ListInfo)
        {
            listData.Clear();
            listData.AddRange(ListInfo);
            UpdateRecord();
            // Restoring the saved position and matching clip offset scrolls the list back to the
            // start after new data arrives.
            Obj_Pos.transform.localPosition = mViewPos;
            Obj_Pos.GetComponent<UIPanel>().clipOffset = new Vector2(-Obj_Pos.transform.localPosition.x, 0);
        }

        public void HideUi()
        {
            // An inactive object cannot start coroutines, so hiding it again is skipped.
            if (!gameObject.activeSelf)
            {
                return;
            }

            float time = 0;
            if (Anim)
            {
                AnimationClip ShowClip = Anim.GetClip("JiangChi_Hide");
                if (ShowClip)
                {
                    Anim.enabled = true;
                    Anim.Play("JiangChi_Hide");
                    // The wait matches the hide clip. If the clip is missing, time stays 0 and the
                    // object deactivates on the next frame.
                    time = ShowClip.length;
                }
            }
            // Cancels any pending hide so only the latest request deactivates the object.
            StopAllCoroutines();
            StartCoroutine(yieldHide(time));
        }

        System.Collections.IEnumerator yieldHide(float time)
        {
            yield return new WaitForSeconds(time);
            gameObject.SetActive(false);
        }
    }
}
