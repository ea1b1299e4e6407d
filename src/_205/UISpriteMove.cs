using UnityEngine;

namespace _205
{
	public class UISpriteMove : MonoBehaviour
	{
		public float speed = 0.1f;
		public float spriteWidth = 2048f;
		/// <summary>
		/// Each time it is enabled, the sprite restarts at the left edge of a 1136-wide layout.
		/// </summary>
		void OnEnable()
		{
			this.transform.localPosition = new Vector3(-1136/2,0,0);
		}

		// Update is called once per frame
		void Update ()
		{
			// The speed is a fraction of the 2048 width per second, so 0.1 moves about 205
			// units/s.
			float moveAmount = speed * Time.deltaTime*2048f;
			transform.localPosition -= new Vector3(moveAmount,0,0);

			if (transform.localPosition.x <= -1136/2 - spriteWidth)
				transform.localPosition += new Vector3(spriteWidth,0,0);
		}
	}
}
