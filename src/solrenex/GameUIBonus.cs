/*
 * Runs a pick-a-box round of five boxes: a click sends the chosen index to the server and blocks
 * further picks, and OpenPrize plays the reveal, then either ends the round or closes the boxes
 * for another pick. canPick gates every click and is opened only by CloseBoxes, reached through
 * ReSet or a non-zero pick. ShowUi stores the callback that runs when the round ends.
 */
using System.Collections;
using Common;
using UnityEngine;

namespace solrenex
{
    /// <summary>
    /// 选宝小游戏：5个宝箱选一个，服务器开出5个倍数；选中0结束，否则继续选。
    /// </summary>
    public class GameUIBonus : MonoBehaviour
    {
        private UIBoxItem[] BoxItem = new UIBoxItem[5];
        private UILabel LbWinScore;
        private EventDelegate.Callback _onReturnCallback;
        private long iLineBet;
        private bool canPick;

        void Awake()
        {
            LbWinScore = UICommonHelp.FindChildByName<UILabel>(gameObject, "UI_Group/Score_Team/Label_Score");
            for (int i = 0; i < BoxItem.Length; i++)
            {
                // A copy per pass so each box sends its own index.
                byte index = (byte)i;
                BoxItem[i] = UICommonHelp.FindChildByName(gameObject, "UI_Group/Icon_Team/Icon_" + i).gameObject.AddComponent<UIBoxItem>();
                UIEventListener.Get(BoxItem[i].gameObject).onClick = delegate (GameObject go) { OnPressSelect(index); };
            }
        }

        void OnPressSelect(byte index)
        {
            if (!canPick)
            {
                return;
            }
            // Closed before sending so further clicks send nothing until the boxes are closed
            // again.
            canPick = false;
            CMD_GM_Client_Bonus bonus = new CMD_GM_Client_Bonus();
            bonus.nDeskStation = CommonBase.MyUserInfo.iDeskStation;
            bonus.nSelectIndex = index;
            GameManager.Instance.SendGameData(bonus, 2000180, (int)ASS_GAME_TYPE.GM_SUB_C_BONUS);
        }

        public void ShowUi(EventDelegate.Callback callBack)
        {
            _onReturnCallback = callBack;
        }

        /// <summary>
        /// 新的一轮或断线重连：宝箱全部关闭，显示已赢的分数。
        /// </summary>
        public void ReSet(long lineBet, bool isCatLine, int bonusCount, long bonusScore, int[] points)
        {
            iLineBet = lineBet;
            // A score already won is shown only when isCatLine is true; otherwise the label shows
            // 0.
            SetScore(isCatLine ? bonusScore : 0);
            CloseBoxes();
        }

        public void OpenPrize(int bonusCount, byte selectIndex, int[] points, long winScore)
        {
            StartCoroutine(OpenPrizeEffect(selectIndex, points, winScore));
        }

        IEnumerator OpenPrizeEffect(byte selectIndex, int[] points, long winScore)
        {
            // The picked box opens first, marked as the pick, the others a second later, and the
            // score a second after that.
            BoxItem[selectIndex].OpenPrize(points[selectIndex], true);
            yield return new WaitForSeconds(1f);
            for (int i = 0; i < BoxItem.Length; i++)
            {
                if (i != selectIndex)
                {
                    BoxItem[i].OpenPrize(points[i], false);
                }
            }
            yield return new WaitForSeconds(1f);
            SetScore(winScore);
            // A zero multiplier on the picked box ends the round: the panel hides, then the return
            // callback runs if one was given.
            if (points[selectIndex] == 0)
            {
                gameObject.SetActive(false);
                if (_onReturnCallback != null)
                {
                    _onReturnCallback();
                }
            }
            else
            {
                CloseBoxes();
            }
        }

        /// <summary>
        /// Example: score 500 with line bet 50 shows the parsed 500, " = ", the parsed 50, " x 10";
        /// division is integer, so 520 also shows x 10, and a score of 0 or less shows only the
        /// parsed 0.
        /// </summary>
        void SetScore(long score)
        {
            // 分数 = 线注 x 倍数
            LbWinScore.text = score > 0 ? GameBase.ParseValue(score) + " = " + GameBase.ParseValue(iLineBet) + " x " + score / iLineBet : GameBase.ParseValue(0);
        }

        void CloseBoxes()
        {
            for (int i = 0; i < BoxItem.Length; i++)
            {
                // Every box returns to the closed icon before picks are allowed again.
                BoxItem[i].ReSet("UI_Icon_Bonus");
            }
            canPick = true;
        }
    }
}
