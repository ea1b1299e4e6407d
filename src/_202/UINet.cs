/*
 * Restarts every net sprite animation from its first frame whenever a catch effect plays.
 */
using UnityEngine;

namespace _202
{
    public class UINet : MonoBehaviour
    {
        /// <summary>
        /// 捕鱼效果
        /// </summary>
        public UISpriteAnimation[] UISprite_Anis;

        public void PlayAni()
        {
            for (int i = 0; i < UISprite_Anis.Length; i++)
            {
                UISprite_Anis[i].ResetToBeginning();
            }
        }
    }
}
