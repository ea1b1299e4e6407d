/*
 * Holds an inspector-assigned array of UISprite references on one object.
 */
using UnityEngine;

namespace _401
{
    public class UILuZiItem : MonoBehaviour
    {
        public UISprite[] UISprite_LuZi;

        void Start()
        {
        
        }
    }
} 
