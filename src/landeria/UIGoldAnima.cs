/*
 * A single betting chip. It shows a background sprite chosen by index and one digit sprite per
 * character of an amount string, and moves with a TweenPosition. GotoPosition and AllotGoldOne fly
 * the chip to a random spot near a target and record where the second leg starts. RevokePosition
 * flies it from the recorded target to the fixed ZhuangPos, and RevokePlayerPos flies it on to the
 * recorded player position; both then deactivate it. CreatChouMa must run once before ReSetData,
 * which relies on the background sprite and the first digit sprite's atlas.
 */
using UnityEngine;
using System.Collections;

namespace landeria
{
    public class UIGoldAnima : MonoBehaviour
    {

        /// <summary>
        /// Randomized landing point of AllotGoldOne; RevokePlayerPos starts from here.
        /// </summary>
        private Vector3 fromPosToPlayer;
        private Vector3 toPlayerPos;

        /// <summary>
        /// The target given to GotoPosition before randomizing; RevokePosition starts from this
        /// point.
        /// </summary>
        private Vector3 fromPostoZhuang;

        /// <summary>
        /// Valid background indices are 0 to 5.
        /// </summary>
        private string[] BgName = {"UI_Game_CM_0", "UI_Game_CM_1", "UI_Game_CM_2", "UI_Game_CM_3", "UI_Game_CM_4", "UI_Game_CM_5" };


        private Vector3 ZhuangPos = new Vector3(-239, 99, -15);
        TweenPosition goldPos;
        UISprite IconBg;
        /// <summary>
        /// Starts with 5 digit slots and grows to fit longer amounts.
        /// </summary>
        UISprite[] IconNum = new UISprite[5];

        /// <summary>
        /// Base flight time that RevokePosition adds to its delay argument.
        /// </summary>
        float duation = 0.2f;
        int userId = -1;
        void Awake()
        {
            // Added in Awake so the tween exists before any move method runs.
            goldPos = gameObject.AddComponent<TweenPosition>();
        }
        public void CreatChouMa(string moneyStr, int index, int count, UISprite Numsprite, UISprite Bgsprite)
        {
            GameObject gameObject = new GameObject("Background");
            gameObject.layer = 8;
            Common.UICommonHelp.SetParent(this.gameObject, gameObject);
            IconBg = gameObject.AddComponent<UISprite>();
            IconBg.atlas = Bgsprite.atlas;
            IconBg.spriteName = BgName[index];
            IconBg.MakePixelPerfect();
            // Digits use 91 + count % 300, so they draw one step above their background. The value
            // wraps every 300 chips: count 305 gives depths 95 and 96.
            IconBg.depth = 90 + count % 300;
            char[] t = moneyStr.ToCharArray();//当前筹码值的位数个数
            int length = t.Length;
            // Digits sit 16 units apart starting at -10*(length-1). For "120" the length is 3,
            // startPos is -20 and the digits land at x = -20, -4 and 12.
            int startPos = -10 * (length - 1);
            if (length > IconNum.Length)
            {
                IconNum = new UISprite[length];
            }
            //创建Icon
            for (int i = 0; i < IconNum.Length; i++)
            {
                GameObject gameObj = new GameObject("IconNum");
                gameObj.layer = 8;
                Common.UICommonHelp.SetParent(this.gameObject, gameObj);
                IconNum[i] = gameObj.AddComponent<UISprite>();
                IconNum[i].atlas = Numsprite.atlas;
                IconNum[i].MakePixelPerfect();
                IconNum[i].transform.localScale = new Vector3(1.1f, 1.1f, 1);
            }

            for (int i = 0; i < IconNum.Length; i++)
            {
                if (i >= length)
                {
                    IconNum[i].gameObject.SetActive(false);
                }
                else
                {
                    IconNum[i].gameObject.SetActive(true);
                    // Each character of the amount picks its own digit sprite by name.
                    IconNum[i].spriteName = "nub_chouma_" + t[i];
                    IconNum[i].transform.localPosition = new Vector3(startPos + i * 16, 0, 0);
                    IconNum[i].depth = 91 + count % 300;
                }
            }

        }

