/*
 * Draws one history icon. ReSet toggles the "IsFirst" child and picks the sprite by using the byte
 * code as an index into an 18-entry name table.
 */
using UnityEngine;


namespace _308
{
    public class UIRecordIterm : MonoBehaviour
    {

        private string[] IcomName = { 
            "LD_YTl","LD_Orange" ,
            "LD_PT", "LD_Bell",
            "LD_Watermelon", "LD_Star" ,
            "LD_77","LD_Bar",
            "LD_Orange_small" ,"LD_PT_small",
            "LD_Bell_small" , "LD_Watermelon_small",
            "LD_Star_small", "LD_77_small",
            "LD_Bar_small","LD_Prize",
           "LD_Lucky","LD_ZS"};

        /// <summary>
        /// Index must be below 18 or the table lookup throws; both children are looked up again on
        /// every call.
        /// </summary>
        public void ReSet(byte Index, bool bFirst)
        {
            transform.FindChild("IsFirst").gameObject.SetActive(bFirst);
            transform.FindChild("LZIcon").GetComponent<UISprite>().spriteName = IcomName[Index];
        }
    }
}
