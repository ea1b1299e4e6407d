/*
 * Drives one pooled bullet. InitData must be called after spawning to reset its state. Update then
 * either steers the bullet along the line from the gun's bullet origin toward a live target fish,
 * or flies it straight forward while bouncing off the screen edges. Hitting a fish plays the hit
 * tint and turns the bullet into a net effect. For the local player's bullet, or a robot bullet
 * this client reports, it also sends a shoot message carrying the fish position in screen
 * coordinates. A bullet that stays off-screen for 60 seconds is recycled without a hit.
 */
using UnityEngine;
namespace _206
{
	public class Bullet : MonoBehaviour
	{
		/// <summary>
		/// Speed in world units per second, used only for straight flight when no fish is tracked.
		/// </summary>
		private float BulletSpeed = 1.2f;            //子弹速度
		private Vector3 MoveDirection;
		private bool IsTwoBullet;     //是否双倍子弹
		private byte PowerFlag;       //仙女棒时子弹的颜色
		private Transform MyTransform;
		private bool IsMyBullet;   //是否自己的子弹
		private ushort BulletID;             //子弹ID
		private UIPlayerGroup PlayerGroup;   //玩家Group
		private float TempTime; //子弹自行飞行到移动到最左边之后，在下一个点之前有缝隙(在最左边时，会先到右侧，然后再移动一定距离）
		private Fish FollowTargetFish = null;   //追踪的鱼
		private float MaxDestroyTime = 0;   //子弹自行超出移动范围最大的消失时间，防止子弹过多
		private bool ControlValue = false;     //子弹开始追踪时候固定了的x坐标，为了防止鱼一直移动，导致出现打不到鱼的情况
		private Transform BeginPos;   //开始导弹的节点
		private bool HasHit = false;      //发送击中消息后将不再检测碰撞

