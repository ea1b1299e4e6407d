/*
 * Declares plain data holders for fish movement points and money-flight points. Also adds a
 * component that copies a target's position every LateUpdate with z forced to 0.
 */
using UnityEngine;
namespace _205
{
	/// <summary>
	/// 鱼的坐标序列
	/// </summary>
	public class FishPoint
	{
		public Vector3 MovePoint;
		public float MoveSpeed;
		public float StopTime; 
	}
	public class MoneyPoint
	{
		public Vector3 FishPos;
		public Vector3 TargetPos;
		public int FishBeilv;
	}


	public class TestFollowTarget : MonoBehaviour
	{
		public Transform FollowTarget;
		void Start ()
		{
		}
		
		void Update ()
		{
		}
		
		void LateUpdate ()
		{
			// FollowTarget must be assigned, since it is read without a check.
			Vector3 vec = FollowTarget.position;
			vec.z = 0;
			transform.position = vec;
		}
	}
}
