/*
 * Shows a fish-death tip with base rate, score and fish sprite. Start attaches a fresh vortex
 * effect as a child and hooks the thisTA fade, so the object is destroyed one second after that
 * fade finishes.
 */
using UnityEngine;

namespace Game_208
{
    /// <summary>
    /// 旋风鱼死亡效果提示
    /// </summary>
    public class XFYDeadEffectTip : MonoBehaviour
    {
        public TweenAlpha thisTA;

        public UILabel baseRateTxt;

        public UILabel scoreTxt;

        public UISprite fishSprite;

        // Use this for initialization
        void Start()
        {
            thisTA.SetOnFinished(DestroyThis);

            // The vortex is centred on the tip, scaled to 1.5 and turned 90° on Z.
            var vortex = (Transform)Instantiate ( GamePoolManager.Instance.XFY_VortexPrefab );
            vortex.parent = transform;
            vortex.localPosition = Vector3.zero;
            vortex.localScale = new Vector3(1.5f, 1.5f, 1.5f);
            vortex.localEulerAngles = new Vector3(0, 0, 90);
        }

        // Update is called once per frame
        void Update()
        {
            
        }

        public void Show ( int baseRate, long score, int fishId )
        {
            baseRateTxt.text = GameBase.ParseValue (baseRate, false);

            scoreTxt.text = GameBase.ParseValue (score, false);

            // The fish id is padded to two digits, so 7 gives UI_Game_Fish07.
            fishSprite.spriteName = "UI_Game_Fish" + fishId.ToString("00");
        }

        private void DestroyThis ()
        {
            Destroy ( gameObject, 1 );
        }
    }

}
