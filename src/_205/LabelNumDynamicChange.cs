/*
 * Animates a UILabel counting up toward a target. The target comes either from Show with one
 * value, from Add, or from Show with arrays, which builds a chain of segments that each climb from
 * one value to the next with their own step. Update adds the step each frame until the target is
 * reached, then clamps and plays the TweenScale. The tween's finish callback, ScaleEnd, loads the
 * next segment; without a TweenScale, ScaleEnd is called directly. After the last segment the end
 * callback runs once and is cleared.
 */
using UnityEngine;

namespace _205
{
	public class LabelNumDynamicChange : MonoBehaviour
	{
		private UILabel _numTxt;
		private TweenScale _numTS;
		private int[] _numList;
		private int[] _offsetList;
		private int _index = 0;
		private int _curNum;    //当前数字
		private int _targetNum; //目标数字
		private int _curOffset = 1;
		private bool _isCanChange;
		private LabelNumChangeEnd _endCallBack;
		
		private bool _isMine;
		private int _musicIndex;

		public delegate void LabelNumChangeEnd();

		void Start()
		{
			_numTxt = GetComponent<UILabel>();
			_numTS = GetComponent<TweenScale>();
			_numTxt.text = _curNum.ToString();

			if (_numTS) 
			{
				_numTS.SetOnFinished(ScaleEnd);
			}
		}

		void Update()
		{
			if (!_isCanChange) 
			{
				return;
			}

			// Overshoot is clamped. From 0 with step 3 toward 10, the label shows 3, 6, 9 and 12,
			// then settles on 10.
			if (_curNum >= _targetNum )
			{
				_curNum = _targetNum;
				_isCanChange = false;
				//停止滚动,开启缩放
                if (_numTS)
                {
                    _numTS.ResetToBeginning();
                    _numTS.enabled = true;

                    if (_isMine)
                    {
                        if (_musicIndex != -1)
                        {
                            _musicIndex = -1;
                        }
                    }
                }
                else
                {
                    ScaleEnd();
                }
			}
			else
			{
				//自增数字
				_curNum += _curOffset;
			}
			//设置数字
			_numTxt.text = _curNum.ToString();
		}

		public void Add(int score)
		{
			_targetNum += score;
			_isCanChange = true;
		}

		public void Show(int score, int offset = -1)
		{
			_targetNum = score;

			if (offset != -1) 
			{
				_curOffset = offset;
			}
			_isCanChange = true;
		}

		public void Show(int[] numList, int[] offsetList, LabelNumChangeEnd endCallBack = null, bool isMine = false) 
		{
			// Needs at least two values and exactly one step per gap between them, for example
			// values {0,50,80} with steps {5,3}.
			if (numList.Length < 2 || numList.Length != offsetList.Length + 1) 
			{
				Debug.LogError("LabelNumDynamicChange_40000118.Show()参数不对");
				return;
			}

			_numList = numList;
			_offsetList = offsetList;
			_endCallBack = endCallBack;
			_index = 0;

			_curNum = _numList[_index];
			_targetNum = _numList[_index + 1];
			_curOffset = _offsetList[_index];
			_isCanChange = true;
			_index ++;

			if (_numTxt) 
			{
				_numTxt.text = _curNum.ToString();
			}

			_isMine = isMine;
			_musicIndex = -1;
		}

		private void ScaleEnd() 
		{
			if (_numList == null || _offsetList == null) 
			{
				return;
			}
				
			// _index counts segments already started, so reaching the step count means the chain
			// has finished.
			if (_index >= _offsetList.Length) 
			{
				if (_endCallBack != null) 
				{
					_endCallBack();
				}

				_endCallBack = null;
			}
			else 
			{
				_curOffset = _offsetList[_index];
				_targetNum = _numList[_index + 1];
				_index ++;
				_isCanChange = true;
			}
		}
	}
}
