/*
 * Turns a result index into a sprite name for one history row and toggles a flash marker. Init
 * builds "UI_BT_" + logo part + "_" + size part. GetCarType maps each pair of indices to one entry
 * of strCarType, and GetColorType maps even indices to Big and odd ones to Small.
 */
using UnityEngine;
using Common;
namespace _307
{
    public class UIResultIterm : MonoBehaviour
    {


        private UISprite IconLogo;
        private GameObject GoFlash;

        private string[] strBigSmall =new string[]{"Big","Small"};
        private string[] strCarType = new string[] { "Benz", "BMW", "Audi", "Volkswagen" };
        private void Awake()
        {
            InstanceUI();
        }

        private void InstanceUI()
        {
            IconLogo = UICommonHelp.FindChildByName<UISprite>(transform.gameObject, "Icon");
            GoFlash = UICommonHelp.FindChildByName(transform.gameObject, "Flash").gameObject;
        }

        /// <summary>
        /// 初始化开奖结果
        /// </summary>
        /// <param name="byResultIndex"></param>
        /// <param name="IsFirst">是否为第一个</param>
        public void Init(int byResultIndex, bool IsFirst=false)
        {
            if (IsFirst)
            {
                if (!GoFlash.activeSelf)
                {
                    GoFlash.SetActive(true);
                }
            }
            else
            {
                if (GoFlash.activeSelf)
                {
                    GoFlash.SetActive(false);
                }
            }
            // For index 5, GetCarType returns the third entry of strCarType, and 5 % 2 is 1, so
            // GetColorType returns Small and the name ends with "_Small".
            IconLogo.spriteName = "UI_BT_" + GetCarType(byResultIndex) + "_" + GetColorType(byResultIndex);
        }
        string GetCarType(int index)
        {
            if (index >= 0 && index < 2)
            {
                return strCarType[0];
            }
            if (index >= 2 && index < 4)
            {
                return strCarType[1];
            }
            if (index >= 4 && index < 6)
            {
                return strCarType[2];
            }
            if (index >= 6 && index < 8)
            {
                return strCarType[3];
            }
            // Indices outside 0 to 7 give an empty logo part, so the sprite name is built with an
            // empty segment.
            return string.Empty;
        }
        /// <summary>
        /// 得到奇数偶数
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        string GetColorType(int index)
        {
            string result = string.Empty;
            // In C# a negative odd index gives -1 here, which falls to default and returns an
            // empty string.
            int mod = index % 2;
            switch (mod)
            {
                case 0:
                    result = strBigSmall[0];
                break;
                case 1:
                    result = strBigSmall[1];
                break;
                default:
                break;
            }
            return result;
        }
    }
}
