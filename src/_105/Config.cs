/*
 * Holds per-seat layout tables as static arrays of five entries each, so one seat index picks
 * matching entries from every table: the card start position, a chip movement midpoint, a chip
 * placement rectangle and a chip spawn position.
 */
using UnityEngine;

namespace _105
{
    /// <summary>
    /// All five seats share the card start position (-60, 0). The fields are readonly references,
    /// so the arrays cannot be replaced, but their elements can still be reassigned.
    /// </summary>
    public class Config
    {
        /// <summary>
        /// 开始发牌时的位置
        /// </summary>
        public static readonly Vector2[] StartCardPosition = new Vector2[] {
                new Vector2(-60,0),
                new Vector2(-60,0),
                new Vector2(-60,0),
                new Vector2(-60,0),
                new Vector2(-60,0)
            };

        /// <summary>
        /// 托管筹码移动中间位置
        /// </summary>
        public static readonly Vector3[] GoldTargetPosition = new Vector3[] {
                new Vector3(-572,-298,  0),
                new Vector3(562,  18,  0),
                new Vector3(205, 304,  0),
                new Vector3(-332,304,  0),
                new Vector3(-562, 18,  0)
            };

        /// <summary>
        /// 初始化_筹码范围
        /// </summary>
        public static readonly Rect[] ChouMaToPosRange = {
                new Rect(-20,16,-5,5),
                new Rect(26,54,-2,13),
                new Rect(15,53,9,19),
                new Rect(-50,-13,9,19),
                new Rect(-51,-33,-1,15)
            };

        /// <summary>
        /// 初始化_筹码初始位置
        /// </summary>
        public static readonly Vector3[] InstanceChouMaPos = {
                new Vector3(-400,-400, 0),
                new Vector3( 650, -30, 0),
                new Vector3( 200, 400, 0),
                new Vector3(-200, 400, 0),
                new Vector3(-700,   0, 0)
            };
    }
}
