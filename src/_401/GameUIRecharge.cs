/*
 * Warns the player that their coins are below a betting minimum and offers a recharge button.
 * Awake caches the children, registers Instance and hides the panel; Show then fills in the tip
 * and reveals it.
 */
using UnityEngine;

namespace _401
{
    public class GameUIRecharge : MonoBehaviour
    {
        public static GameUIRecharge Instance;

        UIButton BtnRecharge;

        UILabel Label_Tips;

        void Awake()
        {
            BtnRecharge = transform.FindChild("BtnRecharge").GetComponent<UIButton>();

            Label_Tips = transform.FindChild("Label_Tips").GetComponent<UILabel>();

            BtnRecharge.onClick.Add(new EventDelegate(OpenRecharge));

            Instance = this;

            // Starts hidden, with Instance already set, so callers can reach the panel through
            // Instance and use Show.
            gameObject.SetActive(false);
        }

        public void Show(long MinMoney)
        {
            // The minimum is passed through GameBase.ParseValue before it goes into the tip text.
            Label_Tips.text = string.Format("当前携带金币不足{0}，无法下注！", GameBase.ParseValue(MinMoney, false));

            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        void OpenRecharge()
        {
            CshapTolLua.OpenRecharge(null);
        }
    }
}
