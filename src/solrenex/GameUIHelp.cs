/*
 * Runs a five-page help screen. Awake finds the back, next and previous buttons under UI_Group,
 * hooks their clicks and leaves only Page_1 visible. Button clicks and horizontal drags all go
 * through ShowHelpPage, which keeps mCurHelpPage within 1..PageCount, disables the arrow button at
 * either end and activates only the current page. Hide plays an optional Hide clip and deactivates
 * the object once the clip's length has passed.
 */
using UnityEngine;
using System.Collections;

namespace solrenex
{
    public class GameUIHelp : MonoBehaviour
    {
        UIButton UIBtn_BackMain;
        UIButton UIBtn_NextPage;
        UIButton UIBtn_PrePage;
        Animation Anim;

        /// <summary>
        /// Must match the number of UI_Group/Page_N children, since a missing page makes Find
        /// return null and the .gameObject access throw.
        /// </summary>
        int PageCount = 5;
        /// <summary>
        /// One-based page index, where 0 means not yet set and Awake turns it into 1.
        /// </summary>
        int mCurHelpPage = 0;
        float iPressStartX;
        float iPressEndX;
        /// <summary>
        /// Minimum horizontal drag, in the units of UICamera.lastEventPosition, that counts as a
        /// page swipe.
        /// </summary>
        float iPressdDistance = 30;

        void Awake()
        {
            //Init
            UIBtn_BackMain = Common.UICommonHelp.FindChildByName<UIButton>(this.transform.gameObject, "UI_Group/Button_Back");
            EventDelegate.Set(UIBtn_BackMain.onClick, Hide);

            UIBtn_NextPage = Common.UICommonHelp.FindChildByName<UIButton>(this.transform.gameObject, "UI_Group/Button_Next");
            EventDelegate.Set(UIBtn_NextPage.onClick, OnBtnNextPage);

            UIBtn_PrePage = Common.UICommonHelp.FindChildByName<UIButton>(this.transform.gameObject, "UI_Group/Button_Pre");
            EventDelegate.Set(UIBtn_PrePage.onClick, OnBtnPrePage);

            Anim = gameObject.GetComponent<Animation>();

            //用户教育只有五页图片，写死控制
            for (int i = 1; i <= PageCount; i++)
            {
                GameObject go = gameObject.transform.Find("UI_Group/Page_" + i).gameObject;
                if (i == 1)
                {
                    go.SetActive(true);
                }
                else
                {
                    go.SetActive(false);
                }
            }

            gameObject.SetActive(true);

            // On the first Awake the index is 0, so it becomes 1 and the following branch disables
            // the previous button.
            if (mCurHelpPage == 0)
            {
                mCurHelpPage = 1;
            }

            if (mCurHelpPage == 1)
            {
                UIBtn_PrePage.isEnabled = false;
                UIBtn_NextPage.isEnabled = true;
            }
            else
            {
                UIBtn_PrePage.isEnabled = true;
                UIBtn_NextPage.isEnabled = false;
            }

            // An increment of 0 moves no index and touches no button, so this only syncs page
            // visibility with mCurHelpPage.
            ShowHelpPage(0);
        }

        public void Show()
        {
            if (Anim)
            {
                AnimationClip ac = Anim.GetClip("Show");
                if (ac)
                {
                    Anim.enabled = true;
                    Anim.Play("Show");
                }
            }
        }

        public void Hide()
        {
            if (!gameObject.activeSelf)
            {
                return;
            }

            // Stays 0 when there is no Hide clip, so the object is deactivated after a zero-second
            // wait.
            float t = 0;

            if (Anim)
            {
                AnimationClip ac = Anim.GetClip("Hide");
                if (ac)
                {
                    Anim.enabled = true;
                    Anim.Play("Hide");

                    t = ac.length;
                }
            }

            // Cancels a pending yieldHide from an earlier call so only one deactivation is
            // scheduled.
            StopAllCoroutines();
            StartCoroutine(yieldHide(t));
        }

        IEnumerator yieldHide(float time)
        {
            yield return new WaitForSeconds(time);

            gameObject.SetActive(false);
        }

        void ShowHelpPage(int Inc)
        {
            GameObject go = gameObject.transform.FindChild("UI_Group/Page_" + mCurHelpPage).gameObject;
            go.SetActive(false);

            if (Inc < 0)
            {
                // For example, going back from page 3 gives 2, which is over 1, so the index
                // moves. From page 2 the result is exactly 1, so the index moves and previous is
                // disabled. From page 1 the result is 0, which matches neither branch, so the
                // index stays.
                if (mCurHelpPage + Inc > 1)
                {
                    mCurHelpPage += Inc;
                }
                else
                {
                    if (mCurHelpPage + Inc == 1)
                    {
                        UIBtn_PrePage.isEnabled = false;
                        mCurHelpPage += Inc;
                    }
                }

                if (UIBtn_NextPage.isEnabled == false)
                {
                    UIBtn_NextPage.isEnabled = true;
                }
            }
            else if (Inc > 0)
            {
                // Mirrors the backward case. From page 4 the result equals 5, so the index moves
                // to the last page and next is disabled. From page 5 the result is 6, so nothing
                // changes.
                if (mCurHelpPage + Inc < PageCount)
                {
                    mCurHelpPage += Inc;
                }
                else
                {
                    if (mCurHelpPage + Inc == PageCount)
                    {
                        UIBtn_NextPage.isEnabled = false;
                        mCurHelpPage += Inc;
                    }
                }

                if (UIBtn_PrePage.isEnabled == false)
                {
                    UIBtn_PrePage.isEnabled = true;
                }
            }

            GameObject go1 = gameObject.transform.FindChild("UI_Group/Page_" + mCurHelpPage).gameObject;
            go1.SetActive(true);

            // Activates exactly one page and hides the rest, which also covers the no-move cases
            // above.
            for (int i = 1; i <= PageCount; i++)
            {
                GameObject page = gameObject.transform.Find("UI_Group/Page_" + i).gameObject;
                if (i == mCurHelpPage)
                {
                    page.SetActive(true);
                }
                else
                {
                    page.SetActive(false);
                }
            }
        }

        void OnBtnNextPage()
        {
            ShowHelpPage(1);
        }

        void OnBtnPrePage()
        {
            ShowHelpPage(-1);
        }

        /// <summary>
        /// On press this records the start x, and on release it compares the end x against that
        /// start.
        /// </summary>
        void OnPress(bool isPressed)
        {
            if (isPressed)
            {
                iPressStartX = UICamera.lastEventPosition.x;
            }
            else
            {
                iPressEndX = UICamera.lastEventPosition.x;

                // A rightward drag of more than 30 goes back a page, a leftward drag goes forward,
                // and anything within ±30 is ignored.
                if (iPressEndX - iPressStartX > iPressdDistance)
                {
                    ShowHelpPage(-1);
                }

                if (iPressEndX - iPressStartX < -1 * iPressdDistance)
                {
                    ShowHelpPage(1);
                }
            }
        }
    }
}
