/*
 * Moves a plane model in a straight line. SetMovePoint takes the direction from the first two
 * FishPoint entries and the speed from the first, scales it by ResolutionHeightHalf, turns the
 * model about Z to face the direction and schedules destruction after 120 s. Update then adds that
 * velocity each frame. SetMovePoint needs at least two points.
 */
using System.Collections.Generic;
using UnityEngine;

namespace _205
{
    public class FishPlaneModelMove : MonoBehaviour
    {
        protected Vector3 MoveDirection;
        protected float MoveSpeed;
        protected float _speedRate;
        void Start()
        {
        }
        void Update()
        {
            transform.localPosition += (Time.deltaTime * MoveSpeed * MoveDirection * _speedRate);
        }
        public void SetMovePoint(List<FishPoint> FishPointList)
        {
            MoveDirection = (FishPointList[1].MovePoint - FishPointList[0].MovePoint).normalized;
            MoveSpeed = FishPointList[0].MoveSpeed;
            float angle = GetFishRotateAngle(MoveDirection, GameUIManager.Instance.Parent_FirstUI);
            transform.localEulerAngles = new Vector3(0, 0, angle);
            _speedRate = GameManager.Instance.ResolutionHeightHalf;
            Destroy(this.gameObject, 120f);
        }
        private float GetFishRotateAngle(Vector3 moveDirection, Transform parentTrans)
        {
            float angle = Vector3.Angle(moveDirection, parentTrans.InverseTransformDirection(Vector3.right));
            // Example: heading straight down gives 90° from right and 0° from down, so the Z angle
            // becomes -90.
            float angle2 = Vector3.Angle(moveDirection, parentTrans.InverseTransformDirection(Vector3.down));
            if (angle2 < 90)
            {
                angle = -angle;
            }
            return angle;
        }
    }
}
