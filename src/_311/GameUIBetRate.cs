/*
 * Runs the guess-big-or-small panel. The big, small and Get buttons each send a guess message with
 * a choice code, and the server's reveal comes back through ReceiveOpenPrize. A reveal plays a win
 * or lose sound and turns the card after half a second. On a loss the panel hides one second
 * later; on a win the next round starts after two seconds, with the winnings as the new stake.
 * ReSet starts every round and redraws the history list, reusing label objects.
 */
using System.Collections;
using System.Collections.Generic;
using Common;
using UnityEngine;

namespace _311
{
    /// <summary>
    /// 猜大小面板：押大或押小，服务器开出1-13的牌，赢了以赢得的分数继续猜，输了关闭。
    /// </summary>
    public class GameUIBetRate : MonoBehaviour
    {
        UIButton BtnBig;
        UIButton BtnSmall;
        Collider CdBtn;
        UILabel LbBet;
        UILabel LbWinScore;
        UISprite IconCard;
        GameObject ItemParent;
        GameObject Obj_Iterm;
        List<UILabel> listLDIterm = new List<UILabel>();
        /// <summary>
        /// The stake of the current round, set by ReSet.
        /// </summary>
        long winBet;
        Animation Anim;

        void Awake()
        {
            Anim = gameObject.GetComponent<Animation>();
            // Sends choice 5, then hands a positive stake to GameUIManager's bank roll label.
            EventDelegate.Set(UICommonHelp.FindChildByName<UIButton>(gameObject, "UI_Group/Button_Get").onClick, delegate ()
            {
                SendData(5);
                if (winBet > 0)
                {
                    GameUIManager.Instance.BetRateUISetLblBankRoll(winBet);
                }
            });
            BtnBig = UICommonHelp.FindChildByName<UIButton>(gameObject, "UI_Group/Toggle_Da");
            // Big sends choice 1 and small sends choice 3.
            EventDelegate.Set(BtnBig.onClick, delegate () { SendData(1); });
            BtnSmall = UICommonHelp.FindChildByName<UIButton>(gameObject, "UI_Group/Toggle_Xiao");
            EventDelegate.Set(BtnSmall.onClick, delegate () { SendData(3); });
            CdBtn = UICommonHelp.FindChildByName<Collider>(gameObject, "UI_Group/BtnCollider");
            LbBet = UICommonHelp.FindChildByName<UILabel>(gameObject, "UI_Group/Label_Fen");
            LbWinScore = UICommonHelp.FindChildByName<UILabel>(gameObject, "UI_Group/Win/Label_Fen");
            IconCard = UICommonHelp.FindChildByName<UISprite>(gameObject, "UI_Group/KaiPai/Card");
            ItemParent = UICommonHelp.FindChildByName(gameObject, "UI_Group/Scroll View_History/Grid").gameObject;
            Obj_Iterm = UICommonHelp.FindChildByName(gameObject, "UI_Group/Scroll View_History/Record").gameObject;
            Obj_Iterm.SetActive(false);
        }

        public void ShowUi()
        {
            if (Anim && Anim.GetClip("Show"))
            {
                Anim.Play("Show");
            }
        }

        /// <summary>
        /// 新一轮：押注按钮可用，显示押分和历史记录（最新的在前）。
        /// </summary>
        public void ReSet(List<byte> listLD, long _winBet)
        {
            // CdBtn is turned on by each send and turned off only here, so it stays enabled from a
            // guess until the next round.
            CdBtn.enabled = false;
            BtnBig.isEnabled = true;
            BtnSmall.isEnabled = true;
            LbWinScore.gameObject.SetActive(false);
            IconCard.spriteName = "0_0";
            winBet = _winBet;
            LbBet.text = GameBase.ParseValue(_winBet);
            for (int i = 0; i < listLD.Count; i++)
            {
                // Labels are created on demand, one more each time the list outgrows them, and
                // reused after that. The newest entry, the last in listLD, is shown first.
                if (i == listLDIterm.Count)
                {
                    GameObject go = (GameObject)GameObject.Instantiate(Obj_Iterm);
                    go.transform.parent = ItemParent.transform;
                    go.transform.localScale = Vector3.one;
                    listLDIterm.Add(go.GetComponent<UILabel>());
                }
                listLDIterm[i].text = RecordName(listLD[listLD.Count - 1 - i]);
                listLDIterm[i].gameObject.SetActive(true);
            }
            // Leftover labels from a longer earlier list are hidden; with 3 entries and 5 labels,
            // labels 3 and 4 are hidden.
            for (int i = listLD.Count; i < listLDIterm.Count; i++)
            {
                listLDIterm[i].gameObject.SetActive(false);
            }
            ItemParent.GetComponent<UIGrid>().Reposition();
        }

        public void ReceiveOpenPrize(byte card, long iMoney, List<byte> rateList)
        {
            StartCoroutine(OpenPrize(card, iMoney, rateList));
        }

        IEnumerator OpenPrize(byte card, long iMoney, List<byte> rateList)
        {
            if (iMoney > 0)
            {
                EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("ratewin"));
                LbWinScore.text = GameBase.ParseValue(iMoney);
                LbWinScore.gameObject.SetActive(true);
            }
            else
            {
                EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("ratelose"));
            }
            yield return new WaitForSeconds(0.5f);
            // 高4位花色，低4位点数
            IconCard.spriteName = (card / 0x10 + 1) + "_" + (card & 0x0F);
            if (iMoney <= 0)
            {
                yield return new WaitForSeconds(1f);
                HideUi();
            }
            else
            {
                yield return new WaitForSeconds(2f);
                ReSet(rateList, iMoney);
            }
        }

        string RecordName(byte v)
        {
            string[] names = { "i", "j", "q", "k" };
            int point = v & 0x0F;
            // Points 10 to 13 map to the four letters in order, so 0x1C gives q; points up to 9
            // show as digits.
            return point > 9 ? names[point % 10] : point.ToString();
        }

        void SendData(byte chooseIndex)
        {
            CdBtn.enabled = true;
            CMD_GM_Client_GuessBigSmall guess = new CMD_GM_Client_GuessBigSmall();
            guess.nDeskStation = CommonBase.MyUserInfo.iDeskStation;
            guess.byPlayerChoose = chooseIndex;
            GameManager.Instance.SendGameData(guess, 2000180, (int)ASS_GAME_TYPE.GM_SUB_C_GUESSBIGSMALL);
        }

        public void HideUi()
        {
            // Stops a pending reveal so it cannot reset the panel after the panel has been hidden.
            StopAllCoroutines();
            gameObject.SetActive(false);
        }
    }
}
