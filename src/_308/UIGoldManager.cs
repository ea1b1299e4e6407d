/*
 * Pools UIGoldAnima chips and records which user each chip belongs to. The first GoldCount entries
 * of goldAnimaList are the chips in use. CreatGold hands out the entry at GoldCount, reusing or
 * creating it, and RemoveGold moves one user's chips to the end of the list. The two revoke
 * methods fly every active chip away with staggered durations and then reset the count, so the
 * whole pool is reused from the start next time.
 */
using UnityEngine;
using System.Collections.Generic;

namespace _308
{
    public class UIGoldManager : MonoBehaviour
    {

        List<UIGoldAnima> goldAnimaList = new List<UIGoldAnima>();
        /// <summary>
        /// Maps a user id to the chips created for that user since the last revoke or removal.
        /// </summary>
        Dictionary<int, List<UIGoldAnima>> goldAnimaListInfo = new Dictionary<int, List<UIGoldAnima>>();
        /// <summary>
        /// Number of pooled chips in use. It is also the index of the next chip to hand out.
        /// </summary>
        int GoldCount = 0;



        public UIGoldAnima CreatGold(int userId, GameObject GoldItemParent, string money, int checkIndex, UISprite IconBetNum, UISprite IconBetSprite)
        {
            UIGoldAnima goldAnima;
            // A chip at index GoldCount already exists, so it is reactivated and refilled with
            // ReSetData. It is not built again.
            if (GoldCount < goldAnimaList.Count)
            {
                goldAnimaList[GoldCount].gameObject.SetActive(true);
                goldAnimaList[GoldCount].gameObject.name = "GoldItem" + GoldCount;
                goldAnima = goldAnimaList[GoldCount];
                //复用
                goldAnima.ReSetData(money, checkIndex, GoldCount);
            }
            else
            {
                GameObject goldObj = new GameObject("GoldItem" + GoldCount);
                Common.UICommonHelp.SetParent(GoldItemParent, goldObj);
                // New chips are drawn at half scale under the given parent.
                goldObj.transform.localScale = new Vector3(0.5f, 0.5f, 1f);
                goldAnima = goldObj.AddComponent<UIGoldAnima>();
                goldAnimaList.Add(goldAnima);
                // The pool index is passed as the depth offset, so later chips draw on top.
                goldAnima.CreatChouMa(money, checkIndex, GoldCount, IconBetNum, IconBetSprite);
            }
            GoldCount++;
            if (goldAnimaListInfo.ContainsKey(userId))
            {
                goldAnimaListInfo[userId].Add(goldAnima);
            }
            else
            {
                List<UIGoldAnima> goldAnimaInfo = new List<UIGoldAnima>();
                goldAnimaInfo.Add(goldAnima);
                goldAnimaListInfo[userId] = goldAnimaInfo;
            }
            return goldAnima;
        }

        public void RemoveGold(int userId)
        {
            if (goldAnimaListInfo.ContainsKey(userId))
            {
                if (goldAnimaListInfo.Count > 0)
                {
                    for (int i = 0; i < goldAnimaListInfo[userId].Count; i++)
                    {
                        goldAnimaListInfo[userId][i].gameObject.SetActive(false);
                        // Removing a chip and appending it again moves it to the end of the list.
                        // Chips still in use then shift down to the front, which keeps the first
                        // GoldCount entries in use.
                        goldAnimaList.Remove(goldAnimaListInfo[userId][i]);
                        goldAnimaList.Add(goldAnimaListInfo[userId][i]);
                    }
                    GoldCount -= goldAnimaListInfo[userId].Count;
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

        public void RevokePosition()
        {

            if (goldAnimaList.Count > 0)
            {
                // Count is the number in use before the loop. The decreasing GoldCount gives each
                // active chip a fraction of the delay. With Count 4 the fractions are 3/4, 2/4 and
                // 1/4, and the fourth chip is held at 1/4 because a 0 is raised to 1. Chips
                // earlier in the list fly longer.
                int Count = GoldCount;
                for (int i = 0; i < goldAnimaList.Count; i++)
                {
                    if (goldAnimaList[i].gameObject.activeSelf)
                    {
                        GoldCount--;
                        if (GoldCount == 0)
                        {
                            GoldCount = 1;
                        }
                        goldAnimaList[i].RevokePosition(GoldCount * 1.0f / Count);
                    }
                }
            }
            // The pool is marked empty right away, while the chips are still flying. Each chip
            // deactivates itself when its HideGold finishes.
            goldAnimaListInfo.Clear();
            GoldCount = 0;
        }

        public void RevokePlayerPos()
        {

            if (goldAnimaList.Count > 0)
            {
                // Staggers the durations in the same way as RevokePosition, but sends the chips to
                // their recorded player positions.
                int Count = GoldCount;
                for (int i = 0; i < goldAnimaList.Count; i++)
                {
                    if (goldAnimaList[i].gameObject.activeSelf)
                    {
                        GoldCount--;
                        if (GoldCount == 0)
                        {
                            GoldCount = 1;
                        }
                        goldAnimaList[i].RevokePlayerPos(GoldCount * 1.0f / Count);
                    }
                }
            }
            goldAnimaListInfo.Clear();
            GoldCount = 0;
        }

    }

}
