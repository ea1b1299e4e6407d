/*
 * Moves a fish group in a straight line. SetMovePoint takes the direction from the first two path
 * points and the first point's speed, turns the object to face that way, and schedules its
 * destruction after 120 seconds. Update then shifts it each frame.
 */
using UnityEngine;
using System.Collections.Generic;
//鱼类成群出现 鱼线的模拟方向移动

namespace Game_208
{
    public class FishPlaneModelMove : MonoBehaviour
    {

        protected Vector3 MoveDirection;
        protected float MoveSpeed;
        protected float _speedRate;

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {
            //平面移动之 方向移动

            this.transform.localPosition = this.transform.localPosition + Time.deltaTime * MoveSpeed * MoveDirection * _speedRate;
        }

        //设置鱼类移动方向
        public void SetMovePoint(List<FishPoint> FishPointList)
        {
            // Needs at least two points; only the first two are used.
            MoveDirection = (FishPointList[1].MovePoint - FishPointList[0].MovePoint).normalized;
            MoveSpeed = FishPointList[0].MoveSpeed;
            float _RotateAngle = GetFishRotateAngle(MoveDirection, GameUIManager.Instance.Parent_FirstUI);
            this.transform.localEulerAngles = new Vector3(0, 0, _RotateAngle);

            // Speed is scaled by half the screen height, so travel grows with resolution. Before
            // this call nothing moves, because the direction is still zero.
            _speedRate = GameManager.Instance.ResolutionHeightHalf;

            Destroy(this.gameObject, 120);
        }

        //获取鱼反向旋转的角度[-180,180]
        private float GetFishRotateAngle(Vector3 moveDirection, Transform parentTrans)
        {
            // Negated when the direction lies within 90° of the parent's down axis, giving a
            // signed Z rotation in [-180, 180].
            float _angle = Vector3.Angle(moveDirection, parentTrans.InverseTransformDirection(Vector3.right));
            float _a = Vector3.Angle(moveDirection, parentTrans.InverseTransformDirection(Vector3.down));
            if (_a < 90)
            {
                _angle = -_angle;
            }

            return _angle;
        }
    }
}
