/*
 * A FishAnim variant that uses the texture path for any FishId, with status 2 playing the dead
 * list and status 1 playing the alive list. Start plays status 2. Update waits for the asset data,
 * then steps frames at Framerate. When a pass of any status other than 1 ends, it switches to
 * status 1, which then loops.
 */
using UnityEngine;
namespace Game_208
{
    public class FishAnim21 : FishAnim
    {
        protected override void Start()
        {
            // Unlike the base, _rate is not set here; ResetPlay sets it once data exists.
            _fishAssetData = FishManager.Instance.GetAssetDataById(FishId);
            PlayAnim(2);
        }
    
        protected override void Update()
        {
            if(_fishAssetData == null)
            {
                _fishAssetData = FishManager.Instance.GetAssetDataById(FishId);
                if(_fishAssetData == null)
                {
                    return;
                }
                else
                {
                    ResetPlay();
                }
            }
                
    
            if(_status == -1) return;
            
            _intervalTime += Time.deltaTime;
            float tempRate = 1f / Framerate;
            if(tempRate > _intervalTime)
            {
                return;
            }
            _intervalTime -= tempRate;
            // With status 2 and 8 dead frames, frames 0 to 7 show once, then the alive list plays
            // from frame 0 and keeps looping.
            if(++_curFrame >= _totalFrame)
            {
                _curFrame = 0;
                if(_status != 1)
                {
                    _status = 1;
                    // This sets the status directly rather than going through PlayAnim, so the
                    // auto-switch flag is left unchanged.
                    ResetPlay();
                }
            }
            FishTexture.mainTexture = _playList[_curFrame];
        }
    
        public override void PlayAnim(int status, bool isAutoSwitch = false)
        {
            _isAutoSwitch = isAutoSwitch;
            if(_status == status) return;
            
            _status = status;
            ResetPlay();
        }
    
        public override void ResetPlay()
        {
            if(_fishAssetData == null) return;
    
            // Status 2, not 0, selects the dead list here. Status 0 keeps whatever list was set
            // before.
            switch(_status)
            {
                case 2:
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
            FishTexture.mainTexture = _playList[_curFrame];
            _intervalTime = 0;
            _rate = 1f / Framerate;
        }
    
        public override void SetFishSpriteName()
        {
            if(_status == 1)
            {
                FishSprite.spriteName = "Fish" + FishId.ToString() + _curFrame.ToString("00");
            }
            else
            {
                FishSprite.spriteName = "FishDead" + FishId.ToString() + _curFrame.ToString("00");
            }
        }
    }
}
