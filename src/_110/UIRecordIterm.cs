/*
 * Shows one history row as four win/lose marks. Awake finds the sprites "Lz0" to "Lz3", and ReSet
 * sets each one from the matching byte.
 */
using UnityEngine;
using Common;
namespace _110
{
    public class UIRecordIterm : MonoBehaviour
    {
        UISprite[] IcomAnima = new UISprite[4];
        void Awake()
        {
            for (int i = 0; i < IcomAnima.Length; i++)
            {
                IcomAnima[i] = UICommonHelp.FindChildByName<UISprite>(gameObject, "Lz" + i);
            }
        }

        /// <summary>
        /// The array needs at least four entries and any extra bytes are ignored. A byte above zero
        /// shows "Txt_Win"; zero shows "Txt_Lose".
        /// </summary>
        public void ReSet(byte[] resulestIndex)
        {
            for (int i = 0; i < IcomAnima.Length; i++) 
            {
                if (resulestIndex[i] > 0)
                {
                    IcomAnima[i].spriteName = "Txt_Win";
                }
                else
                {
                    IcomAnima[i].spriteName = "Txt_Lose";
                }
            }
        }


    }
}
