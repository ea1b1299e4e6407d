/*
 * Drives one small creature in a kill effect, plus the panel that adds up its score. InitData
 * starts the swim animation and, for the local player, asks FishManager for a target. SetTarget
 * aims the creature, and Update moves it until the distance to the target stops shrinking; then
 * the jump animation starts. On frame 12 of the jump, LateUpdate adds the score to the shared
 * Fish27GunEffect and plays the target's death, coins and blood. When the jump ends, the creature
 * swims again and asks for a new target. SetEnd tweens the creature back to the player's seat, and
 * Fish27GunEffect closes the effect after three returns.
 */
using UnityEngine;

namespace _205
{
public class Fish27DeadSmallControl : MonoBehaviour
{
	public FishSpriteAnimation spriteAnim;
	public UISprite fishSprite;
	public TweenPosition thisTP;
	public TweenScale thisTS;

	/// <summary>
	/// This is the base speed. Update multiplies it by _speedRate, so with a half screen height of
	/// 360 the creature covers 0.4 * 360 = 144 local units per second.
	/// </summary>
	private float _moveSpeed = 0.4f;

	private uint _index;

	private int _minFishId;
	private int _maxFishId;
	private UIPlayerGroup _playerGroup;
	private Fish27GunEffect _gunEffect;

	private Fish _targetFish;

	private Vector3 _targetPos;
	private long _addScore;
	private Vector3 _moveDirection;
	private bool _isCanMove;
	private float _speedRate;

	/// <summary>
	/// Holds the squared distance to _targetPos from the previous frame. SetTarget seeds it with
	/// 900000000 so the first check in Update always lets the creature move.
	/// </summary>
	protected float OldMagnitude;

	private bool _isAttackStatus;

	private bool _isMine;
	private int _gunRate;

	private long _totalScore;

	private bool _isHasAttacked;

	// Use this for initialization
	void Start ()
	{
		_speedRate = GameManager.Instance.ResolutionHeightHalf;
	}

	// Update is called once per frame
	void Update ()
	{
		if (_isCanMove)
		{
			float sqr = (this.transform.localPosition - _targetPos).sqrMagnitude;

			// The squared distance grew since the last frame, so the last step passed the target.
			// Movement stops and the jump starts from the current spot. Equal distances keep the
			// creature moving.
			if (OldMagnitude - sqr < 0f)
			{
				_isCanMove = false;

				PlayAttackStatus();

				return;
			}

			OldMagnitude = sqr;
			this.transform.localPosition += Time.deltaTime * _moveSpeed * _moveDirection * _speedRate;
		}

	}

	void LateUpdate ()
	{
		if (_isAttackStatus)
		{
			// _isHasAttacked makes the hit fire once per jump, even if the animation stays on
			// frame 12 for several rendered frames. SetTarget clears it for the next target.
			if (spriteAnim.CurFrame == 12 && !_isHasAttacked)
			{
				_isHasAttacked = true;

				_gunEffect.AddScore(_addScore);
				//显示死亡动画
				_targetFish.PlayDeadAnimation(2300);

				MoneyPoint moneyPoint = new MoneyPoint();
				moneyPoint.FishPos = _targetFish.GetFishLocalPosition();
				moneyPoint.TargetPos = _playerGroup.Trans_Center.position;
				// The multiplier sent with the coins is score divided by gun rate. For example, an
				// _addScore of 500 at a _gunRate of 10 gives 50, and integer division drops any
				// remainder.
				moneyPoint.FishBeilv = (int)(_addScore / _gunRate);

				FishManager.Instance.StartCoroutine(FishManager.Instance.CreateMoneyGold(moneyPoint, 2f, _isMine, false));

				Vector3 pos = _targetFish.transform.position;
				pos.z = 0f;
				FishManager.Instance.playtexiao(pos, "Particle_EY_Blood");

                if (_isMine)
                {
                    AudioManager.Instance.PlayEffectFish27();
                }

				GameObject.Destroy(_targetFish.gameObject, 2f);
			}
		}

	}

	public void InitData(uint index, int minFishId, int maxFishId, UIPlayerGroup playerGroup, Fish27GunEffect gunEffect, bool isMine, int gunRate)
	{
		_index = index;
		_minFishId = minFishId;
		_maxFishId = maxFishId;
		_playerGroup = playerGroup;
		_gunEffect = gunEffect;
		_isMine = isMine;
		_gunRate = gunRate;

		fishSprite.depth = 2700;

		PlayMoveStatus();

		CalculateNextAttackFish();
	}

	public void SetTarget(Fish targetFish, long curScore)
	{
		_targetFish = targetFish;
		// The target position is read once here. Update heads for this fixed point, not for where
		// the fish swims afterwards.
		_targetPos = _targetFish.GetFishLocalPosition();
		_addScore = curScore;
		_moveDirection = (_targetPos - this.transform.localPosition).normalized;
		float angle = GetFishRotateAngle(_moveDirection, GameUIManager.Instance.Parent_FirstUI);
		this.transform.localEulerAngles = new Vector3(0f, 0f, angle);

		_isCanMove = true;
		OldMagnitude = 900000000f;
		_isHasAttacked = false;
	}

