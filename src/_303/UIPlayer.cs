/*
 * Bundles one player's interface widgets (number sprite, head texture, name label, two sprite
 * animations) with an integer id.
 */
using UnityEngine;

namespace _303
{
    public class UIPlayer
    {
        public int id;
        public UISprite Num;
        public UITexture Head;
        public UILabel Name;
        public UISpriteAnimation playerEffect0;
        public UISpriteAnimation playerEffect1;

        /// <summary>
        /// Each field is assigned only for a nonzero id or non-null widget, so a skipped argument
        /// leaves that field at 0 or null.
        /// </summary>
        public UIPlayer(int _id, UISprite _Num, UITexture _Head, UILabel _Name, UISpriteAnimation _effect0, UISpriteAnimation _effect1)
        {
            if (_id != 0)
            {
                id = _id;
            }

            if (_Num != null)
            {
                Num = _Num;
            }

            if (_Head != null)
            {
                Head = _Head;
            }

            if (_Name != null)
            {
                Name = _Name;
            }

            if (_effect0 != null)
            {
                playerEffect0 = _effect0;
            }

            if (_effect1 != null)
            {
                playerEffect1 = _effect1;
            }
        }
    }

}
