/*
 * Carries a queue of fish around a spinning circle and then sends each one off on a straight path.
 * LateUpdate takes the head fish of the list given to InitData and waits until its StopTime is
 * above zero. It then parents that fish to this object and starts the spin. Update turns this
 * object each frame and releases the oldest riding fish once it has turned far enough. It then
 * hands that fish back to its movement points. InitData must run before the first Update or
 * LateUpdate, because both read the lists it creates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using _205;
using LitJson;

namespace _205
{
    public class FishLineCircleModelControl : MonoBehaviour
    {
        private Vector3 _direct;
        private int _totalNeedAngle;
        private List<Fish> _fishList;
        private List<Fish> _enterCircleFishList;
        private List<float> _offsetAngleList;
        private float _rotateAngleTotal;
        private float _rotateAngleOffset;
        private bool _isStartRotate;

        private float _speed = 100;

        private void Start()
        {
            // Destroys the circle after 300 seconds, even if fish are still riding it.
            Invoke("AutoDestroy",300);
        }

        void AutoDestroy()
        {
            Destroy(gameObject);
        }

        private void Update()
        {
            if (!_isStartRotate)
                return;
            
            // Example: with speed 100, direct -1 and a frame time of 0.02, this adds -2 degrees
            // about z, and both counters grow by 2.
            var addDirect = _direct * Time.deltaTime * _speed;
            transform.Rotate(addDirect, Space.World);
            _rotateAngleTotal += Mathf.Abs(addDirect.z);
            _rotateAngleOffset += Mathf.Abs(addDirect.z);

            // The object is destroyed only when no fish are riding and none are still waiting to
            // board.
            if (_enterCircleFishList.Count <= 0)
            {
                if (_fishList.Count <= 0)
                {
                    Destroy(gameObject);
                }
                return;
            }
            
            // Fish that are gone or dead are dropped together with their matching offset entry, so
            // the two lists stay aligned.
            var fish = _enterCircleFishList[0];
            while (!fish || fish.IsDead)
            {
                _enterCircleFishList.RemoveAt(0);
                _offsetAngleList.RemoveAt(0);
                if (_enterCircleFishList.Count <= 0)
                {
                    if (_fishList.Count <= 0)
                    {
                        Destroy(gameObject);
                    }
                    return;
                }

                fish = _enterCircleFishList[0];
            }

            // Both counters start at 0 and grow by the same amount, so the offset stored for a
            // fish equals the total at the moment it boarded. Each fish therefore rides
            // _totalNeedAngle degrees. For example, with 360 and boarding at 45, it is released at
            // 405. At most one fish is released per frame.
            if (_rotateAngleTotal >= _totalNeedAngle + _offsetAngleList[0])
            {
                fish.transform.parent = GameUIManager.Instance.Parent_Fish;
                var points = fish.FishPointList;
                var c = points.Count;
                var worldToLocal = transform.parent.InverseTransformDirection(fish.transform.TransformDirection(Vector3.forward));
                // The last two path points are rewritten so the fish leaves from its current spot
                // and heads 10 units along its facing direction, with no pause.
                fish.FishPointList[c - 2].MovePoint = fish.transform.localPosition;
                fish.FishPointList[c - 2].StopTime = 0;
                points[c - 1].MovePoint = fish.transform.localPosition + worldToLocal * 10;
                var moveDirect = (fish.FishPointList[c - 1].MovePoint - fish.FishPointList[c - 2].MovePoint).normalized;
                var rotateAngle = fish.GetFishRotateAngle(moveDirect, GameUIManager.Instance.Parent_FirstUI);
                fish.transform.localEulerAngles = new Vector3(rotateAngle, 90, 0);
                fish.ResetCurMoveData();
                
                _enterCircleFishList.RemoveAt(0);
                _offsetAngleList.RemoveAt(0);
            }
        }

        private void LateUpdate()
        {
            if (_fishList.Count <= 0)
                return;

            var fish = _fishList[0];
            while (!fish || fish.IsDead)
            {
                _fishList.RemoveAt(0);
                if(_fishList.Count <= 0)
                    return;
                fish = _fishList[0];
            }
            
            // A StopTime above zero is the cue for the waiting fish to board.
            if (fish.StopTime > 0)
            {
                var localDir = fish.GetFishLocalPosition() - transform.localPosition;
                // Turns the direction from the centre to the fish by 90 degrees, with the sign
                // taken from the spin direction, so the fish faces along the way the circle turns.
                var newDir = Quaternion.AngleAxis(_direct.z * 90, Vector3.forward) * localDir;
                var rotateAngle = fish.GetFishRotateAngle(newDir, GameUIManager.Instance.Parent_FirstUI);
                fish.transform.localEulerAngles = new Vector3(rotateAngle, 90, 0);
                // Making the fish a child of this object lets it spin along with the circle.
                fish.transform.parent = transform;
                
                if (!_isStartRotate)
                {
                    _isStartRotate = true;
                }
                
                _enterCircleFishList.Add(fish);
                _offsetAngleList.Add(_rotateAngleOffset);
                _fishList.RemoveAt(0);
            }
        }

        /// <summary>
        /// The direct value is used only as the z rotation axis, so its sign sets the spin
        /// direction.
        /// </summary>
        public void InitData(List<Fish> fishList, int direct, float speed, int totalAngle)
        {
            _direct = new Vector3(0, 0, direct);
            _speed = speed;
            _fishList = fishList;
            _totalNeedAngle = totalAngle;
            _rotateAngleOffset = 0;
            _rotateAngleTotal = 0;
            _isStartRotate = false;
            _enterCircleFishList = new List<Fish>();
            _offsetAngleList = new List<float>();
        }
    }
}