	public float GetFishRotateAngle(Vector3 moveDirection, Transform parentTrans)
	{
		// The angle to the parent's right axis is 0 to 180 degrees, and the up axis decides its
		// sign. Example: with an unrotated parent, direction (0,-1,0) gives angleX 90 and angleY
		// 180, so the result is -90 degrees about z.
		float angleX = Vector3.Angle(moveDirection, parentTrans.InverseTransformDirection(Vector3.right));
		float angleY = Vector3.Angle(moveDirection, parentTrans.InverseTransformDirection(Vector3.up));

		if (angleY > 90f)
		{
			angleX = -angleX;
		}

		return angleX;
	}

	private void PlayMoveStatus()
	{
		spriteAnim.NamePrefix = "Fish27_" + _index;
		spriteAnim.RebuildSpriteList();
		spriteAnim.ResetToBeginning();
		spriteAnim.Loop = true;
		spriteAnim.enabled = true;

		_isAttackStatus = false;
	}

	private void PlayAttackStatus()
	{
		spriteAnim.NamePrefix = "FishJump27_" + _index;
		spriteAnim.RebuildSpriteList();
		spriteAnim.ResetToBeginning();
		// The jump plays once. Its end callback returns the creature to swimming and requests the
		// next target.
		spriteAnim.Loop = false;
		spriteAnim.endOnceCallBack = AttackStatusEndHandler;
		spriteAnim.enabled = true;

		_isAttackStatus = true;
	}

	private void AttackStatusEndHandler()
	{
		PlayMoveStatus();

		//继续添加新的攻击目标
		CalculateNextAttackFish();
	}

	/// <summary>
	/// 得到可以攻击的目标
	/// </summary>
	public void CalculateNextAttackFish()
	{
		if (_isMine)
		{
			FishManager.Instance.CalculateBombFish(_index, 27, _minFishId, _maxFishId, 1034);
		}
	}

	public void SetEnd(long totalScore)
	{
		_totalScore = totalScore;

		// Converts the seat centre into the UI parent's local space, because thisTP tweens local
		// position.
		Vector3 targetPos = GameUIManager.Instance.Parent_FirstUI.InverseTransformPoint(_playerGroup.Trans_Center.position);
		Vector3 moveDirection = (targetPos - this.transform.localPosition).normalized;
		float angle = GetFishRotateAngle(moveDirection, GameUIManager.Instance.Parent_FirstUI);
		this.transform.localEulerAngles = new Vector3(0f, 0f, angle);

		thisTP.from = this.transform.localPosition;
		thisTP.to = targetPos;
		thisTP.enabled = true;
		thisTS.enabled = true;
		// The position and scale tweens run together. Only the position tween's finish reports
		// back to the panel and destroys the creature.
		thisTP.SetOnFinished(MoveScaleEndHandler);
	}

	private void MoveScaleEndHandler()
	{
		_gunEffect.EYuEndHandler(this.transform.position, _isMine, _playerGroup, _totalScore);

		GameObject.Destroy(this.gameObject);
	}
}

public class Fish27GunEffect : MonoBehaviour
{
	public UILabel scoreTxt;

	private long _score;
	private int _eyuCount;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void InitScore(long score)
	{
		_score = score;
		// Three returns are expected; each EYuEndHandler call removes one. On the last, the finale
		// particles play, totalScore is shown, and for the local player the disabled controls are
		// re-enabled.
		_eyuCount = 3;
		scoreTxt.text = GameBase.ParseValue(_score, false);
	}

	public void AddScore(long score)
	{
		_score += score;
		scoreTxt.text = GameBase.ParseValue(_score, false);
	}

	public void EYuEndHandler(Vector3 pos, bool isMine, UIPlayerGroup playerGroup, long totalScore)
	{
		_eyuCount--;

		if (_eyuCount <= 0)
		{
			FishManager.Instance.playtexiao(pos, "Particle_EY1");
			FishManager.Instance.playtexiao(pos, "Particle_EY2");
			FishManager.Instance.StartCoroutine(FishManager.Instance.PlayTeXiaoDelay(pos, "EY1_Group", 0.6f));

			playerGroup.ShowMoneyRewardEffect(totalScore);

			if (isMine)
			{
				GameUIManager.Instance.EnableShotGun();
				GameUIManager.Instance.EnableChangeGunRate();
				GameUIManager.Instance.EnableCanUseLockFish();
				GameUIManager.Instance.EnableAutoUpdateScore(true);
			}

			GameObject.Destroy(this.gameObject);
		}
	}
}

}
