/*
 * Moves one fish sprite along a server-supplied path, tracks whether it is on screen and hittable,
 * and removes it once it has passed beyond the screen edge. FishData and FishPointList must be
 * assigned before InitMoveData runs. InitMoveData caches the transform and sets up the first path
 * segment, which Update needs before it can move anything. Each frame Update first checks the
 * screen bounds and the settlement fade, then advances along FishPointList by switching segments
 * whenever the distance to the current target starts growing. Group fish build non-moving child
 * copies whose TweenAlpha components are kept in Fish_sub, so the settlement fade can reach them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Security.Cryptography;
using JsonMapper = LitJson.JsonMapper;
using LuaFramework;

#region 
namespace _206
{
    /// <summary>
    /// One instance drives one fish object; group members created by CreateFish_sub carry this
    /// script too, but it is disabled on them.
    /// </summary>
    public class Fish : MonoBehaviour
    {
        #region 属性
        /// <summary>
        /// 鱼的轨迹
        /// </summary>
        [HideInInspector]
        public List<FishPoint> FishPointList;
        /// <summary>
        /// 鱼的数据
        /// </summary>
        [HideInInspector]
        public CMD_GM_S_FishTrajectory FishData;
        /// <summary>
        /// 移动方向
        /// </summary>
        private Vector3 MoveDirection;
        /// <summary>
        /// 移动速度
        /// </summary>
        private float MoveSpeed;
        /// <summary>
        /// 暂停时间
        /// </summary>
        private float StopTime;
        /// <summary>
        /// 移动点ID
        /// </summary>
        private int PointIndex;
        /// <summary>
        /// 鱼自身的Transform
        /// </summary>
        private Transform MyTransform;
        /// <summary>
        /// 能否移动
        /// </summary>
        [HideInInspector]
        public bool IsCanMove;
        /// <summary>
        /// 鱼已经进入屏幕标记
        /// </summary>
        [HideInInspector]
        public bool IsCanSeen;
        /// <summary>
        /// 能否被击中
        /// </summary>
        [HideInInspector]
        public bool IsCanHit;
        /// <summary>
        /// 是否播放背景音乐
        /// </summary>
        public bool ISPlayBgAuodio = false;
        /// <summary>
        /// 鱼停止移动ID
        /// </summary>
        [HideInInspector]
        public uint FishStopID;
        /// <summary>
        /// 鱼是否已死
        /// </summary>
        public bool _IsDead;
        /// <summary>
        /// 开始播放水波动画
        /// </summary>
        [HideInInspector]
        public bool WaveGo;
        /// <summary>
        /// 鱼图片
        /// </summary>
        public UISprite[] UISprite_Fishs;
        /// <summary>
        /// 影子图片
        /// </summary>
        public UISprite[] UISprite_Shadows;
        /// <summary>
        /// 鱼死亡图片
        /// </summary>
        public UISprite UISprite_FishDead;
        /// <summary>
        /// 子节点
        /// </summary>
        public GameObject MyChildObj;
        /// <summary>
        /// 组合鱼
        /// </summary>
        [HideInInspector]
        public GameObject GroupFish1;
        /// <summary>
        /// 组合鱼
        /// </summary>
        public GameObject[] GroupFish2s;
        /// <summary>
        /// 父节点
        /// </summary>
        public Transform Parent_GroupFish1;
        /// <summary>
        /// 父节点
        /// </summary>
        public Transform[] Parent_GroupFish2s;
        /// <summary>
        /// 两点间距离
        /// </summary>
        private float OldMagnitude;
        /// <summary>
        /// 组合鱼缩放大小
        /// </summary>
        public float GroupFishScale = 1f;
        /// <summary>
        /// Applied by SetTargetFishScale to the Y and Z scale only; X stays 1.
        /// </summary>
        public float TargetFishScale = 1f;
        /// <summary>
        /// 初始图片名称
        /// </summary>
        private string FirstSpritename = string.Empty;
        /// <summary>
        /// 是否转圈
        /// </summary>
        public bool IsShake;
        /// <summary>
        /// 鱼的一半大小
        /// </summary>
        private int HalfFishSize;
        /// <summary>
        /// 播放死亡动画时间
        /// </summary>
        [HideInInspector]
        public float DestroyFishTime;
        /// <summary>
        /// 组合鱼类型
        /// </summary>
        [HideInInspector]
        public byte GroupFishKind;
        /// <summary>
        /// TweenAlpha脚本
        /// </summary>
        [HideInInspector]
        public TweenAlpha Tween_Alpha;
        /// <summary>
        /// 不能超过水平面
        /// </summary>
        private bool IsCannotDown;
        /// <summary>
        /// Sampled in Update at the fraction of the current swim-animation cycle, then multiplied
        /// by 1.5 to give the speed factor sudu when IsSlect is set.
        /// </summary>
        public AnimationCurve jhjjj;
        #endregion

        #region 初始化数据
        /// <summary>
        /// UISprite_Fishs must hold at least one sprite, or indexing element 0 throws here.
        /// </summary>
        private void Awake()
        {
            Tween_Alpha = GetComponent<TweenAlpha>();
            FirstSpritename = UISprite_Fishs[0].spriteName;
        }
        #endregion

        /// <summary>
        /// When true, movement speed pulses with the sprite animation through the jhjjj curve
        /// instead of staying constant.
        /// </summary>
        public bool IsSlect = false;
        /// <summary>
        /// Speed multiplier. Update overwrites it every frame on the IsSlect path, and the other
        /// path never reads it.
        /// </summary>
        private float sudu;
        #region 播放逃跑动画
        /// <summary>
        /// 播放动画
        /// </summary>
        private void Start()
        {
            StartCoroutine(SetUISpriteAnimation());

            // Speed.x ends up as (W/1440)/(H/900), because normalizing keeps the ratio. For
            // 1920x1080 that is 1.333/1.2 ≈ 1.11, and for 1440x900 it is exactly 1. Y is fixed at
            // 1.1. Update multiplies each movement step by these factors.
            Speed = new Vector3((float)Screen.width / 1440, (float)Screen.height / 900, 0).normalized;
            Speed = new Vector3(Speed.x / Speed.y, 1.1f, 0);
        }
        /// <summary>
        /// 等待一帧开始播放
        /// </summary>
        IEnumerator SetUISpriteAnimation()
        {
            // Defers the lookup past Start, so a value of IsSlect assigned in the same frame as
            // instantiation is already in place.
            yield return new WaitForFixedUpdate();

            if (IsSlect)
            {
                fishswim = UISprite_Fishs[0].GetComponent<UISpriteAnimation>();
                fishswim_Shadows = UISprite_Fishs[0].GetComponent<UISpriteAnimation>();
                // Duration of one animation cycle in seconds. For example, 12 frames at 24 fps
                // gives 0.5 s, which Update uses to normalize its curve time.
                swimTimer = (float)fishswim.frames / fishswim.framesPerSecond;
            }
            else
            {
                // Neutral multiplier for fish that don't use the curve.
                sudu = 1f;
            }
        }

        public void SetFishLayer(int Layout)
        {
            // Draws the child sprite one depth step above the given layer.
            MyChildObj.GetComponent<UISprite>().depth = Layout + 1;
        }
        #endregion

        #region 创建组合鱼
        /// <summary>
        /// Rebuilds Fish_sub and creates 1, 3 or 4 child fish for type 20, 21 or 22. Any other
        /// value leaves GroupFish2s as it was and Fish_sub empty. Each child is placed on
        /// UISprite_Fishs[id], so the prefab needs that many sprite slots.
        /// </summary>
        public void SetFish_sanyuan(int GroupFishType,int depth)
        {
            Fish_sub = new List<TweenAlpha>();

            switch (GroupFishType)
            {
                case 20:
                    GroupFish2s = new GameObject[1];
                    CreateFish_sub(depth, FishData.FishKindGroup1, 0);
                    break;
                case 21:
                    GroupFish2s = new GameObject[3];
                    CreateFish_sub(depth, FishData.FishKindGroup1, 0);
                    CreateFish_sub(depth, FishData.FishKindGroup2, 1);
                    CreateFish_sub(depth, FishData.FishKindGroup3, 2);
                    break;
                case 22:
                    GroupFish2s = new GameObject[4];
                    CreateFish_sub(depth, FishData.FishKindGroup1, 0);
                    CreateFish_sub(depth, FishData.FishKindGroup2, 1);
                    CreateFish_sub(depth, FishData.FishKindGroup3, 2);
                    CreateFish_sub(depth, FishData.FishKindGroup4, 3);
                    break;
            }
        }

        /// <summary>
        /// Instantiates the prefab for FishID under Parent_GroupFish1 at the position of sprite
        /// slot id and records its TweenAlpha for the settlement fade. Any exception, such as an
        /// asset index out of range or a missing collider, is logged with the id, and the slot
        /// stays unfilled.
        /// </summary>
        private void CreateFish_sub(int depth, byte FishID, int id)
        {
            try
            {
                GameObject _child = Instantiate(GameUIManager.Instance.FishAssets[FishID]) as GameObject;
                _child.transform.parent = Parent_GroupFish1;
                _child.transform.position = UISprite_Fishs[id].transform.position;
                _child.transform.localEulerAngles = Vector3.zero;
                // Only the outer fish keeps an active collider, so presses and hits land on the
                // group as a whole.
                _child.GetComponent<Collider>().enabled = false;
                GroupFish2s[id] = _child;
                TweenAlpha tweenChidFish = _child.GetComponent<TweenAlpha>();
                // A TweenAlpha is added when the prefab lacks one, so Fish_sub always gets a
                // component to enable later.
                if (tweenChidFish == null)
                {
                    tweenChidFish = _child.AddComponent<TweenAlpha>();

                }
                Fish_sub.Add(tweenChidFish);

                Fish FishScript = _child.GetComponent<Fish>();
                if (FishScript)
                {
                    FishScript.SetFishDepth(depth);
                    FishScript.GroupFishKind = FishID;
                    // Kinds 8 and 9 get a looping sprite animation while they are part of a group.
                    if (FishID == 9 || FishID == 8)
                    {
                        FishScript.UISprite_Fishs[0].GetComponent<UISpriteAnimation>().loop = true;

                    }
                    FishScript.SetGroupFishScale();
                    // Disabling the child's Fish component stops its Update. The child never gets
                    // InitMoveData and simply rides along with its parent transform.
                    FishScript.enabled = false;
                }
            }
            catch
            {
                Debug.LogError("生成组合鱼出错！" + FishID);
            }
        }
        #endregion

        #region 选择定位
        /// <summary>
        /// Press handler. When locking is allowed, a press on a hittable fish outside settlement
        /// either locks this fish and starts firing after a delay, or, if it is already the target,
        /// passes the press straight through. A press that fails the inner check does nothing. A
        /// release, or any press while locking is off, cancels the pending delay and forwards the
        /// state unless auto-shoot is on.
        /// </summary>
        void OnPress(bool isPress)
        {
            if (GameUIManager.Instance.IsCanLockFish && isPress)
            {
                if (GameManager.Instance.CurrentGameState != GameState.GameState_Jiesuan && IsCanHit)
                {
                    if (!this.Equals(GameUIManager.Instance.MyPlayerGroup.FollowTargetFish))
                    {
                        GameUIManager.Instance.Send_LockFish(true, FishData.dwFishID,this);
                        // Started by name so the StopCoroutine call on release can cancel it by
                        // the same name.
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
            // Fires only if the press is still held 0.2 s after locking, because a release stops
            // this coroutine first.
            yield return new WaitForSeconds(0.2f);
            if (!GameUIManager.Instance.IsAutoShot)
            {
                GameUIManager.Instance.IsPressMouse = true;
            }
        }
        #endregion

        #region 初始化鱼的移动数据
        /// <summary>
        /// Needs at least two path points, because SetMoveData reads PointIndex+1. Exceptions are
        /// logged rather than thrown, which can leave the fish partly initialized.
        /// </summary>
        public void InitMoveData()
        {
            try
            {
                MyTransform = transform;
                PointIndex = 0;
                SetMoveData();
                float Rotate = GetFishRotateAngle(MoveDirection, GameUIManager.Instance.Parent_FirstUI);
                // The heading is carried in the X Euler angle, with Y fixed at 90; Update writes
                // the same form every frame.
                MyTransform.localEulerAngles = new Vector3(Rotate, 90, 0);
                HalfFishSize = GetHalfFishSize();
                WaveGo = false;
                IsCanMove = true;
                // Hitting stays disabled until Update finds the fish inside the screen bounds.
                IsCanHit = false;
                IsDead = false;
                IsCanSeen = false;
                // Only kinds up to 30 get their collider switched on here.
                if (FishData.btFishKind <= 30 && GetComponent<Collider>())
                {
                    GetComponent<Collider>().enabled = true;
                }
                // Marks the fish so Update keeps its rotation from flipping; see IsSpecailFish for
                // which kinds qualify.
                if (IsSpecailFish(FishData.btFishKind))
                {
                    IsCannotDown = true;
                }
            }
            catch (System.Exception e)
            {
                Debug.LogError(e.Message);
            }
        }
        #endregion

        /// <summary>
        /// The result depends on FishData.btFishKind rather than on the fishKind argument, and is
        /// true only for kind 24.
        /// </summary>
        public bool IsSpecailFish(int fishKind)
        {
            if (FishData.btFishKind == 24)
            {
                return true;
            }
            return false;
        }

        #region 设置层级
        /// <summary>
        /// 设置层级
        /// </summary>
        public void SetFishDepth(int depth)
        {
            // Each sprite i gets depth-i, so later sprites draw beneath earlier ones. For example,
            // depth 10 with three sprites gives 10, 9 and 8. Null entries are skipped, except for
            // slot 0 when Parent_GroupFish1 is set.
            for (byte i = 0; i < UISprite_Fishs.Length; i++)
            {
                if (i == 0 && Parent_GroupFish1 != null)
                {
                    UISprite_Fishs[i].depth = depth - i;
                }
                else
                    if (UISprite_Fishs[i] != null)
                    {
                        UISprite_Fishs[i].depth = depth - i;
                    }
            }
            // The death sprite shares the top depth with the first fish sprite.
            if (UISprite_FishDead != null)
            {
                UISprite_FishDead.depth = depth;
            }
        }
        /// <summary>
        /// Has no effect; callers can invoke it freely.
        /// </summary>
        public void ShowOrHideShadow(bool isShow)
        {
        }

        /// <summary>
        /// 设置组合鱼缩放大小
        /// </summary>
        public void SetGroupFishScale()
        {
            // Only Y and Z are scaled; X stays 1.
            transform.localScale = new Vector3(1, GroupFishScale, GroupFishScale);
        }

        /// <summary>
        /// 设置目标鱼缩放大小
        /// </summary>
        public void SetTargetFishScale()
        {
            transform.localScale = new Vector3(1, TargetFishScale, TargetFishScale);
        }
        #endregion

        #region 得到鱼的当前位置
        /// <summary>
        /// 得到鱼的当前位置
        /// </summary>
        public Vector3 GetFishLocalPosition()
        {
            // MyTransform is only cached by InitMoveData, so calls made before it fall back to
            // transform. Both branches return the position in Parent_FirstUI's local space.
            if (MyTransform != null)
            {
                return GameUIManager.Instance.Parent_FirstUI.InverseTransformPoint(MyTransform.position);
            }
            else
            {
                return GameUIManager.Instance.Parent_FirstUI.InverseTransformPoint(transform.position);
            }
        }
        #endregion

        #region 鱼的特效
        /// <summary>
        /// 宝石鱼被击中变为红色
        /// </summary>
        public void SetRedFish()
        {
            // Tints only the first sprite; the other sprites keep their colour.
            UISprite_Fishs[0].color = new Color(255, 0, 0);
        }
        #endregion

        #region 设置移动数据
        /// <summary>
        /// 设置移动数据
        /// </summary>
        private void SetMoveData()
        {
            // Takes direction, speed and pause time from point PointIndex and aims at the next
            // point, then advances PointIndex so that it names the target. For example, from (0,0)
            // to (100,0) the direction is (1,0,0) and PointIndex becomes 1.
            MoveDirection = (FishPointList[PointIndex + 1].MovePoint - FishPointList[PointIndex].MovePoint).normalized;
            MoveSpeed = FishPointList[PointIndex].MoveSpeed;
            StopTime = FishPointList[PointIndex].StopTime;
            PointIndex = PointIndex + 1;
            // The large sentinel makes Update's first distance comparison on a new segment always
            // count as approaching.
            OldMagnitude = 900000000f;
        }

        #endregion

        #region 获取鱼的旋转角度
        /// <summary>
        /// 获取鱼的旋转角度
        /// </summary>
        public float GetFishRotateAngle(Vector3 moveDirection, Transform parentTrans)
        {
            // Both reference axes are world right and up, converted into parentTrans's local
            // space. The unsigned angle to right (0 to 180) is negated when the direction lies
            // within 90° of up. Traced through the code: up gives -90, down gives 90, right gives
            // 0, and left gives 180, because its angle to up is exactly 90 and so is not below 90.
            float Forward = Vector3.Angle(moveDirection, parentTrans.InverseTransformDirection(Vector3.right));
            float Rotate = Vector3.Angle(moveDirection, parentTrans.InverseTransformDirection(Vector3.up));
            if (Rotate < 90)
            {
                Forward = -Forward;
            }
            return Forward;
        }
        #endregion

        #region 死亡状态
        /// <summary>
        /// 死亡状态
        /// </summary>
        public bool IsDead
        {
            // Setting true turns off the collider and hittability. Setting false only stores the
            // flag and does not re-enable either.
            get
            {
                return _IsDead;
            }
            set
            {
                // Errors raised while disabling the collider are logged, not thrown.
                try
                {
                    _IsDead = value;
                    if (_IsDead)
                    {
                        if (GetComponent<Collider>() == null)
                        {
                            Debug.LogError("  collider == null");
                        }
                        GetComponent<Collider>().enabled = false;
                        IsCanHit = false;
                    }
                }
                catch (Exception ex)
                {
                    Debug.LogError(ex.Message);
                }
            }
        }
        #endregion

        #region 获取一半鱼大小
        /// <summary>
        /// 获取一半鱼大小宽度
        /// </summary>
        private int GetHalfFishSize()
        {
            // Returns half the configured width, used as the extra off-screen margin in Update.
            // Kinds above 30 get 0. Kinds 20 and 30 use the entry for FishKindGroup1, and the
            // table is indexed kind-1. For example, a width of 180 gives 90.
            if (FishData.btFishKind > 30)
            {
                return 0;
            }
            if (FishData.btFishKind == 20 || FishData.btFishKind == 30)
            {
                return GameManager.Instance.ConfigData.fishTypeBaseMul[FishData.FishKindGroup1 - 1].nFishWidth / 2;
            }
            else
            {
                return GameManager.Instance.ConfigData.fishTypeBaseMul[FishData.btFishKind - 1].nFishWidth / 2;
            }
        }
        #endregion

        #region 当鱼死亡时,播放动画
        /// <summary>
        /// 当鱼死亡时,播放动画
        /// </summary>
        public IEnumerator DestryFish_PlayTween()
        {
            // The caller sets DestroyFishTime before starting this. When 0.15 s or less remains,
            // the root TweenAlpha is enabled once; WaveGo guards against repeats. Starting from
            // 1.0 s, the fade begins after about 0.85 s.
            while (DestroyFishTime > 0)
            {
                DestroyFishTime -= Time.deltaTime;
                if (DestroyFishTime <= 0.15f && !WaveGo)
                {
                    WaveGo = true;
                    if (Tween_Alpha != null)
                    {
                        Tween_Alpha.enabled = true;
                    }
                }
                yield return new WaitForSeconds(Time.deltaTime);
            }
        }
        #endregion
        /// <summary>
        /// 帧刷新
        /// </summary>
        private void Update()
        {
            // Dead fish skip bounds checks and movement; the death coroutine handles them.
            if (IsDead) return;

            #region  屏幕清理
            Vector3 localPosition_Fish = GetFishLocalPosition();
            // During settlement, once the fish's x reaches the water-wave x, everything attached
            // to it fades out once. WaveGo, which the death fade also uses, prevents the fade from
            // repeating.
            if (GameManager.Instance.CurrentGameState == GameState.GameState_Jiesuan)//结算阶段
            {
                if (localPosition_Fish.x >= GameUIManager.Instance.Trans_WaterWave.localPosition.x && !WaveGo)
                {
                    if (Fish_sub != null)
                    {
                        foreach (TweenAlpha tween in Fish_sub)
                        {
                            tween.enabled = true;
                        }
                    }

                    // Kind 24 hides its Label_Base outright, while kind 27 fades its label.
                    if (FishData.btFishKind == 24)
                    {
                        UILabel Label_Base = transform.Find("Label_Base").GetComponent<UILabel>();
                        Label_Base.gameObject.SetActive(false);
                    }
                    if (FishData.btFishKind == 27)
                    {
                        UILabel Label_Base = UISprite_Fishs[0].transform.Find("Label_Base").GetComponent<UILabel>();
                        if (Label_Base)
                        {
                            TweenAlpha ChidTweenFish = Label_Base.GetComponent<TweenAlpha>();

                            if (ChidTweenFish != null)
                            {
                                ChidTweenFish.enabled = true;
                            }
                            else
                            {
                                // A newly added tween fades alpha from 1 to 0 once, over 0.6 s.
                                ChidTweenFish = Label_Base.gameObject.AddComponent<TweenAlpha>();
                                ChidTweenFish.from = 1;
                                ChidTweenFish.to = 0;
                                ChidTweenFish.style = UITweener.Style.Once;
                                ChidTweenFish.duration = 0.6f;
                                ChidTweenFish.enabled = true;
                            }
                        }
                    }
                    // Only multi-sprite fish fade each sprite separately; single-sprite fish rely
                    // on Tween_Alpha on the root.
                    if (UISprite_Fishs.Length > 1)
                    {
                        foreach (UISprite src in UISprite_Fishs)
                        {
                            TweenAlpha ChidTweenFish = src.GetComponent<TweenAlpha>();

                            if (ChidTweenFish != null)
                            {
                                ChidTweenFish.enabled = true;
                            }
                            else
                            {
                                ChidTweenFish = src.gameObject.AddComponent<TweenAlpha>();
                                ChidTweenFish.from = 1;
                                ChidTweenFish.to = 0;
                                ChidTweenFish.style = UITweener.Style.Once;
                                ChidTweenFish.duration = 0.6f;
                                ChidTweenFish.enabled = true;
                            }
                        }
                    }
                    if (Tween_Alpha != null)
                    {
                        Tween_Alpha.enabled = true;
                    }
                    // The fading fish can no longer be pressed or hit.
                    GetComponent<Collider>().enabled = false;
                    WaveGo = true;
                }
            }

            //冰冻阶段不会移走
            if (GameUIManager.Instance.FishStopTime > 0 && FishStopID == GameUIManager.Instance.FishStopID)
            {
                // Frozen fish skip bounds handling and movement, so IsCanHit keeps its last value
                // while frozen.
                return;
            }

            //当鱼出屏幕时
            if (transform.localPosition.x > GameManager.Instance.ResolutionWidth / 2 || transform.localPosition.x < -GameManager.Instance.ResolutionWidth / 2
             || transform.localPosition.y > GameManager.Instance.ResolutionHeigth / 2 || transform.localPosition.y < -GameManager.Instance.ResolutionHeigth / 2)
            {
                // Leaving the screen releases this fish's lock if the local player is following
                // it.
                if (this.Equals(GameUIManager.Instance.MyPlayerGroup.FollowTargetFish))
                {
                    GameUIManager.Instance.Send_LockFish(false, FishData.dwFishID, null);

                }

                IsCanHit = false;
            }
            else//当鱼在屏幕上
            {
                //判断悟空是否出现
                if (FishData.btFishKind == 24 && ISPlayBgAuodio == true)
                {
                    // Clearing the flag makes each fish count toward WuKon_Num only once.
                    ISPlayBgAuodio = false;

                    //在屏幕中出现的鱼数量等于1
                    if (GameUIManager.Instance.WuKon_Num <= 0)
                    {
                        GameUIManager.Instance.WuKon_Num = 1;
                        // Only the first such fish on screen starts the background clip; later
                        // ones just increment the counter.
                        StartCoroutine(playerBgmuz());
                    }
                    else
                    {
                        //大于1 则在屏幕中数量+1
                        GameUIManager.Instance.WuKon_Num += 1;

                    }
                    Debug.LogWarning("悟空数量：" + GameUIManager.Instance.WuKon_Num);
                }

                // Re-enabled every frame the fish is within the half-resolution bounds of its
                // localPosition.
                IsCanHit = true;
            }

            //当鱼将要消失屏幕外
            if (transform.localPosition.x > GameManager.Instance.ResolutionWidth / 2 + HalfFishSize + 40 || transform.localPosition.x < -(GameManager.Instance.ResolutionWidth / 2 + HalfFishSize + 40)
             || transform.localPosition.y > GameManager.Instance.ResolutionHeigth / 2 + HalfFishSize + 40 || transform.localPosition.y < -(GameManager.Instance.ResolutionHeigth / 2 + HalfFishSize + 40))
            {
                // The outer margin is half the resolution plus HalfFishSize plus 40. At 1280 wide
                // with a half size of 90, that is 770. A fish that has been seen is destroyed here
                // unless it is kind 101. Fish still entering keep moving, except during
                // settlement, when they stop at this point.
                if (IsCanSeen && FishData.btFishKind != 101)
                {
                    GameUIManager.Instance.DestroyFish(this, 0f);
                    return;
                }
                else
                {
                    //结算时不会消失
                    if (GameManager.Instance.CurrentGameState == GameState.GameState_Jiesuan)
                    {
                        return;
                    }
                }
            }
            else
            {
                if (!IsCanSeen)
                {
                    // Set only once the fish is fully inside the margin, so fish spawned off
                    // screen aren't destroyed before they enter.
                    IsCanSeen = true;
                }
            }
            #endregion

            #region 移动
            if (StopTime > 0)
            {
                // The pause comes from the point just left and runs down before any movement.
                StopTime -= Time.deltaTime;
                return;
            }

            if (!IsCanMove)
            {
                return;
            }
            // Squared distance to the target point. A segment switch happens when it grows
            // compared with last frame, meaning the target was passed. For example, 400, 100, 25
            // keep going, then 64 triggers SetMoveData. At the last point no switch occurs, and
            // the fish keeps its final direction until the bounds check removes it.
            float magnitude = (MyTransform.localPosition - FishPointList[PointIndex].MovePoint).sqrMagnitude;
            if (OldMagnitude - magnitude < 0 && PointIndex < FishPointList.Count - 1)
            {
                SetMoveData();
            }
            else
            {
                OldMagnitude = magnitude;
            }

            //移动方向
            Vector3 TargetDirection;
            if (FishData.btFishKind == 101)
            {
                // Kind 101 snaps to the segment direction. Other kinds lerp toward it by
                // deltaTime*4, about 0.067 per frame at 60 fps. The lerped vector isn't
                // renormalized, so the fish moves slightly slower while turning.
                TargetDirection = MoveDirection;
            }
            else
            {
                TargetDirection = Vector3.Lerp(MyTransform.TransformDirection(Vector3.forward), MoveDirection, Time.deltaTime * 4.0f);
            }
            // Applies the per-axis factors from Start before moving.
            Vector3 v3d = new Vector3(TargetDirection.x * Speed.x, TargetDirection.y * Speed.y, TargetDirection.z);


            if (IsSlect && fishswim)
            {
                if (fishswim.isPlaying)
                {
                    timertimers = timertimers + Time.deltaTime;
                    sudu = jhjjj.Evaluate(timertimers / swimTimer) * 1.5f;
                    // Speed follows the curve at the fraction of the current animation cycle, with
                    // time accumulated in timertimers.
                    MyTransform.Translate(sudu * Time.deltaTime * MoveSpeed * v3d, Space.World);
                }
                else
                {
                    // When the animation stops, it is restarted and the curve time is reset; the
                    // fish doesn't move on that frame.
                    fishswim.Play();
                    timertimers = 0;
                }
            }
            else
            {
                MyTransform.Translate(Time.deltaTime * MoveSpeed * v3d, Space.World);
            }

            //设置移动角度
            float Rotate = GetFishRotateAngle(TargetDirection, GameUIManager.Instance.Parent_FirstUI);
            MyTransform.localEulerAngles = new Vector3(Rotate, 90, 0);

            //判断鱼是否需要翻转
            if (IsCannotDown)
            {
                // Unity may read back an equivalent Euler triple with a nonzero z. Zeroing z keeps
                // these fish from flipping upright to upside down.
                if (MyTransform.localEulerAngles.z != 0)
                {
                    MyTransform.localEulerAngles =new Vector3( MyTransform.localEulerAngles.x, MyTransform.localEulerAngles.y, 0);

                    if (FishData.btFishKind == 24)
                    {
                        UILabel Label_Base = transform.Find("Label_Base").GetComponent<UILabel>();
                        if (Label_Base)
                        {
                            // The label is counter-rotated by the fish's Y angle.
                            Label_Base.transform.localEulerAngles = new Vector3(0, -MyTransform.localEulerAngles.y, 0);
                        }
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// Stays null until SetFish_sanyuan runs; Update checks for null before using it.
        /// </summary>
        public System.Collections.Generic.List<TweenAlpha> Fish_sub;

        /// <summary>
        /// Per-axis movement factors set in Start.
        /// </summary>
        private Vector3 Speed;

        #region 悟空
        //播放背景音乐
        IEnumerator playerBgmuz()
        {
            // Loads the bundle, takes its first asset as the clip, plays it on the shared
            // background source, then unloads the bundle with false so the loaded clip stays
            // usable.
            WWW assets = new WWW(CommonManager.GetAssetBundleFilePath(GameResourceManager.GameId, true, "/Audio/BackGround/BOSS.u3d"));

            yield return assets;
            string[] bundelname = assets.assetBundle.GetAllAssetNames();
            AudioClip audioClip = assets.assetBundle.LoadAsset(bundelname[0]) as AudioClip;

            GameUIManager.Instance.Audio_GameBG.clip = audioClip;
            GameUIManager.Instance.Audio_GameBG.Play();
            assets.assetBundle.Unload(false);
            Debug.LogWarning("播放悟空出场声音");
        }
        #endregion
        #region 播放受击动画
        /// <summary>
        /// Length of one swim-animation cycle in seconds, set in SetUISpriteAnimation.
        /// </summary>
        private float swimTimer;
        /// <summary>
        /// Seconds elapsed in the current swim-animation cycle.
        /// </summary>
        private float timertimers;
        private UISpriteAnimation fishswim;
        private UISpriteAnimation fishswim_Shadows;
        /// <summary>
        /// Turns the child sprite red, then tweens it back to white over 0.25 s with ease-out.
        /// </summary>
        public void PlayHitColor(float time = 0.1f)
        {
            MyChildObj.GetComponent<UISprite>().color = Color.red;

            TweenColor _tween = TweenColor.Begin(MyChildObj, 0.25f, Color.white);
            _tween.method = UITweener.Method.EaseOut;
        }
        #endregion
    }
}
#endregion
