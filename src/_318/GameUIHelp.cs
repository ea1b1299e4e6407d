/*
 * Runs a help screen with a scrolling panel and two pages. Awake saves the scroll view's starting
 * position, links the back button to Hide and the tips button to OnPressNext. The next press jumps
 * the view one page up, and Show resets it to the first page while playing its clip. Hide plays
 * the hide clip and deactivates the object after the clip's length.
 */
using UnityEngine;
using System.Collections.Generic;

namespace _318
{
    public class GameUIHelp : MonoBehaviour
    {
        #region UI

        private UIButton BtnBackMain;
        private UIButton BtnNext;
        private GameObject Obj_Pos;
        private Vector3 mViewPos;
        private Animation Anim;
        #endregion

        /// <summary>
        /// The page step, in the scroll view's local units.
        /// </summary>
        private int iNextPosY = 210;
        private void Awake()
        {
            #region UI

            BtnBackMain = Common.UICommonHelp.FindChildByName<UIButton>(this.transform.gameObject, "UI_Group/Button_Back");
            EventDelegate.Set(BtnBackMain.onClick, Hide);

            BtnNext = Common.UICommonHelp.FindChildByName<UIButton>(this.transform.gameObject, "UI_Group/Button_Tips");
            EventDelegate.Set(BtnNext.onClick, OnPressNext);
            Obj_Pos = Common.UICommonHelp.FindChildByName(this.transform.gameObject, "UI_Group/Scroll View_Help").gameObject;

            mViewPos = Obj_Pos.transform.localPosition;

            Anim = this.gameObject.GetComponent<Animation>();
            #endregion
        }

        void OnPressNext()
        {
            // The jump is measured from the saved start, so repeated presses do not add up: a
            // start of (0,-40,0) always moves to (0,170,0).
            Obj_Pos.transform.localPosition = mViewPos + new Vector3(0, iNextPosY, 0);
            // The clip offset shifts opposite to the panel's move, as NGUI scrolling does, so the
            // visible window stays put while the content moves by one page.
            Obj_Pos.GetComponent<UIPanel>().clipOffset = new Vector2(-Obj_Pos.transform.position.x, -Obj_Pos.transform.position.y - iNextPosY);
        }

        public void Show()
        {
            if (Anim)
            {
                AnimationClip clip = Anim.GetClip("Show");
                if (clip)
                {
                    Anim.enabled = true;
                    Anim.Play("Show");
                }
            }
            // Each Show returns to the first page and sets the vertical clip offset back to 0.
            Obj_Pos.transform.localPosition = mViewPos;
            Obj_Pos.GetComponent<UIPanel>().clipOffset = new Vector2(-Obj_Pos.transform.position.x, 0);
        }

        public void Hide()
        {
            // Returns early when already hidden, since a coroutine cannot start on an inactive
            // object.
            if (!this.gameObject.activeSelf) { return; }
            float time = 0f;
            if (Anim)
            {
                AnimationClip clip = Anim.GetClip("Hide");
                if (clip)
                {
                    Anim.enabled = true;
                    Anim.Play("Hide");
                    time = clip.length;
                }
            }
            StopAllCoroutines();
            StartCoroutine(yieldHide(time));
        }
        System.Collections.IEnumerator yieldHide(float time)
        {
            yield return new WaitForSeconds(time);
            this.gameObject.SetActive(false);
        }
    }

}
