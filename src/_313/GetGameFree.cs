/*
 * Popup that shows the count passed to ShowFree; clicking its start button hides it and asks
 * GameUIManager to reset to the start state.
 */
using UnityEngine;

namespace _313
{
    public class GetGameFree : MonoBehaviour
    {
        UILabel Label_Free;
        GameObject Button_Start;
        void Awake()
        {
            Label_Free = transform.FindChild("UI_Group/Label_Free").GetComponent<UILabel>();
            Button_Start = transform.FindChild("UI_Group/Button_Start").gameObject;
            UIEventListener.Get(Button_Start).onClick = OnButton_Start;
        }

        void OnButton_Start(GameObject go)
        {
            gameObject.SetActive(false);
            GameUIManager.Instance.ReSetToStart();
        }

        /// <summary>
        /// The label is set before activation so the popup appears with the new count.
        /// </summary>
        public void ShowFree(int FreeNum)
        {
            Label_Free.text = FreeNum.ToString();
            gameObject.SetActive(true);
        }
    }
}
