/*
 * Drives one player's cannon seat on screen: the seat's money label, gun sprite, running stats
 * score panel, boss-hit effect and LYFB panel. InitData binds the seat number that IsMyGroup
 * compares against the local user. It also points the seat's TipEffectInGunControl at this group
 * and parks the drill and railgun tip prefabs under an inactive holder, so later calls find them
 * ready. Money always goes through SetMoney, which stores the value and redraws the label
 * together. The stats panel follows a show, change, hide cycle, with the running total kept in
 * _statsScore.
 */
using UnityEngine;

namespace Game_208
{
    /// <summary>
    /// 玩家炮台：金币、炮台、子弹数、锁定的鱼和特殊炮的统计
    /// </summary>
    public class UIPlayerGroup : MonoBehaviour
    {
        public Transform Trans_Gun;
        public Transform Trans_BulletPosition;
        public Transform Trans_Center;
        public UISprite UISprite_Gun;
        public UILabel UILbl_Money;
        public UILabel UILbl_GunLevel;
        public GameObject StatsScore;
        public UILabel UILbl_StatsScore;
        public UILabel UILbl_StatsRate;
        public GameObject ztpStatsIcon;
        public GameObject BossAttackEffect;

        [HideInInspector]
        public TipEffectInGunControl TipEffect;
        [HideInInspector]
        public SUserBaseInfo UserInfo = new SUserBaseInfo();
        [HideInInspector]
        public int index;
        [HideInInspector]
        public int HelJiQiRen_ID;
        [HideInInspector]
        public int BulletShotNotDestroyCount;
        [HideInInspector]
        public Fish FollowTargetFish;
        [HideInInspector]
        public int GunStatus;
        [HideInInspector]
        public int CannonLevelIndex;
        [HideInInspector]
        public long Money;
        [HideInInspector]
        public Bullet ZTPBullet;
        [HideInInspector]
        public LYFBControl LYFB;
        [HideInInspector]
        public long SDLSScore = -1;

        private long _statsScore;

        public bool IsMyGroup
        {
            // This is true only for the seat whose station equals the local user's station, so it
            // tells the local player's own cannon apart from the others.
            get { return UserInfo.iDeskStation == CommonBase.MyUserInfo.iDeskStation; }
        }

        public void InitData(int chair, int viewIndex)
        {
            UserInfo.iDeskStation = chair;
            index = viewIndex;
            // The TipEffectInGunControl must sit on this same GameObject, because the next lines
            // use it straight away.
            TipEffect = GetComponent<TipEffectInGunControl>();
            // 提示属于这个炮台（不要为这个字段另做的空炮台）
            Destroy(TipEffect.PlayerGroupGun.gameObject);
            TipEffect.PlayerGroupGun = this;
            // 增倍鱼的提示等炸弹炸完才淡出
            TipEffect.ZDXDeadEffectTipPrefab.GetComponent<ZDXDeadEffectTip>().thisTA.enabled = false;
            // 钻头炮、海妖炮的提示出现时倒计时是隐藏的，过 tipShowTime 秒才开始；预制体不在场景里走（放在隐藏的父物体下）
            Transform prefabs = new GameObject("TipPrefabs").transform;
            // The holder is deactivated before anything is parented to it, so the prefabs are
            // inactive in the hierarchy from the moment they are moved and never run as scene
            // objects.
            prefabs.gameObject.SetActive(false);
            // Parenting the holder to this group means the prefabs are destroyed along with the
            // seat.
            prefabs.parent = transform;
            TipEffect.ZTPDeadEffectTipPrefab.parent = prefabs;
            TipEffect.RailgunDeadEffectTipPrefab.parent = prefabs;
            // The countdown is hidden on the prefab itself, so every tip instantiated from it
            // starts with the countdown hidden.
            TipEffect.ZTPDeadEffectTipPrefab.GetComponent<ZTPEffectTip>().countDownTS.gameObject.SetActive(false);
            TipEffect.RailgunDeadEffectTipPrefab.GetComponent<RailgunEffectTip>().countDownTS.gameObject.SetActive(false);
            // The stats panel, its drill icon and the boss effect all start hidden until the
            // matching Show call.
            StatsScore.SetActive(false);
            ztpStatsIcon.SetActive(false);
            BossAttackEffect.SetActive(false);
        }

        public void SetMoney(long money)
        {
            Money = money;
            ShowMoney();
        }

        public void ChangeMoney(long money)
        {
            // The argument is a delta, and it goes through SetMoney so the label stays in step;
            // for example, Money 500 with ChangeMoney(-30) stores and shows 470.
            SetMoney(Money + money);
        }

        public void ShowMoney()
        {
            UILbl_Money.text = GameBase.ParseValue(Money, false);
        }

        public void ChangeFireGunSprite(bool isFire)
        {
            // While firing, one fixed sprite is used; otherwise the name is built from GunStatus,
            // so GunStatus 2 gives "Gun2" and the atlas needs a sprite for each status value in
            // use.
            UISprite_Gun.spriteName = isFire ? "Gun_Fire" : "Gun" + GunStatus;
        }

        public void RecoverGunStatus()
        {
            // Status 0 selects the "Gun0" sprite.
            GunStatus = 0;
            ChangeFireGunSprite(false);
        }

        public void ShowStatsScore(int gunRate)
        {
            // The total is reset each time the panel opens, so additions from ChangeStatsScore
            // count from zero.
            _statsScore = 0;
            StatsScore.SetActive(true);
            // gunRate is only displayed beside the score and takes no part in the total.
            UILbl_StatsRate.text = GameBase.ParseValue(gunRate, false);
            UILbl_StatsScore.text = GameBase.ParseValue(_statsScore, false);
        }

        /// <summary>
        /// isAdd 时累加，否则直接显示这个分数
        /// </summary>
        public void ChangeStatsScore(long score, bool isAdd)
        {
            // With a total of 200, (50, true) gives 250, while (50, false) replaces the total with
            // 50.
            _statsScore = isAdd ? _statsScore + score : score;
            UILbl_StatsScore.text = GameBase.ParseValue(_statsScore, false);
        }

        public void HideStatsScore()
        {
            StatsScore.SetActive(false);
            // This also hides ztpStatsIcon, which ShowStatsScore leaves as it is.
            ztpStatsIcon.SetActive(false);
        }

        public void ShowBossJuEAttackEffect()
        {
            BossAttackEffect.SetActive(true);
            GameUIManager.Instance.ShakeControl.Shake();
            // Invoke looks the method up by its name string, so renaming HideBossJuEAttackEffect
            // stops the hide. Each call schedules its own hide, so the effect ends two seconds
            // after the earliest pending call.
            Invoke("HideBossJuEAttackEffect", 2f);
        }

        void HideBossJuEAttackEffect()
        {
            BossAttackEffect.SetActive(false);
        }

        /// <summary>
        /// 连续发炮（LYFB）开始：面板打开时 LYFBControl.OnEnable 开始计时
        /// </summary>
        public void StartLYFB()
        {
            // Find with a plain name searches only the direct children, so LYFB must be an
            // immediate child of this group.
            Transform lyfb = transform.Find("LYFB");
            // The panel is switched off first so that turning it on at the end fires OnEnable
            // again, after playerGroup is set and the effect is created, even if the panel was
            // already active.
            lyfb.gameObject.SetActive(false);
            LYFB = lyfb.GetComponent<LYFBControl>();
            LYFB.playerGroup = this;
            LYFB.CreateLYFBEffect();
            lyfb.gameObject.SetActive(true);
        }
    }
}
