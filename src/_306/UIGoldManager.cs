/*
 * Pools UIGoldAnima chips and groups them by user id. goldAnimaList holds every chip ever made,
 * and the first GoldCount entries are treated as in use, so CreatGold reuses the entry at
 * GoldCount before making a new one. RemoveGold hides one user's chips and moves them behind the
 * rest. RevokePosition and RevokePlayerPos send every active chip away with staggered times and
 * reset GoldCount to 0, which makes the whole list reusable.
 */
using UnityEngine;
using System.Collections.Generic;
using Common;
namespace _306
{
    public class UIGoldManager : MonoBehaviour
    {
        int GoldCount;
        List<UIGoldAnima> goldAnimaList = new List<UIGoldAnima>();
        Dictionary<int, List<UIGoldAnima>> goldAnimaListInfo = new Dictionary<int, List<UIGoldAnima>>();

        //生成 筹码
        public UIGoldAnima CreatGold(int userId, GameObject GoldItemParent, string money, int checkIndex, UISprite IconBetNum, UISprite IconBetSprite)
        {
            UIGoldAnima goldAnima;
            // A reused chip keeps the parent and atlases it was built with. GoldItemParent,
            // IconBetNum and IconBetSprite only apply to new chips.
            if (GoldCount < goldAnimaList.Count)
            {
                goldAnimaList[GoldCount].gameObject.SetActive(true);
                goldAnimaList[GoldCount].gameObject.name = "GoldItem" + GoldCount;
                goldAnima = goldAnimaList[GoldCount];
                goldAnima.ReSetData(money, checkIndex, GoldCount);
            }
            else
            {

                GameObject goRecord = new GameObject("GoldItem" + GoldCount);
                UICommonHelp.SetParent(GoldItemParent, goRecord);
                // New chips are drawn at half size.
                goRecord.transform.localScale = new Vector3(0.5f, 0.5f, 1);
                goldAnima = goRecord.AddComponent<UIGoldAnima>();
                goldAnimaList.Add(goldAnima);
                // GoldCount is passed as the count that sets the chip's sprite depth, so each new
                // chip draws above the ones before it.
                goldAnima.CreatChouMa(money, checkIndex, GoldCount, IconBetNum, IconBetSprite);
            }
            GoldCount++;

            if (goldAnimaListInfo.ContainsKey(userId))
            {
                goldAnimaListInfo[userId].Add(goldAnima);
            }
            else
            {
                List<UIGoldAnima> ienum = new List<UIGoldAnima>();
                ienum.Add(goldAnima);
                goldAnimaListInfo[userId] = ienum;
            }

            return goldAnima;
        }

        /// <summary>
        /// 移除某用户筹码
        /// </summary>
        /// <param name="userId"></param>
        public void RemoveGold(int userId)
        {
            if (goldAnimaListInfo.ContainsKey(userId))
            {
                if (goldAnimaListInfo.Count > 0)
                {
                    // Removing and then re-adding moves each chip to the end of the list. With [A,
                    // B, C, D], GoldCount 4 and B owned by this user, the list becomes [A, C, D,
                    // B] and GoldCount becomes 3, so the next CreatGold reuses B.
                    for (int i = 0; i < goldAnimaListInfo[userId].Count; i++)
                    {
                        goldAnimaListInfo[userId][i].gameObject.SetActive(false);
                        goldAnimaList.Remove(goldAnimaListInfo[userId][i]);
                        goldAnimaList.Add(goldAnimaListInfo[userId][i]);
                    }
                    // The user's chips are hidden, moved to the end of goldAnimaList for reuse,
                    // and the count drops by that many.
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
                // After GoldCount drops, each active chip in list order gets GoldCount /
                // tolastCount extra seconds, never below 1 / tolastCount. With four active chips
                // the extras are 0.75, 0.5, 0.25 and 0.25, so earlier chips travel longer.
                int tolastCount = GoldCount;
                for (int i = 0; i < goldAnimaList.Count; i++)
                {
                    if (goldAnimaList[i].gameObject.activeSelf)
                    {
                        GoldCount--;
                        if (GoldCount == 0)
                            GoldCount = 1;
                        goldAnimaList[i].RevokePosition(GoldCount * 1.0f / tolastCount);
                    }
                }
            }


            // Chips are still moving when the count resets; each one deactivates itself when its
            // tween ends.
            goldAnimaListInfo.Clear();
            GoldCount = 0;
        }

        public void RevokePlayerPos()
        {
            if (goldAnimaList.Count > 0)
            {
                // Uses the same staggering as RevokePosition, but UIGoldAnima adds 0.3 seconds
                // instead of 0.2.
                int tolastCount = GoldCount;
                for (int i = 0; i < goldAnimaList.Count; i++)
                {
                    if (goldAnimaList[i].gameObject.activeSelf)
                    {
                        GoldCount--;
                        if (GoldCount == 0)
                            GoldCount = 1;
                        goldAnimaList[i].RevokePlayerPos(GoldCount * 1.0f / tolastCount);
                    }
                }
            }

            goldAnimaListInfo.Clear();

            GoldCount = 0;
        }
    }
}
