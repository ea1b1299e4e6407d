/*
 * Plays a pooled lightning sprite. StartEffect resets it, and it widens to the target width in
 * about 0.25 s. During the last 0.35 s of effectTime it shrinks in width and toward a height of
 * 10, then stops and returns to the thunder pool.
 */
using UnityEngine;
namespace _206
{
	public class EffectThunder : MonoBehaviour
	{
		private UISprite MyUISprite;        //自己所挂的UISprite
		private float ExitTime;            //整个动画消失的时间
		private int TargetWitdh;           //动画所要产生的最大长度
		private float ReduceWidthRate;      //动画缩减宽度的比例
		private float ReduceHeightRate;     //动画缩减高度的比例
		private float BeginReduceTime;      //开始缩减的时间
		private float AddWidthRate;        //增加长度的比例
		private int OldHeight;
		
		private bool HasReduce = false;    //是否开始缩减动画
		private bool IsFinish = false;     //是否生成最大的动画
		private bool BeginMove = false;   //开始播放动画
		void Awake()
		{
			MyUISprite = GetComponent<UISprite>();
			// Records the prefab height so each reuse can restore it after the shrink.
			OldHeight = MyUISprite.height;
		}
		
		void Update()
		{
			if (!BeginMove)
			{
				return;
			}
			
			//正在增加宽度
			if (!IsFinish)
			{
				if (MyUISprite.width < TargetWitdh)
				{
					// Each frame's step is truncated to an int. At 60 fps a 300 target grows at
					// 1200 px/s, which adds 20 per frame.
					MyUISprite.width += (int)(AddWidthRate * Time.deltaTime);
				}
				else
				{
					IsFinish = true;
					MyUISprite.width = TargetWitdh;
				}
			}
			
			//判断是否应该开始减退
			if(ExitTime>0)
			{
				ExitTime-=Time.deltaTime;
				// If effectTime is 0.35 or less, shrinking begins on the first frame.
				if (!HasReduce && ExitTime <= BeginReduceTime)
				{
					HasReduce = true;
					// The rates are captured once, so the remaining 0.35 s removes the current
					// width and all but 10 of the height; a width of 300 gives about 857 per
					// second.
					ReduceWidthRate = MyUISprite.width / BeginReduceTime;
					ReduceHeightRate = (MyUISprite.height - 10) / BeginReduceTime;        //闪电比较细，因此不能缩的更窄
				}
				if(ExitTime<=0)
				{
					BeginMove = false;
					GamePoolManager.Instance.ThunderSpawnPool.Despawn(transform);
					return;
				}
			}
			//开始缩短
			if (HasReduce)
			{
				MyUISprite.width -= (int)(Time.deltaTime * ReduceWidthRate);
				MyUISprite.height -= (int)(Time.deltaTime * ReduceHeightRate);
			}
		}
		
		/// <summary>
		/// 开启特效
		/// </summary>
		public void StartEffect(int widthDistance,float effectTime)
		{
			//初始化数值
			MyUISprite.width = 1;
			MyUISprite.height = OldHeight;
			ExitTime = effectTime;
			BeginReduceTime = 0.35f;
			HasReduce = false;
			TargetWitdh = widthDistance;
			IsFinish = false;
			BeginMove = true;
			// Width divided by 0.25 s, so growth takes about a quarter second whatever the
			// distance.
			AddWidthRate = TargetWitdh / 0.25f;
		}
	}
}
