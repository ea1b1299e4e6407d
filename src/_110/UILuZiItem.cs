using UnityEngine;

namespace _110
{
    public class UILuZiItem : MonoBehaviour
    {
        /// <summary>
        /// Sprites are set in the Inspector; the script itself only holds the array.
        /// </summary>
        public UISprite[] UISprite_LuZi;
        // Use this for initialization
        void Start()
        {

        }
    }
}
