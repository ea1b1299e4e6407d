/*
 * Plays a list of sprite animations one after another in a loop. Start plays the first and parks
 * every other entry, paused, on its last frame. LateUpdate watches only the current entry; when it
 * reaches its last frame, the next one plays, wrapping at the end of the list.
 */
using UnityEngine;
using System.Collections.Generic;

namespace _205
{
public class FishAtlasSwitchControl : MonoBehaviour
{
	public List<FishSpriteAnimation> spriteAnimList;

	private int _curIndex;
	private int _totalCount;

	// Use this for initialization
	void Start ()
	{
		_curIndex = 0;
		_totalCount = spriteAnimList.Count;
		PlayCurAnim();

	}

	// Update is called once per frame
	void Update ()
	{
	}

	void LateUpdate()
	{
		if (spriteAnimList[_curIndex].isLastFrame)
		{
			_curIndex++;
			// With three entries, the order is 0, 1, 2, 0.
			_curIndex = _curIndex >= _totalCount ? 0 : _curIndex;
			PlayCurAnim();
		}
	}

	private void PlayCurAnim()
	{
		for(int i = 0; i < _totalCount; i++)
		{
			if (i == _curIndex)
			{
				spriteAnimList[i].ResetToBeginning();
			}
			else
			{
				spriteAnimList[i].SetToLastFrame();
				spriteAnimList[i].Pause();
			}
		}
	}
}

}
