/*
 * Pools chip objects for four bet areas, with one list per area and GoldCounts[i] as the number of
 * chips in use in area i. GetGoldAnima hands out the entry at that count, either reusing a pooled
 * chip or cloning the ChouMaItem template. LimitGoldNum then recycles the oldest chips once an
 * area reaches 50. AearCollectChip moves the chips of areas whose prizeData entry is 0 to the
 * banker position, and HideAllGole hides everything while keeping the pools for reuse.
 */
using UnityEngine;
using System.Collections.Generic;
using Common;

namespace _110
{
    public class UIGoldManager : MonoBehaviour
    {
        /// <summary>
        ///  黄金预设
        /// </summary>
        GameObject GoItem;
        List<List<UIGoldAnima>> goldAnimaList = new List<List<UIGoldAnima>>();      //对象池

        /// <summary>
        /// Chips in use per area. AearId and the prizeData indexes must stay within these four
        /// entries.
        /// </summary>
        int[] GoldCounts = new int[(4)];

        ///庄家位置
        private Vector3 PosZhuang = new Vector3(-216f, 264f, 0f);

        ///自己位置
        private Vector3 PosMe = new Vector3(-315f, -313f, 0f);

        private Vector3[] PosOtherPlayer = new Vector3[(6)]
        {
            new Vector3(520f, 168f, 0f),
            new Vector3(-520f, 168f, 0f),
            new Vector3(-550f, 16f, 0f),
            new Vector3(-532f, -136f, 0f),
            new Vector3(550f, 16f, 0f),
            new Vector3(532f, -136f, 0f)
        };
        public void Awake()
        {
            GoItem = UICommonHelp.FindChildByName(this.gameObject, "ChouMaItem").gameObject;
            for (int i = 0; i < GoldCounts.Length; i++)
            {
                List<UIGoldAnima> list = new List<UIGoldAnima>();
                goldAnimaList.Add(list);
            }
        }
        /// <summary>
        ///  获取UIGoldAnima对象
        /// </summary>
        /// <param name="AearId"></param>
        /// <param name="money"></param>
        /// <param name="checkIndex"></param>
        /// <returns></returns>
        public UIGoldAnima GetGoldAnima(int AearId, string money, int checkIndex)
        {
            UIGoldAnima physicChip;
            // Entries below the pool size are reused; otherwise the pool grows by one. A chip's
            // draw depth comes from its order within its area, so later chips draw on top.
            if (GoldCounts[AearId] < goldAnimaList[AearId].Count)
            {
                goldAnimaList[AearId][GoldCounts[AearId]].gameObject.SetActive(true);
                physicChip = goldAnimaList[AearId][GoldCounts[AearId]];
                physicChip.gameObject.name = "GoldItem" + AearId + GoldCounts[AearId];
            }
            else
            {
                GameObject phyGameobj = GameObject.Instantiate(GoItem) as GameObject;
                phyGameobj.SetActive(true);
                UICommonHelp.SetParent(this.gameObject, phyGameobj);
                physicChip = phyGameobj.AddComponent<UIGoldAnima>();
                physicChip.gameObject.name = "GoldItem" + AearId + GoldCounts[AearId];
                goldAnimaList[AearId].Add(physicChip);
            }
            physicChip.ReSetData(money, checkIndex, GoldCounts[AearId]); //重新设置数据;
            GoldCounts[AearId]++;
            // Runs after the increment, so the 50-chip cap counts this chip too.
            LimitGoldNum();
            return physicChip;
        }

        /// <summary>
        ///  限制数量
        /// </summary>
        void LimitGoldNum()
        {
            for (int i = 0; i < GoldCounts.Length; i++)
            {
                // At 50 chips, the first 20 in the list are hidden and moved to the end, and the
                // count drops to 30. With a 50-entry list, the 30 chips still visible become
                // indices 0-29, and the next GetGoldAnima reuses hidden index 30.
                if (GoldCounts[i] >= 50)
                {
                    GoldCounts[i] -= 20;
                    List<UIGoldAnima> tempClipList = new List<UIGoldAnima>();
                    for (int m = 0; m < 20; m++)
                    {
                        goldAnimaList[i][m].gameObject.SetActive(false);
                        tempClipList.Add(goldAnimaList[i][m]);
                    }
                    for (int j = 0; j < 20; j++)
                    {
                        goldAnimaList[i].RemoveAt(0);
                    }
                    for (int k = 0; k < 20; k++)
                    {
                        goldAnimaList[i].Add(tempClipList[k]);
                    }
                    // Depths are recomputed from the new list order so the remaining chips keep
                    // drawing oldest below newest.
                    for (int n = 0; n < goldAnimaList[i].Count; n++)
                    {
                        goldAnimaList[i][n].ReSetDepth(n);//重置层级 
                    }
                }
            }
        }
        /// <summary>
        /// 回收码码 - -临时
        /// </summary>
        /// <param name="prizeData"></param>
        public void AearCollectChip(byte[] prizeData)
        {
            for (int i = 0; i < prizeData.Length; i++)
            {
                // A byte is never negative, so only entries equal to 0 trigger collection. Every
                // pooled chip of that area moves over 0.3 s, hidden ones included, and none is
                // hidden afterwards.
                if (prizeData[i] <= 0)
                {
                    for (int j = 0; j < goldAnimaList[i].Count; j++)
                    {
                        Vector3 fromPos = goldAnimaList[i][j].transform.localPosition;
                        Vector3 toPos = PosZhuang;
                        goldAnimaList[i][j].GotoPosition(fromPos, toPos, 0.3f);
                    }
                }
            }
        }
        /// <summary>
        ///  隐藏所有的码码
        /// </summary>
        public void HideAllGole()
        {
            // Resetting the counts makes the next GetGoldAnima reuse pooled chips starting from
            // index 0.
            GoldCounts = new int[4];
            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < goldAnimaList[i].Count; j++)
                {
                    goldAnimaList[i][j].gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// 在原来的位置上获取一个随机位置
        /// </summary>
        /// <param name="v"></param>
        /// <returns></returns>
        private Vector3 GetRandomPostion(Vector3 v)
        {
            // Returns a point within ±50 in x and ±20 in y of v, with z forced to 0; around (100,
            // 0), x falls in 50..150.
            float ReduceX = Random.Range(v.x - 50, v.x + 50);
            float ReduceY = Random.Range(v.y - 20, v.y + 20);
            return new Vector3(ReduceX, ReduceY, 0);
        }
    }
}
