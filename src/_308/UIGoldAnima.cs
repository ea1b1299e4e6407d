/*
 * Draws one betting chip as a background sprite plus one digit sprite per character of an amount,
 * and moves it with a TweenPosition added in Awake. CreatChouMa builds the sprites on a new chip,
 * and ReSetData reuses them on a pooled chip, so CreatChouMa must run first. GotoPosition or
 * AllotGoldOne fly the chip to a jittered point near a target. The matching RevokePosition or
 * RevokePlayerPos then fly it on, from the stored point to the banker position or the player
 * position, and afterwards deactivate it.
 */
using UnityEngine;
using System.Collections;

namespace _308
{
    public class UIGoldAnima : MonoBehaviour
    {

        TweenPosition goldPos;
        float duation = 0.2f;
        Vector3 fromPosToPlayer;
        /// <summary>
        /// Background sprite names, so the chip index must be 0 to 5.
        /// </summary>
        string[] BgName = new string[] { "UI_Game_CM_0", "UI_Game_CM_1", "UI_Game_CM_2", "UI_Game_CM_3", "UI_Game_CM_4", "UI_Game_CM_5" };
        /// <summary>
        /// Fixed destination used by RevokePosition.
        /// </summary>
        Vector3 ZhuangPos = new Vector3(-610, 125, -15);
        /// <summary>
        /// 筹码图片
        /// </summary>
        UISprite IconBg;
        /// <summary>
        /// 筹码钱数
        /// </summary>
        UISprite[] IconNum = new UISprite[5];
        /// <summary>
        /// The un-jittered target of the last GotoPosition. RevokePosition starts from it.
        /// </summary>
        Vector3 fromPostoZhuang;
        Vector3 toPlayerPos;
        void Awake()
        {
            goldPos = gameObject.AddComponent<TweenPosition>();
        }

        public void CreatChouMa(string moneyStr, int index, int count, UISprite Numsprite, UISprite Bgsprite)
        {
            GameObject GoldBg = new GameObject("Background");
            GoldBg.layer = 8;
            Common.UICommonHelp.SetParent(gameObject, GoldBg);
            IconBg = GoldBg.AddComponent<UISprite>();
            IconBg.atlas = Bgsprite.atlas;
            IconBg.spriteName = BgName[index];
            IconBg.MakePixelPerfect();
            // The background draws at 90 and the digits at 91, both offset by the chip's pool
            // index modulo 300. Digits therefore stay above their own background, and later chips
            // draw above earlier ones until the offset wraps.
            IconBg.depth = 90 + count % 300;

            char[] moneyArr = moneyStr.ToCharArray();
            int Count = moneyArr.Length;
            // The digits are 16 apart and start at -10 * (length - 1). For "250" the left value is
            // -20, so the digits sit at x = -20, -4 and 12.
            int left = -10 * (Count - 1);
            // The array grows only when the string is longer than five digits. ReSetData grows it
            // the same way for a longer amount on a reused chip.
            if (Count > IconNum.Length)
            {
                IconNum = new UISprite[Count];
            }

            // Creates a sprite for every slot, including unused ones, so that ReSetData finds at
            // least five usable slots.
            for (int i = 0; i < IconNum.Length; i++)
            {
                GameObject NumObj = new GameObject("IconNum");
                NumObj.layer = 8;
                Common.UICommonHelp.SetParent(gameObject, NumObj);
                IconNum[i] = NumObj.AddComponent<UISprite>();
                IconNum[i].atlas = Numsprite.atlas;
                IconNum[i].MakePixelPerfect();
                IconNum[i].transform.localScale = new Vector3(0.82f, 0.82f, 1.0f);
            }
            for (int n = 0; n < IconNum.Length; n++)
            {
                if (n >= Count)
                {
                    IconNum[n].gameObject.SetActive(false);
                    continue;
                }
                IconNum[n].gameObject.SetActive(true);
                // Each character must have a matching atlas sprite, for example '7' uses
                // "nbr_chouma_7".
                IconNum[n].spriteName = "nbr_chouma_" + moneyArr[n].ToString();
                IconNum[n].transform.localPosition = new Vector3(left + n * 16, 0, 0);
                IconNum[n].depth = 91 + count % 300;
            }
        }

