/*
 * Drives a panel that shows a money total, three percentage labels and a scrolling list of
 * JiangChiInfo rows. Awake caches the widgets, wires the backdrop collider to close, and records
 * the scroll view's starting position. UpdateUI copies the given list and calls UpdateRecord,
 * which fills pooled UIPlayerInfo rows in reverse data order through GetItermObj, cloning the
 * Player_Item template when the pool runs short. UpdateUI then resets the scroll view to its
 * start. ShowUi and HideUi play the show and hide clips, and HideUi deactivates the object after
 * the hide clip ends.
 */
using System.Collections;
using System.Collections.Generic;
using Common;
using UnityEngine;

namespace _110
{
    public class GameUIJiangChi : MonoBehaviour
    {
        private UIButton BtnClose;

        private Animation Anim;

        private UILabel LbJiangChiMoney;

        private UILabel[] LbPoints = new UILabel[3];

        private GameObject ItemParent;
        private GameObject Obj_Pos;
        private GameObject Obj_Iterm;

        /// <summary>
        /// Scroll view local position captured in Awake; UpdateUI puts it back so a refreshed list
        /// starts at the top.
        /// </summary>
        Vector3 mViewPos;

        /// <summary>
        /// Row pool where index n holds the row named iterm n; rows are reused across updates and
        /// the pool only grows.
        /// </summary>
        List<UIPlayerInfo> listIterm = new List<UIPlayerInfo>();

        List<JiangChiInfo> listData = new List<JiangChiInfo>();

        void Awake()
        {

            Anim = GetComponent<Animation>();

            BtnClose = UICommonHelp.FindChildByName<UIButton>(transform.gameObject, "Black_BoxCollider");
            EventDelegate.Set(BtnClose.onClick, OnPressClose);//绑定关闭按钮

            for (int i = 0; i < 3; i++)
            {
                LbPoints[i] = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "UI_Group/PaiXing_Team/Label_" + i, false);
            }

            LbJiangChiMoney = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "UI_Group/Label_JiangChi");
            Obj_Pos = UICommonHelp.FindChildByName(transform.gameObject, "UI_Group/Rank_Team/Rank_ScrollView").gameObject;
            ItemParent = UICommonHelp.FindChildByName(transform.gameObject, "UI_Group/Rank_Team/Rank_ScrollView/Grid").gameObject;
            Obj_Iterm = UICommonHelp.FindChildByName(transform.gameObject, "UI_Group/Rank_Team/Rank_ScrollView/Player_Item").gameObject;

            mViewPos = Obj_Pos.transform.localPosition;

            // Sets the clip offset to minus the panel's local x so the clip region lines up with
            // the panel's starting position.
            Obj_Pos.GetComponent<UIPanel>().clipOffset = new Vector2(-Obj_Pos.transform.localPosition.x, 0);
        }

        public void SetPlane(int[] points)
        {
            for (int i = 0; i < points.Length; i++)
            {
                if (i < LbPoints.Length)
                {
                    // Labels are filled in reverse: with points {10, 20, 30}, Label_0 shows 30%,
                    // Label_1 shows 20% and Label_2 shows 10%.
                    LbPoints[i].text = points[2 - i] + "%";
                }
            }
        }

        public void UpdateRecord()
        {
            int mIndex = listData.Count - 1;
            // With fewer than 10 entries, every pooled row is hidden first, so rows left from a
            // longer list do not stay visible. GetItermObj reactivates the ones it reuses.
            if (listData.Count < 10)
            {
                for (int i = 0; i < listIterm.Count; i++)
                {
                    listIterm[i].gameObject.SetActive(false);
                }
            }

            // The last entry in listData goes to row 0: with 3 entries, listData[2] fills row 0
            // and listData[0] fills row 2.
            for (int i = mIndex; 0 <= i; i--)
            {
                UIPlayerInfo pPlayer = GetItermObj(mIndex - i);
                pPlayer.SetInfo(listData[i]);
            }
        }

        UIPlayerInfo GetItermObj(int nIndex)
        {
            // Rows are requested in ascending index order, so a new row is needed only when nIndex
            // equals the pool size. The clone is therefore appended at that same index.
            if (nIndex < listIterm.Count)
            {
                listIterm[nIndex].gameObject.SetActive(true);
                listIterm[nIndex].gameObject.name = "iterm" + nIndex;
                return listIterm[nIndex];
            }


            GameObject pIterm = GameObject.Instantiate(Obj_Iterm);
            pIterm.name = "iterm" + nIndex;
            pIterm.SetActive(true);
            pIterm.transform.parent = ItemParent.transform;
            pIterm.transform.position = Vector3.zero;
            pIterm.transform.localScale = Vector3.one;

            // The grid is repositioned after each new child so the clone is laid out with the
            // existing rows.
            ItemParent.GetComponent<UIGrid>().Reposition();

            UIPlayerInfo script = pIterm.AddComponent<UIPlayerInfo>();

            listIterm.Add(script);
            return script;
        }

        private void OnPressClose()
        {
            // The button stays disabled until ShowUi re-enables it, keeping it off while the panel
            // closes.
            BtnClose.enabled = false;
            HideUi();
        }

        public void ShowUi(long poolMoney)
        {
            LbJiangChiMoney.text = GameBase.ParseValue(poolMoney);
            BtnClose.enabled = true;
            if (Anim)
            {
                var clip = Anim.GetClip("JiangChi_Show");
                if (clip)
                {
                    Anim.enabled = true;
                    Anim.Play("JiangChi_Show");
                }
            }
        }

        public void UpdatePoolData(long poolMoney)
        {
            LbJiangChiMoney.text = GameBase.ParseValue(poolMoney);
        }

        public void UpdateUI(List<JiangChiInfo> ListInfo)
        {
            listData.Clear();
            listData.AddRange(ListInfo);

            UpdateRecord();

            Obj_Pos.transform.localPosition = mViewPos;
            Obj_Pos.GetComponent<UIPanel>().clipOffset = new Vector2(-Obj_Pos.transform.localPosition.x, 0);
        }

        public void HideUi()
        {
            if (!gameObject.activeSelf)
                return;


            float hideTime = 0;
            if (Anim)
            {
                var clip = Anim.GetClip("JiangChi_Hide");
                if (clip)
                {
                    Anim.enabled = true;
                    Anim.Play("JiangChi_Hide");

                    hideTime = clip.length;
                }
            }

            // Cancels an earlier pending hide. The object turns off after the hide clip's length,
            // or after zero seconds when there is no clip.
            StopAllCoroutines();
            StartCoroutine(yieldHide(hideTime));
        }

        System.Collections.IEnumerator yieldHide(float time)
        {
            yield return new WaitForSeconds(time);
            gameObject.SetActive(false);

        }
    }
}
