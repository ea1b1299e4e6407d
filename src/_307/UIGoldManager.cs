/*
 * Pools UIGoldAnima tokens for all bets and tracks which user placed each one. goldAnimaList holds
 * every token ever made, and its first GoldCount entries are in use. CreatGold reuses the entry at
 * GoldCount or creates a new one, and RemoveGold moves a user's tokens past that boundary. The two
 * revoke methods send every active token away and HideAllGoldList stops them, and each of the
 * three resets the pool to empty.
 */
using UnityEngine;
using System.Collections.Generic;

namespace _307
{
	public class UIGoldManager : MonoBehaviour
	{
		private List<UIGoldAnima> goldAnimaList = new List<UIGoldAnima>();
		private Dictionary<int, List<UIGoldAnima>> goldAnimaListInfo = new Dictionary<int, List<UIGoldAnima>>();
	    private int GoldCount = 0;
		/// <summary>
		/// 创建筹码
		/// </summary>
		public UIGoldAnima CreatGold(int userId, GameObject GoldItemParent,string money,int checkIndex,UISprite IconBetNum,UISprite IconBetSprite)
		{
			UIGoldAnima goldItem = null;
			// Reused tokens only get new text and depth through ReSetData, while new ones are
			// built at half scale through CreatChouMa; GoldCount also serves as the depth counter.
			if (GoldCount < goldAnimaList.Count) {
				goldAnimaList [GoldCount].gameObject.SetActive (true);
				goldAnimaList [GoldCount].gameObject.name = "GoldItem" + GoldCount;
				goldItem = goldAnimaList [GoldCount];
				goldItem.ReSetData (money, checkIndex, GoldCount);
			} else {
				GameObject Item = new GameObject ("GoldItem" + GoldCount);
				Common.UICommonHelp.SetParent (GoldItemParent, Item);
				Item.transform.localScale = new Vector3 (0.5f, 0.5f, 1);
				goldItem = Item.AddComponent<UIGoldAnima> ();
				goldAnimaList.Add (goldItem);
				goldItem.CreatChouMa (money, checkIndex, GoldCount, IconBetNum, IconBetSprite);
			}
			GoldCount++;
			if (goldAnimaListInfo.ContainsKey (userId)) {
				goldAnimaListInfo [userId].Add (goldItem);
			} else {
				List<UIGoldAnima> Gold = new List<UIGoldAnima> ();
				Gold.Add (goldItem);
				goldAnimaListInfo [userId] = Gold;
			}
			return goldItem;			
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
                        // Removing and re-adding moves each freed token to the end of the list:
                        // with [A,B,C,D], GoldCount 4 and user tokens [B], the list becomes
                        // [A,C,D,B] and GoldCount 3, so the next CreatGold reuses B.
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
		/// 筹码飞回座位
		/// </summary>
		public void RevokePosition()
		{
			if (goldAnimaList.Count > 0)
			{
				// Each active token gets time GoldCount/Count after the decrement, with GoldCount
				// held at 1 or more: four active tokens get 0.75, 0.5, 0.25 and 0.25, so tokens
				// earlier in the list fly longer.
				int Count = GoldCount;
				for (int i = 0; i < goldAnimaList.Count; i++)
				{
					if (goldAnimaList [i].gameObject.activeSelf) {
						GoldCount--;
						if (GoldCount == 0) {
							GoldCount = 1;
						}
						goldAnimaList [i].RevokePosition (GoldCount * 1f / Count);	
					}
				}
			}
			// The pool counts as empty at once, while the tokens are still flying toward their
			// hide.
			goldAnimaListInfo.Clear ();
			GoldCount = 0;
		}

		//筹码飞回玩家头像处
		public void RevokePlayerPos()
		{
			if (goldAnimaList.Count > 0) {

				int Count = GoldCount;
				for (int i = 0; i < goldAnimaList.Count; i++) {
					if (goldAnimaList [i].gameObject.activeSelf) {
						GoldCount--;
						if (GoldCount == 0) {
							GoldCount = 1;
						}
						goldAnimaList [i].RevokePlayerPos (GoldCount * 1f / Count);	
					}
				}
			}
			goldAnimaListInfo.Clear ();
			GoldCount = 0;
		}

		//清除
		public void HideAllGoldList()
		{
			if (goldAnimaList.Count > 0)
			{
				for (int i = 0; i < goldAnimaList.Count; i++)
				{
					goldAnimaList[i].StopMovePos();
					goldAnimaList[i].gameObject.SetActive(false);
				}
			}
			goldAnimaListInfo.Clear();
			GoldCount = 0;
		}
	}
}