        //复用UI
        public void ReSetData(string moneyStr, int index, int count)
        {
            // Assumes that CreatChouMa has already built IconBg and IconNum on this chip.
            IconBg.spriteName = BgName[index];
            IconBg.depth = 90 + count % 300;
            char[] moneyArr = moneyStr.ToCharArray();
            int Count = moneyArr.Length;
            int left = -10 * (Count - 1);
            if (Count > IconNum.Length)
            {
                UISprite[] grown = new UISprite[Count];
                // Existing digit sprites are kept, and only the missing slots get new objects.
                // These take their atlas from slot 0.
                System.Array.Copy(IconNum, grown, IconNum.Length);
                for (int i = IconNum.Length; i < Count; i++)
                {
                    GameObject NumObj = new GameObject("IconNum");
                    NumObj.layer = 8;
                    Common.UICommonHelp.SetParent(gameObject, NumObj);
                    grown[i] = NumObj.AddComponent<UISprite>();
                    grown[i].atlas = IconNum[0].atlas;
                    grown[i].MakePixelPerfect();
                    grown[i].transform.localScale = new Vector3(0.82f, 0.82f, 1.0f);
                }
                IconNum = grown;
            }
            for (int n = 0; n < IconNum.Length; n++)
            {
                if (n >= Count)
                {
                    IconNum[n].gameObject.SetActive(false);
                    continue;
                }
                IconNum[n].gameObject.SetActive(true);
                IconNum[n].spriteName = "nbr_chouma_" + moneyArr[n].ToString();
                IconNum[n].transform.localPosition = new Vector3(left + n * 16, 0, 0);
                IconNum[n].depth = 91 + count % 300;
            }
        }

        public void GotoPosition(Vector3 fromPos, Vector3 topos, float time = 0.4f)
        {
            // Keeps the un-jittered target, not the randomized landing point.
            fromPostoZhuang = topos;
            // Cancels a pending HideGold from an earlier revoke, so a reused chip is not
            // deactivated in mid-flight.
            StopAllCoroutines();
            Vector3 toPos = GetRandomPostion(topos);
            goldPos.from = fromPos;
            goldPos.to = toPos;
            goldPos.duration = time;
            goldPos.ResetToBeginning();
            goldPos.PlayForward();
        }
        public void SetPosition(Vector3 topos)
        {
            StopAllCoroutines();
            Vector3 toPos = GetRandomPostion(topos);
            // Places the chip instantly. Setting from and to to the same point keeps it still if
            // the tween is replayed.
            goldPos.transform.localPosition = toPos;
            goldPos.from = toPos;
            goldPos.to = toPos;
        }
        public void RevokePosition(float time)
        {
            // The flight time is the 0.2 s base plus the caller's time, so 0.5 gives 0.7 s.
            // Deactivation waits the same time.
            float playTime = duation + time;
            goldPos.from = fromPostoZhuang;
            goldPos.to = ZhuangPos;
            goldPos.duration = playTime;
            goldPos.ResetToBeginning();
            goldPos.PlayForward();
            StartCoroutine(HideGold(playTime));
        }


        //开始动画
        public void AllotGoldOne(Vector3 fromPos, Vector3 topos, Vector3 toPlayre_Pos, float time = 0.3f)
        {
            toPlayerPos = toPlayre_Pos;
            StopAllCoroutines();
            Vector3 toPos = GetRandomPostion(topos);
            // Stores the jittered landing point as the start of RevokePlayerPos, and stores the
            // player position as its end.
            fromPosToPlayer = toPos;
            goldPos.from = fromPos;
            goldPos.to = toPos;
            goldPos.duration = time;
            goldPos.ResetToBeginning();
            goldPos.PlayForward();
        }

        public void RevokePlayerPos(float time)
        {
            // The base here is 0.3 s, so time 0.25 gives 0.55 s.
            float playTime = 0.3f + time;
            goldPos.from = fromPosToPlayer;
            goldPos.to = toPlayerPos;
            goldPos.duration = playTime;
            goldPos.ResetToBeginning();
            goldPos.PlayForward();
            StartCoroutine(HideGold(playTime));
        }

        IEnumerator HideGold(float time = 0.2f)
        {
            yield return new WaitForSeconds(time);
            gameObject.SetActive(false);
        }

        /// <summary>
        /// x is jittered by up to ±50 and y by up to ±20, and z is forced to 0. For (100, 0, 5) the
        /// result lies in x 50 to 150, y -20 to 20, z 0.
        /// </summary>
        Vector3 GetRandomPostion(Vector3 v)
        {
            float x, y;
            x = Random.Range(v.x - 50, v.x + 50);
            y = Random.Range(v.y - 20, v.y + 20);
            return new Vector3(x, y, 0);
        }
    }
}
