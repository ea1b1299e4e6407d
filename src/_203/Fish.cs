/*
 * Moves one fish along a list of waypoints, tracks whether it can be seen and hit, and handles
 * presses that lock onto it. InitMoveData must run after FishPointList and FishData are set,
 * because it caches the transform that Update uses and loads the first segment. Each frame, Update
 * fades the fish when its destroy timer or the water wave reaches it, then skips the rest while a
 * matching stop is active. Otherwise it updates IsCanHit and IsCanSeen from the screen bounds and
 * steers toward the current waypoint. Setting IsDead disables the collider and ends the bounds
 * checks and movement; Bullet reads IsDead, IsCanHit and GetFishLocalPosition.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace _203
{
    public class Fish : MonoBehaviour
    {
        /// <summary>
        /// 移动点列表
        /// </summary>
        [HideInInspector]
        public List<FishPoint> FishPointList;

        /// <summary>
        /// Supplies dwFishID for lock and hit messages, and btFishKind, which indexes the config
        /// table starting from 1.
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
        /// 停留的时间
        /// </summary>
        private float StopTime;

        /// <summary>
        /// 第几个点
        /// </summary>
        private int PointIndex;

        /// <summary>
        /// Set only in InitMoveData; GetFishLocalPosition falls back to transform while it is still
        /// null.
        /// </summary>
        private Transform MyTransform;

        [HideInInspector]
        public bool IsCanMove;

        /// <summary>
        /// 是否可以看到
        /// </summary>
        [HideInInspector]
        public bool IsCanSeen;

        /// <summary>
        /// 是否可打
        /// </summary>
        [HideInInspector]
        public bool IsCanHit;

        /// <summary>
        /// While GameUIManager.FishStopTime is positive and its FishStopID equals this value,
        /// Update returns before the bounds checks and movement, freezing the fish.
        /// </summary>
        [HideInInspector]
        public uint FishStopID;

        private bool _IsDead;

        /// <summary>
        /// Countdown that Update lowers each frame; the alpha tween starts once 0.15 seconds or
        /// less remain.
        /// </summary>
        [HideInInspector]
        public float DestroyFishTime;

        [HideInInspector]
        public byte GroupFishKind;

        /// <summary>
        /// Makes the alpha tween start at most once per InitMoveData, whether the destroy timer or
        /// the water wave triggers it.
        /// </summary>
        private bool WaveGo;
        
        /// <summary>
        /// 鱼的身体图
        /// </summary>
        public UISprite[] UISprite_Fishs;
        /// <summary>
        /// 鱼的阴影图，和身体图一一对应
        /// </summary>
        public UISprite[] UISprite_Shadows;
        public UISprite UISprite_FishDead;

        public bool ISPlayBgAuodio = false;

        [HideInInspector]
        public GameObject GroupFish1;

        public float GroupFishScale = 1f;

        public float TargetFishScale = 1f;

        /// <summary>
        /// 鱼参与播放动画的第一个子对象
        /// </summary>
        public GameObject MyChildObj;

        /// <summary>
        /// Squared distance to the current waypoint on the previous frame; a rise means the fish
        /// has passed the point. SetMoveData resets it to a huge value, so the first frame of a
        /// segment never counts as a pass.
        /// </summary>
        private float OldMagnitude;

        public bool IsShake;

        public GameObject[] GroupFish2s;

        public Transform Parent_GroupFish1;

        public Transform[] Parent_GroupFish2s;

        /// <summary>
        /// Half the configured width of this fish kind. It widens the off-screen margin, so a large
        /// fish is fully out of view before it is removed.
        /// </summary>
        private int HalfFishSize;

        private TweenAlpha Tween_Alpha;

        private bool IsCannotDown;

        void Awake()
        {
            Tween_Alpha = GetComponent<TweenAlpha>();
        }


        /// <summary>
        /// Places the body sprite one depth above all the shadows, which share the value Layout.
        /// </summary>
        public void SetFishLayer(int Layout)
        {
            MyChildObj.GetComponent<UISprite>().depth = Layout + 1;
            foreach (var a in UISprite_Shadows)
            {
                a.depth = Layout;
            }
        }

        /// <summary>
        /// A press on a hittable fish, while locking is allowed and the state is not
        /// GameState_Jiesuan, sends a lock request if this fish is not already the target. After
        /// 0.2 seconds it then starts firing through IsPressMouse, unless auto shot is on. Pressing
        /// the current target only forwards the press. A release, or a press while locking is off,
        /// cancels the pending coroutine and forwards the state.
        /// </summary>
        private void OnPress(bool isPress)
        {

            if (GameUIManager.Instance.IsCanLockFish && isPress)
            {
                if (GameManager.Instance.CurrentGameState != GameState.GameState_Jiesuan && IsCanHit)
                {
                    if (!this.Equals(GameUIManager.Instance.MyPlayerGroup.FollowTargetFish))//已经有锁定目标 或 目标不是自己
                    {
                        GameUIManager.Instance.Send_LockFish(true, FishData.dwFishID,this);
                        // Started by name so the else branch can cancel it by the same name if the
                        // press is released within 0.2 seconds.
                        StartCoroutine("LockFishAndShoop");

                    }
                    else
                    {
                        if (GameUIManager.Instance.IsAutoShot)
                        {
                        }
                        else
                        {
                            GameUIManager.Instance.IsPressMouse = isPress;
                        }
                    }
                }
            }
            else
            {
                StopCoroutine("LockFishAndShoop");
                if (GameUIManager.Instance.IsAutoShot)
                {
                }
                else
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


        public void InitMoveData()
        {

            MyTransform = transform;
            // PointIndex starts at 0 and SetMoveData advances it to 1, so the fish heads for the
            // second point; the list needs at least two points.
            PointIndex = 0;
            SetMoveData();
            // Faces the first segment at once instead of turning into it.
            float angle = GetFishRotateAngle(MoveDirection, GameUIManager.Instance.Parent_FirstUI);
            MyTransform.localEulerAngles = new Vector3(angle, 90, 0);
            IsCanSeen = false;
            HalfFishSize = GetHalfFishSize();
            WaveGo = false;
            IsCanMove = true;
            // Update sets IsCanHit once the fish is inside the screen rectangle.
            IsCanHit = false;
            // The IsDead setter acts only on true, so the collider is re-enabled explicitly on the
            // next line.
            IsDead = false;
            GetComponent<Collider>().enabled = true;

            if (IsSpecailFish(FishData.btFishKind))
                IsCannotDown = true;
        }

        public bool IsSpecailFish(int fishKind)
        {
            switch (fishKind)
            {
                default:
                    return false;
            }
        }

        /// <summary>
        /// 设置鱼的显示层级
        /// </summary>
        public void SetFishDepth(int depth)
        {
            // Each further body sprite goes one level lower; with depth 10 and three sprites they
            // get 10, 9 and 8. Null entries are skipped, except the first one when
            // Parent_GroupFish1 is set.
            for (byte i = 0; i < UISprite_Fishs.Length; i++)
            {
                if (i == 0 && Parent_GroupFish1 != null)
                {
                    UISprite_Fishs[i].depth = depth - i;
                }
                else
                {
                    if (UISprite_Fishs[i] != null)
                        UISprite_Fishs[i].depth = depth - i;
                }
            }

            if (UISprite_FishDead != null)
            {
                UISprite_FishDead.depth = depth;
            }

            // Shadows sit below their bodies: with depth 10, shadow i gets 9 - i, or 8 - i when
            // Parent_GroupFish1 is set.
            for (byte i = 0; i < UISprite_Shadows.Length; i++)
            {
                if (Parent_GroupFish1 != null)
                    UISprite_Shadows[i].depth = depth - i - 2;//因为Parent_GroupFish1比较特别，多了一层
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
        /// Both scale methods leave X at 1 and apply the factor to Y and Z.
        /// </summary>
        public void SetGroupFishScale()
        {
            transform.localScale = new Vector3(1, GroupFishScale, GroupFishScale);
        }

        public void SetTargetFishScale()
        {
            transform.localScale = new Vector3(1, TargetFishScale, TargetFishScale);
        }

        /// <summary>
        /// Gives the fish position in Parent_FirstUI's local space; Bullet uses it for homing and
        /// for the reported hit point.
        /// </summary>
        public Vector3 GetFishLocalPosition()
        {
            if (MyTransform != null)
                return GameUIManager.Instance.Parent_FirstUI.InverseTransformPoint(MyTransform.position);
            return GameUIManager.Instance.Parent_FirstUI.InverseTransformPoint(transform.position);
        }


        /// <summary>
        /// 设置鱼显示为红鱼
        /// </summary>
        public void SetRedFish()
        {
            UISprite_Fishs[0].color = new Color(255, 0f, 0f);
        }

        /// <summary>
        /// 设置下一段移动的方向、速度和停留时间
        /// </summary>
        private void SetMoveData()
        {
            // The direction runs from point PointIndex to the next one, and the speed and stop
            // time come from the starting point. Example: at index 0 the fish heads from point 0
            // toward point 1 at point 0's speed, and the index becomes 1.
            MoveDirection = (FishPointList[PointIndex + 1].MovePoint - FishPointList[PointIndex].MovePoint).normalized;
            MoveSpeed = FishPointList[PointIndex].MoveSpeed;
            StopTime = FishPointList[PointIndex].StopTime;
            PointIndex = PointIndex + 1;

            OldMagnitude = 900000000;
        }

        /// <summary>
        /// Vector3.Angle gives 0 to 180 without a sign, and the up axis supplies the sign. Example:
        /// a direction along the parent's up is 90 from right and 0 from up, so it returns -90;
        /// straight down returns +90.
        /// </summary>
        public float GetFishRotateAngle(Vector3 moveDirection, Transform parentTrans)
        {
            float Angle = Vector3.Angle(moveDirection, parentTrans.InverseTransformDirection(Vector3.right));

            float temp = Vector3.Angle(moveDirection, parentTrans.InverseTransformDirection(Vector3.up));

            if (temp < 90)
                Angle = -Angle;

            return Angle;
        }

        public bool IsDead
        {
            get { return _IsDead; }

            // Setting true disables the collider and IsCanHit, so bullets stop triggering on this
            // fish. Setting false only stores the flag, so the collider must be re-enabled
            // separately, as InitMoveData does.
            set
            {
                _IsDead = value;
                if (_IsDead)
                {
                    if (GetComponent<Collider>() == null)
                        Debug.LogError("  collider == null");
                    GetComponent<Collider>().enabled = false;
                    IsCanHit = false;//一点执行就不能碰撞了
                }

            }

        }

        int GetHalfFishSize()
        {
            // fishTypeBaseMul is indexed by btFishKind - 1, so kinds are numbered from 1; integer
            // division drops the half of an odd width.
            return GameManager.Instance.ConfigData.fishTypeBaseMul[FishData.btFishKind - 1].nFishWidth / 2;
        }

        void Update()
        {

            // This countdown runs before the IsDead check, so a dead fish still fades out.
            if (DestroyFishTime > 0)
            {
                DestroyFishTime -= Time.deltaTime;
                if (DestroyFishTime <= (0.15f))
                {
                    if (!WaveGo)
                    {
                        WaveGo = true;
                        if (Tween_Alpha != null)
                            Tween_Alpha.enabled = true;
                    }
                }
            }

            if (IsDead)
                return;

            Vector3 localpos = GetFishLocalPosition();

            // During GameState_Jiesuan, once the fish's x reaches the water wave's x, it fades and
            // stops colliding.
            if (GameManager.Instance.CurrentGameState == GameState.GameState_Jiesuan)
            {
                if (localpos.x >= GameUIManager.Instance.Trans_WaterWave.localPosition.x)
                {
                    if (WaveGo == false)
                    {
                        if (Tween_Alpha != null)
                            Tween_Alpha.enabled = true;
                        GetComponent<Collider>().enabled = false;
                        WaveGo = true;
                    }
                }
            }

            // A frozen fish skips the bounds checks, so its IsCanHit stays as it was.
            if (GameUIManager.Instance.FishStopTime > 0)
            {
                if (FishStopID == GameUIManager.Instance.FishStopID)
                    return;
            }

            //判断是否不可打也不可见
            if (MyTransform.localPosition.x > GameManager.Instance.ResolutionWidth / 2 ||
            MyTransform.localPosition.x < -GameManager.Instance.ResolutionWidth / 2 ||
            MyTransform.localPosition.y > GameManager.Instance.ResolutionHeigth / 2 ||
            MyTransform.localPosition.y < -GameManager.Instance.ResolutionHeigth / 2)
            {
                // Leaving the screen rectangle clears hittability and, if this is the player's
                // locked fish, sends an unlock.
                if (GameUIManager.Instance.MyPlayerGroup.FollowTargetFish != null)
                {
                    if (this.Equals(GameUIManager.Instance.MyPlayerGroup.FollowTargetFish))//当前已经锁定的鱼
                    {
                        GameUIManager.Instance.Send_LockFish(false,FishData.dwFishID,null);
                    }
                }
                IsCanHit = false;
            }
            else
            {
                IsCanHit = true;
            }

            //判断是否超出屏幕了
            if (MyTransform.localPosition.x > GameManager.Instance.ResolutionWidth / 2 + HalfFishSize + 40 ||
               MyTransform.localPosition.x < -(GameManager.Instance.ResolutionWidth / 2 + HalfFishSize + 40) ||
               MyTransform.localPosition.y > GameManager.Instance.ResolutionHeigth / 2 + HalfFishSize + 40 ||
               MyTransform.localPosition.y < -(GameManager.Instance.ResolutionHeigth / 2 + HalfFishSize + 40))
            {
                // Outside the wider margin, a fish is removed only if it has been on screen
                // before, so a fish still entering from off-screen keeps moving. Example: with
                // width 1280 and a half size of 100, the x limit is 640 + 100 + 40 = 780.
                if (IsCanSeen)
                {
                    GameUIManager.Instance.DestroyFish(this, 0);
                    return;
                }

                //如果是进入结算了则不处理
                if (GameManager.Instance.CurrentGameState == GameState.GameState_Jiesuan)
                    return;
            }
            else
            {
                if (!IsCanSeen)
                    IsCanSeen = true;
            }


            #region 鱼位置数据计算




            //计算出两个移动点，然后让其移动到另外一个点，在设置下一阶段的移动点

            //计算移动点时间
            if (StopTime > 0)
            {
                // The waypoint's stop time is used up before any movement, holding the fish in
                // place.
                StopTime -= Time.deltaTime;
                return;
            }

            if (!IsCanMove)
                return;

            //判断是否到了当前移动点
            float magnitude = (MyTransform.localPosition - FishPointList[PointIndex].MovePoint).sqrMagnitude;

            // A growing distance means the waypoint was passed, so the next segment is loaded. At
            // the last point the fish keeps its final direction and drifts on until it leaves the
            // margin.
            if (OldMagnitude - magnitude < 0 && PointIndex < FishPointList.Count - 1)
            {
                //设置下一帧的移动点
                SetMoveData();
            }
            else
            {
                OldMagnitude = magnitude;
            }
            //开始计算移动点和该方向
            Vector3 tempDir = Vector3.Lerp(MyTransform.TransformDirection(Vector3.forward), MoveDirection,
                Time.deltaTime * 4);

            // The heading is blended toward MoveDirection by deltaTime * 4, closing about 6.7% of
            // the gap per frame at 60 fps, so turns are gradual. It is then scaled per axis by
            // GameUIManager.Speed.
            Vector3 moveDir = new Vector3(tempDir.x * GameUIManager.Instance.Speed.x,
                tempDir.y * GameUIManager.Instance.Speed.y, tempDir.z);

            MyTransform.Translate(Time.deltaTime * MoveSpeed * moveDir, Space.World);

            // Rotation follows the blended heading, not MoveDirection, so the sprite turns along
            // with its path.
            float angle = GetFishRotateAngle(tempDir, GameUIManager.Instance.Parent_FirstUI);
            MyTransform.localEulerAngles = new Vector3(angle, 90, 0);

            // For fish flagged IsCannotDown, other than kind 20, any Z rotation is cleared.
            if (IsCannotDown)
                if (MyTransform.localEulerAngles.z != 0 && FishData.btFishKind!=20)
                    MyTransform.localEulerAngles = new Vector3(MyTransform.localEulerAngles.x, MyTransform.localEulerAngles.y,0);
            
#endregion

        }

        /// <summary>
        /// Flashes the body sprite red, then tweens it back to white over 0.25 seconds with
        /// ease-out.
        /// </summary>
        public void PlayHitColor(float time = 0.1f)
        {
            MyChildObj.GetComponent<UISprite>().color = Color.red;
            TweenColor tc = TweenColor.Begin(MyChildObj, 0.25f, Color.white);
            tc.method = UITweener.Method.EaseOut;
        }
    }
}
