/*
 * Drives a jackpot pool panel that shows the pool amount, four percentage labels and a scrolling
 * list of records. UpdateUI copies the records in and rebuilds the rows. It then puts the scroll
 * view back at the position saved in Awake. Rows come from a pool that grows on demand:
 * GetItermObj reuses an existing row for an index or clones a template row into the grid. ShowUi
 * re-enables the close control and plays the show clip. HideUi plays the hide clip and deactivates
 * the panel after it ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using _102;
using ConfigStatic;
using Common;

namespace _102
{
    public class GameUIJiangChi : MonoBehaviour
    {
        /// <summary>
        /// Holds Label_0 to Label_3, filled once in Awake.
        /// </summary>
        UILabel[] LbPoints = new UILabel[4];
        UIButton BtnClose = null;
        Animation Anim = null;
        UILabel LbJiangChiMoney = null;
        GameObject ItemParent = null;
        GameObject Obj_Pos = null;
        GameObject Obj_Iterm = null;
        /// <summary>
        /// Holds the scroll view's starting local position, which UpdateUI restores after each
        /// refresh.
        /// </summary>
        Vector3 mViewPos = new Vector3();

        List<UIPlayerInfo> listIterm = new List<UIPlayerInfo>();
        List<JiangChiInfo> listData = new List<JiangChiInfo>();

        private void Awake()
        {
            Anim = GetComponent<Animation>();
            BtnClose = UICommonHelp.FindChildByName<UIButton>(gameObject, "Black_BoxCollider");
            EventDelegate.Set(BtnClose.onClick, OnPressClose);

            for (int i = 0; i < 4; i++)
            {
                LbPoints[i] = UICommonHelp.FindChildByName<UILabel>(gameObject, "UI_Group/PaiXing_Team/Label_" + i);
            }

            LbJiangChiMoney = UICommonHelp.FindChildByName<UILabel>(gameObject, "UI_Group/Label_JiangChi");
            Obj_Pos = UICommonHelp.FindChildByName(gameObject, "UI_Group/Rank_Team/Rank_ScrollView").gameObject;
            ItemParent = UICommonHelp.FindChildByName(gameObject, "UI_Group/Rank_Team/Rank_ScrollView/Grid").gameObject;
            Obj_Iterm = UICommonHelp.FindChildByName(gameObject, "UI_Group/Rank_Team/Rank_ScrollView/Player_Item").gameObject; 
            mViewPos = Obj_Pos.transform.localPosition;
            // Setting clipOffset to the negative of the panel's x position keeps the clip area
            // where it started. For example, a panel at x = 50 gets an offset of -50.
            Obj_Pos.GetComponent<UIPanel>().clipOffset = new Vector2(-Obj_Pos.transform.localPosition.x, 0);
        }

        public void SetPlane(int[] points)
        {
            for (int i = 0; i < points.Length; i++)
            {
                if (i < LbPoints.Length)
                {
                    // The labels are filled in reverse order. With points {10, 20, 30, 40},
                    // Label_0 shows "40%" and Label_3 shows "10%".
                    LbPoints[i].text = points[3-i] + "%";
                }
            }
        }

        public void UpdateRecord()
        {
            // An empty list gives -1 here, so the loop below never runs and only the hiding step
            // applies.
            int maxIndex = listData.Count - 1;
            // Rows are hidden first when there are fewer entries than pooled rows. GetItermObj then
            // reactivates each row it hands out.
            if (listData.Count < listIterm.Count)
            {
                for (int i = 0; i < listIterm.Count; i++)
                {
                    listIterm[i].gameObject.SetActive(false);
                }
            }

            // Walking the data backwards puts the last entry in row 0. With 3 entries, listData[2]
            // goes to row 0, [1] to row 1 and [0] to row 2.
            for (int i = maxIndex; 0 <= i; i--)
            {
                UIPlayerInfo item = GetItermObj(maxIndex - i);
                item.SetInfo(listData[i]);
            }
        }
        private UIPlayerInfo GetItermObj(int nIndex)
        {
            // Indices arrive in order from 0, so a miss always equals listIterm.Count. The new row
            // then lands at that same list position.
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
            // Repositioning the grid after each new child lays out the added row alongside the
            // existing ones.
            ItemParent.GetComponent<UIGrid>().Reposition();
            UIPlayerInfo item = obj.AddComponent<UIPlayerInfo>();
            listIterm.Add(item);
            return item;
        }
        

        void OnPressClose()
        {
            // Disabling the button stops repeated clicks while the hide clip plays. ShowUi turns
            // it back on.
            BtnClose.enabled = false;
            HideUi();
        }

        /// <summary>
        /// This sets the amount and plays the show clip but does not activate the object itself.
        /// </summary>
        public void ShowUi(long poolMoney)
        {
            LbJiangChiMoney.text = GameBase.ParseValue(poolMoney, false);
            BtnClose.enabled = true;
            if (Anim)
            {
                AnimationClip ac = Anim.GetClip("JiangChi_Show");
                if (ac)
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
            // The incoming list is copied, so later changes to the caller's list do not affect the
            // rows until the next UpdateUI.
            listData.Clear();
            listData.AddRange(ListInfo);
            UpdateRecord();
            // This resets any scrolling the user did, and the clipOffset is recomputed to match as
            // in Awake.
            Obj_Pos.transform.localPosition = mViewPos;
            Obj_Pos.GetComponent<UIPanel>().clipOffset = new Vector2(-Obj_Pos.transform.localPosition.x, 0);
        }

        public void HideUi()
        {
            // A deactivated object cannot start the hide coroutine, so the call is ignored when
            // the panel is already hidden.
            if (!gameObject.activeSelf)
                return;
            float time = 0;
            if (Anim)
            {
                AnimationClip ac = Anim.GetClip("JiangChi_Hide");
                if (ac)
                {
                    Anim.enabled = true;
                    Anim.Play("JiangChi_Hide");
                    time = ac.length;
                }
            }
            // Cancelling earlier coroutines keeps only one pending deactivation. If no hide clip
            // exists, the wait is zero.
            StopAllCoroutines();
            StartCoroutine(yieldHide(time));
        }

        IEnumerator yieldHide(float time)
        {
            yield return new WaitForSeconds(time);
            gameObject.SetActive(false);
        }
    }
}
