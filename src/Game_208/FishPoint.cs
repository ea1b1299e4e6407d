/*
 * Plain field-only data holders: a path point with speed and pause, and two positions with a long.
 */
namespace Game_208
{
    public class FishPoint
    {
        public UnityEngine.Vector3 MovePoint;
        public float MoveSpeed;
        public float StopTime;
    }

    public class MoneyPoint
    {
        public UnityEngine.Vector3 FishPos;
        public UnityEngine.Vector3 TargetPos;
        public long FishBeilv;
    }
}
