/*
 * Copies this widget's press state into GameUIManager's IsPressMouse flag.
 */
using UnityEngine;

namespace _205
{
	public class UIPressMouse : MonoBehaviour
	{
		void Start ()
		{
		
		}

		void OnPress(bool isPress)
		{
			GameUIManager.Instance.IsPressMouse = isPress;
		}

	}
}
