/*
 * Player profile popup. Awake finds the head sprite and labels under UI_Group. It routes clicks on
 * the optional close button and on BlackCollider to OnBtnClose, which only deactivates the popup.
 * ShowInfor fills the head, formatted money, nickname and signature from one SUserBaseInfo. It
 * also writes a wins(胜)/losses(负) record and a whole-number win percentage.
 */
using Common;
using UnityEngine;

namespace _106
{
    public class GamePlayerInfor : MonoBehaviour
    {
        public UISprite HeadImage;
        public UILabel UserName_lb;
        public UILabel LbMoney;
        public UILabel LbJuShu;
        public UILabel LbShengLv;
        public UILabel LbQianMing;
        public GameObject BtnClose;
        public GameObject BlackCollider;
        void Awake()
        {
            HeadImage = transform.FindChild("UI_Group/ImHead").GetComponent<UISprite>();
            UserName_lb = transform.FindChild("UI_Group/LbName").GetComponent<UILabel>();
            LbMoney = transform.FindChild("UI_Group/LbMoney").GetComponent<UILabel>();
            LbJuShu = transform.FindChild("UI_Group/LbJuShu").GetComponent<UILabel>();
            LbShengLv = transform.FindChild("UI_Group/LbShengLv").GetComponent<UILabel>();
            LbQianMing = transform.FindChild("UI_Group/LbQianMing").GetComponent<UILabel>();
            // The close button is looked up with a null check, so a layout without it still gets
            // BlackCollider as its way to close.
            Transform t = transform.FindChild("UI_Group/BtnClose");
            if (t)
            {
                BtnClose = t.gameObject;
                if (BtnClose)
                {
                    // Assigning onClick replaces any handler already set on that listener rather
                    // than adding to it.
                    UIEventListener.Get(BtnClose).onClick = OnBtnClose;
                }
            }
            BlackCollider = transform.FindChild("BlackCollider").gameObject;
            if (BlackCollider)
            {
                UIEventListener.Get(BlackCollider).onClick = OnBtnClose;
            }
        }

        void OnBtnClose(GameObject go)
        {
            gameObject.SetActive(false);
        }

        public void ShowInfor(SUserBaseInfo userInfo)
        {
            UpdateHead(userInfo.iImageNO, userInfo.iPhotoFrame);
            LbMoney.text = GameBase.ParseValue(userInfo.iMoney, false) + string.Empty;
            UserName_lb.text = userInfo.szNickName;
            LbQianMing.text = userInfo.szGameSign;
            LbJuShu.text = string.Format("{0}(胜)/{1}(负)", userInfo.iWinCount, userInfo.iLostCount);
            // Win rate is a whole percent, truncated: 3 wins and 1 loss give 300/4 = 75%, and 2
            // and 1 give 200/3 = 66%.
            int total = userInfo.iWinCount + userInfo.iLostCount;
            // With no games recorded, total is 0, so the division is skipped and 0% is shown.
            if (total > 0)
            {
                LbShengLv.text = (userInfo.iWinCount * 100 / total).ToString() + "%";
            }
            else
            {
                LbShengLv.text = "0%";
            }
        }

        /// <summary>
        /// Resolves headId to a sprite name through the static config and sets it on HeadImage.
        /// </summary>
        public void UpdateHead(uint headId, uint borderId)
        {
            string headName = ConfigStatic.StaticData.GetHeadNameById(headId);
            UICommonHelp.SetIcon(HeadImage, headName, false);
        }
    }
}
