using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Common;

namespace _206
{
    /// <summary>
    /// 游戏界面：座位、鱼、子弹、金币、锁定和自动射击、冰冻、结算水波
    /// </summary>
    public class GameUIManager : MonoBehaviour
    {
        public static GameUIManager Instance;

        public Transform Parent_FirstUI;
        public Transform Parent_Fish;
        public Transform Trans_WaterWave;
        public Transform Parent_FishAssets;
        public AudioSource Audio_GameBG;
        public GameObject Partical_LXJT_GetFish_DSY;

        public bool IsCanLockFish;
        public bool IsAutoShot;
        public bool IsPressMouse;
        /// <summary>
        /// 冰冻剩余时间；FishStopID 相同的鱼在冰冻时不动
        /// </summary>
        public float FishStopTime;
        public uint FishStopID;
        /// <summary>
        /// 屏幕上悟空的数量
        /// </summary>
        public int WuKon_Num;

        /// <summary>
        /// 鱼的预制体，按鱼类型
        /// </summary>
        public Dictionary<byte, GameObject> FishAssets = new Dictionary<byte, GameObject>();
        public Dictionary<uint, Fish> FishList = new Dictionary<uint, Fish>();

        public UIPlayerGroup MyPlayerGroup { get; private set; }
        private UIPlayerGroup[] PlayerGroups = new UIPlayerGroup[4];

        private const float ShotInterval = 0.2f;
        private const float WaterWaveTime = 3f;
        private float ShotTime;
        private ushort MyBulletID;

        void Awake()
        {
            Instance = this;
            UICommonHelp.FindChildByName<GamePoolManager>(gameObject, "GamePoolManager");
            for (int i = 0; i < PlayerGroups.Length; i++)
            {
                PlayerGroups[i] = UICommonHelp.FindChildByName<UIPlayerGroup>(gameObject, "PlayerGroup_" + i);
                PlayerGroups[i].Direction = i;
            }
            Trans_WaterWave.gameObject.SetActive(false);
            Parent_FishAssets.gameObject.SetActive(false);
        }

        /// <summary>
        /// 进入游戏（站立消息）：自己的座位
        /// </summary>
        public void SetMyPlayerGroup()
        {
            MyPlayerGroup = GetPlayerGroup(CommonBase.MyUserInfo.iDeskStation);
            foreach (UIPlayerGroup group in PlayerGroups)
            {
                group.IsMyGroup = group == MyPlayerGroup;
            }
        }

        void Update()
        {
            if (FishStopTime > 0)
            {
                FishStopTime -= Time.deltaTime;
            }
            ShotTime -= Time.deltaTime;
            if ((IsPressMouse || IsAutoShot) && ShotTime <= 0)
            {
                ShotTime = ShotInterval;
                Shot();
            }
        }

        /// <summary>
        /// 配置：取出配置里每种鱼的预制体（FishAssets 节点下的 Fish_类型），显示炮台倍数
        /// </summary>
        public void SetFishConfig(CMD_GM_S_FishConfig config)
        {
            foreach (CMD_GM_FishConfigItem item in config.fishTypeBaseMul)
            {
                if (item.btKind != 0)
                {
                    FishAssets[item.btKind] = Parent_FishAssets.Find("Fish_" + item.btKind).gameObject;
                }
            }
            foreach (UIPlayerGroup group in PlayerGroups)
            {
                group.ShowGunRate(config.nCannonLevelValList[group.CannonLevelIndex]);
            }
        }

