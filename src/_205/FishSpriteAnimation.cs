/*
 * Plays a frame animation on a UISprite by stepping through atlas sprite names. RebuildSpriteList
 * collects the names that start with NamePrefix (all names when it is empty) and sorts them.
 * Update then advances one frame per 1/Framerate seconds of RealTime, and Play, Pause,
 * ResetToBeginning and SetToLastFrame steer the index and active flag. When a non-looping run
 * passes its end, the animation stops, and endOnceCallBack fires once and is cleared.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 鱼类精灵动画类，重写UISpriteAnimation
/// </summary>

namespace _205
{
    [RequireComponent(typeof(UISprite))]
    public class FishSpriteAnimation:MonoBehaviour
    {
        /// <summary>
        /// Number of frames that will be played per second.
        /// </summary>

        public int Framerate = 30;

        /// <summary>
        /// Set this to 'true' to make the animation loop once it reaches the end.
        /// </summary>

        public bool Loop;

        public string NamePrefix; // Replace Sprite if given name starts with this prefix

        public bool PixelSnap;

        public delegate void EndOnceCallBack();
        [HideInInspector]public EndOnceCallBack endOnceCallBack = null;

        protected UISprite mSprite;
        protected float mDelta = 0f;
        protected int mIndex = 0;
        protected bool mActive = true;
        protected List<string> mSpriteNames = new List<string>();

        /// <summary>
        /// False when the list is empty, since Count - 1 is then -1.
        /// </summary>
        public bool isLastFrame { get { return mIndex == mSpriteNames.Count - 1; } }

        /// <summary>
        /// Throws while the name list is empty.
        /// </summary>
        public string CurSpriteName { get { return mSpriteNames[mIndex]; } }

        // 当前帧
        public int CurFrame { get { return mIndex; } }

        void Start() {
            // Runs once at Start. Call it again after changing the atlas or NamePrefix, because
            // Update reads only the cached list.
            RebuildSpriteList();
        }

        void Update()
        {
            // A timeScale of 0 still stops the animation, even though its timing uses RealTime.
            if (Time.timeScale == 0)
                return;
            if (mActive && mSpriteNames.Count > 1 && Application.isPlaying && Framerate > 0)
            {
                mDelta += RealTime.deltaTime;
                float rate = 1f / Framerate;

                if (rate < mDelta)
                {
                    // At most one frame advances per Update, and leftover time carries over.
                    // Example: Framerate 30 gives ≈0.033 s per frame, so a 0.05 s frame advances
                    // once and keeps ≈0.017 s.
                    mDelta = (rate > 0f) ? mDelta - rate : 0f;

                    if (++mIndex >= mSpriteNames.Count)
                    {
                        mIndex = 0;
                        // Without Loop, the sprite stays on the last frame it showed, while the
                        // index is back at 0, so a later Play restarts from the first frame.
                        mActive = Loop;

                        if (!mActive)
                        {
                            if (endOnceCallBack != null)
                            {
                                endOnceCallBack.Invoke();
                                // Cleared after the call, so the callback must be set again before
                                // each run.
                                endOnceCallBack = null;
                            }
                        }
                    }

                    if (mActive) {
                        mSprite.spriteName = mSpriteNames[mIndex];
                        if (PixelSnap) mSprite.MakePixelPerfect();
                    }
                }
            }
        }

        // 重新构造Sprite列表
        public void RebuildSpriteList()
        {
            if (mSprite == null) mSprite = GetComponent<UISprite>();
            mSpriteNames.Clear();

            if (mSprite != null && mSprite.atlas != null)
            {
                List<UISpriteData> sprites = mSprite.atlas.spriteList;

                for (int i = 0, imax = sprites.Count; i < imax; ++i)
                {
                    UISpriteData sprite = sprites[i];

                    if (string.IsNullOrEmpty(NamePrefix) || sprite.name.StartsWith(NamePrefix))
                    {
                        mSpriteNames.Add(sprite.name);
                    }
                }
                // Names sort as strings, so "fish_10" comes before "fish_2" unless the numbers are
                // zero-padded.
                mSpriteNames.Sort();
            }
        }

        public void Play()
        {
            mActive = true;
        }

        public void Pause()
        {
            mActive = false;
        }

        // 恢复到第一帧
        public void ResetToBeginning()
        {
            mActive = true;
            mIndex = 0;

            if (mSprite != null && mSpriteNames.Count > 0)
            {
                mSprite.spriteName = mSpriteNames[mIndex];
                if (PixelSnap) mSprite.MakePixelPerfect();
            }
        }

        public void SetToLastFrame()
        {
            if (mSprite != null && mSpriteNames.Count > 0)
            {
                // Shows the last frame but leaves mActive unchanged, so a running animation
                // reaches its end on the next step.
                mIndex = mSpriteNames.Count - 1;
                mSprite.spriteName = mSpriteNames[mIndex];
                if (PixelSnap) mSprite.MakePixelPerfect();
            }
        }
    }
}
