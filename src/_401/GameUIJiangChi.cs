/*
 * Runs a prize-pool panel showing the pool amount, three percentage labels and a ranked player
 * list. UpdateUI copies the given records, rebuilds the list through a pool of row objects that
 * grows on demand from a template, and scrolls the view back to its starting position. ShowUi and
 * HideUi play optional show and hide clips. The hide waits for the clip length before deactivating
 * the object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Common;

namespace _401
{
    public class GameUIJiangChi : MonoBehaviour {

        UIButton BtnClose;
        Animation Anim;
        UILabel LbJiangChiMoney;
        UILabel[] LbPoints = new UILabel[3];
        GameObject ItemParent;
        GameObject Obj_Pos;
        GameObject Obj_Iterm;
        List<UIPlayerInfo> listIterm = new List<UIPlayerInfo>();
        Vector3 mViewPos;

        /// <summary>
        /// Holds the latest records from UpdateUI; listIterm holds the pooled rows, which are
        /// reused and only grow in number.
        /// </summary>
        List<JiangChiInfo> listData = new List<JiangChiInfo>();

        private void Awake()
        {
            Anim = GetComponent<Animation>();
            BtnClose = UICommonHelp.FindChildByName<UIButton>(transform.gameObject, "Black_BoxCollider");
            EventDelegate.Set(BtnClose.onClick, OnPressClose);
            for (int i = 0; i < 3; i++)
            {
                LbPoints[i] = UICommonHelp.FindChildByName<UILabel>(transform.gameObject,"UI_Group/PaiXing_Team/Label_"+i,false);
            }
            LbJiangChiMoney = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "UI_Group/Label_JiangChi");
            Obj_Pos = UICommonHelp.FindChildByName(transform.gameObject, "UI_Group/Rank_Team/Rank_ScrollView").gameObject;
            ItemParent = UICommonHelp.FindChildByName(transform.gameObject, "UI_Group/Rank_Team/Rank_ScrollView/Grid").gameObject;
            Obj_Iterm = UICommonHelp.FindChildByName(transform.gameObject, "UI_Group/Rank_Team/Rank_ScrollView/Player_Item").gameObject;
            // The initial scroll position is saved so UpdateUI can restore it. clipOffset is set
            // to minus the x offset so the clipped area stays over the same content.
            mViewPos = Obj_Pos.transform.localPosition;
            Obj_Pos.GetComponent<UIPanel>().clipOffset = new Vector2(-Obj_Pos.transform.localPosition.x, 0);
        }

        public void SetPlane(int[] points)
        {
            // Labels take points in reverse order: points {5, 10, 20} give Label_0 20%, Label_1
            // 10% and Label_2 5%. Entries past the third are skipped.
            for (int i = 0; i < points.Length; i++)
            {
                if(i < LbPoints.Length)
                    LbPoints[i].text = points[2 - i] + "%";
            }
        }

        public void UpdateRecord()
        {
            int count = listData.Count - 1;
            // All rows are hidden first only when there are fewer than ten records; GetItermObj
            // reactivates each row it hands out.
            if (listData.Count < 10)
            {
                for (int i = 0; i < listIterm.Count; i++)
                {
                    listIterm[i].gameObject.SetActive(false);
                }
            }

            // Walks the records from last to first, so the last record lands in row 0. With three
            // records, listData[2] goes to row 0 and listData[0] to row 2.
            for (int i = count; 0 <= i; i--)
            {
                UIPlayerInfo obj = GetItermObj(count - i);
                obj.SetInfo(listData[i]);
            }
        }


        UIPlayerInfo GetItermObj(int nIndex)
        {
            // Indices are requested in order from 0, so a new row is needed only when nIndex
            // equals the pool size, and appending keeps row index and list index equal.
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

            ItemParent.GetComponent<UIGrid>().Reposition();
            UIPlayerInfo item = obj.AddComponent<UIPlayerInfo>();
            listIterm.Add(item);
            return item;
            
        }

        void OnPressClose()
        {
            // The button stays disabled until ShowUi re-enables it, so repeated presses do not
            // restart the hide.
            BtnClose.enabled = false;
            HideUi();
        }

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

        public void UpdatePoolData(long poolMoney)
        {
            LbJiangChiMoney.text = GameBase.ParseValue(poolMoney, false);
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
            // Coroutines cannot start on an inactive object, and an inactive panel has nothing to
            // hide.
            if (!gameObject.activeSelf)
            {
                return;
            }

            float fTime = 0;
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
            // Cancels an earlier pending hide; with no hide clip the wait is zero seconds.
            StopAllCoroutines();
            StartCoroutine(yieldHide(fTime));
        }

        IEnumerator yieldHide(float time)
        {
            yield return new WaitForSeconds(time);
            gameObject.SetActive(false);
        }
    }

}
