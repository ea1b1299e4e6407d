/*
 * Plays the dice cup that comes before the Fish29 payout. InitData sets all three dice to the same
 * face and starts the entry tween; when that tween ends, the shake animation starts. LateUpdate
 * counts how often the shake reaches frame 11, and on the second time hides the shaker and opens
 * the cup. One second after the opening tween, EndHandler credits extraScore and tells
 * Fish29DeadEffectControl to start counting in two seconds. It then destroys itself.
 */
using UnityEngine;

namespace _205
{
public class Fish29DeadGunEffect : MonoBehaviour
{
	public TweenPosition ThisTP;
	public FishSpriteAnimation ShakeSA;
	public TweenPosition OpenTP;
	public UISprite Shaizi1;
	public UISprite Shaizi2;
	public UISprite Shaizi3;

	private int _recordCount;
	private bool _tag;

	private Fish29DeadEffectControl _effectControl;
	private bool _isMine;
	private long _extraScore;
	private UIPlayerGroup _playerGroup;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	void LateUpdate()
	{
		if (ShakeSA.CurFrame == 11)
		{
			// _tag is cleared on any other frame, so one pass through frame 11 counts once even if
			// it lasts several rendered frames.
			if (!_tag)
			{
				_tag = true;
				_recordCount++;
				if (_recordCount >= 2)
				{
					ShakeSA.gameObject.SetActive(false);
					OpenTP.SetOnFinished(EndMoveEndHandler);
					OpenTP.gameObject.SetActive(true);
				}
			}
		}
		else
		{
			_tag = false;
		}
	}

	public void InitData(int shaizi, long extraScore, Fish29DeadEffectControl effectControl, bool isMine, UIPlayerGroup playerGroup)
	{
		_effectControl = effectControl;
		_isMine = isMine;
		_extraScore = extraScore;
		_playerGroup = playerGroup;

		// Face 3, for example, gives the sprite name ShaiZi_03.
		Shaizi1.spriteName = "ShaiZi_" + shaizi.ToString("00");
		Shaizi2.spriteName = "ShaiZi_" + shaizi.ToString("00");
		Shaizi3.spriteName = "ShaiZi_" + shaizi.ToString("00");

		ThisTP.SetOnFinished(StartMoveEndHandler);
		ThisTP.enabled = true;

        if (_isMine)
        {
            AudioManager.Instance.PlayEffectFish29_ShaiZi();
        }
	}

	private void StartMoveEndHandler()
	{
		ShakeSA.enabled = true;

		// The count restarts each time the entry tween finishes.
		_recordCount = 0;
		_tag = false;
	}

	private void EndMoveEndHandler()
	{
        if (_isMine)
        {
            AudioManager.Instance.StopEffectFish29_ShaiZi();
        }

		Invoke("EndHandler", 1f);
	}

	private void EndHandler()
	{
		_playerGroup.ShowMoneyRewardEffect(_extraScore);
        
        _playerGroup.ChangeMoney(_extraScore);

		_effectControl.StartCoroutine(_effectControl.SetStart(2f));

		GameObject.Destroy(this.gameObject);
	}
}

}
