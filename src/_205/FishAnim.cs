/*
 * Plays a fish's frame animation in one of two ways. Fish IDs 21 and 23 swap whole textures from
 * their asset data, starting at frame 0. Other IDs pick atlas sprites named Fish or FishDead plus
 * the ID and a two-digit frame, starting at frame 1. _status is -1 before any play, 0 for dying
 * and 1 for alive; PlayAnim sets it and ResetPlay rebuilds the frames. Update waits until the
 * asset or atlas can be fetched, then steps one frame each time 1/Framerate seconds have built up.
 */
using UnityEngine;
using System.Collections.Generic;

namespace _205
{
public class FishAnim : MonoBehaviour
{
		public int FishId;
		public UITexture FishTexture;
		public UISprite FishSprite;
		public int Framerate;

		private FishAssetData _fishAssetData;
		private UIAtlas _fishAtlas;
		private int _curFrame;
		private int _totalFrame;
		private List<Texture> _playList;
		private List<string> _spriteNameList;
		private float _intervalTime;
		private float _rate;
		private bool _isAutoSwitch;
		private int _status = -1;		//0 死亡 1 活动

		// Use this for initialization
		void Start ()
		{
				if (IsTexture)
				{
					_fishAssetData = FishManager.Instance.GetAssetDataById(FishId);

					_rate = 1f / Framerate;
				}
				else
				{
					_fishAtlas = FishManager.Instance.GetAtalsDataById(FishId);
				}

				// If the data is not ready yet, ResetPlay returns early but _status is already 1.
				// Update then starts play once the lookup succeeds.
				PlayAnim(1);
		}
	
		// Update is called once per frame
		void Update ()
		{
				if (IsTexture)
				{
						if (_fishAssetData == null)
						{
								_fishAssetData = FishManager.Instance.GetAssetDataById(FishId);
								
								if (_fishAssetData != null)
								{
										ResetPlay();
								}
								else
								{
										return;
								}
						}
		
						if (_status == -1) return;
			
						_intervalTime += Time.deltaTime;

						float rate = 1f / Framerate;
						if (rate > _intervalTime)
						{
							return;
						}

						// Subtracting one frame's time, instead of resetting to zero, keeps the
						// remainder. At Framerate 10 with 0.13 seconds built up, 0.03 carries
						// over. Only one frame advances per call.
						_intervalTime -= rate;

						// With 8 textures, frames run 0 to 7 and then wrap to 0.
						if (++_curFrame >= _totalFrame)
						{
								_curFrame = 0;

								if (_isAutoSwitch)
								{
										int autoStatus;
										
										if (_status == 0)
										{
												autoStatus = 1;
										}
										else
										{
												autoStatus = 0;
										}

										// PlayAnim is called with isAutoSwitch left false, so the
										// switch happens once and the new status then loops.
										PlayAnim(autoStatus);

										return;
								}
						}
		
						FishTexture.mainTexture = _playList[_curFrame];
				}
				else
				{
						if (FishSprite.atlas== null && _fishAtlas == null)
						{
								_fishAtlas = FishManager.Instance.GetAtalsDataById(FishId);

								if (_fishAtlas != null)
								{
										ResetPlay();
								}
								else
								{
										return;
								}
						}
						
						if (_status == -1) return;
						
						_intervalTime += Time.deltaTime;
						
						float rate = 1f / Framerate;
						if (rate > _intervalTime)
						{
								return;
						}
						
						_intervalTime -= rate;

						// Sprite frames run from 1 to _totalFrame inclusive. With 8 sprites, 08
						// steps to 9, which is over 8, so it wraps to 01.
						if (++_curFrame > _totalFrame)
						{
								_curFrame = 1;

								if (_isAutoSwitch)
								{
										int autoStatus;
										
										if (_status == 0)
										{
												autoStatus = 1;
										}
										else
										{
												autoStatus = 0;
										}
										
										PlayAnim(autoStatus);
										
										return;
								}
						}

						SetFishSpriteName();
				}
		}

		/// <summary>
		/// 播放指定状态的动画 自动切换时播完后切换状态
		/// </summary>
		/// <param name="isAutoSwitch">If set to <c>true</c> auto switch.</param>
		public void PlayAnim(int status, bool isAutoSwitch = false)
		{
				_isAutoSwitch = isAutoSwitch;

				// Asking for the current status keeps the running frame, but the auto-switch flag
				// is still updated.
				if (_status == status)
				{
						return;
				}
		
				_status = status;
		
				ResetPlay();
		}

		public int CurFrame
		{
				get { return _curFrame; }
		}
		
		public bool IsDeadStatus
		{
			get { return _status == 0; }
		}
		
		public void ResetPlay()
		{
				if (IsTexture)
				{
						if (_fishAssetData == null)
						{
								return;
						}
						
						switch (_status)
						{
								case 0:
										_playList = _fishAssetData.deadList;
										break;
								case 1:
										_playList = _fishAssetData.aliveList;
										break;
						}
		
						_curFrame = 0;
						_totalFrame = _playList.Count;
						FishTexture.mainTexture = _playList[_curFrame];
						_intervalTime = 0f;
						_rate = 1f / Framerate;
				}
				else
				{
						if (_fishAtlas == null)
						{
								return;
						}

						FishSprite.atlas = _fishAtlas;
						_curFrame = 1;
						List<UISpriteData> allSprite = _fishAtlas.spriteList;
						int totalCount = allSprite.Count;
						int totalFrame = 0;
						// The frame count is the number of atlas sprites whose names start with
						// this prefix.
						string fishPrefix = ((_status == 1) ? "Fish" : "FishDead") + FishId;
						
						for (int i = 0; i < totalCount; i++)
						{
								UISpriteData data = allSprite[i];
								
								if (data.name.StartsWith(fishPrefix))
								{
										totalFrame++;
								}
						}
						
						_totalFrame = totalFrame;

						SetFishSpriteName();
				}
		}

		private void SetFishSpriteName()
		{
				if (_status == 1)
				{
						FishSprite.spriteName = "Fish" + FishId.ToString() + _curFrame.ToString("00");
				}
				else
				{
						FishSprite.spriteName = "FishDead" + FishId.ToString() + _curFrame.ToString("00");
				}
		}

		private bool IsTexture
		{
			get { return (FishId == 21) || (FishId == 23); }
		}
}

}
