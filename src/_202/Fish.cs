/*
 * Drives one fish along a list of waypoints, keeps its hittable and visible flags in step with the
 * screen bounds, and hands it to GameUIManager.DestroyFish once it has been on screen and leaves
 * again. FishPointList and FishData must be set before InitMoveData, which caches the transform,
 * aims the fish at the first segment and resets the flags read by Update, OnPress and Bullet's
 * homing. Each frame, Update counts down the death fade and checks the settlement and freeze
 * states. It then refreshes IsCanHit, turns the heading gradually toward the current segment, and
 * loads the next segment once the fish has passed its waypoint. Other methods set sprite depths,
 * scale, shadows and hit colour.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 鱼
/// </summary>
/// 
namespace _202
{

    public class Fish : MonoBehaviour
    {

        /// <summary>
        /// 一组鱼中的别的鱼参数
        /// </summary>
        [HideInInspector]
        public GameObject GroupFish1;

        /// <summary>
        /// 运动坐标点
        /// </summary>
        [HideInInspector]
        public List<FishPoint> FishPointList = null;

        /// <summary>
        /// 备份鱼的数据
        /// </summary>
        [HideInInspector]
        public CMD_GM_S_FishTrajectory FishData;

        /// <summary>
        /// 鱼的移动方向
        /// </summary>
        private Vector3 MoveDirection;

        /// <summary>
        /// 鱼移动速度
        /// </summary>
        private float MoveSpeed;

        /// <summary>
        /// 停止时间
        /// </summary>
        private float StopTime;

        /// <summary>
        /// 点数
        /// </summary>
        private int PointIndex;

        /// <summary>
        /// 鱼本身的Transform
        /// </summary>
        private Transform MyTransform;

        /// <summary>
        /// 鱼是否可以移动
        /// </summary>
        [HideInInspector]
        public bool IsCanMove = false;

        /// <summary>
        /// 鱼是否可见
        /// </summary>
        [HideInInspector]
        public bool IsCanSeen = false;

        /// <summary>
        /// 鱼是否可被击中
        /// </summary>
        [HideInInspector]
        public bool IsCanHit = false;

        /// <summary>
        /// 是否播放背景音乐
        /// </summary>
        public bool ISPlayBgAuodio;

        /// <summary>
        /// 定义一个变速可读写的变量保存要停止的路径点
        /// </summary>
        [HideInInspector]
        public uint FishStopID = 0;


        /// <summary>
        /// 鱼的精灵数组 鱼的层级整体伸到最前面控制
        /// </summary>
        public UISprite[] UISprite_Fishs;

        /// <summary>
        /// 鱼的影子数组
        /// </summary>
        public UISprite[] UISprite_Shadows;

        /// <summary>
        /// 鱼死亡标志
        /// </summary>
        private bool _IsDead = false;

        /// <summary>
        /// 死鱼的序列帧
        /// </summary>
        public UISprite UISprite_FishDead;

        /// <summary>
        /// 子节点的父物体
        /// </summary>
        public GameObject MyChildObj;

        /// <summary>
        /// Makes the alpha fade start only once, whether the death countdown or the settlement wave
        /// triggers it.
        /// </summary>
        private bool WaveGo = false;

        /// <summary>
        /// 一群鱼的父物体
        /// </summary>
        public Transform Parent_GroupFish1;

        /// <summary>
        /// 一个集群里的某些鱼的父物体
        /// </summary>
        public Transform[] Parent_GroupFish2s;

        /// <summary>
        /// 集群鱼的子鱼
        /// </summary>
        public GameObject[] GroupFish2s;

        /// <summary>
        /// 鱼的移动旧距离值
        /// </summary>
        float OldMagnitude;

        /// <summary>
        /// 是否惊吓
        /// </summary>
        public bool IsShake = false;

        /// <summary>
        /// 鱼背宽度一半
        /// </summary>
        private int HalfFishSize = 0;

        /// <summary>
        /// 集群鱼的大小
        /// </summary>
        public float GroupFishScale = 1.0f;
        /// <summary>
        /// 独立鱼的大小
        /// </summary>
        public float TargetFishScale = 1.0f;

        /// <summary>
        /// 死亡后延迟死亡时间
        /// </summary>
        [HideInInspector]
        public float DestroyFishTime = 0;

        /// <summary>
        /// 集群鱼的自身类型
        /// </summary>
        [HideInInspector]
        public byte GroupFishKind;

        /// <summary>
        /// 海浪的
        /// </summary>
        private TweenAlpha Tween_Alpha;

        /// <summary>
        /// 底部不能下沉
        /// </summary>
        private bool IsCannotDown = false;

        void Awake()
        {
            // May be null when the object has no TweenAlpha; the fade code checks for that.
            Tween_Alpha = GetComponent<TweenAlpha>();
        }

        /// <summary>
        /// 设置层级
        /// </summary>
        /// <param name="Layout"></param>
        public void SetFishLayer(int Layout)
        {
            // The main sprite is drawn one depth above every shadow; for Layout 10 it gets 11 and
            // all shadows get 10.
            MyChildObj.GetComponent<UISprite>().depth = Layout+1;
            for (int i = 0; i < UISprite_Shadows.Length; i++)
            {
                UISprite_Shadows[i].depth = Layout;
            }
        }
        /// <summary>
        /// 按下时
        /// </summary>
        /// <param name="isPress"></param>
        void OnPress(bool isPress)
        {
            //开启自动锁定
            if (GameUIManager.Instance.IsCanLockFish && isPress)
            {
                // In lock mode, a press on a hittable fish outside GameState_Jiesuan either locks
                // it or, if it is already the target, starts firing. A press that fails these
                // checks does nothing.
                if (GameManager.Instance.CurrentGameState != GameState.GameState_Jiesuan && IsCanHit)
                {
                    if (!this.Equals(GameUIManager.Instance.MyPlayerGroup.FollowTargetFish))
                    {
                        // Locking a new fish starts firing only after 0.2 s, through
                        // LockFishAndShoop. Releasing sooner reaches the else branch, which stops
                        // the coroutine, so a quick tap just switches the target.
                        GameUIManager.Instance.Send_LockFish(true, FishData.dwFishID, this);

                        StartCoroutine("LockFishAndShoop");
                        return;
                    }
                    else
                    {
                        // IsPressMouse is not written here while IsAutoShot is set.
                        if (!GameUIManager.Instance.IsAutoShot)
                        {
                            GameUIManager.Instance.IsPressMouse = isPress;
                        }
                    }
                }
            }
            else
            {
                // Releasing, or any press with locking off, cancels a pending delayed shot and
                // copies the press state into IsPressMouse. The name-based Start/StopCoroutine
                // pair must use the same string.
                StopCoroutine("LockFishAndShoop");

                if (!GameUIManager.Instance.IsAutoShot)
                {
                    GameUIManager.Instance.IsPressMouse = isPress;
                }
            }
        }

        /// <summary>
        /// 锁鱼并发射子弹
        /// </summary>
        /// <returns></returns>
        IEnumerator LockFishAndShoop()
        {
            yield return new WaitForSeconds(0.2f);

            if (!GameUIManager.Instance.IsAutoShot)
            {
                GameUIManager.Instance.IsPressMouse = true;
            }
        }

        /// <summary>
        /// 设置鱼来回移动数据
        /// </summary>
        public void InitMoveData()
        {
            // MyTransform is cached first because Update and GetFishLocalPosition use it.
            // PointIndex 0 makes SetMoveData aim from the first waypoint to the second.
            MyTransform = transform;
            PointIndex = 0;
            SetMoveData();
            // The fish is turned straight onto its first heading here instead of easing into it
            // with the lerp used in Update.
            float angle = GetFishRotateAngle(MoveDirection, GameUIManager.Instance.Parent_FirstUI);
            MyTransform.localEulerAngles = new Vector3(angle, 90, 0);
            // These resets prepare a reused fish. It stays unhittable until Update finds it inside
            // the screen, and the collider switched off at death is enabled again.
            IsCanSeen = false;
            HalfFishSize = GetHalfFishSize();
            WaveGo = false;
            IsCanMove = true;
            IsCanHit = false;
            _IsDead = false;
            GetComponent<Collider>().enabled = true;

            //拿到特殊的鱼防止底部下沉
            if (IsSpecailFish(FishData.btFishKind))
            {
                IsCannotDown = true;
            }
        }

        public bool IsSpecailFish(int fishKind)
        {
            return false;
        }

        /// <summary>
        /// 设置鱼的深度
        /// </summary>
        /// <param name="depth"></param>
        public void SetFishDepth(int depth)
        {
            // Sprite i gets depth - i, so later sprites sit behind earlier ones; only the first
            // sprite of a group fish skips the null check. For depth 50 with three sprites, they
            // get 50, 49 and 48.
            for (byte i = 0; i < UISprite_Fishs.Length; i++)
            {
                if (i == 0 && Parent_GroupFish1 != null)
                {
                    UISprite_Fishs[i].depth = depth - i;
                }
                else
                {
                    if (UISprite_Fishs[i] != null)
                    {
                        UISprite_Fishs[i].depth = depth - i;
                    }
                }
            }

            if (UISprite_FishDead != null)
            {
                UISprite_FishDead.depth = depth;
            }

            // Shadows go below the sprites, one step lower again for group fish. With depth 50 and
            // two shadows, a single fish has shadows at 49 and 48, while a group fish has them at
            // 48 and 47.
            for (byte i = 0; i < UISprite_Shadows.Length; i++)
            {
                if (Parent_GroupFish1 != null)
                {
                    UISprite_Shadows[i].depth = depth - i - 2;
                }
                else
                {
                    UISprite_Shadows[i].depth = depth - i - 1;
                }
            }
        }

        /// <summary>
        /// 设置鱼是否显示影子
        /// </summary>
        /// <param name="isShow"></param>
        public void ShowOrHideShadow(bool isShow)
        {
            for (byte i = 0; i < UISprite_Shadows.Length; i++)
            {
                UISprite_Shadows[i].gameObject.SetActive(isShow);
            }
        }

        /// <summary>
        /// 设置鱼缩放比例
        /// </summary>
        public void SetGroupFishScale()
        {
            transform.localScale = new Vector3(GroupFishScale, GroupFishScale, GroupFishScale);
        }

        /// <summary>
        /// 设置鱼的大小
        /// </summary>
        public void SetTargetFishScale()
        {
            // The x scale stays 1 and only y and z take TargetFishScale, unlike SetGroupFishScale,
            // which scales all three axes.
            transform.localScale = new Vector3(1, TargetFishScale, TargetFishScale);
        }

        /// <summary>
        /// 获取HUI界面的鱼的坐标
        /// </summary>
        /// <returns></returns>
        public Vector3 GetFishLocalPosition()
        {
            // Returns the position in Parent_FirstUI space, the frame used by the screen-bound
            // checks and by Bullet's homing. Before InitMoveData has cached MyTransform, it falls
            // back to transform.
            if (MyTransform != null)
            {
                return GameUIManager.Instance.Parent_FirstUI.InverseTransformPoint
                    (MyTransform.position);
            }
            return GameUIManager.Instance.Parent_FirstUI.InverseTransformPoint
                (transform.position);
        }

        /// <summary>
        /// 设置为红色
        /// </summary>
        public void SetRedFish()
        {
            UISprite_Fishs[0].color = new Color(255, 0, 0);
        }

        /// <summary>
        /// 计算鱼来回移动的位置
        /// </summary>
        private void SetMoveData()
        {
            // Needs a waypoint after PointIndex. With PointIndex 0 on a three-point list, this
            // aims from point 0 to point 1 with point 0's speed and pause, and leaves PointIndex
            // at 1, the waypoint being approached.
            MoveDirection = (FishPointList[PointIndex + 1].MovePoint - FishPointList[PointIndex].MovePoint).normalized;
            MoveSpeed = FishPointList[PointIndex].MoveSpeed;
            StopTime = FishPointList[PointIndex].StopTime;
            PointIndex = PointIndex + 1;
            // A huge starting value keeps the next Update from treating the new segment as already
            // passed.
            OldMagnitude = 900000000;
        }

        /// <summary>
        /// 通过坐标值反向求三角函数的度数 鱼
        /// </summary>
        /// <param name="moveDirection"></param>
        /// <param name="parentTrans"></param>
        /// <returns></returns>
        public float GetFishRotateAngle(Vector3 moveDirection, Transform parentTrans)
        {
            // Angle to the parent-local right axis, 0 to 180, made negative when the direction is
            // within 90 degrees of the parent-local up axis. With an unrotated parent, moving
            // straight up gives -90 and straight down gives 90.
            float angle1 = Vector3.Angle(moveDirection, parentTrans.InverseTransformDirection(Vector3.right));
            float angle2 = Vector3.Angle(moveDirection, parentTrans.InverseTransformDirection(Vector3.up));
            if (angle2 < 90)
            {
                angle1 = -angle1;
            }
            return angle1;
        }

        /// <summary>
        /// 鱼是否已死亡
        /// </summary>
        public bool IsDead
        {
            get
            {
                return _IsDead;
            }
            set
            {
                // Only setting true has side effects: the collider and IsCanHit are switched off,
                // so bullets stop triggering on the fish. Setting false restores just the flag,
                // and InitMoveData re-enables the collider.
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
        }

        /// <summary>
        /// 获取鱼背的宽度的一半
        /// </summary>
        /// <returns></returns>
        private int GetHalfFishSize()
        {
            // fishTypeBaseMul is indexed from 0 while btFishKind starts at 1. Integer division
            // rounds down, so a width of 201 gives 100.
            return GameManager.Instance.ConfigData.fishTypeBaseMul[FishData.btFishKind-1].nFishWidth / 2;
        }

        void Update()
        {

            // The death countdown runs even for dead fish, which return just below; when 0.15 s or
            // less remain, the alpha fade starts once.
            if (DestroyFishTime > 0)
            {
                DestroyFishTime -= Time.deltaTime;

                if (DestroyFishTime <= 0.15f )
                {
                    if (!WaveGo)
                    {
                        WaveGo = true;

                        if (Tween_Alpha != null)
                        {
                            Tween_Alpha.enabled = true;
                        }
                    }
                }
            }

            if (_IsDead)
            {
                return;
            }

            Vector3 Fishpos = GetFishLocalPosition();

            // During GameState_Jiesuan, a fish that has reached the water wave's x fades out and
            // stops taking hits.
            if (GameManager.Instance.CurrentGameState == GameState.GameState_Jiesuan)
            {
                if (Fishpos.x >= GameUIManager.Instance.Trans_WaterWave.localPosition.x  && !WaveGo )
                {
                    if (Tween_Alpha != null)
                    {
                        Tween_Alpha.enabled = true;
                    }

                    GetComponent<Collider>().enabled = false;
                    WaveGo = true;
                }
            }

            //定住的鱼不再移动
            if (GameUIManager.Instance.FishStopTime>0 && FishStopID == GameUIManager.Instance.FishStopID)
            {
                // A fish whose FishStopID matches the current freeze keeps still while
                // FishStopTime is positive, and its hit and visibility flags are not updated.
                return;
            }

            //可以开炮点限定
            if (Fishpos.x > GameManager.Instance.ResolutionWidth / 2 ||
                Fishpos.x < -GameManager.Instance.ResolutionWidth / 2 ||
                Fishpos.y > GameManager.Instance.ResolutionHeigth / 2 ||
                Fishpos.y < -GameManager.Instance.ResolutionHeigth / 2)
            {
                // Leaving the screen rectangle makes the fish unhittable. If it is the local
                // player's locked target, Send_LockFish(false, ...) releases the lock.
                if (this.Equals(GameUIManager.Instance.MyPlayerGroup.FollowTargetFish))
                {
                    GameUIManager.Instance.Send_LockFish(false, FishData.dwFishID, null);
                }
                IsCanHit = false;
            }
            else
            {
                IsCanHit = true;
            }

            //如果刚刚出去一点就销毁，否则走出去再放回来才算真正出去，就不销毁了
            if (Fishpos.x > GameManager.Instance.ResolutionWidth / 2 + HalfFishSize + 40||
                Fishpos.x < -(GameManager.Instance.ResolutionWidth / 2 + HalfFishSize+ 40) ||
                Fishpos.y > GameManager.Instance.ResolutionHeigth / 2 + HalfFishSize+ 40 ||
                Fishpos.y < -(GameManager.Instance.ResolutionHeigth / 2 + HalfFishSize + 40) )
            {
                // Destruction needs a margin of half the fish width plus 40 beyond the screen:
                // with width 1280 and HalfFishSize 100, the fish must pass x 780. It only applies
                // to fish that have been on screen, so fish spawned outside are kept until they
                // swim in.
                if (IsCanSeen)
                {
                    GameUIManager.Instance.DestroyFish(this);
                    return;
                }
                else
                {
                    // An unseen fish outside the screen during GameState_Jiesuan stops moving.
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
                    IsCanSeen = true;
                }
            }

            // Waypoint pause: StopTime comes from the segment's start point and holds the fish in
            // place until it runs out.
            if (StopTime > 0)
            {
                StopTime -= Time.deltaTime;
                return;
            }

            if (!IsCanMove)
                return;

            //直线走
            float Magnitude = (MyTransform.localPosition - FishPointList[PointIndex].MovePoint).sqrMagnitude;

            //如果变大，表述走到最近了
            if (OldMagnitude - Magnitude < 0 && PointIndex < FishPointList.Count - 1)
            {
                // A shrinking squared distance to the target waypoint means the fish is still
                // approaching. Once the distance grows, the waypoint has been passed and the next
                // segment is loaded. The PointIndex < Count - 1 check stops at the last waypoint,
                // after which the fish keeps its last heading.
                SetMoveData();
            }
            else
            {
                OldMagnitude = Magnitude;
            }

            //lerp 慢慢的改变方向
            Vector3 newDir = Vector3.Lerp(MyTransform.TransformDirection(Vector3.forward), MoveDirection, Time.deltaTime * 4);
            // The lerp factor deltaTime * 4 (about 0.067 at 60 fps) turns the fish gradually.
            // Blending two unit vectors gives a shorter vector while they differ, so the fish also
            // slows slightly in turns. GameUIManager.Speed then scales x and y separately.
            Vector3 newMoveDirection = new Vector3(newDir.x * GameUIManager.Instance.Speed.x,
                newDir.y * GameUIManager.Instance.Speed.y, newDir.z);

            MyTransform.Translate(Time.deltaTime * MoveSpeed * newMoveDirection, Space.World);

            // Rotation uses the unscaled newDir, so the Speed factors change the path but not the
            // facing.
            float angle = GetFishRotateAngle(newDir, GameUIManager.Instance.Parent_FirstUI);
            MyTransform.localEulerAngles = new Vector3(angle,90, 0);

            //底部不能下沉
            if (IsCannotDown )
            {
                // For fish flagged IsCannotDown, the z euler angle is forced back to 0, except for
                // kind 20.
                if (MyTransform.localEulerAngles.z != 0 && FishData.btFishKind != 20)
                {
                    MyTransform.localEulerAngles = new Vector3(MyTransform.localEulerAngles.x, MyTransform.localEulerAngles.y, 0);
                }
            }


        }

        /// <summary>
        /// 播放鱼被击中后颜色
        /// </summary>
        /// <param name="time"></param>
        public void PlayHitColor(float time = 0.1f)
        {
            // Tints the main sprite red at once and tweens it back to white over 0.25 s with
            // ease-out.
            MyChildObj.GetComponent<UISprite>().color = Color.red;

            TweenColor tweenc = TweenColor.Begin(MyChildObj, 0.25f, Color.white);
            tweenc.method = UITweener.Method.EaseOut;
        }
    }
}
