/*
 * Moves a pooled bullet, bounces it off the screen edges and steers it toward a locked fish. When
 * it hits a fish it spawns a net effect and reports the hit to the server. InitData must run after
 * each spawn to reset the per-shot state, and Update then moves the bullet every frame until
 * DestroyBullet clears IsCanMove. OnTriggerEnter decides whether a hit counts and who reports it:
 * the player's own non-robot bullets send a shoot-fish command, and robot bullets send an
 * android-hit command from one client only. DestroyBullet chooses the net prefab by level and
 * power flag, removes the bullet from its group's dictionary and returns both objects to their
 * pools.
 */
using Common;
using UnityEngine;

namespace _201
{
    public class Bullet : MonoBehaviour
    {
        //子弹编号
        ushort BulletID = 0;
        //出发方向
        Vector3 MoveDirection = Vector3.zero;
        //子弹速度
        float BulletSpeed = 1.2f;
        //所属类型
        byte PowerFlag = 0;
        //快速度索引
        short BulletLevel = 1;
        //坐标缓存
        Transform MyTransform;
        protected bool IsMyBullet = false;
        UIPlayerGroup PlayerGroup;
        float TempTime; //时间间隔
        Fish FollowTargetFish; //锁定的鱼  
        float MaxDestroyTime; //最大时间
		bool ControlValue = false;
        /// <summary>
        /// The tracking origin is read from this transform's current position on every frame.
        /// </summary>
        Transform BeginPos;
        /// <summary>
        /// Set on the first counted hit, so any later trigger events before the despawn are
        /// ignored.
        /// </summary>
        bool HasHit;
        /// <summary>
        /// Cleared by DestroyBullet, which stops all movement in Update.
        /// </summary>
        bool IsCanMove;
        bool IsJiQiRen = false; //是否机器人
        byte btProcUserChairID = 0; //机器人的椅子ID
        /// <summary>
        /// 物理追踪数据
        /// </summary>
        private float wait_long = 0f;
        void Awake()
        {
            // The transform is cached because Update reads it many times per frame.
            MyTransform = transform;
        }

        public void InitData(Fish followTarget, UIPlayerGroup playerGroup, Vector3 beginPos, bool isMyBullet, ushort bulletID, byte powerFlag, short LevelIndex,bool JiQiRen,byte ChairID)
        {
            FollowTargetFish = followTarget;
            PlayerGroup = playerGroup;
            IsMyBullet = isMyBullet;
            BulletID = bulletID;
            PowerFlag = powerFlag;
            BulletLevel = LevelIndex;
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
        }

