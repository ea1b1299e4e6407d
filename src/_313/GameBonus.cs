/*
 * Runs a bonus round where the player picks one of ten flowers. Each flower click sends a pick
 * request with the seat and flower index. The result passed to OpenBonus reveals that flower's
 * prize and adds it to a running total. A prize of zero or less ends the round, and 1.2 seconds
 * later the panel hides and hands the total to GameUIManager. Show starts a fresh round, while its
 * overload rebuilds a round already in progress from a station snapshot.
 */
using Common;
using UnityEngine;
namespace _313
{
    public class GameBonus : MonoBehaviour
    {
        private GameObject FlowerAni;
        private GameObject[] FlowerObjArray;
        private bool canclick;
        private long winmoney;
        private TweenPosition Font_Tips;
        void Awake()
        {
            canclick = true;
            FlowerAni = transform.FindChild("UI_Group/Flower_Team").gameObject;
            Font_Tips = transform.FindChild("UI_Group/Font_Tips").GetComponent<TweenPosition>();
            FlowerObjArray = new GameObject[10];
            // Flower i is found by the name Flower_i, and its click handler captures i as the pick
            // index.
            for (byte i = 0; i < 10; ++i)
            {
                FlowerObjArray[i] = transform.FindChild("UI_Group/Flower_Team/Flower_" + i.ToString()).gameObject;
                SetFlowerAction(FlowerObjArray[i], i);
            }
        }

        void SetFlowerAction(GameObject FlowerObj, byte i)
        {
            UIEventListener.Get(FlowerObj).onClick = delegate
            {
                // Clicks are blocked for one second after a pick, so rapid taps send a single
                // request.
                if (!canclick)
                {
                    return;
                }
                GameDefine.CMD_GM_Client_Bonus bonusobj = new GameDefine.CMD_GM_Client_Bonus();
                bonusobj.nDeskStation = CommonBase.MyUserInfo.iDeskStation;
                bonusobj.nPrizeIndex = i;
                GameManager.Instance.SendGameData(bonusobj, 2000180, 1013);
                canclick = false;
                Invoke("SetCanClick", 1f);
                EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("bonsclick"));
            };
        }

        void SetCanClick()
        {
            canclick = true;
        }

        public void OpenBonus(GameDefine.CMD_GM_Bonus getbonus)
        {
            GameObject winObj = FlowerObjArray[getbonus.nPrizeIndex].transform.FindChild("BounsWin_Box").gameObject;
            winObj.transform.FindChild("Label_Coin").GetComponent<UILabel>().text = GameBase.ParseValue(getbonus.nWinMoney);
            winObj.SetActive(true);
            // Disabling the collider stops the same flower from being picked again this round.
            FlowerObjArray[getbonus.nPrizeIndex].GetComponent<BoxCollider>().enabled = false;
            winmoney += getbonus.nWinMoney;
            // A prize of zero or less ends the round: the end text shows, clicks stop, and Close
            // runs after 1.2 seconds.
            if (getbonus.nWinMoney <= 0)
            {
                winObj.transform.FindChild("Font_Tips_Target").GetComponent<UISprite>().spriteName = "Txt_JieShu";
                Invoke("Close", 1.2f);
                canclick = false;
                EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("bonuswin"));
            }
            else
            {
                winObj.transform.FindChild("Font_Tips_Target").GetComponent<UISprite>().spriteName = "Txt_ZJZL";
                EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("bonuswin"));
            }
        }

        void Close()
        {
            ShowGameBonusWin();
        }

        public void Show()
        {
            canclick = true;
            // The total is reset so a new round does not carry over the previous prizes.
            winmoney = 0;
            gameObject.SetActive(true);
            FlowerAni.gameObject.SetActive(false);
            // The flowers appear two seconds after the panel, unlike the snapshot overload, which
            // turns them on at once.
            Invoke("ShowFlower", 2f);
            for (int i = 0; i < 10; ++i)
            {
                FlowerObjArray[i].GetComponent<BoxCollider>().enabled = true;
                FlowerObjArray[i].transform.FindChild("BounsWin_Box").gameObject.SetActive(false);
            }
            Font_Tips.ResetToBeginning();
            Font_Tips.PlayForward();
            EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("xiaosheng"));
        }

        public void Show(GameDefine.CMD_GM_Station_Bonus bonussta)
        {
            canclick = true;
            winmoney = 0;
            gameObject.SetActive(true);
            FlowerAni.gameObject.SetActive(false);
            FlowerAni.gameObject.SetActive(true);
            for (int i = 0; i < 10; ++i)
            {
                FlowerObjArray[i].GetComponent<BoxCollider>().enabled = true;
                FlowerObjArray[i].transform.FindChild("BounsWin_Box").gameObject.SetActive(false);
            }
            // cbBonusIndex and iBonusWinMoney are parallel arrays that must hold at least
            // cbBonusCount entries. Each listed flower is shown as opened, locked and counted
            // toward the total.
            for (byte i = 0; i < bonussta.cbBonusCount; ++i)
            {
                GameObject winObj = FlowerObjArray[bonussta.cbBonusIndex[i]].transform.FindChild("BounsWin_Box").gameObject;
                winObj.transform.FindChild("Label_Coin").GetComponent<UILabel>().text = GameBase.ParseValue(bonussta.iBonusWinMoney[i]);
                winObj.SetActive(true);
                winObj.transform.FindChild("Font_Tips_Target").GetComponent<UISprite>().spriteName = "Txt_ZJZL";
                FlowerObjArray[bonussta.cbBonusIndex[i]].GetComponent<BoxCollider>().enabled = false;
                winmoney += bonussta.iBonusWinMoney[i];
            }
            Font_Tips.ResetToBeginning();
            Font_Tips.PlayForward();
            EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("xiaosheng"));
        }

        /// <summary>
        /// Reached from Close after the end delay. winmoney holds the sum of all revealed prizes,
        /// restored ones included.
        /// </summary>
        public void ShowGameBonusWin()
        {
            gameObject.SetActive(false);
            GameUIManager.Instance.CloseBounsGamePlane(winmoney);
        }

        void ShowFlower()
        {
            FlowerAni.gameObject.SetActive(true);
        }
    }
}
