/*
 * The result tip for the bomb fish. Show displays the cannon value and score, spawns the bomb
 * animation under Parent_FirstUI at the hit fish's position (or the origin), removes that fish,
 * and runs the sequence. When the sequence ends, the score appears 2 s later, the fade starts 3 s
 * after that, and the object is destroyed 1 s after the fade finishes. Money is credited only when
 * the hit was the local player's.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Game_208
{
    /// <summary>
    /// 增倍鱼死亡效果提示
    /// </summary>
    public class ZDXDeadEffectTip : MonoBehaviour
    {

        public UILabel baseRateTxt;

        public UILabel scoreTxt;

        public TweenPosition logoTP;

        public TweenAlpha scoreTA;

        public TweenAlpha thisTA;

        private bool _isMine;

        private long _score;

        // Use this for initialization
        void Start()
        {
            thisTA.SetOnFinished(DestroyThis);
        }

        // Update is called once per frame
        void Update()
        {
            
        }

        public void Show ( CMD_S_HitLhzdxFish hitFish, List<stLhzdxZhenItem> zhenList )
        {
            var kindIndex = hitFish.btCannonLevelIndex;
            
            var gunRate = GameManager.Instance.ConfigData.nCannonLevelValList [ kindIndex ];
            
            baseRateTxt.text = GameBase.ParseValue ( gunRate, false );
            
            scoreTxt.text = GameBase.ParseValue ( hitFish.iFishScore, false );

            _score = hitFish.iFishScore;

			// The bomb object is parented to the UI layer rather than to this tip, so the two can
			// be destroyed separately.
			var bombTrans = (Transform) Instantiate (GamePoolManager.Instance.ZDXBombAnimPrefab);
            
            bombTrans.parent = GameUIManager.Instance.Parent_FirstUI;

            Fish fish = null;
            
            // If the hit fish still exists the bomb starts where it is and the fish is removed at
            // once; otherwise the bomb starts at the origin.
            if ( FishManager.Instance.FishList.TryGetValue ( hitFish.dwFishID, out fish ) )
            {
                bombTrans.localPosition = fish.GetFishLocalPosition ();

                FishManager.Instance.DestroyFish ( fish, 0 );
            }
            else 
            {
                bombTrans.localPosition = Vector3.zero;
            }
            
            bombTrans.localScale = Vector3.one;
            
            var bombAnim = bombTrans.GetComponent<ZDXBombAnim>();
            
            // BombAnimCompleteHandler runs once after the last stage.
            bombAnim.Show ( hitFish, zhenList, BombAnimCompleteHandler );

            // Compares the hit's chair with the local player's desk station.
            if ( hitFish.btChairID == CommonBase.MyUserInfo.iDeskStation )
            {
                _isMine = true;
            }
            else 
            {
                _isMine = false;
            }
        }

        private void BombAnimCompleteHandler ()
        {
            // Waits 2 s after the last explosion before revealing the score.
            Invoke( "ShowScore", 2 );
        }

        private void ShowScore ()
        {
            logoTP.enabled = true;

            scoreTA.enabled = true;

            Invoke ( "HideThis", 3 );

            if ( _isMine )
            {
                // The local player's money grows by the full score only when the score is shown,
                // not at the moment of the hit.
                FishManager.Instance.ChangeMineMoney ( _score );

                AudioManager.Instance.PlayBombEndWin ();
            }
        }

        private void HideThis ()
        {
            thisTA.enabled = true;
        }

        private void DestroyThis ()
        {
            // The object is removed one second after the fade ends.
            Destroy ( gameObject, 1 );
        }
    }

}
