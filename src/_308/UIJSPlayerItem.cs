/*
 * Fills one row of a ranking list with a rank icon, a rank number, a nickname and a formatted
 * score. Init must run first to find the child widgets by name. ReSetInstance then sets only the
 * widgets it found, so rows without some of the children still work.
 */
using UnityEngine;

namespace _308
{
    public class UIJSPlayerItem : MonoBehaviour
    {

        UILabel PlayerName;
        UILabel PlayerSoure;
        UILabel LbRankCount;
        UISprite IconRank;

        public void Init()
        {
            PlayerName = Common.UICommonHelp.FindChildByName<UILabel>(gameObject, "Label_Name");
            PlayerSoure = Common.UICommonHelp.FindChildByName<UILabel>(gameObject, "Label_Score");
            LbRankCount = Common.UICommonHelp.FindChildByName<UILabel>(gameObject, "Label_Rank");
            IconRank = Common.UICommonHelp.FindChildByName<UISprite>(gameObject, "Icon_Rank");
        }

        public void ReSetInstance(int rankCount, string nickName, long money)
        {
            if (IconRank)
            {
                // rankCount is zero-based. Ranks 0 to 2 use "UI_JS_Rank1" to "UI_JS_Rank3", and
                // all other ranks share "UI_JS_Rank0".
                if (rankCount < 3)
                {
                    IconRank.spriteName = "UI_JS_Rank" + (rankCount + 1);
                }
                else
                {
                    IconRank.spriteName = "UI_JS_Rank0";
                }
            }

            if (LbRankCount)
            {
                // Shown one-based, so rankCount 0 displays "1".
                LbRankCount.text = (rankCount + 1).ToString();
            }

            if (PlayerName)
            {
                PlayerName.text = nickName;
            }

            if (PlayerSoure)
            {
                PlayerSoure.text = GameBase.ParseValue(money, false);
            }
        }
    }
}
