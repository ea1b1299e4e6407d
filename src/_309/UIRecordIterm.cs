/*
 * Renders one history entry: three dice faces unpacked from a uint, plus odd/even and big/small
 * icons worked out from their sum. UIRecord calls ReSet for each row and flags the newest one.
 */
using UnityEngine;
using Common;

namespace _309
{
    public class UIRecordIterm : MonoBehaviour
    {
        UISprite IconDaXiao;
        UISprite IconDanShuang;
        GameObject GoFirstRay;
        string[] IcomName = new string[]{
        "",//01
        "LD_JS",//02
        "LD_YS",//03
        "",//04
        "LD_Yan",//05
        "LD_Ge",//06
        "LD_Kongque",//07
        "LD_Ying",//08
        "LD_Lion",
        "LD_Panda",
        "LD_Monkey",
        "LD_Rabit"
    };

        UISprite[] IconShaizi = new UISprite[3];
        void Awake()
        {
            GoFirstRay = UICommonHelp.FindChildByName(this.transform.gameObject, "IsFirst_Ray").gameObject;
            IconDaXiao = UICommonHelp.FindChildByName<UISprite>(this.transform.gameObject, "Icon_DX_Target");
            IconDanShuang = UICommonHelp.FindChildByName<UISprite>(this.transform.gameObject, "Icon_DS_Target");
            for (int i = 0; i < IconShaizi.Length; i++)
            {
                IconShaizi[i] = UICommonHelp.FindChildByName<UISprite>(this.transform.gameObject, "Icon_ShaiZi_Target" + i);
            }
        }
        /// <summary>
        /// value packs four bytes, lowest first. Only bytes 0 to 2 drive the dice sprites, but the
        /// sum also adds byte 3. Example: 0x00030502 gives bytes 2, 5, 3, 0, the sprites "LD_2",
        /// "LD_5", "LD_3" and a total of 10. Since 10 is even, "LD_Shuang" is shown, and since 10
        /// is not above 10, "LD_Xiao" is shown.
        /// </summary>
        public void ReSet(uint value, bool bFirst)
        {
            GoFirstRay.SetActive(bFirst);
            byte[] numRes = new byte[4] { 0, 0, 0, 0 };
            numRes[3] = (byte)((value >> 24) & 0xFF);
            numRes[2] = (byte)((value >> 16) & 0xFF);
            numRes[1] = (byte)((value >> 8) & 0xFF);
            numRes[0] = (byte)(value & 0xFF);
            int total = numRes[0] + numRes[1] + numRes[2] + numRes[3];
            for (int i = 0; i < IconShaizi.Length; i++)
            {
                IconShaizi[i].spriteName = "LD_" + numRes[i];
            }
            if (total % 2 == 0)
            {
                IconDanShuang.spriteName = "LD_Shuang";
            }
            else
            {
                IconDanShuang.spriteName = "LD_Dan";
            }
            // Totals of 11 and up count as big; 10 and below count as small.
            if (total > 10)
            {
                IconDaXiao.spriteName = "LD_Da";
            }
            else
            {
                IconDaXiao.spriteName = "LD_Xiao";
            }
        }
    }
}
