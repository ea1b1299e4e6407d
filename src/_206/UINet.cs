/*
 * Restarts every listed sprite animation from its first frame when PlayAni is called.
 */
using UnityEngine;
namespace _206
{
    public class UINet : MonoBehaviour
    {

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
