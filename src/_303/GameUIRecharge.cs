/*
 * A panel that stays hidden until Show puts a minimum amount into its tip text and reveals it; its
 * button calls CshapTolLua.OpenRecharge.
 */
using UnityEngine;

namespace _303
{
    public class GameUIRecharge : MonoBehaviour {

        public static GameUIRecharge Instance;
        private UIButton BtnRecharge;
        private UILabel Label_Tips;

        void Awake()
        {
            BtnRecharge = this.transform.FindChild("BtnRecharge").GetComponent<UIButton>();
            Label_Tips = this.transform.FindChild("Label_Tips").GetComponent<UILabel>();
            BtnRecharge.onClick.Add(new EventDelegate(OpenRecharge));
            // Instance is set before the object deactivates itself, so other code can still reach
            // Show through it while the panel is hidden.
            Instance = this;
            this.gameObject.SetActive(false);
        }

        public void Show(long MinMoney)
        {
            Label_Tips.text = string.Format("当前携带金币不足{0}，无法下注！", GameBase.ParseValue(MinMoney, true));
            this.gameObject.SetActive(true);
        }

        public void Hide()
        {
            this.gameObject.SetActive(false);
        }

        void OpenRecharge()
        {
            CshapTolLua.OpenRecharge(null);
        }
    }
}
