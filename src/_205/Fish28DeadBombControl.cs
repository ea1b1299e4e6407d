/*
 * Runs the countdown after this bomb fish dies, then sends the bomb to the server. InitData
 * stretches a sprite from the player's seat to the fish, places the countdown over the fish, shows
 * a tip only to the owner and starts ten seconds. The owner can trigger the bomb early with a
 * click. Otherwise it goes off one second after the count reaches zero. StartBomb, for the owner
 * only, sends the IDs of every visible, living fish except kind 28.
 */
using UnityEngine;
using System.Collections.Generic;

namespace _205
{
public class Fish28DeadBombControl : MonoBehaviour
{
	public UISprite thumbSprite;
	public Transform countDownTrans;
	public UILabel countDownTimeTxt;
	public Transform tipTrans;

	private float _countDownTime;
	private bool _isEnd;
	private bool _isPressed;
	private bool _isBomb;

	private Fish _fishItem;
	private bool _isMine;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		// This test comes before the _isEnd check, so a click during the one-second wait after the
		// countdown still fires the bomb at once. _isPressed limits this to one click.
		if (_isMine && !_isPressed && Input.GetMouseButtonDown(0))
		{
			_isPressed = true;

			_isEnd = true;
			StartBomb();

			return;
		}

		if (_isEnd)
		{
			return;
		} 

		_countDownTime -= Time.deltaTime;

		if (_countDownTime <= 0f)
		{
			// Holding the time at 0.1 keeps the label at 1 (the ceiling of 0.1) while the delayed
			// StartBomb waits.
			_countDownTime = 0.1f;
			_isEnd = true;
			Invoke("StartBomb", 1f);
		}

		ShowCountDownTimeTxt();
	}

	private void StartBomb()
	{
		if (!_isMine) return;
        AudioManager.Instance.PlayEffectFish28();

		_isBomb = true;

		Dictionary<uint, Fish> list = FishManager.Instance.FishList;
		List<uint> killFishList = new List<uint>();

		foreach (Fish item in list.Values)
		{
			if (item == null || !item.IsCanSeen || item.IsDead)
			{
				continue;
			}
			
			if (item.FishData.btFishKind == 28) continue;

			killFishList.Add(item.FishData.dwFishID);
		}

		FishManager.Instance.SendBombFishToServer(_fishItem.FishData.dwFishID, 28, killFishList);
		
		GameObject.Destroy(this.gameObject);
	}

	public void InitData(UIPlayerGroup playerGroup, Fish fishItem)
	{
		_fishItem = fishItem;
		_isMine = playerGroup.IsMyGroup;

		Vector3 targetPos = GameUIManager.Instance.Parent_FirstUI.InverseTransformPoint(playerGroup.Trans_Center.position);
		targetPos.z = 0f;
		Vector3 fishPos = fishItem.GetFishLocalPosition();
		fishPos.z = 0f;

		thumbSprite.transform.localPosition = targetPos;
		Vector3 targetDiff = (fishPos - targetPos).normalized;

		float angle = GetFishRotateAngle(targetDiff, this.transform.parent);
		thumbSprite.transform.localEulerAngles = new Vector3(0f, 0f, angle);
		// The sprite sits at the seat, is rotated toward the fish and is as wide as the
		// seat-to-fish distance, so it spans the two points.
		thumbSprite.width = (int)Vector3.Distance(fishPos, targetPos);

		if (playerGroup.IsMyGroup)
		{
			tipTrans.gameObject.SetActive(true);
			tipTrans.localPosition = GameUIManager.Instance.Parent_FirstUI.InverseTransformPoint(playerGroup.Fish28DeadBombTipsPos.position);
		}
		else
		{
			tipTrans.gameObject.SetActive(false);
		}

		countDownTrans.localPosition = fishPos;

		_countDownTime = 10f;

		ShowCountDownTimeTxt();

		_isEnd = false;
	}

	private void ShowCountDownTimeTxt()
	{
		int time = Mathf.CeilToInt(_countDownTime);

		// Ten shows as the character 十 rather than digits. Lower values show as numbers; for
		// example, 8.4 seconds left shows 9.
		if (time == 10)
		{
			countDownTimeTxt.text = "十";
		}
		else
		{
			countDownTimeTxt.text = time.ToString();
		}
	}


	public float GetFishRotateAngle(Vector3 moveDirection, Transform parentTrans)
	{
		float angleX = Vector3.Angle(moveDirection, parentTrans.InverseTransformDirection(Vector3.right));
		float angleY = Vector3.Angle(moveDirection, parentTrans.InverseTransformDirection(Vector3.up));
		
		if (angleY > 90f)
		{
			angleX = -angleX;
		}
		
		return angleX;
	}
}

}
