/*
 * Each frame, translates the object in its own space by a vector of length radius_length at an
 * angle of angle_speed times the frame time. Start can record the starting local position as
 * center_pos.
 */
using UnityEngine;
namespace _205
{
public class TestSS : MonoBehaviour {
		
	public float radius_length;
	public float angle_speed;

	float temp_angle;

	Vector3 _pos_new;

	public Vector3 center_pos;
		public bool round_its_center;

		void Start()
		{
			if(round_its_center)
				center_pos = transform.localPosition;
		}
		

	void Update()
	{ 
		Vector3 pos_1 = new Vector3(Mathf.Cos(angle_speed*Time.deltaTime)*radius_length, Mathf.Sin(angle_speed*Time.deltaTime)*radius_length,0);

		transform.Translate(pos_1,  Space.Self);

		
	}
	}
}
