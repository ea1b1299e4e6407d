/*
 * One row of a ranking list. Init finds the name, score and rank labels and the rank icon among
 * the children. ReSetInstance fills them for a zero-based rank and skips any child that was not
 * found.
 */
using Common;
using UnityEngine;

namespace _309
{
    public class UIJSPlayerItem : MonoBehaviour
    {
        UILabel PlayerName;         //玩家名称
        UILabel PlayerSoure;        //玩家积分
        UILabel LbRankCount;        //排名数字
        UISprite IconRank;          //奖杯图标

        public void Init()
        {
            PlayerName = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "Label_Name");
            PlayerSoure = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "Label_Score");
            LbRankCount = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "Label_Rank");
            IconRank = UICommonHelp.FindChildByName<UISprite>(transform.gameObject, "Icon_Rank");
        }

        public void ReSetInstance(int rankCount, string nickName, long money)
        {
            if (IconRank)
            {
                // Ranks 0 to 2 get "UI_JS_Rank1" to "UI_JS_Rank3", and every later rank gets
                // "UI_JS_Rank0". For example, rankCount 1 gives "UI_JS_Rank2" and the label "2".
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
                LbRankCount.text = (rankCount + 1).ToString();
            }
            if (PlayerName)
            {
                PlayerName.text = nickName;
            }
            if (PlayerSoure)
            {
                // The score text is the money value as formatted by GameBase.ParseValue.
                PlayerSoure.text = GameBase.ParseValue(money);
            }
        }

    }
}
