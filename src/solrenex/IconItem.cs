/*
 * Drives one reel cell. It shows a symbol sprite picked by index into IconName, turns on a win ray
 * with a looping animation for wins, and shows a red-packet overlay with a formatted amount. Awake
 * must run before any other member, since it caches the child objects they all use. It then hides
 * the ray and draws a random symbol.
 */
using LitJson;
using System;
using UnityEngine;

namespace solrenex
{
    public class IconItem : MonoBehaviour
    {
        private UISprite Icons;
        private GameObject Win_Ray;
        private Animation IconAni;


        // 红包动画
        private GameObject GoHongBao;
        private UILabel LbHongBaoVlue;

        public byte IconId;

        /// <summary>
        /// Sprite names indexed by symbol id. SetIcon(byte) with an id of 13 or more indexes past
        /// the end and throws IndexOutOfRangeException.
        /// </summary>
        static string[] IconName = new string[]
            {
                "UI_Icon_J",
                "UI_Icon_Q",
                "UI_Icon_K",
                "UI_Icon_A",
                "UI_Icon_YB",
                "UI_Icon_JZ",
                "UI_Icon_YP",
                "UI_Icon_YRY",
                "UI_Icon_Bonus",
                "UI_Icon_DL",
                "UI_Icon_JY",
                "UI_Icon_HB",
                string.Empty,
            };

        void Awake()
        {
            Icons = transform.FindChild("Icon").GetComponent<UISprite>();
            IconAni = transform.FindChild("Icon").GetComponent<Animation>();
            Win_Ray = transform.FindChild("Win_Ray").gameObject;
            GoHongBao = transform.FindChild("FreeGame_HongBao_Ani").gameObject;
            LbHongBaoVlue = transform.FindChild("FreeGame_HongBao_Ani/Black_Box/Label_Score").GetComponent<UILabel>();
            Win_Ray.SetActive(false);
            SetIcon();
        }


        public void SetIcon(byte iconid)
        {
            IconId = iconid;
            Icons.spriteName = IconName[iconid];
        }

        public void SetIcon()
        {
            //随机出图标的编号
            IconId = (byte)UnityEngine.Random.Range(0, 11);
            Icons.spriteName = IconName[IconId];
        }

        /// <summary>
        /// Undoes PlayAni: hides the ray and the red packet, and puts the wrap mode back from Loop
        /// to Once.
        /// </summary>
        public void init()
        {
            Win_Ray.SetActive(false);
            GoHongBao.SetActive(false);
            IconAni.wrapMode = WrapMode.Once;
        }

        //播放动画
        public void PlayAni()
        {

            Win_Ray.SetActive(true);
            
            IconAni.wrapMode = WrapMode.Loop;
            IconAni.Play();
        }

        /// <summary>
        /// This overload starts no animation: it hides the ray and swaps the cell to symbol code.
        /// </summary>
        public void PlayAni(byte code)
        {
            Win_Ray.SetActive(false);
            SetIcon(code);
        }

        // 红包
        public void PlayHongBaoAnim(long vlue)
        {
            GoHongBao.SetActive(true);
            LbHongBaoVlue.text = GameBase.ParseValue(vlue, false);
        }
    }
}
