/*
 * Spins a group of fish that are children of this object, then sends them off. InitData stores the
 * timing, speed and axis and arms Update, which rotates the object each frame and counts
 * RotateTime down. When the count reaches zero, a coroutine moves each living fish under the
 * shared fish parent and gives it a two-point straight path along the direction it faces. The
 * coroutine then destroys this object half a second later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
/// <summary>
/// 文件名： RoundFishControl.cs
/// 文件描述：控制全体鱼旋转的脚本
/// </summary>
namespace _203
{
    public class RoundFishControl : MonoBehaviour
    {
        /// <summary>
        /// 旋转的时间
        /// </summary>
        public float RotateTime;
        /// <summary>
        /// 旋转的速度
        /// </summary>
        public float RotateSpeed;
        /// <summary>
        /// 散开的速度
        /// </summary>
        public float LeaveSpeed;
        /// <summary>
        /// 旋转方向
        /// </summary>
        public Vector3 RotateDirection;
        /// <summary>
        /// 开始移动标志
        /// </summary>
        public bool CanStartMove;

        private Transform MyTransform;
        /// <summary>
        /// 这个集合中鱼的父节点为当前对象，用于批量旋转
        /// </summary>
        public List<Fish> MyFishList = new List<Fish>();

        void Start()
        {
        }

        /// <summary>
        /// 初始化数据
        /// </summary>
        /// <param name="rotateTime">旋转时间</param>
        /// <param name="rotateSpeed">旋转速度</param>
        /// <param name="leaveSpeed">离开速度</param>
        /// <param name="rotateDirection">旋转方向</param>
        public void InitData(float rotateTime, float rotateSpeed, float leaveSpeed, Vector3 rotateDirection)
        {
            RotateTime = rotateTime;
            RotateSpeed = rotateSpeed;
            LeaveSpeed = leaveSpeed;
            RotateDirection = rotateDirection;
            MyTransform = transform;
            CanStartMove = true;
        }
        void Update()
        {
            // RotateTime is reduced in this same block, so the coroutine starts on one frame only:
            // the first frame that takes it to zero or below. A rotateTime of zero or less skips
            // both the rotation and the release.
            if (CanStartMove && RotateTime > 0)
            {
                // Each second the object turns by RotateDirection times RotateSpeed, in degrees.
                // For example, a direction of (0,0,1) with a speed of 30 turns it 30 degrees a
                // second around Z.
                MyTransform.Rotate(RotateDirection * Time.deltaTime * RotateSpeed);
                RotateTime -= Time.deltaTime;
                if (RotateTime <= 0)
                {
                    // 指定鱼执行分散
                    StartCoroutine(ChangeFishParent());
                }
            }
        }

        /// <summary>
        /// 改变鱼的父节点
        /// </summary>
        IEnumerator ChangeFishParent()
        {
            for (int i = 0; i < MyFishList.Count; i++)
            {
                Fish fish = MyFishList[i];
                if (fish == null)
                    continue;
                if (fish.IsDead)
                {
                    continue;
                }
                fish.transform.parent = GameUIManager.Instance.Parent_Fish;
                List<FishPoint> fishPointList = new List<FishPoint>();
                FishPoint fishPoint1 = new FishPoint();
                fishPoint1.MovePoint = fish.transform.localPosition;
                fishPoint1.MoveSpeed = LeaveSpeed;
                FishPoint fishPoint2 = new FishPoint();
                fishPoint2.MoveSpeed = LeaveSpeed;
                // The fish's world forward direction is expressed in the space of this object's
                // parent. The second path point lies 10 units along that direction from the fish's
                // new local position, and both points use LeaveSpeed.
                Vector3 forwordDirct = MyTransform.parent.InverseTransformDirection(fish.transform.TransformDirection(Vector3.forward));
                fishPoint2.MovePoint = fish.transform.localPosition + forwordDirct * 10;
                fishPointList.Add(fishPoint1);
                fishPointList.Add(fishPoint2);
                fish.FishPointList = fishPointList;
                fish.InitMoveData();
            }
            yield return new WaitForSeconds(0.5f);
            Destroy(this.gameObject);
        }
    }
}
