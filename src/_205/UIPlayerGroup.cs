/*
 * Holds one seat's scene references and state, and turns its money and cannon level into label
 * text. GunRate reads the rate from the game-wide configuration list at CannonLevelIndex, so that
 * index must lie inside the list before ShowGunRate or ShowMoneyRewardEffect runs. ChangeMoney
 * adds to Money and then refreshes the label. The reward effect stays for three seconds before a
 * coroutine hides it and destroys it one second later.
 */
using System.Collections;
using UnityEngine;

namespace _205
{
    /// <summary>
    /// 玩家座位：炮口、中心点、金币、炮台倍数和炮台状态、在飞的子弹数、锁定的鱼
    /// </summary>
    public class UIPlayerGroup : MonoBehaviour
    {
        public Transform Trans_BulletPosition;
        public Transform Trans_Center;
        public Transform Fish28DeadBombTipsPos;
        public Transform LuckChairPos;
        public GameObject BaoJi_Object;
        public UILabel UILbl_Money;
        public UILabel UILbl_GunRate;

        /// <summary>
        /// 座位在屏幕上的方位（0、1 在下方，2、3 在上方）
        /// </summary>
        public int index;
        public bool IsMyGroup;
        public SUserBaseInfo UserInfo = new SUserBaseInfo();
        /// <summary>
        /// 替机器人发送击中消息的玩家椅子号
        /// </summary>
        public int HelJiQiRen_ID;
        /// <summary>
        /// 没有消失的子弹数
        /// </summary>
        public int BulletShotNotDestroyCount;
        public byte CannonLevelIndex;
        /// <summary>
        /// 炮台状态（2 钻头炮，3 电磁炮）
        /// </summary>
        public int GunStatus;
        public long Money;

        public Fish FollowTargetFish { get; set; }

        public bool IsUpPlayer
        {
            // Directions 2 and 3 count as upper. The reward effect receives the inverse of this
            // flag.
            get { return index >= 2; }
        }

        public int GunRate
        {
            get { return GameManager.Instance.ConfigData.nCannonLevelValList[CannonLevelIndex]; }
        }

        public void ShowMoney()
        {
            UILbl_Money.text = GameBase.ParseValue(Money, false);
        }

        public void ChangeMoney(long addMoney)
        {
            Money += addMoney;
            ShowMoney();
        }

        public void ShowGunRate()
        {
            UILbl_GunRate.text = GunRate.ToString();
        }

        /// <summary>
        /// 炮台旁的金币柱：3 秒后淡出
        /// </summary>
        public void ShowMoneyRewardEffect(long money)
        {
            Transform effect = Instantiate(GamePoolManager.Instance.Trans_MoneyEffect);
            effect.SetParent(transform, false);
            // The multiple is the money divided by the rate, truncated: 1500 at rate 100 gives 15.
            // A rate of zero gives 0 instead of dividing by zero.
            effect.GetComponent<UIMoneyEffect>().InitData(money, GunRate > 0 ? (int)(money / GunRate) : 0, IsMyGroup, !IsUpPlayer, this);
            StartCoroutine(HideMoneyEffect(effect.GetComponent<UIMoneyEffect>()));
        }

        IEnumerator HideMoneyEffect(UIMoneyEffect effect)
        {
            yield return new WaitForSeconds(3f);
            effect.HideObject();
            // Destroy waits one second after HideObject, so the effect object lives about four
            // seconds in all.
            Destroy(effect.gameObject, 1f);
        }
    }
}
