/*
 * Counts delayTime down by frame time and destroys its own GameObject once it reaches zero.
 */
using UnityEngine;
namespace _205
{
	public class AutoDestory : MonoBehaviour
	{
		public float delayTime = 100.0f;
		void Start ()
		{
		
		}
		
		void Update ()
		{
			delayTime -= Time.deltaTime;
			if (delayTime <= 0)
			{
				Destroy(gameObject);
			}
		}
	}
}
