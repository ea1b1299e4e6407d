/*
 * Runs a guessing panel. Each of the three choice buttons disables itself and sends a choice byte
 * (1, 2 or 3) through SendData. The get button sends 5. Each send enables CdBtn, and ReSet
 * disables it again. ReceiveOpenPrize starts a reveal coroutine that plays a win or lose clip,
 * shows the drawn card sprite, and then either hides the panel or calls ReSet with the won amount
 * and the new history. ReSet restores the buttons, stores the amount in winBet and copies the
 * history, which UpdateRecord draws newest-first into pooled labels under a grid.
 */
using System.Collections;
using UnityEngine;
using Common;
using System.Collections.Generic;

namespace _304 {
    public class GameUIBetRate : MonoBehaviour {
        UIButton BtnClose;
        UIButton BtnSmall;
        UIButton BtnPing;
        UIButton BtnBig;
        Collider CdBtn;
        UILabel LbBet;
        UILabel LbWinScore;

        UISpriteAnimation SAOpenCard;
        UISprite IconCard;
        Animation AnimaOpenPrize;

        /// <summary>
        /// This holds the amount last given to ReSet. The get button passes it on to the game UI
        /// manager only when it is above zero.
        /// </summary>
        long winBet;

        Animation Anim;

        GameObject ItemParent;

        GameObject Obj_Pos;
        GameObject Obj_Iterm;

        Vector3 mViewPos;
        /// <summary>
        /// These labels are pooled: UpdateRecord reuses them by index, and the list only grows.
        /// </summary>
        List<UILabel> listLDIterm = new List<UILabel>();
        List<byte> listLDData = new List<byte>();
        float mDistane;
        int mShowNum;
        bool isShow = false;

        void Awake() {
            Anim = gameObject.GetComponent<Animation>();
            BtnClose = UICommonHelp.FindChildByName<UIButton>(transform.gameObject, "UI_Group/Button_Get");
            // The get button always sends choice 5. The amount is forwarded only when something
            // was won.
            EventDelegate.Set(BtnClose.onClick, delegate() {
                SendData(5);
                if(winBet > 0) {
                    GameUIManager.Instance.BetRateUISetLblBankRoll(winBet);
                }
            });
            BtnSmall = UICommonHelp.FindChildByName<UIButton>(transform.gameObject, "UI_Group/Toggle_Xiao");
            EventDelegate.Set(BtnSmall.onClick,OnPressSmall);
            BtnPing = UICommonHelp.FindChildByName<UIButton>(transform.gameObject, "UI_Group/Toggle_Ping");
            EventDelegate.Set(BtnPing.onClick, OnPressPing);
            BtnBig = UICommonHelp.FindChildByName<UIButton>(transform.gameObject, "UI_Group/Toggle_Da");
            EventDelegate.Set(BtnBig.onClick, OnPressBig);

            BtnBig = UICommonHelp.FindChildByName<UIButton>(transform.gameObject, "UI_Group/Toggle_Da");
            EventDelegate.Set(BtnBig.onClick, OnPressBig);

            CdBtn = UICommonHelp.FindChildByName<Collider>(transform.gameObject, "UI_Group/BtnCollider");
            LbBet = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "UI_Group/Label_Fen");
            LbWinScore = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "UI_Group/Win/Label_Fen");

