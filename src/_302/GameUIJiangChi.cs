/*
 * Drives a jackpot-pool panel. InstanceUI must run first: it looks up the child widgets, hooks up
 * the close button and caches the scroll view's start position. UpdateUI copies a list of records
 * into reusable rows in reverse order, creating rows from a template when needed, and then returns
 * the view to its start. ShowUi and UpdatePoolData write the formatted pool amount. ShowUi and
 * HideUi play optional show and hide clips, and HideUi deactivates the object only after the hide
 * clip's length has passed.
 */
using UnityEngine;
using System.Collections;
using Common;
using System.Collections.Generic;
namespace _302
{
    public class GameUIJiangChi : MonoBehaviour
    {
        UIButton BtnClose;
        Animation Anim;

        UILabel LbJiangChiMoney;
        UILabel LbTopTip;
        UILabel[] LbPoints = new UILabel[3];


        /// <summary>
        /// Rows created so far. They are reused across refreshes and never destroyed here.
        /// </summary>
        List<UIPlayerInfo> listIterm = new List<UIPlayerInfo>();
        GameObject ItemParent;
        GameObject Obj_Pos;
        GameObject Obj_Iterm;
        /// <summary>
        /// Scroll view local position captured in InstanceUI and restored after each UpdateUI.
        /// </summary>
        Vector3 mViewPos;
        List<JiangChiInfo> listData = new List<JiangChiInfo>();
        public void InstanceUI()
        {
            Anim = GetComponent<Animation>();
            BtnClose = UICommonHelp.FindChildByName<UIButton>(this.gameObject, "Black_BoxCollider");
            EventDelegate.Set(BtnClose.onClick, OnPressClose);
            for (int i = 0; i < 3; i++)
            {
                LbPoints[i] = UICommonHelp.FindChildByName<UILabel>(this.gameObject, "UI_Group/PaiXing_Team/Label_" + i, false);
            }
            LbJiangChiMoney = UICommonHelp.FindChildByName<UILabel>(this.gameObject, "UI_Group/Label_JiangChi");
            LbTopTip = UICommonHelp.FindChildByName<UILabel>(this.gameObject, "UI_Group/Label_Tips");
            Obj_Pos = UICommonHelp.FindChildByName(this.gameObject, "UI_Group/Rank_Team/Rank_ScrollView").gameObject;
            ItemParent = UICommonHelp.FindChildByName(this.gameObject, "UI_Group/Rank_Team/Rank_ScrollView/Grid").gameObject;
            Obj_Iterm = UICommonHelp.FindChildByName(this.gameObject, "UI_Group/Rank_Team/Rank_ScrollView/Player_Item").gameObject;
            // Setting clipOffset to the negated x keeps it paired with the panel position;
            // UpdateUI repeats this pairing after restoring the cached position.
            mViewPos = Obj_Pos.transform.localPosition;
            Obj_Pos.GetComponent<UIPanel>().clipOffset = new Vector2(-Obj_Pos.transform.localPosition.x, 0);
        }
        public void SetPlane(int[] points, int fetchPercent)
        {
            // Only fetchPercent chooses the tip: exactly 100 gets the all-coins wording, and any
            // other value gets the partial wording.
            if (fetchPercent == 100)
            {
                LbTopTip.text = "同一类型场次中，系统全部金币计入彩池中,奖金系统随机抽取发放。";
            }
            else
            {
                LbTopTip.text = "同一类型场次中，系统部分金币计入彩池中,奖金系统随机抽取发放。";
            }
        }
        public void UpdateRecord()
        {
            int min = listData.Count - 1;
            // Rows are hidden first when fewer records than rows arrive; otherwise every row is
            // reused.
            if (listData.Count < listIterm.Count)
            {
                for (int i = 0; i < listIterm.Count; i++)
                {
                    listIterm[i].gameObject.SetActive(false);
                }
            }
            // Data is read backwards while the row index counts up. With 3 records, min is 2, so
            // row 0 gets listData[2] and row 2 gets listData[0]. An empty list gives min -1 and
            // fills no rows.
            for (int i = min; i >= 0; i--)
            {
                UIPlayerInfo item = GetItermObj(min - i);
                item.SetInfo(listData[i]);
            }
        }
        UIPlayerInfo GetItermObj(int nIndex)
        {
            // Indexes arrive in order 0, 1, 2 and so on, so a new row's index equals
            // listIterm.Count, and Add keeps each list slot matched to its row name.
            if (nIndex < listIterm.Count)
            {
                listIterm[nIndex].gameObject.SetActive(true);
                listIterm[nIndex].gameObject.name = "iterm" + nIndex;
                return listIterm[nIndex];
            }
            GameObject iter = (GameObject)MonoBehaviour.Instantiate(Obj_Iterm);
            iter.name = "iterm" + nIndex;
            iter.SetActive(true);
            iter.transform.parent = ItemParent.transform;
            iter.transform.position = Vector3.zero;
            iter.transform.localScale = Vector3.one;
            // The grid is laid out again after each added child so that the new row takes its
            // slot.
            ItemParent.GetComponent<UIGrid>().Reposition();
            UIPlayerInfo script = iter.AddComponent<UIPlayerInfo>();
            listIterm.Add(script);
            return script;
        }
        /// <summary>
        /// 点击关闭界面
        /// </summary>
        void OnPressClose()
        {
            // The button stays disabled until ShowUi enables it again.
            this.BtnClose.enabled = false;
            HideUi();
        }
        /// <summary>
        /// 显示界面
        /// </summary>
        public void ShowUi(long poolMoney)
        {
            LbJiangChiMoney.text = GameBase.ParseValue(poolMoney, false);
            this.BtnClose.enabled = true;
            if (Anim)
            {
                AnimationClip clip_on = Anim.GetClip("JiangChi_Show");
                if (clip_on)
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
            this.UpdateRecord();
            Obj_Pos.transform.localPosition = mViewPos;
            Obj_Pos.GetComponent<UIPanel>().clipOffset = new Vector2(-Obj_Pos.transform.localPosition.x, 0);
        }
        /// <summary>
        /// 隐藏界面
        /// </summary>
        public void HideUi()
        {
            // A coroutine cannot start on an inactive object, so an already hidden panel returns
            // here.
            if (!gameObject.activeSelf)
            {
                return;
            }
            float time = 0;
            if (Anim)
            {
                AnimationClip clip_on = Anim.GetClip("JiangChi_Hide");
                if (clip_on)
                {
                    Anim.enabled = true;
                    Anim.Play("JiangChi_Hide");
                    time = clip_on.length;
                }
            }
            // Cancelling any pending yieldHide means the latest hide call alone decides when the
            // object deactivates.
            StopAllCoroutines();
            StartCoroutine(yieldHide(time));
        }
        IEnumerator yieldHide(float time)
        {
            // The wait is the hide clip's length, or 0 when there is no Animation or no
            // JiangChi_Hide clip.
            yield return new WaitForSeconds(time);
            this.gameObject.SetActive(false);
        }
    }
}
