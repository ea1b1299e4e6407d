// Stand-in for NGUI's UISpriteAnimation: steps the UISprite beside it through the atlas sprites named with a prefix.
using System;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(UISprite))]
public class UISpriteAnimation : MonoBehaviour
{
    [SerializeField] int mFPS = 30;
    [SerializeField] string mPrefix = "";
    [SerializeField] bool mLoop = true;
    [SerializeField] bool mSnap = true;

    UISprite mSprite;
    float mDelta;
    int mIndex;
    bool mActive = true;
    List<string> mSpriteNames = new List<string>();

    public int frames
    {
        get { return mSpriteNames.Count; }
    }

    public int framesPerSecond
    {
        get { return mFPS; }
        set { mFPS = value; }
    }

    public string namePrefix
    {
        get { return mPrefix; }
        set
        {
            if (mPrefix != value)
            {
                mPrefix = value;
                RebuildSpriteList();
            }
        }
    }

    public bool loop
    {
        get { return mLoop; }
        set { mLoop = value; }
    }

    public bool isPlaying
    {
        get { return mActive; }
    }

    void Start()
    {
        RebuildSpriteList();
    }

    void Update()
    {
        if (!mActive)
        {
            return;
        }
        // Stops playing here, so isPlaying turns false when there are no frames or the frame rate
        // is zero or less; NGUI only skips the frame and stays active.
        if (mSpriteNames.Count == 0 || mFPS <= 0)
        {
            mActive = false;
            return;
        }
        mDelta += RealTime.deltaTime;
        float rate = 1f / mFPS;
        while (mActive && mDelta >= rate)
        {
            mDelta -= rate;
            if (++mIndex >= mSpriteNames.Count)
            {
                mIndex = 0;
                mActive = mLoop;
            }
            if (mActive)
            {
                ShowFrame();
            }
        }
    }

    void ShowFrame()
    {
        if (mSprite != null && mIndex < mSpriteNames.Count)
        {
            mSprite.spriteName = mSpriteNames[mIndex];
            if (mSnap)
            {
                mSprite.MakePixelPerfect();
            }
        }
    }

    public void RebuildSpriteList()
    {
        if (mSprite == null)
        {
            mSprite = GetComponent<UISprite>();
        }
        mSpriteNames.Clear();
        if (mSprite != null && mSprite.atlas != null)
        {
            foreach (UISpriteData sprite in mSprite.atlas.spriteList)
            {
                if (sprite != null && (string.IsNullOrEmpty(mPrefix) || sprite.name.StartsWith(mPrefix, StringComparison.Ordinal)))
                {
                    mSpriteNames.Add(sprite.name);
                }
            }
            mSpriteNames.Sort(StringComparer.Ordinal);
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

    public void ResetToBeginning()
    {
        mActive = true;
        mIndex = 0;
        mDelta = 0f;
        ShowFrame();
    }
}
