/*
 * A blinking light built on a MeshRenderer. LoadTexture fills four texture slots asynchronously,
 * and StartFlash/StopFlash switch the per-frame blink on and off; slot 3 serves as the rest
 * texture between colour frames.
 */
using UnityEngine;

public class UILight : MonoBehaviour {

	[HideInInspector]
	public MeshRenderer mLightRender;
	
	[HideInInspector]
	public Texture[] mTexture = new Texture[4];

	/// <summary>
	/// A value of -1 means not flashing. Otherwise it is the texture slot shown on odd blink steps.
	/// </summary>
	int mColorIndex = -1;
	float mDuration = 0.3f;
	float mCurTime = 0;
	int mCount = 0;

	void Start () 
	{
		mLightRender = GetComponent<MeshRenderer>();
	}
	 
	public void LoadTexture()
	{
        LuaFramework.GameResourceManager gameRes = LuaFramework.LuaHelper.GetGameResManager();
        gameRes.LoadPrefab("Common/Image/Light/Light_Red.u3d", "Light_Red", (assetobj) =>
        {
            if (assetobj == null || assetobj[0] == null)
            {
                return;
            }
            mTexture[0] = (Texture)assetobj[0];
        });

	    gameRes.LoadPrefab("Common/Image/Light/Light_Green.u3d", "Light_Green", (assetobj) =>
	    {
	        if (assetobj == null || assetobj[0] == null)
	        {
	            return;
	        }
	        mTexture[1] = (Texture)assetobj[0];
	    });

	    gameRes.LoadPrefab("Common/Image/Light/Light_Yellow.u3d", "Light_Yellow", (assetobj) =>
	    {
	        if (assetobj == null || assetobj[0] == null)
	        {
	            return;
	        }
	        mTexture[2] = (Texture)assetobj[0];
	    });

	    gameRes.LoadPrefab("Common/Image/Light/Light_White.u3d", "Light_White", (assetobj) =>
	    {
	        if (assetobj == null || assetobj[0] == null)
	        {
	            return;
	        }
	        mTexture[3] = (Texture)assetobj[0];
	    });

	}
	void Update()
	{
		// Every mDuration seconds of real time the step count rises and even counts show slot 3.
		// For example, StartFlash(0) shows slot 3, then slot 0 at 0.3 s, slot 3 at 0.6 s, and so
		// on. A slot whose asynchronous load has not finished is skipped and the current texture
		// stays.
		if (0 <= mColorIndex)
		{
			mCurTime += RealTime.deltaTime;
			if (mDuration <= mCurTime)
			{
				++mCount;
				int nIndex = (mCount % 2 == 0) ? 3 : mColorIndex;
				if (null != mTexture[nIndex])
				{
					mLightRender.material.mainTexture = mTexture[nIndex];
				}
				mCurTime = 0;
			}
		}
	}

	/// <summary>
	/// mLightRender must already be set by Start. enabled must be true so that Update runs.
	/// </summary>
	public void StartFlash(int nColor)
	{
		mColorIndex = nColor;
		mLightRender.material.mainTexture = mTexture[3];
		mCurTime = 0;
		mCount = 0;
		enabled = true;
	}

	public void StopFlash()
	{
		mLightRender.material.mainTexture = mTexture[3];
		mColorIndex = -1;
		mCurTime = 0;
		mCount = 0;
		enabled = false;
	}
}
