/*
 * Moves a pooled bullet across the play area, either straight ahead with reflection at the screen
 * edges or homing on a locked fish, and on touching a fish turns it into a net and reports the
 * hit. InitData must be called after each spawn from BulletSpawnPool, because it resets the
 * per-shot flags and distance that Update and OnTriggerEnter read. Update does nothing once
 * IsCanMove is false. DestroyBullet clears that flag, removes the bullet from the owner's
 * DicBullets by BulletID, and returns both the net and the bullet to their pools. Hits are
 * reported only for the local player's own non-robot bullets, or as robot hits carrying the chair
 * ID when the seat direction check passes.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 子弹控制
/// </summary>

namespace _202
{
    public class Bullet : MonoBehaviour
    {

        /// <summary>
        /// 移动方向
        /// </summary>
        private Vector3 MoveDirection;

        /// <summary>
        /// 中途修改的倍数
        /// </summary>
        private byte PowerFlag;

        /// <summary>
        /// 移动速度
        /// </summary>
        private float BulletSpeed = 1.2f;

        /// <summary>
        /// 子弹自身Transform
        /// </summary>
        private Transform MyTransform;

        /// <summary>
        /// 是否是自己发射的子弹
        /// </summary>
        private bool IsMyBullet;

        /// <summary>
        /// 子弹ID
        /// </summary>
        private ushort BulletID;

        /// <summary>
        /// 子弹等级
        /// </summary>
        private short BulletLevel = 1;

        /// <summary>
        /// 玩家自己的信息
        /// </summary>
        private UIPlayerGroup PlayerGroup;

        /// <summary>
        /// 超时
        /// </summary>
        private float TempTime;

        /// <summary>
        /// 跟随的目标鱼
        /// </summary>
        private Fish FollowTargetFish;

        /// <summary>
        /// 超时自动消失
        /// </summary>
        private float MaxDestroyTime = 0.0f;

        /// <summary>
        /// 根据数据修改子弹角度
        /// </summary>
        private bool ControlValue = false;

        /// <summary>
        /// 子弹的发射口
        /// </summary>
        private Transform BeginPos;

        /// <summary>
        /// 子弹击中必须显示渔网
        /// </summary>
        private bool HasHit = false;

        /// <summary>
        /// 子弹正在行走
        /// </summary>
        private bool IsCanMove = false;

        /// <summary>
        /// Marks a robot's bullet, so OnTriggerEnter reports its hit with CMD_GM_C_AndroidHitFish
        /// instead of CMD_GM_C_ShootFish.
        /// </summary>
        private bool IsJiQiRen = false;

        /// <summary>
        /// Chair ID given to InitData and sent as btRobotChairID when a robot bullet's hit is
        /// reported.
        /// </summary>
        private byte  btProcUserChairID = 0;

        /// <summary>
        /// Distance factor for homing. It grows by deltaTime * BulletSpeed each frame, and times
        /// 400 it gives the bullet's distance from the muzzle along the line to the fish.
        /// </summary>
        private float wait_long = 0.0f;

        void Awake()
        {
            // Cached once, since the object is reused by the pool and Update reads the transform
            // every frame.
            MyTransform = transform;
        }

        /// <summary>
        /// 初始化数据
        /// </summary>
        /// <param name="followTarget"></param>
        /// <param name="playerGroup"></param>
        /// <param name="beginPos"></param>
        /// <param name="isMyBullet"></param>
        /// <param name="bulletID"></param>
        /// <param name="powerFlag"></param>
        public void InitData(Fish followTarget, UIPlayerGroup playerGroup, Vector3 beginPos, bool isMyBullet, ushort bulletID, byte powerFlag, short LevelIndex,bool JiQiRen,byte ChairID)
        {

            // Every field below is reset on each call because the bullet comes back from
            // BulletSpawnPool carrying its previous shot's state; HasHit in particular must be
            // false again, or the bullet would ignore every fish.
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
            // The muzzle comes from the owner's Trans_BulletPosition, and homing bullets rebuild
            // their path from this point every frame.
            BeginPos = playerGroup.Trans_BulletPosition;
            IsCanMove = true;
            TempTime = 0.02f;
            // Restarting at zero puts a homing bullet back at the muzzle on its first frame.
            wait_long = 0;
            IsJiQiRen = JiQiRen;
            btProcUserChairID = ChairID;
        }

        // Update is called once per frame
        void Update()
        {
            // Cleared by DestroyBullet, so a bullet waiting to be despawned stops moving.
            if (!IsCanMove)
            {
                return;
            }

            //X方向边缘设定
            if (MyTransform.localPosition.x > GameManager.Instance.ResolutionWidth / 2
                || MyTransform.localPosition.x < -GameManager.Instance.ResolutionWidth / 2)
            {
                // Negating the y euler angle mirrors the heading, so a bullet crossing the left or
                // right edge bounces back. It is then clamped onto the edge so the check does not
                // fire again next frame. These bounces only last in straight flight, because the
                // homing branch below overwrites both rotation and position.
                MyTransform.localEulerAngles = new Vector3(MyTransform.eulerAngles.x,
                    -MyTransform.eulerAngles.y, 0);
                if (MyTransform.localPosition.x > GameManager.Instance.ResolutionWidth / 2)
                {
                    MyTransform.localPosition = new Vector3(GameManager.Instance.ResolutionWidth / 2,
                       MyTransform.localPosition.y, MyTransform.localPosition.z);
                }
                if (MyTransform.localPosition.x < -GameManager.Instance.ResolutionWidth / 2)
                {
                    MyTransform.localPosition = new Vector3(-GameManager.Instance.ResolutionWidth / 2,
                       MyTransform.localPosition.y, MyTransform.localPosition.z);
                }
            }

            //Y方向边缘设定
            if (MyTransform.localPosition.y > GameManager.Instance.ResolutionHeigth / 2
                || MyTransform.localPosition.y < -GameManager.Instance.ResolutionHeigth / 2)
            {
                // Same for the top and bottom edges, mirroring through the x euler angle; for
                // example, a bullet at local y 400 on a 720-high screen is set back to 360.
                MyTransform.localEulerAngles = new Vector3(-MyTransform.eulerAngles.x,
                    MyTransform.eulerAngles.y, 0);
                if (MyTransform.localPosition.y > GameManager.Instance.ResolutionHeigth / 2)
                {
                    MyTransform.localPosition = new Vector3(MyTransform.localPosition.x,
                        GameManager.Instance.ResolutionHeigth / 2, MyTransform.localPosition.z);
                }
                if (MyTransform.localPosition.y < -GameManager.Instance.ResolutionHeigth / 2)
                {
                    MyTransform.localPosition = new Vector3(MyTransform.localPosition.x,
                        -GameManager.Instance.ResolutionHeigth / 2, MyTransform.localPosition.z);
                }
            }

            //子弹跟随目标
            if (FollowTargetFish != null && !FollowTargetFish.IsDead && FollowTargetFish.IsCanHit && GameManager.Instance.CurrentGameState != GameState.GameState_Jiesuan)
            {
                // Homing runs only while the target is alive and hittable and the game is not in
                // GameState_Jiesuan; otherwise the bullet keeps flying straight from wherever it
                // is.
                Vector3 fishPosition = FollowTargetFish.GetFishLocalPosition();
                // The muzzle point is converted into the bullet pool's local space, the frame in
                // which the bullet's localPosition is set below.
                Vector3 startPosition = GamePoolManager.Instance.BulletSpawnPool.transform.InverseTransformPoint
                    (BeginPos.position);
                // Both points are flattened to the bullet's own z, so the direction lies in the
                // screen plane.
                Vector3 direction = (new Vector3(fishPosition.x,fishPosition.y, MyTransform.localPosition.z) -
                    new Vector3(startPosition.x,startPosition.y, MyTransform.localPosition.z)).normalized;
                // Vector3.Angle gives 0 to 180, so the sign comes from angle2: a direction
                // pointing upward (more than 90 degrees from down) gets a negative angle. Straight
                // up gives 90 and becomes -90, while straight down stays 90.
                float endAngle = Vector3.Angle(direction, Vector3.right);
                float angle2 = Vector3.Angle(direction, Vector3.down);
                if (angle2 > 90)
                {
                    endAngle = -endAngle;
                }
                MyTransform.localEulerAngles = new Vector3(endAngle,90, 0);

                // wait_long grows by 1.2 per second, so the bullet advances 400 * 1.2 = 480 units
                // per second; after 0.5 s it sits 240 units from the muzzle on the line toward the
                // fish.
                wait_long += Time.deltaTime * BulletSpeed;

                // Position is rebuilt from the muzzle each frame instead of stepped. When the fish
                // moves, the whole path swings toward it and the bullet keeps its travelled
                // distance.
                transform.localPosition = new Vector3(startPosition.x + 400.0f * direction.x * wait_long,
                                                      startPosition.y + 400.0f * direction.y * wait_long,
                                                      MyTransform.localPosition.z);
                
            }
            else
            {
                // Straight flight steps along the transform's forward axis in world space at
                // BulletSpeed units per second, so the rotation set before or during flight
                // decides the path.
                MyTransform.Translate(transform.TransformDirection(Vector3.forward) *
                                    Time.deltaTime * BulletSpeed, Space.World);

            }

        }

        /// <summary>
        /// 获取子弹的角度
        /// </summary>
        /// <param name="moveDirection"></param>
        /// <param name="parentTrans"></param>
        /// <returns></returns>
        public float GetBulletRotateAngle(Vector3 moveDirection, Transform parentTrans)
        {
            // Returns a signed angle: the unsigned angle to the parent-local right axis, negated
            // when the direction lies within 90 degrees of the parent-local up axis. For example,
            // a direction along that up axis gives -90.
            float angle1 = Vector3.Angle(moveDirection, parentTrans.InverseTransformDirection(Vector3.right));
            float angle2 = Vector3.Angle(moveDirection, parentTrans.InverseTransformDirection(Vector3.up));
            if (angle2 < 90)
            {
                angle1 = -angle1;
            }
            return angle1;
        }

        void OnTriggerEnter(Collider other)
        {
            // HasHit blocks a second report when the bullet touches several colliders before it is
            // despawned, and no hits count during GameState_Jiesuan.
            if (HasHit || GameManager.Instance.CurrentGameState == GameState.GameState_Jiesuan)
            {
                return;
            }

            if (other.gameObject.layer == LayerMask.NameToLayer("Fish"))
            {
                Fish figh = other.gameObject.GetComponent<Fish>();
                
                if (FollowTargetFish != null)
                {
                    // A locked bullet passes through other fish while its target is still alive
                    // and hittable; once the target dies or leaves the hittable area, any fish
                    // stops it.
                    if (!FollowTargetFish.Equals(figh) && FollowTargetFish.IsCanHit && !FollowTargetFish.IsDead)
                    {
                        return;
                    }
                }

                // Set before DestroyBullet, so any further trigger on this bullet returns early.
                HasHit = true;
                figh.PlayHitColor();
                DestroyBullet();


                // The position sent is the fish's position in Parent_FirstUI space, not the
                // bullet's. It is converted by RealPointToScreenPoint and then cast to short,
                // which drops the fraction.
                Vector3 hitPosition = figh.GetFishLocalPosition();
                float realX = hitPosition.x;
                float realY = hitPosition.y;

                //发送碰撞网络数据
                if (IsMyBullet && !IsJiQiRen )
                {

                    GameManager.Instance.RealPointToScreenPoint(ref realX, ref realY);//转换
                    CMD_GM_C_ShootFish ShootFish = new CMD_GM_C_ShootFish();
                    ShootFish.dwBulletID = BulletID;
                    ShootFish.dwFishID = figh.FishData.dwFishID;
                    ShootFish.nCaptureNetX = (short)realX;
                    ShootFish.nCaptureNetY = (short)realY;
                    GameManager.Instance.SendGameData<CMD_GM_C_ShootFish>(ShootFish, (int)SOCKETCMD.WSocketMain, (int)SOCKETSUBCMD.WClientSubHITFISH);
                }
                else if (GameUIManager.Instance.MyPlayerGroup.Direction == GameManager.Instance.GetFishPlayerDirection(PlayerGroup.HelJiQiRen_ID) && IsJiQiRen)
                {
                    //机器人命中
                    GameManager.Instance.RealPointToScreenPoint(ref realX, ref realY);//转换
                    // A robot bullet's hit is sent only when the local player's Direction equals
                    // what GetFishPlayerDirection returns for PlayerGroup.HelJiQiRen_ID, and it
                    // carries btProcUserChairID. Other players' non-robot bullets send nothing.
                    CMD_GM_C_AndroidHitFish ShootFish = new CMD_GM_C_AndroidHitFish();
                    ShootFish.btRobotChairID = btProcUserChairID;
                    ShootFish.dwBulletID = BulletID;
                    ShootFish.dwFishID = figh.FishData.dwFishID;
                    ShootFish.nCaptureNetX = (short)realX;
                    ShootFish.nCaptureNetY = (short)realY;
                    GameManager.Instance.SendGameData<CMD_GM_C_AndroidHitFish>(ShootFish, (int)SOCKETCMD.WSocketMain, (int)SOCKETSUBCMD.GB_MPHITFISH);
                }

            }

        }

        /// <summary>
        /// 子弹碰撞
        /// </summary>
        public void DestroyBullet()
        {
            Transform spawnNet;
            // Net size follows BulletLevel: 1, 2, and any other value (including 0 or anything
            // above 3) uses the level-3 net. PowerFlag 1 picks blue, 2 picks red, and any other
            // value the plain net.
            if ( BulletLevel == 1 )
            {
                if (PowerFlag == 1)
                {
                    spawnNet = GamePoolManager.Instance.NetSpawnPool.Spawn(GamePoolManager.Instance.Trans_NetBlue_1);
                }
                else if (PowerFlag == 2)
                {
                    spawnNet = GamePoolManager.Instance.NetSpawnPool.Spawn(GamePoolManager.Instance.Trans_NetRed_1);
                }
                else
                {
                    spawnNet = GamePoolManager.Instance.NetSpawnPool.Spawn(GamePoolManager.Instance.Trans_Net_1);
                }
            }
            else if (BulletLevel == 2)
            {
                if (PowerFlag == 1)
                {
                    spawnNet = GamePoolManager.Instance.NetSpawnPool.Spawn(GamePoolManager.Instance.Trans_NetBlue_2);
                }
                else if (PowerFlag == 2)
                {
                    spawnNet = GamePoolManager.Instance.NetSpawnPool.Spawn(GamePoolManager.Instance.Trans_NetRed_2);
                }
                else
                {
                    spawnNet = GamePoolManager.Instance.NetSpawnPool.Spawn(GamePoolManager.Instance.Trans_Net_2);
                }

            }
            else
            {
                if (PowerFlag == 1)
                {
                    spawnNet = GamePoolManager.Instance.NetSpawnPool.Spawn(GamePoolManager.Instance.Trans_NetBlue_3);
                }
                else if (PowerFlag == 2)
                {
                    spawnNet = GamePoolManager.Instance.NetSpawnPool.Spawn(GamePoolManager.Instance.Trans_NetRed_3);
                }
                else
                {
                    spawnNet = GamePoolManager.Instance.NetSpawnPool.Spawn(GamePoolManager.Instance.Trans_Net_3);
                }

            }
            // The net takes the bullet's localPosition and a unit scale.
            spawnNet.localPosition = transform.localPosition;
            spawnNet.localScale = Vector3.one;

            UINet net = spawnNet.GetComponent<UINet>();
            if (net != null)
            {
                net.PlayAni();
            }

            IsCanMove = false;

            // The bullet is removed from the owner's bullet table by its ID.
            if (PlayerGroup.DicBullets.ContainsKey(BulletID))
            {
                PlayerGroup.DicBullets.Remove(BulletID);
            }
            // The net stays 0.75 s for its animation, while the bullet returns to its pool
            // immediately.
            GamePoolManager.Instance.NetSpawnPool.Despawn(spawnNet, 0.75f);
            GamePoolManager.Instance.BulletSpawnPool.Despawn(transform);

        }
    }
}
