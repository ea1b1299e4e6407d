/*
 * One reel cell: a sprite picked by icon id from an 11-name table, plus a win ray and an animation
 * that holds its last frame. Awake caches the Icon and Win_Ray children and must run before the
 * other methods are called.
 */
using Common;
using UnityEngine;

namespace _312
{
    public class IconItem : MonoBehaviour
    {
        private UISprite Icons;
        private GameObject Win_Ray;
        private Animation IconAni;
        public byte IconId;

        private static string[] IconName
                = { "UI_Icon_PG", "UI_Icon_CZ", "UI_Icon_NM", "UI_Icon_PT", "UI_Icon_YT", "UI_Icon_XG",
                    "UI_Icon_SJ", "UI_Icon_GL", "UI_Icon_Bonus", "UI_Icon_7", "UI_Icon_HZ" };

        void Awake()
        {
            Icons = transform.FindChild("Icon").GetComponent<UISprite>();
            IconAni = transform.FindChild("Icon").GetComponent<Animation>();
            Win_Ray = transform.FindChild("Win_Ray").gameObject;
            Win_Ray.SetActive(false);
            SetIcon();
        }

        public void SetIcon(byte iconid)
        {
            IconId = iconid;
            Icons.spriteName = IconName[iconid];

            if (iconid > 10)
            {
                Debug.LogError(iconid);
            }
        }

        public void SetIcon()
        {
            // Random.Range with int bounds excludes 11, so ids run 0 to 10, matching the table.
            IconId = (byte)Random.Range(0, 11);
            Icons.spriteName = IconName[IconId];
        }

        public void init()
        {
            Win_Ray.SetActive(false);
            IconAni.wrapMode = WrapMode.Default;
        }

        public void PlayAni()
        {
            Win_Ray.SetActive(true);
            // ClampForever keeps the final frame after playback until init sets Default again.
            IconAni.wrapMode = WrapMode.ClampForever;
            IconAni.Play();
        }

        public void PlayAni(byte code)
        {
            Win_Ray.SetActive(false);
            // Hides the ray and swaps in the given icon, which also updates IconId.
            SetIcon(code);
        }
    }
}
