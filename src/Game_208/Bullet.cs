/*
 * Drives one pooled bullet from InitData until DestroyBullet returns it to the pool. Update moves
 * it every frame. Gun status 3 runs a timed two-phase sequence that ends in an area blast, and
 * status 4 flies straight and reports the fish it recorded after one second. Other statuses bounce
 * off the screen edges and, with a lock target, are re-placed on a line from the muzzle to that
 * fish. OnTriggerEnter spawns nets and sends hit messages, while blast results go out through
 * SendBombFishToServer. InitData must run before each reuse, since it clears flags left over from
 * the previous flight.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

namespace Game_208
{
    public class Bullet : MonoBehaviour
    {

        /// <summary>
        /// 子弹速度
        /// </summary>
        private float BulletSpeed = 2f;

        private Vector3 MoveDirection;
        private int _gunStatus;
        private Transform MyTransform;

        /// <summary>
        /// True when the local player fired this bullet; together with IsJiQiRen it decides whether
        /// this client sends hit and blast messages.
        /// </summary>
        private bool IsMyBullet = false;
        private ushort BulletID;
        private UIPlayerGroup PlayerGroup;
        private float TempTime;
        /// <summary>
        /// Lock target; while it is alive and lockable, bullets other than status 3 pass through
        /// other fish and are steered toward it each frame.
        /// </summary>
        private Fish FollowTargetFish;

        private float MaxDestroyTime = 0f;
        private bool ControlValue = false;
        /// <summary>
        /// Muzzle transform of the firing group; the locked path in Update is measured from its
        /// position every frame, not from where the bullet currently is.
        /// </summary>
        private Transform BeginPos;
        /// <summary>
        /// Once true, OnTriggerEnter ignores all contacts; it is set on the first counted hit of an
        /// ordinary bullet and when status 3 enters its second phase.
        /// </summary>
        private bool HasHit = false;
        /// <summary>
        /// Cleared by DestroyBullet so that Update returns at once after the bullet is despawned.
        /// </summary>
        private bool IsCanMove;
        private bool IsJiQiRen;
        private byte btProcUserChairID;

        //子弹索定
        private float wait_long;



        void Awake()
        {
            // Cached so the per-frame movement code reuses one reference.
            MyTransform = transform;
        }

        private UILabel _gunLevelLabel;
        public void SetGunLevel(int gunLevel)
        {
            // Looks up the child label only on first use and keeps it, so the bullet prefab needs
            // a child named Label_Num.
            if (!_gunLevelLabel)
            {
                _gunLevelLabel = transform.Find("Label_Num").GetComponent<UILabel>();
            }
            _gunLevelLabel.text = gunLevel.ToString();
        }

        /// <summary>
        /// Resets every per-flight field because bullets come back from a pool. Status 3 starts its
        /// phase-1 timer here and status 4 gets a fresh hit list. Speed is 2 times the status
        /// ratio: status 1 gives 2 × 1.6 = 3.2, and status 3 gives 2 × 2.0 = 4.0.
        /// </summary>
        public void InitData(Fish followTarget, UIPlayerGroup playerGroup, Vector3 beginPos, bool isMyBullet, ushort bulletID, int gunStatus, bool JiQiRen, byte ChairID)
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
            BeginPos = playerGroup.Trans_BulletPosition;
            IsCanMove = true;
            TempTime = 0.02f;
            wait_long = 0;
            IsJiQiRen = JiQiRen;
            btProcUserChairID = ChairID;

            // 如果是钻头炮
            if (IsZuanTouPao)
            {
                _ZTPStatus = 1;
                _ZTPStartTime = Time.time;
            }
            // 如果是水晶炮
            else if (IsRailgun)
            {
                _railgunHitFishList = new List<uint>();
                _railgunStartTime = Time.time;
            }

            BulletSpeed = 2f * GetSpeedRatioByGunStatus(gunStatus);
        }

        /// <summary>
        /// Seconds spent in phase 1 before switching to the slowed, spinning phase; phase 2 then
        /// lasts _ZTPDuration2 before the blast.
        /// </summary>
        private float _ZTPDuration1 = 35f;
        private float _ZTPDuration2 = 5f;

        private float _ZTPStartTime;
        /// <summary>
        /// 1 means flying and hitting normally; 2 means the pre-blast phase, entered on timeout or
        /// through ChangeZTPToBombStatus.
        /// </summary>
        private int _ZTPStatus = 1;
        /// <summary>
        /// Does nothing once DestroyBullet has run. Status 3 only advances its phase here and then
        /// falls through to the edge handling and straight movement below.
        /// </summary>
        void Update()
        {
            if (!IsCanMove)
                return;

            // ztp状态变化
            if (IsZuanTouPao)
            {
                if (_ZTPStatus == 1)
                {
                    // After 35 seconds: HasHit stops further collisions, the first child's
                    // rotation tween restarts, and speed halves, from 4.0 to 2.0 for status 3.
                    if (Time.time - _ZTPStartTime >= _ZTPDuration1)
                    {
                        _ZTPStatus = 2;
                        _ZTPStartTime = Time.time;

                        HasHit = true;

                        Transform childTrans = transform.GetChild(0);
                        TweenRotation tr = childTrans.GetComponent<TweenRotation>();
                        tr.ResetToBeginning();
                        tr.enabled = true;

                        BulletSpeed *= 0.5f;
                    }
                }
                else if (_ZTPStatus == 2)
                {
                    // After 5 more seconds the spin stops and the child is reset to a fixed angle.
                    // Then the blast is collected and sent, the bullet is despawned, and shake,
                    // effect and sound are played at its position.
                    if (Time.time - _ZTPStartTime >= _ZTPDuration2)
                    {

                        Transform childTrans = transform.GetChild(0);
                        TweenRotation tr = childTrans.GetComponent<TweenRotation>();
                        tr.enabled = false;
                        childTrans.localEulerAngles = new Vector3(0, -90f, -90f);

                        BombFish();
                        DestroyBullet();
                        GameUIManager.Instance.ShakeControl.Shake();
                        FishManager.Instance.playtexiao(GamePoolManager.Instance.ZTPBombPrefab, GameUIManager.Instance.Parent_FirstUI.InverseTransformPoint(transform.position));
                        AudioManager.Instance.PlayBomb();
                    }
                }
            } 
            else if (IsRailgun)
            {
                // Status 4 moves straight along its facing and returns before the edge handling,
                // so it never bounces.
                MyTransform.Translate(transform.TransformDirection(Vector3.forward) * Time.deltaTime * BulletSpeed, Space.World);

                // One second after launch the recorded IDs are looked up again. Fish that have
                // left the list, are out of view or are dead are dropped, and the rest go out as
                // one report with kind 30 and bomb ID 0.
                if (Time.time - _railgunStartTime > 1f)
                {
                    List<uint> _killFishIdList = new List<uint>();
                    Dictionary<uint,Fish> dict_fishlist=FishManager.Instance.FishList;
                    int _Count=_railgunHitFishList.Count;
                    for (int i=0; i<_Count; i++)
                    {
                        Fish _fish = null;
                        if (dict_fishlist.TryGetValue(_railgunHitFishList[i], out _fish))
                        {
                            if (!_fish.IsCanSeen || _fish.IsDead)
                                continue;
                            _killFishIdList.Add(_fish.FishData.dwFishID);
                        }    
                    }

                    SendBombFishToServer(0, 30, _killFishIdList);

                    DestroyBullet();
                }
                return;
            }

            //改变子弹角度
            //1、左右停止反射
            if (MyTransform.localPosition.x > GameManager.Instance.ResolutionWidthHalf || MyTransform.localPosition.x < -GameManager.Instance.ResolutionWidthHalf)
            {
                // A bullet past the left or right edge mirrors its Y rotation and is clamped back
                // onto the edge, so the condition is false on the next frame.
                MyTransform.localEulerAngles = new Vector3(MyTransform.eulerAngles.x, -MyTransform.eulerAngles.y, 0);

                if (MyTransform.localPosition.x > GameManager.Instance.ResolutionWidthHalf)
                {
                    MyTransform.localPosition = new Vector3(GameManager.Instance.ResolutionWidthHalf, (MyTransform.localPosition.y), (MyTransform.localPosition.z));
                }

                if (MyTransform.localPosition.x < -GameManager.Instance.ResolutionWidthHalf)
                {
                    MyTransform.localPosition = new Vector3(-GameManager.Instance.ResolutionWidthHalf, (MyTransform.localPosition.y), (MyTransform.localPosition.z));
                }

            }

            //2、上下停止反射
            if (MyTransform.localPosition.y > GameManager.Instance.ResolutionHeightHalf || MyTransform.localPosition.y < -GameManager.Instance.ResolutionHeightHalf)
            {

                // Top and bottom edges work the same way, but mirror the X rotation instead.
                MyTransform.localEulerAngles = new Vector3(-MyTransform.eulerAngles.x, MyTransform.eulerAngles.y, 0);
                if (MyTransform.localPosition.y > GameManager.Instance.ResolutionHeightHalf)
                {
                    MyTransform.localPosition = new Vector3((MyTransform.localPosition.x), GameManager.Instance.ResolutionHeightHalf, (MyTransform.localPosition.z));
                }
                if (MyTransform.localPosition.y < -GameManager.Instance.ResolutionHeightHalf)
                {
                    MyTransform.localPosition = new Vector3((MyTransform.localPosition.x), -GameManager.Instance.ResolutionHeightHalf, (MyTransform.localPosition.z));
                }
            }
            // Locked steering applies to every status except 3. It stops once the target dies or
            // becomes unlockable, or the game enters GameState_Jiesuan; after that the bullet
            // continues straight from its last pose.
            if (!IsZuanTouPao && FollowTargetFish != null && !FollowTargetFish.IsDead && FollowTargetFish.IsCanLock && GameManager.Instance.CurrentGameState != GameState.GameState_Jiesuan)
            {
                //子弹跟踪
                Vector3 pos = FollowTargetFish.GetFishLocalPosition();

                // The muzzle position converted into the bullet pool's local space, so it can be
                // combined with the fish's local position.
                Vector3 _enterFishPos = GamePoolManager.Instance.BulletSpawnPool.transform.InverseTransformPoint(BeginPos.position);

                Vector3 _v = (new Vector3(pos.x, pos.y, MyTransform.localPosition.z) - new Vector3(_enterFishPos.x, _enterFishPos.y, MyTransform.localPosition.z)).normalized;
                //纠正子弹角度
                float _rotateAngle = Vector3.Angle(_v, Vector3.right);
                // The angle to the right axis is negated when the direction points upward. For
                // example, _v = (0, 1) is 90 from right and 180 from down, so the bullet's X
                // rotation becomes -90.
                float _a = Vector3.Angle(_v, Vector3.down);
                if (_a > 90)
                {
                    _rotateAngle = -_rotateAngle;
                }
                MyTransform.localEulerAngles = new Vector3(_rotateAngle, 90, 0);
                // Travel distance grows with speed: at status 0 (speed 1.6), after 0.5 s wait_long
                // is 0.8, so the bullet sits 300 × 0.8 = 240 units from the muzzle.
                wait_long += Time.deltaTime * BulletSpeed;

                // The position is recomputed on the muzzle-to-fish line every frame, so when the
                // fish moves the bullet swings with it instead of turning gradually.
                MyTransform.transform.localPosition = new Vector3(_enterFishPos.x + 300 * _v.x * wait_long, _enterFishPos.y + 300 * _v.y * wait_long, MyTransform.localPosition.z);
            }
            else
            {
                // Unlocked bullets, and every status 3 bullet, travel along their forward axis in
                // world space.
                MyTransform.Translate(transform.TransformDirection(Vector3.forward) * Time.deltaTime * BulletSpeed, Space.World);
            }
        }

        //获取鱼反向旋转的角度[-180],180
        public float GetBulletRotateAngle(Vector3 moveDirection, Transform parentTrans)
        {
            // Angle from the parent's local right axis, negated when the direction lies within 90°
            // of the parent's up, giving a signed result in [-180, 180].
            float _angle = Vector3.Angle(moveDirection, parentTrans.InverseTransformDirection(Vector3.right));
            float a = Vector3.Angle(moveDirection, parentTrans.InverseTransformDirection(Vector3.up));
            if (a < 90)
            {
                _angle = -_angle;
            }
            return _angle;
        }
        void OnTriggerEnter(Collider other)
        {
            // Contacts are ignored after the first counted hit and during GameState_Jiesuan.
            if (HasHit || GameManager.Instance.CurrentGameState == GameState.GameState_Jiesuan)
                return;
            if (other.gameObject.layer == LayerMask.NameToLayer("Fish") || other.gameObject.layer == LayerMask.NameToLayer("FishCollider"))
            {
                Fish _fish = other.gameObject.GetComponent<Fish>();

                // Status 4 only records fish of kind 10 or less and neither nets nor stops; its
                // report is sent from Update.
                if (IsRailgun)
                {
                    if (_fish.FishData.btFishKind <= 10)
                        _railgunHitFishList.Add(_fish.FishData.dwFishID);
                    return;
                }

                

                //本次碰撞类型

                if (_gunStatus!=3)
                {
                    // Bullets other than status 3 explode on the first fish when unlocked, on
                    // their locked target, or when the target is no longer valid. Any other fish
                    // is passed through with no message.
                    if (FollowTargetFish == null || FollowTargetFish.Equals(_fish) || !FollowTargetFish.IsCanLock || FollowTargetFish.IsDead)
                    {
                        CreateNet();
                        HasHit = true;
                        DestroyBullet();

                    }
                    else
                    {
                        return;
                    }
                        
                }
                else
                {
                    // Status 3 nets every fish it touches without being destroyed or setting
                    // HasHit, so each contact also sends a hit message.
                    CreateNet();
                }

                

                Vector3 _vector3 = _fish.GetFishLocalPosition();
                float _x = _vector3.x;
                float _y = _vector3.y;

                // The firing client reports its own bullets that are not IsJiQiRen; the fish
                // position is converted to screen space and truncated to short.
                if (IsMyBullet && !IsJiQiRen)
                {
                    GameManager.Instance.RealPointToScreenPoint(ref _x, ref _y);

                    CMD_C_HitFish _hitFish = new CMD_C_HitFish();
                    _hitFish.dwBulletID = BulletID;
                    _hitFish.dwFishID = _fish.FishData.dwFishID;
                    _hitFish.nCaptureNetX = (short)(_x);
                    _hitFish.nCaptureNetY = (short)(_y);
                    GameManager.Instance.SendGameData<CMD_C_HitFish>(_hitFish, 2000180, (int)ASS_GAME_TYPE.SUB_C_HIT_FISH);

                }
                else if (GameUIManager.Instance.MyPlayerGroup.index == GameManager.Instance.GetFishPlayerDirection(PlayerGroup.HelJiQiRen_ID) && IsJiQiRen == true)
                {
                    // IsJiQiRen bullets are reported by the client whose group index matches the
                    // direction of PlayerGroup.HelJiQiRen_ID, with the chair ID from InitData
                    // added.
                    GameManager.Instance.RealPointToScreenPoint(ref _x, ref _y);
                    CMD_C_RobotHitFishFromUser _hitFish = new CMD_C_RobotHitFishFromUser();
                    _hitFish.btRobotChairID = btProcUserChairID;
                    _hitFish.dwBulletID = BulletID;
                    _hitFish.dwFishID = _fish.FishData.dwFishID;
                    _hitFish.nCaptureNetX = (short)(_x);
                    _hitFish.nCaptureNetY = (short)(_y);
                    GameManager.Instance.SendGameData<CMD_C_RobotHitFishFromUser>(_hitFish, 2000180, (int)ASS_GAME_TYPE.SUB_C_ROBOT_HIT_FISH);

                }
            }
        }
        /// <summary>
        /// Each call lowers the group's BulletShotNotDestroyCount by one. Clearing IsCanMove makes
        /// later Update calls return at once.
        /// </summary>
        public void DestroyBullet()
        {
            IsCanMove = false;
            PlayerGroup.BulletShotNotDestroyCount--;
            GamePoolManager.Instance.BulletSpawnPool.Despawn(transform);
        }

        private void CreateNet()
        {
            // Nets come from their own pool by gun status. Each is placed at the bullet's local
            // position, handed to NetHandler with the firing group's index, and despawned
            // automatically after 0.75 seconds.
            Transform netTransform = GamePoolManager.Instance.NetSpawnPool.Spawn(GamePoolManager.Instance.GetNetTransformByGunStatus(_gunStatus));
            netTransform.localPosition = transform.localPosition;
            netTransform.localScale = Vector3.one;
            GamePoolManager.Instance.NetHandler(netTransform, PlayerGroup.index);
            GamePoolManager.Instance.NetSpawnPool.Despawn(netTransform, 0.75f);
        }

        private bool IsZuanTouPao
        {
            get
            {
                return _gunStatus == 3;
            }
        }

        private float _railgunStartTime;
        private bool IsRailgun
        {
            get
            {
                return _gunStatus == 4;
            }
        }

        /// <summary>
        /// Filled by OnTriggerEnter and read once, one second after launch.
        /// </summary>
        private List<uint> _railgunHitFishList;

        #region ZTP

        /// <summary>
        /// Moves a status 3 bullet straight into phase 2, with the same side effects as the
        /// 35-second timeout; Update then fires the blast 5 seconds later. Update acts on the phase
        /// only for status 3.
        /// </summary>
        public void ChangeZTPToBombStatus()
        {
            _ZTPStatus = 2;
            _ZTPStartTime = Time.time;

            HasHit = true;

            Transform childTrans = transform.GetChild(0);
            TweenRotation tr = childTrans.GetComponent<TweenRotation>();
            tr.ResetToBeginning();
            tr.enabled = true;

            BulletSpeed *= 0.5f;
        }

        private void BombFish()
        {
            byte _BombFishKill = 8;


            // Collects visible, living fish of kind 8 or less within 800 units of the bullet,
            // compared as a squared distance of 640000. It then sends them as kind 29 with bomb ID
            // 0.
            float _temp = Mathf.Pow(800, 2);

            List<uint> _killFishIDList = new List<uint>();


            Dictionary<uint, Fish> dict_FishList = FishManager.Instance.FishList;
            foreach (Fish fish in dict_FishList.Values)
            {
                if (!fish.IsCanSeen || fish.IsDead)
                {
                    continue;
                }
                if (fish && fish.FishData.btFishKind <= _BombFishKill)
                {
                    if ((fish.transform.localPosition - this.transform.localPosition).sqrMagnitude < _temp)
                    {
                        _killFishIDList.Add(fish.FishData.dwFishID);
                    }
                }
            }

            SendBombFishToServer(0, 29, _killFishIDList);
        }

        #endregion

        private void SendBombFishToServer(uint dwFishId, byte btFishKind, List<uint> KillFishList)
        {
            // Sends only for the local player's own bullet that is not IsJiQiRen, or for an
            // IsJiQiRen bullet when this client's desk station equals PlayerGroup.HelJiQiRen_ID.
            // Every other case returns.
            if (!IsMyBullet || IsJiQiRen)
            {
                if (!IsJiQiRen || CommonBase.MyUserInfo.iDeskStation != PlayerGroup.HelJiQiRen_ID)
                {
                    return;
                }
            }

            CMD_C_PartBombKilledList _CMD_C_PartBombKilledList = new CMD_C_PartBombKilledList();
            _CMD_C_PartBombKilledList.btFishKind = btFishKind;
            _CMD_C_PartBombKilledList.dwBombFishID = dwFishId;
            // The packet is the struct followed by 4 bytes per fish ID in the platform's byte
            // order; for example, 3 IDs add 12 bytes and set nListCount to 3.
            _CMD_C_PartBombKilledList.nListCount = (short)KillFishList.Count;

            byte[] _killFishIds = new byte[KillFishList.Count * 4];
            int _index = 0;
            foreach (uint _id in KillFishList)
            {
                byte[] ba = System.BitConverter.GetBytes(_id);
                System.Array.Copy(ba, 0, _killFishIds, _index * 4, 4);
                _index++;
            }

            byte[] _structBytes = DataParse.StructToBytes(_CMD_C_PartBombKilledList);

            byte[] _bytes = new byte[_structBytes.Length + _killFishIds.Length];
            System.Array.Copy(_structBytes, 0, _bytes, 0, _structBytes.Length);
            System.Array.Copy(_killFishIds, 0, _bytes, _structBytes.Length, _killFishIds.Length);

            GameManager.Instance.SendGameData(_bytes, 2000180, (int)ASS_GAME_TYPE.SUB_C_SEND_PARTBOMB_KILLED_LT);
        }

        // 根据炮台模式获取子弹的速度比率
        private float GetSpeedRatioByGunStatus(int gunStatus)
        {
            // Statuses 0 and 2 give 0.8, status 1 gives 1.6, status 3 gives 2.0, and status 4 or
            // any unlisted status gives 1.
            float speedRatio = 1f;
            switch (gunStatus)
            {
                case 0:
                    speedRatio = 0.8f;
                    break;
                case 1:
                    speedRatio = 0.8f * 2f;
                    break;
                case 2:
                    speedRatio = 0.8f;
                    break;
                case 3:
                    speedRatio = 0.8f * 2.5f;
                    break;
                case 4:
                    speedRatio = 1f;
                    break;
            }
            return speedRatio;
        }
    }
}
