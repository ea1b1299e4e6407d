/*
 * Runs a chain of bombs dropped at random points. InitData waits three seconds before the first
 * move. Each StartMove raises the counter and tweens to a new spot, and each arrival explodes. For
 * the local player, an explosion sends the server the IDs of visible living fish within 400 units.
 * After _totalCount explosions the score reward is shown and the object is destroyed; otherwise
 * the next bomb starts a second later.
 */
using UnityEngine;
using System.Collections.Generic;

namespace _205
{
public class Fish30DeadZDXEffect : MonoBehaviour
{
	public UILabel countTxt;
	public TweenPosition thisTP;

	private int _curCount;
	private int _totalCount;
	private UIPlayerGroup _playerGroup;
	private long _score;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void InitData(int totalCount, UIPlayerGroup playerGroup, long score)
	{
		_totalCount = totalCount;
		_playerGroup = playerGroup;
		_score = score;

		countTxt.text = "1";

		_curCount = 0;

		thisTP.SetOnFinished(MoveEndHandler);
		Invoke("StartMove", 3f);
	}

	private void StartMove()
	{
		_curCount++;
		countTxt.text = _curCount.ToString();

		thisTP.from = this.transform.localPosition;
		thisTP.to = GetNextBombPos();
		thisTP.ResetToBeginning();
		thisTP.PlayForward();
	}

	private void MoveEndHandler()
	{
		FishManager.Instance.playtexiao(this.transform.position, "Particle_HJLP_BigBoom");

		if (_playerGroup.IsMyGroup)
		{
            AudioManager.Instance.PlayEffectFish30_Bomb();

			Dictionary<uint, Fish> list = FishManager.Instance.FishList;

			Vector3 pos = this.transform.localPosition;
			pos.z = 0f;
			// Squared distances are compared to avoid a square root. 400 squared is 160000, so a
			// fish 300 right and 300 up (180000) is missed.
			float range_pow = Mathf.Pow(400f, 2f);
			List<uint> killFishList = new List<uint>();

			foreach (Fish item in list.Values)
			{
				if (!item.IsCanSeen || item.IsDead)
				{
					continue;
				}

				Vector3 fPos = item.GetFishLocalPosition();
				fPos.z = 0f;
				
				if ((fPos - pos).sqrMagnitude < range_pow)
				{
					killFishList.Add(item.FishData.dwFishID);
				}
			}

			CMD_GM_C_KilledFishList info;
			info = new CMD_GM_C_KilledFishList();
			info.btFishKind = 30;
			info.dwBombFishID = 3;
			info.nListCount = (short)(killFishList.Count);
			
			// The packet is the struct's bytes followed by each ID as four bytes in the machine's
			// byte order, in the order collected.
			byte[] killFishData = new byte[killFishList.Count * 4];
			int index = 0;

			foreach (uint fishID in killFishList)
			{
				byte[] allNum = System.BitConverter.GetBytes(fishID);
				System.Array.Copy(allNum, 0, killFishData, index * 4, 4);
				index++;
			}
			
			byte[] srcBytes = DataParse.StructToBytes(info);
			
			byte[] sendData = new byte[srcBytes.Length + killFishData.Length];
			
			System.Array.Copy(srcBytes, 0, sendData, 0, srcBytes.Length);
			
			System.Array.Copy(killFishData, 0, sendData, srcBytes.Length, killFishData.Length);
			
			GameManager.Instance.SendGameData(sendData, 2000180, (int)ASS_GAME_TYPE.GM_SUB_C_KILLED_FISHLIST);
		}

		if (_curCount >= _totalCount)
		{
			_playerGroup.ShowMoneyRewardEffect(_score);
			GameObject.Destroy(this.gameObject);
		}
		else
		{
			Invoke("StartMove", 1f);
		}
	}

	/// <summary>
	/// 获得下一颗炸弹的位置
	/// </summary>
	private Vector3 GetNextBombPos()
	{
		// Random.Range with ints excludes its maximum, so x runs from -400 to 399 and y from -250
		// to 249.
		float x = Random.Range(0, 800) - 400;
		float y = Random.Range(0, 500) - 250;

		return new Vector3(x, y, -2000);
	}
}
 
}
