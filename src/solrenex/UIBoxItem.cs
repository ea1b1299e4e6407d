/*
 * Shows one bonus box: a target symbol before opening, then a score box. The score appears either
 * at once, or after a one-second delay with a coin flash for positive prizes. ReSet prepares the
 * box for a new round, and Awake caches the children that every other method uses.
 */
using UnityEngine;
using System.Collections;
using Common;

namespace solrenex
{
    public class UIBoxItem : MonoBehaviour
    {
        private UISprite IconPrize;

        private UILabel LbWinScore;

        private GameObject GoBox;

        private GameObject GoWinFlash;
        void Awake()
        {
            IconPrize = UICommonHelp.FindChildByName<UISprite>(gameObject, "Icon_Target");
            LbWinScore = UICommonHelp.FindChildByName<UILabel>(gameObject, "BounsWin_Box/Label_Coin");
            GoBox = UICommonHelp.FindChildByName(gameObject, "BounsWin_Box").gameObject;
            GoWinFlash = UICommonHelp.FindChildByName(gameObject, "BounsWin_Box/Particle_Coin0").gameObject;
        }

        public void ReSet(string iconName)
        {
            IconPrize.gameObject.SetActive(true);
            IconPrize.GetComponent<UISprite>().spriteName = iconName;
            GoBox.SetActive(false);
            GoWinFlash.SetActive(false);
        }

        /// <summary>
        /// isPrize selects the delayed effect. The non-prize path shows the score at once and never
        /// turns on the flash.
        /// </summary>
        public void OpenPrize(int iPrize,bool isPrize)
        {
            IconPrize.gameObject.SetActive(false);
            if (isPrize)
            {
                StartCoroutine(ShowOpenEffect(iPrize)); //开启动效
            }
            else
            {
                GoBox.SetActive(true);
                LbWinScore.text = iPrize + string.Empty;
            }
        }

        IEnumerator ShowOpenEffect(int iPrize)
        {
            // The icon is already hidden, so during this second the cell shows nothing.
            yield return new WaitForSeconds(1f);
            GoBox.SetActive(true);
            LbWinScore.text = iPrize + string.Empty;
            if (iPrize > 0)
            {
                GoWinFlash.SetActive(true);
            }     
        }
    }
}
