/*
 * Drives the background flash effect of an item built from a sprite, a sprite animation, an alpha
 * tween and an Animation on the same object. The public methods combine alphaReset, which rewinds
 * the tween and switches all three effects on or off together, with turning the sprite itself on
 * or off.
 */
using UnityEngine;
namespace _303
{
    /// <summary>
    /// 道具类
    /// </summary>
    public class UIEntity : MonoBehaviour
    {
        private UISprite bgSprite;//背景播放
        private UISpriteAnimation bgAnimation;//图集切换
        private TweenAlpha bgAlpha;//闪烁
        private Animation alphaAnimation;//闪烁时间
        // Use this for initialization
        void Awake()
        {
            // All four components must be on this object. Each missing one is logged, and later
            // calls would fail on it.
            bgSprite = transform.GetComponent<UISprite>();
            bgAnimation = transform.GetComponent<UISpriteAnimation>();
            bgAlpha = transform.GetComponent<TweenAlpha>();
            alphaAnimation = transform.GetComponent<Animation>();
            if (!bgSprite)
                Debug.LogError("if(!bgSprite)");
            if (!bgAnimation)
                Debug.LogError("if(!bgAnimation)");
            if (!bgAlpha)
                Debug.LogError("if(!bgAlpha)");
            if (!alphaAnimation)
                Debug.LogError("if(!alphaAnimation)");
        }
       
        // Update is called once per frame
        void Update()
        {
        
        }

        //重置效果
        void alphaReset(bool state)
        {
            // The tween is rewound before toggling so that a restart begins from its first value.
            bgAlpha.ResetToBeginning();
            alphaAnimation.enabled = state; 
            bgAnimation.enabled = state;
            bgAlpha.enabled = state;
    
        }

        //重置效果不隐藏
        void alphaReset1()
        {
           
            bgAlpha.ResetToBeginning();
            alphaAnimation.enabled = true;
            bgAnimation.enabled = true;
            bgAlpha.enabled = true;
        }


        //只显示背景
        public void OnlyShowBG()
        {         
            // Enables the sprite and then stops every effect, leaving a still background.
            Flash_Show(true);
            alphaReset(false);
        }
        
        //闪烁一次
        public void PlayOnce()
        {
           
            alphaReset(true);
        }

        //闪烁
        public void PlayLoop()
        {
            alphaReset(true);
            bgSprite.enabled = true;
            // The tween is turned off again so the sprite keeps full visibility while the frame
            // animation and the clip run.
            bgAlpha.enabled = false;
        }

        public void Flash_Show(bool isShow)
        {
            alphaReset(isShow);
            bgSprite.enabled = isShow;
        }

    }
}
