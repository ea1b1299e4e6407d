/*
 * A fish whose waypoints each carry a position index on a ring from 0 to 7, filled through
 * AddPosIndex or AddPosIndexList before InitMoveData. A step to a lower index flips the fish's
 * facing while it keeps travelling along the true heading. At the final point it stops for good,
 * and each new segment resets its speed multiplier.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Game_208
{
    /// <summary>
    /// 22号鱼进行移动
    /// </summary>
    public class Fish22Move : Fish
    {
        private bool _isReverseDirect;
        private List<int> _posIndexList = new List<int>();
        protected override void SetMoveData()
        {
            base.SetMoveData();
            _isReverseDirect = false;
            // Indices wrap around: 0 to 7 and 1 to 0 count as reversed, while 7 to 0 and 6 to 7
            // count as forward; any other drop, such as 5 to 3, reverses.
            if (_posIndexList[PointIndex] == 7)
            {
                if (_posIndexList[PointIndex - 1] == 0)
                {
                    _isReverseDirect = true;
                }
            }
            else if (_posIndexList[PointIndex] == 0)
            {
                if (_posIndexList[PointIndex - 1] == 1)
                {
                    _isReverseDirect = true;
                }
            }
            else if (_posIndexList[PointIndex] < _posIndexList[PointIndex - 1])
            {
                _isReverseDirect = true;
            }
        }
        protected override void Move()
        {
            float newMagnitude = (this.MyTransform.localPosition - FishPointList[PointIndex].MovePoint).sqrMagnitude;
            // Unlike the base class, a distance that shrinks by less than 0.01 already counts as
            // reaching the point, and the last point is handled separately.
            if (OldMagnitude - newMagnitude < 0.01)
            {
                if (PointIndex < FishPointList.Count - 1)
                {
                    SetMoveData();
                    // A speed change made through ChangeSpeedRate lasts only until the next
                    // segment.
                    _speedChangeRate = 1;
                }
                else
                {
                    // A very long stop time makes Update stop calling Move, so the fish halts at
                    // the final point.
                    _stopTime = 100000;
                }
            }
            else
            {
                OldMagnitude = newMagnitude;
            }
            Vector3 moveDirection = MoveDirection;
            // Only the facing is flipped; the position below still advances along MoveDirection.
            if (_isReverseDirect)
            {
                moveDirection.x = -MoveDirection.x;
                moveDirection.y = -MoveDirection.y;

            }
            //旋转问题
            Vector3 targetDirection = Vector3.Lerp(this.MyTransform.TransformDirection(Vector3.forward), moveDirection, Time.deltaTime * 4f);
            float angle = GetFishRotateAngle(targetDirection, GameUIManager.Instance.Parent_FirstUI);
            this.MyTransform.localEulerAngles = new Vector3(angle, 90, 0);
            this.MyTransform.localPosition += Time.deltaTime * MoveSpeed * MoveDirection * _speedRate * _speedChangeRate;
        }
        /// <summary>
        /// 添加点位1
        /// </summary>
        public void AddPosIndex(int posIndex)
        {
            _posIndexList.Add(posIndex);
        }
        /// <summary>
        /// 添加点位2
        /// </summary>
        public void AddPosIndexList(List<int> posIndexList)
        {
            // Stores the caller's list instance itself instead of a copy.
            _posIndexList = posIndexList;
        }
    }
}
