/*
 * Moves one fish along a path of points in the UI space of GameUIManager.Instance.Parent_FirstUI
 * and handles its on-screen, hit, lock and removal states. InitMoveData must run after
 * FishPointList and FishData are set and before Update moves the fish. Each frame, Update measures
 * the fish against the screen bounds, enables or disables hitting, and asks GameUIManager to
 * destroy the fish once it has been seen and has left the padded bounds. It then steers toward the
 * current target point. The other methods set sprite depth, scale, colour and shadow visibility.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using LitJson;
using UnityEngine;

namespace _201
{

    public class Fish : MonoBehaviour
    {
        /// <summary>
        /// 鱼移动点列表数据
        /// </summary>
        [HideInInspector]
        public List<FishPoint> FishPointList;
        /// <summary>
        /// 鱼信息
        /// </summary>
        [HideInInspector]
        public CMD_GM_S_FishTrajectory FishData;
        /// <summary>
        /// 鱼移动方向
        /// </summary>
        private Vector3 MoveDirection;
        /// <summary>
        /// 鱼移动速度
        /// </summary>
        private float MoveSpeed;
        /// <summary>
        /// 停留时间
        /// </summary>
        private float StopTime;
        /// <summary>
        /// 移动点索引
        /// </summary>
        private int PointIndex;

        /// <summary>
        /// 鱼的transform
        /// </summary>
        private Transform MyTransform;

        /// <summary>
        /// 是否能够移动  
        /// </summary>
        [HideInInspector]
        public bool IsCanMove;
        /// <summary>
        /// 是否显示在了屏幕中
        /// </summary>
        [HideInInspector]
        public bool IsCanSeen;
        /// <summary>
        /// 是否能够击中
        /// </summary>
        [HideInInspector]
        public bool IsCanHit;

        /// <summary>
        /// 播放背景金潮音效
        /// </summary>
        public bool ISPlayBgAuodio;


        /// <summary>
        /// 预制体生成的Fish编号，用于判断Fish是否重复
        /// </summary>
        [HideInInspector]
        public uint FishStopID;

        /// <summary>
        /// Backing field of IsDead; once true, Update stops after the fade countdown, so a dead
        /// fish no longer moves or checks bounds.
        /// </summary>
        private bool _IsDead;
        //是否已经播放海浪动画
        private bool WaveGo;

        /// <summary>
        /// 鱼身上的精灵组件
        /// </summary>
        public UISprite[] UISprite_Fishs;

        /// <summary>
        /// 头部的UISprite
        /// </summary>
        public UISprite UISprite_FishDead;

        /// <summary>
        /// 鱼头组件
        /// </summary>
        public GameObject MyChildObj;

        /// <summary>
        /// Written into the y and z scale by SetGroupFishScale; x stays 1.
        /// </summary>
        public float GroupFishScale = 1;

        public float TargetFishScale = 1;
        /// <summary>
        /// 鱼接近中部分的UISprite
        /// </summary>
        public UISprite[] UISprite_Shadows;

        /// <summary>
        /// 这个fish的组件部分，促进鱼的资源没上传之前先暂用这样的方式
        /// </summary>
        [HideInInspector]
        public GameObject GroupFish1;

        public GameObject[] GroupFish2s;

        public Transform Parent_GroupFish1;

        public Transform[] Parent_GroupFish2s;

        /// <summary>
        /// Squared distance to the current target point from the previous frame; when the new
        /// distance is larger, the fish is taken to have reached the point.
        /// </summary>
        private float OldMagnitude;

        public bool IsShake;

        /// <summary>
        /// Half of the configured fish width, used to widen the removal bounds so the fish is fully
        /// off screen before it is destroyed.
        /// </summary>
        private int HalfFishSize;

        /// <summary>
        /// Counted down in Update; when 0.15 s or less remain, the alpha tween is enabled once,
        /// guarded by WaveGo.
        /// </summary>
        [HideInInspector]
        public float DestroyFishTime;
        [HideInInspector]
        public byte GroupFishKind;

        private TweenAlpha Tween_Alpha;

        /// <summary>
        /// Set in InitMoveData only when IsSpecailFish returns true; Update then forces the z euler
        /// angle to zero after each rotation.
        /// </summary>
        private bool IsCannotDown;

        private void Awake()
        {
            // May be null; every use checks for null before enabling it.
            Tween_Alpha = GetComponent<TweenAlpha>();
        }

        /// <summary>
        /// 设置鱼的层级
        /// </summary>
        /// <param name="Layout"></param>
        public void SetFishLayer(int Layout)
        {
            // Puts the head sprite one level above all shadow sprites; MyChildObj must carry a
            // UISprite.
            MyChildObj.GetComponent<UISprite>().depth = Layout + 1;
            foreach (UISprite Sprite in UISprite_Shadows)
            {
                Sprite.depth = Layout;
            }
        }

        /// <summary>
        /// 鼠标按下移动到这个Fish上,可以进行准星的锁定
        /// </summary>
        /// <param name="isPress">Is press.</param>
        private void OnPress(bool isPress)
        {
            // A press on a hittable fish outside the Jiesuan state either requests a lock or, if
            // this fish is already the locked target, passes the press straight to IsPressMouse.
            // The else branch handles releases, and also presses while locking is disabled.
            if (GameUIManager.Instance.IsCanLockFish && isPress)
            {
                if (GameManager.Instance.CurrentGameState != GameState.GameState_Jiesuan && IsCanHit)
                {
                    if (this.Equals(GameUIManager.Instance.MyPlayerGroup.FollowTargetFish) == false)
                    {
                        // Started by name so that the release branch can stop it with
                        // StopCoroutine using the same string.
                        GameUIManager.Instance.Send_LockFish(true, FishData.dwFishID, this);
                        StartCoroutine("LockFishAndShoop");
                    }
                    else
                    {
                        if (GameUIManager.Instance.IsAutoShot == false)
                        {
                            GameUIManager.Instance.IsPressMouse = isPress;
                        }
                    }
                }
            }
            else
            {
                // Stopping the coroutine on release means a tap shorter than 0.2 s locks the fish
                // without setting IsPressMouse.
                StopCoroutine("LockFishAndShoop");
                if (GameUIManager.Instance.IsAutoShot == false)
                {
                    GameUIManager.Instance.IsPressMouse = isPress;
                }
            }
        }

        /// <summary>
        /// 协同程序的开启，方便发射子弹
        /// </summary>
        /// <returns></returns>
        private IEnumerator LockFishAndShoop()
        {
            yield return new WaitForSeconds(0.2f);
            if (GameUIManager.Instance.IsAutoShot == false)
            {
                GameUIManager.Instance.IsPressMouse = true;
            }
        }

        /// <summary>
        /// 初始化数据
        /// </summary>
        public void InitMoveData()
        {
            // Cached here; GetFishLocalPosition falls back to transform if it is called before
            // this.
            MyTransform = transform;
            PointIndex = 0;
            // Reads points 0 and 1 and leaves PointIndex at 1, so FishPointList needs at least two
            // points.
            SetMoveData();
            float angle = GetFishRotateAngle(MoveDirection, GameUIManager.Instance.Parent_FirstUI);
            MyTransform.localEulerAngles = new Vector3(angle, 90, 0);
            IsCanSeen = false;
            // Indexes the config with btFishKind - 1, so kinds start at 1.
            HalfFishSize = GetHalfFishSize();
            WaveGo = false;
            IsCanMove = true;
            // Stays false until Update finds the fish inside the screen bounds.
            IsCanHit = false;
            _IsDead = false;
            // Turns the collider back on after the IsDead setter turned it off.
            GetComponent<Collider>().enabled = true;

            if (IsSpecailFish(FishData.btFishKind))
            {
                IsCannotDown = true;
            }
        }

        /// <summary>
        /// The result comes from FishData.btFishKind, not from the argument; only kind 19 returns
        /// true.
        /// </summary>
        public bool IsSpecailFish(int fishKind)
        {
            if (FishData.btFishKind == 19)
            {
                return true;
            }
            return false;
        }


        public void SetFishDepth(int depth)
        {
            // Sprite i gets depth - i; for example, depth 10 with three sprites gives 10, 9, 8.
            // Only the first sprite skips the null check when Parent_GroupFish1 is set.
            for (byte i = 0; i < UISprite_Fishs.Length; i++)
            {
                if (i == 0 && Parent_GroupFish1 != null)
                {
                    UISprite_Fishs[i].depth = depth - i;
                }
                else if (UISprite_Fishs[i] != null)
                {
                    UISprite_Fishs[i].depth = depth - i;
                }
            }
            if (UISprite_FishDead != null)
            {
                UISprite_FishDead.depth = depth;
            }
            // Shadows sit below the body: with Parent_GroupFish1 set, depth 10 gives 8, 7, …;
            // otherwise 9, 8, ….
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

        public void ShowOrHideShadow(bool isShow)
        {
            for (byte i = 0; i < UISprite_Shadows.Length; i++)
            {
                UISprite_Shadows[i].gameObject.SetActive(isShow);
            }
        }

        /// <summary>
        /// 设置放大后Fish的大小显示
        /// </summary>
        public void SetGroupFishScale()
        {
            transform.localScale = new Vector3(1, GroupFishScale, GroupFishScale);
        }

        /// <summary>
        /// 设置目标点鱼的大小
        /// </summary>
        public void SetTargetFishScale()
        {
            transform.localScale = new Vector3(1, TargetFishScale, TargetFishScale);
        }

        /// <summary>
        /// 获取这个Fish相对于Canvans的坐标
        /// </summary>
        /// <returns></returns>
        public Vector3 GetFishLocalPosition()
        {
            if (MyTransform != null)
            {
                // Converts to Parent_FirstUI local space, the space in which Update compares
                // against half the resolution.
                return GameUIManager.Instance.Parent_FirstUI.InverseTransformPoint(MyTransform.position);
            }
            else
            {
                return GameUIManager.Instance.Parent_FirstUI.InverseTransformPoint(transform.position);
            }
        }

        /// <summary>
        /// 设置这个fish的颜色为红色
        /// </summary>
        public void SetRedFish()
        {
            UISprite_Fishs[0].color = new Color(255, 0, 0);
        }

        /// <summary>
        /// 设置移动的信息
        /// </summary>
        private void SetMoveData()
        {
            // Direction runs from the current point to the next one, while speed and stop time
            // come from the current point. For example, points (0,0) and (100,0) give direction
            // (1,0,0) and target index 1. The large OldMagnitude keeps the first distance check
            // after a switch from advancing again at once.
            MoveDirection = (FishPointList[PointIndex + 1].MovePoint - FishPointList[PointIndex].MovePoint).normalized;
            MoveSpeed = FishPointList[PointIndex].MoveSpeed;
            StopTime = FishPointList[PointIndex].StopTime;
            PointIndex = PointIndex + 1;
            OldMagnitude = 900000000;
        }

        /// <summary>
        /// 获取鱼的旋转角度
        /// </summary>
        /// <returns>The fish rotate angle.</returns>
        /// <param name="moveDirection">Move direction.这个是移动方向</param>
        /// <param name="parentTrans">Parent trans.父物体的transform</param>
        public float GetFishRotateAngle(Vector3 moveDirection, Transform parentTrans)
        {
            // Vector3.Angle returns 0 to 180 degrees, and the sign comes from the up axis.
            // Direction (0,1,0) gives angleX 90 and angleY 0, so the result is -90; (0,-1,0) gives
            // 90; (1,0,0) gives 0.
            float angleX = Vector3.Angle(moveDirection, parentTrans.InverseTransformDirection(Vector3.right));
            float angleY = Vector3.Angle(moveDirection, parentTrans.InverseTransformDirection(Vector3.up));
            if (angleY < 90)
            {
                angleX = -angleX;
            }
            return angleX;
        }

        /// <summary>
        /// 鱼死亡的过程
        /// </summary>
        public bool IsDead
        {
            get { return _IsDead; }

            set
            {
                _IsDead = value;
                // Turning off the collider and IsCanHit takes the fish out of press and hit
                // handling; setting the value to false re-enables neither.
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
        /// 获得鱼的高度的一半
        /// </summary>
        /// <returns>The half fish size.</returns>
        private int GetHalfFishSize()
        {
            // Integer division: a width of 151 gives 75.
            return GameManager.Instance.ConfigData.fishTypeBaseMul[FishData.btFishKind - 1].nFishWidth / 2;
        }

        void Update()
        {
            // Runs before the _IsDead check, so a dead fish still fades out.
            if (DestroyFishTime > 0)
            {
                DestroyFishTime -= Time.deltaTime;
                if (DestroyFishTime <= 0.15f && WaveGo == false)
                {
                    WaveGo = true;
                    if (Tween_Alpha != null)
                    {
                        Tween_Alpha.enabled = true;
                    }
                }
            }
            if (_IsDead)
            {
                return;
            }
            
            Vector3 fishPos = GetFishLocalPosition();
            if (GameManager.Instance.CurrentGameState == GameState.GameState_Jiesuan)
            {
                // In the Jiesuan state, once the fish's x reaches the water wave's x, it fades and
                // loses its collider, once only.
                if (fishPos.x >= GameUIManager.Instance.Trans_WaterWave.localPosition.x && WaveGo == false)
                {
                    if (Tween_Alpha != null)
                    {
                        Tween_Alpha.enabled = true;
                    }
                    GetComponent<Collider>().enabled = false;
                    WaveGo = true;
                }
            }
            // While a stop is active, the fish whose FishStopID matches freezes and skips both the
            // bounds checks and movement.
            if (GameUIManager.Instance.FishStopTime > 0 && FishStopID == GameUIManager.Instance.FishStopID)
            {
                return;
            }
            
            // Inner bounds are half the resolution; for example, a width of 1280 makes the fish
            // hittable while x lies within ±640. Leaving these bounds also releases the lock if
            // this fish is the locked target.
            if (fishPos.x > GameManager.Instance.ResolutionWidth / 2 || fishPos.x < -GameManager.Instance.ResolutionWidth / 2 ||
                fishPos.y > GameManager.Instance.ResolutionHeigth / 2 || fishPos.y < -GameManager.Instance.ResolutionHeigth / 2)
            {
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
            // Removal bounds add HalfFishSize + 40; with half width 640 and HalfFishSize 50,
            // removal happens beyond ±730. A fish is removed only after IsCanSeen is true, so fish
            // that spawn off screen survive until they enter. During Jiesuan, an unseen fish
            // outside these bounds stops updating.
            if (fishPos.x > GameManager.Instance.ResolutionWidth / 2 + HalfFishSize + 40 ||
                fishPos.x < -(GameManager.Instance.ResolutionWidth / 2 + HalfFishSize + 40) ||
                fishPos.y > GameManager.Instance.ResolutionHeigth / 2 + HalfFishSize + 40 ||
                fishPos.y < -(GameManager.Instance.ResolutionHeigth / 2 + HalfFishSize + 40)
                )
            {
                if (IsCanSeen)
                {
                    GameUIManager.Instance.DestroyFish(this, 0);
                    return;
                }
                else
                {
                    if (GameManager.Instance.CurrentGameState == GameState.GameState_Jiesuan)
                    {
                        return;
                    }
                }
            }
            else
            {
                if (IsCanSeen == false)
                {
                    IsCanSeen = true;
                }
            }

            // The current point's stop time must run out before any movement resumes.
            if (StopTime > 0)
            {
                StopTime -= Time.deltaTime;
            }
            else
            {
                if (!IsCanMove)
                {
                    return;
                }
                float Magnitude = (MyTransform.localPosition - FishPointList[PointIndex].MovePoint).sqrMagnitude;
                // Advances once the distance starts growing, and never past the last point; after
                // the last point the fish keeps its last direction until removal takes it.
                if ((OldMagnitude - Magnitude) < 0 && PointIndex < FishPointList.Count - 1)
                {
                    SetMoveData();
                }
                else
                {
                    OldMagnitude = (MyTransform.localPosition - FishPointList[PointIndex].MovePoint).sqrMagnitude;
                }
                // Blends the current facing toward MoveDirection by deltaTime * 4 each frame,
                // about 0.067 at 60 fps, so turns are gradual; the result is not normalized.
                Vector3 currentDirection = Vector3.Lerp(MyTransform.TransformDirection(Vector3.forward), MoveDirection, Time.deltaTime * 4);


                //解决鱼en动鱼的快慢要和屏幕的大小进行成比例
                Vector3 ScreenScale = new Vector3(Screen.width / 1440f, Screen.height / 900f, 0).normalized;
                // At 1440x900, normalizing gives (0.707, 0.707), so x is scaled by 1 and y by 1.1;
                // at 1920x1080, x is scaled by about 1.11.
                ScreenScale = new Vector3(ScreenScale.x / ScreenScale.y, 1.1f, 0);
                Vector3 tmp = new Vector3(currentDirection.x * ScreenScale.x, currentDirection.y * ScreenScale.y, currentDirection.z);
                MyTransform.Translate(Time.deltaTime * MoveSpeed * tmp, Space.World);

                // Facing follows the blended direction, not the target direction.
                float angle = GetFishRotateAngle(currentDirection, GameUIManager.Instance.Parent_FirstUI);
                MyTransform.localEulerAngles = new Vector3(angle, 90, 0);

                if (IsCannotDown)
                {
                    if (MyTransform.localEulerAngles.z != 0)
                    {
                        MyTransform.localEulerAngles = new Vector3(MyTransform.localEulerAngles.x, MyTransform.localEulerAngles.y, 0);
                    }
                }
            }
        }

        /// <summary>
        /// 播放这个fish 子对象fish的方法
        /// </summary>
        public void PlayHitColor(float time = 0.1f)
        {
            // Flashes the head sprite red, then tweens it back to white over 0.25 s with ease-out.
            MyChildObj.GetComponent<UISprite>().color = Color.red;
            TweenColor tweenColor = TweenColor.Begin(MyChildObj, 0.25f, Color.white);
            tweenColor.method = UITweener.Method.EaseOut;
        }
    }
}