		private bool IsCanMove; //子弹是否可以移动
		private bool IsJiQiRen;         //子弹是机器人的是发送的消息不一样
		private byte btProcUserChairID; //机器人ID
		private float wait_long;        //子弹移动的距离所占总距离的比例
		/// <summary>
		/// Every per-shot field is reset here because pooled bullets keep the values from their
		/// last flight. playerGroup must be non-null, since its bullet origin is read at once.
		/// </summary>
		public void InitData(Fish followTarget, UIPlayerGroup playerGroup,Vector3 beginPos, bool isMyBullet, ushort bulletID, byte powerFlag,bool isTwoBullet,bool JiQiRen,byte ChairID)
		{
			FollowTargetFish = followTarget;
			PlayerGroup = playerGroup;
			IsMyBullet = isMyBullet;
			BulletID = bulletID;
			PowerFlag = powerFlag;
			IsTwoBullet = isTwoBullet;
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
		
		void Awake()
		{
			// Caches the transform once, because Update reads it many times per frame.
			MyTransform = transform;
		}
		
		void Update()
		{
			if (!IsCanMove)
			{
				return;
			}
			
			//子弹或者鱼物理位置都应该用这个位置
			if (MaxDestroyTime < 60)
			{
				if (MyTransform.localPosition.x > GameManager.Instance.ResolutionWidth / 2 ||
				    MyTransform.localPosition.x < -GameManager.Instance.ResolutionWidth / 2 ||
				    MyTransform.localPosition.y > GameManager.Instance.ResolutionHeigth / 2 ||
				    MyTransform.localPosition.y < -GameManager.Instance.ResolutionHeigth / 2)
				{
					MaxDestroyTime += Time.deltaTime;
				}
				else
				{
					MaxDestroyTime = 0;
				}

				if (MaxDestroyTime >= 60)
				{
					DestroyBullet();
					return;
				}
			}
			
			//碰到X轴最大边界
			if (MyTransform.localPosition.x > GameManager.Instance.ResolutionWidth / 2 || MyTransform.localPosition.x < -GameManager.Instance.ResolutionWidth / 2)
			{
				//反射
				if (MyTransform.localPosition.x > GameManager.Instance.ResolutionWidth / 2)
				{
					MyTransform.localPosition = new Vector3(GameManager.Instance.ResolutionWidth / 2, MyTransform.localPosition.y, MyTransform.localPosition.z);
				}
				if (MyTransform.localPosition.x < -GameManager.Instance.ResolutionWidth / 2)
				{
					MyTransform.localPosition = new Vector3(-GameManager.Instance.ResolutionWidth / 2, MyTransform.localPosition.y, MyTransform.localPosition.z);
				}
				MyTransform.localEulerAngles = new Vector3(MyTransform.eulerAngles.x, -MyTransform.eulerAngles.y, 0);
			}
			
			//碰到Y轴最大边界
			if (MyTransform.localPosition.y > GameManager.Instance.ResolutionHeigth / 2 || MyTransform.localPosition.y < -GameManager.Instance.ResolutionHeigth / 2)
			{
				//反射
				if (MyTransform.localPosition.y > GameManager.Instance.ResolutionHeigth / 2)
				{
					MyTransform.localPosition = new Vector3(MyTransform.localPosition.x, GameManager.Instance.ResolutionHeigth / 2, MyTransform.localPosition.z);
				}
				if (MyTransform.localPosition.y < -GameManager.Instance.ResolutionHeigth / 2)
				{
					MyTransform.localPosition = new Vector3(MyTransform.localPosition.x, -GameManager.Instance.ResolutionHeigth / 2, MyTransform.localPosition.z);
				}
				MyTransform.localEulerAngles = new Vector3(-MyTransform.eulerAngles.x, MyTransform.eulerAngles.y, 0);
			}
			
			// Tracks only while the target is alive and hittable and the game is not in
			// settlement; otherwise the bullet keeps flying along its current facing.
			if (FollowTargetFish != null && !FollowTargetFish.IsDead && FollowTargetFish.IsCanHit&&GameManager.Instance.CurrentGameState != GameState.GameState_Jiesuan)
			{
				//在有鱼的情况下 Sin/Cos 拿到角度
				Vector3 fish_pos = FollowTargetFish.GetFishLocalPosition();
				// Converts the gun's bullet origin into the bullet pool's local space for the
				// direction and placement below.
				Vector3 parent_spos = GamePoolManager.Instance.BulletSpawnPool.transform.InverseTransformPoint(BeginPos.transform.position);
				Vector3 move_dir = (new Vector3(fish_pos.x, fish_pos.y,MyTransform.localPosition.z) - new Vector3(parent_spos.x, parent_spos.y,MyTransform.localPosition.z)).normalized;
				float angle2 = Vector3.Angle(move_dir,Vector3.right);
				float angle3 = Vector3.Angle(move_dir, Vector3.down);
				// angle2 is 0 to 180 degrees from the right axis and is negated when the direction
				// points upward. For example, straight up gives angle2 = 90 and angle3 = 180, so
				// the x angle is -90, and the forward axis (cos a, -sin a) becomes (0, 1).
				if(angle3>90)
				{
					angle2 = -angle2;
				}
				MyTransform.localEulerAngles = new Vector3(angle2, 90, 0);
				// Position is recomputed from the origin each frame rather than stepped. That
				// gives 250 × 1.2 = 300 units per second along the line to the fish's current
				// position, so the bullet re-aims as the fish moves; after 0.5 s it is 150 units
				// out.
				wait_long += Time.deltaTime *1.2f;
				MyTransform.transform.localPosition= new Vector3(parent_spos.x+250*move_dir.x*wait_long,parent_spos.y+250*move_dir.y*wait_long, MyTransform.localPosition.z);
				
			}
			else//没有鱼的情况下自行移动
			{
				// Moves along its own forward axis at BulletSpeed per second.
				MyTransform.Translate(transform.TransformDirection(Vector3.forward) * Time.deltaTime * BulletSpeed, Space.World);
			}
		}
		
		/// <summary>
		///通过Z轴用度计算法，得到最后旋转的角度 
		/// </summary>
		public float GetBulletRotateAngle(Vector3 moveDirection, Transform parentTrans)
		{
			// Returns the angle from the parent's right axis, negated when the direction is within
			// 90 degrees of the parent's up axis; for example, straight up gives -90.
			float angle_x = Vector3.Angle(moveDirection, parentTrans.InverseTransformDirection(Vector3.right));
			float angle_y = Vector3.Angle(moveDirection, parentTrans.InverseTransformDirection(Vector3.up));
			
			if (angle_y < 90)
			{
				angle_x = -angle_x;
			}
			return angle_x;
		}
		
		void OnTriggerEnter(Collider other)
		{
			// HasHit stops a second collision from being counted once the first has been handled.
			if (HasHit||GameManager.Instance.CurrentGameState==GameState.GameState_Jiesuan)
			{
				return;
			}


			if (other.gameObject.layer == LayerMask.NameToLayer("Fish"))
			{
				Fish fish = other.gameObject.GetComponent<Fish>();
				// A tracking bullet passes through other fish while its target is still alive and
				// hittable. Once the target dies or becomes unhittable, any fish can be hit.
				if (FollowTargetFish != null && !FollowTargetFish.Equals(fish) && FollowTargetFish.IsCanHit && !FollowTargetFish.IsDead)
				{
					return;
				}
				// Set before DestroyBullet, so a trigger that arrives while the bullet is being
				// recycled is ignored.
				HasHit = true;
				fish.PlayHitColor(0.1f);         //播放击中变色特效
				DestroyBullet();
				Vector3 fish_pos = fish.GetFishLocalPosition();
				float fish_pos_x = fish_pos.x;
				float fish_pos_y = fish_pos.y;
				if (IsMyBullet)
				{
					//击中鱼,发送数据到服务器
					GameManager.Instance.RealPointToScreenPoint(ref fish_pos_x, ref fish_pos_y);
					CMD_GM_C_ShootFish shootFish;
					shootFish = new CMD_GM_C_ShootFish();
					shootFish.dwBulletID = BulletID;
					shootFish.dwFishID = fish.FishData.dwFishID;
					shootFish.nCaptureNetX = (short)fish_pos_x;
					shootFish.nCaptureNetY = (short)fish_pos_y;
					GameManager.Instance.SendGameData<CMD_GM_C_ShootFish>(shootFish,2000180,(int)ASS_GAME_TYPE.GM_SUB_C_SHOOT_FISH);
				}
				else if (GameUIManager.Instance.MyPlayerGroup.Direction == GameManager.Instance.GetFishPlayerDirection(PlayerGroup.HelJiQiRen_ID) && IsJiQiRen)
				{
					GameManager.Instance.RealPointToScreenPoint(ref fish_pos_x, ref fish_pos_y);
					CMD_GM_C_AndroidHitFish shootFish;
					shootFish = new CMD_GM_C_AndroidHitFish();
					shootFish.btRobotChairID = btProcUserChairID;
					shootFish.dwBulletID = BulletID;
					shootFish.dwFishID = fish.FishData.dwFishID;
					shootFish.nCaptureNetX = (short)fish_pos_x;
					shootFish.nCaptureNetY = (short)fish_pos_y;
					GameManager.Instance.SendGameData<CMD_GM_C_AndroidHitFish>(shootFish,2000180,(int)ASS_GAME_TYPE.GM_SUB_C_ANDROID_HIT_FISH);
				}
			}
		}
		
		
		
		/// <summary>
		///子弹对象池回收 
		/// </summary>
		public void DestroyBullet()
		{
			Transform net;
			//创建子弹爆炸效果
			if (IsTwoBullet)
			{
				// The net prefab depends on the double flag and on PowerFlag: 1 gives blue, 2
				// gives red, and any other value the plain net.
				if (PowerFlag == 1)
				{
					 net = GamePoolManager.Instance.NetSpawnPool.Spawn(GamePoolManager.Instance.Trans_NetBlue_2);
				}
				else if (PowerFlag == 2)
				{
					  net = GamePoolManager.Instance.NetSpawnPool.Spawn(GamePoolManager.Instance.Trans_NetRed_2);
				}
				else
				{
					  net = GamePoolManager.Instance.NetSpawnPool.Spawn(GamePoolManager.Instance.Trans_Net_2);
				}
			}
			else
			{
				if (PowerFlag == 1)
				{
					   net = GamePoolManager.Instance.NetSpawnPool.Spawn(GamePoolManager.Instance.Trans_NetBlue_3);
				}
				else if (PowerFlag == 2)
				{
					   net = GamePoolManager.Instance.NetSpawnPool.Spawn(GamePoolManager.Instance.Trans_NetRed_3);
				}
				else
				{
					   net = GamePoolManager.Instance.NetSpawnPool.Spawn(GamePoolManager.Instance.Trans_Net_3);
				}
			}
			
			net.localPosition = transform.localPosition;
			net.localScale = Vector3.one;
			
			net.GetComponent<UINet>().PlayAni();
			// Stops Update before the bullet returns to the pool.
			IsCanMove = false;
			// Removes the bullet from its owner's registry so the id no longer maps to a recycled
			// object.
			if (PlayerGroup.DicBullets.ContainsKey(BulletID))
			{
				PlayerGroup.DicBullets.Remove(BulletID);
			}
			// The net returns to its pool 0.75 s later, after its animation plays; the bullet
			// returns immediately.
			GamePoolManager.Instance.NetSpawnPool.Despawn(net,0.75f);
			GamePoolManager.Instance.BulletSpawnPool.Despawn(transform);
		}
	}
}
