using System.Collections.Generic;
using UnityEngine;

namespace _202
{
    /// <summary>
    /// One seat: its muzzle, its bullets in flight, its lock, its cannon and its money.
    /// </summary>
    public class UIPlayerGroup : MonoBehaviour
    {
        public Transform Trans_BulletPosition;

        public UILabel UILbl_Name;

        public UILabel UILbl_Money;

        public UILabel UILbl_GunNum;

        public Dictionary<ushort, Bullet> DicBullets = new Dictionary<ushort, Bullet>();

        /// <summary>
        /// 代替机器人发送击中消息的玩家椅子号
        /// </summary>
        [HideInInspector]
        public int HelJiQiRen_ID;

        [System.NonSerialized]
        public Fish FollowTargetFish;

        [HideInInspector]
        public int Direction;

        [HideInInspector]
        public bool IsMyGroup;

        [HideInInspector]
        public long Money;

        [HideInInspector]
        public byte GunLevel;

        /// <summary>
        /// 能量炮：1 蓝，2 红
        /// </summary>
        [HideInInspector]
        public byte PowerFlag;

        public void ShowMoney()
        {
            UILbl_Money.text = GameBase.ParseValue(Money);
        }

        public void ShowGun()
        {
            UILbl_GunNum.text = GameBase.ParseValue(GameManager.Instance.ConfigData.nCannonLevelValList[GunLevel]);
        }
    }
}
