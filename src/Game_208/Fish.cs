/*
 * Drives one fish along a path of waypoints in the UI's local space and handles its life on
 * screen. InitMoveData must run after FishPointList, with at least two points, and FishData are
 * set; it aims the fish along the first segment. Each Update checks readiness, death and the
 * global freeze, updates lockability and visibility against the screen bounds, and destroys the
 * fish once it leaves after having been seen. It then waits out the segment's stop time and calls
 * Move, which steers toward the current waypoint and switches segments once the distance starts
 * growing. Other members handle tap-to-lock, death animations, gold popups, tweens and draw depth.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

namespace Game_208
{

    public class Fish : MonoBehaviour
    {
        /// <summary>
        /// 存储鱼的数据
        /// </summary>
        [HideInInspector]
        public List<FishPoint> FishPointList;
        [HideInInspector]
        public CMD_S_FishTrace FishData;
        /// <summary>
        /// State of the current segment, filled by SetMoveData: unit heading, speed, and the
        /// seconds to wait before moving.
        /// </summary>
        protected Vector3 MoveDirection;
        protected float MoveSpeed;
        protected float _stopTime;
        /// <summary>
        /// Index of the waypoint the fish is heading toward; SetMoveData leaves it one past the
        /// segment's start point.
        /// </summary>
        protected int PointIndex;
        protected Transform MyTransform;
        /// <summary>
        /// 鱼是否可以移动
        /// </summary>
        [HideInInspector]
        public bool IsCanMove = false;
        /// <summary>
        /// 鱼是否可以看见
        /// </summary>
        [HideInInspector]
        public bool IsCanSeen = false;
        /// <summary>
        /// 鱼是否可以锁定
        /// </summary>
        [HideInInspector]
        public bool IsCanLock = false;
        /// <summary>
        /// 鱼的暂停ID
        /// </summary>
        [HideInInspector]
        public uint FishStopID = 0;
        protected bool _IsDead = false;
        public UIWidget UISprite_Fish;
        /// <summary>
        /// 群鱼一般指的是第一条鱼
        /// </summary>
        [HideInInspector]
        public Fish GroupFish;
        public float FishScaleVar1 = 1;
        public float FishScaleVar2 = 1;
        /// <summary>
        /// Squared distance to the target waypoint on the previous frame; Move compares against it
        /// to detect when the fish passes the point.
        /// </summary>
        protected float OldMagnitude;
        public bool IsShake = false;
        /// <summary>
        /// Half the configured width of this fish kind; it widens the removal bounds so the fish is
        /// removed only once it is fully out of view.
        /// </summary>
        protected int HalfFishSize;
        protected TweenAlpha Tween_Alpha;
        protected BoxCollider[] boxColliderArray;
        /// <summary>
        /// False after YuZhenUnReady hides the fish; Update does nothing until YuZhenReady sets it
        /// back.
        /// </summary>
        [HideInInspector]
        public bool isReadyInYuZhen = true;
        [HideInInspector]
        public bool isYuZhenYu = false;
        public UILabel goldNum;
        /// <summary>
        /// Set from half the screen height in Awake, so a larger reference height moves the fish
        /// more units per second.
        /// </summary>
        protected float _speedRate;
        public int DeadFramerate = 18;
        /// <summary>
        /// Extra speed multiplier, where 1 is normal; ChangeSpeedRate and boss scene changes raise
        /// it.
        /// </summary>
        protected float _speedChangeRate = 1;
        /// <summary>
        /// Real time at which the current segment began; Update measures the stop time against it.
        /// </summary>
        private float start_move_time;
        void Awake()
        {
            Tween_Alpha = GetComponent<TweenAlpha>();
            // SetColliderEnable does nothing while this array is still null.
            boxColliderArray = GetComponents<BoxCollider>();
            _speedRate = GameManager.Instance.ResolutionHeightHalf;
        }
        /// <summary>
        /// On a press while locking is allowed, tapping a lockable fish that isn't the current
        /// target sends a lock request and starts delayed firing, while tapping the current target
        /// just passes the press on. A press on a fish that fails the lock check does nothing at
        /// all. A release, or any press while locking is off, cancels the delayed fire and forwards
        /// the press state unless auto shot is on.
        /// </summary>
        void OnPress(bool isPress)
        {
            if (GameUIManager.Instance.IsCanLockFish && isPress && GameUIManager.Instance.IsCanUseLockFish)
            {
                if (GameManager.Instance.CurrentGameState != GameState.GameState_Jiesuan && IsCanLock)
                {
                    if (!this.Equals(GameUIManager.Instance.MyPlayerGroup.FollowTargetFish))
                    {
                        GameUIManager.Instance.Send_LockFish(true, FishData.dwFishID, this);
                        // Started by name so that StopCoroutine(string) on release can cancel it.
                        StartCoroutine("LockFishAndShoop");
                    }
                    else
                    {
                        if (!GameUIManager.Instance.IsAutoShot)
                            GameUIManager.Instance.IsPressMouse = isPress;
                    }
                }
            }
            else
            {
                StopCoroutine("LockFishAndShoop");
                if (!GameUIManager.Instance.IsAutoShot)
                    GameUIManager.Instance.IsPressMouse = isPress;
            }
        }
        IEnumerator LockFishAndShoop()
        {
            // Firing starts 0.2 s after the lock tap; a release within that time stops this
            // coroutine, so it never fires.
            yield return new WaitForSeconds(0.2f);
            if (!GameUIManager.Instance.IsAutoShot)
                GameUIManager.Instance.IsPressMouse = true;
        }
        /// <summary>
        /// 初始化相关数据
        /// </summary>
        public void InitMoveData()
        {
            MyTransform = transform;
            // SetMoveData reads points 0 and 1 and leaves PointIndex at 1.
            PointIndex = 0;
            SetMoveData();
            float angle = GetFishRotateAngle(MoveDirection, GameUIManager.Instance.Parent_FirstUI);
            MyTransform.localEulerAngles = new Vector3(angle, 90, 0);
            // The fish counts as unseen until it first enters the screen, so Update won't remove a
            // fish that spawns outside the bounds.
            IsCanSeen = false;
            HalfFishSize = GetHalfFishSize();
            IsCanMove = true;
            IsCanLock = false;
            _IsDead = false;
            SetColliderEnable(true);
        }
        /// <summary>
        /// 设置鱼的深度
        /// </summary>
        public void SetFishDepth(int depth)
        {
            UISprite_Fish.depth = depth;
            // An optional overlay child is drawn one layer above the body.
            Transform groupFish = transform.FindChild("Sprite_Gamefish");
            if (groupFish != null)
            {
                groupFish.GetComponent<UISprite>().depth = depth + 1;
            }
        }

        public Vector3 GetFishLocalPosition()
        {
            // InitMoveData is what caches MyTransform, so earlier calls use transform directly;
            // both return the position in Parent_FirstUI's space.
            if (MyTransform != null)
            {
                return GameUIManager.Instance.Parent_FirstUI.InverseTransformPoint(MyTransform.position);
            }
            else
            {
                return GameUIManager.Instance.Parent_FirstUI.InverseTransformPoint(transform.position);
            }
        }

        protected virtual void SetMoveData()
        {
            // Heading of the segment from point PointIndex to PointIndex+1; speed and stop time
            // come from its start point.
            MoveDirection = (FishPointList[PointIndex + 1].MovePoint - FishPointList[PointIndex].MovePoint).normalized;
            MoveSpeed = FishPointList[PointIndex].MoveSpeed;
            _stopTime = FishPointList[PointIndex].StopTime;
            PointIndex++;
            // A huge starting distance stops Move from treating the first frame of the new segment
            // as having passed the waypoint.
            OldMagnitude = 900000000;
            // Real time is used, so the stop time counts regardless of Time.timeScale.
            start_move_time = Time.realtimeSinceStartup;
        }
        /// <summary>
        /// 获取角度
        /// </summary>
        public float GetFishRotateAngle(Vector3 moveDirection, Transform parentTrans)
        {
            // Vector3.Angle is unsigned (0 to 180), so the angle to the up axis supplies the sign.
            // Heading straight up gives 90 to right and 0 to up, returning -90; straight down
            // returns 90; straight right returns 0. The result becomes the X Euler angle, with Y
            // fixed at 90.
            float angleRight = Vector3.Angle(moveDirection, parentTrans.InverseTransformDirection(Vector3.right));
            float angleUp = Vector3.Angle(moveDirection, parentTrans.InverseTransformDirection(Vector3.up));
            if (angleUp < 90)
            {
                angleRight = -angleRight;
            }
            return angleRight;
        }


        public void MakeFishOnlyMove()
        {
            SetColliderEnable(false);
        }
        public bool IsDead
        {
            get { return _IsDead; }
            // Setting true turns off colliders and locking; setting false leaves them as they are.
            set
            {
                _IsDead = value;
                if (_IsDead)
                {
                    SetColliderEnable(false);
                    IsCanLock = false;
                }
            }
        }
        protected int GetHalfFishSize()
        {
            // Fish kinds are 1-based in the config table; integer division halves the width, so a
            // width of 101 gives 50.
            return GameManager.Instance.ConfigData.fishTypeBaseMul[FishData.btFishKind - 1].nFishWidth / 2;
        }
        /// <summary>
        /// 修改速度系数
        /// </summary>
        public void ChangeSpeedRate(float speedChangeRate)
        {
            _speedChangeRate = speedChangeRate;
        }
        /// <summary>
        /// 改变场景
        /// </summary>
        public void ChangeSceneHandler(bool isBoss)
        {
            // A boss scene change doubles the fish's speed while it fades out.
            if (isBoss)
            {
                _speedChangeRate = 2;
            }
            Tween_Alpha.enabled = true;
            // For kind group 98 the Sprite_Gamefish child fades as well.
            if (FishData.FishKindGroup2 == 98)
            {
                Transform partFish = transform.FindChild("Sprite_Gamefish");
                if (partFish != null)
                {
                    partFish.GetComponent<TweenAlpha>().Play();
                }
            }
            // Colliders go off at once, and FishManager is asked to remove the fish one second
            // later.
            MakeFishOnlyMove();
            Invoke("AppearAfterDestroy", 1f);
        }
        protected void AppearAfterDestroy()
        {
            FishManager.Instance.DestroyFish(this, 10f);
        }
        void Update()
        {
            if (!isReadyInYuZhen)
                return;
            if (_IsDead) return;
            if (gameObject)
            {
                // The layer is reset to Fish on every frame, undoing any change made elsewhere.
                gameObject.layer = LayerMask.NameToLayer("Fish");
            }
            Vector3 fish_Pos = GetFishLocalPosition();
            // A freeze applies only to fish whose FishStopID matches the global one; frozen fish
            // skip both the bounds checks and movement.
            if (GameUIManager.Instance.FishStopTime > 0 && FishStopID == GameUIManager.Instance.FishStopID)
            {
                return;
            }

            // The fish is lockable only while its centre is on screen; leaving the screen also
            // releases the player's lock on it.
            if (fish_Pos.x > GameManager.Instance.ResolutionWidthHalf || fish_Pos.x < -GameManager.Instance.ResolutionWidthHalf || fish_Pos.y > GameManager.Instance.ResolutionHeightHalf || fish_Pos.y < -GameManager.Instance.ResolutionHeightHalf)
            {
                if (this.Equals(GameUIManager.Instance.MyPlayerGroup.FollowTargetFish))
                {
                    GameUIManager.Instance.Send_LockFish(false, FishData.dwFishID);
                }
                IsCanLock = false;
            }
            else
            {
                IsCanLock = true;
            }
            // The removal bounds add half the fish width plus 40 units. With a half screen width
            // of 640 and a HalfFishSize of 50, the fish is removed once x passes 730, but only
            // after it has been seen.
            if (fish_Pos.x > GameManager.Instance.ResolutionWidthHalf + HalfFishSize + 40f || fish_Pos.x < -(GameManager.Instance.ResolutionWidthHalf + HalfFishSize + 40f) || fish_Pos.y > GameManager.Instance.ResolutionHeightHalf + HalfFishSize + 40f || fish_Pos.y < -(GameManager.Instance.ResolutionHeightHalf + HalfFishSize + 40f))
            {
                if (IsCanSeen)
                {
                    FishManager.Instance.DestroyFish(this, 0f);
                    return;
                }
            }
            else
            {
                if (!IsCanSeen)
                {
                    IsCanSeen = true;
                }
            }
            float move_time=Time.realtimeSinceStartup-start_move_time;
            // Movement waits until the segment's stop time has passed in real time.
            if (_stopTime > move_time)
            {
                return;
            }
            if (!IsCanMove)
                return;
            //开始移动
            Move();
        }
        protected virtual void Move()
        {
            //判断是否是该转弯的时候
            float newMagnitude = (MyTransform.localPosition - FishPointList[PointIndex].MovePoint).sqrMagnitude;
            // The fish has passed the waypoint once its distance starts to grow. At the last point
            // it keeps its heading, so it eventually leaves the screen and is removed.
            if (OldMagnitude - newMagnitude < 0.0f && PointIndex < FishPointList.Count - 1)
            {
                SetMoveData();
            }
            else
            {
                OldMagnitude = newMagnitude;
            }
            // The facing turns gradually toward the segment heading, blending by 4 × deltaTime per
            // frame. The fish moves along this blended facing, not the exact heading.
            Vector3 targetDirection = Vector3.Lerp(MyTransform.TransformDirection(Vector3.forward), MoveDirection, Time.deltaTime * 4f);
            // Only x and y are scaled by the UI speed factors; z is left as is.
            Vector3 speed = new Vector3(targetDirection.x * GameUIManager.Instance.Speed.x, targetDirection.y * GameUIManager.Instance.Speed.y, targetDirection.z);
            // For example, MoveSpeed 2 with _speedRate 360 and a rate of 1 covers roughly 720
            // units per second before the UI speed factors.
            MyTransform.localPosition += Time.deltaTime * MoveSpeed * speed * _speedRate * _speedChangeRate;
            float angle = GetFishRotateAngle(targetDirection, GameUIManager.Instance.Parent_FirstUI);
            MyTransform.localEulerAngles = new Vector3(angle, 90, 0);
        }
        /// <summary>
        /// Keeps the fish hidden and idle for waitTime seconds, then shows it and lets Update run
        /// again.
        /// </summary>
        public IEnumerator YuZhenStartWait(float waitTime)
        {
            YuZhenUnReady();
            yield return new WaitForSeconds(waitTime);
            YuZhenReady();
        }
        /// <summary>
        /// 待机状态的使用
        /// </summary>
        public void YuZhenUnReady()
        {
            UIRect uirect = this.GetComponentInChildren<UIRect>();
            if (uirect != null)
            {
                uirect.alpha = 0;
            }
            else
            {
                // With no UIRect the fish can't be faded, so it is moved far off to the side
                // instead.
                transform.localPosition = new Vector3(-2000, 0f, 500f);
            }
            isReadyInYuZhen = false;
        }
        /// <summary>
        /// 就绪状态的鱼
        /// </summary>
        public void YuZhenReady()
        {
            UIRect uirect = this.GetComponentInChildren<UIRect>();
            if (uirect != null)
            {
                uirect.alpha = 1;
            }
            else
            {
                // A fish that was moved aside is put back at its path start.
                transform.localPosition = FishPointList[0].MovePoint;
            }
            isReadyInYuZhen = true;
            // Restarts the sprite animation from its first frame.
            var anim = UISprite_Fish.gameObject.GetComponent<UISpriteAnimation>();
            if (anim)
            {
                anim.ResetToBeginning();
            }
        }
        public void PlayDeadAnimation()
        {
            // The dying fish is drawn above the other fish.
            SetFishDepth(2300);
            int fishKind = FishData.btFishKind;
            if (fishKind <= 19)
            {
                var animRoot = transform.GetChild(0);
                var anim = animRoot.GetComponent<UISpriteAnimation>();
                // Kinds 14 to 16 reuse dead animations 02 to 04, so 15 gives FishDead03; other
                // kinds up to 19 use their own number, so 7 gives FishDead07.
                anim.namePrefix = "FishDead" + ((fishKind >= 14 && fishKind <= 16) ? (fishKind - 12).ToString("00") : fishKind.ToString("00"));
                anim.framesPerSecond = DeadFramerate;
                anim.ResetToBeginning();
                // A fish parented under some other child of Parent_FirstUI is moved back under
                // Parent_Fish.
                if (this.transform.parent != GameUIManager.Instance.Parent_Fish && this.transform.parent && this.transform.parent.parent == GameUIManager.Instance.Parent_FirstUI)
                    this.transform.parent = GameUIManager.Instance.Parent_Fish;
            }
            else if(fishKind<=25)
            {
                //死亡分开的情况下的BOSS特效表现
                var animRoot = transform.GetChild(0);
                // Kinds 20 to 25 play clip 0 of their FishAnim instead; higher kinds only get the
                // depth change.
                var anim = animRoot.GetComponent<FishAnim>();
                anim.PlayAnim(0,false);
            }
            // The linked group fish dies together with this one, and then its own GroupFish in
            // turn.
            if (GroupFish)
            {
                GroupFish.PlayDeadAnimation();
            }
        }
        public void ShowGoldNum(long val, int fishId = -1, bool isChangeParent = false, bool isMine = false, int gunRate = 1000)
        {
            Transform GoldNumTransform = null;
            // A fishId of -1 means this fish's own kind picks the popup style.
            fishId = fishId == -1 ? FishData.btFishKind : fishId;
            // Popup style depends on fish kind: up to 13 a plain scaled label, 14 to 18 a counting
            // label with background, 19 a large label. For other kinds, including any passed in
            // fishId, no popup is spawned and the method returns.
            if (fishId <= 13)
            {
                GoldNumTransform = GamePoolManager.Instance.GoldNumSpawnPool.Spawn(GamePoolManager.Instance.Trans_MoneyNum);
                GoldNumTransform.GetComponent<UILabel>().text = GameBase.ParseValue(val, false);
                TweenScale transformTween = GoldNumTransform.GetComponent<TweenScale>();
                transformTween.ResetToBeginning();
                transformTween.enabled = true;
            }
            else if (fishId <= 18)
            {
                GoldNumTransform = GamePoolManager.Instance.GoldNumSpawnPool.Spawn(GamePoolManager.Instance.Trans_MoneyNum_Bg);
                LabelNumDynamicChange labelNum = GoldNumTransform.GetComponent<LabelNumDynamicChange>();
                // Counts the label up from 0 to val, passing the gun rate and whether the catch
                // belongs to the player.
                labelNum.Show(new long[2] { 0, val }, new long[1] { gunRate }, null, isMine);
            }
            else if (fishId <= 19)
            {
                GoldNumTransform = GamePoolManager.Instance.GoldNumSpawnPool.Spawn(GamePoolManager.Instance.Trans_MoneyNum_Big);
                GoldNumTransform.GetComponent<UILabel>().text = GameBase.ParseValue(val, false);
            }
            if (GoldNumTransform == null)
                return;
            GoldNumTransform.GetComponent<FishDeadGoldMoneyControl>().FishTrans = transform;
            if (isChangeParent)
            {
                // With isChangeParent the popup shares the fish's parent, so the fish's local x
                // and y used below match where the fish is.
                GoldNumTransform.parent = transform.parent;
            }
            GoldNumTransform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, -1000);
            GoldNumTransform.localScale = Vector3.one;
        }
        public TweenPosition AddTweenPosition(Vector3 targetPos, float duration, bool isPlayMusic = false)
        {
            // Each call adds a new tween component; the start point is the fish's position in
            // Parent_FirstUI space.
            TweenPosition tweenPosition = gameObject.AddComponent<TweenPosition>();
            tweenPosition.from = GetFishLocalPosition();
            tweenPosition.to = targetPos;
            tweenPosition.duration = duration;
            tweenPosition.method = UITweener.Method.EaseInOut;
            if (isPlayMusic)
            {
                // The score sound plays when the tween finishes.
                tweenPosition.SetOnFinished(AudioManager.Instance.PlayFishScoreGet);
            }
            return tweenPosition;
        }
        public TweenRotation AddTweenRotation()
        {
            TweenRotation tweenRotation = gameObject.AddComponent<TweenRotation>();
            // Spins a full turn about X every 1.5 s in a loop; Y stays at 90 to match the fish's
            // normal orientation.
            tweenRotation.from = new Vector3(0, 90, 0);
            tweenRotation.to = new Vector3(-360, 90, 0);
            tweenRotation.duration = 1.5f;
            tweenRotation.style = UITweener.Style.Loop;
            return tweenRotation;
        }
        public void DepthUpGun()
        {
            // Moves the fish under the game UI parent at depth 2000; switching the object off and
            // on re-runs OnDisable and OnEnable on its components after the parent change.
            transform.parent = GameUIManager.Instance.Parent_GameUI;
            gameObject.SetActive(false);
            gameObject.SetActive(true);
            SetFishDepth(2000);
        }
        public void DepthDownGun(int depth = 1000)
        {
            // Reverse of DepthUpGun: returns the fish under Parent_Fish at the given depth.
            transform.parent = GameUIManager.Instance.Parent_Fish;
            gameObject.SetActive(false);
            gameObject.SetActive(true);
            SetFishDepth(depth);
        }
        /// <summary>
        /// 暂停的时间
        /// </summary>
        public float StopTime { get { return _stopTime; } set { _stopTime = value; } }
        /// <summary>
        /// 重置当前的情况
        /// </summary>
        public void ResetCurMoveData()
        {
            // Steps back one point so SetMoveData rebuilds the current segment and restarts its
            // stop wait; InitMoveData must have run first, or the index goes negative.
            PointIndex--;
            SetMoveData();
        }


        /// <summary>
        /// 设定能否碰撞
        /// </summary>
        protected void SetColliderEnable(bool val)
        {
            // The array is null until Awake has run.
            if (boxColliderArray == null)

                return;

            int colliderNumArray = boxColliderArray.Length;
            for (int i = 0; i < colliderNumArray; i++)
            {
                boxColliderArray[i].enabled = val;
            }
        }
    }
}
