/*
 * Shows one slot-machine symbol. The child "Icon" sprite takes its name from the IconName table by
 * id, and the "Win_Ray" glow together with the icon's Animation marks a win. Awake hides the glow
 * and picks a random symbol. SetIcon changes the symbol, PlayAni starts the looping highlight, and
 * init lets it stop.
 */
using UnityEngine;

namespace _316
{
    public class IconItem : MonoBehaviour
    {
        private UISprite Icons;
        /// <summary>
        /// 获奖时光彩
        /// </summary>
        private GameObject Win_Ray;

        private Animation IconAni;

        /// <summary>
        /// Sprite names indexed by symbol id 0–8; entry 8 is string.Empty rather than a sprite
        /// name.
        /// </summary>
        private static string[] IconName = new string[] { "UI_Icon_SZ3", "UI_Icon_SZ2", "UI_Icon_SZ1", "UI_Icon_XJ", "UI_Icon_QKL", "UI_Icon_ZH", "UI_Icon_CM", "UI_Icon_NDS", string.Empty };

        /// <summary>
        /// 图标对应的ID
        /// </summary>
        public byte IconId;

        void Awake()
        {
            Icons = transform.FindChild("Icon").GetComponent<UISprite>();
            IconAni = transform.FindChild("Icon").GetComponent<Animation>();
            Win_Ray = transform.FindChild("Win_Ray").gameObject;
            Win_Ray.SetActive(false);
            SetIcon();
        }

        /// <summary>
        /// 设置当前图标显示
        /// </summary>
        /// <param name="iconid"></param>
        public void SetIcon(byte iconid)
        {
            this.IconId = iconid;

            
            // Ids above 8 are logged and fall back to entry 8, so an id such as 12 never indexes
            // past the table.
            if (iconid > 8)
            {
                Debug.LogError(iconid);
                Icons.spriteName = IconName[8];
            }
            else
            {
                Icons.spriteName = IconName[iconid];
            }
        }

        /// <summary>
        /// 设置当前图标显示（随机显示）
        /// </summary>
        public void SetIcon()
        {
            // Random.Range with int bounds excludes the upper bound, so random symbols are 0–7 and
            // never entry 8.
            this.IconId = (byte)UnityEngine.Random.Range(0, 8);
            Icons.spriteName = IconName[IconId];
        }

        /// <summary>
        /// 自动停掉
        /// </summary>
        public void init()
        {
            Win_Ray.SetActive(false);
            // With Once, the clip stops at its end instead of repeating.
            IconAni.wrapMode = WrapMode.Once;
        }

        /// <summary>
        /// 播放动画
        /// </summary>
        public void PlayAni()
        {
            Win_Ray.SetActive(true);
            IconAni.wrapMode = WrapMode.Loop;
            IconAni.Play();
        }

        /// <summary>
        /// Hides the glow and replaces the symbol with code; no animation is started here.
        /// </summary>
        public void PlayAni(byte code)
        {
            Win_Ray.SetActive(false);
            SetIcon(code);
        }
    }
}
