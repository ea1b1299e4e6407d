/*
 * Places reward tips for one player seat's special fish kills at fixed anchor transforms. Each
 * Show method instantiates a prefab under its anchor. The chain, drill and railgun tips are kept
 * in fields because later calls update them: hit markers, a has-shot notice, and a score
 * coroutine. That coroutine shows the win and destroys the tip, and for the local player it
 * restores gun controls and credits the money. The score methods and the drill and railgun tip
 * methods are coroutines that the caller must start. ReconnectInit removes the kept tips.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Game_208
{
    public class TipEffectInGunControl : MonoBehaviour
    {
        public UIPlayerGroup PlayerGroupGun;

        public Transform FishDeadPos;
        public Transform FishXFYDeadPos;
        public Transform FishSDLSDeadPos;
        public Transform FishZTPDeadPos;
        public Transform FishRailgunDeadPos;
        public Transform FishZDXDeadPos;
        public Transform FishBossDeadPos;

        public GameObject TipEffectBWJ;

        public Transform XFYDeadEffectTipPrefab;
        public Transform SDLSDeadEffectTipPrefab;
        public Transform ZTPDeadEffectTipPrefab;
        public Transform RailgunDeadEffectTipPrefab;
        public Transform ZDXDeadEffectTipPrefab;
        public Transform BOSSDeadEffectTipPrefab;

        /// <summary>
        /// Current chain, drill and railgun tips, kept so later calls and ReconnectInit can reach
        /// them. Each is set back to null once its score has shown.
        /// </summary>
        private SDLSDeadEffectTip _sdlsDeadEffectTip;
        private ZTPEffectTip _ztpEffectTip;
        private RailgunEffectTip _railgunEffectTip;

        // Use this for initialization
        void Start()
        {
	
        }

        // Update is called once per frame
        void Update()
        {
	
        }

        public Vector3 GetPosByType(int type)
        {
            // Types 1 to 4 give the matching anchor's position in Parent_GameUI's local space; any
            // other type returns Vector3.zero.
            Vector3 pos = Vector3.zero;
            switch (type)
            {
                case 1:
                    pos = GameUIManager.Instance.Parent_GameUI.transform.InverseTransformPoint(FishDeadPos.position);
                    break;
                case 2:
                    pos = GameUIManager.Instance.Parent_GameUI.transform.InverseTransformPoint(FishXFYDeadPos.position);
                    break;
                case 3:
                    pos = GameUIManager.Instance.Parent_GameUI.transform.InverseTransformPoint(FishSDLSDeadPos.position);
                    break;
                case 4:
                    pos = GameUIManager.Instance.Parent_GameUI.transform.InverseTransformPoint(FishBossDeadPos.position);
                    break;
            }

            return pos;
        }

        public void PlayTipEffectByType(int type)
        {
            StartCoroutine(DoPlayTipEffectByType(type));
        }

        private IEnumerator DoPlayTipEffectByType(int type)
        {
            // Only type 1 does anything: it shows TipEffectBWJ for 7 seconds.
            switch (type)
            {
                case 1:
                    TipEffectBWJ.SetActive(true);
                    yield return new WaitForSeconds(7);
                    TipEffectBWJ.SetActive(false);
                    break;
            }
            yield return null;
        }

        //---------------地震影响飞鱼死亡特效----------------
        public void ShowXFYDeadEffectTip(int baseRate, long score, int fishId)
        {
            // Each tip is parented to its anchor with its local transform reset, so it sits
            // exactly on the anchor at unit scale. This tip is not kept, so ReconnectInit does not
            // remove it.
            Transform tmp = Instantiate(XFYDeadEffectTipPrefab);
            tmp.parent = FishXFYDeadPos;
            tmp.localPosition = Vector3.zero;
            tmp.localScale = Vector3.one;
            tmp.localEulerAngles = Vector3.zero;
            XFYDeadEffectTip tip = tmp.GetComponent<XFYDeadEffectTip>();
            tip.Show(baseRate, score, fishId);
        }

        //---------------闪电连锁死亡特效----------------
        public void ShowSDLSDeadEffectTip(int baseRate)
        {
            Transform tmp = Instantiate(SDLSDeadEffectTipPrefab);
            tmp.parent = FishSDLSDeadPos;
            tmp.localPosition = Vector3.zero;
            tmp.localScale = Vector3.one;
            tmp.localEulerAngles = Vector3.zero;
            // Stored for SetSDLSDeadEffectTips, which must come after this call and before
            // ShowSDLSDeadEffectScore clears the field.
            _sdlsDeadEffectTip = tmp.GetComponent<SDLSDeadEffectTip>();
            _sdlsDeadEffectTip.Show(baseRate);
        }

        public void SetSDLSDeadEffectTips(Vector3 pos)
        {
            _sdlsDeadEffectTip.SetTipLocation(pos);
        }

        /// <summary>
        /// Runs only when passed to StartCoroutine. The markers are hidden at once, the score shows
        /// after delayTime, and the tip is destroyed 5 s after that.
        /// </summary>
        public IEnumerator ShowSDLSDeadEffectScore(float delayTime, long score)
        {
            _sdlsDeadEffectTip.HideTips();
            yield return new WaitForSeconds(delayTime);
            _sdlsDeadEffectTip.ShowScore(score);
            Destroy(_sdlsDeadEffectTip.gameObject, 5.0f);
            _sdlsDeadEffectTip = null;
        }

        //---------------钻头炮死亡特效----------------
        public void ZTPHasShot()
        {
            // The Unity null check makes this do nothing when no drill tip exists.
            if (_ztpEffectTip) _ztpEffectTip.HasShot();
        }

        public IEnumerator ShowZTPDeadEffectTip(float delayTime, int gunRate)
        {
            yield return new WaitForSeconds(delayTime);
            Transform tmp = Instantiate(ZTPDeadEffectTipPrefab);
            tmp.parent = FishZTPDeadPos;
            tmp.localPosition = Vector3.zero;
            tmp.localScale = Vector3.one;
            tmp.localEulerAngles = Vector3.zero;

            // The tip belongs to the local player when this gun's seat matches the local seat.
            bool isMine = PlayerGroupGun.UserInfo.iDeskStation == CommonBase.MyUserInfo.iDeskStation;

            _ztpEffectTip = tmp.GetComponent<ZTPEffectTip>();
            _ztpEffectTip.Show(gunRate, isMine);

            // Starts this player's running stats score at the gun rate and shows the drill icon.
            PlayerGroupGun.ShowStatsScore(gunRate);
            PlayerGroupGun.ztpStatsIcon.SetActive(true);
            if (isMine)
            {
                GameUIManager.Instance.EnableShotGun();
            }
        }

        public IEnumerator ShowZTPDeadEffectScore(float delayTime, long score)
        {
            // The stats score updates before the wait; the tip's score updates after it.
            PlayerGroupGun.ChangeStatsScore(score, false);
            yield return new WaitForSeconds(delayTime);
            if (_ztpEffectTip)
            {
                _ztpEffectTip.ShowScore(score);
                // Destroy waits delayTime plus 5 s from now, e.g. 7 s for a 2 s delay. The score
                // is credited and the controls restored for the local seat even when the tip is
                // already gone.
                Destroy(_ztpEffectTip.gameObject, delayTime + 5.0f);
                _ztpEffectTip = null;
            }
            PlayerGroupGun.HideStatsScore();
            if (PlayerGroupGun.UserInfo.iDeskStation == CommonBase.MyUserInfo.iDeskStation)
            {
                GameUIManager.Instance.EnableShotGun();
                GameUIManager.Instance.EnableChangeGunRate();
                PlayerGroupGun.RecoverGunStatus();
                FishManager.Instance.ChangeMineMoney(score);
                AudioManager.Instance.PlayBombEndWin();
            }
        }

        //---------------海妖炮死亡特效----------------
        public void RailgunHasShot()
        {
            if (_railgunEffectTip) _railgunEffectTip.HasShot();
        }

        public IEnumerator ShowRailgunDeadEffectTip(float delayTime, int gunRate)
        {
            yield return new WaitForSeconds(delayTime);
            Transform tmp = Instantiate(RailgunDeadEffectTipPrefab);
            tmp.parent = FishRailgunDeadPos;
            tmp.localPosition = Vector3.zero;
            tmp.localScale = Vector3.one;
            tmp.localEulerAngles = Vector3.zero;

            bool isMine = PlayerGroupGun.UserInfo.iDeskStation == CommonBase.MyUserInfo.iDeskStation;

            _railgunEffectTip = tmp.GetComponent<RailgunEffectTip>();
            // isMine is passed on so only the local player's tip turns on auto shooting when its
            // countdown runs out.
            _railgunEffectTip.Show(gunRate, isMine);

            if (isMine)
            {
                GameUIManager.Instance.EnableShotGun();
            }
        }

        public IEnumerator ShowRailgunDeadEffectScore(float delayTime, long score)
        {
            yield return new WaitForSeconds(delayTime);
            if (_railgunEffectTip)
            {
                _railgunEffectTip.ShowScore(score);
                Destroy(_railgunEffectTip.gameObject, delayTime + 5.0f);
                _railgunEffectTip = null;
            }
            // On top of what the drill's end restores, the railgun's end also re-enables gun
            // rotation and fish locking.
            if (PlayerGroupGun.UserInfo.iDeskStation == CommonBase.MyUserInfo.iDeskStation)
            {
                GameUIManager.Instance.EnableShotGun();
                GameUIManager.Instance.IsCanRotateGun = true;
                GameUIManager.Instance.EnableChangeGunRate();
                GameUIManager.Instance.EnableCanUseLockFish();
                PlayerGroupGun.RecoverGunStatus();
                FishManager.Instance.ChangeMineMoney(score);
            }
        }

        //---------------追盾炮死亡特效----------------
        public void ShowZDXDeadEffectTip(CMD_S_HitLhzdxFish hitFish, List<stLhzdxZhenItem> zhenList)
        {
            // This tip is not kept; its Show receives hitFish and zhenList as given.
            Transform tmp = Instantiate(ZDXDeadEffectTipPrefab);
            tmp.parent = FishZDXDeadPos;
            tmp.localPosition = Vector3.zero;
            tmp.localScale = Vector3.one;
            tmp.localEulerAngles = Vector3.zero;
            ZDXDeadEffectTip tip = tmp.GetComponent<ZDXDeadEffectTip>();
            tip.Show(hitFish, zhenList);
        }

        //---------------BOSS鱼死亡特效----------------
        public Transform ShowBossDeadEffectTip(int fishId)
        {
            // Returned to the caller, which manages its lifetime. The first child's sprite is
            // picked by id, so fishId 3 gives "Win_Boss_Fish3".
            Transform tmp = Instantiate(BOSSDeadEffectTipPrefab);
            tmp.parent = FishBossDeadPos;
            tmp.localPosition = Vector3.zero;
            tmp.localScale = Vector3.one;
            tmp.localEulerAngles = Vector3.zero;
            tmp.GetChild(0).GetComponent<UISprite>().spriteName = "Win_Boss_Fish" + fishId;
            return tmp;
        }

        public void ReconnectInit()
        {
            // Destroys any kept tip left from before the reconnect and clears the fields, so later
            // HasShot calls do nothing.
            if (_railgunEffectTip) Destroy(_railgunEffectTip.gameObject);
            _railgunEffectTip = null;
            if (_ztpEffectTip) Destroy(_ztpEffectTip.gameObject);
            _ztpEffectTip = null;
            if (_sdlsDeadEffectTip) Destroy(_sdlsDeadEffectTip.gameObject);
            _sdlsDeadEffectTip = null;
        }
    }
}
