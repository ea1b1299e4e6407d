/*
 * Moves a UI fish along a list of trajectory points in the local space of the first UI parent, and
 * handles its locking, visibility, formation delay, death effects and gold-number popups.
 * InitMoveData must run after FishPointList and FishData are assigned: it aims the fish at point 1
 * through SetMoveData and resets its flags. Each Update then checks formation readiness, death,
 * the settlement wave and the global freeze, updates IsCanLock and IsCanSeen against the screen
 * bounds, waits out the current point's stop time and calls Move. Move advances to the next
 * segment once the fish passes its target point. PlayDeadAnimation recurses into GroupFishArray,
 * so group fish die together.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace _205
{
    public class Fish : MonoBehaviour
    {
        //运动轨迹数据
        [HideInInspector]
        public List<FishPoint> FishPointList;

        /// <summary>
        /// 协议配置数据
        /// </summary>
        [HideInInspector]
        public CMD_GM_S_FishTrajectory FishData;

        /// <summary>
        /// Unit direction of the current segment, from point PointIndex-1 to the target point
        /// PointIndex.
        /// </summary>
        protected Vector3 MoveDirection;
        protected float MoveSpeed;
        protected float _stopTime;
        /// <summary>
        /// Index of the point the fish is heading to. SetMoveData leaves it one past the segment's
        /// start point.
        /// </summary>
        protected int PointIndex;
        protected Transform MyTransform;

        [HideInInspector]
        public bool IsCanMove;
        [HideInInspector]
        public bool IsCanSeen;
        [HideInInspector]
        public bool IsCanLock;

        [HideInInspector]
        public uint FishStopID;

        protected bool _IsDead;
        protected bool WaveGo;

        /// <summary>
        /// 自身占用的有纹理的NGUI控件
        /// </summary>
        public UIWidget[] UISpriteFishArray;

        public float GroupFishScale = 1f;
        public float TargetFishScale = 1f;

        /// <summary>
        /// 父子鱼对象列表
        /// </summary>
        public Transform[] GroupFishParentArray;

        [HideInInspector]
        public Fish[] GroupFishArray;



        /// <summary>
        /// Squared distance to the target point on the previous frame. Move compares against it to
        /// detect when the fish has passed the point.
        /// </summary>
        protected float OldMagnitude;
        public bool IsShake;
        /// <summary>
        /// Half the configured fish width, added to the off-screen margin so large fish leave the
        /// screen fully before being destroyed.
        /// </summary>
        protected int HalfFishSize;
        protected TweenAlpha Tween_Alpha;

        // Collider.
        protected BoxCollider[] boxColliderArray;

        public bool IsHasDeadAnimation = true;

        // 此鱼是否在鱼阵.
        [HideInInspector]
        public bool isYuZhenYu = false;

        public UILabel UILbl_Num;

        /// <summary>
        /// Half the screen height, used as a movement multiplier so speeds scale with resolution.
        /// </summary>
        protected float _speedRate;

        /// <summary>
        /// Realtime at which the current segment began, used to hold the fish for its stop time.
        /// </summary>
        private float start_move_time;

        [HideInInspector]
        public bool isReadyInYuZhen = true;

        public int DeadFramerate = 18;

        /// <summary>
        /// Extra speed factor set by ChangeSpeedRate, or set to 2 for boss scene changes.
        /// </summary>
        protected float _speedChangeRate = 1f;

        private void Awake()
        {
            Tween_Alpha = GetComponent<TweenAlpha>();
            boxColliderArray = GetComponents<BoxCollider>();

            // GameManager.Instance must already exist when the fish wakes, because the speed
            // multiplier is read here once.
            _speedRate = GameManager.Instance.ResolutionHeightHalf;
        }

        /// <summary>
        /// NGUI press callback. A press on a lockable fish that is not already the player's target
        /// sends a lock request, and firing starts 0.2 s later. A press on the current target
        /// starts firing at once. A release, or any press while locking is unavailable, cancels the
        /// pending delayed fire and mirrors the press state, so a quick tap locks without shooting.
        /// </summary>
        private void OnPress(bool isPress)
        {
            if ((GameUIManager.Instance.IsCanLockFish) && isPress && GameUIManager.Instance.IsCanUseLockFish)
            {
                if (GameManager.Instance.CurrentGameState != GameState.GameState_Jiesuan && IsCanLock)
                {
                    if (!Equals(GameUIManager.Instance.MyPlayerGroup.FollowTargetFish))
                    {
                        GameUIManager.Instance.Send_LockFish(true, FishData.dwFishID, this);
                        // Started by name so the StopCoroutine call on release can cancel it.
                        StartCoroutine("LockFishAndShoop");
                    }
                    else
                    {
                        if (!GameUIManager.Instance.IsAutoShot)
                        {
                            GameUIManager.Instance.IsPressMouse = isPress;
                        }
                    }
                }
            }
            else
            {
                StopCoroutine("LockFishAndShoop");

                if (!GameUIManager.Instance.IsAutoShot)
                {
                    GameUIManager.Instance.IsPressMouse = isPress;
                }
            }
        }

        IEnumerator LockFishAndShoop()
        {
            yield return new WaitForSeconds(0.2f);

            if (!GameUIManager.Instance.IsAutoShot)
            {
                GameUIManager.Instance.IsPressMouse = true;
            }
        }

        //初始化鱼
        public void InitMoveData()
        {
            // Caches the transform before SetMoveData; SetMoveData moves PointIndex from 0 to 1.
            MyTransform = transform;
            PointIndex = 0;
            SetMoveData();

            float rAngle = GetFishRotateAngle(MoveDirection, GameUIManager.Instance.Parent_FirstUI);
            // Heading is expressed as an x rotation while y stays at 90, and Move uses the same
            // convention.
            MyTransform.localEulerAngles = new Vector3(rAngle, 90, 0);

            // The fish stays unseen until it first enters the extended screen area, so a fish
            // spawned off-screen is not destroyed at once.
            IsCanSeen = false;
            HalfFishSize = GetHalfFishSize();
            WaveGo = false;
            IsCanMove = true;
            // Locking is enabled by Update only once the fish is inside the visible rectangle.
            IsCanLock = false;
            _IsDead = false;
            SetColliderEnable(true);
        }

        //设置鱼的层级
        public void SetFishDepth(int depth)
        {
            // Every widget gets the same depth, and the lock-effect child sits one above it so it
            // draws on top.
            for (int i = 0, imax = UISpriteFishArray.Length; i < imax; ++i)
            {
                UISpriteFishArray[i].depth = depth;
            }

            UISprite us = GetComponent<UISprite>();

            if (us)
            {
                us.depth = depth;
            }

            Transform lockEffect = transform.Find("Sprite_Gamefish");

            if (lockEffect != null)
            {
                lockEffect.GetComponent<UISprite>().depth = depth + 1;
            }
        }


        /// <summary>
        /// 获取鱼的本地坐标
        /// </summary>
        /// <returns>The fish local position.</returns>
        public Vector3 GetFishLocalPosition()
        {
            // Falls back to transform when InitMoveData has not yet cached MyTransform.
            if (MyTransform != null)
            {
                return GameUIManager.Instance.Parent_FirstUI.InverseTransformPoint(MyTransform.position);
            }
            else
            {
                return GameUIManager.Instance.Parent_FirstUI.InverseTransformPoint(transform.position);
            }
        }

        //鱼开始运动前获取运动数据
        protected virtual void SetMoveData()
        {
            // Needs at least PointIndex+2 points. For example, with points (0,0) and (100,0) at
            // index 0, the direction becomes (1,0,0), speed and stop time come from point 0, and
            // the target becomes point 1.
            MoveDirection = (FishPointList[PointIndex + 1].MovePoint - FishPointList[PointIndex].MovePoint).normalized;
            MoveSpeed = FishPointList[PointIndex].MoveSpeed;
            _stopTime = FishPointList[PointIndex].StopTime;
            // Restarts the stop timer, so a stop time applies each time the fish reaches a new
            // point.
            start_move_time = Time.realtimeSinceStartup;

            PointIndex += 1;

            // A huge value makes the next distance comparison in Move look like approaching, so
            // the new segment is not skipped on its first frame.
            OldMagnitude = 900000000f;
        }

        /// <summary>
        /// 计算得到鱼需要旋转的角度
        /// </summary>
        /// <returns>The fish rotate angle.</returns>
        /// <param name="moveDirection">Move direction.</param>
        public float GetFishRotateAngle(Vector3 moveDirection, Transform parentTrans)
        {
            // Measures the unsigned angle to the parent's right axis, then negates it when the
            // direction leans toward the parent's up. A direction straight up gives 90 to right
            // and 0 to up, so the result is -90; straight down gives +90.
            float angle = Vector3.Angle(moveDirection, parentTrans.InverseTransformDirection(Vector3.right));
            float _angle = Vector3.Angle(moveDirection, parentTrans.InverseTransformDirection(Vector3.up));

            if (_angle < 90f)
            {
                angle = -angle;
            }

            return angle;
        }

        public void MakeFishOnlyMove()
        {
            SetColliderEnable(false);
        }
        //处理鱼死亡
        public bool IsDead
        {
            // Setting true turns off collisions and locking; setting false only clears the flag
            // and does not re-enable colliders.
            set
            {
                _IsDead = value;

                if (_IsDead)
                {
                    SetColliderEnable(false);
                    IsCanLock = false;
                }
            }
            get
            {
                return _IsDead;
            }
        }

        protected int GetHalfFishSize()
        {
            // btFishKind is treated as 1-based into fishTypeBaseMul. Integer division floors, so a
            // width of 201 gives 100.
            int fishWidth = GameManager.Instance.ConfigData.fishTypeBaseMul[FishData.btFishKind - 1].nFishWidth;
            int width = fishWidth / 2;

            return width;
        }
        //设置鱼的速度
        public void ChangeSpeedRate(float speedChangeRate)
        {
            _speedChangeRate = speedChangeRate;
        }

        public void ChangeSceneHandler(bool isBoss)
        {
            if (isBoss)
            {
                // Boss scene changes double the speed so the fish clear out faster during the
                // fade.
                _speedChangeRate = 2;
            }

            if (Tween_Alpha != null)
            {
                Tween_Alpha.enabled = true;
            }
            MakeFishOnlyMove();
            // Destruction is delayed by 1 s so the alpha tween can play first.
            Invoke("AppearAfterDestroy", 1.0f);
        }

        protected void AppearAfterDestroy()
        {
            FishManager.Instance.DestroyFish(this, 10);
        }

        private void Update()
        {
            // Fish held back in a formation neither move nor get bounds-checked until YuZhenReady.
            if (!isReadyInYuZhen) {
                return;
            }

            if (_IsDead)
            {
                return;
            }

            if (gameObject)
            {
                // The layer is forced every frame.
                gameObject.layer = LayerMask.NameToLayer("Fish");
            }

            Vector3 position = GetFishLocalPosition();

            // During settlement the fade-out is triggered once, guarded by WaveGo. After a fish
            // competition every fish fades at once; otherwise each fish fades only when its x
            // reaches the water wave's x, so the wave appears to sweep fish away.
            if (GameManager.Instance.CurrentGameState == GameState.GameState_Jiesuan && !WaveGo)
            {
                if (GameUIManager.Instance.ChangeSceneOverState == GameState.GameState_FishCompetition)
                {
                    if (Tween_Alpha != null)
                    {
                        Tween_Alpha.enabled = true;
                    }
                    GetComponent<Collider>().enabled = false;
                    WaveGo = true;
                    Invoke("AppearAfterDestroy", 0.7f);
                }
                else
                {
                    if (position.x >= GameUIManager.Instance.Trans_WaterWave.localPosition.x)
                    {
                        if (Tween_Alpha != null)
                        {
                            Tween_Alpha.enabled = true;
                        }
                        GetComponent<Collider>().enabled = false;
                        WaveGo = true;
                        Invoke("AppearAfterDestroy", 0.7f);

                        // For fish whose FishKindGroup2 equals 98, the lock-effect child fades
                        // along with the fish.
                        if (FishData.FishKindGroup2 == 98)
                        {
                            Transform lockEffect = transform.Find("Sprite_Gamefish");

                            if (lockEffect != null)
                            {
                                lockEffect.GetComponent<TweenAlpha>().Play();
                            }
                        }
                    }
                }
            }

            // While a freeze is active, fish carrying the matching stop ID skip all later steps,
            // including the bounds checks and stop timing.
            if (GameUIManager.Instance.FishStopTime > 0 && FishStopID == GameUIManager.Instance.FishStopID)
            {
                return;
            }

            // A fish can be locked only inside the visible half-resolution rectangle. Leaving it
            // while it is the player's target sends an unlock.
            if (position.x > GameManager.Instance.ResolutionWidthHalf ||
                position.x < -GameManager.Instance.ResolutionWidthHalf ||
               position.y > GameManager.Instance.ResolutionHeightHalf ||
               position.y < -GameManager.Instance.ResolutionHeightHalf)
            {
                if (Equals(GameUIManager.Instance.MyPlayerGroup.FollowTargetFish))
                {
                    GameUIManager.Instance.Send_LockFish(false, FishData.dwFishID, null);
                }

                IsCanLock = false;
            }
            else
            {
                IsCanLock = true;
            }

            // The destroy margin is half resolution plus half fish width plus 40. For example,
            // with a half width of 640 and HalfFishSize 100, the fish is removed beyond x = ±780,
            // but only after it has once been seen.
            if (position.x > GameManager.Instance.ResolutionWidthHalf + HalfFishSize + 40 ||
              position.x < -(GameManager.Instance.ResolutionWidthHalf + HalfFishSize + 40) ||
              position.y > GameManager.Instance.ResolutionHeightHalf + HalfFishSize + 40 ||
             position.y < -(GameManager.Instance.ResolutionHeightHalf + HalfFishSize + 40))
            {
                if (IsCanSeen)
                {
                    FishManager.Instance.DestroyFish(this, 0);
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

            // Uses realtime, so the stop hold ignores Time.timeScale.
            var st = Time.realtimeSinceStartup - start_move_time;

            if (_stopTime > st)
            {
                return;
            }

            if (!IsCanMove)
            {
                return;
            }

            Move();
        }
        //鱼移动(继承的类不要让这个函数末尾部分的移动代码过于冗长)
        protected virtual void Move()
        {
            // Once the squared distance starts growing the fish has passed its target, and it
            // moves on to the next segment if one remains. After the last point it keeps its final
            // direction until the off-screen check destroys it.
            float magnitude = (MyTransform.localPosition - FishPointList[PointIndex].MovePoint).sqrMagnitude;
            if (OldMagnitude - magnitude < 0 && PointIndex < FishPointList.Count - 1)
            {
                SetMoveData();
            }
            else
            {
                OldMagnitude = magnitude;
            }

            // Blends the current forward toward the segment direction by deltaTime*4 per frame
            // (about 0.067 at 60 fps), which smooths turns. The blend of two unit vectors can be
            // shorter than 1, so the fish briefly slows while turning.
            Vector3 moveDir = Vector3.Lerp(MyTransform.TransformDirection(Vector3.forward), MoveDirection, Time.deltaTime * 4);

            // Scales x and y separately by the UI speed factor; z is left unscaled.
            Vector3 finalMoveDir = new Vector3(moveDir.x * GameUIManager.Instance.Speed.x, moveDir.y * GameUIManager.Instance.Speed.y, moveDir.z);

            // Displacement is deltaTime × MoveSpeed × direction × half screen height × speed
            // factor. For example, 0.02 × 0.5 × 360 × 1 gives 3.6 units for a unit direction.
            MyTransform.localPosition += Time.deltaTime * MoveSpeed * finalMoveDir * _speedRate*_speedChangeRate;

            float fAngle = GetFishRotateAngle(moveDir, GameUIManager.Instance.Parent_FirstUI);
            MyTransform.localEulerAngles = new Vector3(fAngle, 90, 0);
        }

        /// <summary>
        /// Meant to be run with StartCoroutine. It hides the fish and blocks Update for waitTime,
        /// then shows it.
        /// </summary>
        public IEnumerator YuZhenStartWait(float waitTime) {
            YuZhenUnReady();
            yield return new WaitForSeconds(waitTime);
            YuZhenReady();
        }

        public void YuZhenUnReady() {
            // Hides by zeroing alpha when a UIRect exists in the children; otherwise the fish is
            // moved far off to the side.
            var uiRect = GetComponentInChildren<UIRect>();
            if(uiRect != null) {
                uiRect.alpha = 0f;
            }else {
                transform.localPosition = new Vector3(-2000f, 0f, 500f);
            }
            isReadyInYuZhen = false;
        }

        public void YuZhenReady() {
            var uiRect = GetComponentInChildren<UIRect>();
            if (uiRect != null) {
                uiRect.alpha = 1f;
            } else {
                // Without a UIRect the fish is put back at its first trajectory point, undoing the
                // off-screen move.
                transform.localPosition = FishPointList[0].MovePoint;
            }
            isReadyInYuZhen = true;

            // Reset animate.
            var array = UISpriteFishArray;
            // Restarts sprite animations so all formation fish animate in step after appearing.
            for (int i = 0, imax = array.Length; i < imax; ++i) {
                var anim = array[i].gameObject.GetComponent<UISpriteAnimation>();
                if (anim) {
                    anim.ResetToBeginning();
                }
            }
        }

        public void PlayDeadAnimation(int depth = 2300)
        {
            SetFishDepth(depth);

            int fishKind = FishData.btFishKind;

            // Death visuals apply only to kinds up to 25. Kind 21 spins and scales the body and
            // stops the sprite animation of children 0 and 1. Kind 23 stops the sprite animation
            // of children 0, 2 and 3 and starts their position tweens. Other kinds switch to a
            // dead sprite sequence, for example kind 7 gives the prefix "FishDead07".
            if (fishKind <= 25)
            {
                if (IsHasDeadAnimation)
                {
                    Transform uiFishChild = transform.GetChild(0);

                    if (fishKind == 21)
                    {
                        TweenRotation tr = GetComponent<TweenRotation>();
                        tr.enabled = true;

                        TweenScale ts = GetComponent<TweenScale>();
                        ts.enabled = true;

                        uiFishChild.GetComponent<FishSpriteAnimation>().enabled = false;
                        uiFishChild = transform.GetChild(1);
                        uiFishChild.GetComponent<FishSpriteAnimation>().enabled = false;
                    }
                    else if (fishKind == 23)
                    {
                        uiFishChild.GetComponent<FishSpriteAnimation>().enabled = false;
                        uiFishChild.GetComponent<TweenPosition>().enabled = true;

                        uiFishChild = transform.GetChild(2);
                        uiFishChild.GetComponent<FishSpriteAnimation>().enabled = false;
                        uiFishChild.GetComponent<TweenPosition>().enabled = true;

                        uiFishChild = transform.GetChild(3);
                        uiFishChild.GetComponent<FishSpriteAnimation>().enabled = false;
                        uiFishChild.GetComponent<TweenPosition>().enabled = true;
                    }
                    else
                    {
                        UISpriteAnimation uiFish = uiFishChild.GetComponent<UISpriteAnimation>();
                        uiFish.namePrefix = "FishDead" + fishKind.ToString("00");
                        uiFish.framesPerSecond = DeadFramerate;
                        uiFish.ResetToBeginning();
                    }
                }

                if (transform.parent != GameUIManager.Instance.Parent_Fish)
                {
                    if (transform.parent != null)
                    {
                        // Re-parents to the fish layer only when the current parent is a container
                        // directly under the first UI parent, such as a group-fish holder.
                        if (transform.parent.parent == GameUIManager.Instance.Parent_FirstUI)
                        {
                            transform.parent = GameUIManager.Instance.Parent_Fish;
                        }
                    }
                }
            }

            if (GroupFishArray != null && GroupFishArray.Length > 0)
            {
                for (int i = 0, imax = GroupFishArray.Length; i < imax; ++i)
                {
                    // Group members use depth 2500 so they draw above the main fish at the default
                    // 2300.
                    GroupFishArray[i].PlayDeadAnimation(2500);
                }
            }
        }

        public IEnumerator ShowGoldNumDelay(float delay, int totalMoney, int fishId = -1, bool isChangeParent = false, bool isMine = false, int gunRate = 1000) {
            yield return new WaitForSeconds(delay);
            ShowGoldNum(totalMoney, fishId, isChangeParent, isMine, gunRate);
        }

        public void ShowGoldNum(long totalMoney, int fishId = -1, bool isChangeParent = false, bool isMine = false, int gunRate = 1000)
        {
            // A fishId of -1 means the fish's own kind picks the popup size.
            fishId = fishId == -1 ? FishData.btFishKind : fishId;
            Transform fx = GamePoolManager.Instance.GoldNumSpawnPool.Spawn(GamePoolManager.Instance.Trans_MoneyNum);

            Vector3 tmpVec = GetFishLocalPosition();

            fx.localPosition = new Vector3(tmpVec.x, tmpVec.y, -1100);
            
            // Popup scale tiers are 0.45 for ids up to 6, 0.6 for 7–10, 0.8 for 11–14 and 1 above
            // that.
            if (fishId <= 6)
            {
                fx.localScale = Vector3.one * .45f;
            }
            else if (fishId <= 10)
            {
                fx.localScale = Vector3.one * .6f;
            }
            else if (fishId <= 14)
            {
                fx.localScale = Vector3.one * .8f;
            }else {
                fx.localScale = Vector3.one;
            }
            fx.GetChild(0).GetComponent<UILabel>().text = GameBase.ParseValue(totalMoney);
            fx.GetComponent<Animation>().PlayQueued(fx.GetComponent<Animation>().clip.name);

            // The popup returns to the pool after one play of its animation clip.
            GamePoolManager.Instance.GoldNumSpawnPool.Despawn(fx, fx.GetComponent<Animation>().clip.length);
        }

        public TweenPosition AddTweenPosition(Vector3 targetPos, float duration, bool isPlayMusic = false)
        {
            // Adds a new component on every call. The start value is the fish's position in
            // first-UI space.
            TweenPosition tp = gameObject.AddComponent<TweenPosition>();

            tp.from = GetFishLocalPosition();
            tp.to = targetPos;
            tp.duration = duration;
            tp.method = UITweener.Method.EaseInOut;

            return tp;
        }

        public TweenRotation AddTweenRotation()
        {
            TweenRotation tr = gameObject.AddComponent<TweenRotation>();

            // One full -360 turn on x every 1.5 s, looping, with y kept at 90 as in Move.
            tr.from = new Vector3(0, 90, 0);
            tr.to = new Vector3(-360, 90, 0);
            tr.duration = 1.5f;
            tr.style = UITweener.Style.Loop;

            return tr;
        }

        public void DepthUpGun()
        {
            transform.parent = GameUIManager.Instance.Parent_GameUI;
            // Toggling active re-runs enable logic under the new parent. It also stops any
            // coroutines running on this object, such as the delayed fire or formation wait.
            gameObject.SetActive(false);
            gameObject.SetActive(true);
            SetFishDepth(2000);
        }

        public void DepthDownGun(int depth = 1000)
        {
            transform.parent = GameUIManager.Instance.Parent_Fish;
            gameObject.SetActive(false);
            gameObject.SetActive(true);
            SetFishDepth(depth);
        }

        //鱼的停留时间
        public float StopTime
        {
            get
            {
                return _stopTime;
            }
            set
            {
                _stopTime = value;
            }
        }
        //闪光弹后需要重新获取运动数据（瞬间移动）
        public void ResetCurMoveData()
        {
            // Steps back so SetMoveData rebuilds the current segment, restarting its stop timer
            // and distance tracking after a jump.
            PointIndex -= 1;
            SetMoveData();
        }
        //设置碰撞检测
        protected void SetColliderEnable(bool val)
        {
            // Colliders are cached in Awake, so calls made before Awake do nothing.
            if (boxColliderArray == null)
            {
                return;
            }

            for (int i = 0, imax = boxColliderArray.Length; i < imax; ++i)
            {
                boxColliderArray[i].enabled = val;
            }
        }
        //修改父子鱼中的子鱼缩放值
        public void SetGroupFishScale()
        {
            // Only y and z are scaled; x stays 1.
            transform.localScale = new Vector3(1, GroupFishScale, GroupFishScale);
        }
        public void SetTargetFishScale()
        {
            transform.localScale = new Vector3(1, TargetFishScale, TargetFishScale);
        }
        //显示红鱼
        public void SetRedFish()
        {
            UISpriteFishArray[0].color = new Color(255f, 0f, 0f);
        }
        //设置鱼身上的数字
        public void SetLabelNumText(long num, int depth = -1)
        {
            if (UILbl_Num)
            {
                // A negative number clears the label, and a depth of -1 keeps the current depth.
                if (num >= 0)
                {
                    UILbl_Num.text = GameBase.ParseValue(num);
                }
                else
                {
                    UILbl_Num.text = string.Empty;
                }

                if (depth != -1)
                {
                    UILbl_Num.depth = depth;
                }
            }
        }

        //击之变红
        public void PlayHitColor(float time = 0.1f)
        {
            // Turns the first sprite red, then tweens it back to white over 0.25 s.
            UISpriteFishArray[0].gameObject.GetComponent<UISprite>().color = Color.red;
            TweenColor tc = TweenColor.Begin(UISpriteFishArray[0].gameObject, 0.25f, Color.white);
            tc.method = UITweener.Method.EaseOut;
        }
    }
}
