/*
 * Carries one special-prize result to UISprizeResult.ShowSprize: the prize kind, up to four car
 * types, the banker/tie/player outcome and the player's net score.
 */
using Common;
using UnityEngine;

namespace _301
{
    public class SprizeResult
    {
        public int PrizeSpecial;
        public CAR_TYPE type1;  // CAR2
        public CAR_TYPE type2;  // CAR3
        public CAR_TYPE type3;  // CAR4
        public CAR_TYPE type4;  // CAR5

        public int BetCar1;
        public int BetCar2;
        public int BetCar3; 
        public int BetCar4; 
        public RRP_TYPE rrp;
        public int BetRRp;      // 和庄闲
        public long PlayerScore;
    }
}
