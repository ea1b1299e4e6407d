/*
 * One row of the result history, with eight tile sprites, four hand-type sprites and win markers
 * for positions 1 to 3. Awake finds them by numbered child names. ReSet fills them from a
 * PrizeItem and decides each marker with BetterBig against the banker position.
 */
using Common;
using UnityEngine;

namespace landeria
{
    public class UIRecordIterm : MonoBehaviour
    {

        GameObject GoFirstRay;
        UISprite[] IconCard = new UISprite[8];//麻将牌（Icon）
        UISprite[] IconCardType = new UISprite[4];//麻将牌型（Icon）
        GameObject[] IconWinOrLose = new GameObject[4];//开奖结果图标
        void Awake()
        {
            GoFirstRay = UICommonHelp.FindChildByName(transform.gameObject,"IsFirst_Ray").gameObject;
            for (int i = 0; i < IconCard.Length; i++)
            {
                IconCard[i] = UICommonHelp.FindChildByName<UISprite>(transform.gameObject, "Icon_Card_Target" + i);
            }
            for (int i = 0; i < IconCardType.Length; i++)
            {
                IconCardType[i] = UICommonHelp.FindChildByName<UISprite>(transform.gameObject, "Icon_PaiXing_" + i);
                IconWinOrLose[i] = UICommonHelp.FindChildByName(transform.gameObject, "Icon_WinOrLose_" + i).gameObject;
            }
        }

        public void ReSet(PrizeItem prizeItem,bool bFirst)
        {
            // Only the row that UIRecord marks as the last entry shows this object.
            GoFirstRay.SetActive(bFirst);
            for (int i = 0; i < IconCard.Length; i++)
            {
                // MaJiangPoint must hold at least eight entries, one per tile sprite.
                IconCard[i].spriteName = "Ico_Game_" + prizeItem.MaJiangPoint[i];
            }

            for (int i = 0; i < IconCardType.Length; i++)
            {
                // Any point above 100 uses the LD_200 sprite; for example, 101 gives LD_200 and 7
                // gives LD_7.
                if (i == 0)
                    IconCardType[i].spriteName = "LD_" + (prizeItem.ZhuangPoint > 100 ? 200 : prizeItem.ZhuangPoint);
                else if (i == 1)
                    IconCardType[i].spriteName = "LD_" + (prizeItem.ShangPoint > 100 ? 200 : prizeItem.ShangPoint);
                else if (i == 2)
                    IconCardType[i].spriteName = "LD_" + (prizeItem.ZhongPoint > 100 ? 200 : prizeItem.ZhongPoint);
                else if (i == 3)
                    IconCardType[i].spriteName = "LD_" + (prizeItem.XiaPoint > 100 ? 200 : prizeItem.XiaPoint);
            }
            int dianShu1 = Max(prizeItem.MaJiangPoint[0], prizeItem.MaJiangPoint[1]);
            // Each marker is shown only when that position beats the banker; a tie and a loss both
            // hide it.
            IconWinOrLose[1].SetActive(BetterBig(prizeItem.ZhuangPoint, prizeItem.ShangPoint, dianShu1, Max(prizeItem.MaJiangPoint[2], prizeItem.MaJiangPoint[3])));
            IconWinOrLose[2].SetActive(BetterBig(prizeItem.ZhuangPoint, prizeItem.ZhongPoint, dianShu1, Max(prizeItem.MaJiangPoint[4], prizeItem.MaJiangPoint[5])));
            IconWinOrLose[3].SetActive(BetterBig(prizeItem.ZhuangPoint, prizeItem.XiaPoint, dianShu1, Max(prizeItem.MaJiangPoint[6], prizeItem.MaJiangPoint[7])));

        }
        /// <summary> cardType2 是否大于 cardType1 </summary>
        public bool BetterBig(int cardType1, int cardType2, int a1, int a2)
        {
            // A higher cardType2 gives true. With equal types, only type 0 compares a2 with a1, so
            // 0,0,5,7 gives true while 0,0,7,7 and 3,3,9,1 give false.
            bool isLoseWin = false;
            if (cardType1 == cardType2)
            {
                if (cardType1 == 0 && a2 > a1)//打和牛有点数比较
                {
                    isLoseWin = true;
                }
            }
            else if (cardType2 > cardType1)
            {
                isLoseWin = true;
            }
            return isLoseWin;
        }
        /// <summary>
        /// Returns the larger byte as int, so the tile tiebreak uses the higher of the two tiles.
        /// </summary>
        public int Max(byte a, byte b)
        {
            if (a < b)
            {
                return b;
            }
            return a;
        }
    }
}
