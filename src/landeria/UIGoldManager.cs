/*
 * Pools UIGoldAnima chips under a parent. goldAnimaList holds every chip created so far, and
 * GoldCount is both the number in use and the index of the next one CreatGold reuses.
 * goldAnimaListInfo groups live chips by user id so RemoveGold can return one user's chips to the
 * pool. It does this by moving them to the end of the list and lowering GoldCount. The two Revoke
 * methods send every active chip flying with staggered durations, then reset the grouping and the
 * count.
 */
using UnityEngine;
using System.Collections.Generic;

namespace landeria
{
    public class UIGoldManager : MonoBehaviour
    {


        /// <summary>
        /// Chips at indices below this are considered in use.
        /// </summary>
        int GoldCount;
        List<UIGoldAnima> goldAnimaList = new List<UIGoldAnima>();
        //存放当前每个用户下筹码个数
        Dictionary<int, List<UIGoldAnima>> goldAnimaListInfo = new Dictionary<int, List<UIGoldAnima>>();
        //创建单个筹码
        public UIGoldAnima CreatGold(int userId, GameObject GoldItemParent, string money, int checkIndex, UISprite IconBetNum, UISprite IconBetSprite)
        {
            UIGoldAnima tempGold;
            // Reuses the pooled chip at GoldCount if one exists, otherwise builds a new one.
            if (GoldCount < goldAnimaList.Count)
            {
                goldAnimaList[GoldCount].gameObject.SetActive(true);
                goldAnimaList[GoldCount].gameObject.name = "GoldItem" + GoldCount;
                tempGold = goldAnimaList[GoldCount];
                tempGold.ReSetData(money, checkIndex, GoldCount);
            }
            else
            {
                GameObject gameObject = new GameObject("GoldItem" + GoldCount);
                Common.UICommonHelp.SetParent(GoldItemParent, gameObject);
                // Every new chip is created at half scale.
                gameObject.transform.localScale = new Vector3(0.5f, 0.5f, 1);
                tempGold = gameObject.AddComponent<UIGoldAnima>();
                goldAnimaList.Add(tempGold);
                tempGold.CreatChouMa(money, checkIndex, GoldCount, IconBetNum, IconBetSprite);
            }

            GoldCount++;
            if (goldAnimaListInfo.ContainsKey(userId))
            {
                goldAnimaListInfo[userId].Add(tempGold);
            }
            else
            {
                List<UIGoldAnima> list = new List<UIGoldAnima>();
                list.Add(tempGold);
                goldAnimaListInfo[userId] = list;
            }

            return tempGold;
        }
        /// <summary>
        /// 删除某个用户下的所有筹码
        /// 下注失败
        /// </summary>
        /// <param name="userId"></param>
        public void RemoveGold(int userId)
        {
            if (goldAnimaListInfo.ContainsKey(userId))
            {
                if (goldAnimaListInfo.Count > 0)
                {
                    for (int i = 0; i < goldAnimaListInfo[userId].Count; i++)
                    {
                        goldAnimaListInfo[userId][i].gameObject.SetActive(false);
                        // Moves the chip to the end of the list. Example: [A(u1), B(u2), C(u1)]
                        // with GoldCount 3 becomes [B, A, C] with GoldCount 1, so the next
                        // CreatGold reuses A.
                        goldAnimaList.Remove(goldAnimaListInfo[userId][i]);
                        goldAnimaList.Add(goldAnimaListInfo[userId][i]);
                    }
                    GoldCount = GoldCount - goldAnimaListInfo[userId].Count;
                    goldAnimaListInfo[userId].Clear();
                    goldAnimaListInfo.Remove(userId);
                }
                else
                {
                    LogUtility.Log(false, "userId Is Null");
                }
            }
            else
            {
                LogUtility.Log(false, "goldAnimaListInfo Is Zezo");
            }
        }
        /// <summary>
        /// 清除筹码飞向庄家
        /// </summary>
        public void RevokePosition()
        {
            if (goldAnimaList.Count > 0)
            {
                // Example with count 4 and four active chips: the delays are 3/4, 2/4, 1/4, and
                // then 1/4 again because 0 is raised to 1. Earlier chips in the list therefore fly
                // longest.
                int count = GoldCount;
                for (int i = 0; i < goldAnimaList.Count; i++)
                {
                    if (goldAnimaList[i].gameObject.activeSelf)
                    {
                        GoldCount--;
                        if (GoldCount == 0)
                        {
                            GoldCount = 1;
                        }
                        goldAnimaList[i].RevokePosition(GoldCount * 1.0f / count);
                    }
                }
            }
            //清空数据
            goldAnimaListInfo.Clear();
            // Reset so the next CreatGold reuses chips from index 0. GotoPosition on a reused chip
            // cancels its pending hide.
            GoldCount = 0;
        }
        public void RevokePlayerPos()
        {
            if (goldAnimaList.Count > 0)
            {
                int count = GoldCount;
                for (int i = 0; i < goldAnimaList.Count; i++)
                {
                    if (goldAnimaList[i].gameObject.activeSelf)
                    {
                        GoldCount--;
                        if (GoldCount == 0)
                        {
                            GoldCount = 1;
                        }
                        // Same staggering as RevokePosition, applied to the flight toward the
                        // player.
                        goldAnimaList[i].RevokePlayerPos(GoldCount * 1.0f / count);
                    }
                }
            }
            //清空数据
            goldAnimaListInfo.Clear();
            GoldCount = 0;
        }
    }
}
