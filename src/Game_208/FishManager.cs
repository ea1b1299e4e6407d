/*
 * Handles the fish on screen for game 208. CreateFish instantiates a cached prefab under the fish
 * parent and, when asked, records it in FishList by server fish id. KillFish plays the death,
 * starts the coin coroutine and passes the fish to DestroyFish, which clears its FishList entry
 * and any player lock on it before the delayed destroy. Prefabs, animation textures and atlases
 * are loaded from Resources once per id and cached. Awake sets Instance, which GameManager reads
 * to create fish from network messages.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Game_208
{
    /// <summary>
    /// 场上的鱼：创建、死亡、销毁，死鱼的金币和特效，鱼的资源
    /// </summary>
    public class FishManager : MonoBehaviour
    {
        public static FishManager Instance;

        /// <summary>
        /// Keyed by dwFishID; a later fish with the same id overwrites the entry.
        /// </summary>
        public Dictionary<uint, Fish> FishList = new Dictionary<uint, Fish>();

        private Dictionary<int, GameObject> _fishPrefabs = new Dictionary<int, GameObject>();
        private Dictionary<int, FishAssetData> _assetDatas = new Dictionary<int, FishAssetData>();
        private Dictionary<int, UIAtlas> _atlases = new Dictionary<int, UIAtlas>();

        void Awake()
        {
            Instance = this;
        }

        /// <summary>
        /// 按路径点创建一条鱼；fishStopID 是它的暂停ID，isOnlyMove 的鱼不能被打中，isYuZhen 的鱼等鱼阵就绪才显示
        /// </summary>
        public Fish CreateFish(CMD_S_FishTrace fishData, List<FishPoint> pointList, int fishStopID, bool isAddToList, bool isInitMove, bool isOnlyMove, bool isYuZhen)
        {
            // btFishKind selects the prefab, and its config row is fishTypeBaseMul[kind - 1], so
            // kinds start at 1 and ConfigData has to be received first.
            GameObject go = (GameObject)Instantiate(GetFishPrefab(fishData.btFishKind));
            go.transform.parent = GameUIManager.Instance.Parent_Fish;
            // The first path point is the spawn position, so pointList must hold at least one
            // point.
            go.transform.localPosition = pointList[0].MovePoint;
            go.transform.localScale = Vector3.one;
            Fish fish = go.GetComponent<Fish>();
            fish.FishData = fishData;
            fish.FishPointList = pointList;
            fish.FishStopID = (uint)fishStopID;
            if (isAddToList)
            {
                FishList[fishData.dwFishID] = fish;
            }
            if (isInitMove)
            {
                fish.InitMoveData();
            }
            if (isOnlyMove)
            {
                fish.MakeFishOnlyMove();
            }
            fish.isYuZhenYu = isYuZhen;
            if (isYuZhen)
            {
                fish.YuZhenUnReady();
            }
            return fish;
        }

        /// <summary>
        /// 鱼的预设：碰撞盒是配置里鱼的宽高；大鱼（20 以上）下面依次是动画、目标、出生点
        /// </summary>
        GameObject GetFishPrefab(int kind)
        {
            GameObject prefab;
            if (!_fishPrefabs.TryGetValue(kind, out prefab))
            {
                // Kind 7 loads "Fish07"; Resources.Load returns null for a missing asset, and the
                // next use of prefab then throws.
                prefab = Resources.Load<GameObject>("Game208/Fish/Fish" + kind.ToString("00"));
                if (kind >= 20)
                {
                    prefab.transform.Find("Anim");
                    prefab.transform.Find("Target/Sprite");
                    prefab.transform.Find("Point/Pos");
                }
                tagFishBaseCfgItem config = GameManager.Instance.ConfigData.fishTypeBaseMul[kind - 1];
                // The collider is added to the cached prefab asset once per kind, so every later
                // instance gets it; x and y both take nFishHeight and z takes nFishWidth.
                prefab.AddComponent<BoxCollider>().size = new Vector3(config.nFishHeight, config.nFishHeight, config.nFishWidth);
                prefab.GetComponent<Fish>();
                _fishPrefabs[kind] = prefab;
            }
            return prefab;
        }

        /// <summary>
        /// 鱼被打死：死亡动画、分数、金币飞向炮台，然后销毁
        /// </summary>
        public void KillFish(Fish fish, long score, UIPlayerGroup playerGroup, int gunRate)
        {
            fish.IsDead = true;
            fish.PlayDeadAnimation();
            // Kinds up to 19 show a floating score here; kinds 20 and up get no score from this
            // method.
            if (fish.FishData.btFishKind <= 19)
            {
                fish.ShowGoldNum(score, -1, false, playerGroup.IsMyGroup, gunRate);
            }
            MoneyPoint moneyPoint = new MoneyPoint();
            moneyPoint.FishPos = fish.GetFishLocalPosition();
            moneyPoint.TargetPos = playerGroup.Trans_Center.position;
            // The kind's base multiple sets the coin count in CreateMoneyGold.
            moneyPoint.FishBeilv = GameManager.Instance.ConfigData.fishTypeBaseMul[fish.FishData.btFishKind - 1].nBaseMultiple;
            StartCoroutine(CreateMoneyGold(moneyPoint, 1f, playerGroup.IsMyGroup, false));
            // The fish position was copied into moneyPoint above, so the coins that start after 1
            // s do not depend on the fish object, which is destroyed after 1.5 s.
            DestroyFish(fish, 1.5f);
        }

        public void DestroyFish(Fish fish, float delay)
        {
            Fish listed;
            // The entry is removed only if it still points at this fish, so destroying an older
            // fish does not drop a newer one that reused the id.
            if (FishList.TryGetValue(fish.FishData.dwFishID, out listed) && listed == fish)
            {
                FishList.Remove(fish.FishData.dwFishID);
            }
            foreach (UIPlayerGroup group in GameUIManager.Instance.PlayerGroups)
            {
                // Clears locks so no player group keeps following a fish that is being destroyed.
                if (group.FollowTargetFish == fish)
                {
                    group.FollowTargetFish = null;
                }
            }
            Destroy(fish.gameObject, delay);
        }

        /// <summary>
        /// 金币：倍数越大越多（每 5 倍一个，最多 10 个，大奖 20 个），跳一下后飞到炮台
        /// </summary>
        public IEnumerator CreateMoneyGold(MoneyPoint moneyPoint, float delay, bool isMine, bool isBig)
        {
            yield return new WaitForSeconds(delay);
            SpawnPool pool = GamePoolManager.Instance.GoldSpawnPool;
            // TargetPos is a world position; InverseTransformPoint puts it into the pool's local
            // space to match gold.localPosition.
            Vector3 target = pool.transform.InverseTransformPoint(moneyPoint.TargetPos);
            // Beilv 37 gives 37 / 5 + 1 = 8 coins; 100 gives 21, which is clamped to 10, or to 20
            // when isBig; values below 5 still give one coin.
            int count = Mathf.Clamp((int)(moneyPoint.FishBeilv / 5) + 1, 1, isBig ? 20 : 10);
            for (int i = 0; i < count; i++)
            {
                Transform gold = pool.Spawn(GamePoolManager.Instance.Trans_Gold);
                // Coins sit in rows of five, 40 apart: i from 0 to 4 gives x offsets -80 to 80 on
                // row 0, and i = 5 starts row 1 at y 40.
                gold.localPosition = moneyPoint.FishPos + new Vector3((i % 5 - 2) * 40, i / 5 * 40, 0);
                gold.GetComponent<MoneyGold>().Init(target);
            }
            if (isMine)
            {
                AudioManager.Instance.PlayFishScoreGet();
            }
        }

        /// <summary>
        /// 播放特效（2 秒后销毁）
        /// </summary>
        public void playtexiao(Transform prefab, Vector3 pos)
        {
            Transform effect = Instantiate(prefab);
            effect.parent = GameUIManager.Instance.Parent_FirstUI;
            effect.localPosition = pos;
            effect.localScale = Vector3.one;
            // The effect is destroyed after 2 s whatever its own length.
            Destroy(effect.gameObject, 2f);
        }

        public void ChangeMineMoney(long money)
        {
            GameUIManager.Instance.MyPlayerGroup.ChangeMoney(money);
        }

        public FishAssetData GetAssetDataById(int id)
        {
            FishAssetData data;
            if (!_assetDatas.TryGetValue(id, out data))
            {
                data = new FishAssetData();
                // Each id gets one alive and one dead texture, loaded once; a missing asset is
                // stored in the list as null.
                data.aliveList.Add(Resources.Load<Texture>("Game208/FishAnim/Fish" + id));
                data.deadList.Add(Resources.Load<Texture>("Game208/FishAnim/FishDead" + id));
                _assetDatas[id] = data;
            }
            return data;
        }

        public UIAtlas GetAtalsDataById(int id)
        {
            UIAtlas atlas;
            if (!_atlases.TryGetValue(id, out atlas))
            {
                atlas = Resources.Load<UIAtlas>("Game208/FishAnim/Fish" + id);
                // A failed load caches null too, so that id is not loaded again.
                _atlases[id] = atlas;
            }
            return atlas;
        }
    }
}
