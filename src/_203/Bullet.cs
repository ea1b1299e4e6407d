/*
 * Moves a pooled bullet across the play area, bounces it off the screen edges and, on touching a
 * fish, spawns a capture net and may report the hit. InitData must run after each spawn, because
 * it resets the per-shot state that Update and OnTriggerEnter read; Awake only caches the
 * transform. Update either keeps the bullet on a line from the player's gun to a followed fish or
 * lets it travel along its own forward axis. OnTriggerEnter decides which contacts count, then
 * DestroyBullet spawns the net, removes the bullet from the player's dictionary and returns both
 * objects to their pools.
 */
using UnityEngine;

namespace _203
{
    public class Bullet : MonoBehaviour
    {
        private Vector3 MoveDirection;
        /// <summary>
        /// Scales travel in both movement modes. In follow mode it advances wait_long, so with 1.2
        /// one second of travel places the bullet 300 * 1.2 = 360 local units from its start point.
        /// </summary>
        private float BulletSpeed = 1.2f;
        /// <summary>
        /// Chooses between the _2 and _3 net prefabs in DestroyBullet.
        /// </summary>
        private bool IsTwoBullet;
        /// <summary>
        /// Chooses the net colour in DestroyBullet: 1 picks the blue net, 2 the red net, and any
        /// other value the plain net.
        /// </summary>
        private byte PowerFlag;
        private Transform MyTransform;
        /// <summary>
        /// Together with IsJiQiRen, decides which hit message OnTriggerEnter sends.
        /// </summary>
        private bool IsMyBullet;
        /// <summary>
        /// Key of this bullet in PlayerGroup.DicBullets, and the bullet ID sent in both hit
        /// messages.
        /// </summary>
        private ushort BulletID;
        private UIPlayerGroup PlayerGroup;

        private float TempTime;

        /// <summary>
        /// While this fish is alive and hittable, Update steers toward it and OnTriggerEnter
        /// ignores contacts with any other fish.
        /// </summary>
        private Fish FollowTargetFish;

        private float MaxDestroyTime;

        private bool ControlValue;

        /// <summary>
        /// The group's bullet position; Update reads its world position every frame as the fixed
        /// start of the follow line.
        /// </summary>
        private Transform BeginPos;

        /// <summary>
        /// Set on the first counted hit, so later trigger events that fire before the despawn
        /// return early.
        /// </summary>
        private bool HasHit;
        private bool IsCanMove;

        /// <summary>
        /// Travel parameter for follow mode. It is reset to zero in InitData so each shot starts at
        /// BeginPos.
        /// </summary>
        private float wait_long;

        private bool IsJiQiRen;

        /// <summary>
        /// Sent as btRobotChairID in the android hit message.
        /// </summary>
        private byte btProcUserChairID;


        void Awake()
        {
            MyTransform = transform;
        }

