/*
 * Restarts every sprite animation in UISprite_Anis from its beginning when PlayAni is called.
 */
using UnityEngine;

namespace _201
{
    public class UINet : MonoBehaviour
    {

        public UISpriteAnimation[] UISprite_Anis;

        public  void PlayAni()
        {
            for (int i = 0; i < UISprite_Anis.Length; i++)
            {
                UISprite_Anis[i].ResetToBeginning();
            }
        }

    }
}
