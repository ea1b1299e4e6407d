/*
 * Spins a group of fish for a fixed time, then releases them. After InitData, Update rotates this
 * object each frame until RotateTime runs out. ChangeFishParent then moves every live fish in
 * MyFishList under the shared fish parent and gives it a straight two-point exit path. Half a
 * second later it destroys the group object. InitData must be called first, since it caches the
 * transform and starts the movement.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace _202
{
    public class RoundFishControl : MonoBehaviour
    {
        public float RotateTime;
        public float RotateSpeed;
        public float LeaveSpeed;
        public Vector3 RotateDirection;

        public bool CanStartMove;

        public List<Fish> MyFishList = new List<Fish>();

        Transform MyTransform;

        // Use this for initialization
        void Start()
        {

        }

        public void InitData(float rotateTime, float rotateSpeed, float leaveSpeed, Vector3 rotateDirection)
        {
            RotateTime = rotateTime;
            RotateSpeed = rotateSpeed;
            LeaveSpeed = leaveSpeed;
            RotateDirection = rotateDirection;
            MyTransform = transform;
            CanStartMove = true;
        }

        // Update is called once per frame
        void Update()
        {
            if (CanStartMove)
            {
                if (RotateTime > 0)
                {

                    // Rotate takes Euler degrees, so the group turns RotateDirection times
                    // RotateSpeed degrees per second about world axes.
                    MyTransform.Rotate(RotateDirection * Time.deltaTime * RotateSpeed, Space.World);
                    RotateTime -= Time.deltaTime;

                    // The coroutine starts only once: after RotateTime drops to zero or below, the
                    // outer check no longer passes.
                    if (RotateTime <= 0)
                    {
                        StartCoroutine(ChangeFishParent());
                    }
                }
            }
        }

        IEnumerator ChangeFishParent()
        {
            for (int i = 0; i < MyFishList.Count; ++i )
            {
                Fish fish = MyFishList[i];
                if (fish == null || fish.IsDead)
                {
                    continue;
                }
                // Assigning parent this way keeps the fish's world position, so its local position
                // afterwards is measured in the fish parent's space.
                fish.transform.parent = GameUIManager.Instance.Parent_Fish;
                List<FishPoint> fishPointList = new List<FishPoint>();
                FishPoint fishPoint = new FishPoint();
                fishPoint.MovePoint = fish.transform.localPosition;
                fishPoint.MoveSpeed = LeaveSpeed;

                FishPoint fishPoint1 = new FishPoint();
                fishPoint1.MoveSpeed = LeaveSpeed;
                // The fish's facing direction, taken into world space and then into the space of
                // this group's parent. This needs a parent transform.
                Vector3 forwordDirct = MyTransform.parent.InverseTransformDirection(fish.transform.TransformDirection(Vector3.forward));
                // The exit point is 10 units ahead of the fish. For example, a fish at local (2,
                // 0, 0) facing +z gets an end point of (2, 0, 10).
                fishPoint1.MovePoint = fish.transform.localPosition + forwordDirct * 10;
                fishPointList.Add(fishPoint);
                fishPointList.Add(fishPoint1);
                fish.FishPointList = fishPointList;
                fish.InitMoveData();
            }
            yield return new WaitForSeconds(0.500f);
            Destroy(gameObject);
        }
    }
}
