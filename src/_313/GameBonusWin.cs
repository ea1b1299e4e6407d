/*
 * Displays the bonus total with a collect button. Closing it hides the panel, returns the game UI
 * to its start state and passes the stored amount to UpdateMyInfo.
 */
using UnityEngine;
using Common;

namespace _313
{
    public class GameBonusWin : MonoBehaviour
    {
        UILabel Label_Coin;
        GameObject Button_Get;
        long winmoney;
        void Awake()
        {
            Label_Coin = transform.FindChild("UI_Group/Coin_Box/Label_Coin").GetComponent<UILabel>();
            Button_Get = transform.FindChild("UI_Group/Button_Get").gameObject;
            UIEventListener.Get(Button_Get).onClick = OnButtonClose;
        }
        public void Show(long _winmoney)
        {
            // The amount is kept so the button handler can pass it on later.
            winmoney = _winmoney;
            Label_Coin.text = GameBase.ParseValue(winmoney);
            gameObject.SetActive(true);
        }

        void OnButtonClose(GameObject go)
        {
            gameObject.SetActive(false);
            GameUIManager.Instance.ReSetToStart();
            GameUIManager.Instance.UpdateMyInfo(winmoney);
        }
    }
}
