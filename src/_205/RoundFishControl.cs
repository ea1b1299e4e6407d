/*
 * Drives a ring of fish that turns as one transform and then releases them. InitData or
 * InitDataOnly sets the timing, speeds, axis and 1-based start and leave indices. InitData also
 * makes Update wait until MyFishList holds listCount fish and then call MakeStart; after
 * InitDataOnly, the caller must call MakeStart. For RotateTime real seconds the ring spins and may
 * reveal fish one at a time. Afterwards the fish leave either all together through
 * ChangeFishParent or one per angular slot through FishLeaveOne. Each leaving fish gets a
 * two-point straight path, and the ring object is then destroyed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using _205;
using UnityEngine;
using Random = UnityEngine.Random;

namespace _205
{
    public class RoundFishControl : MonoBehaviour
    {
        #region 变量声明

        public float RotateTime;
        public float RotateSpeed;
        public float LeaveSpeed;
        /// <summary>
        /// Rotation per second in world space, scaled by RotateSpeed. The sign of its z component
        /// also sets the order in which fish are revealed and released.
        /// </summary>
        public Vector3 RotateDirection;
        public List<Fish> MyFishList = new List<Fish>();

        /// <summary>
        /// Set by MakeStart and cleared once the together-leave coroutine has been started, so that
        /// coroutine starts only once.
        /// </summary>
        bool _canStartMove = false;
		
		private bool _isLeaveTogather = true;
        private Transform MyTransform;

        private bool _isStart = false;
        private float _intervalTime = 0;
        private int _curIndex = 0;
        private int _totalCount = 0;
        private int _showCount = 0;
        private bool _isAppearOneByOne = false;
        private bool _isJudgeFishCreateComplete = false;
        /// <summary>
        /// Stays -1 until InitData supplies the fish count to wait for.
        /// </summary>
        private int _fishListEnoughCount = -1; 

        /// <summary>
        /// _angleInterval is the number of degrees between neighbouring fish. _angleIntervalRest is
        /// how much of the current slot is still to turn before the next fish leaves.
        /// </summary>
        private float _angleInterval = 0;
        private float _angleIntervalRest = 0;
        private int _curLeaveIndex = 0;
        private int _leaveTotal = 0;

        /// <summary>
        /// Taken from realtimeSinceStartup, so the rotation phase lasts RotateTime real seconds
        /// whatever Time.timeScale is.
        /// </summary>
        private float start_rotate_time;

        #endregion

        public void SetRotateTime(float _time)
        {
            RotateTime = _time;
        }

        // Use this for initialization
        void Start()
        {

        }

        public void InitData(float rotateTime, float rotateSpeed, float leaveSpeed, Vector3 rotateDirection, int startIndex, int listCount,
            int leaveIndex)
        {
            this.RotateTime = rotateTime;
            this.RotateSpeed = rotateSpeed;
            this.LeaveSpeed = leaveSpeed;
            this.RotateDirection = rotateDirection;
            this.MyTransform = transform;
            // startIndex and leaveIndex are 1-based, and 0 means all fish appear at once or leave
            // together. Example: startIndex 3 makes list index 2 the first fish shown.
            this._isAppearOneByOne = startIndex == 0 ? false : true;
            _curIndex = startIndex - 1;
            _fishListEnoughCount = listCount;
            // Makes Update hold off until the list is filled, then start the ring by itself.
            _isJudgeFishCreateComplete = true;
		    _isLeaveTogather = leaveIndex == 0 ? true : false;
            _curLeaveIndex = leaveIndex - 1;
            _leaveTotal = 0;
        }

        /// <summary>
        /// Same setup as InitData, but without the fill check, so MakeStart has to be called
        /// explicitly.
        /// </summary>
        public void InitDataOnly(float rotateTime, float rotateSpeed, float leaveSpeed, Vector3 rotateDirection, int startIndex, int leaveIndex)
        {
            this.RotateTime = rotateTime;
            this.RotateSpeed = rotateSpeed;
            this.LeaveSpeed = leaveSpeed;
            this.RotateDirection = rotateDirection;
            this.MyTransform = transform;
            this._isAppearOneByOne = startIndex == 0 ? false : true;
            _curIndex = startIndex - 1;
            _isLeaveTogather = leaveIndex == 0 ? true : false;
            _curLeaveIndex = leaveIndex - 1;
            _leaveTotal = 0;
        }

        public void MakeStart()
        {
            _canStartMove = true;
            // The fish count is fixed here; fish added to the list later are not revealed or
            // released by index.
            _totalCount = MyFishList.Count;
            for (int i = 0; i < _totalCount; i++)
            {
                Fish fish = MyFishList[i];
                if (fish)
                {
                    // In one-by-one mode, fish are prepared and then hidden until their turn
                    // comes.
                    fish.YuZhenReady();
                    if (_isAppearOneByOne)
                    {
                        fish.gameObject.SetActive(false);
                    }
                    else
                    {
                        fish.gameObject.SetActive(true);
                    }
                }
            }

            // Example: 12 fish give 30 degrees per slot. With an empty list, 360f/0 gives positive
            // infinity.
            _angleInterval = 360f/_totalCount;
            _angleIntervalRest = 0;
            _showCount = 0;
            _intervalTime = 0;

            start_rotate_time = Time.realtimeSinceStartup;
        }

        // Update is called once per frame
        void Update()
        {
            if (_isJudgeFishCreateComplete)
            {
                // Nothing else runs while waiting; MakeStart runs in the first frame the list
                // reaches the expected count.
                if (MyFishList.Count >= _fishListEnoughCount)
                {
                    MakeStart();
                    _isJudgeFishCreateComplete = false;
                }
                return;
            }

            if (_canStartMove)
            {
                float rotate_time_use = Time.realtimeSinceStartup - start_rotate_time;
                if (RotateTime > rotate_time_use)
                {
                    MyTransform.Rotate(RotateDirection * Time.deltaTime * RotateSpeed, Space.World);

                    #region 一条一条的出来
                    // _showCount limits reveals to the list count, so each slot is visited once
                    // even when the index wraps. Example: 8 fish, start index 3 and z > 0 reveal
                    // indices 2, 1, 0, 7, 6, 5, 4, 3, one every 0.2 seconds.
                    if (_isAppearOneByOne && _showCount < _totalCount)
                    {
                        if (_intervalTime <= 0)
                        {
                            Fish fish = MyFishList[_curIndex];
                            // Dead or destroyed fish stay hidden, but they still use up their
                            // reveal slot.
                            if (fish && !fish.IsDead)
                            {
                                fish.gameObject.SetActive(true);
                            }
                            if (RotateDirection.z > 0)//鱼是顺时针转
                            {
                                _curIndex--;
                                _curIndex = _curIndex < 0 ? _totalCount - 1 : _curIndex;
                            }
                            else//鱼是逆时针转
                            {
                                _curIndex++;
                                _curIndex = _curIndex >= _totalCount ? 0 : _curIndex;
                            }
                            _showCount++;
                            _intervalTime = 0.2f;
                        }
                        else
                        {
                            _intervalTime -= Time.deltaTime;
                        }
                    }
                    #endregion
                }
                else //开始位置转换 鱼的转动距离是 角度
                {
                    // In one-by-one leaving, a fish is released each time the ring has turned a
                    // full _angleInterval. Each frame's turn is clamped so the ring stops exactly
                    // on a slot boundary.
                    if (!_isLeaveTogather)
                    {
                        // _angleIntervalRest is 0 on the first frame of this phase, so the first
                        // fish leaves at once.
                        if (_angleIntervalRest <= 0)
                        {
                            FishLeaveOne();
                            _angleIntervalRest = _angleInterval;
                        }
                        // Example: 4 fish give 90 degrees. At 60 degrees per frame the ring turns
                        // 60, then a clamped 30, then the next fish leaves and the ring turns 60
                        // again.
                        if (_leaveTotal < _totalCount)
                        {
                            Vector3 v = RotateDirection*Time.deltaTime*RotateSpeed;
                            // Only the size of the z component is compared against the remaining
                            // angle, so the clamp works for either rotation direction.
                            float step = Mathf.Abs(v.z);
                            if (step > _angleIntervalRest)
                            {
                                v.z = Mathf.Sign(v.z) * _angleIntervalRest;
                                _angleIntervalRest = 0;
                            }
                            else
                            {
                                _angleIntervalRest -= step;
                            }
                            MyTransform.Rotate(v, Space.World);
                        }
                        else
                        {
                            // Released fish were already reparented to Parent_Fish in
                            // FishLeaveOne, so destroying the ring does not take them with it.
                            Destroy(gameObject);
                        }
                    }
                    else
                    {
                        // Movement stops here so the coroutine starts only once before the ring
                        // is destroyed.
                        StartCoroutine(ChangeFishParent());
                        _canStartMove = false;
                    }
                }
            }
        }

        /// <summary>
        /// 其中一条鱼离开
        /// </summary>
        void FishLeaveOne()
        {
            // Returns without counting a departure when the index lies past the fish count or the
            // list is empty.
            if (_curLeaveIndex >= _totalCount || MyFishList.Count<=0)
            {
                return;
            }
            Fish leaveFish = MyFishList[_curLeaveIndex];
            // The index moves on before the dead check, so dead or destroyed fish still use up
            // their slot and count toward _leaveTotal.
            if (RotateDirection.z > 0) //yu is cw rotate
            {
                _curLeaveIndex--;
                _curLeaveIndex = _curLeaveIndex < 0 ? _totalCount - 1 : _curLeaveIndex;
            }
            else //yu is acw rotate
            {
                _curLeaveIndex++;
                _curLeaveIndex = _curLeaveIndex >= _totalCount ? 0 : _curLeaveIndex;
            }
            _leaveTotal++;
            if (leaveFish == null || leaveFish.IsDead)
            {
                return;
            }
            //转换方向
            int angle = 90;
            if (RotateDirection.z > 0)
            {
                angle = -90;
            }
            leaveFish.transform.Rotate(new Vector3(angle, 0f, 0f), Space.Self);

            //转变父类
            leaveFish.transform.parent = GameUIManager.Instance.Parent_Fish;
            //生成假的点
            List<FishPoint> points = new List<FishPoint>();
            FishPoint point1 = new FishPoint();
            point1.MovePoint = leaveFish.transform.localPosition;
            point1.MoveSpeed = LeaveSpeed;
            FishPoint point2 = new FishPoint();
            point2.MoveSpeed = LeaveSpeed;
            // The fish's forward is expressed in the ring parent's space, and the path ends 10
            // units along it from the fish's current local position.
            Vector3 forwordDirct = MyTransform.parent.InverseTransformDirection(leaveFish.transform.TransformDirection(Vector3.forward));
            point2.MovePoint = leaveFish.transform.localPosition + forwordDirct * 10f;
            points.Add(point1);
            points.Add(point2);
            // The path is replaced before InitMoveData, which is called next to set the fish
            // moving along it.
            leaveFish.FishPointList = points;
            //初始化数据
            leaveFish.InitMoveData();
        }

        /// <summary>
        /// 如果是同时离开就改变一下父类
        /// </summary>
        /// <returns></returns>
        IEnumerator ChangeFishParent()
        {
            // Unlike FishLeaveOne, this keeps each fish's current orientation: no 90 degree turn
            // is applied before the exit path is built.
            for (int i = 0; i < MyFishList.Count; i++)
            {
                Fish fish = MyFishList[i];
                if (fish == null || fish.IsDead)
                {
                    continue;
                }
                //转变父类
                fish.transform.parent = GameUIManager.Instance.Parent_Fish;
                //生成假的点
                List<FishPoint> fishPointList = new List<FishPoint>();
                FishPoint point1 = new FishPoint();
                point1.MovePoint = fish.transform.localPosition;
                point1.MoveSpeed = LeaveSpeed;
                FishPoint point2 = new FishPoint();
                point2.MoveSpeed = LeaveSpeed;
                Vector3 forwordDirct = MyTransform.parent.InverseTransformDirection(fish.transform.TransformDirection(Vector3.forward));
                point2.MovePoint = fish.transform.localPosition + forwordDirct * 10f;
                fishPointList.Add(point1);
                fishPointList.Add(point2);
                fish.FishPointList = fishPointList;
                //初始化数据
                fish.InitMoveData();
            }
            // The ring is destroyed 0.5 seconds after the live fish have been given their paths.
            // Dead or null entries still under it go with it.
            yield return new WaitForSeconds(0.5f);
            Destroy(gameObject);
        }
    }
}
