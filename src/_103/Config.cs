/*
 * Holds fixed layout tables indexed by seat, with five entries each: card start positions, the
 * area near a seat that chips fly to, and the point chips are spawned from. The rect values are
 * given in Unity's (x, y, width, height) constructor order. The arrays are readonly references,
 * but their elements can still be changed at runtime.
 */
using UnityEngine;
using Common;
using LitJson;

namespace _103
{
    public class Config
    {
        /// <summary>
        ///  每一个玩家 (0-3)的5张牌牌的起始位置
        /// </summary>
        public static readonly Vector2[] StartCardPosition = new Vector2[]{
                                            new Vector2( -128, 0),new Vector2(-72,0),
                                            new Vector2( -72, 0),new Vector2( -72, 0),
                                            new Vector2( -72, 0)};

        /// <summary>
        /// 筹码飞往某玩家组的最终位置相对于某玩家组的位置范围
        /// </summary>
        public static readonly Rect[] ChouMaToPosRange = new Rect[]{new Rect( -150, 200, -50, 50),
                                            new Rect(100, 200, -2, 13),new Rect( 50, 150, 40, 80),
                                            new Rect( -150, -50, 40, 80),new Rect( -220, -80, -50, 50)};

        /// <summary>
        /// 筹码生成的初始位置
        /// </summary>
        public static readonly Vector3[] InstanceChouMaPos = new Vector3[]{
                                                    new Vector3( -400, -400, 0),new Vector3( 650, -30, 0),
                                                    new Vector3( 200, 400, 0),new Vector3( -200, 400, 0),
                                                    new Vector3( -700, 0, 0)};
        
    }
}
