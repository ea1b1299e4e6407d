/*
 * Row for one prize entry. Awake finds the name label, score label and head sprite, and SetInfo
 * fills them from a PoolPrizeInfo. The head sprite name is looked up by id in the static config
 * and the amount is formatted by GameBase.ParseValue.
 */
using UnityEngine;
using Common;
namespace landeria
{
    public class UIPrizeItem : MonoBehaviour
    {
        UILabel LbName, LbScore;
        UISprite IconHead;

        void Awake()
        {
            LbName = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "Label_Name");
            LbScore = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "Label_Score");
            IconHead = UICommonHelp.FindChildByName<UISprite>(transform.gameObject, "IconHead_Box/Icon_Head");
        }
        public void SetInfo(PoolPrizeInfo info)
        {
            UpdateHead(info.UserImageNO);
            LbName.text = info.UserName;//通过获得：XX币
            LbScore.text = GameBase.ParseValue(info.WinMoney);
        }
        public void UpdateHead(uint headId)
        {
            string szName = ConfigStatic.StaticData.GetHeadNameById(headId);
            UICommonHelp.SetIcon(IconHead, szName);
        }
    }
}
