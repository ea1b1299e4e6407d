/*
 * Animates a pooled lightning sprite. StartEffect resets it to width 1 and its original height.
 * Update then widens it to the target in about 0.25 s, shrinks it during the last 0.35 s of the
 * effect time, and despawns it when the time runs out.
 */
using UnityEngine;

namespace _201 {
	public class EffectThunder : MonoBehaviour {

		float ExitTime;
		float ReduceWidthRate;
		float ReduceHeightRate;
		float BeginReduceTime;
		float AddWidthRate;

		int OldHeight;
		bool HasReduce = false;
		bool IsFinish = false;
        bool BeginMove = false;
		UISprite MyUISprite;
		int TargetWitdh;

		void Awake()
		{
			MyUISprite = GetComponent<UISprite>();
			OldHeight = MyUISprite.height;
		}

		void Update()
		{
            if (!BeginMove) return;

			if(!IsFinish)
			{
				if(MyUISprite.width < TargetWitdh)
				{
					MyUISprite.width += (int)(AddWidthRate * Time.deltaTime);
				}
				else
				{
					IsFinish = true;
					MyUISprite.width = TargetWitdh;
				}
			}
			if(ExitTime > 0)
			{
				ExitTime -= Time.deltaTime;
				if(!HasReduce && ExitTime <= BeginReduceTime)
				{
					HasReduce = true;
					// The rates are taken once from the current size, so width heads toward zero
					// and height toward 10 over the remaining 0.35 s.
					ReduceWidthRate = MyUISprite.width / BeginReduceTime;
					ReduceHeightRate = (MyUISprite.height-10) / BeginReduceTime;
				}
				if(ExitTime <= 0)
				{
                    BeginMove = false;
                    GamePoolManager.Instance.ThunderSpawnPool.Despawn(transform);
                    return;
				}
			}
			if(HasReduce)
			{
				// The int cast drops the fraction every frame, so the sprite can end a little
				// above those targets.
				MyUISprite.width -= (int)( Time.deltaTime * ReduceWidthRate);
				MyUISprite.height -= (int)(Time.deltaTime * ReduceHeightRate);
			}
		}

		public void StartEffect(int widthDistance, float effectTime)
		{
			MyUISprite.width = 1;
			MyUISprite.height = OldHeight;

			ExitTime = effectTime;
			BeginReduceTime = 0.35f;
			HasReduce = false;
			TargetWitdh = widthDistance;
			IsFinish = false;
            BeginMove = true;
			// A target width of 500 gives 2000 px/s, for example 32 px per frame at 0.016 s. The
			// last step overshoots, and the else branch clamps it to the target.
			AddWidthRate = TargetWitdh / 0.25f;
		}
    }
}
