/*
 * Holds one waypoint of a fish path: position, speed and pause time.
 */
using UnityEngine;

namespace _202
{
    /// <summary>
    /// 鱼的坐标序列
    /// </summary>
    public class FishPoint
    {
        public Vector3 MovePoint;
        public float MoveSpeed;
        public float StopTime;
    }
}
