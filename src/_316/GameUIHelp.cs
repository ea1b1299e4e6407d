/*
 * Pages through the help panel. Awake wires the back, next and previous buttons once, and Show
 * returns to the first page. Every page change runs through ShowPage, which clamps the target
 * page, shows only that page child and enables each arrow button only where it can still move.
 */
using Common;
using UnityEngine;

namespace _316
{
    /// <summary>
    /// 帮助界面：Page_1 到 Page_3 翻页。
    /// </summary>
    public class GameUIHelp : MonoBehaviour
    {
        private UIButton BtnNext;
        private UIButton BtnPre;
        /// <summary>
        /// 1-based page index, held between 1 and the page count by ShowPage.
        /// </summary>
        private int mCurPage = 1;

        void Awake()
        {
            EventDelegate.Set(UICommonHelp.FindChildByName<UIButton>(gameObject, "UI_Group/Button_Back").onClick, delegate () { gameObject.SetActive(false); });
            BtnNext = UICommonHelp.FindChildByName<UIButton>(gameObject, "UI_Group/Button_Next");
            EventDelegate.Set(BtnNext.onClick, delegate () { ShowPage(mCurPage + 1); });
            BtnPre = UICommonHelp.FindChildByName<UIButton>(gameObject, "UI_Group/Button_Pre");
            EventDelegate.Set(BtnPre.onClick, delegate () { ShowPage(mCurPage - 1); });
        }

        public void Show()
        {
            ShowPage(1);
        }

        private void ShowPage(int page)
        {
            int count = (int)CommonVar.HELE_PAGE_COUNT;
            // With a count of 3, previous on page 1 asks for 0 and stays on 1.
            mCurPage = Mathf.Clamp(page, 1, count);
            for (int i = 1; i <= count; i++)
            {
                UICommonHelp.FindChildByName(gameObject, "UI_Group/Page_" + i).gameObject.SetActive(i == mCurPage);
            }
            // Disabled arrows at the ends keep the index from being pushed past either limit.
            BtnPre.isEnabled = mCurPage > 1;
            BtnNext.isEnabled = mCurPage < count;
        }
    }
}
