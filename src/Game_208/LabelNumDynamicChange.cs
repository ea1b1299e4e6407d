/*
 * Animates a UILabel counting up by a fixed step each frame. A single Show or Add sets one target.
 * The array form of Show runs a chain of segments: segment k counts from numList[k] to
 * numList[k+1] in steps of offsetList[k]. When a segment ends, the optional TweenScale plays and
 * its finish callback ScaleEnd loads the next segment, or fires the end callback after the last
 * one. Without a TweenScale, ScaleEnd is called at once. The count sounds play only for the local
 * player.
 */
using UnityEngine;

namespace Game_208
{
	public class LabelNumDynamicChange : MonoBehaviour
	{
		private UILabel _numTxt;

		private TweenScale _numTS;

		private long[] _numList;

		private long[] _offsetList;

		private int _index;

		private long _curOffset = 1;

		private long _curNum;

		private long _targetNum;

		private bool _isCanChange;

		public delegate void LabelNumChangeEnd();

		private LabelNumChangeEnd _endCallBack;

		private bool _isMine;

		private int _musicIndex;

		// Use this for initialization
		void Start()
		{
			_numTxt = GetComponent<UILabel>();
			
			_numTS = GetComponent<TweenScale>();

			_numTxt.text = GameBase.ParseValue ( _curNum, false );
			
			if ( _numTS )
			{
				_numTS.SetOnFinished(ScaleEnd);
			}
		}

		// Update is called once per frame
		void Update()
		{
			if ( !_isCanChange ) return;

			if ( _isMine && _musicIndex == -1 )
			{
				_musicIndex = AudioManager.Instance.PlayNumDynamicChange ();
			}

			// Once the count reaches or passes the target it is clamped and counting stops until
			// Add, Show or ScaleEnd sets _isCanChange again.
			if ( _curNum >= _targetNum )
			{
				_curNum = _targetNum;

				_isCanChange = false;

				if ( _numTS )
				{
					_numTS.ResetToBeginning ();

					_numTS.enabled = true;

					if ( _isMine && _musicIndex != -1 )
					{
						AudioManager.Instance.PlayNumChangeUp ( _musicIndex );

						_musicIndex = -1;
					}
				}
				else 
				{
					ScaleEnd ();
				}
			}
			else 
			{
				// Advances one step per frame, so the duration depends on the frame rate; for
				// example 0 to 1000 with a step of 50 takes 20 frames.
				_curNum += _curOffset;
			}

			_numTxt.text = GameBase.ParseValue ( _curNum, false );
		}

		public void Add ( long score )
		{
			// Adds to the current target and keeps the last step, which is 1 by default.
			_targetNum += score;

			_isCanChange = true;
		}
		
		public void Show ( long score, long offset = -1 )
		{
			_targetNum = score;

			// -1 keeps the previous step.
			if ( offset != -1 )
			{
				_curOffset = offset;
			}

			_isCanChange = true;
		}

		public void Show ( long[] numList, long[] offsetList, LabelNumChangeEnd endCallBack = null, bool isMine = false )
		{
			// Needs at least two values and one step per pair; numList {0,100,300} needs an
			// offsetList of length 2.
			if ( numList.Length < 2 || numList.Length != offsetList.Length + 1 )
			{
				Debug.LogError ( "LabelNumDynamicChange.Show()参数不对" );
				return;
			}

			_numList = numList;

			_offsetList = offsetList;

			_endCallBack = endCallBack;

			_index = 0;

			_curNum = _numList [ _index ];

			_targetNum = _numList [ _index + 1 ];

			_curOffset = _offsetList [ _index ];

			_isCanChange = true;

			// _index now names the next step for ScaleEnd to load.
			_index++;

			// If Show runs before Start the label is not cached yet, and Start writes _curNum
			// itself.
			if ( _numTxt )
			{
				_numTxt.text = GameBase.ParseValue ( _curNum, false );
			}

			_isMine = isMine;

			_musicIndex = -1;
		}

		private void ScaleEnd ()
		{
			if ( _numList == null || _offsetList == null ) return;

			// With two offsets, _index reaches 2 after the second segment, so the callback fires
			// once and is then cleared.
			if ( _index >= _offsetList.Length )
			{
				if ( _endCallBack != null )
				{
					_endCallBack ();
				}
				
				_endCallBack = null;
				
				return;
			}

			_curOffset = _offsetList [ _index ];

			_targetNum = _numList [ _index + 1 ];

			_index++;

			_isCanChange = true;
		}
	}
}
