/*
 * Holds one seat's display and state for the fish game: the muzzle transform, bullets still in
 * flight, the fish it locks onto, its coins and its cannon rate. The two methods only write stored
 * values into their labels, so Money must be set before ShowMoney is called.
 */
using System.Collections.Generic;
using UnityEngine;

namespace _206
{
    /// <summary>
    /// 玩家座位：炮口、在飞的子弹、锁定的鱼、金币和炮台倍数
    /// </summary>
    public class UIPlayerGroup : MonoBehaviour
    {
        public Transform Trans_BulletPosition;
        public UILabel UILbl_Money;
        public UILabel UILbl_GunRate;

        /// <summary>
        /// 座位在屏幕上的方位（0、1 在下方，2、3 在上方）
        /// </summary>
        public int Direction;
        public bool IsMyGroup;
        /// <summary>
        /// 普通炮台状态（可以换炮）
        /// </summary>
        public bool IsNormalFlag = true;
        /// <summary>
        /// 替机器人发送击中消息的玩家椅子号
        /// </summary>
        public int HelJiQiRen_ID;
        public byte CannonLevelIndex;
        /// <summary>
        /// 能量炮蓄力（1 蓝、2 红，子弹的网换颜色）
        /// </summary>
        public byte PowerFlag;
        public long Money;

        /// <summary>
        /// Bullets in flight from this seat, looked up by their ushort id.
        /// </summary>
        public Dictionary<ushort, Bullet> DicBullets = new Dictionary<ushort, Bullet>();

        public Fish FollowTargetFish { get; set; }

        public void ShowMoney()
        {
            UILbl_Money.text = GameBase.ParseValue(Money, false);
        }

        public void ShowGunRate(int gunRate)
        {
            UILbl_GunRate.text = gunRate.ToString();
        }
    }
}
