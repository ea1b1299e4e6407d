/*
 * Draws a line that grows from this object toward a target point. InitData turns it to face the
 * target, tweens its width from zero to the distance over 0.4 seconds and removes it after three
 * seconds.
 */
using UnityEngine;

namespace _205
{
public class Fish31DeadEffect : MonoBehaviour
{
	public TweenWidth thumbTW;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void InitData(Vector3 targetPos)
	{
		Vector3 direction = (targetPos - this.transform.localPosition).normalized;
		float angle = GetFishRotateAngle(direction, this.transform.parent);
		
		this.transform.localEulerAngles = new Vector3(0.0f, 0.0f, angle);

		thumbTW.from = 0;
		thumbTW.to = (int)Vector3.Distance(this.transform.localPosition, targetPos);
		thumbTW.duration = 0.4f;
		thumbTW.enabled = true;

		GameObject.Destroy(this.gameObject, 3f);
	}

	/// <summary>
	/// 获取鱼需要旋转的角度
	/// </summary>
	/// <param name="moveDirection">Move direction.</param>
	public float GetFishRotateAngle(Vector3 moveDirection, Transform parentTrans)
	{
		// Example: with an unrotated parent, a direction straight down is 90 degrees from right
		// and 180 from up. The sign flips and the result is -90 degrees.
		float angleX = Vector3.Angle(moveDirection, parentTrans.InverseTransformDirection(Vector3.right));
		float angleY = Vector3.Angle(moveDirection, parentTrans.InverseTransformDirection(Vector3.up));
		
		if (angleY > 90f)
		{
			angleX = -angleX;
		}
		
		return angleX;
	}
}

}
