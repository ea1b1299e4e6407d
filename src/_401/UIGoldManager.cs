/*
 * Pools UIGoldAnima chips in four areas, each with its own list and its own count of chips in use.
 * GetGoldAnima reuses the next pooled chip or clones the ChouMaItem template. Once an area reaches
 * 50 chips in use, its 20 oldest are recycled. AearCollectChip sends every chip of an area whose
 * prize byte is 0 to the banker position, and HideAllGole zeroes the counts while keeping all
 * chips for reuse.
 */
using UnityEngine;
using Common;
using System.Collections.Generic;

namespace _401
{
    public class UIGoldManager : MonoBehaviour
    {
        GameObject GoItem;

        /// <summary>
        /// Indexed by area id 0 to 3, in step with GoldCounts; an id outside that range throws.
        /// </summary>
        List<List<UIGoldAnima>> goldAnimaList = new List<List<UIGoldAnima>>();
        /// <summary>
        /// Number of chips in use per area; in each list, entries below this index are in play and
        /// the rest are idle.
        /// </summary>
        int[] GoldCounts = new int[4];

        /// <summary>
        /// Fixed local positions; PosZhuang is the target when chips are collected.
        /// </summary>
        Vector3 PosZhuang = new Vector3(-216, 264, 0);
        Vector3 PosMe = new Vector3(-315, -313, 0);
        Vector3[] PosOtherPlayer = { new Vector3(520, 168, 0), new Vector3(-520, 168, 0), new Vector3(-550, 16, 0), new Vector3(-532, -136, 0), new Vector3(550, 16, 0), new Vector3(532, -136, 0) };


        public void Awake() {
            GoItem = UICommonHelp.FindChildByName(transform.gameObject, "ChouMaItem").gameObject;

            for (int i = 0; i < GoldCounts.Length; i++) {
                List<UIGoldAnima> _List = new List<UIGoldAnima>();
                goldAnimaList.Add(_List);
            }
        }
        /// <summary>
        /// 获取一个筹码
        /// </summary>
        /// <returns></returns>
        public UIGoldAnima GetGoldAnima(int AearId, string money,int checkIndex) {
            
            UIGoldAnima _GoldAnima = null;
            // Reuses a pooled chip when the count is still below the list length; otherwise a new
            // one is cloned and appended.
            if (GoldCounts[AearId] < goldAnimaList[AearId].Count) { 
                //在对象池中获取对象
                goldAnimaList[AearId][GoldCounts[AearId]].gameObject.SetActive(true);
                _GoldAnima = goldAnimaList[AearId][GoldCounts[AearId]];
                // Area and count are joined as plain text, so area 2 with count 15 gives
                // "GoldItem215".
                _GoldAnima.gameObject.name = "GoldItem" + AearId + GoldCounts[AearId];
            } 
            //从筹码factory中创建对象,并添加到池中
            else { 
                var _GoldObj = GameObject.Instantiate(GoItem) as GameObject;
                _GoldObj.SetActive(true);
                UICommonHelp.SetParent(transform.gameObject, _GoldObj);
                _GoldAnima = _GoldObj.AddComponent<UIGoldAnima>();
                _GoldAnima.gameObject.name = "GoldItem" + AearId + GoldCounts[AearId];
                goldAnimaList[AearId].Add(_GoldAnima);
            }
            // Depth uses the count before it is incremented, so each new chip in an area is drawn
            // above the previous one until the 300-step wrap.
            _GoldAnima.ReSetData(money, checkIndex, GoldCounts[AearId]);
            GoldCounts[AearId]++;
            
            // Checked after each chip is handed out, so no area goes past 50 chips in use.
            LimitGoldNum();

            return _GoldAnima;
        }

        /// <summary>
        /// Checks all four areas, not only the one just changed.
        /// </summary>
        private void LimitGoldNum() 
        {
            for (int AearId = 0; AearId < GoldCounts.Length; AearId++)
            {
                // For example, a count of 50 drops to 30; chips 0 to 19 are hidden and moved to
                // the end. The 30 still in play move to indices 0 to 29, so the next request
                // reuses index 30.
                if (GoldCounts[AearId] >= 50)
                {
                    //从前边拿20个 筹码,添加到末尾
                    GoldCounts[AearId] -= 20;
                    List<UIGoldAnima> _InactiveList = new List<UIGoldAnima>();
                    for (int i = 0; i < 20; i++) {
                        goldAnimaList[AearId][i].gameObject.SetActive(false);
                        _InactiveList.Add(goldAnimaList[AearId][i]);
                    }
                    for (int i = 0; i < 20; i++) {
                        goldAnimaList[AearId].RemoveAt(0);
                    }
                    for (int i = 0; i < 20; i++) {
                        goldAnimaList[AearId].Add(_InactiveList[i]);
                    }

                    // Depths are renumbered from 0 so that list order again matches draw order
                    // after the rotation.
                    for (int i = 0; i < goldAnimaList[AearId].Count; i++) {
                        goldAnimaList[AearId][i].ReSetDepth(i);
                    }
                }
            }
        }


        //收集筹码
        public void AearCollectChip(byte[] prizeData)
        {
            // One entry per area, so more than four entries throws when the lists are indexed.
            for (int i = 0; i < prizeData.Length; i++)
            {
                //赢
                if (prizeData[i] <= 0)
                {
                    // A byte is never negative, so only a 0 entry is collected. Every chip in the
                    // area's list is moved, including idle ones, over 0.3 s, and none are hidden
                    // afterwards.
                    for (int j = 0; j < goldAnimaList[i].Count; j++) {
                        Vector3 pos = goldAnimaList[i][j].transform.localPosition;
                        Vector3 target = PosZhuang;
                        goldAnimaList[i][j].GotoPosition(pos, target, 0.3f);
                    }
                }
            }
        }
        /// <summary>
        /// 重置筹码数据
        /// </summary>
        public void HideAllGole() {
            // A fresh zeroed array marks every pooled chip as free, and the lists keep all the
            // objects for reuse.
            GoldCounts = new int[4];
            for (int i = 0; i < 4; i++) {
                for (int j = 0; j < goldAnimaList[i].Count; j++) {
                    goldAnimaList[i][j].gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Returns a point within ±50 on x and ±20 on y of v, with z set to 0.
        /// </summary>
        private Vector3 GetRandomPostion(Vector3 v) {
            float posx = Random.Range(v.x - 50, v.x + 50);
            float posy = Random.Range(v.y - 20, v.y + 20);
            return new Vector3(posx, posy, 0);
        }
    }
}
