/*
 * Creates, kills and destroys fish for the table, keeping every live fish in FishList by id until
 * DestroyFish or TakeDeadFish removes it. Ordinary kills play the death animation, fly coins to
 * the seat and credit money. Special fish are taken out of the list and handed to their own effect
 * objects: drums are kept per chair, the three small crocodiles by index so later server messages
 * can steer them. Scene-change formations come from a trace file and are mirrored for direction
 * and reverse view. Fish atlases load asynchronously and fish frame textures synchronously, and
 * both are cached per fish id.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LuaFramework;
using _BuYu;

namespace _205
{
    /// <summary>
    /// 鱼：按轨迹生成、打死（金币、加钱）和销毁，特殊鱼（战鼓、鳄鱼、镶金鱼）的死亡，鱼的动画资源和特效
    /// </summary>
    public class FishManager : MonoBehaviour
    {
        public static FishManager Instance;

        /// <summary>
        /// 鱼的预制体（Fish_类型）的节点
        /// </summary>
        public Transform Parent_FishAssets;

        /// <summary>
        /// Public, so other code looks fish up and enumerates them here; an id reused by a new fish
        /// replaces the old entry.
        /// </summary>
        public Dictionary<uint, Fish> FishList = new Dictionary<uint, Fish>();

        /// <summary>
        /// One drum per chair; a later drum death for the same chair replaces the entry.
        /// </summary>
        private Dictionary<int, Fish26DeadControl> DrumList = new Dictionary<int, Fish26DeadControl>();
        /// <summary>
        /// Indexed by the server's small-crocodile number; each crocodile death overwrites all
        /// three.
        /// </summary>
        private Fish27DeadSmallControl[] SmallCrocodiles = new Fish27DeadSmallControl[3];
        /// <summary>
        /// A null value means the atlas is loading or failed to load.
        /// </summary>
        private Dictionary<int, UIAtlas> FishAtlasList = new Dictionary<int, UIAtlas>();
        private Dictionary<int, FishAssetData> FishAssetDataList = new Dictionary<int, FishAssetData>();

        private const float EffectTime = 3f;

        void Awake()
        {
            Instance = this;
            // The templates are hidden so only their clones appear.
            Parent_FishAssets.gameObject.SetActive(false);
        }

        string GameBundle
        {
            get { return GameResourceManager.GameId + "/Phone/Prefab/Game/gamegroup.u3d"; }
        }

        public Fish CreateFish(CMD_GM_S_FishTrajectory fishData, List<FishPoint> pointList)
        {
            // The prefab is found by the name Fish_ plus the kind, and pointList must have at
            // least one point.
            GameObject go = (GameObject)Instantiate(Parent_FishAssets.Find("Fish_" + fishData.btFishKind).gameObject);
            go.transform.SetParent(GameUIManager.Instance.Parent_Fish, false);
            go.transform.localPosition = pointList[0].MovePoint;
            Fish fish = go.GetComponent<Fish>();
            fish.FishData = fishData;
            fish.FishPointList = pointList;
            fish.InitMoveData();
            FishList[fishData.dwFishID] = fish;
            return fish;
        }

        /// <summary>
        /// 场景切换后的鱼阵：轨迹文件里的鱼走各自的点，圆上的鱼由 RoundFishControl 转；文件从右向左时左右翻转
        /// </summary>
        public void CreateTraceFish(CMD_GM_S_SwitchScene switchScene)
        {
            // A file that cannot be loaded gives null and no fish are created.
            FishXmlParse parse = FishXmlParse.Load(GameResourceManager.GameId, switchScene.szTraceFile, switchScene.szFileVersion);
            if (parse == null)
            {
                return;
            }
            bool isLToR = switchScene.bLToR != 0;
            foreach (TraceBase trace in parse.TraceList)
            {
                foreach (KeyValuePair<CMD_S_FishTrace, List<_BuYu.FishPoint>> fish in FishXmlParse.GetFishDic(trace))
                {
                    // Free fish use the screen origin as their point origin.
                    CreateFish(GetFishData(fish.Key), GetFishPoints(fish.Value, Vector3.zero, isLToR));
                }
                if (trace is TraceCircle)
                {
                    foreach (RoundCircle circle in ((TraceCircle)trace).CircleList)
                    {
                        Transform round = new GameObject("RoundFish").transform;
                        round.SetParent(GameUIManager.Instance.Parent_Fish, false);
                        // The reverse view negates positions, e.g. (200,-100) becomes (-200,100).
                        round.localPosition = FishXmlParse.GetPoint(circle.centerPoint, Vector3.zero, isLToR) * (GameManager.Instance.IsReverse ? -1 : 1);
                        RoundFishControl control = round.gameObject.AddComponent<RoundFishControl>();
                        // The first argument is roundTimes*360/roundSpeed, e.g. 2 turns at 60 give
                        // 12; the spin axis sign flips when the file runs right to left.
                        control.InitData(circle.roundTimes * 360f / circle.roundSpeed, circle.roundSpeed, circle.leaveSpeed, Vector3.forward * (isLToR ? circle.direction : -circle.direction), 0, circle.fish_dic.Count, 0);
                        foreach (KeyValuePair<CMD_S_FishTrace, List<_BuYu.FishPoint>> fish in circle.fish_dic)
                        {
                            // Points are taken relative to the circle's centre; CreateFish places
                            // the fish under Parent_Fish, and SetParent with false keeps that
                            // local position, so it becomes relative to the RoundFish node.
                            Fish roundFish = CreateFish(GetFishData(fish.Key), GetFishPoints(fish.Value, circle.centerPoint, isLToR));
                            roundFish.transform.SetParent(round, false);
                            // The RoundFishControl moves these fish, not their paths.
                            roundFish.IsCanMove = false;
                            control.MyFishList.Add(roundFish);
                        }
                    }
                }
            }
        }

        CMD_GM_S_FishTrajectory GetFishData(CMD_S_FishTrace trace)
        {
            // Only kind, two chain groups, id and initial count are copied; other fields keep
            // their defaults.
            CMD_GM_S_FishTrajectory fishData = new CMD_GM_S_FishTrajectory();
            fishData.btFishKind = trace.btFishKind;
            fishData.FishKindGroup1 = trace.FishKindGroup1;
            fishData.FishKindGroup2 = trace.FishKindGroup2;
            fishData.dwFishID = trace.dwFishID;
            fishData.nInitCount = trace.nInitCount;
            return fishData;
        }

        List<FishPoint> GetFishPoints(List<_BuYu.FishPoint> points, Vector3 origin, bool isLToR)
        {
            List<FishPoint> list = new List<FishPoint>();
            foreach (_BuYu.FishPoint point in points)
            {
                FishPoint fishPoint = new FishPoint();
                // Each point is mirrored with the same rule as the circle centres.
                fishPoint.MovePoint = FishXmlParse.GetPoint(point.MovePoint, origin, isLToR) * (GameManager.Instance.IsReverse ? -1 : 1);
                fishPoint.MoveSpeed = point.MoveSpeed;
                fishPoint.StopTime = point.StopTime;
                list.Add(fishPoint);
            }
            return list;
        }

        public void DestroyFish(Fish fish, int delay)
        {
            // The fish stops being found at once, and its object goes after delay seconds.
            FishList.Remove(fish.FishData.dwFishID);
            Destroy(fish.gameObject, delay);
        }

        /// <summary>
        /// 打死鱼（和炸弹波及的鱼）：死亡动画，金币飞向座位，座位加钱
        /// </summary>
        public void ShootFish(byte chairID, uint fishID, long fishScore, byte cannonLevelIndex, List<CMD_GM_S_ShootFishItem> floatFishList)
        {
            UIPlayerGroup group = GameUIManager.Instance.GetPlayerGroup(chairID);
            int gunRate = GameManager.Instance.ConfigData.nCannonLevelValList[cannonLevelIndex];
            Fish fish;
            // Fish that are not on screen are skipped but the score is still credited below.
            if (FishList.TryGetValue(fishID, out fish))
            {
                CatchFish(fish, group, fishScore, gunRate);
            }
            foreach (CMD_GM_S_ShootFishItem item in floatFishList)
            {
                if (FishList.TryGetValue(item.dwFishID, out fish))
                {
                    // Every fish uses the shot's cannon rate, so item scores only set each fish's
                    // coin count.
                    CatchFish(fish, group, item.iFishScore, gunRate);
                }
            }
            // The seat's effect and money change use fishScore alone, not the item scores.
            group.ShowMoneyRewardEffect(fishScore);
            group.ChangeMoney(fishScore);
        }

        /// <summary>
        /// 子弹打死鱼：炸弹鱼（28）留下自己的炸弹，鱼 31 的闪电连到波及的鱼；炮台变成钻头炮（2）或电磁炮（3，
        /// 自己的炮台倒数后自动开炮），没有换炮时 btPropMark 是炸弹蟹跳的次数
        /// </summary>
        public void ShootSpecialFish(CMD_GM_S_ShootFish shootFish, List<CMD_GM_S_ShootFishItem> floatFishList)
        {
            UIPlayerGroup group = GameUIManager.Instance.GetPlayerGroup(shootFish.wChairID);
            Transform parent = GameUIManager.Instance.Parent_FirstUI;
            Fish fish;
            FishList.TryGetValue(shootFish.dwFishID, out fish);
            // The Unity bool conversion is false for a missing or destroyed fish, so its effects
            // are skipped.
            if (fish && shootFish.btFishKind == 28)
            {
                Instantiate(GamePoolManager.Instance.Fish28DeadBombPrefab, parent).GetComponent<Fish28DeadBombControl>().InitData(group, fish);
            }
            Fish floatFish;
            foreach (CMD_GM_S_ShootFishItem item in floatFishList)
            {
                // Each item fish still on screen gets a beam from the dead fish.
                if (fish && shootFish.btFishKind == 31 && FishList.TryGetValue(item.dwFishID, out floatFish))
                {
                    Transform beam = Instantiate(GamePoolManager.Instance.Fish31DeadEffectPrefab, parent);
                    beam.localPosition = fish.GetFishLocalPosition();
                    beam.GetComponent<Fish31DeadEffect>().InitData(floatFish.GetFishLocalPosition());
                }
            }
            // A cannon change and the crab's jumps exclude each other: btPropMark is only read
            // when the cannon type is zero.
            if (shootFish.btCurCannonType != 0)
            {
                group.GunStatus = shootFish.btCurCannonType;
                if (shootFish.btCurCannonType == 3 && group.IsMyGroup)
                {
                    // For the player's own seat manual shots are blocked while the countdown runs.
                    GameUIManager.Instance.DisableShotGun();
                    Fish30DeadRailgunGunTip tip = Instantiate(GamePoolManager.Instance.Fish30RailgunGunTipPrefab, group.transform).GetComponent<Fish30DeadRailgunGunTip>();
                    tip.ChangeCountDownPos(group.IsUpPlayer);
                    tip.StartCoroutine(tip.StartCountDownDelay(1f, true));
                }
            }
            else if (shootFish.btPropMark > 0)
            {
                Transform bomb = Instantiate(GamePoolManager.Instance.Fish30ZDXEffectPrefab, parent);
                // With the fish gone the crab starts at the screen centre.
                bomb.localPosition = fish ? fish.GetFishLocalPosition() : Vector3.zero;
                Fish30DeadZDXEffect crab = bomb.GetComponent<Fish30DeadZDXEffect>();
                // 跳的是蟹自己（不是为这个字段另做的空子物体），等第一跳才走
                crab.thisTP = bomb.GetComponent<TweenPosition>();
                crab.thisTP.enabled = false;
                crab.InitData(shootFish.btPropMark, group, shootFish.iFishScore);
            }
            // After the special effects, the normal kill handles coins, money and removal.
            ShootFish(shootFish.wChairID, shootFish.dwFishID, shootFish.iFishScore, shootFish.byCannonLevelIndex, floatFishList);
        }

        void CatchFish(Fish fish, UIPlayerGroup group, long fishScore, int gunRate)
        {
            fish.IsDead = true;
            fish.PlayDeadAnimation();
            MoneyPoint moneyPoint = new MoneyPoint();
            moneyPoint.FishPos = fish.GetFishLocalPosition();
            moneyPoint.TargetPos = group.Trans_Center.position;
            // The multiple is score divided by cannon rate, e.g. 500 at rate 10 gives 50; a zero
            // rate gives 0 to avoid dividing by zero.
            moneyPoint.FishBeilv = gunRate > 0 ? (int)(fishScore / gunRate) : 0;
            // Coins start half a second after death and come from the coin pool.
            StartCoroutine(CreateMoneyGold(moneyPoint, 0.5f, group.IsMyGroup, true));
            DestroyFish(fish, 1);
        }

        /// <summary>
        /// 金币：每 10 倍一个，最多 10 个，排成一行飞向座位；isSpawn 时从金币池取，否则用 Money5Assets 生成，到达后销毁
        /// </summary>
        public IEnumerator CreateMoneyGold(MoneyPoint moneyPoint, float delay, bool isMine, bool isSpawn)
        {
            yield return new WaitForSeconds(delay);
            // Example: multiple 50 gives 5 coins, 5 gives 0 raised to 1, 250 gives 25 capped at
            // 10.
            int goldCount = Mathf.Clamp(moneyPoint.FishBeilv / 10, 1, 10);
            for (int i = 0; i < goldCount; i++)
            {
                Transform gold = isSpawn ? GamePoolManager.Instance.GoldSpawnPool.Spawn(GamePoolManager.Instance.Trans_Gold) : Instantiate(GamePoolManager.Instance.Money5Assets, GameUIManager.Instance.Parent_FirstUI);
                // Coins are spaced 40 apart around the fish: 3 coins sit at -40, 0 and 40.
                gold.position = GameUIManager.Instance.Parent_FirstUI.TransformPoint(moneyPoint.FishPos + new Vector3((i - (goldCount - 1) / 2f) * 40, 0, 0));
                gold.GetComponent<MoneyGold>().Init(moneyPoint.TargetPos, isSpawn);
            }
        }

        public void playtexiao(Vector3 position, string effectName)
        {
            // Loading is asynchronous; a null result leaves no effect.
            LuaHelper.GetGameResManager().LoadPrefab(GameBundle, effectName, objs =>
            {
                if (objs != null)
                {
                    GameObject effect = (GameObject)Instantiate(objs[0], GameUIManager.Instance.Parent_GameUI);
                    effect.transform.position = position;
                    // Each effect is destroyed after EffectTime seconds.
                    Destroy(effect, EffectTime);
                }
            });
        }

        public IEnumerator PlayTeXiaoDelay(Vector3 position, string effectName, float delay)
        {
            yield return new WaitForSeconds(delay);
            playtexiao(position, effectName);
        }

        /// <summary>
        /// 战鼓鱼死亡：鱼变成战鼓，打鼓到 EndHandler
        /// </summary>
        public void DrumFishDeath(CMD_GM_S_DrumFish_Death drumFishDeath)
        {
            // The fish leaves FishList here and its Fish26DeadControl takes over its life.
            Fish fish = TakeDeadFish(drumFishDeath.commmonFishKill.dwFishID);
            Fish26DeadControl drum = fish.GetComponent<Fish26DeadControl>();
            drum.InitData(drumFishDeath, GameUIManager.Instance.GetPlayerGroup(drumFishDeath.commmonFishKill.btChairID));
            DrumList[drumFishDeath.commmonFishKill.btChairID] = drum;
        }

        public Fish26DeadControl GetDrum(int chairID)
        {
            // A chair with no drum recorded makes this lookup throw.
            return DrumList[chairID];
        }

        /// <summary>
        /// 鳄鱼死亡：三条小鳄鱼去吃 ID 在 nMinFishID～nMaxFishID 之间的鱼
        /// </summary>
        public void CrocodileDeath(CMD_S_Death_Crocodile crocodileDeath)
        {
            CommomFishKill fishKill = crocodileDeath.commmonFishKill;
            UIPlayerGroup group = GameUIManager.Instance.GetPlayerGroup(fishKill.btChairID);
            Fish fish = TakeDeadFish(fishKill.dwFishID);
            fish.PlayDeadAnimation();
            // The crocodile itself is removed one second later; its points go to the gun effect.
            Destroy(fish.gameObject, 1);
            Fish27GunEffect gunEffect = Instantiate(GamePoolManager.Instance.Fish27GunEffectPrefab, group.transform).GetComponent<Fish27GunEffect>();
            gunEffect.InitScore(fishKill.iFishScore);
            // Only the local seat loses shooting, gun changes, locking and automatic score updates
            // while the crocodiles eat.
            if (group.IsMyGroup)
            {
                GameUIManager.Instance.DisableShotGun();
                GameUIManager.Instance.DisableChangeGunRate();
                GameUIManager.Instance.DisableCanUseLockFish();
                GameUIManager.Instance.DisableAutoUpdateScore(100f);
            }
            for (uint i = 0; i < SmallCrocodiles.Length; i++)
            {
                Transform smallCrocodile = Instantiate(GamePoolManager.Instance.Fish27SmallPrefab, GameUIManager.Instance.Parent_FirstUI);
                smallCrocodile.position = fish.transform.position;
                SmallCrocodiles[i] = smallCrocodile.GetComponent<Fish27DeadSmallControl>();
                // Index i here is the number the server later sends as nEYuID.
                SmallCrocodiles[i].InitData(i, crocodileDeath.nMinFishID, crocodileDeath.nMaxFishID, group, gunEffect, group.IsMyGroup, GameManager.Instance.ConfigData.nCannonLevelValList[fishKill.btCannonLevelIndex]);
            }
        }

        public void CrocodileEatFish(CMD_S_CrocodileEatFish eatFish)
        {
            // nEYuID must be 0, 1 or 2.
            Fish27DeadSmallControl smallCrocodile = SmallCrocodiles[eatFish.nEYuID];
            if (eatFish.bIsEnd != 0)
            {
                smallCrocodile.SetEnd(eatFish.nTotalScore);
            }
            else
            {
                // The eaten fish must still be in FishList, or TakeDeadFish throws.
                smallCrocodile.SetTarget(TakeDeadFish(eatFish.nKillFishID), eatFish.nCurScore);
            }
        }

        /// <summary>
        /// 镶金鱼死亡：摇骰子，再把分数一点点加给座位
        /// </summary>
        public void MosaicGoldDeath(CMD_GM_S_MosaicGold_Death mosaicGoldDeath)
        {
            CommomFishKill fishKill = mosaicGoldDeath.commmonFishKill;
            UIPlayerGroup group = GameUIManager.Instance.GetPlayerGroup(fishKill.btChairID);
            Fish fish = TakeDeadFish(fishKill.dwFishID);
            Fish29DeadEffectControl effectControl = fish.GetComponent<Fish29DeadEffectControl>();
            // The effect gets the fish, its score, the seat and the cannon rate to add the score
            // bit by bit.
            effectControl.InitData(fish, fishKill.iFishScore, group, group.IsMyGroup, GameManager.Instance.ConfigData.nCannonLevelValList[fishKill.btCannonLevelIndex]);
            Fish29DeadGunEffect gunEffect = Instantiate(GamePoolManager.Instance.Fish29GunEffectPrefab, GameUIManager.Instance.Parent_GameUI).GetComponent<Fish29DeadGunEffect>();
            gunEffect.InitData(mosaicGoldDeath.iDiceNum, mosaicGoldDeath.iExtraScore, effectControl, group.IsMyGroup, group);
        }

        /// <summary>
        /// 特殊鱼死了：不再游动、不能再打，离开鱼的列表（由它的特效销毁）
        /// </summary>
        Fish TakeDeadFish(uint fishID)
        {
            // An unknown id throws KeyNotFoundException, so callers must pass a fish still listed.
            Fish fish = FishList[fishID];
            FishList.Remove(fishID);
            fish.IsDead = true;
            return fish;
        }

        /// <summary>
        /// 鳄鱼找下一条可以吃的鱼（ID 在 minFishId～maxFishId 之间、在屏幕上的活鱼），发给服务器
        /// </summary>
        public void CalculateBombFish(uint index, int fishKind, int minFishId, int maxFishId, int subID)
        {
            // Only the first match in dictionary order is sent; if none qualifies nothing is sent.
            foreach (Fish fish in FishList.Values)
            {
                if (fish && fish.IsCanSeen && !fish.IsDead && fish.FishData.dwFishID >= minFishId && fish.FishData.dwFishID <= maxFishId)
                {
                    CMD_C_LIKUI_EATFISH_HIT eatFish = new CMD_C_LIKUI_EATFISH_HIT();
                    eatFish.dwLiKuiFishID = index;
                    eatFish.dwHitFishID = fish.FishData.dwFishID;
                    eatFish.btHitKindID = fish.FishData.btFishKind;
                    GameManager.Instance.SendGameData(eatFish, (int)GameRoomConfig.NetMsgMain.ASS_GR_GAME_BASE, subID);
                    return;
                }
            }
        }

        /// <summary>
        /// 炸弹打死的鱼：消息头后面是每条鱼的 ID
        /// </summary>
        public void SendBombFishToServer(uint bombFishID, byte fishKind, List<uint> killFishList)
        {
            CMD_GM_C_KilledFishList killedFish = new CMD_GM_C_KilledFishList();
            killedFish.btFishKind = fishKind;
            killedFish.dwBombFishID = bombFishID;
            killedFish.nListCount = (short)killFishList.Count;
            byte[] head = DataParse.StructToBytes(killedFish);
            // Layout is the header followed by four bytes per id: three fish need the header plus
            // 12 bytes.
            byte[] data = new byte[head.Length + killFishList.Count * 4];
            head.CopyTo(data, 0);
            for (int i = 0; i < killFishList.Count; i++)
            {
                System.BitConverter.GetBytes(killFishList[i]).CopyTo(data, head.Length + i * 4);
            }
            GameManager.Instance.SendGameData(data, (int)GameRoomConfig.NetMsgMain.ASS_GR_GAME_BASE, (int)ASS_GAME_TYPE.GM_SUB_C_KILLED_FISHLIST);
        }

        /// <summary>
        /// 鱼的图集（游戏资源包里的 FishAtlas鱼ID），加载完之前返回 null
        /// </summary>
        public UIAtlas GetAtalsDataById(int fishID)
        {
            UIAtlas atlas;
            if (!FishAtlasList.TryGetValue(fishID, out atlas))
            {
                // The null placeholder keeps repeated calls from starting a second load; the first
                // call returns null.
                FishAtlasList[fishID] = null;
                LuaHelper.GetGameResManager().LoadPrefab(GameBundle, "FishAtlas" + fishID, objs =>
                {
                    // A failed load leaves null cached, so it is not retried.
                    FishAtlasList[fishID] = objs == null ? null : ((GameObject)objs[0]).GetComponent<UIAtlas>();
                });
            }
            return atlas;
        }

        /// <summary>
        /// 用贴图播放的鱼的帧（资源包 Prefab/Fish/Fish鱼ID.u3d，FishDead 开头的是死亡帧），没有资源时返回 null
        /// </summary>
        public FishAssetData GetAssetDataById(int fishID)
        {
            FishAssetData assetData;
            if (!FishAssetDataList.TryGetValue(fishID, out assetData))
            {
                // Loaded synchronously on first request; a missing bundle caches null and is not
                // retried.
                AssetBundle bundle = AssetBundle.LoadFromFile(CommonManager.GetAssetBundleFilePath(GameResourceManager.GameId, false, "/Prefab/Fish/Fish" + fishID + ".u3d"));
                if (bundle != null)
                {
                    assetData = new FishAssetData();
                    foreach (string assetName in bundle.GetAllAssetNames())
                    {
                        (assetName.ToLower().Contains("fishdead") ? assetData.deadList : assetData.aliveList).Add(bundle.LoadAsset<Texture>(assetName));
                    }
                }
                FishAssetDataList[fishID] = assetData;
            }
            return assetData;
        }
    }
}
