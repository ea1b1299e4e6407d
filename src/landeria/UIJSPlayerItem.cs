/*
 * One row of a ranking list. Init caches the row's child widgets, and ReSetInstance fills them
 * from a zero-based rank, a nickname and an amount.
 */
using UnityEngine;
using Common;

namespace landeria
{
    public class UIJSPlayerItem : MonoBehaviour
    {
        UILabel PlayerName;
        UILabel PlayerSoure;
        UILabel LbRankCount;
        UISprite IconRank;

        //初始化
        public void Init()
        {
            PlayerName = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "Label_Name");
            PlayerSoure = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "Label_Score");
            LbRankCount = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "Label_Rank");
            IconRank = UICommonHelp.FindChildByName<UISprite>(transform.gameObject, "Icon_Rank");
        }

        //重置数据
        public void ReSetInstance(int rankCount,string nickName,long money)
        {
            // Each widget is null-checked, so a row missing a child still fills the others.
            if (IconRank)
            {
                // Ranks 0–2 get icons 1–3 and the rest share icon 0. For example, rankCount 0
                // gives "UI_JS_Rank1" and the label "1".
                if (rankCount < 3)
                {
                    IconRank.spriteName = "UI_JS_Rank" + (rankCount + 1).ToString();
                }
                else
                {
                    IconRank.spriteName = "UI_JS_Rank0";
                }
            }
            if (LbRankCount)
            {
                LbRankCount.text = (rankCount + 1).ToString();
            }
            if (PlayerName)
            {
                PlayerName.text = nickName;
            }
            if (PlayerSoure)
            {
                // The amount is formatted by GameBase.ParseValue before display.
                PlayerSoure.text = GameBase.ParseValue(money, false);
            }
        }
    }
}