            SAOpenCard = UICommonHelp.FindChildByName<UISpriteAnimation>(transform.gameObject, "UI_Group/KaiPai/PaiPai");
            IconCard = UICommonHelp.FindChildByName<UISprite>(transform.gameObject, "UI_Group/KaiPai/Card");
            AnimaOpenPrize = UICommonHelp.FindChildByName<Animation>(transform.gameObject, "UI_Group/KaiPai");
            //历史
            Obj_Pos = UICommonHelp.FindChildByName(transform.gameObject, "UI_Group/Scroll View_History").gameObject;
            ItemParent = UICommonHelp.FindChildByName(transform.gameObject, "UI_Group/Scroll View_History/Grid").gameObject;
            Obj_Iterm = UICommonHelp.FindChildByName(transform.gameObject, "UI_Group/Scroll View_History/Record").gameObject;
            // The scroll view's starting position is saved so that ReSet can return the history to
            // its first item.
            mViewPos = Obj_Pos.transform.localPosition;
            // The clip offset is paired with the negated x position, so the clip window stays over
            // the grid's content.
            Obj_Pos.GetComponent<UIPanel>().clipOffset = new Vector2(-Obj_Pos.transform.localPosition.x, 0);
        }

        public void ReSet(List<byte> listLD, long _winBet) {
            // Disabling CdBtn undoes the enabling that each SendData performs.
            CdBtn.enabled = false;
            BtnSmall.isEnabled = true;
            BtnPing.isEnabled = true;
            BtnBig.isEnabled = true;
            LbWinScore.gameObject.SetActive(false);
            // "0_0" stays on the card until SetCardData picks a sprite during the next reveal.
            IconCard.spriteName = "0_0";
            winBet = _winBet;
            LbBet.text = GameBase.ParseValue(_winBet, false);

            Obj_Pos.transform.localPosition = mViewPos;
            Obj_Pos.GetComponent<UIPanel>().clipOffset = new Vector2(-Obj_Pos.transform.localPosition.x, 0);

            listLDData.Clear();
            // AddRange copies the bytes, so later changes to the caller's list do not change the
            // record.
            listLDData.AddRange(listLD);
            UpdateRecord();
        }

        public void ReceiveOpenPrize(int icard, long iMoney, List<byte> rateList) {
            StartCoroutine(OpenPrize(icard,iMoney,rateList));
        }

        /// <summary>
        /// With a positive iMoney, the win clip plays, the card appears after 0.5 s, and 2 s later
        /// ReSet(rateList, iMoney) makes the won amount the new stake. With iMoney at zero, the
        /// lose clip plays and the panel hides 1 s after the card appears. A negative iMoney also
        /// plays the lose clip but takes the ReSet branch.
        /// </summary>
        IEnumerator OpenPrize(int icard, long iMoney, List<byte> rateList) {
            // The sprite animation is rewound so it plays from its first frame on every reveal.
            SAOpenCard.ResetToBeginning();
            if (iMoney > 0) {
                LbWinScore.text = GameBase.ParseValue(iMoney, false);
                LbWinScore.gameObject.SetActive(true);
                AnimaOpenPrize.Play("Kaipai_Win");
            } else {
                AnimaOpenPrize.Play("Kaipai_Lose");
                AnimationClip animClip = AnimaOpenPrize.GetClip("Kaipai_Lose");
            }
            yield return new WaitForSeconds(0.5f);
            SetCardData(icard);
            if (iMoney == 0) {
                yield return new WaitForSeconds(1f);
                HideUi();
            } else {
                yield return new WaitForSeconds(2f);
                ReSet(rateList, iMoney);
            }
        }

        void SetCardData(int CardData) {
            // The high nibble selects the first part of the sprite name and the low nibble the
            // second. For example, 0x23 gives (0x20 / 0x10) + 1 = 3 and 3, so the sprite is "3_3".
            int i_color = CardData & 0xF0;
            int i_val = CardData & 0x0F;
            i_color = i_color / 0x10 + 1;
            IconCard.spriteName = i_color + "_" + i_val;
        }

        /// <summary>
        /// An existing label at nIndex is reactivated and renamed. Otherwise the template is cloned
        /// under the grid and added to the pool, and the grid is repositioned so the new item takes
        /// its slot.
        /// </summary>
        UILabel GetLDItermObj(int nIndex) {
            if (nIndex < listLDIterm.Count) {
                listLDIterm[nIndex].gameObject.SetActive(true);
                listLDIterm[nIndex].gameObject.name = "iterm" + nIndex;
                return listLDIterm[nIndex];
            }
            GameObject objTemp = GameObject.Instantiate(Obj_Iterm) as GameObject;
            objTemp.name = "iterm" + nIndex;
            objTemp.SetActive(true);
            objTemp.transform.parent = ItemParent.transform;
            objTemp.transform.position = Vector3.zero;
            objTemp.transform.localScale = Vector3.one;
            ItemParent.GetComponent<UIGrid>().Reposition();

            UILabel itemInfo = objTemp.GetComponent<UILabel>();
            listLDIterm.Add(itemInfo);

            return itemInfo;
        }

        public void UpdateRecord() {
            // num is the last index of the history. With 3 entries, num is 2 and the loop runs i =
            // 2, 1, 0, writing listLDData[2] into label 0. The last byte in the list is therefore
            // shown first.
            int num = listLDData.Count - 1;
            // Pooled labels are hidden only when there are at most 20 entries. The loop then
            // reactivates one label per entry through GetLDItermObj.
            if (num < 20) {
                for (int i = 0; i < listLDIterm.Count; i++) {
                    listLDIterm[i].gameObject.SetActive(false);
                }
            }
            for (int i = num; 0 <= i; i--) {
                UILabel item = GetLDItermObj(num - i);
                item.text = recordName(listLDData[i]);
            }
        }

        string recordName(byte v) {
            string str = string.Empty;
            string[] str1 = new string[]{"i","j","q","k"};
            // Values 0 to 9 are shown as digits. Values from 10 index the table by v % 10, so 10
            // gives "i" and 13 gives "k".
            if (v > 9) {
                str = str1[v % 10];
            } else {
                str = v.ToString();
            }
            return str;
        }

        void OnPressSmall() {
            // A pressed choice stays disabled until the next ReSet, so the same choice cannot be
            // sent twice in one round.
            BtnSmall.isEnabled = false;
            SendData(3);
        }
        void OnPressPing() {
            BtnPing.isEnabled = false;
            SendData(2);
        }
        void OnPressBig() {
            BtnBig.isEnabled = false;
            SendData(1);
        }

        void SendData(byte chooseIndex) {
            // Enabling CdBtn on every send, including the get button's, is paired with the disable
            // in ReSet.
            CdBtn.enabled = true;

            CMD_GM_Client_GuessBigSmall SendSaveData;
            SendSaveData = new CMD_GM_Client_GuessBigSmall();
            // The request carries this client's own desk station together with the chosen byte.
            SendSaveData.nDeskStation = CommonBase.MyUserInfo.iDeskStation;
            SendSaveData.byPlayerChoose = chooseIndex;

            GameManager.Instance.SendGameData<CMD_GM_Client_GuessBigSmall>(SendSaveData, 2000180, 0x03f4);
        }

        public void ShowUi() {
            if (Anim) {
                AnimationClip animClip = Anim.GetClip("Show");
                if (animClip) {
                    Anim.enabled = true;
                    Anim.Play("Show");
                }
            }
        }

        public void HideUi() {
            if (!gameObject.activeSelf) {
                return;
            }
            // Hiding follows the same clip-then-deactivate sequence as the other popups. With no
            // "Hide" clip, time stays 0.
            float time = 0;
            if (Anim) {
                AnimationClip animClip = Anim.GetClip("Hide");
                if (animClip) {
                    Anim.enabled = true;
                    Anim.Play("Hide");
                    time = animClip.length;
                }
            }
            // Stopping all coroutines here also cancels a reveal coroutine that is still waiting,
            // so it cannot call ReSet after hiding has begun.
            StopAllCoroutines();
            StartCoroutine(yieldHide(time));
        }

        IEnumerator yieldHide(float time) {
            yield return new WaitForSeconds(time);
            gameObject.SetActive(false);
        }
    }
}
