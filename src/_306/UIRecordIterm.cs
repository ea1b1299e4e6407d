/*
 * Shows one history cell: ReSet toggles the IsFirst child and sets the LZIcon sprite to IcomName
 * at the byte's index, which must be below 12.
 */
using UnityEngine;

namespace _306
{
    public class UIRecordIterm : MonoBehaviour
    {
        string[] IcomName =
        {
            "", "LD_JS", "LD_YS", "", "LD_Yan", "LD_Ge", "LD_Kongque", "LD_Ying", "LD_Lion", "LD_Panda", "LD_Monkey", "LD_Rabit"
        };

        public void ReSet(byte Index, bool bFirst)
        {
            transform.FindChild("IsFirst").gameObject.SetActive(bFirst);
            transform.FindChild("LZIcon").GetComponent<UISprite>().spriteName = IcomName[Index];
        }
    }
}
