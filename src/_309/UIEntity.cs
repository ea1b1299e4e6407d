/*
 * Controls a background sprite that can be shown still, animated once or looped. Awake fetches the
 * UISprite, UISpriteAnimation, TweenAlpha and Animation on the same object and logs an error for
 * each one that is missing. The later methods use these components without null checks, so each of
 * them must be present. The public methods switch the components together through alphaReset.
 */
using UnityEngine;

namespace _309
{
    //小奖UI实例化脚本
    public class UIEntity : MonoBehaviour
    {
        private UISprite bgSprite;                      //动画背景Sprite
        private UISpriteAnimation bgAnimation;          //动画背景播放
        private TweenAlpha bgAlpha;                     //动画背景的透明度(使用Animation播放时锁使用,如果不使用转换到上一阶段)
        private UnityEngine.Animation alphaAnimation;

        private void Awake()
        {
            bgSprite = transform.GetComponent<UISprite>();
            bgAnimation = transform.GetComponent<UISpriteAnimation>();
            bgAlpha = transform.GetComponent<TweenAlpha>();
            alphaAnimation = transform.GetComponent<UnityEngine.Animation>();
            if (!bgSprite)
            {
                Debug.LogError("if(!bgSprite)");
            }
            if (!bgAnimation)
            {
                Debug.LogError("if(!bgAnimation)");
            }
            if (!bgAlpha)
            {
                Debug.LogError("if(!bgAlpha)");
            }
            if (!alphaAnimation)
            {
                Debug.LogError("if(!alphaAnimation)");
            }
        }
        private void Update()
        {

        }
        /// <summary>
        /// Rewinds the alpha tween first, then sets the Animation, sprite animation and tween all
        /// to the same enabled state.
        /// </summary>
        private void alphaReset(bool state)
        {
            bgAlpha.ResetToBeginning();
            alphaAnimation.enabled = state;
            bgAnimation.enabled = state;
            bgAlpha.enabled = state;
        }
        private void alphaReset1()
        {
            bgAlpha.ResetToBeginning();
            alphaAnimation.enabled = true;
            bgAnimation.enabled = true;
            bgAlpha.enabled = true;
        }

        //只显示背景(不播放动画)
        public void OnlyShowBG()
        {
            // Flash_Show(true) turns the sprite on. alphaReset(false) then stops the three
            // animation components, leaving the sprite visible with its tween rewound.
            Flash_Show(true);
            alphaReset(false);
        }

        //播放动画(只播放Once)
        public void PlayOnce()
        {
            alphaReset(true);
        }

        //播放动画(循环播放)
        public void PlayLoop()
        {
            alphaReset(true);
            bgSprite.enabled = true;
            bgAlpha.enabled = false;//使动画自身退出回归到动画一阶段
        }

        /// <summary>
        /// With false, the sprite is hidden and every animation component is stopped. With true,
        /// both are turned on.
        /// </summary>
        public void Flash_Show(bool isShow)
        {
            alphaReset(isShow);
            bgSprite.enabled = isShow;
        }
    }
}