        void Update()
        {
            // A bullet that has already hit does not move again, even while its despawn is still
            // pending.
            if (!IsCanMove) return;
            //子弹过边界限定方向
            if (MyTransform.localPosition.x > GameManager.Instance.ResolutionWidth / 2.0f
                || MyTransform.localPosition.x < -GameManager.Instance.ResolutionWidth / 2.0f)
            {
                // At the left or right edge the yaw sign is flipped to mirror the horizontal
                // heading, and x is clamped to the edge. With a width of 1280, x = 650 becomes
                // 640, and that no longer passes the strict > test.
                MyTransform.localEulerAngles = new Vector3(MyTransform.eulerAngles.x, -MyTransform.eulerAngles.y, 0);
                if (MyTransform.localPosition.x > GameManager.Instance.ResolutionWidth/2.0f)
                    MyTransform.localPosition = new Vector3(GameManager.Instance.ResolutionWidth/2.0f,
                        MyTransform.localPosition.y, MyTransform.localPosition.z);
                if (MyTransform.localPosition.x < -GameManager.Instance.ResolutionWidth / 2.0f)
                    MyTransform.localPosition = new Vector3(-GameManager.Instance.ResolutionWidth / 2.0f,
                        MyTransform.localPosition.y, MyTransform.localPosition.z);

            }

            //子弹上下边界限制
            if (MyTransform.localPosition.y > GameManager.Instance.ResolutionHeigth / 2.0f ||
                MyTransform.localPosition.y < -GameManager.Instance.ResolutionHeigth / 2.0f)
            {
                // At the top or bottom edge the pitch is negated and y is clamped in the same way.
                MyTransform.localEulerAngles = new Vector3(-MyTransform.eulerAngles.x, MyTransform.eulerAngles.y, 0);
                if (MyTransform.localPosition.y > GameManager.Instance.ResolutionHeigth / 2.0f)
                    MyTransform.localPosition = new Vector3(MyTransform.localPosition.x,
                        GameManager.Instance.ResolutionHeigth / 2.0f, MyTransform.localPosition.z);
                if (MyTransform.localPosition.y < -GameManager.Instance.ResolutionHeigth / 2.0f)
                    MyTransform.localPosition = new Vector3(MyTransform.localPosition.x,
                        -GameManager.Instance.ResolutionHeigth / 2.0f, MyTransform.localPosition.z);
            }

            // The bullet tracks only while its target is alive and hittable and the game is not in
            // GameState_Jiesuan. Otherwise it flies straight along its current heading.
            if (FollowTargetFish != null && !FollowTargetFish.IsDead && FollowTargetFish.IsCanHit &&
                GameManager.Instance.CurrentGameState != GameState.GameState_Jiesuan)
            {
                Vector3 FishPos = FollowTargetFish.GetFishLocalPosition();
                // The origin is converted into BulletSpawnPool's local space before the direction
                // to the fish is taken.
                Vector3 pos = GamePoolManager.Instance.BulletSpawnPool.transform.InverseTransformPoint(BeginPos.position);
                //计算起点到鱼的向量
                Vector3 direction = new Vector3(FishPos.x, FishPos.y, MyTransform.localPosition.z) 
                                  - new Vector3(pos.x, pos.y, MyTransform.localPosition.z);
                direction = direction.normalized;
                //计算角度
                float vec = Vector3.Angle(direction, Vector3.right);
                float dir = Vector3.Angle(direction, Vector3.down);
                if (dir > 90) vec = -vec;

                //弹头旋转方向
                MyTransform.localEulerAngles = new Vector3(vec, 90, 0);
                //计时，插值移动
                wait_long += Time.deltaTime * BulletSpeed;
                // The position is rebuilt from the origin each frame instead of being stepped, so
                // the bullet sits on the current origin-to-fish line and a moving fish swings it
                // along.
                MyTransform.localPosition = new Vector3(pos.x + 400 * direction.x * wait_long,
                                                        pos.y + 400 * direction.y * wait_long,
                                                        MyTransform.localPosition.z);
            }
            else
            {
                // Straight flight moves the bullet along its world forward axis at BulletSpeed
                // units per second in world space.
                MyTransform.Translate(transform.TransformDirection(Vector3.forward) *  Time.deltaTime * BulletSpeed, Space.World);
            }
        }

        /// <summary>
        /// Returns the angle between moveDirection and the parent's right axis, negated when
        /// moveDirection is within 90° of the parent's up. Example: moveDirection equal to the
        /// parent's up gives 90 and an up angle of 0, so the result is -90.
        /// </summary>
        public float GetBulletRotateAngle(Vector3 moveDirection,Transform parentTrans)
        {
            float angle = Vector3.Angle(moveDirection, parentTrans.InverseTransformDirection(Vector3.right));
            float upAngle = Vector3.Angle(moveDirection, parentTrans.InverseTransformDirection(Vector3.up));
            if (upAngle < 90)
            {
                angle = -angle;
            }
            return angle;
        }

