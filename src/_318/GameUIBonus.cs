/*
 * Runs a pick-a-box bonus game on a grid of 4 rows by 5 boxes. Awake adds a UIBoxItem to each of
 * the 20 icons and routes their clicks to OnPressSelect. ReSet prepares the grid for a line bet,
 * can restore rows that were already opened, and highlights the row to pick next. A click sends
 * the chosen column to the server, and OpenPrize, called with the result, reveals the row. The
 * game then either moves on to the next row or hides, and HideUi runs the callback that ShowUi
 * stored.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace _318
{
    public class GameUIBonus : MonoBehaviour
    {
        #region UI
        /// <summary>
        /// Both arrays are row-major, so index = row * 5 + column, with rows 0 to 3 and columns 0
        /// to 4.
        /// </summary>
        Collider[] boxder = new Collider[20];
        UIBoxItem[] BoxItem = new UIBoxItem[20];

        /// <summary>
        /// Set by ShowUi; HideUi invokes it once, then clears it.
        /// </summary>
        EventDelegate.Callback _onReturnCallback = null;

        private UILabel LbWinScore;

        private Animation Anim;
        #endregion

        /// <summary>
        /// Score from the last OpenPrize call, shown only after the reveal sequence ends.
        /// </summary>
        private long mWinScore;
        private long iLineBet;

        private void Awake()
        {
            #region UI

            Anim = this.GetComponent<Animation>();
            LbWinScore = Common.UICommonHelp.FindChildByName<UILabel>(this.transform.gameObject, "UI_Group/Score_Team/Label_Score");
            for (int i = 0; i < BoxItem.Length; i++)
            {
                string itemPath = string.Empty;
                // Maps the flat index onto four icon groups: i = 7 gives Icon_Team1/Icon_2.
                if (i < 5)
                {
                    itemPath = "UI_Group/Icon_Team/Icon_Team0/Icon_" + i;
                }
                else if (i < 10)
                {
                    itemPath = "UI_Group/Icon_Team/Icon_Team1/Icon_" + (i - 5);
                }
                else if (i < 15)
                {
                    itemPath = "UI_Group/Icon_Team/Icon_Team2/Icon_" + (i - 10);
                }
                else
                {
                    itemPath = "UI_Group/Icon_Team/Icon_Team3/Icon_" + (i - 15);
                }

                this.BoxItem[i] = Common.UICommonHelp.FindChildByName(this.transform.gameObject, itemPath).gameObject.AddComponent<UIBoxItem>();
                boxder[i] = this.BoxItem[i].GetComponent<Collider>();
                UIEventListener.Get(this.BoxItem[i].gameObject).onClick = OnPressSelect;
                // i/5 is already integer division, so i = 7 gives row 1 and FloorToInt only
                // converts the type.
                this.BoxItem[i].iRowIndex= Mathf.FloorToInt(i/5);
            }
            #endregion
        }

        void OnPressSelect(GameObject buttom)
        {
            // All 20 boxes, not only the current row, are switched to SetOpenPrizeState before the
            // pick is sent.
            for (int i = 0; i < BoxItem.Length; i++)
            {
                BoxItem[i].SetOpenPrizeState();
            }
            // The column comes from the last character of the clicked object's name, so "Icon_3"
            // sends 3. Only the column and desk station are sent, not the row, and a name not
            // ending in a digit makes byte.Parse throw.
            string name = buttom.name.Substring(buttom.name.Length - 1, 1);
            CMD_GM_Client_Bonus SendData = new CMD_GM_Client_Bonus()
            {
                nDeskStation = CommonBase.MyUserInfo.iDeskStation,
                nSelectIndex = byte.Parse(name)
            };
            GameManager.Instance.SendGameData(SendData, 2000180, (int)ASS_GAME_TYPE.GM_SUB_C_BONUS);
        }

        /// <summary>
        /// isCatLine restores a game in progress: the rows before rowIndexint are shown opened with
        /// their prizes, and row rowIndexint is highlighted. Otherwise the score is cleared and
        /// every box is closed.
        /// </summary>
        public void ReSet(long _iLineBet, bool isCatLine = false, int rowIndexint = 0, long _bonusScore = 0, int[] _bonusPrizes = null)
        {
            iLineBet = _iLineBet;
            if (isCatLine)
            {
                if (_bonusScore > 0)
                {
                    // Label reads "score = bet x multiplier". The multiplier uses integer
                    // division, so a score of 520 on a bet of 50 shows a multiplier of 10.
                    LbWinScore.text = GameBase.ParseValue(_bonusScore) + " = " + GameBase.ParseValue(iLineBet)+" x "+_bonusScore / iLineBet;
                }
                else
                {
                    LbWinScore.text = GameBase.ParseValue(0);
                }
                if (rowIndexint > 0)
                {
                    for (int i = 0; i < BoxItem.Length; i++)
                    {
                        // rowIndexint = 2 opens boxes 0 to 9 from _bonusPrizes[0..9], so that
                        // array needs at least rowIndexint * 5 entries.
                        if (i < rowIndexint * 5)
                        {
                            BoxItem[i].ReSet(true, _bonusPrizes[i]);
                        }
                        else
                        {
                            BoxItem[i].ReSet(false, 0);
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < BoxItem.Length; i++)
                    {
                        BoxItem[i].ReSet(false, 0);
                    }
                }
            }
            else
            {
                mWinScore = 0;
                LbWinScore.text = GameBase.ParseValue(0);
                for (int i = 0; i < BoxItem.Length; i++)
                {
                    BoxItem[i].ReSet(false, 0);
                }
            }
            // Highlights only the row being restored, or boxes 0 to 4 on a fresh reset.
            for (int i = 0; i < BoxItem.Length; i++)
            {
                if (i >= rowIndexint * 5 && i < (rowIndexint + 1) * 5)
                {
                    BoxItem[i].SetRearlyOpenPrize();
                }
            }
        }

        public void OpenPrize(int rowIndex, int selectIndex, int[] prizeArr, long _winScore)
        {
            mWinScore = _winScore;
            StartCoroutine(OpenPrizeEffct(rowIndex, selectIndex, prizeArr));
        }

        /// <summary>
        /// Opens the picked box, waits 1 s, opens the other four as not picked, waits 1 s, then
        /// updates the score label. prizeArr holds the five prizes of this row, indexed by column.
        /// </summary>
        IEnumerator OpenPrizeEffct(int RowIndex, int selectIndex, int[] prizeArr)
        {
            // Opens only a column in the range 0 to 4; any other selectIndex opens nothing here.
            for (int i = 0; i < 5; i++)
            {
                if (selectIndex == i)
                {
                    BoxItem[RowIndex * 5 + i].OpenPrize(prizeArr[i], true);
                    break;
                }
            }
            yield return new WaitForSeconds(1);
            for (int i = 0; i < 5; i++)
            {
                if (selectIndex != i)
                {
                    BoxItem[RowIndex * 5 + i].OpenPrize(prizeArr[i], false);
                }
            }
            yield return new WaitForSeconds(1);
            if (mWinScore > 0)
            {
                LbWinScore.text = GameBase.ParseValue(mWinScore) + " = " + GameBase.ParseValue(iLineBet)+" x "+mWinScore / iLineBet;
            }
            else
            {
                LbWinScore.text = GameBase.ParseValue(0);
            }
            // The game ends when the picked prize is 0 or the last row (3) is done. Otherwise the
            // next row is highlighted: RowIndex 1 lights boxes 10 to 14.
            if (prizeArr[selectIndex] == 0 || RowIndex == 3)
            {
                HideUi();
            }
            else
            {
                for (int i = 0; i < BoxItem.Length; i++)
                {
                    if (i >= (RowIndex + 1) * 5 && i < (RowIndex + 2) * 5)
                    {
                        BoxItem[i].SetRearlyOpenPrize();
                    }
                }
                yield return new WaitForSeconds(0.5f);
            }
        }

        public void ShowUi(EventDelegate.Callback callBack = null)
        {
            // A call without a callback keeps any callback stored earlier.
            if (callBack!=null)
            {
                this._onReturnCallback = callBack; 
            }
            if (Anim)
            {
                AnimationClip clip = Anim.GetClip("BonusGame_In");
                if (clip)
                {
                    Anim.enabled = true;
                    Anim.Play("BonusGame_In");
                }
            }
        }

            public void HideUi()
        {
            if (!this.gameObject.activeSelf) { return; }
            // The callback runs at the start of the close, before the out animation, and is
            // cleared so it fires once.
            if (_onReturnCallback!=null)
            {
                _onReturnCallback.Invoke();
                _onReturnCallback = null;
            }

            float time = 0f;
			if (Anim)
			{
				AnimationClip clip = Anim.GetClip("BonusGame_Out");
				if (clip)
				{
					Anim.enabled = true;
					Anim.Play("BonusGame_Out");
					time = clip.length;
				}				
			}
			// Also stops a running OpenPrizeEffct, including the one that called HideUi, which has
			// no steps left after that call.
			StopAllCoroutines();
			StartCoroutine(yieldHide(time));
        }
		IEnumerator yieldHide(float time)
		{
			yield return new WaitForSeconds(time);
			// Stops the out clip before deactivating, so it is not still playing when the panel is
			// next shown.
			if (Anim) { Anim.Stop("BonusGame_Out"); }
			this.gameObject.SetActive(false);
		}
    }

}
