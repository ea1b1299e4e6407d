/*
 * Fills one ranked row with rank, name and formatted score. Init must run first to find the child
 * widgets, because ReSetInstance skips any widget that is missing.
 */
using UnityEngine;

namespace _307
{
	public class UIJSPlayerItem : MonoBehaviour
	{
		private UILabel PlayerName;
		private UILabel PlayerSoure;
		private UILabel LbRankCount;
		private UISprite IconRank;
		public void Init()
		{
			PlayerName = Common.UICommonHelp.FindChildByName<UILabel> (gameObject, "Label_Name");
			PlayerSoure = Common.UICommonHelp.FindChildByName<UILabel> (gameObject, "Label_Score"); 
			LbRankCount = Common.UICommonHelp.FindChildByName<UILabel> (gameObject, "Label_Rank");
			IconRank = Common.UICommonHelp.FindChildByName<UISprite> (gameObject, "Icon_Rank");
		}

		public void ReSetInstance(int rankCount,string nickName, long money)
		{
			if (IconRank) {
				// rankCount is zero-based: 0 shows UI_JS_Rank1 and label 1, while 3 and up all
				// share UI_JS_Rank0.
				if (rankCount < 3) {
					IconRank.spriteName = "UI_JS_Rank" + (rankCount+1);
				} else {
					IconRank.spriteName = "UI_JS_Rank0";
				}
			}
			if (LbRankCount) {
				LbRankCount.text = (rankCount + 1).ToString ();
			}
			if (PlayerName) {
				PlayerName.text = nickName;
			}
			if (PlayerSoure) {
				PlayerSoure.text = GameBase.ParseValue(money, false);
			}
		}
	}
}
