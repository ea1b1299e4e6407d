/*
 * Runs one prize box in a row of boxes. Awake caches child widgets by name. ReSet shows the box
 * closed or already opened, SetRearlyOpenPrize makes it clickable with a pointer hint, and
 * OpenPrize plays the opening animation and then reveals a multiplier or a bomb. iRowIndex picks
 * the box colour from two parallel four-name tables, so it must be set before ReSet. The collider
 * is enabled only by SetRearlyOpenPrize, so the box takes clicks only after that call.
 */
using UnityEngine;
using Common;

namespace _318
{
    /// <summary>
    /// 没开牌开箱子动画.cs
    /// </summary>
    public class UIBoxItem : MonoBehaviour
    {
        /// <summary>
        /// 箱子开奖动画
        /// </summary>
        private UISpriteAnimation SAOpenBox;
        private UILabel LbWinBeiLv;
        private UISprite IconOpenBox;
        private UISprite IconZhaDan;   //炸弹
        private GameObject GoZhaDan;
        private GameObject GoWinFlash;
        private GameObject GoTip;

        private Collider collider;

        /// <summary>
        /// 箱子序号
        /// </summary>
        public int iRowIndex;
        /// <summary>
        /// boxName and OpenBoxName are parallel tables: one iRowIndex picks the closed and opened
        /// sprite of the same colour. Both need four entries in the same order, and an iRowIndex
        /// outside 0 to 3 throws IndexOutOfRangeException in ReSet.
        /// </summary>
        private string[] boxName =
        {
            "UI_Icon_BXTong0",
            "UI_Icon_BXBlue0", 
            "UI_Icon_BXRed0",
            "UI_Icon_BXPurple0",
        };
        private string[] OpenBoxName =
        { 
            "UI_Icon_BXTong1",
            "UI_Icon_BXBlue1",
            "UI_Icon_BXRed1", 
            "UI_Icon_BXPurple1",
        };
        private void Awake()
        {
            // The same child, "Icon_Target", supplies both the sprite animation and the sprite
            // that ReSet changes.
            SAOpenBox = Common.UICommonHelp.FindChildByName<UISpriteAnimation>(gameObject, "Icon_Target");
            IconOpenBox = Common.UICommonHelp.FindChildByName<UISprite>(gameObject, "Icon_Target");
            IconZhaDan = Common.UICommonHelp.FindChildByName<UISprite>(gameObject, "ZD_Ani");
            LbWinBeiLv = Common.UICommonHelp.FindChildByName<UILabel>(gameObject, "BounsWin_Box/Label_BeiLv");
            GoZhaDan = Common.UICommonHelp.FindChildByName(gameObject, "Icon_ZD").gameObject;
            GoWinFlash = Common.UICommonHelp.FindChildByName(gameObject, "Particle_Coin0").gameObject;
            GoTip = Common.UICommonHelp.FindChildByName(gameObject, "Finger_Ani").gameObject;

            collider = GetComponent<Collider>();
        }
        /// <summary>
        /// 重置
        /// </summary>
        /// <param name="isOpen">开了牌</param>
        /// <param name="iBetVlue">可赢筹码</param>
        public void ReSet(bool isOpen, int iBetVlue = 0)
        {
            // Clicks are turned off on every reset, whichever look is chosen.
            collider.enabled = false;
            if (isOpen)
            {
                IconOpenBox.spriteName = OpenBoxName[iRowIndex];
                IconOpenBox.color = Color.white;
                LbWinBeiLv.transform.parent.gameObject.SetActive(true);
                LbWinBeiLv.text = iBetVlue.ToString();
            }
            else
            {
                IconOpenBox.spriteName = boxName[iRowIndex];
                // A closed box is dimmed to half brightness. SetRearlyOpenPrize restores it to
                // white.
                IconOpenBox.color = new Color(0.5f,0.5f,0.5f,1);
                LbWinBeiLv.transform.parent.gameObject.SetActive(false);
            }

            // Disabling the animation keeps the sprite chosen above. The bomb sprite is put back
            // to its first frame and every effect object is hidden, so a reused box shows nothing
            // left over from a previous round.
            SAOpenBox.enabled = false;
            IconZhaDan.spriteName = "Flash_ZD_01";
            IconZhaDan.gameObject.SetActive(false);
            GoZhaDan.SetActive(false);
            GoWinFlash.SetActive(false);
            GoTip.SetActive(false);
        }

        /// <summary>
        /// 设置开盘指引
        /// </summary>
        public void SetRearlyOpenPrize()
        {
            IconOpenBox.color = Color.white;
            collider.enabled = true;
            GoTip.SetActive(true);
        }

        /// <summary>
        /// 设置开盘状态
        /// </summary>
        public void SetOpenPrizeState()
        {
            collider.enabled = false;
        }
        /// <summary>
        /// 开奖
        /// </summary>
        /// <param name="iPrize">开奖结果，爆炸是-1</param>
        public void OpenPrize(int iPrize, bool isPrize)
        {
            // The animation is enabled and rewound before Play, so it starts from its first frame
            // even if it has run before.
            SAOpenBox.enabled = true;
            GoTip.SetActive(false);
            SAOpenBox.ResetToBeginning();
            SAOpenBox.Play();

            // With isPrize, the reveal waits one second and adds sound and effects. Otherwise the
            // result shows at once, silently. In both paths a value above 0 shows the multiplier,
            // and 0 or below, such as -1, shows the bomb.
            if (isPrize)
            {
                StartCoroutine(ShowOpenEffect(iPrize));
            }
            else
            {
                if(iPrize > 0)
                {
                    LbWinBeiLv.text = iPrize.ToString();
                    LbWinBeiLv.transform.parent.gameObject.SetActive(true);
                }
                else
                {
                    GoZhaDan.SetActive(true);
                }
            }
        }

        /// <summary>
        /// The coroutine runs on this MonoBehaviour, so deactivating the GameObject stops it part
        /// way through.
        /// </summary>
        System.Collections.IEnumerator ShowOpenEffect(int iPrize)
        {
            yield return new WaitForSeconds(1f);
            if (iPrize > 0)
            {
                LbWinBeiLv.text = iPrize.ToString();
                LbWinBeiLv.transform.parent.gameObject.SetActive(true);
                GoWinFlash.SetActive(true);
                EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("prizeeffect3"));
            }
            else//炸弹
            {
                GoZhaDan.SetActive(true);
                EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("zhadan"));
                // The bomb image appears 0.3 s after the bomb object and its sound, which is 1.3 s
                // after OpenPrize.
                yield return new WaitForSeconds(0.3f);
                IconZhaDan.gameObject.SetActive(true);
            }
        }
    }
}
