/*
 * Shows a list of prize-pool records in a grid of reusable rows and plays show and hide animations
 * on the panel. UpdateUI copies the caller's list and calls UpdateRecord, which fills rows in
 * reverse data order through GetItermObj. GetItermObj either reactivates a pooled row or clones
 * the Player_Item template under the Grid. HideUi plays the hide clip and deactivates the panel
 * once that clip's length has passed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Common;

namespace _110
{
    public class GameUIWinPool : MonoBehaviour
    {
        private Animation Anim;

        private GameObject ItemParent;

        private GameObject Obj_Iterm;

        private Vector3 mViewPos;

        /// <summary>
        /// Row pool where index n holds the row named "iterm"+n. Rows are only ever deactivated,
        /// never removed.
        /// </summary>
        private List<UIPrizeItem> listIterm = new List<UIPrizeItem>();

        //奖池数据
        private List<PoolPrizeInfo> listData = new List<PoolPrizeInfo>();

        void Awake()
        {
            Anim = GetComponent<Animation>();
            ItemParent = UICommonHelp.FindChildByName(gameObject, "UI_Group/Grid").gameObject;
            Obj_Iterm = UICommonHelp.FindChildByName(gameObject, "UI_Group/Player_Item").gameObject;
        }

        public void UpdateRecord()
        {
            // The index of the last record, or -1 for an empty list; an empty list hides every row
            // and skips the fill loop. Rows are cleared first only when there are fewer than five
            // records, so with five or more, rows beyond the current count keep their earlier
            // content.
            int nPlayerNum = listData.Count - 1;
            if (nPlayerNum < 5)
            {
                for (int i = 0; i < listIterm.Count; i++)
                {
                    listIterm[i].gameObject.SetActive(false);
                }
            }

            // Walks the data backwards so the last entry lands in row 0: with three records,
            // listData[2] goes to row 0 and listData[0] to row 2.
            for (int i = nPlayerNum; 0 <= i; i--)
            { 
                UIPrizeItem objPlayer = GetItermObj(nPlayerNum - i);

                objPlayer.SetInfo(listData[i]);
            }
        }

        private UIPrizeItem GetItermObj(int nIndex)
        {
            if (nIndex < listIterm.Count)
            {
                listIterm[nIndex].gameObject.SetActive(true);
                listIterm[nIndex].gameObject.name = "iterm" + nIndex;
                return listIterm[nIndex];
            }
            else
            {
                GameObject objPlayer = GameObject.Instantiate(Obj_Iterm) as GameObject;
                objPlayer.name = "iterm" + nIndex;
                objPlayer.SetActive(true);
                objPlayer.transform.parent = ItemParent.transform;
				objPlayer.transform.position = Vector3.zero;
				objPlayer.transform.localScale = Vector3.one;

                // Only a newly created row triggers a grid re-layout; a reused row keeps its
                // existing slot.
                ItemParent.GetComponent<UIGrid>().Reposition();

                UIPrizeItem objItem = objPlayer.AddComponent<UIPrizeItem>();

                listIterm.Add(objItem);

                return objItem;
            }   
        }

        public void ShowUi()
        {
            if (Anim != null)
            {
                AnimationClip clip = Anim.GetClip("JiangChi_Show");
                if (clip != null)
                {
                    Anim.enabled = true;
                    Anim.Play("JiangChi_Show");
                }
            }
        }

        public void UpdateUI(List<PoolPrizeInfo> ListInfo)
        {
            listData.Clear();
            listData.AddRange(ListInfo);
            UpdateRecord();
        }

        public void HideUi()
        {
            if (!this.gameObject.activeSelf)
            {
                return;
            }
            float time = 0f;
            if (Anim != null)
            {
                AnimationClip clip = Anim.GetClip("JiangChi_Hide");
                if (clip != null)
                {
                    Anim.enabled = true;
                    Anim.Play("JiangChi_Hide");
                    time = clip.length;
                }
            }
            // Cancels a pending hide from an earlier call so only the latest one deactivates the
            // panel. With no hide clip, time stays 0 and the panel goes inactive almost at once.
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
