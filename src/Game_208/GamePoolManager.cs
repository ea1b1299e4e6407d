/*
 * Sets up the pools and prefabs the game spawns from: bullets, nets, gold coins and score numbers,
 * plus effect prefabs. Awake publishes the single Instance and adjusts the prefabs themselves, so
 * every copy a SpawnPool later instantiates from them starts with those settings. The net helpers
 * choose which net prefab to spawn and restyle a spawned net. OnDestroy shuts down the
 * Pooling_unity store that every SpawnPool shares.
 */
using UnityEngine;

namespace Game_208
{
    /// <summary>
    /// 子弹、渔网、金币、分数的对象池和特效预设
    /// </summary>
    public class GamePoolManager : MonoBehaviour
    {
        public static GamePoolManager Instance;

        public SpawnPool BulletSpawnPool;
        public SpawnPool NetSpawnPool;
        public SpawnPool GoldSpawnPool;
        public SpawnPool GoldNumSpawnPool;

        public Transform Trans_Bullet;
        public Transform Trans_Net;
        public Transform Trans_NetZTP;
        public Transform Trans_Gold;
        public Transform Trans_MoneyNum;
        public Transform Trans_MoneyNum_Bg;
        public Transform Trans_MoneyNum_Big;

        public Transform ZTPBombPrefab;
        public Transform ZDXFirePrefab;
        public Transform ZDXBombAnimPrefab;
        public Transform XFY_VortexPrefab;
        public Transform SDLS_Fire_0Prefab;
        public Transform LYFBEffectTipB;
        public Transform BossAttackTipPrefab;

        void Awake()
        {
            // Other classes reach the pools only through this static field, so it has to be set
            // before anything spawns.
            Instance = this;
            // 子弹碰到鱼（触发器）
            BoxCollider bulletCollider = Trans_Bullet.GetComponent<BoxCollider>();
            // This changes the prefab, not a spawned copy, so every bullet CreateBullet spawns
            // from Trans_Bullet gets this trigger and size.
            bulletCollider.isTrigger = true;
            bulletCollider.size = new Vector3(20, 20, 40);
            // 金币跳完才飞向炮台
            Trans_Gold.GetComponent<TweenPosition>().enabled = false;
            // 增倍炸弹炸完一个鱼阵才跳到下一个
            ZDXBombAnimPrefab.GetComponent<ZDXBombAnim>().ThisTP.enabled = false;
            // 连续发炮的提示有六个部分（LYFBControl 用第一个和最后一个）
            for (int i = 0; i < 6; i++)
            {
                LYFBEffectTipB.Find("Part" + i);
            }
        }

        /// <summary>
        /// 钻头炮的网大一些
        /// </summary>
        public Transform GetNetTransformByGunStatus(int gunStatus)
        {
            // Only status 3 selects the larger ZTP net; every other status, 4 included, gets the
            // normal net.
            return gunStatus == 3 ? Trans_NetZTP : Trans_Net;
        }

        /// <summary>
        /// 各个位置的网颜色不同，重新播放网的动画
        /// </summary>
        public void NetHandler(Transform net, int index)
        {
            // The index is appended to the sprite name, so index 2 gives "Net2".
            net.GetComponent<UISprite>().spriteName = "Net" + index;
            // Pooled nets are reused, so the animation is rewound to replay from its first frame.
            net.GetComponent<UISpriteAnimation>().ResetToBeginning();
        }

        void OnDestroy()
        {
            // Pooling_unity<Transform> is one shared instance that all SpawnPools queue into, so
            // it is shut down once here rather than once per pool.
            Pooling_unity<Transform>.Instance.Quit(null);
        }
    }
}
