/*
 * Scrolls a background left at speed×2048 units per second and jumps it back by one sprite width
 * once it passes -568 minus that width, which makes a looping strip.
 */
using UnityEngine;

namespace Game_208
{
    /// <summary>
    /// Sprite移动
    /// </summary>
    public class UISpriteMove : MonoBehaviour
    {
        public float speed = 0.1f;

		public float spriteWidth = 2048;

		void OnEnable()  //由于游戏切换方式改为使用SpawnPool生成/回收，所以要使用OnEnable方法在Panel显示的时候重置背景移动的位置
		{
			transform.localPosition  = new Vector3 (-568, 0, 0);
		}

        // Update is called once per frame
        void Update()
        {
			var change = speed * Time.deltaTime * 2048;

            transform.localPosition -= new Vector3 (change, 0, 0);

			// With the default width of 2048, reaching x ≤ -2616 moves it right by 2048.
			if (transform.localPosition.x <= -568 - spriteWidth)
				transform.localPosition += new Vector3 (spriteWidth, 0, 0);
        }
    }
}
