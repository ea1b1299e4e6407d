/*
 * Shows a chain-lightning reward tip. It adds a fire effect on start, then counts and places a
 * marker for each hit passed to SetTipLocation. At the end it runs the markers' alpha tween and
 * shows the score, starting the tip's own alpha tween three seconds later.
 */
using UnityEngine;

namespace Game_208
{
    public class SDLSDeadEffectTip : MonoBehaviour
    {
        public UILabel baseRateTxt;
        public UILabel scoreTxt;
        public TweenAlpha scoreTA;
        public TweenAlpha thisTA;
        public TweenAlpha tipsTA;
        public UILabel tipsTxt;

        private int tipsCount;

        // Use this for initialization
        void Start()
        {
            Transform fire = Instantiate(GamePoolManager.Instance.SDLS_Fire_0Prefab);
            fire.parent = baseRateTxt.transform.parent;
            // The fire effect sits at a fixed offset under the rate label's parent.
            fire.localPosition = new Vector3(2, 148f, 0);
            fire.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            fire.localEulerAngles = Vector3.zero;
        }

        // Update is called once per frame
        void Update()
        {
	
        }

        public void Show(int baseRate)
        {
            baseRateTxt.text = GameBase.ParseValue(baseRate, false);
            tipsCount = 0;
        }

        public void ShowScore(long score)
        {
            scoreTA.enabled = true;
            scoreTxt.text = GameBase.ParseValue(score, false);
            Invoke("HideThis", 3.0f);
        }

        private void HideThis()
        {
            thisTA.enabled = true;
        }

        public void SetTipLocation(Vector3 pos)
        {
            // Converts the world position into this tip's local space. Each call counts one more
            // hit and shows the count, which Show resets to 0.
            tipsTA.transform.localPosition = transform.InverseTransformPoint(pos);
            tipsCount++;
            tipsTxt.text = tipsCount.ToString();
        }

        public void HideTips()
        {
            tipsTA.enabled = true;
        }
    }
}
