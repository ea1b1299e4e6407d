/*
 * Draws one bet token as a background sprite plus one digit sprite per character of an amount
 * string, and moves it with the single TweenPosition added in Awake. CreatChouMa builds the
 * sprites the first time, and ReSetData relabels them when the object is reused. GotoPosition and
 * AllotGoldOne fly the token to a jittered spot and remember the points that RevokePosition and
 * RevokePlayerPos later fly it from, after which HideGold deactivates it. Each move call stops
 * running coroutines first, so an older HideGold does not hide a reused token.
 */
using UnityEngine;
using System.Collections;

namespace _307
{
	public class UIGoldAnima : MonoBehaviour
	{
	    private TweenPosition goldPos;
		private string[] BgName = new string[]{"UI_Game_CM_0","UI_Game_CM_1","UI_Game_CM_2","UI_Game_CM_3","UI_Game_CM_4","UI_Game_CM_5"};
		private float duation = 0.2f;
		private Vector3 fromPosToPlayer;
		private Vector3 toPlayerPos;
		private Vector3 fromPostoZhuang;
		private Vector3 ZhuangPos = new Vector3(-418,85,-15);
		/// <summary>
		/// Starts with five slots and is replaced by a longer array when an amount has more
		/// characters.
		/// </summary>
		private UISprite[] IconNum = new UISprite[5];
		private UISprite IconBg;

		void Awake()
		{
			goldPos = gameObject.AddComponent<TweenPosition>();
		}

		//创建生成
		public void CreatChouMa(string moneyStr,int index,int count,UISprite Numsprite, UISprite Bgsprite)
		{
			GameObject Icon = new GameObject ("Background");
			Icon.layer = 8;
			Common.UICommonHelp.SetParent (gameObject, Icon);
			IconBg = Icon.AddComponent<UISprite> ();
			IconBg.atlas = Bgsprite.atlas;
			// index must fall within the six BgName entries.
			IconBg.spriteName = BgName [index];
			IconBg.MakePixelPerfect ();
			// Digits get one more depth than the background so they draw on top; count 305 gives
			// depths 95 and 96.
			IconBg.depth = 90+count%300;

			char[] chars = moneyStr.ToCharArray ();
			int length = chars.Length;
			// Digits are 16 apart, starting 10 to the left for each extra character: three
			// characters sit at x -20, -4 and 12.
			int Start = -10 * (length - 1);
			if (length > IconNum.Length) {
				IconNum = new UISprite[length]; 
			}
			// Every slot gets a sprite, so at least five are made even for a shorter amount; the
			// loop below hides the unused ones.
			for (int i = 0; i < IconNum.Length; i++) {
				GameObject Icon1 = new GameObject ("IconNum");
				Icon1.layer = 8;
				Common.UICommonHelp.SetParent (gameObject, Icon1);
				IconNum [i] = Icon1.AddComponent<UISprite> ();
				IconNum [i].atlas = Numsprite.atlas;
				IconNum [i].MakePixelPerfect ();
				IconNum [i].transform.localScale = new Vector3 (0.82f, 0.82f, 1);
			}

			for (int i = 0; i < IconNum.Length; i++) {
				if (i >= length) {
					IconNum [i].gameObject.SetActive (false);
				} else {
					IconNum [i].gameObject.SetActive (true);
					IconNum [i].spriteName = "nbr_chouma_"+chars[i];
					IconNum [i].transform.localPosition = new Vector3 (Start + i * 16, 0, 0);
					IconNum [i].depth = 91+count%300;
				}
				if (IconNum [i]) {
					IconNum [i].width = 24;
				}
			}
		}

