/*
 * Drives a paged help panel with PageCount pages found at "UI_Group/Page_N". Awake wires the
 * close, next and previous buttons, shows page 1, and sets the button states for it. Every page
 * change goes through ShowHelpPage: it moves mCurHelpPage by Inc only while the result stays
 * within 1..PageCount, toggles the previous and next buttons at the ends, and leaves only the
 * current page active. The buttons and horizontal drags caught in OnPress both call it. Hide plays
 * the "Hide" clip before deactivating the object.
 */
using System.Collections;
using UnityEngine;
using Common;

namespace _304 {
    public class GameUIHelp : MonoBehaviour {
        /// <summary>
        /// PageCount must match the Page_N children, because Find(...).gameObject throws on a
        /// missing child.
        /// </summary>
        private int PageCount = 3;
        UIButton UIBtn_BackMain;
        UIButton UIBtn_NextPage;
        UIButton UIBtn_PrePage;

        Animation Anim;
        int mCurHelpPage;
        /// <summary>
        /// This is the minimum horizontal travel, in screen pixels, that counts as a page swipe.
        /// </summary>
        float iPressdDistance = 30f;
        float iPressStartX;
        float iPressEndX;

        void Awake() {

            UIBtn_BackMain = UICommonHelp.FindChildByName<UIButton>(transform.gameObject, "UI_Group/Button_Close");
            EventDelegate.Set(UIBtn_BackMain.onClick, Hide);

            UIBtn_NextPage = UICommonHelp.FindChildByName<UIButton>(transform.gameObject, "UI_Group/Button_Next");
            EventDelegate.Set(UIBtn_NextPage.onClick, OnBtnNextPage);

            UIBtn_PrePage = UICommonHelp.FindChildByName<UIButton>(transform.gameObject, "UI_Group/Button_Pre");
            EventDelegate.Set(UIBtn_PrePage.onClick, OnBtnPrePage);

            Anim = gameObject.GetComponent<Animation>();

            #region 帮助初始化

            for (int i = 1; i <= PageCount; i++) {
                GameObject help = gameObject.transform.Find("UI_Group/Page_" + i).gameObject;
                if (i == 1) {
                    help.SetActive(true);
                } else {
                    help.SetActive(false);
                }
            }

            gameObject.SetActive(true);
            // mCurHelpPage starts at the int default of 0, so it is moved to the first page here.
            if (mCurHelpPage == 0) {
                mCurHelpPage = 1;
            }

            if (mCurHelpPage == 1) {
                UIBtn_PrePage.isEnabled = false;
                UIBtn_NextPage.isEnabled = true;
            } else {
                UIBtn_PrePage.isEnabled = true;
                UIBtn_NextPage.isEnabled = false;
            }

            // Inc 0 changes neither the page nor the buttons. It only runs the final loop that
            // shows the current page.
            ShowHelpPage(0);

            #endregion

           
        }

        public void Show() {
            if (Anim) {
                AnimationClip animClip = Anim.GetClip("Show");
                if (animClip) {
                    Anim.enabled = true;
                    Anim.Play("Show");
                }
            }
        }

        public void Hide() {
            if (!gameObject.activeSelf) {
                return;
            }
            float time = 0;
            if (Anim) {
                AnimationClip animClip = Anim.GetClip("Hide");
                if (animClip) {
                    Anim.enabled = true;
                    Anim.Play("Hide");
                    time = animClip.length;
                }
            }
            StopAllCoroutines();
            StartCoroutine(yieldHide(time));
        }

        IEnumerator yieldHide(float time) {
            yield return new WaitForSeconds(time);
            gameObject.SetActive(false);
        }

        void ShowHelpPage(int Inc) {
            GameObject objHide = this.gameObject.transform.FindChild("UI_Group/Page_" + mCurHelpPage).gameObject;
            objHide.SetActive(false);
            // Moving back from page 2 lands on 1 and disables the previous button. From page 1, 1
            // + (-1) = 0 passes the outer test but not the equality, so the page stays where it
            // is.
            if (Inc < 0) {
                // 先处理左按钮是否显示
                if (mCurHelpPage + Inc <= 1) {
                    // 显示的是第一页
                    if (mCurHelpPage + Inc == 1) {
                        UIBtn_PrePage.isEnabled = false;
                        mCurHelpPage += Inc;
                    }
                } else {
                    mCurHelpPage += Inc;
                }

                // 右按钮可用
                if (UIBtn_NextPage.isEnabled == false) {
                    UIBtn_NextPage.isEnabled = true;
                }

            } else if (Inc > 0) {
                // 处理最大页数的时候
                if (mCurHelpPage + Inc >= PageCount) {
                    if (mCurHelpPage + Inc == PageCount) {
                        UIBtn_NextPage.isEnabled = false;
                        mCurHelpPage += Inc;
                    }
                } else {
                    mCurHelpPage += Inc;
                }

                // 左按钮可用
                if (UIBtn_PrePage.isEnabled == false) {
                    UIBtn_PrePage.isEnabled = true;
                }
            }

            GameObject objShow = this.gameObject.transform.FindChild("UI_Group/Page_" + mCurHelpPage).gameObject;
            objShow.SetActive(true);
            // This loop sets every page, so exactly one page stays active even if an earlier call
            // left others shown.
            for (int i = 1; i <= PageCount; i++) {
                GameObject help = gameObject.transform.Find("UI_Group/Page_" + i).gameObject;
                if (i == mCurHelpPage) {
                    help.SetActive(true);
                } else {
                    help.SetActive(false);
                }
            }
        }

        void OnBtnNextPage() {
            ShowHelpPage(1);
        }

        void OnBtnPrePage() {
            ShowHelpPage(-1);
        }

        /// <summary>
        /// NGUI calls this on press and release. A release more than 30 px to the right of the
        /// press goes back a page, one more than 30 px to the left goes forward, and anything
        /// shorter is ignored.
        /// </summary>
        void OnPress(bool isPressed) {
            if (isPressed) {
                iPressStartX = UICamera.lastEventPosition.x;
            } else {
                iPressEndX = UICamera.lastEventPosition.x;
                if ((iPressEndX - iPressStartX) > iPressdDistance) {
                    ShowHelpPage(-1);
                }

                if ((iPressEndX - iPressStartX) < -1 * iPressdDistance) {
                    ShowHelpPage(1);
                }
            }
        }
    }
}