        /// <summary>
        /// 按轨迹生成鱼
        /// </summary>
        public void CreateFish(CMD_GM_S_FishTrajectory fishData, List<FishPoint> pointList)
        {
            GameObject asset;
            if (!FishAssets.TryGetValue(fishData.btFishKind, out asset))
            {
                Debug.LogError("没有鱼的资源：" + fishData.btFishKind);
                return;
            }
            GameObject go = (GameObject)Instantiate(asset);
            go.transform.SetParent(Parent_Fish, false);
            go.transform.localPosition = pointList[0].MovePoint;
            Fish fish = go.GetComponent<Fish>();
            fish.FishData = fishData;
            fish.FishPointList = pointList;
            fish.ISPlayBgAuodio = fishData.btFishKind == 24;
            fish.InitMoveData();
            fish.SetFish_sanyuan(fishData.btFishKind, 10);
            FishList[fishData.dwFishID] = fish;
        }

        public void DestroyFish(Fish fish, float delay)
        {
            RemoveFishInFishList(fish);
            if (fish.FishData.btFishKind == 24 && !fish.ISPlayBgAuodio && WuKon_Num > 0)
            {
                WuKon_Num--;
            }
            Destroy(fish.gameObject, delay);
        }

        public bool RemoveFishInFishList(Fish fish)
        {
            return FishList.Remove(fish.FishData.dwFishID);
        }

        /// <summary>
        /// 播放鱼的声音，返回声音的路径
        /// </summary>
        public string GetFishAudioPathByFishKind(int fishKind)
        {
            string path = "Game/Fish/Fish_" + fishKind;
            EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams(path));
            return path;
        }

        /// <summary>
        /// 锁定（解锁）鱼
        /// </summary>
        public void Send_LockFish(bool isLock, uint fishID, Fish fish = null)
        {
            CMD_GM_C_SelectLockFish lockFish = new CMD_GM_C_SelectLockFish();
            lockFish.dwFishID = fishID;
            lockFish.btLock = (byte)(isLock ? 1 : 0);
            GameManager.Instance.SendGameData(lockFish, (int)GameRoomConfig.NetMsgMain.ASS_GR_GAME_BASE, (int)ASS_GAME_TYPE.GM_SUB_C_SELECT_LOCK_FISH);
            MyPlayerGroup.FollowTargetFish = isLock ? fish : null;
        }

        public void LockFishResult(CMD_GM_S_SelectLockFish_Result result)
        {
            Fish fish = null;
            if (result.btLock != 0)
            {
                FishList.TryGetValue(result.dwFishID, out fish);
            }
            GetPlayerGroup(result.wChairID).FollowTargetFish = fish;
        }

        /// <summary>
        /// 换炮：炮台倍数在配置的倍数中循环
        /// </summary>
        public void ChangGunCode(bool isAdd)
        {
            CMD_GM_S_FishConfig config = GameManager.Instance.FishConfig;
            if (config.nCannonLevelValSize <= 0)
            {
                return;
            }
            MyPlayerGroup.CannonLevelIndex = (byte)((MyPlayerGroup.CannonLevelIndex + (isAdd ? 1 : config.nCannonLevelValSize - 1)) % config.nCannonLevelValSize);
            MyPlayerGroup.ShowGunRate(config.nCannonLevelValList[MyPlayerGroup.CannonLevelIndex]);
        }

        /// <summary>
        /// 自己开炮：锁定时对准锁定的鱼，否则向前方
        /// </summary>
        void Shot()
        {
            GameManager gameManager = GameManager.Instance;
            if (gameManager.CurrentGameState == GameState.GameState_Jiesuan || gameManager.CurrentGameState == GameState.GameState_Init
                || MyPlayerGroup.DicBullets.Count >= gameManager.FishConfig.nBulletCountInSereen)
            {
                return;
            }
            float angle = 90;
            if (MyPlayerGroup.FollowTargetFish != null)
            {
                Vector3 direction = MyPlayerGroup.FollowTargetFish.GetFishLocalPosition() - Parent_FirstUI.InverseTransformPoint(MyPlayerGroup.Trans_BulletPosition.position);
                angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
            }
            CMD_GM_C_ShootCannon shootCannon = new CMD_GM_C_ShootCannon();
            shootCannon.dwBulletID = ++MyBulletID;
            shootCannon.fAngle = (short)gameManager.ChangeAngle(angle);
            shootCannon.byCannonLevelIndex = MyPlayerGroup.CannonLevelIndex;
            gameManager.SendGameData(shootCannon, (int)GameRoomConfig.NetMsgMain.ASS_GR_GAME_BASE, (int)ASS_GAME_TYPE.GM_SUB_C_SHOOTCANNON);
            CreateBullet(MyPlayerGroup, angle, shootCannon.dwBulletID, true, false, 0);
        }

