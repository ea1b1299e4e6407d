// Stand-in for NGUI's UISprite, UITexture, UIAtlas and UISpriteData: the atlas, sprite name, texture and fill kept as set.
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class UISpriteData
{
    public string name = "Sprite";
    public int width;
    public int height;
}

public class UIAtlas : MonoBehaviour
{
    [SerializeField] List<UISpriteData> mSprites = new List<UISpriteData>();

    public List<UISpriteData> spriteList
    {
        get { return mSprites; }
        set { mSprites = value ?? new List<UISpriteData>(); }
    }

    internal UISpriteData Find(string spriteName)
    {
        foreach (UISpriteData s in mSprites)
        {
            if (s != null && s.name == spriteName)
            {
                return s;
            }
        }
        return null;
    }
}

public class UISprite : UIWidget
{
    [SerializeField] UIAtlas mAtlas;
    [SerializeField] string mSpriteName = "";
    [SerializeField] float mFillAmount = 1f;

    public UIAtlas atlas
    {
        get { return mAtlas; }
        set { mAtlas = value; }
    }

    public string spriteName
    {
        get { return mSpriteName; }
        set { mSpriteName = value ?? ""; }
    }

    public float fillAmount
    {
        get { return mFillAmount; }
        set { mFillAmount = Mathf.Clamp01(value); }
    }

    // Takes the size of the sprite in the atlas, when the atlas knows it.
    public override void MakePixelPerfect()
    {
        base.MakePixelPerfect();
        // Uses the bare sprite size; NGUI also adds the sprite's padding, scales by the atlas
        // pixel size and rounds odd sizes up to even.
        UISpriteData sp = mAtlas == null ? null : mAtlas.Find(mSpriteName);
        if (sp != null && sp.width > 0 && sp.height > 0)
        {
            mWidth = sp.width;
            mHeight = sp.height;
        }
    }
}

public class UITexture : UIWidget
{
    [SerializeField] Texture mTexture;

    public Texture mainTexture
    {
        get { return mTexture; }
        set { mTexture = value; }
    }

    public override void MakePixelPerfect()
    {
        base.MakePixelPerfect();
        if (mTexture != null && mTexture.width > 0 && mTexture.height > 0)
        {
            mWidth = mTexture.width;
            mHeight = mTexture.height;
        }
    }
}
