/*
 * A competition reward and countdown panel. Show fills three reward labels from
 * UICompetition.CompetitionRuleData and sets the preparation time. Hide spends one second moving
 * and shrinking the rule and reward panels toward a button while fading the whole panel, then
 * destroys it. OnDestroy unloads the asset bundle.
 */
using UnityEngine;

namespace Game_208
{
    public class UICompetitionReward : MonoBehaviour
    {
        public GameObject game_title;
        public GameObject game_reward;
        public GameObject game_rule;
        public GameObject game_tips;
        public UILabel prepare_time;
        public AssetBundle assetBundle;
        /// <summary>
        /// Entries 0 to 2 take the first, second and third awards, and Show needs all three
        /// assigned.
        /// </summary>
        public UILabel[] reward_label = new UILabel[3];
        
        public void Show(int _time)
        {
            reward_label[0].text = UICompetition.CompetitionRuleData.iFirstAward.ToString();
            reward_label[1].text = UICompetition.CompetitionRuleData.iSecondAward.ToString();
            reward_label[2].text = UICompetition.CompetitionRuleData.iThirdAward.ToString();
            // UpdateTime can also be called on its own to refresh the countdown.
            UpdateTime(_time);
        }

        public void Hide(GameObject _btn)
        {
            // The last argument, true, makes the target a world position, so both panels fly to
            // the button's on-screen spot.
            TweenPosition.Begin(game_rule, 1f, _btn.transform.position, true);
            TweenPosition.Begin(game_reward, 1f, _btn.transform.position, true);
            TweenScale.Begin(game_rule, 1f, Vector3.one*0.1f);
            TweenScale.Begin(game_reward, 1f, Vector3.one*0.1f);
            GetComponent<TweenAlpha>().Play();
            // AddOnFinished appends to any existing finish handlers rather than replacing them.
            GetComponent<TweenAlpha>().AddOnFinished(() =>
            {
                Destroy(gameObject);
            });
        }

        public void UpdateTime(int _time)
        {
            prepare_time.text = _time.ToString();
        }
        void OnDestroy()
        {
            if (assetBundle)
            {
                assetBundle.Unload(true);
                assetBundle = null;
            }
        }
    }
}
