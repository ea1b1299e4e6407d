/*
 * Displays one record entry: the byte picks a sprite name from a fixed table, and a flag toggles
 * the newest-entry marker.
 */
using UnityEngine;

namespace _303
{
    public class UIRecordIterm : MonoBehaviour
    {
        public UISprite UISprite_Icon;
        public GameObject Obj_First;

        string[] IcomName = new string[] { "", "LD_JS", "LD_YS", "", "LD_Yan", "LD_Ge", "LD_Kongque", "LD_Ying", "LD_Lion", "LD_Panda", "LD_Monkey", "LD_Rabit" };

        public  void ReSet(byte Index, bool bFirst)
        {
            Obj_First.SetActive(bFirst);
            UISprite_Icon.spriteName = IcomName[Index];
        }

    }
}