        void OnTriggerEnter(Collider other)
        {
            // The bullet ignores triggers after its first hit and during GameState_Jiesuan.
            if (HasHit || GameManager.Instance.CurrentGameState == GameState.GameState_Jiesuan) return;
            // Only objects on the "Fish" layer count as hits.
            if (other.gameObject.layer == LayerMask.NameToLayer("Fish"))
            {
                Fish hitFish = other.gameObject.GetComponent<Fish>();

                // A bullet locked on a live, hittable fish passes through other fish. Once that
                // lock is lost, any fish it touches counts.
                if (FollowTargetFish != null && !FollowTargetFish.Equals(hitFish) && FollowTargetFish.IsCanHit && !FollowTargetFish.IsDead)
                    return;

                HasHit = true;
                hitFish.PlayHitColor(0.1f);
                DestroyBullet();
                Vector3 FishLocalPosition = hitFish.GetFishLocalPosition();
                float netX = FishLocalPosition.x;
                float netY = FishLocalPosition.y;

                if (IsMyBullet && !IsJiQiRen)
                {
                    // The fish position is converted to screen coordinates and then truncated to
                    // short for the command.
                    GameManager.Instance.RealPointToScreenPoint(ref netX, ref netY);
                    var cmd = new CMD_GM_C_ShootFish();
                    cmd.dwBulletID = BulletID;
                    cmd.dwFishID = hitFish.FishData.dwFishID;
                    cmd.nCaptureNetX = (short)netX;
                    cmd.nCaptureNetY = (short)netY;
                    GameManager.Instance.SendGameData(cmd, 2000180, (int)ASS_GAME_TYPE.GM_SUB_C_SHOOT_FISH);
                }
                else if (GameUIManager.Instance.MyPlayerGroup.Direction == GameManager.Instance.GetFishPlayerDirection(PlayerGroup.HelJiQiRen_ID) && IsJiQiRen)
                {
                    GameManager.Instance.RealPointToScreenPoint(ref netX, ref netY);
                    var cmd = new CMD_GM_C_AndroidHitFish();
                    cmd.btRobotChairID = btProcUserChairID;
                    cmd.dwBulletID = BulletID;
                    cmd.dwFishID = hitFish.FishData.dwFishID;
                    cmd.nCaptureNetX = (short)netX;
                    cmd.nCaptureNetY = (short)netY;
                    GameManager.Instance.SendGameData(cmd, 2000180, (int)ASS_GAME_TYPE.GM_SUB_C_ANDROID_HIT_FISH);
                }
            }
        }

        public void DestroyBullet()
        {
            Transform tempTransform;
            // Level 1 and level 2 choose the _1 and _2 nets, and any other level uses _3. Power
            // flag 1 means Blue, 2 means Red, and any other value uses the plain net. For example,
            // level 2 with flag 2 spawns Trans_NetRed_2.
            if (BulletLevel == 1)
            {
                if (PowerFlag == 1)
                {
                    tempTransform = GamePoolManager.Instance.NetSpawnPool.Spawn(GamePoolManager.Instance.Trans_NetBlue_1);
                }
                else if (PowerFlag == 2)
                {
                    tempTransform = GamePoolManager.Instance.NetSpawnPool.Spawn(GamePoolManager.Instance.Trans_NetRed_1);
                }
                else
                {
                    tempTransform = GamePoolManager.Instance.NetSpawnPool.Spawn(GamePoolManager.Instance.Trans_Net_1);
                }
            }
            else if (BulletLevel == 2)
            {
                if (PowerFlag == 1)
                {
                    tempTransform = GamePoolManager.Instance.NetSpawnPool.Spawn(GamePoolManager.Instance.Trans_NetBlue_2);
                }
                else if (PowerFlag == 2)
                {
                    tempTransform = GamePoolManager.Instance.NetSpawnPool.Spawn(GamePoolManager.Instance.Trans_NetRed_2);
                }
                else
                {
                    tempTransform = GamePoolManager.Instance.NetSpawnPool.Spawn(GamePoolManager.Instance.Trans_Net_2);
                }
            }
            else
            {
                if (PowerFlag == 1)
                {
                    tempTransform = GamePoolManager.Instance.NetSpawnPool.Spawn(GamePoolManager.Instance.Trans_NetBlue_3);
                }
                else if (PowerFlag == 2)
                {
                    tempTransform = GamePoolManager.Instance.NetSpawnPool.Spawn(GamePoolManager.Instance.Trans_NetRed_3);
                }
                else
                {
                    tempTransform = GamePoolManager.Instance.NetSpawnPool.Spawn(GamePoolManager.Instance.Trans_Net_3);
                }
            }
            // The net takes the bullet's local position, and its scale is reset to one because it
            // comes from a pool.
            tempTransform.localPosition = transform.localPosition;
            tempTransform.localScale = Vector3.one;
            tempTransform.GetComponent<UINet>().PlayAni();
            IsCanMove = false;
            // Removing the bullet from the owner's dictionary is guarded, so a bullet that is
            // missing from it causes no error.
            if (PlayerGroup.DicBullets.ContainsKey(BulletID))
            {
                PlayerGroup.DicBullets.Remove(BulletID);
            }
            // The net returns to its pool 0.75 s after PlayAni starts, while the bullet returns at
            // once.
            GamePoolManager.Instance.NetSpawnPool.Despawn(tempTransform, 0.75f);
            GamePoolManager.Instance.BulletSpawnPool.Despawn(transform);
        }


    }
}
