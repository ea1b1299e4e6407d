/*
 * Drives one fired bullet: InitData sets it up from a gun status, and Update moves it according to
 * its mode. Plain bullets fly straight and bounce off the screen half-extents. With a lockable
 * target fish, they are instead placed along the line from the group's bullet position toward that
 * fish. ZuanTouPao bullets (status 2) bounce and pass through fish until a timer or
 * ChangeZTPToBombStatus makes them explode. Railgun bullets (status 3) record the fish they touch
 * and report them after one second. OnTriggerEnter handles hits, nets and shot messages,
 * SendBombFishToServer sends explosion lists, and DestroyBullet ends a bullet.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace _205
{
    public class Bullet : MonoBehaviour
    {
        /// <summary>
        /// InitData overwrites this with 2 times the gun status ratio: status 0 gives 2, status 1
        /// gives 3.2, status 2 gives 4, status 3 gives 2 and status 4 gives 1.6.
        /// </summary>
        private float BulletSpeed = 2.0f;
        private Vector3 MoveDirection;

        /// <summary>
        /// Picks the behaviour: 2 is the ZuanTouPao mode and 3 the railgun mode. The other values
        /// are plain bullets that differ here only in speed.
        /// </summary>
        private int _gunStatus = 0;
        private int _level = 1;
        private Transform MyTransform;
        /// <summary>
        /// True for the local player's bullets; together with IsJiQiRen it decides which client may
        /// send hit and kill messages.
        /// </summary>
        private bool IsMyBullet;
        private ushort BulletID;
        private UIPlayerGroup PlayerGroup;
        private float TempTime = 0.02f;
        private Fish FollowTargetFish;
        private float MaxDestroyTime = 0f;
        private bool ControlValue = false;
        private Transform BeginPos;
        /// <summary>
        /// Once set, OnTriggerEnter ignores every further collision. Plain bullets set it on their
        /// first counted hit, and the ZuanTouPao mode sets it when it switches to the explosion.
        /// </summary>
        private bool HasHit = false;
        private bool IsCanMove = true;
        /// <summary>
        /// Distance accumulator for tracking mode. It grows by deltaTime × BulletSpeed each frame
        /// and InitData resets it to 0.
        /// </summary>
        private float wait_long = 0f;
        private bool IsJiQiRen = false;      // 如果是机器人
        /// <summary>
        /// Chair ID copied into robot hit messages.
        /// </summary>
        private byte btProcUserChairID;
        /// <summary>
        /// Seconds the ZuanTouPao mode flies before Update switches it to the explosion state.
        /// </summary>
        private float _ZTPDuration1 = 35f;
        private float _ZTPDuration2 = 5f;
        /// <summary>
        /// 1 while flying, 2 once the explosion is due. Update acts on state 2 only on the frame
        /// after the switch, because the two states are tested with if/else.
        /// </summary>
        private int _ZTPStatus = 1;     // 钻头穿
        private float _ZTPStartTime;
        /// <summary>
        /// IDs of fish the railgun touched. OnTriggerEnter fills it and Update reads it once after
        /// one second. It is only allocated when the bullet is initialised in railgun mode.
        /// </summary>
        private List<uint> _railgunHitFishList;
        private float _railgunStartTime;

        private UILabel _gunLevelLabel;

        void Awake()
        {
            MyTransform = transform;
        }

        /// <summary>
        /// Looks up the "Label_Num" child on the first call only and reuses it afterwards. That
        /// child must exist with a UILabel, or the first call throws.
        /// </summary>
        public void SetGunLevel(int gunLevel)
        {
            if (!_gunLevelLabel)
            {
                _gunLevelLabel = transform.Find("Label_Num").GetComponent<UILabel>();
            }
            _gunLevelLabel.text = gunLevel.ToString();
        }

        /// <summary>
        /// Must run after each spawn and before the bullet's first Update. DestroyBullet returns
        /// most bullets to the pool, so a reused bullet still carries the previous shot's hit,
        /// movement and tracking state until this resets it.
        /// </summary>
        public void InitData(Fish followTarget, UIPlayerGroup playerGroup, Vector3 beginPos, bool isMyBullet, ushort bulletID, int gunStatus, bool JiQiRen, byte ChairID , int level)
        {
            FollowTargetFish = followTarget;
            PlayerGroup = playerGroup;
            IsMyBullet = isMyBullet;
            BulletID = bulletID;
            _gunStatus = gunStatus;
            MoveDirection = transform.TransformDirection(Vector3.forward);
            MaxDestroyTime = 0;
            HasHit = false;
            ControlValue = false;
            // Tracking measures from the player group's Trans_BulletPosition transform rather than
            // from the bullet, so the tracked path is always a line out of that point.
            BeginPos = playerGroup.Trans_BulletPosition;
            IsCanMove = true;
            TempTime = 0.02f;
            _level = level;
            wait_long = 0;
            IsJiQiRen = JiQiRen;
            btProcUserChairID = ChairID;

            // The timers start here, so the 35-second flight and the one-second railgun window
            // count from firing.
            if (IsZuanTouPao) {
                _ZTPStatus = 1;
                _ZTPStartTime = Time.time;
            }
            else if (IsRailgun) {
                // A fresh list per shot keeps IDs from an earlier railgun shot out of this one.
                _railgunHitFishList = new List<uint>();
                _railgunStartTime = Time.time;
            }

            BulletSpeed = 2f * GetSpeedRatioByGunStatus(gunStatus);

            // Sounds only play for the local player's bullets.
            if (IsMyBullet && IsZuanTouPao) {
                AudioManager.Instance.PlayEffectFish30_ZTP_Move();
            }
            if(IsMyBullet && IsRailgun) {   // 鱼雷开炮
                AudioManager.Instance.PlayEffectFish30_Bomb();
            }
        }

        void Update()
        {
            // DestroyBullet clears IsCanMove, so an ended bullet stops here even before the pool
            // or Destroy takes it away.
            if (!IsCanMove)
                return;
            // 钻头炮
            if (IsZuanTouPao) {
                // 飞行状态
                if (_ZTPStatus == 1) {
                    // With _ZTPDuration1 at 35, the switch happens on the first frame at least 35
                    // seconds after InitData. ChangeZTPToBombStatus does the same thing earlier.
                    if (Time.time - _ZTPStartTime >= _ZTPDuration1) {
                        // 转为爆炸状态
                        _ZTPStatus = 2;
                        _ZTPStartTime = Time.time;
                        HasHit = true;
                    }
                }
                // 爆炸状态
                else if (_ZTPStatus == 2) {
                    // Nearby fish are collected and reported before the bullet ends. For status 2,
                    // DestroyBullet calls Destroy, which Unity applies at the end of the frame, so
                    // the shake, effect and sound lines below still run.
                    BombFish();
                    DestroyBullet();
                    // 爆炸动画
                    GameUIManager.Instance.ShakeControl.Shake();
                    FishManager.Instance.playtexiao(transform.position, "Particle_HJLP_BigBoom");
                    if (IsMyBullet && IsZuanTouPao) {
                        AudioManager.Instance.PlayEffectFish30_Bomb();
                    }
                }
            }
            // 电磁炮
            else if (IsRailgun) {
                // The railgun only moves straight along its own forward axis. This branch returns
                // before the bounce and tracking code, so a railgun never bounces or tracks.
                MyTransform.Translate(transform.TransformDirection(Vector3.forward) * Time.deltaTime * BulletSpeed, Space.World);
                // Example: fired at t=10, the report goes out on the first frame after t=11. Fish
                // touched in that window that are dead or not visible by then are left out.
                if (Time.time - _railgunStartTime > 1) {
                    List<uint> removeFishList = new List<uint>();
                    var fishs = FishManager.Instance.FishList;

                    for (int i = 0, length = _railgunHitFishList.Count; i < length; i++) {
                        Fish tmpFish = null;
                        if (fishs.TryGetValue(_railgunHitFishList[i], out tmpFish)) {
                            if (!tmpFish.IsCanSeen || tmpFish.IsDead)
                                continue;
                            removeFishList.Add(tmpFish.FishData.dwFishID);
                        }

                    }
                    // 只发送爆炸鱼消息
                    SendBombFishToServer(2, 30, removeFishList);
                    DestroyBullet();
                }
                return;
            }

            // Plain and ZuanTouPao bullets bounce off the side edges. When local x passes
            // ±ResolutionWidthHalf, the yaw is negated and x is clamped back onto the edge, so the
            // next frame starts inside.
            if (MyTransform.localPosition.x > GameManager.Instance.ResolutionWidthHalf || MyTransform.localPosition.x < -GameManager.Instance.ResolutionWidthHalf)
            {
                // Negating the Y Euler angle mirrors the horizontal part of the heading and keeps
                // the pitch.
                MyTransform.localEulerAngles = new Vector3(MyTransform.eulerAngles.x, -MyTransform.eulerAngles.y, 0);
                if (MyTransform.localPosition.x > GameManager.Instance.ResolutionWidthHalf)
                {
                    MyTransform.localPosition = new Vector3(GameManager.Instance.ResolutionWidthHalf, MyTransform.localPosition.y, MyTransform.localPosition.z);
                }
                if (MyTransform.localPosition.x < -GameManager.Instance.ResolutionWidthHalf)
                {
                    MyTransform.localPosition = new Vector3(-GameManager.Instance.ResolutionWidthHalf, MyTransform.localPosition.y, MyTransform.localPosition.z);
                }

                if (IsMyBullet && IsZuanTouPao) {
                    AudioManager.Instance.PlayEffectFish30_ZTP_Move();
                }
            }
            // Same for the top and bottom. Negating the X Euler angle mirrors the vertical part of
            // the heading, and y is clamped to ±ResolutionHeightHalf.
            if (MyTransform.localPosition.y > GameManager.Instance.ResolutionHeightHalf || MyTransform.localPosition.y < -GameManager.Instance.ResolutionHeightHalf)
            {
                MyTransform.localEulerAngles = new Vector3(-MyTransform.eulerAngles.x, MyTransform.eulerAngles.y, 0);
                if (MyTransform.localPosition.y > GameManager.Instance.ResolutionHeightHalf)
                {
                    MyTransform.localPosition = new Vector3(MyTransform.localPosition.x, GameManager.Instance.ResolutionHeightHalf, MyTransform.localPosition.z);
                }
                if (MyTransform.localPosition.y < -GameManager.Instance.ResolutionHeightHalf)
                {
                    MyTransform.localPosition = new Vector3(MyTransform.localPosition.x, -GameManager.Instance.ResolutionHeightHalf, MyTransform.localPosition.z);
                }

                if (IsMyBullet && IsZuanTouPao) {
                    AudioManager.Instance.PlayEffectFish30_ZTP_Move();
                }
            }
            // Tracking applies only to non-ZuanTouPao bullets whose target is alive and lockable,
            // and only outside the Jiesuan state. Otherwise, including when the target dies
            // mid-flight, the bullet keeps going straight from where it is, along its last
            // heading.
            if (!IsZuanTouPao && FollowTargetFish != null && !FollowTargetFish.IsDead && FollowTargetFish.IsCanLock && GameManager.Instance.CurrentGameState != GameState.GameState_Jiesuan)
            {
                Vector3 fish_local_pos = FollowTargetFish.GetFishLocalPosition();
                // The start point is converted into the bullet pool's local space, and both points
                // take the bullet's own z, so v is a flat XY direction.
                Vector3 point1 = GamePoolManager.Instance.BulletSpawnPool.transform.InverseTransformPoint(BeginPos.position);
                Vector3 v = (new Vector3(fish_local_pos.x, fish_local_pos.y, MyTransform.localPosition.z) - new Vector3(point1.x, point1.y, MyTransform.localPosition.z)).normalized;
                // Vector3.Angle is unsigned (0 to 180), so the sign comes from angle2: a v
                // pointing upward, more than 90° from down, makes the angle negative. Example: v =
                // (0.6, 0.8) gives angle ≈53° and angle2 ≈143°, so the pitch becomes -53°.
                float angle = Vector3.Angle(v, Vector3.right);
                float angle2 = Vector3.Angle(v, Vector3.down);
                if (angle2 > 90)
                {
                    angle = -angle;
                }
                MyTransform.localEulerAngles = new Vector3(angle, 90, 0);
                wait_long += Time.deltaTime * BulletSpeed;
                // The position is recomputed on the line from the start point toward the fish's
                // current position, not stepped from the last position, so the path bends at once
                // when the fish moves. Example: with BulletSpeed 2, after 0.5 s wait_long is 1,
                // placing the bullet 300 units along v.
                transform.localPosition = new Vector3(point1.x + 300 * v.x * wait_long, point1.y + 300 * v.y * wait_long, MyTransform.localPosition.z);
            }
            else
            {
                MyTransform.Translate(transform.TransformDirection(Vector3.forward) * Time.deltaTime * BulletSpeed, Space.World);
            }
        }

        /// <summary>
        /// Returns the unsigned angle between moveDirection and the parent's right axis, negated
        /// when moveDirection lies within 90° of the parent's up axis. It reads no bullet state.
        /// </summary>
        public float GetBulletRotateAngle(Vector3 moveDirection, Transform parentTrans)
        {
            float angle = Vector3.Angle(moveDirection, parentTrans.InverseTransformDirection(Vector3.right));
            float angle2 = Vector3.Angle(moveDirection, parentTrans.InverseTransformDirection(Vector3.up));
            if (angle2 < 90)
            {
                angle = -angle;
            }
            return angle;
        }

        /// <summary>
        /// 子弹碰到鱼检测
        /// </summary>
        /// <param name="other"></param>
        void OnTriggerEnter(Collider other)
        {
            // After a counted hit, or during the Jiesuan state, further overlaps are ignored.
            if (HasHit || GameManager.Instance.CurrentGameState == GameState.GameState_Jiesuan)
                return;
            
            // Only the Fish and FishCollider layers count. The Fish component is read from the
            // collider's own GameObject.
            if (other.gameObject.layer == LayerMask.NameToLayer("Fish") || other.gameObject.layer == LayerMask.NameToLayer("FishCollider"))
            {
                Fish otherFish = other.gameObject.GetComponent<Fish>();

                // 电磁枪特殊处理
                if (IsRailgun) {
                    // The railgun only records fish with btFishKind up to 14. It does not stop,
                    // make a net or send a per-hit message; all reporting happens in Update after
                    // one second.
                    if (otherFish.FishData.btFishKind <= 14)
                        _railgunHitFishList.Add(otherFish.FishData.dwFishID);
                    return;
                }

                // For plain bullets, a live lockable target makes the bullet pass through every
                // other fish and stop only on the target. With no such target, the first fish
                // touched is hit.
                if (_gunStatus != 2)
                {
                    // 如果是与跟踪鱼不同的鱼碰撞，并且跟踪鱼是存在的目标，则直接返回，避免碰到其他鱼
                    if (FollowTargetFish != null && !FollowTargetFish.Equals(otherFish) && FollowTargetFish.IsCanLock && !FollowTargetFish.IsDead)
                        return;
                    // The net is placed at the bullet's position before DestroyBullet sends the
                    // bullet back to the pool.
                    CreateNet();

                    HasHit = true;

                    otherFish.PlayHitColor(0.1f);

                    DestroyBullet();

                }
                else {
                    // The ZuanTouPao mode leaves a net on each fish it passes and keeps flying
                    // with HasHit still false, so each fish it touches produces its own shot
                    // message below.
                    CreateNet();
                }

                // The net position sent is the fish's position, not the bullet's.
                // RealPointToScreenPoint converts it in place, and the result is truncated to
                // short.
                Vector3 hitPoint = otherFish.GetFishLocalPosition();
                // 从渔网区域的坐标转为屏幕坐标
                float hitPos_x = hitPoint.x;
                float hitPos_y = hitPoint.y;

                // The local player's own non-robot bullets send ShootFish. Robot bullets are
                // reported only when this client's group index equals the direction computed from
                // PlayerGroup.HelJiQiRen_ID.
                if (IsMyBullet && !IsJiQiRen)
                {
                    GameManager.Instance.RealPointToScreenPoint(ref hitPos_x, ref hitPos_y);

                    CMD_GM_C_ShootFish tmpData = new CMD_GM_C_ShootFish();
                    tmpData.dwBulletID = BulletID;
                    tmpData.dwFishID = otherFish.FishData.dwFishID;
                    tmpData.nCaptureNetX = (short)hitPos_x;
                    tmpData.nCaptureNetY = (short)hitPos_y;

                    GameManager.Instance.SendGameData<CMD_GM_C_ShootFish>(tmpData, 2000180, (int)ASS_GAME_TYPE.GM_SUB_C_SHOOT_FISH);
                }
                else if (GameUIManager.Instance.MyPlayerGroup.index == GameManager.Instance.GetFishPlayerDirection(PlayerGroup.HelJiQiRen_ID) && IsJiQiRen)
                {
                    GameManager.Instance.RealPointToScreenPoint(ref hitPos_x, ref hitPos_y);
                    CMD_GM_C_AndroidHitFish tmpData = new CMD_GM_C_AndroidHitFish();
                    tmpData.btRobotChairID = btProcUserChairID;
                    tmpData.dwBulletID = BulletID;
                    tmpData.dwFishID = otherFish.FishData.dwFishID;
                    tmpData.nCaptureNetX = (short)hitPos_x;
                    tmpData.nCaptureNetY = (short)hitPos_y;

                    GameManager.Instance.SendGameData<CMD_GM_C_AndroidHitFish>(tmpData, 2000180, (int)ASS_GAME_TYPE.GM_SUB_C_ANDROID_HIT_FISH);
                }
            }
        }

        /// <summary>
        /// Ends a bullet: clearing IsCanMove stops Update, and BulletShotNotDestroyCount drops by
        /// one. It must run once per bullet for that count to stay right.
        /// </summary>
        public void DestroyBullet()
        {
            IsCanMove = false;
            PlayerGroup.BulletShotNotDestroyCount--;

            // ZuanTouPao bullets are destroyed outright; all other statuses go back to
            // BulletSpawnPool for reuse.
            if (_gunStatus == 2)
            {
                Destroy(this.gameObject);
            }
            else
            {
                GamePoolManager.Instance.BulletSpawnPool.Despawn(transform);
            }
        }

        /// <summary>
        /// 产生一张渔网
        /// </summary>
        private void CreateNet()
        {
            // The ZuanTouPao net is the same for every shooter and level. It spawns at scale zero
            // and full alpha, and its tweens are restarted so each pooled reuse animates from the
            // start.
            if (_gunStatus == 2) {
                Transform netZTPTrans = GamePoolManager.Instance.NetSpawnPool.Spawn(GamePoolManager.Instance.netZTP);
                netZTPTrans.localPosition = transform.localPosition;
                netZTPTrans.localScale = Vector3.zero;
                netZTPTrans.GetComponent<UISprite>().alpha = 1;
                netZTPTrans.GetComponent<TweenScale>().ResetToBeginning();
                netZTPTrans.GetComponent<TweenScale>().PlayForward();
                netZTPTrans.GetComponent<TweenAlpha>().ResetToBeginning();
                netZTPTrans.GetComponent<TweenAlpha>().PlayForward();
                GamePoolManager.Instance.NetSpawnPool.Despawn(netZTPTrans, 0.75f);
                return;
            }

            // Other statuses use a net chosen from the gun level and the shooter's desk station,
            // shown at full scale with no tween. Both kinds of net return to the pool after 0.75
            // seconds.
            Transform newNet = GamePoolManager.Instance.NetSpawnPool.Spawn(GamePoolManager.Instance.GetNetTransformByGunStatus(_level, PlayerGroup.UserInfo.iDeskStation));
            newNet.localPosition = transform.localPosition;
            newNet.localScale = Vector3.one;
            GamePoolManager.Instance.NetSpawnPool.Despawn(newNet, 0.75f);
        }

        private bool IsZuanTouPao {
            get { return _gunStatus == 2; }
        }

        private bool IsRailgun {
            get { return _gunStatus == 3; }
        }

        /// <summary>
        /// Triggers the explosion early, with the same effect as the 35-second timer. On a
        /// ZuanTouPao bullet that can still move, the explosion runs on the next Update.
        /// </summary>
        public void ChangeZTPToBombStatus() {
            // 转为爆炸状态
            _ZTPStatus = 2;
            _ZTPStartTime = Time.time;
            HasHit = true;
        }

        // 钻头炮专，爆炸
        private void BombFish()  {
            // Fish within 800 local units and with btFishKind up to 14 are caught by the
            // explosion.
            int _range = 800;
            int _kind = 14;

            List<uint> removeFishList = new List<uint>();
            Dictionary<uint, Fish> fishs = FishManager.Instance.FishList;

            // 计算爆炸鱼绝对值平方
            float fishKindSqr = Mathf.Pow(_range, 2);
            // Squared distances in the XY plane, with z zeroed, are compared against 800² =
            // 640000. Example: a fish offset by (300, 400) gives 250000 and is caught; one offset
            // by (600, 600) gives 720000 and is not.
            Vector3 bulletPos = transform.localPosition;
            bulletPos.z = 0;

            foreach (Fish fish in fishs.Values) {
                // Unity's overloaded bool test also skips Fish components that were destroyed but
                // are still held in the dictionary.
                if (!fish || !fish.IsCanSeen || fish.IsDead) continue;
                // 是爆炸鱼
                if (fish.FishData.btFishKind <= _kind) {
                    Vector3 fishPos = fish.transform.localPosition;
                    fishPos.z = 0;
                    float squaredMagnitude = (fishPos - bulletPos).sqrMagnitude;

                    if (squaredMagnitude < fishKindSqr) {
                        removeFishList.Add(fish.FishData.dwFishID);
                    }
                }
            }

            // The list is sent even when it is empty, with a count of 0.
            SendBombFishToServer(1, 30, removeFishList);
        }

        /// <summary>
        /// 将电磁炮、钻头炮爆炸的鱼发送给服务器，不使用WriteObject的原因是数据包很难计算。
        /// </summary>
        /// <param name="dwFishId"></param>
        /// <param name="btFishKind"></param>
        /// <param name="KillFishList"></param>
        private void SendBombFishToServer(uint dwFishId, byte btFishKind, List<uint> KillFishList) {
            // Only the local player's own bullets or robot bullets pass. A robot bullet is
            // reported only by the client whose desk station equals PlayerGroup.HelJiQiRen_ID.
            if (!IsMyBullet && !IsJiQiRen)
                return;
            if (IsJiQiRen && !(CommonBase.MyUserInfo.iDeskStation == PlayerGroup.HelJiQiRen_ID))
                return;
            // The fixed header is serialised with DataParse.StructToBytes, and the fish IDs follow
            // as raw 4-byte values counted by nListCount. Example: three IDs append a 12-byte tail
            // after the header.
            CMD_GM_C_KilledFishList package = new CMD_GM_C_KilledFishList();
            package.btFishKind = btFishKind;
            package.dwBombFishID = dwFishId;
            package.nListCount = (short)KillFishList.Count;

            // 打包死亡鱼ID到byte[]
            byte[] killfish = new byte[KillFishList.Count*4];
            int index = 0;

            foreach (uint id in KillFishList) {
                // BitConverter writes each uint in the platform's byte order, and the offset index
                // × 4 keeps the IDs back to back.
                byte[] tmpBytes = System.BitConverter.GetBytes(id);
                System.Array.Copy(tmpBytes, 0, killfish, index * 4, 4);
                index++;
            }

            byte[] structByte = DataParse.StructToBytes(package);
            byte[] bytes = new byte[structByte.Length + killfish.Length];
            System.Array.Copy(structByte, 0, bytes, 0, structByte.Length);
            System.Array.Copy(killfish, 0, bytes, structByte.Length, killfish.Length);

            GameManager.Instance.SendGameData(bytes, 2000180, (int)ASS_GAME_TYPE.GM_SUB_C_KILLED_FISHLIST);
        }

        /// <summary>
        /// Unknown statuses fall back to ratio 1, the same as status 0.
        /// </summary>
        private float GetSpeedRatioByGunStatus(int gunStatus) {
            float speedRatio = 1;

            switch (gunStatus) {
                case 0: speedRatio = 1; break;
                case 1: speedRatio = 1.6f; break;   // 激光炮
                case 4: speedRatio = 0.8f; break;   // 大激光炮
                case 2: speedRatio = 2; break;  // 钻头炮
                case 3: speedRatio = 1; break;  // 电磁枪
            }

            return speedRatio;
        }
    }
}
