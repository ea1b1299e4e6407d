/*
 * Rotates this object for a set time, then sends its listed fish off on straight exit paths and
 * destroys itself. InitData stores the timing and speeds and arms Update, which turns the
 * transform by RotateDirection times RotateSpeed each frame and counts RotateTime down. When the
 * count reaches zero, ChangeFishParent reparents each live fish to the shared fish parent and
 * gives it a two-point path.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

namespace _201
{
    public class RoundFishControl : MonoBehaviour
    {

        private Transform MyTransform;

        public List<Fish> MyFishList = new List<Fish>();

        public float RotateTime;

        public float RotateSpeed;

        public float LeaveSpeed;

        public Vector3 RotateDirection;

        public bool CanStartMove = false;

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

        void Update()
        {
            // Because RotateTime must be above zero, the coroutine starts only once: after the
            // decrement reaches zero or below, Update does nothing more.
            if (CanStartMove && RotateTime > 0f)
            {
                MyTransform.Rotate(RotateDirection * Time.deltaTime * RotateSpeed);
                RotateTime -= Time.deltaTime;
                if (RotateTime <= 0f)
                {
                    StartCoroutine(ChangeFishParent());
                }
            }
        }

        IEnumerator ChangeFishParent()
        {
            for (int i = 0; i < MyFishList.Count; i++)
            {
                Fish fish = MyFishList[i];
                // Null or dead entries are skipped and get no new path.
                if (fish == null || fish.IsDead)
                {
                    continue;
                }
                fish.transform.parent = GameUIManager.Instance.Parent_Fish;

                List<FishPoint> fishPointList = new List<FishPoint>();

                FishPoint fishPoint1 = new FishPoint();
                // The first point is the fish's current local position, so the path starts where
                // the fish already is.
                fishPoint1.MovePoint = fish.transform.localPosition;
                fishPoint1.MoveSpeed = LeaveSpeed;

                FishPoint fishPoint2 = new FishPoint();
                fishPoint2.MoveSpeed = LeaveSpeed;
                // Expresses the fish's world forward in the space of this object's parent, so this
                // object needs a parent. A fish at (1,0,0) facing +x then gets an end point of
                // (11,0,0).
                Vector3 forwordDirct = MyTransform.parent.InverseTransformDirection(fish.transform.TransformDirection(Vector3.forward));
                fishPoint2.MovePoint = fish.transform.localPosition + forwordDirct * 10f;

                fishPointList.Add(fishPoint1);
                fishPointList.Add(fishPoint2);

                fish.FishPointList = fishPointList;
                fish.InitMoveData();
            }
            // This object is destroyed 0.5 s after every path is assigned.
            yield return new WaitForSeconds(0.5f);
            Destroy(this.gameObject);
        }

       
    }
}