        /// <summary>
        /// 别的玩家开炮（自己的子弹开炮时已经生成）
        /// </summary>
        public void ShootCannon(CMD_GM_S_ShootCannon shootCannon)
        {
            UIPlayerGroup group = GetPlayerGroup(shootCannon.wChairID);
            if (group.IsMyGroup)
            {
                return;
            }
            group.CannonLevelIndex = shootCannon.byCannonLevelIndex;
            group.ShowGunRate(GameManager.Instance.FishConfig.nCannonLevelValList[group.CannonLevelIndex]);
            CreateBullet(group, GameManager.Instance.ChangeAngle(shootCannon.fAngle), shootCannon.dwBulletID, false, false, 0);
        }

        /// <summary>
        /// 机器人开炮：btProcUserChairID 的玩家替它发送击中消息
        /// </summary>
        internal void AndroidShoot(CMD_GM_S_ANDROID_Shoot shoot)
        {
            UIPlayerGroup group = GetPlayerGroup(shoot.btRobotChairID);
            group.HelJiQiRen_ID = shoot.btProcUserChairID;
            CreateBullet(group, GameManager.Instance.ChangeAngle(shoot.fAngle), shoot.dwBulletID, false, true, shoot.btRobotChairID);
        }

        void CreateBullet(UIPlayerGroup group, float angle, ushort bulletID, bool isMyBullet, bool isJiQiRen, byte chairID)
        {
            Transform bullet = GamePoolManager.Instance.BulletSpawnPool.Spawn(GamePoolManager.Instance.Trans_Bullet);
            bullet.position = group.Trans_BulletPosition.position;
            bullet.localScale = Vector3.one;
            bullet.localEulerAngles = new Vector3(-angle, 90, 0);
            Bullet script = bullet.GetComponent<Bullet>();
            script.InitData(group.FollowTargetFish, group, bullet.position, isMyBullet, bulletID, 0, false, isJiQiRen, chairID);
            group.DicBullets[bulletID] = script;
        }

        /// <summary>
        /// 打死鱼：子弹变网，鱼（和炸弹波及的鱼）死亡，金币飞向座位，加钱
        /// </summary>
        public void ShootFish(CMD_GM_S_ShootFish shootFish, List<CMD_GM_S_ShootFishItem> floatFishList)
        {
            UIPlayerGroup group = GetPlayerGroup(shootFish.wChairID);
            Bullet bullet;
            if (group.DicBullets.TryGetValue(shootFish.dwBulletID, out bullet))
            {
                bullet.DestroyBullet();
            }
            Fish fish;
            if (FishList.TryGetValue(shootFish.dwFishID, out fish))
            {
                int gunRate = GameManager.Instance.FishConfig.nCannonLevelValList[shootFish.byCannonLevelIndex];
                MoneyPoint moneyPoint = new MoneyPoint();
                moneyPoint.FishPos = fish.transform.position;
                moneyPoint.TargetPos = group.Trans_BulletPosition.position;
                moneyPoint.FishBeilv = gunRate > 0 ? (int)(shootFish.iFishScore / gunRate) : 0;
                foreach (CMD_GM_S_ShootFishItem item in floatFishList)
                {
                    Fish floatFish;
                    if (FishList.TryGetValue(item.dwFishID, out floatFish))
                    {
                        PlayThunder(fish.transform.position, floatFish.transform.position);
                        CatchFish(floatFish);
                    }
                }
                CatchFish(fish);
                CreateMoneyGold(moneyPoint);
                Transform moneyEffect = Instantiate(GamePoolManager.Instance.Trans_MoneyEffect);
                moneyEffect.SetParent(group.transform, false);
                moneyEffect.GetComponent<UIMoneyEffect>().InitData(shootFish.iFishScore, moneyPoint.FishBeilv, group.IsMyGroup, group.Direction < 2);
                Destroy(moneyEffect.gameObject, 5f);
            }
            group.Money += shootFish.iFishScore;
            group.ShowMoney();
        }

