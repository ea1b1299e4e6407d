/*
 * Fills one player entry: avatar, head border, name and money, or a jackpot winner line with a
 * time and an amount. Awake looks up the children and, after a one-second coroutine, activates the
 * Sprite_Ani child if it exists. SetPlayerInfo keeps the PlayerInfo it is given for GetPlayerInfo,
 * while Set and SetInfo only write to the labels.
 */
using UnityEngine;
using System.Collections;
using Common;

namespace _401
{
    public class UIPlayerInfo : MonoBehaviour
    {

        UILabel LbContent;
        UILabel LbData;

        UISprite IconHead;
        UILabel LbName;
        UILabel LbMoney;
        PlayerInfo selfInfo;

        Transform GoStartEffect;

        protected UISprite ImHeadBorder;

        void Awake()
        {
            IconHead = UICommonHelp.FindChildByName<UISprite>(gameObject, "IconHead_Box/Icon_Head", false);
            LbName = UICommonHelp.FindChildByName<UILabel>(gameObject, "Label_Name", false);
            LbMoney = UICommonHelp.FindChildByName<UILabel>(gameObject, "Label_Money", false);
            ImHeadBorder = UICommonHelp.FindChildByName<UISprite>(gameObject, "HeadBorder", false);

            LbContent = UICommonHelp.FindChildByName<UILabel>(gameObject, "Label_Content", false);
            LbData = UICommonHelp.FindChildByName<UILabel>(gameObject, "Label_Time", false);

            GoStartEffect = UICommonHelp.FindChildByName(gameObject, "Sprite_Ani");

            StartCoroutine(PlayStartEffect());
        }

        IEnumerator PlayStartEffect()
        {
            yield return new WaitForSeconds(1);
            if (GoStartEffect != null)
            {
                GoStartEffect.gameObject.SetActive(true);
            }
        }

        public void Set(PlayerInfo info)
        {
            UpdateHead(info.UserImageNO, info.iPhotoFrame);
            LbName.text = info.UserName;
            // The money label is optional in the prefab; Unity's null check on the component skips
            // it when it is absent.
            if (LbMoney)
            {
                LbMoney.text = GameUIManager.Instance.GetNoteStr(info.UserMoney);
            }
        }

        public void SetInfo(JiangChiInfo info)
        {
            UpdateHead(info.UserImageNO, 0u);
            LbData.text = info.DataTime;
            // The [ffec19] ... [-] pair is NGUI colour markup, tinting the amount and the word
            // after it.
            LbContent.text = "玩家" + info.UserName + "获得[ffec19] " + GameBase.ParseValue(info.WinMoney, false) + "金币[-]";
        }

        public void SetPlayerInfo(PlayerInfo info)
        {
            selfInfo = info;
            // A UserId of zero or less is treated as an empty seat: head and name are hidden, but
            // the info is still stored.
            if (info.UserId > 0)
            {
                IconHead.gameObject.SetActive(true);
                LbName.gameObject.SetActive(true);
                UpdateHead(info.UserImageNO, info.iPhotoFrame);
                LbName.text = info.UserName;
            }
            else
            {
                IconHead.gameObject.SetActive(false);
                LbName.gameObject.SetActive(false);
            }
        }

        public PlayerInfo GetPlayerInfo()
        {
            return selfInfo;
        }

        public void UpdateHead(uint headId, uint borderId)
        {
            // The border is optional and looked up by ID; SetInfo passes 0 as the border ID.
            if (ImHeadBorder != null)
            {
                string str = ConfigStatic.StaticData.GetHeadBorderById(borderId);
                UICommonHelp.SetIcon(ImHeadBorder, str, false);
            }

            string headStr = ConfigStatic.StaticData.GetHeadNameById(headId);
            UICommonHelp.SetIcon(IconHead, headStr, false);
        }
    }

}
