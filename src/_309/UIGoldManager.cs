/*
 * Pools UIGoldAnima chips and groups them by user id. GoldCount is the number of chips in use at
 * the front of goldAnimaList. CreatGold reuses the chip at that position or builds a new one, then
 * records it under the user id. RemoveGold hides one user's chips and moves them to the back of
 * the list. The two Revoke methods send every active chip toward the banker or the players with
 * staggered durations and reset the count. Each chip then deactivates itself when its tween ends.
 */
using Common;
using System.Collections.Generic;
using UnityEngine;

namespace _309
{
    public class UIGoldManager : MonoBehaviour
    {
        int GoldCount = 0;
        List<UIGoldAnima> goldAnimaList = new List<UIGoldAnima>();
        Dictionary<int, List<UIGoldAnima>> goldAnimaListInfo = new Dictionary<int, List<UIGoldAnima>>();

        /// <summary>
        /// 生成金币
        /// </summary>
        /// <param name="userId">userId==用户Id==-1为庄家的金币</param>
        /// <param name="GoldItemParent">存放金币的parent</param>
        /// <param name="money">生成筹码的面值:1-5</param>
        /// <param name="checkIndex">生成筹码的图标</param>
        /// <param name="IconBetNum">投注的字符样式</param>
        /// <param name="IconBetSprite">投注的字符样式</param>
        public UIGoldAnima CreatGold(int userId, GameObject GoldItemParent, string money, int checkIndex, UISprite IconBetNum, UISprite IconBetSprite)
        {
            UIGoldAnima newGold;
            // Slots below GoldCount are in use, so slot GoldCount is the next one to reuse. A new
            // chip is built only when the list ends there.
            if (GoldCount < goldAnimaList.Count)
            {
                goldAnimaList[GoldCount].gameObject.SetActive(true);
                goldAnimaList[GoldCount].gameObject.name = "GoldItem" + GoldCount;
                newGold = goldAnimaList[GoldCount];
                // GoldCount is passed as the count, so each chip's depth (90 + count % 300) is one
                // above the previous chip's.
                newGold.ReSetData(money, checkIndex, GoldCount);
            }
            else
            {
                GameObject obj = new GameObject("GoldItem" + GoldCount);
                UICommonHelp.SetParent(GoldItemParent, obj);
                obj.transform.localScale = new Vector3(0.5f, 0.5f, 1f);
                newGold = obj.AddComponent<UIGoldAnima>();
                goldAnimaList.Add(newGold);
                newGold.CreatChouMa(money, checkIndex, GoldCount, IconBetNum, IconBetSprite);

            }
            GoldCount++;

            if (goldAnimaListInfo.ContainsKey(userId))
            {
                goldAnimaListInfo[userId].Add(newGold);
            }
            else
            {
                List<UIGoldAnima> lsUIGoldAnima = new List<UIGoldAnima>();
                lsUIGoldAnima.Add(newGold);
                goldAnimaListInfo[userId] = lsUIGoldAnima;
            }
            return newGold;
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
                        // Moving the removed chips to the end keeps the chips still in use at the
                        // front. For [A,B,C,D] with GoldCount 3, where A belongs to the user, the
                        // result is [B,C,D,A] with GoldCount 2, and D is reused next.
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
        public void RevokePosition()
        {
            if (goldAnimaList.Count > 0)//重置状态
            {
                int oldGoldCount = GoldCount;
                for (int i = 0; i < goldAnimaList.Count; i++)
                {
                    if (goldAnimaList[i].gameObject.activeSelf)
                    {
                        GoldCount--;
                        if (GoldCount == 0)
                        {
                            GoldCount = 1;
                        }
                        // The ratio is added to the chip's own 0.2 base. With 4 active chips,
                        // GoldCount steps 3,2,1,1 (0 is clamped to 1), giving 0.75, 0.5, 0.25 and
                        // 0.25. Earlier chips in the list therefore travel longer, and the last
                        // two get the same 0.25.
                        goldAnimaList[i].RevokePosition(GoldCount*1f/ oldGoldCount);
                    }
                }
            }
            // Only the grouping is cleared here. The chips stay in goldAnimaList, and each hides
            // itself through HideGold after its tween.
            goldAnimaListInfo.Clear();
            GoldCount = 0;
        }
        public void RevokePlayerPos()
        {
            if (goldAnimaList.Count > 0)//重置状态
            {
                int oldGoldCount = GoldCount;
                for (int i = 0; i < goldAnimaList.Count; i++)
                {
                    if (goldAnimaList[i].gameObject.activeSelf)
                    {
                        GoldCount--;
                        if (GoldCount == 0)
                        {
                            GoldCount = 1;
                        }
                        // Same staggering as RevokePosition, but each chip's own base is 0.3 and
                        // it moves toward the player position stored by AllotGoldOne.
                        goldAnimaList[i].RevokePlayerPos(GoldCount * 1f / oldGoldCount);
                    }
                }
            }
            goldAnimaListInfo.Clear();
            GoldCount = 0;
        }

    }


}
