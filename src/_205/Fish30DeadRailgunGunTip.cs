/*
 * Shows the ten-second countdown before the railgun starts shooting by itself. StartCountDownDelay
 * hides the number, waits the delay, shows 10, re-enables shooting for the local player and starts
 * the count in Update. At zero it turns on auto shooting and destroys itself.
 */
using UnityEngine;
using System.Collections;

namespace _205
{

public class Fish30DeadRailgunGunTip : MonoBehaviour
{
	public GameObject countDownTimeGO;
	public UILabel countDownTimeTxt;

	private float _countDown;
	private bool _isStart;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (!_isStart) return;

		_countDown -= Time.deltaTime;

		// Rounding up keeps the label at 10 until a full second has passed; for example, 9.2
		// seconds left shows 10.
		countDownTimeTxt.text = Mathf.CeilToInt(_countDown).ToString();

		if (_countDown <= 0f)
		{
			GameUIManager.Instance.IsAutoShot = true;
			GameObject.Destroy(this.gameObject);
		}
	}

	public void ChangeCountDownPos(bool isUp)
	{
		Vector3 pos = countDownTimeGO.transform.localPosition;
		if (isUp)
		{
			// Only x changes: -155 for the top side and 155 otherwise.
			countDownTimeGO.transform.localPosition = new Vector3(-155f, pos.y, pos.z);
		}
		else
		{
			countDownTimeGO.transform.localPosition = new Vector3(155f, pos.y, pos.z);
		}
	}

	public IEnumerator StartCountDownDelay(float delay, bool isMine)
	{
		countDownTimeGO.SetActive(false);

		yield return new WaitForSeconds(delay);

		countDownTimeGO.SetActive(true);
		_countDown = 10f;
		countDownTimeTxt.text = _countDown.ToString();

		_isStart = true;

		if (isMine)
		{
			GameUIManager.Instance.EnableShotGun();
		}
	}
} 

}
