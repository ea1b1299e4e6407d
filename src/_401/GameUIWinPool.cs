/*
 * Shows the prize-pool list as pooled UIPrizeItem rows under a grid, with clip-driven show and
 * hide. UpdateUI replaces the stored entries and redraws the rows in reverse order, so the last
 * entry received appears in the first row. Rows are created lazily and then reused by index.
 * HideUi waits for the hide clip's length before deactivating the panel.
 */
using Common;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
#region UIWinPool(奖池信息)

namespace _401
{
    public class GameUIWinPool : MonoBehaviour
    {
        /// <summary>
        /// Optional; ShowUi and HideUi skip their clips when it or the named clip is missing.
        /// </summary>
        private Animation Anim;
        //动画组件

        private GameObject ItemParent;
        //表格父物体

        private GameObject Obj_Iterm;
        //Item物体

        private List<UIPrizeItem> listIterm = new List<UIPrizeItem>();
        //Item物体

        private List<PoolPrizeInfo> listData = new List<PoolPrizeInfo>();
        //数据记录

        private Vector3 mViewPos;

        private void Awake()
        {
            Anim = GetComponent<Animation>();
            ItemParent = UICommonHelp.FindChildByName(transform.gameObject, "UI_Group/Grid").gameObject;
            Obj_Iterm = UICommonHelp.FindChildByName(transform.gameObject, "UI_Group/Player_Item").gameObject;
        }

        /// <summary>
        /// _Count is the last data index, and the rows are all hidden first only when there are
        /// fewer than 6 entries. With 3 entries, _Count is 2: data[2] goes to row 0, data[1] to row
        /// 1 and data[0] to row 2. An empty list gives -1, which hides every row and skips the
        /// loop.
        /// </summary>
        public void UpdateRecord() 
        {
            int _Count = listData.Count - 1;
            if (_Count < 5)
            {
                for (int i = 0; i< listIterm.Count;i++) {
                    listIterm[i].gameObject.SetActive(false);
                }
            }
            // Counting i down while the row index _Count - i counts up reverses the data order
            // onto the rows.
            for (int i = _Count; 0 <= i; i--) {
                UIPrizeItem _Iterm = GetItermObj(_Count- i);
                _Iterm.SetInfo(listData[i]);
            }
        }

        /// <summary>
        /// Reactivates and renames an existing row at nIndex, or clones the template, parents it
        /// under the grid and adds it to the pool. Each caller index is either an existing row or
        /// exactly the next one, because UpdateRecord fills rows from 0 upward.
        /// </summary>
        private UIPrizeItem GetItermObj(int nIndex) {
            if (nIndex < listIterm.Count)
            {
                listIterm[nIndex].gameObject.SetActive(true);
                listIterm[nIndex].gameObject.name = "iterm" + nIndex;
                return listIterm[nIndex];
            }
            else 
            {
                GameObject _GameObj = GameObject.Instantiate(Obj_Iterm) as GameObject;
                _GameObj.name = "iterm" + nIndex;
                _GameObj.SetActive(true);
                _GameObj.transform.parent = ItemParent.transform;
                _GameObj.transform.position = Vector3.zero;
                _GameObj.transform.localScale = Vector3.one;
                // Reposition runs right away for each new row, so the grid places clones as they
                // are added.
                ItemParent.GetComponent<UIGrid>().Reposition();
                var _UIPrizeItem = _GameObj.AddComponent<UIPrizeItem>();
                listIterm.Add(_UIPrizeItem);
                return _UIPrizeItem;
            }
        }

        /// <summary>
        ///     显示 UI界面
        /// </summary>
        public void ShowUi()
        {
            // Only plays the show clip; the object must already be active for it to run.
            if (Anim)
            {
                AnimationClip _Show = Anim.GetClip("JiangChi_Show");
                if (_Show)
                {
                    Anim.enabled = true;
                    Anim.Play("JiangChi_Show");
                }
            }
        }

        /// <summary>
        /// The incoming list is copied, so later changes to ListInfo do not affect what is shown.
        /// </summary>
        public void UpdateUI(List<PoolPrizeInfo> ListInfo)
        {
            listData.Clear();
            listData.AddRange(ListInfo);
          
            UpdateRecord();
        }

        /// <summary>
        ///     隐藏 UI界面
        /// </summary>
        public void HideUi()
        {
            // Hiding an inactive panel does nothing; with no hide clip, _Time stays 0 and the
            // panel is deactivated after a zero-second wait.
            if (!gameObject.activeSelf)
                return;
            float _Time = 0;
            if (Anim)
            {
                AnimationClip _Show = Anim.GetClip("JiangChi_Hide");
                if (_Show)
                {
                    Anim.enabled = true;
                    Anim.Play("JiangChi_Hide");
                    _Time = _Show.length;
                }
            }
            // Cancels any pending hide so a repeated HideUi restarts the delay instead of stacking
            // coroutines.
            StopAllCoroutines();
            StartCoroutine(yieldHide(_Time));
        }

        private IEnumerator yieldHide(float time)
        {
            yield return new WaitForSeconds(time);
            gameObject.SetActive(false);
        }
    }
}
#endregion
