/*
 * Displays the three match reward amounts from UICompetition.CompetitionRuleData and a countdown
 * label that UpdateTime rewrites. Hide shrinks the rule and reward panels toward a button over one
 * second while playing the TweenAlpha, then destroys the object when the fade finishes. OnDestroy
 * unloads its asset bundle.
 */
using UnityEngine;

namespace _205
{
public class UICompetitionReward :MonoBehaviour
	{
		public GameObject game_title;										///< 打开
		public GameObject game_reward;									///< 打开内容
		public GameObject game_rule;
		public GameObject game_tips;

		/// <summary>
		/// Show writes indices 0 to 2, so all three labels must be assigned.
		/// </summary>
		public UILabel[] reward_label = new UILabel[3];
		public UILabel prepare_time;

		public AssetBundle assetBundle;

		public void Show(int _time)
		{
			reward_label[0].text = UICompetition.CompetitionRuleData.iFirstAward.ToString();
			reward_label[1].text = UICompetition.CompetitionRuleData.iSecondAward.ToString();
			reward_label[2].text = UICompetition.CompetitionRuleData.iThirdAward.ToString();
			UpdateTime(_time);
		}

		public void Hide(GameObject _btn)
		{
            // The final true makes the target a world-space position, matching the button's world
            // position.
            TweenPosition.Begin(game_rule, 1f, _btn.transform.position, true);
            TweenPosition.Begin(game_reward, 1f, _btn.transform.position, true);
            TweenScale.Begin(game_rule, 1f, Vector3.one * 0.1f);
            TweenScale.Begin(game_reward, 1f, Vector3.one * 0.1f);
			GetComponent<TweenAlpha>().Play ();
			// AddOnFinished appends rather than replaces, so earlier finish callbacks on this
			// tween still run before the destroy.
			GetComponent<TweenAlpha>().AddOnFinished(()=>{
				Destroy(this.gameObject);
			});
		}

		public void UpdateTime(int _time)
		{
			prepare_time.text = _time.ToString();
		}

		void OnDestroy()
		{
			if (assetBundle != null) 
			{
				assetBundle.Unload (true);
				assetBundle = null;
			}
		}
	}
}
