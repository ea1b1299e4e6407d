/*
 * Plays a fish's frame animation in one of two ways, chosen by FishId. Ids 23, 21 and 25 swap
 * textures from FishAssetData lists on FishTexture, and every other id sets sprite names from an
 * atlas on FishSprite. Start loads the asset and plays status 1. Update keeps retrying the load
 * until it succeeds, then steps frames at Framerate. At the end of a pass it either loops or, when
 * auto switch was requested, flips between status 0 (dead lists) and status 1 (alive lists).
 * PlayAnim sets the status and ResetPlay rebuilds the frame source and counters.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Game_208
{
    public class FishAnim : MonoBehaviour
    {
        public int FishId;
        public UITexture FishTexture;
        public UISprite FishSprite;
        public int Framerate;

        protected FishAssetData _fishAssetData;
        protected UIAtlas _fishAtlas;

        /// <summary>
        /// The texture path counts frames 0 to _totalFrame-1. The sprite path counts 1 to
        /// _totalFrame, matching the two-digit suffixes on the sprite names.
        /// </summary>
        protected int _curFrame = 0;
        protected int _totalFrame;
        protected List<Texture> _playList;
        protected List<string> _spriteNameList;
        protected float _intervalTime = 0;
        /// <summary>
        /// -1 means nothing plays; Update does nothing until PlayAnim sets a status.
        /// </summary>
        protected int _status = -1;
        protected float _rate;
        protected bool _isAutoSwitch;

        protected virtual void Start()
        {
            if (FishId == 23 || FishId == 21 || FishId == 25)
            {
                _fishAssetData = FishManager.Instance.GetAssetDataById(FishId);
                _rate = 1f / Framerate;
            }
            else
            {
                _fishAtlas = FishManager.Instance.GetAtalsDataById(FishId);
            }
            PlayAnim(1);
        }

        protected virtual void Update()
        {
            if (FishId == 23 || FishId == 21 || FishId == 25)
            {
                // Asset data may be missing at Start. Retrying every frame, then calling ResetPlay
                // when the data arrives, starts the animation that was already requested.
                if (_fishAssetData == null)
                {
                    _fishAssetData = FishManager.Instance.GetAssetDataById(FishId);
                    if (_fishAssetData == null)
                    {
                        return;
                    }
                    else
                    {
                        ResetPlay();
                    }
                }

                if (_status == -1) return;

                _intervalTime += Time.deltaTime;
                // At most one frame advances per Update, and leftover time carries over. At
                // Framerate 10, a 0.25 s update advances one frame and keeps 0.15 s, which
                // advances the next frame on the following Update.
                float tempRate = 1f / Framerate;
                if (tempRate > _intervalTime)
                {
                    return;
                }
                _intervalTime -= tempRate;
                if (++_curFrame >= _totalFrame)
                {
                    _curFrame = 0;
                    if (_isAutoSwitch)
                    {
                        // With auto switch, the end of a pass starts the other status from its
                        // first frame instead of looping.
                        PlayAnim(_status == 0 ? 1 : 0);
                        return;
                    }
                }
                FishTexture.mainTexture = _playList[_curFrame];
            }
            else
            {
                // The atlas is fetched only when neither the sprite nor the cached field has one.
                if (FishSprite.atlas == null && _fishAtlas == null)
                {
                    _fishAtlas = FishManager.Instance.GetAtalsDataById(FishId);
                    if (_fishAtlas == null)
                    {
                        return;
                    }
                    ResetPlay();
                }

                if (_status == -1) return;

                _intervalTime += Time.deltaTime;
                float tempRate = 1f / Framerate;
                if (tempRate > _intervalTime)
                {
                    return;
                }
                _intervalTime -= tempRate;
                // The test uses > because sprite frames run from 1 to the count. With 12 frames,
                // frame 12 shows, and the next step wraps to 1.
                if (++_curFrame > _totalFrame)
                {
                    _curFrame = 1;
                    if (_isAutoSwitch)
                    {
                        PlayAnim(_status == 0 ? 1 : 0);
                        return;
                    }
                }
                SetFishSpriteName();
            }
        }

        public virtual void PlayAnim(int status, bool isAutoSwitch = false)
        {
            _isAutoSwitch = isAutoSwitch;
            // Asking for the current status again does not restart it, but it still updates the
            // auto-switch flag.
            if (_status == status) return;

            _status = status;
            ResetPlay();
        }

        public virtual void ResetPlay()
        {
            if (FishId == 23 || FishId == 21 || FishId == 25)
            {
                // Without asset data, the status stays set and Update's retry calls this again
                // later.
                if (_fishAssetData == null) return;

                // Only statuses 0 and 1 pick a list; any other status keeps the previous list.
                switch (_status)
                {
                    case 0:
                        {
                            _playList = _fishAssetData.deadList;
                            break;
                        }
                    case 1:
                        {
                            _playList = _fishAssetData.aliveList;
                            break;
                        }
                }

                _curFrame = 0;
                _totalFrame = _playList.Count;
                // An empty list makes this index out of range.
                FishTexture.mainTexture = _playList[_curFrame];
                _intervalTime = 0;
                _rate = 1f / Framerate;
            }
            else
            {
                if (_fishAtlas == null) return;
                FishSprite.atlas = _fishAtlas;

                _curFrame = 1;

                List<UISpriteData> dataList = _fishAtlas.spriteList;
                int listCount = dataList.Count;
                int count = 0;

                // Atlas sprites whose names start with this prefix are counted to get the frame
                // total. SetFishSpriteName then appends the frame as two digits, so Fish7 plus
                // frame 1 gives Fish701.
                string tempName = (_status == 1 ? "Fish" : "FishDead") + FishId;
                for (int i = 0; i < listCount; i++)
                {
                    UISpriteData tempSprite = dataList[i];
                    if (tempSprite.name.StartsWith(tempName))
                    {
                        count++;
                    }
                }
                _totalFrame = count;
                SetFishSpriteName();
            }

            

        }

        public virtual void SetFishSpriteName()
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

        /// <summary>
        /// Fish24TargetControl reads this to pick its per-frame offset.
        /// </summary>
        public int CurFrame
        {
            get
            {
                return _curFrame;
            }
        }

        public bool IsDeadStatus
        {
            get
            {
                return _status == 0;
            }
        }
    }
}
