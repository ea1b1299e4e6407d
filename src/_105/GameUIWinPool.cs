/*
 * Shows a list of prize-pool records on a grid, reusing row objects, and plays show and hide
 * clips. UpdateUI copies the incoming records, shifts the grid and calls UpdateRecord.
 * UpdateRecord fills rows through GetItermObj, which clones a hidden template only when the pool
 * has too few rows and never destroys them. HideUi plays the hide clip, and a coroutine
 * deactivates the object once the clip's length has passed.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using Common;
using ConfigStatic;

namespace _105
{
    public class GameUIWinPool : MonoBehaviour
    {

        private Animation Anim = null;

        private GameObject    ItemParent    = null;
        private GameObject    Obj_Iterm    = null;

        private Vector3    mViewPos =Vector3.zero ;

        /// <summary>
        /// Row pool: index k holds the row named "iterm"+k, and the list only grows.
        /// </summary>
        private List<UIPrizeItem> listIterm = new List<UIPrizeItem>();
        private List<PoolPrizeInfo> listData = new List<PoolPrizeInfo>() ;

        
        void Awake()
        {
            Anim = GetComponent<Animation>();
            ItemParent = Common.UICommonHelp.FindChildByName(this.transform.gameObject, "UI_Group/Grid").gameObject;
            Obj_Iterm = Common.UICommonHelp.FindChildByName(this.transform.gameObject, "UI_Group/Player_Item").gameObject;
        }

        /// <summary>
        /// 更新大奖记录
        /// </summary>
        public void UpdateRecord()
        {
            // nCount is the last data index. With no records it is -1, so every row is hidden and
            // the loop below does nothing.
            int nCount = listData.Count-1;
            // Hides all pooled rows when there are fewer than six records; the rows used below are
            // reactivated by GetItermObj.
            if (nCount < 5)
            {
                for (int i = 0; i < listIterm.Count; i++)
                {
                    listIterm[i].gameObject.SetActive(false);
                }
            }

            // Walks the data from last to first, so the last record lands in row 0. For example, 3
            // records put listData[2] in row 0 and listData[0] in row 2.
            for (int i = nCount; i >= 0; i--)
            {
                UIPrizeItem iterm = GetItermObj(nCount-i);
                iterm.SetInfo(listData[i]);
            }
        }
        /// <summary>
        /// 获取奖池item
        /// </summary>
        /// <param name="nIndex"></param>
        /// <returns></returns>
        private UIPrizeItem GetItermObj(int nIndex)
        {
            // Reuses an existing row, reactivating and renaming it.
            if (nIndex < listIterm.Count)
            {
                listIterm[nIndex].gameObject.SetActive(true);
                listIterm[nIndex].gameObject.name = "iterm"+nIndex;
                return listIterm[nIndex];
            }
            // Otherwise clones the template under the grid and re-lays the grid so the new row
            // gets its slot.
            GameObject    tempObj = (GameObject)GameObject.Instantiate(Obj_Iterm);
            tempObj.name = "iterm"+nIndex;

            tempObj.SetActive(true);
            tempObj.transform.parent = ItemParent.transform;
            tempObj.transform.position = UnityEngine.Vector3.zero;
            tempObj.transform.localScale = UnityEngine.Vector3.one;
            ItemParent.GetComponent<UIGrid>().Reposition();
            
            // The clone gets a fresh UIPrizeItem and is appended, so its list index equals nIndex
            // when rows are requested in order, as UpdateRecord does.
            UIPrizeItem iterm = tempObj.AddComponent<UIPrizeItem>();

            listIterm.Add(iterm);
            return iterm;
            
        }

        /// <summary>
        /// 显示UI
        /// </summary>
        public void ShowUi()
        {
            if (Anim != null)
            {
                // Plays the show clip only when the Animation has it; otherwise nothing happens.
                AnimationClip ac = Anim.GetClip("JiangChi_Show");
                if (ac != null)
                {
                    Anim.enabled = true;
                    Anim.Play("JiangChi_Show");
                }
            }
        }

        /// <summary>
        /// 更新界面，刷新最后记录
        /// </summary>
        public void UpdateUI(List<PoolPrizeInfo> ListInfo)
        {
            listData.Clear();
            listData.AddRange(ListInfo);
            // Shifts the grid 120 units right per record beyond the first; for example, 4 records
            // give x = 360.
            int addPos = 120 * (listData.Count - 1);
            ItemParent.transform.localPosition = new Vector3(addPos, 0, 0);
            UpdateRecord();
        }

        /// <summary>
        /// 隐藏UI
        /// </summary>
        public void HideUi()
        {
            // An already inactive panel is left alone, so no hide clip or coroutine starts.
            if (!gameObject.activeSelf)
                return;

            // Stays 0 when there is no hide clip, so deactivation happens as soon as the coroutine
            // resumes.
            float ftime = 0;
            if (Anim != null)
            {
                AnimationClip ac = Anim.GetClip("JiangChi_Hide");
                if (ac != null)
                {
                    Anim.enabled = true;
                    Anim.Play("JiangChi_Hide");
                    ftime = ac.length;
                }
            }
            // Cancels an earlier pending hide so only one delayed deactivation runs.
            StopAllCoroutines();
            StartCoroutine(yieldHide( ftime));
        }

        private IEnumerator yieldHide(float time)
        {
            yield return new WaitForSeconds(time);
            gameObject.SetActive(false);
        }

    }
}