		public void ReSetData(string moneyStr,int index,int count)
		{
			IconBg.spriteName = BgName [index];
			IconBg.depth = 90+count%300;
			
			char[] chars = moneyStr.ToCharArray ();
			int length = chars.Length;
			int Start = -10 * (length - 1);
			// A longer amount than CreatChouMa built for adds the sprites it lacks.
			if (length > IconNum.Length) {
				UISprite[] grown = new UISprite[length];
				System.Array.Copy (IconNum, grown, IconNum.Length);
				for (int i = IconNum.Length; i < length; i++) {
					GameObject Icon1 = new GameObject ("IconNum");
					Icon1.layer = 8;
					Common.UICommonHelp.SetParent (gameObject, Icon1);
					grown [i] = Icon1.AddComponent<UISprite> ();
					// New sprites borrow the atlas of the first one, so CreatChouMa must have run
					// before.
					grown [i].atlas = IconNum [0].atlas;
					grown [i].MakePixelPerfect ();
					grown [i].transform.localScale = new Vector3 (0.82f, 0.82f, 1);
					grown [i].width = 24;
				}
				IconNum = grown;
			}
			for (int i = 0; i < IconNum.Length; i++) {
				if (i >= length) {
					IconNum [i].gameObject.SetActive (false);
				} else {
					IconNum [i].gameObject.SetActive (true);
					IconNum [i].spriteName = "nbr_chouma_"+chars[i];
					IconNum [i].transform.localPosition = new Vector3 (Start + i * 16, 0, 0);
					IconNum [i].depth = 91+count%300;
				}
			}
		}

	    public void GotoPosition(Vector3 fromPos, Vector3 topos, float time = 0.4f)
	    {
			// The un-jittered destination is kept as the start point for RevokePosition.
			fromPostoZhuang = topos;
			StopAllCoroutines ();
			Vector3 targetPos = GetRandomPostion (topos);
            goldPos.from = fromPos;
            goldPos.to = targetPos;
            goldPos.duration = time;
            goldPos.ResetToBeginning();
            goldPos.PlayForward();
	    }

		public void SetPosition(Vector3 topos)
		{
			StopAllCoroutines ();
			Vector3 targetPos = GetRandomPostion (topos);
			transform.localPosition = targetPos;
			// from and to both equal the spot, so replaying the tween does not move the token.
			goldPos.from = targetPos;
			goldPos.to = targetPos;
		}

		public void RevokePosition(float time)
		{
			// The flight to the fixed ZhuangPos lasts 0.2 seconds plus the given time, and the
			// token hides when it ends.
			float duationTW = duation + time;
			goldPos.from = fromPostoZhuang;
			goldPos.to = ZhuangPos;
			goldPos.duration = duationTW;
			goldPos.ResetToBeginning();
			goldPos.PlayForward();
			StartCoroutine(HideGold(duationTW));
		}

		public void AllotGoldOne(Vector3 fromPos, Vector3 topos,Vector3 toPlayre_Pos, float time = 0.3f)
		{
			toPlayerPos = toPlayre_Pos;
			StopAllCoroutines ();
			Vector3 targetPos = GetRandomPostion (topos);
			// Here the jittered spot is kept, so RevokePlayerPos starts exactly where this flight
			// lands.
			fromPosToPlayer = targetPos;
			goldPos.from = fromPos;
			goldPos.to = targetPos;
			goldPos.duration = time;
			goldPos.ResetToBeginning();
			goldPos.PlayForward();
		}

		public void RevokePlayerPos(float time)
		{
			float duationTW = 0.3f + time;
			goldPos.from = fromPosToPlayer;
			goldPos.to = toPlayerPos;
			goldPos.duration = duationTW;
			goldPos.ResetToBeginning();
			goldPos.PlayForward();
			StartCoroutine(HideGold(duationTW));
		}

	    IEnumerator HideGold(float time = 0.2f)
	    {
	        yield return new WaitForSeconds(time);
	        gameObject.SetActive(false);
	    }

		public void StopMovePos()
		{
			StopCoroutine ("HideGold");
			StopAllCoroutines ();
			gameObject.SetActive(false);
		}

		Vector3 GetRandomPostion(Vector3 v)
		{
			// x varies by up to 50 and y by up to 20, and z becomes 0: (100, 0, 5) yields x in
			// 50..150, y in -20..20 and z 0.
			float x = Random.Range (v.x - 50, v.x + 50);
			float y = Random.Range (v.y - 20, v.y + 20);
			return new Vector3 (x, y);
		}
	}
}
