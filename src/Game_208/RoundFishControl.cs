/*
 * Drives a ring of fish that spins as one transform and then lets its fish go. InitData makes
 * Update wait until MyFishList holds the expected count and then call MakeStart. InitDataOnly sets
 * the same values without that wait, so MakeStart has to be called elsewhere. Until RotateTime has
 * passed, Update spins the ring; in one-by-one mode it also shows one fish every 0.2 s, walking
 * around the list. Afterwards the fish leave either one at a time, each after the ring turns
 * another 360/count degrees, or all at once through ChangeFishParent. The ring then destroys
 * itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Game_208
{
    public class RoundFishControl : MonoBehaviour
    {
        public float RotateTime;
        public float RotateSpeed;
        public float LeaveSpeed;
        /// <summary>
        /// Only its z sign picks the walk and exit direction; the whole vector scales the spin.
        /// </summary>
        public Vector3 RotateDirection;

        /// <summary>
        /// Indexed by _curIndex and _curLeaveIndex, which wrap within _totalCount.
        /// </summary>
        public List<Fish> MyFishList = new List<Fish>();

        private bool _canStartMove;

        private Transform MyTransform;

        private bool _isStart;

        private float _intervalTime;

        /// <summary>
        /// _curIndex is the next fish to show, kept zero-based (startIndex 1 gives 0).
        /// </summary>
        private int _curIndex;
        private int _totalCount;
        private int _showCount;

        private bool _isAppearOneByOne;

        private bool _isJudgeFishCreateComplete;

        //集体离场还是一个个离场
        private bool _isLeaveTogather = true;
        /// <summary>
        /// Update calls MakeStart once MyFishList holds this many fish.
        /// </summary>
        private int _fishListEnoughCount;

        /// <summary>
        /// The turn between departures is 360/_totalCount, so 12 fish give 30 degrees.
        /// </summary>
        private float _angleInterval;

        /// <summary>
        /// The part of that turn still left before the next fish leaves.
        /// </summary>
        private float _angleIntervalRest;

        private int _curLeaveIndex;

        /// <summary>
        /// Counts every slot handled, null or dead fish included. The ring is destroyed once this
        /// reaches _totalCount.
        /// </summary>
        private int _leaveTotal;
        /// <summary>
        /// Read from realtimeSinceStartup, so the RotateTime window runs on unscaled time while
        /// each spin step uses deltaTime.
        /// </summary>
        private float start_rotate_time;

        // Use this for initialization
        void Start()
        {
        }

        /// <summary>
        /// A startIndex or leaveIndex of 0 picks all-at-once appearance or departure; any other
        /// value is a one-based list position.
        /// </summary>
        public void InitData(float rotateTime, float rotateSpeed, float leaveSpeed, Vector3 rotateDirection, int startIndex, int listCount, int leaveIndex)
        {
            RotateTime = rotateTime;
            RotateSpeed = rotateSpeed;
            LeaveSpeed = leaveSpeed;
            RotateDirection = rotateDirection;
            MyTransform = transform;
            _isAppearOneByOne = (startIndex == 0) ? false : true;
            _curIndex = startIndex - 1;
            _fishListEnoughCount = listCount;
            _isJudgeFishCreateComplete = true;

            _isLeaveTogather = (leaveIndex == 0) ? true : false;
            _curLeaveIndex = leaveIndex - 1;
            _leaveTotal = 0;
        }

        /// <summary>
        /// Same as InitData but leaves the count wait off, so the caller must run MakeStart once
        /// the list is filled.
        /// </summary>
        public void InitDataOnly(float rotateTime, float rotateSpeed, float leaveSpeed, Vector3 rotateDirection, int startIndex, int leaveIndex)
        {
            RotateTime = rotateTime;
            RotateSpeed = rotateSpeed;
            LeaveSpeed = leaveSpeed;
            RotateDirection = rotateDirection;
            MyTransform = transform;
            _isAppearOneByOne = (startIndex == 0) ? false : true;
            _curIndex = startIndex - 1;


            _isLeaveTogather = (leaveIndex == 0) ? true : false;
            _curLeaveIndex = leaveIndex - 1;
            _leaveTotal = 0;
        }

        /// <summary>
        /// Takes the list size into _totalCount, readies each fish and hides them when they are to
        /// appear one by one.
        /// </summary>
        public void MakeStart()
        {
            _canStartMove = true;
            _totalCount = MyFishList.Count;
            for (int i = 0; i < _totalCount; i++)
            {
                Fish curFish = MyFishList[i];
                // Destroyed or null entries compare false and are skipped.
                if (curFish)
                {
                    curFish.YuZhenReady();
                    if (_isAppearOneByOne)
                    {
                        curFish.gameObject.SetActive(false);
                    }
                    else
                    {
                        curFish.gameObject.SetActive(true);
                    }
                }
            }

            // With an empty list this float division gives infinity rather than throwing.
            _angleInterval = 360.0f / _totalCount;
            // Starting at 0 makes the first fish leave on the first frame of the leave phase.
            _angleIntervalRest = 0;

            _showCount = 0;
            _intervalTime = 0;
            start_rotate_time = Time.realtimeSinceStartup;

        }


        // Update is called once per frame
        void Update()
        {
            // MakeStart runs only once, because the flag is cleared right after.
            if (_isJudgeFishCreateComplete)
            {
                if (MyFishList.Count >= _fishListEnoughCount)
                {
                    MakeStart();
                    _isJudgeFishCreateComplete = false;
                }
            }
            else
            {
                if (_canStartMove)
                {
                    float gone_time = Time.realtimeSinceStartup - start_rotate_time;
                    
                    // The spin phase lasts while the elapsed time is below RotateTime.
                    if (RotateTime > gone_time)
                    {
                        MyTransform.Rotate(RotateDirection * Time.deltaTime * RotateSpeed, Space.Self);

                        //如果是一个个出场的第一阶段
                        if (_isAppearOneByOne && _showCount < _totalCount)
                        {
                            // Dead fish stay hidden but still count, so _showCount reaches
                            // _totalCount after one full lap.
                            if (_intervalTime <= 0)
                            {
                                Fish curShowFish = MyFishList[_curIndex];
                                if (curShowFish && !curShowFish.IsDead)
                                {
                                    curShowFish.gameObject.SetActive(true);
                                }
                                // A positive z walks downward and wraps from 0 to _totalCount − 1;
                                // otherwise the index walks upward and wraps to 0. For example,
                                // with 5 fish, index 0 and z > 0 gives 4.
                                if (RotateDirection.z > 0)
                                {
                                    _curIndex--;
                                    _curIndex = (_curIndex < 0) ? (_totalCount - 1) : (_curIndex);
                                }
                                else
                                {
                                    _curIndex++;
                                    _curIndex = (_curIndex >= _totalCount) ? (0) : (_curIndex);
                                }

                                _showCount++;

                                _intervalTime = 0.2f;
                            }
                            else
                            {
                                _intervalTime -= Time.deltaTime;
                            }
                        }
                    }
                    else
                    {
                        if (!_isLeaveTogather)
                        {
                            // When the gap is used up, one fish is released and the next gap
                            // starts.
                            if (_angleIntervalRest <= 0)
                            {
                                FishLeaveOne();
                                _angleIntervalRest = _angleInterval;
                            }

                            // For example, with 2 degrees left and a 3.5 degree step, the step is
                            // cut to 2 with its sign kept. The rest drops to 0, so the next frame
                            // releases another fish.
                            if (_leaveTotal < _totalCount)
                            {
                                Vector3 rotateValue = RotateDirection * Time.deltaTime * RotateSpeed;
                                // Clamping the turn to the remaining gap stops the ring from
                                // overshooting the exit angle when frames are slow. The comparison
                                // uses the size of rotateValue.z, whichever way the ring spins.
                                float rotateStep = Mathf.Abs(rotateValue.z);
                                if (rotateStep > _angleIntervalRest)
                                {
                                    rotateValue.z = Mathf.Sign(rotateValue.z) * _angleIntervalRest;
                                    _angleIntervalRest = 0;
                                }
                                else
                                {
                                    _angleIntervalRest -= rotateStep;
                                }
                                MyTransform.Rotate(rotateValue, Space.Self);
                            }
                            else
                            {
                                Destroy(gameObject);
                            }
                        }
                        else
                        {
                            // Movement stops here so the coroutine starts only once before the
                            // ring is destroyed.
                            StartCoroutine(ChangeFishParent());
                            _canStartMove = false;
                        }
                    }
                }
            }
        }

        //一条一条离开
        private void FishLeaveOne()
        {
            // Returns when the index is out of range or the list is empty. Otherwise it takes the
            // current fish and advances the index the same way the appearance walk does.
            if (_curLeaveIndex >= _totalCount || MyFishList.Count <= 0)
            {
                return;
            }
            Fish curFish = MyFishList[_curLeaveIndex];
            if (RotateDirection.z > 0)
            {
                _curLeaveIndex--;
                _curLeaveIndex = (_curLeaveIndex < 0) ? (_totalCount - 1) : (_curLeaveIndex);
            }
            else
            {
                _curLeaveIndex++;
                _curLeaveIndex = (_curLeaveIndex >= _totalCount) ? (0) : (_curLeaveIndex);
            }

            // The count goes up before the null or dead check, so skipped slots still bring the
            // ring nearer its end.
            _leaveTotal++;

            if (curFish == null || curFish.IsDead)
            {
                return;
            }
            // The fish is pitched 90 degrees about world x, in the opposite sign to the spin.
            int direction = 90;
            if (RotateDirection.z > 0)
            {
                direction = -90;
            }
            curFish.transform.Rotate(new Vector3(direction, 0, 0), Space.World);
            // Reparented, so it no longer turns with the ring and outlives the ring's Destroy.
            curFish.transform.parent = GameUIManager.Instance.Parent_Fish;

            List<FishPoint> tempFishPointList = new List<FishPoint>();

            FishPoint point1 = new FishPoint();
            point1.MovePoint = curFish.transform.localPosition;
            point1.MoveSpeed = LeaveSpeed;

            FishPoint point2 = new FishPoint();
            point2.MoveSpeed = LeaveSpeed;

            // The fish's forward direction is taken into the ring parent's space. The path is two
            // points, the current local position and ten units ahead along that direction, both at
            // LeaveSpeed.
            Vector3 forwordDirct = MyTransform.parent.InverseTransformDirection(curFish.transform.TransformDirection(Vector3.forward));

            point2.MovePoint = curFish.transform.localPosition + forwordDirct * 10;

            tempFishPointList.Add(point1);
            tempFishPointList.Add(point2);
            curFish.FishPointList = tempFishPointList;
            // The fish starts moving along the new two-point path.
            curFish.InitMoveData();
        }

        //全体离开
        private IEnumerator ChangeFishParent()
        {
            // Each live fish gets the same straight two-point exit as in FishLeaveOne, without the
            // extra pitch.
            for (int i = 0; i < MyFishList.Count; i++)
            {
                Fish curFish = MyFishList[i];
                if (curFish == null || curFish.IsDead)
                {
                    continue;
                }
                curFish.transform.parent = GameUIManager.Instance.Parent_Fish;

                List<FishPoint> tempFishPointList = new List<FishPoint>();

                FishPoint point1 = new FishPoint();
                point1.MovePoint = curFish.transform.localPosition;
                point1.MoveSpeed = LeaveSpeed;

                FishPoint point2 = new FishPoint();
                point2.MoveSpeed = LeaveSpeed;

                Vector3 forwordDirct = MyTransform.parent.InverseTransformDirection(curFish.transform.TransformDirection(Vector3.forward));

                point2.MovePoint = curFish.transform.localPosition + forwordDirct * 10;

                tempFishPointList.Add(point1);
                tempFishPointList.Add(point2);
                curFish.FishPointList = tempFishPointList;
                curFish.InitMoveData();
            }

            yield return new WaitForSeconds(0.5f);
            // The fish were already reparented, so destroying the ring leaves them swimming.
            Destroy(gameObject);
        }
    }
}
