/*
 * Shows the points-match rule panel. Start wires the close button and fills the labels from the
 * static CompetitionRuleData, which must be set before the panel starts. Closing plays the
 * TweenAlpha in reverse and hands the object to GameManager once the fade ends. OnDestroy unloads
 * the panel's asset bundle together with the objects loaded from it.
 */
using UnityEngine;
namespace _205
{
	public class UICompetition :MonoBehaviour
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
		/// Static, so it is shared by every panel and also read by UICompetitionReward.
		/// </summary>
		public static CMD_GM_S_Match_RuleInfo CompetitionRuleData;
		void Start ()
		{
			if(UIBtn_Close)
			{
				EventDelegate.Set(UIBtn_Close.onClick,OnBtnClosePress);
			}
			RefreshUI();
		}
		void Update ()
		{
		}
		
		public void DestroyGameObject()
		{
			GameManager.Instance.DestroyGameObject(gameObject);
		}
		void OnBtnClosePress()
		{
			GetComponent<TweenAlpha>().PlayReverse();
			// SetOnFinished replaces any earlier finish callbacks on this tween, so only the
			// destroy runs after the fade.
			GetComponent<TweenAlpha>().SetOnFinished(DestroyGameObject);
		}
		
		///<summary>
		/// 刷新积分比赛界面
		///</summary>
		public void RefreshUI()
		{
			UIL_Score.text = CompetitionRuleData.iCompetitionLowScore.ToString();
			UIL_FirstReward.text = CompetitionRuleData.iFirstAward.ToString();
			UIL_SecondReward.text= CompetitionRuleData.iSecondAward.ToString();
			UIL_ThirdReward.text= CompetitionRuleData.iThirdAward.ToString();
			UIL_Time.text = CompetitionRuleData.iCompetitionTime.ToString();
			UIL_ExtraScore.text = CompetitionRuleData.iExtraScore.ToString();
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
