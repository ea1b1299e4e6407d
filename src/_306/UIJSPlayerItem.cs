/*
 * Fills one result-ranking row. Init looks up the name, score and rank labels and the rank icon by
 * child name, and ReSetInstance writes a player's rank, nickname and formatted money into
 * whichever of them were found.
 */
using UnityEngine;
using Common;
namespace _306
{
    public class UIJSPlayerItem : MonoBehaviour
    {
        UILabel PlayerName;
        UILabel PlayerSoure;
        UILabel LbRankCount;
        UISprite IconRank;
        public void Init()
        {
            PlayerName = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "Label_Name");
            PlayerSoure = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "Label_Score");
            LbRankCount = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "Label_Rank");
            IconRank = UICommonHelp.FindChildByName<UISprite>(transform.gameObject, "Icon_Rank");        //图标
        }

        public void ReSetInstance(int rankCount,string nickName, long money)
        {

            if (IconRank)
            {
                // rankCount is zero-based: 0 to 2 show "UI_JS_Rank1" to "UI_JS_Rank3", and every
                // other rank shows the shared "UI_JS_Rank0". The rank label shows rankCount + 1.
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
                LbRankCount.text = (rankCount + 1).ToString();
            if (PlayerName)
                PlayerName.text = nickName;
            if (PlayerSoure)
                PlayerSoure.text = GameBase.ParseValue(money, false);
        }

    }
}
