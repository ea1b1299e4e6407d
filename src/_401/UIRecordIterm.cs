/*
 * Shows one past-result row as four sprites, Lz0 to Lz3, filled from a byte array by ReSet.
 */
using UnityEngine;
using Common;

namespace _401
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

        public void ReSet(byte[] resulestIndex)
        {
            for (int i = 0; i < IcomAnima.Length; i++)
            {
                // Byte is unsigned, so any nonzero value shows "Txt_Win"; the array needs at least
                // four entries.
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
