/*
 * Pins a gold-number display to a fish every LateUpdate, and sends it back to its spawn pool once
 * the fish transform is unset or destroyed.
 */
using UnityEngine;
namespace _205
{
	public class FishDeadGoldMoneyControl : MonoBehaviour
	{
		[HideInInspector]
		public Transform FishTrans;


		void Start ()
		{
		}
		
		void LateUpdate ()
		{
			if(FishTrans)
			{
				transform.position = FishTrans.position;
				// After copying the world position, local z is forced to -1000, so x and y follow
				// the fish while depth stays fixed.
				transform.localPosition = new Vector3(transform.localPosition.x,transform.localPosition.y, -1000);
			}
			else
			{
				transform.parent = GamePoolManager.Instance.GoldNumSpawnPool.transform;
				GamePoolManager.Instance.GoldNumSpawnPool.Despawn(transform);
			}
		}
	}
}