        /// <summary>
        /// Reuses existing sprites and only creates the extra digit slots a longer amount needs,
        /// copying the atlas from slot 0.
        /// </summary>
        public void ReSetData(string moneyStr, int index, int count)
        {

            IconBg.spriteName = BgName[index];
            IconBg.depth = 90 + count % 300;
            char[] t = moneyStr.ToCharArray();//当前筹码值的位数个数
            int length = t.Length;
            int startPos = -10 * (length - 1);
            if (length > IconNum.Length)
            {
                UISprite[] grown = new UISprite[length];
                // Copying keeps the already-created sprites in the larger array, so they stay in
                // use.
                System.Array.Copy(IconNum, grown, IconNum.Length);
                for (int i = IconNum.Length; i < length; i++)
                {
                    GameObject gameObj = new GameObject("IconNum");
                    gameObj.layer = 8;
                    Common.UICommonHelp.SetParent(this.gameObject, gameObj);
                    grown[i] = gameObj.AddComponent<UISprite>();
                    grown[i].atlas = IconNum[0].atlas;
                    grown[i].MakePixelPerfect();
                    grown[i].transform.localScale = new Vector3(1.1f, 1.1f, 1);
                }
                IconNum = grown;
            }

            for (int i = 0; i < IconNum.Length; i++)
            {
                if (i >= length)
                {
                    IconNum[i].gameObject.SetActive(false);
                }
                else
                {
                    IconNum[i].gameObject.SetActive(true);
                    IconNum[i].spriteName = "nub_chouma_" + t[i];
                    IconNum[i].transform.localPosition = new Vector3(startPos + i * 16, 0, 0);
                    IconNum[i].depth = 91 + count % 300;
                }
            }
        }


        public void GotoPosition(Vector3 fromPos, Vector3 topos, float time = 0.4f)
        {
            fromPostoZhuang = topos;//用于飞回到庄的坐标
            // Cancels a pending HideGold so a recycled chip is not deactivated mid-flight.
            StopAllCoroutines();
            Vector3 toPos = GetRandomPostion(topos);
            goldPos.from = fromPos;
            goldPos.to = toPos;
            goldPos.duration = time;

            // Rewinding before PlayForward makes the tween replay from `from` each time.
            goldPos.ResetToBeginning();
            goldPos.PlayForward();
        }

        public void SetPosition(Vector3 topos)
        {
            StopAllCoroutines();
            Vector3 toPos = GetRandomPostion(topos);
            transform.localPosition = toPos;
            goldPos.from = toPos;
            goldPos.to = toPos;
            
        }
   
        public void RevokePosition(float time)
        {
            // The manager passes delays between 0 and 1, so flights last 0.2 to 1.2 seconds.
            float duration = this.duation + time;
            goldPos.from = fromPostoZhuang;
            goldPos.to = this.ZhuangPos;
            goldPos.duration = duration;
            goldPos.ResetToBeginning();
            goldPos.PlayForward();
            // Deactivates only after the flight's full duration.
            StartCoroutine(HideGold(duration));
        }

        public void AllotGoldOne(Vector3 fromPos, Vector3 topos,Vector3 toPlayre_Pos, float time = 0.3f)
        {
            toPlayerPos = toPlayre_Pos;
            StopAllCoroutines();
            Vector3 toPos = GetRandomPostion(topos);
            fromPosToPlayer = toPos;
            goldPos.from = fromPos;
            goldPos.to = toPos;
            goldPos.duration = time;

            goldPos.ResetToBeginning();
            goldPos.PlayForward();
        }


        public void RevokePlayerPos(float time)
        {
            // Same scheme with a 0.3 s base, giving 0.3 to 1.3 seconds.
            float duration = 0.3f + time;
            goldPos.from = fromPosToPlayer;
            goldPos.to = this.toPlayerPos;
            goldPos.duration = duration;
            goldPos.ResetToBeginning();
            goldPos.PlayForward();
            StartCoroutine(HideGold(duration));
        }


        IEnumerator HideGold(float time = 0.2f)
        {
            yield return new WaitForSeconds(time);
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Random offset of ±30 in x and ±20 in y, with z flattened to 0. From (100, 50) the result
        /// lies in x 70–130 and y 30–70.
        /// </summary>
        Vector3 GetRandomPostion(Vector3 v)
        {
            float x = Random.Range(v.x - 30f, v.x + 30);
            float y = Random.Range(v.y - 20, v.y + 20f);
            return new Vector3(x, y, 0);
        }
    }
}
