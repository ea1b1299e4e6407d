/*
 * Controls the alpha of the UISprite on the same object, using either the "Shan" clip of its
 * Animation or an NGUI TweenAlpha fade. The blink methods only differ in wrap mode and in whether
 * a TweenAlpha left over from PlayIconBlink is removed first. Awake must run first, because every
 * method writes to Light.
 */
using UnityEngine;

namespace _308
{
    public class UIEntity : MonoBehaviour
    {

        [HideInInspector]
        public UISprite Light;
        bool Active;
        float ShanDuration;
        int Count;

        void Awake()
        {
            Transform trans = transform;
            Light = trans.GetComponent<UISprite>();
        }

        public void PlayBlinkAnima()
        {
            // A TweenAlpha left by TweenIconAlpha is destroyed so it cannot keep driving alpha
            // against the looping clip.
            TweenAlpha tweenAlpha = GetComponent<TweenAlpha>();
            if (tweenAlpha)
            {
                tweenAlpha.enabled = false;
                Destroy(tweenAlpha);
            }
            Light.alpha = 1;
            GetComponent<Animation>().wrapMode = WrapMode.PingPong;
            GetComponent<Animation>().Play("Shan");
        }

        public void StopBlikAnima()
        {
            // Does not stop the clip. It only switches the wrap mode to Once and restores full
            // alpha.
            GetComponent<Animation>().wrapMode = WrapMode.Once;
            Light.alpha = 1;
        }

        public void PlayOneBlikAnima()
        {
            Light.alpha = 1;
            GetComponent<Animation>().wrapMode = WrapMode.Once;
            GetComponent<Animation>().Play("Shan");
        }

        public void StopAlpha()
        {
            Light.alpha = 0;
        }

        /// <summary>
        /// Shows the sprite at full alpha and then, time seconds later, fades it to 0 over 0.2
        /// seconds. CancelInvoke restarts the timer, so repeated calls push the fade back.
        /// </summary>
        public void PlayIconBlink(float time = 0.5f)
        {
            Active = true;
            Light.alpha = 1;
            CancelInvoke("TweenIconAlpha");
            Invoke("TweenIconAlpha", time);
        }

        void TweenIconAlpha()
        {
            TweenAlpha tweener = TweenAlpha.Begin(Light.gameObject, 0.2f, 0f);
            tweener.method = UITweener.Method.EaseOut;
        }
    }

}
