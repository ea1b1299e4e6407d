/*
 * Gathers fish into a rotating circle and releases each one after a set amount of rotation.
 * InitData must run before the first Update and LateUpdate, with the fish list, a direction sign,
 * a rate and a target angle. LateUpdate takes the front fish of the queue once its StopTime is
 * positive, parents it here and records the rotation done so far. Update spins the object about z.
 * When the total rotation reaches the target plus that fish's recorded offset, it returns the fish
 * to the fish layer with a short straight exit. Once rotating, the object destroys itself when
 * both queues are empty, and it is removed after 300 seconds in any case.
 */
using System.Collections.Generic;
using UnityEngine;
namespace Game_208
{
    public class FishLineCircleModelControl : MonoBehaviour
    {
        private Vector3 _direct;
        private float _speed = 100;
        private int _totalNeedAngle;
        private List<Fish> _fishList;
        private List<Fish> _enterCircleFishList;
        private List<float> _offsetAngleList;
        private float _rotateAngleTotal;
        private float _rotateAngleOffset;
        private bool _isStartRotate;
    
        void Start()
        {
            Invoke("AutoDestroy", 300);

        }

        /// <summary>
        /// Destroy runs on the scheduled call even if fish are still attached.
        /// </summary>
        private void AutoDestroy()
        {
            Destroy(gameObject);
        }
    
        void Update()
        {
            if(!_isStartRotate)
            {
                return;
            }

            // Each frame turns the object by direct times speed degrees per second about z.
            Vector3 tempRotateVec = _direct * Time.deltaTime * _speed;
            transform.Rotate(tempRotateVec);

            // Both counters grow by the same amount, so each recorded offset equals the rotation
            // done when that fish joined.
            _rotateAngleTotal += Mathf.Abs(tempRotateVec.z);
            _rotateAngleOffset += Mathf.Abs(tempRotateVec.z);

            if(_enterCircleFishList.Count <= 0)
            {
                if(_fishList.Count <= 0)
                {
                    Destroy(gameObject);
                }
                return;
            }

            Fish tempFish = _enterCircleFishList[0];
            // Dead or destroyed fish at the front are dropped together with their offsets, which
            // keeps the two lists paired by index.
            while(tempFish == null || tempFish.IsDead)
            {
                _enterCircleFishList.RemoveAt(0);
                _offsetAngleList.RemoveAt(0);
                if(_enterCircleFishList.Count <= 0)
                {
                    if(_fishList.Count <= 0)
                    {
                        Destroy(gameObject);
                    }
                    return;
                }
                tempFish = _enterCircleFishList[0];
            }

            // Only the front fish is checked, so fish leave in the order they joined. With a
            // target of 360, a fish that joined at 90 degrees leaves once the total reaches 450.
            if(_rotateAngleTotal >= _totalNeedAngle + _offsetAngleList[0])
            {
                tempFish.transform.parent = GameUIManager.Instance.Parent_Fish;
                List<FishPoint> tempFishPointList = tempFish.FishPointList;
                int count = tempFishPointList.Count;

                // The fish's world forward, converted into the parent's space, gives the exit
                // heading.
                Vector3 enterDirect = transform.parent.InverseTransformDirection(tempFish.transform.TransformDirection(Vector3.forward));

                // The last two path points are rewritten: the second-to-last becomes the current
                // spot with no stop, and the last lies 10 units ahead. The path must hold at least
                // two points.
                tempFish.FishPointList[count - 2].MovePoint = tempFish.transform.localPosition;
                tempFish.FishPointList[count - 2].StopTime = 0;
                tempFishPointList[count - 1].MovePoint = tempFish.transform.localPosition + enterDirect * 10;

                Vector3 dir = (tempFish.FishPointList[count - 1].MovePoint - tempFish.FishPointList[count - 2].MovePoint).normalized;
                float angle = tempFish.GetFishRotateAngle(dir, GameUIManager.Instance.Parent_FirstUI);

                tempFish.transform.localEulerAngles = new Vector3(angle, 90, 0);
                tempFish.ResetCurMoveData();
                _enterCircleFishList.RemoveAt(0);
                _offsetAngleList.RemoveAt(0);
            }
        }
    
        void LateUpdate()
        {
            // One queued fish is handled per frame, front first. A fish that is not yet stopped
            // also holds back the fish behind it.
            if(_fishList.Count <= 0) return;
            Fish tempFish = _fishList[0];
            while(tempFish == null || tempFish.IsDead)
            {
                _fishList.RemoveAt(0);
                if(_fishList.Count <= 0)
                {
                    return;
                }
                tempFish = _fishList[0];
            }

            if(tempFish.StopTime > 0)
            {
                Vector3 fishOriNorPos = tempFish.GetFishLocalPosition() - transform.localPosition;
                // Turning the offset from the center by direct times 90 degrees about z gives a
                // tangent; with direct 1, (1,0) becomes (0,1). That tangent sets the fish's
                // facing.
                Vector3 fishOriPos = Quaternion.AngleAxis(_direct.z * 90, Vector3.forward) * fishOriNorPos;
                float angle = tempFish.GetFishRotateAngle(fishOriPos, GameUIManager.Instance.Parent_FirstUI);

                tempFish.transform.localEulerAngles = new Vector3(angle, 90, 0);
                // Parenting to this object makes the fish turn with the circle.
                tempFish.transform.parent = transform;

                if(!_isStartRotate)
                {
                    // Rotation starts only when the first fish joins.
                    _isStartRotate = true;
                }
                _enterCircleFishList.Add(tempFish);
                _offsetAngleList.Add(_rotateAngleOffset);
                _fishList.RemoveAt(0);
            }
        }
    
        public void InitData(List<Fish> fishList, int direct, float speed, int totalAngle)
        {
            _direct = new Vector3(0, 0, direct);
            _speed = speed;
            _fishList = fishList;
            _totalNeedAngle = totalAngle;
            _rotateAngleOffset = 0;
            _rotateAngleTotal = 0;
            _isStartRotate = false;
            // Fresh lists are created here, so a re-init drops any fish already in the circle from
            // tracking.
            _enterCircleFishList = new List<Fish>();
            _offsetAngleList = new List<float>();
        }
    }
}
