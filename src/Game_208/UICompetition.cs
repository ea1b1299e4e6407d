/*
 * A competition rules panel. On Start it copies six fields of the static CompetitionRuleData into
 * labels and wires the close button. Closing plays the TweenAlpha in reverse and, when the fade
 * ends, asks GameManager to destroy the panel. OnDestroy unloads the attached asset bundle.
 */
using UnityEngine;

namespace Game_208
{
    /// <summary>
    /// 竞赛
    /// </summary>
    public class UICompetition : MonoBehaviour
    {
        public UIButton UIBtn_Close;

        public UILabel UIL_Score;

        public UILabel UIL_FirstReward;

        public UILabel UIL_SecondReward;

        public UILabel UIL_ThirdReward;

        public UILabel UIL_ExtraScore;

        public UILabel UIL_Time;

        public AssetBundle assetBundle;
        /// <summary>
        /// Shared static rule data that RefreshUI and UICompetitionReward.Show both read; it has to
        /// be filled before either of them runs.
        /// </summary>
        public static CMD_S_CompetitionRule CompetitionRuleData;

        // Use this for initialization
        void Start()
        {
            if (UIBtn_Close)
            {
                // EventDelegate.Set replaces any handlers already on onClick.
                EventDelegate.Set(UIBtn_Close.onClick, OnBtnClosePress);
            }

            RefreshUI();
        }
        public void DestroyGameObject()
        {
            GameManager.Instance.DestroyGameObject(gameObject);

        }
        // Update is called once per frame
        void Update()
        {

        }

        private void OnBtnClosePress()
        {
            GetComponent<TweenAlpha>().PlayReverse();

            // SetOnFinished replaces earlier finish handlers, so destruction runs only once the
            // reverse fade completes.
            GetComponent<TweenAlpha>().SetOnFinished(DestroyGameObject);
        }

        public void RefreshUI()
        {
            UIL_Score.text = CompetitionRuleData.iCompetitionLowScore.ToString();
            UIL_FirstReward.text = CompetitionRuleData.iFirstAward.ToString();
            UIL_SecondReward.text = CompetitionRuleData.iSecondAward.ToString();
            UIL_ThirdReward.text = CompetitionRuleData.iThirdAward.ToString();
            UIL_Time.text = CompetitionRuleData.iCompetitionTime.ToString();
            UIL_ExtraScore.text = CompetitionRuleData.iExtraScore.ToString();
        }
        void OnDestroy()
        {
            if (assetBundle)
            {
                // Unload(true) also unloads the objects loaded from the bundle, and the field is
                // cleared afterwards.
                assetBundle.Unload(true);
                assetBundle = null;
            }
        }
    }
}
