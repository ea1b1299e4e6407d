/*
 * PlayAni rewinds each UISpriteAnimation in the assigned array to its start, so they replay
 * together.
 */
using UnityEngine;

namespace _203
{
	/// <summary>
	/// 文件名： UINet.cs
	/// 文件描述：子弹碰撞海浪的脚本
	/// </summary>
	public class UINet : MonoBehaviour
	{
		public UISpriteAnimation[] UISprite_Anis;

		public void PlayAni()
		{
			for(int i=0;i<UISprite_Anis.Length;i++)
			{
				UISprite_Anis[i].ResetToBeginning();
			}
		}
	}

}
