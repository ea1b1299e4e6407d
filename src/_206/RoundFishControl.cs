/*
 * Spins a group of fish in place for a set time, then sends each living fish off on its own
 * straight path and removes the group. InitData supplies the timing, speeds and axis, and must be
 * called before anything moves. Update rotates the group until the countdown ends, then starts a
 * coroutine that reparents each live fish and gives it two waypoints.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace _206{
public class RoundFishControl : MonoBehaviour {

    //等待旋转的时间
    public float RotateTime;
    public float RotateSpeed;
    public float LeaveSpeed;
    public Vector3 RotateDirection;

    public List<Fish> MyFishList = new List<Fish>();

    public bool CanStartMove;
    Transform MyTransform;

    void Start()
    {
     
    }

    /// <summary>
    /// 初始化旋转数据
    /// </summary>
    /// <param name="rotateTime"></param>
    /// <param name="rotateSpeed"></param>
    /// <param name="leaveSpeed"></param>
    /// <param name="rotateDirection"></param>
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
        if (CanStartMove && RotateTime > 0)
        {
            MyTransform.Rotate(RotateDirection * Time.deltaTime * RotateSpeed, Space.Self);
            RotateTime -= Time.deltaTime;
            // The outer check stops further decrements once the countdown reaches zero, so this
            // branch runs on one frame only and the coroutine starts once.
            if (RotateTime <= 0)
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
            if (fish == null || fish.IsDead)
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


            // The fish's world forward axis is expressed in this group's parent space. It is then
            // scaled by 10 to place the second waypoint ahead of the fish.
            Vector3 forwordDirct = MyTransform.parent.InverseTransformDirection(fish.transform.TransformDirection(Vector3.forward));
            fishPoint2.MovePoint = fish.transform.localPosition + forwordDirct * 10;

            fishPointList.Add(fishPoint1);
            fishPointList.Add(fishPoint2);

            fish.FishPointList = fishPointList;
            fish.InitMoveData();
        }
        //将该圆圈鱼种的所有资源都移除
        yield return new WaitForSeconds(0.5f);
        // The half-second wait runs after every live fish has been reparented, so the released
        // fish are not destroyed along with this group.
        Destroy(gameObject);
    }
}
}