        /// <summary>
        /// Resets the per-shot state. The bullet is returned to BulletSpawnPool and reused, so a
        /// field not set here keeps its value from the previous shot.
        /// </summary>
        public void InitData(Fish followTarget, UIPlayerGroup playerGroup, Vector3 beginPos, bool isMyBullet, ushort bulletID, byte powerFlag, bool isTwoBullet, bool JiQiRen, byte ChairID)
        {
            FollowTargetFish = followTarget;
            PlayerGroup = playerGroup;
            IsMyBullet = isMyBullet;
            BulletID = bulletID;
            PowerFlag = powerFlag;
            IsTwoBullet = isTwoBullet;
            MoveDirection = this.transform.TransformDirection(Vector3.forward);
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
            //子弹没有出界这区间的子弹可以在屏幕上移动
            if (!IsCanMove)
                return;
            #region 
            //碰撞检测
            if (MyTransform.localPosition.x > GameManager.Instance.ResolutionWidth / 2 ||
                MyTransform.localPosition.x < -GameManager.Instance.ResolutionWidth / 2)
            {
                //方向反转
                MyTransform.localEulerAngles = new Vector3(MyTransform.eulerAngles.x, -MyTransform.eulerAngles.y, 0);

                // After the flip, the position is clamped back onto the edge; otherwise the next
                // frame would still see it outside and flip it back again.
                if (MyTransform.localPosition.x > GameManager.Instance.ResolutionWidth / 2)
                {
                    MyTransform.localPosition = new Vector3(GameManager.Instance.ResolutionWidth / 2, MyTransform.localPosition.y,
                        MyTransform.localPosition.z);
                }
                if (MyTransform.localPosition.x < -GameManager.Instance.ResolutionWidth / 2)
                {
                    MyTransform.localPosition = new Vector3(-GameManager.Instance.ResolutionWidth / 2, MyTransform.localPosition.y,
                        MyTransform.localPosition.z);
                }
            }


            if (MyTransform.localPosition.y > GameManager.Instance.ResolutionHeigth / 2 ||
              MyTransform.localPosition.y < -GameManager.Instance.ResolutionHeigth / 2)
            {
                // Top and bottom edges negate the X Euler angle instead of Y, mirroring the other
                // axis of travel.
                MyTransform.localEulerAngles = new Vector3(-MyTransform.eulerAngles.x, MyTransform.eulerAngles.y, 0);


                if (MyTransform.localPosition.y > GameManager.Instance.ResolutionHeigth / 2)
                {
                    MyTransform.localPosition = new Vector3(MyTransform.localPosition.x, GameManager.Instance.ResolutionHeigth / 2,
                        MyTransform.localPosition.z);
                }
                if (MyTransform.localPosition.y < -GameManager.Instance.ResolutionHeigth / 2)
                {
                    MyTransform.localPosition = new Vector3(MyTransform.localPosition.x, -GameManager.Instance.ResolutionHeigth / 2,
                        MyTransform.localPosition.z);
                }
            }
            #endregion
            // Follow mode runs only while the target is alive and hittable and the state is not
            // GameState_Jiesuan; otherwise the bullet keeps its last heading and travels straight.
            if (FollowTargetFish != null && !FollowTargetFish.IsDead && FollowTargetFish.IsCanHit
                && GameManager.Instance.CurrentGameState != GameState.GameState_Jiesuan)
            {
                //目标的位置

                Vector3 TargetPos = FollowTargetFish.GetFishLocalPosition();
                //子弹发射起始点

                Vector3 StartPos = GamePoolManager.Instance.BulletSpawnPool.transform.InverseTransformPoint(BeginPos.position);

                // Both points take the bullet's own z, so the direction lies in the XY plane and
                // has unit length there.
                Vector3 dir = (new Vector3(TargetPos.x, TargetPos.y, MyTransform.localPosition.z) - new Vector3(StartPos.x, StartPos.y, MyTransform.localPosition.z)).normalized;

                // The angle to the right axis is 0 to 180 with no sign, and the angle to the down
                // axis supplies the sign. Example: dir (0,1) is 90 from right and 180 from down,
                // so it becomes -90; dir (0,-1) is 0 from down and stays +90.
                float Angle = Vector3.Angle(dir, Vector3.right);

                float Angletemp = Vector3.Angle(dir, Vector3.down);

                if (Angletemp > 90)
                {
                    Angle = -Angle;
                }
                MyTransform.localEulerAngles = new Vector3(Angle, 90, 0);
                wait_long += Time.deltaTime * BulletSpeed;

                // The position is rebuilt each frame as StartPos plus 300 * wait_long along dir.
                // If the fish moves, the bullet swings onto the new line at the same distance
                // instead of curving.
                transform.localPosition = new Vector3(StartPos.x + 300 * dir.x * wait_long, StartPos.y + 300 * dir.y * wait_long, MyTransform.localPosition.z);
            }
            else
            {
                // Straight travel moves along the bullet's forward axis in world space, from
                // whatever heading the edge flips or follow mode last set.
                MyTransform.Translate(transform.TransformDirection(Vector3.forward) * Time.deltaTime * BulletSpeed, Space.World);
            }
        }

        /// <summary>
        /// Returns the unsigned angle to the parent's right axis, negated when the direction lies
        /// within 90 degrees of the parent's up axis.
        /// </summary>
        public float GetBulletRotateAngle(Vector3 moveDirection, Transform parentTrans)
        {
            float Angle = Vector3.Angle(moveDirection, parentTrans.InverseTransformDirection(Vector3.right));

            float temp = Vector3.Angle(moveDirection, parentTrans.InverseTransformDirection(Vector3.up));

            if (temp < 90)
                Angle = -Angle;

            return Angle;
        }


