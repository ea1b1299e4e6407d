/*
 * Pays out a dice-fish win by counting it down on the fish's label. InitData records the total,
 * turns the fish toward the player's side and, for the local player, locks shooting and related
 * controls. Nothing runs until SetStart's delay ends; Fish29DeadGunEffect starts it with two
 * seconds. From then on, each frame moves _gunRate from the label to the player's money, and coins
 * spawn every 0.2 seconds. Once the remainder is zero or less, the reward is shown, the local
 * player's controls are unlocked and the object is destroyed.
 */
using UnityEngine;
using System.Collections;

namespace _205
{

public class Fish29DeadEffectControl : MonoBehaviour
{
	private Fish _fishItem;
	private long _totalScore;
	private long _getScore;
	private UIPlayerGroup _playerGroup;
	private bool _isMine;
	private int _gunRate;
	private bool _isReverse;
	private Vector3 _goldTargetPos;
	private float _goldIntervalTime;
	private bool _isStart;

	public IEnumerator SetStart(float delay)
	{
		yield return new WaitForSeconds(delay);

		_isStart = true;
	}

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (!_isStart) return;

		if (_getScore <= 0)
		{
			_playerGroup.ShowMoneyRewardEffect(_totalScore);

			if (_isMine)
			{
				GameUIManager.Instance.EnableShotGun();
				GameUIManager.Instance.EnableChangeGunRate();
				GameUIManager.Instance.EnableCanUseLockFish();
                GameUIManager.Instance.EnableAutoUpdateScore(true);
			}
			GameObject.Destroy(this.gameObject);
			return;
		}

		// The payout steps once per frame, not per second. For example, 1000 at a gun rate of 10
		// drains in 100 frames.
		_getScore -= _gunRate;
		_fishItem.SetLabelNumText(_getScore, -1);
		_playerGroup.ChangeMoney(_gunRate);

		_goldIntervalTime -= Time.deltaTime;

		if (_goldIntervalTime <= 0f)
		{
			CreateGold();
			_goldIntervalTime = 0.2f;
		}
	}

	public void InitData(Fish fishItem, long getScore, UIPlayerGroup playerGroup, bool isMine, int gunRate)
	{
		_fishItem = fishItem;
		_totalScore = getScore;
		_playerGroup = playerGroup;
		_isMine = isMine;
		_gunRate = gunRate;

		_getScore = _totalScore; 

		_goldTargetPos = _playerGroup.Trans_Center.transform.position;
		// Starting at zero makes coins spawn on the first counting frame.
		_goldIntervalTime = 0f;

		_fishItem.SetLabelNumText(_getScore, 2710);

		if (_playerGroup.IsUpPlayer)
		{
			_fishItem.transform.localEulerAngles = new Vector3(0f, 90f, 180f);
			_isReverse = true;
		}
		else
		{
			_fishItem.transform.localEulerAngles = new Vector3(0f, 90f, 0f);
			_isReverse = false;
		}

		if (_isMine)
		{
			GameUIManager.Instance.DisableShotGun();
			GameUIManager.Instance.DisableChangeGunRate();
			GameUIManager.Instance.DisableCanUseLockFish();
            GameUIManager.Instance.DisableAutoUpdateScore(100f);
		}
	}

	private void CreateGold()
	{
        if (_isMine)
        {
            AudioManager.Instance.PlayEffectFish29_Gold();
        }

		for (int i = 0; i < 4; i++)
		{
			// Coins start 90 units below this object, or above it when the player sits at the top.
			// The four coins are spaced 72 apart, at x offsets -108, -36, 36 and 108.
			Vector3 pos = this.transform.localPosition + new Vector3(0f, _isReverse ? 90 : -90, 0f);
			Transform moneyGold = GameObject.Instantiate(GamePoolManager.Instance.Money5Assets) as Transform;
			moneyGold.parent = this.transform.parent;
			moneyGold.localScale = Vector3.one;
			moneyGold.localPosition = pos + new Vector3(-108f + 72 * i, 0f, -1100f);
			moneyGold.localPosition = new Vector3(moneyGold.localPosition.x, moneyGold.localPosition.y, -1100f);
			moneyGold.GetComponent<UIWidget>().depth = 2600;
            // Each coin flies to the player's seat centre but keeps its own z.
            moneyGold.GetComponent<MoneyGold>().Init(new Vector3(_goldTargetPos.x, _goldTargetPos.y, moneyGold.position.z), false);
		}
	}
}

}