        void CatchFish(Fish fish)
        {
            fish.IsDead = true;
            fish.DestroyFishTime = 1f;
            fish.StartCoroutine(fish.DestryFish_PlayTween());
            GetFishAudioPathByFishKind(fish.FishData.btFishKind);
            DestroyFish(fish, fish.DestroyFishTime);
        }

        /// <summary>
        /// 金币：每 10 倍一个，最多 10 个，排成一行飞向座位
        /// </summary>
        void CreateMoneyGold(MoneyPoint moneyPoint)
        {
            int goldCount = Mathf.Clamp(moneyPoint.FishBeilv / 10, 1, 10);
            for (int i = 0; i < goldCount; i++)
            {
                Transform gold = GamePoolManager.Instance.GoldSpawnPool.Spawn(GamePoolManager.Instance.Trans_Gold);
                gold.position = moneyPoint.FishPos;
                gold.localPosition += new Vector3((i - (goldCount - 1) / 2f) * 40, 0, 0);
                gold.GetComponent<MoneyGold>().Init(moneyPoint.TargetPos, 0.5f + i * 0.05f);
            }
        }

        void PlayThunder(Vector3 from, Vector3 to)
        {
            Transform thunder = GamePoolManager.Instance.ThunderSpawnPool.Spawn(GamePoolManager.Instance.Trans_Thunder);
            thunder.position = from;
            Vector3 direction = thunder.parent.InverseTransformPoint(to) - thunder.localPosition;
            thunder.localEulerAngles = new Vector3(0, 0, Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg);
            thunder.GetComponent<EffectThunder>().StartEffect((int)direction.magnitude, 1f);
        }

        public void UpdateMoney(CMD_GM_S_MoneyUpdate moneyUpdate)
        {
            UIPlayerGroup group = GetPlayerGroup(moneyUpdate.wChairID);
            group.Money = moneyUpdate.iMoney;
            group.ShowMoney();
        }

        /// <summary>
        /// 场景切换：结算水波从右向左扫过，扫过的鱼淡出，扫完后清掉所有鱼
        /// </summary>
        public void SwitchScene(CMD_GM_S_SwitchScene switchScene)
        {
            StartCoroutine(PlayWaterWave());
        }

        IEnumerator PlayWaterWave()
        {
            GameManager.Instance.CurrentGameState = GameState.GameState_Jiesuan;
            float halfWidth = GameManager.Instance.ResolutionWidth / 2;
            Trans_WaterWave.localPosition = new Vector3(halfWidth, 0, 0);
            Trans_WaterWave.gameObject.SetActive(true);
            while (Trans_WaterWave.localPosition.x > -halfWidth)
            {
                Trans_WaterWave.localPosition -= new Vector3(halfWidth * 2 / WaterWaveTime * Time.deltaTime, 0, 0);
                yield return null;
            }
            Trans_WaterWave.gameObject.SetActive(false);
            foreach (Fish fish in new List<Fish>(FishList.Values))
            {
                DestroyFish(fish, 0);
            }
            GameManager.Instance.CurrentGameState = GameState.GameState_FishZhen;
        }

        UIPlayerGroup GetPlayerGroup(int chairID)
        {
            return PlayerGroups[GameManager.Instance.GetFishPlayerDirection(chairID)];
        }
    }
}
