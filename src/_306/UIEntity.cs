/*
 * Drives a background made of a UISprite, a UISpriteAnimation, a TweenAlpha and an Animation on
 * the same GameObject, switching them on and off in set combinations. Awake fetches all four and
 * only logs an error for each one that is missing. alphaReset rewinds the alpha tween and sets the
 * three animated parts together, and OnlyShowBG, PlayOnce, PlayLoop and Flash_Show build on it.
 */
using UnityEngine;

namespace _306
{
    public class UIEntity : MonoBehaviour
    {
        UISprite bgSprite;
        UISpriteAnimation bgAnimation;
        TweenAlpha bgAlpha;
        Animation alphaAnimation;

        void Awake()
        {
            bgSprite = transform.GetComponent<UISprite>();
            bgAnimation = transform.GetComponent<UISpriteAnimation>();
            bgAlpha = transform.GetComponent<TweenAlpha>();
            alphaAnimation = transform.GetComponent<Animation>();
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

        void Update()
        {
        }

        void alphaReset(bool state)
        {
            bgAlpha.ResetToBeginning();
            alphaAnimation.enabled = state;
            bgAnimation.enabled = state;
            bgAlpha.enabled = state;
        }
        void alphaReset1()
        {

            bgAlpha.ResetToBeginning();
            alphaAnimation.enabled = true;
            bgAnimation.enabled = true;
            bgAlpha.enabled = true;
        }

        public void OnlyShowBG()
        {
            Flash_Show(true);
            // Flash_Show(true) turns the sprite on first. This call then stops all animation,
            // leaving a static background.
            alphaReset(false);
        }

        public void PlayOnce()
        {
            // Leaves the sprite's enabled state as it was.
            alphaReset(true);

        }

        public void PlayLoop()
        {
            alphaReset(true);
            bgSprite.enabled = true;
            // Turns the alpha tween back off after alphaReset, so the loop runs with only the
            // sprite animation and the Animation.
            bgAlpha.enabled = false;
        }
        public void Flash_Show(bool isShow)
        {
            alphaReset(isShow);
            bgSprite.enabled = isShow;
        }
    }

}
