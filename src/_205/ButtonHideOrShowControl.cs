/*
 * Opens or shuts a settings panel from one arrow button. Each accepted click flips isHide. Hiding
 * restarts TweenPosition 0 on both leftGo and rightGo, and showing restarts TweenPosition 1. The
 * button's own rotation and position tweens play forward over 0.5 s or in reverse over 0.35 s.
 * Start wires the handler and collects the tweens, so leftGo and rightGo each need at least two
 * TweenPosition components. Clicks are locked for 0.6 s after each toggle, longer than either
 * animation.
 */
using UnityEngine;

namespace _205
{
    /// <summary>
    /// 设置界面上的按键点击切换按钮
    /// Note:将本组件挂在新建的箭头按钮上
    /// </summary>
    public class ButtonHideOrShowControl : MonoBehaviour
    {
        public bool IsHide
        {
            get { return isHide; }
        }

        public GameObject leftGo;

        public GameObject rightGo;

        private TweenPosition[] _leftTPArray;

        private TweenPosition[] _rightTPArray;

        public TweenRotation thisTR;
        
        public TweenPosition thisTP;

        public UIButton thisBtn;


        private bool isHide;

        private bool _isCanClick = true;    // 是否能点击(动画播放完成之后再点击)

        private void Start()
        {
            EventDelegate.Set(thisBtn.onClick, BtnClickHandler);

            if (leftGo != null)
            {
                _leftTPArray = leftGo.GetComponents<TweenPosition>();
            }
            if (rightGo != null)
            {
                _rightTPArray = rightGo.GetComponents<TweenPosition>();
            }
        }

        void Update()
        {

        }

        public void BtnClickHandler()
        {
            if (!_isCanClick)
                return;

            isHide = !isHide;

            if (isHide)
            {
                _leftTPArray[0].ResetToBeginning();
                _leftTPArray[0].enabled = true;
                
                _rightTPArray[0].ResetToBeginning();
                _rightTPArray[0].enabled = true;

                thisTR.duration = 0.5f;
                thisTR.PlayForward();

                thisTP.duration = 0.5f;
                thisTP.PlayForward();
            }
            else
            {
                _leftTPArray[1].ResetToBeginning();
                _leftTPArray[1].enabled = true;

                _rightTPArray[1].ResetToBeginning();
                _rightTPArray[1].enabled = true;

                thisTR.duration = 0.35f;
                thisTR.PlayReverse();

                thisTP.duration = 0.35f;
                thisTP.PlayReverse();
            }

            _isCanClick = false;
            // Invoke finds CanClick by its name, so renaming that method would leave clicks locked
            // for good.
            Invoke("CanClick", 0.6f);
        }

        private void CanClick()
        {
            _isCanClick = true;
        }
    }
}