        //撞击后销毁自己，并且调动撞击渔网表现
        void OnTriggerEnter(Collider other)
        {
            //只需要处理子弹碰到鱼这一种情况
            if ((HasHit) || GameManager.Instance.CurrentGameState == GameState.GameState_Jiesuan)
                return;
            // Only colliders on the Fish layer are handled.
            if (other.gameObject.layer == LayerMask.NameToLayer("Fish"))
            {

                Fish fish = other.gameObject.GetComponent<Fish>();

                ////锁定鱼后判断击中的鱼是不是锁定的鱼
                if (FollowTargetFish != null && FollowTargetFish.Equals(fish) == false &&
                    FollowTargetFish.IsCanHit && !FollowTargetFish.IsDead)
                {
                    //击中的鱼不是锁定的鱼该子弹就不要销毁
                    return;
                }
                // Set before DestroyBullet, so any trigger that fires before the despawn takes
                // effect is ignored.
                HasHit = true;
                fish.PlayHitColor(0.1f);

                // The bullet is despawned here, but the rest of this method still runs and sends
                // the report.
                DestroyBullet();
                Vector3 pos = fish.GetFishLocalPosition();
                float hitFishX = pos.x;
                float hitFishY = pos.y;

                // Own bullets that are not JiQiRen send CMD_GM_C_ShootFish. JiQiRen bullets send
                // CMD_GM_C_AndroidHitFish only when the local group's direction matches the one
                // for PlayerGroup.HelJiQiRen_ID. In every other case the hit is visual only.
                if (IsMyBullet && !IsJiQiRen)
                {
                    //子弹的击中坐标和击中的鱼ID;
                    GameManager.Instance.RealPointToScreenPoint(ref hitFishX, ref hitFishY);

                    CMD_GM_C_ShootFish GMCShootfish = new CMD_GM_C_ShootFish();
                    GMCShootfish.dwBulletID = BulletID;
                    GMCShootfish.dwFishID = fish.FishData.dwFishID;
                    // The converted coordinates are truncated to short for the message.
                    GMCShootfish.nCaptureNetX = (short)hitFishX;
                    GMCShootfish.nCaptureNetY = (short)hitFishY;
                    GameManager.Instance.SendGameData(GMCShootfish, 2000180, (int)ASS_GAME_TYPE.GM_SUB_C_SHOOT_FISH);
                }
                else if (GameUIManager.Instance.MyPlayerGroup.Direction == GameManager.Instance.GetFishPlayerDirection(PlayerGroup.HelJiQiRen_ID) && IsJiQiRen)
                {
                    //子弹的击中坐标和击中的鱼ID;
                    GameManager.Instance.RealPointToScreenPoint(ref hitFishX, ref hitFishY);
                    CMD_GM_C_AndroidHitFish JQRFishData = new CMD_GM_C_AndroidHitFish();
                    JQRFishData.btRobotChairID = btProcUserChairID;
                    JQRFishData.dwBulletID = BulletID;
                    JQRFishData.dwFishID = fish.FishData.dwFishID;
                    JQRFishData.nCaptureNetX = (short)hitFishX;
                    JQRFishData.nCaptureNetY = (short)hitFishY;
                    GameManager.Instance.SendGameData(JQRFishData, 2000180, (int)ASS_GAME_TYPE.GM_SUB_C_ANDROID_HIT_FISH);
                }


            }
        }

        /// <summary>
        /// Picks a net prefab from IsTwoBullet and PowerFlag, places and plays it, then despawns it
        /// after 0.75 seconds, while the bullet is despawned at once. Example: IsTwoBullet false
        /// with PowerFlag 2 spawns Trans_NetRed_3.
        /// </summary>
        public void DestroyBullet()
        {
            Transform trans;
            //播放渔网,在播放过程中一同回收此子弹
            if (IsTwoBullet)
            {
                if (PowerFlag == 1)//子弹技能为能量技能
                {
                    trans = GamePoolManager.Instance.NetSpawnPool.Spawn(GamePoolManager.Instance.Trans_NetBlue_2);
                }
                else if (PowerFlag == 2)
                {
                    trans = GamePoolManager.Instance.NetSpawnPool.Spawn(GamePoolManager.Instance.Trans_NetRed_2);
                }
                else
                {
                    Transform trans_net = GamePoolManager.Instance.Trans_Net_2;
                    trans = GamePoolManager.Instance.NetSpawnPool.Spawn(trans_net);
                }

            }
            else
            {
                if (PowerFlag == 1)//子弹技能为能量技能
                {
                    trans = GamePoolManager.Instance.NetSpawnPool.Spawn(GamePoolManager.Instance.Trans_NetBlue_3);
                }
                else if (PowerFlag == 2)
                {
                    trans = GamePoolManager.Instance.NetSpawnPool.Spawn(GamePoolManager.Instance.Trans_NetRed_3);
                }
                else
                {
                    Transform trans_net3 = GamePoolManager.Instance.Trans_Net_3;
                    trans = GamePoolManager.Instance.NetSpawnPool.Spawn(trans_net3);
                }

            }
            // The net copies the bullet's local position and gets a unit scale, so a reused net
            // does not keep its old placement or scale.
            trans.localPosition = this.transform.localPosition;
            trans.localScale = Vector3.one;
            trans.GetComponent<UINet>().PlayAni();
            // Stops Update from moving the bullet.
            IsCanMove = false;
            // The ContainsKey check makes removal a no-op when the ID is not registered.
            if (PlayerGroup.DicBullets.ContainsKey(BulletID))
                PlayerGroup.DicBullets.Remove(BulletID);
            GamePoolManager.Instance.NetSpawnPool.Despawn(trans, 0.75f);
            GamePoolManager.Instance.BulletSpawnPool.Despawn(this.transform);
        }
    }
}
