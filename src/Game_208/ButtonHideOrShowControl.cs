/*
 * Toggles a panel with one button. Start wires the click handler and gathers the TweenPosition
 * components on leftGo and rightGo. Each click flips isHide and plays one tween pair from each
 * side plus thisTR and thisTP, then locks clicks briefly.
 */
using UnityEngine;

namespace Game_208
{
    public class ButtonHideOrShowControl : MonoBehaviour
    {
        //触发赋值
        public GameObject leftGo;
        public GameObject rightGo;
        private TweenPosition[] _leftTPArray;
        private TweenPosition[] _rightTPArray;

        private bool _isCanClick = true;

        //静态赋值
        /// <summary>
        /// 展开旋转器
        /// <para></para>
        /// 请不要随意拖动上面脚本，手动调试是 关闭脚本组件！
        /// </summary>
        public TweenRotation thisTR;
        public TweenPosition thisTP;

        public UIButton thisBtn;

        private bool isHide;

        public bool IsHide
        {
            get
            {
                return isHide;
            }
        }

        // Use this for initialization
        void Start()
        {
            EventDelegate.Set(thisBtn.onClick, BtnClickHandler);
            if (leftGo != null)
            {
                // Both objects need at least two TweenPosition components each, because
                // BtnClickHandler indexes 0 and 1 without checks.
                _leftTPArray = leftGo.GetComponents<TweenPosition>();
            }
            if (rightGo != null)
            {
                _rightTPArray = rightGo.GetComponents<TweenPosition>();
            }
        }

        // Update is called once per frame
        void Update()
        {

        }

        public void BtnClickHandler()
        {
            if (!_isCanClick)
                return;

            isHide = !isHide;
            // When true, the index-0 tweens play and the rotation and position run forward over
            // 0.5 s. Otherwise the index-1 tweens play and both run in reverse over 0.35 s.
            if (isHide)
            {
                _leftTPArray[0].ResetToBeginning();
                _leftTPArray[0].enabled = true;
                _rightTPArray[0].ResetToBeginning();
                _rightTPArray[0].enabled = true;

                thisTR.duration = .5f;
                thisTR.PlayForward();

                thisTP.duration = .5f;
                thisTP.PlayForward();//技能菜单栏展示
            }
            else
            {
                _leftTPArray[1].ResetToBeginning();
                _leftTPArray[1].enabled = true;
                _rightTPArray[1].ResetToBeginning();
                _rightTPArray[1].enabled = true;

                thisTR.duration = .35f;
                thisTR.PlayReverse();

                thisTP.duration = .35f;
                thisTP.PlayReverse();//技能菜单栏隐藏
            }
            _isCanClick = false;
            // The 0.6 s lock outlasts either tween, so a new toggle cannot start mid-animation;
            // CanClick is called by name.
            Invoke("CanClick", 0.6f);
        }

        void CanClick()
        {
            _isCanClick = true;
        }
    }
}
