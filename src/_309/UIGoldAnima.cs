/*
 * A single chip that shows a denomination background plus one digit sprite per character of an
 * amount, and moves using one TweenPosition added in Awake. CreatChouMa builds the sprites the
 * first time, and ReSetData rewrites them when the chip is reused. The movement methods tween
 * toward a random point near a target. RevokePosition and RevokePlayerPos then tween onward to the
 * banker or player position and deactivate the chip when done. GotoPosition and AllotGoldOne store
 * the start of that second leg, so each must run before its matching Revoke call.
 */
using Common;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace _309
{

    public class UIGoldAnima : MonoBehaviour
    {
        float duation = 0.2F;
        int userId = -1;
        /// <summary>
        /// The index passed to CreatChouMa or ReSetData selects one of these six background names,
        /// so it must be 0 to 5.
        /// </summary>
        string[] BgName = new string[6] { "UI_Game_CM_0", "UI_Game_CM_1", "UI_Game_CM_2", "UI_Game_CM_3", "UI_Game_CM_4", "UI_Game_CM_5" };
        Vector3 fromPosToPlayer;
        Vector3 toPlayerPos;
        Vector3 fromPostoZhuang;
        /// <summary>
        /// Fixed end point of RevokePosition.
        /// </summary>
        Vector3 ZhuangPos = new Vector3(-259f, 302f, -15f);
        TweenPosition goldPos;
        UISprite IconBg;
        /// <summary>
        /// Starts with five slots. CreatChouMa replaces the array with a larger one when the amount
        /// has more characters.
        /// </summary>
        UISprite[] IconNum = new UISprite[5];
        private void Awake()
        {

            goldPos = gameObject.AddComponent<TweenPosition>();

        }
        public void CreatChouMa(string moneyStr, int index, int count, UISprite Numsprite, UISprite Bgsprite)
        {
            GameObject bgImage = new GameObject("Background");
            bgImage.layer = 8;
            UICommonHelp.SetParent(this.gameObject, bgImage);
            IconBg = bgImage.AddComponent<UISprite>();
            IconBg.atlas = Bgsprite.atlas;
            IconBg.spriteName = BgName[index];
            IconBg.MakePixelPerfect();
            // Depth comes from the pool position. For count 305 the background gets 90+5=95 and
            // the digits get 96, one above, so the digits draw over the background. Counts that
            // differ by 300 share the same depths.
            IconBg.depth = 90 + (count % 300);

            char[] tempMoneynum = moneyStr.ToCharArray();
            int moneynumLens = tempMoneynum.Length;
            // Digits are spaced 16 apart starting at x. For "123", x=-20 and the digits sit at
            // -20, -4 and 12.
            int x = -10 * (moneynumLens - 1);
            if (moneynumLens > IconNum.Length)
            {
                IconNum = new UISprite[moneynumLens];
            }
            // A sprite is created for every slot, even unused ones. For example, "50" creates five
            // sprites and the next loop hides three of them.
            for (int i = 0; i < IconNum.Length; i++)
            {
                GameObject middle_Node = new GameObject("IconNum");
                middle_Node.layer = 8;
                UICommonHelp.SetParent(this.gameObject, middle_Node);
                IconNum[i] = middle_Node.AddComponent<UISprite>();
                IconNum[i].atlas = Numsprite.atlas;
                IconNum[i].MakePixelPerfect();
                IconNum[i].transform.localScale = new Vector3(0.82f, 0.82f, 1f);

            }
            for (int i = 0; i < IconNum.Length; i++)//初始化每个splite的位置
            {
                if (i >= moneynumLens)
                {
                    IconNum[i].gameObject.SetActive(false);
                }
                else
                {
                    IconNum[i].gameObject.SetActive(true);
                    // The sprite name is built from the character itself, so "7" becomes
                    // "nub_chouma_7". Any character in the string is used as it is.
                    IconNum[i].spriteName = "nub_chouma_" + tempMoneynum[i];
                    IconNum[i].transform.localPosition = new Vector3(x + i * 16, 0f, 0f);
                    IconNum[i].depth = 91 + (count % 300);
                }
            }
        }

        /// <summary>
        /// This reuses the sprites built by CreatChouMa, so that must run first. A longer amount
        /// adds the sprites it lacks.
        /// </summary>
        public void ReSetData(string moneyStr, int index, int count)
        {
            IconBg.spriteName = BgName[index];
            IconBg.depth = 90 + (count % 300);
            char[] tempMoneynum = moneyStr.ToCharArray();
            int moneynumLens = tempMoneynum.Length;
            int x = -10 * (moneynumLens - 1);
            if (moneynumLens > IconNum.Length)
            {
                UISprite[] grown = new UISprite[moneynumLens];
                System.Array.Copy(IconNum, grown, IconNum.Length);
                for (int i = IconNum.Length; i < moneynumLens; i++)
                {
                    GameObject middle_Node = new GameObject("IconNum");
                    middle_Node.layer = 8;
                    UICommonHelp.SetParent(this.gameObject, middle_Node);
                    grown[i] = middle_Node.AddComponent<UISprite>();
                    // New sprites copy the atlas of the first existing digit sprite, so this
                    // relies on CreatChouMa having filled IconNum[0].
                    grown[i].atlas = IconNum[0].atlas;
                    grown[i].MakePixelPerfect();
                    grown[i].transform.localScale = new Vector3(0.82f, 0.82f, 1f);
                }
                IconNum = grown;
            }
            for (int i = 0; i < IconNum.Length; i++)//初始化每个splite的位置
            {
                if (i >= moneynumLens)
                {
                    IconNum[i].gameObject.SetActive(false);
                }
                else
                {
                    IconNum[i].gameObject.SetActive(true);
                    IconNum[i].spriteName = "nub_chouma_" + tempMoneynum[i];
                    IconNum[i].transform.localPosition = new Vector3(x + i * 16, 0f, 0f);
                    IconNum[i].depth = 91 + (count % 300);
                }
            }

        }

        public void GotoPosition(Vector3 fromPos, Vector3 topos, float time = 0.4f)
        {
            // This stores the target as passed, not the randomized point, and RevokePosition later
            // starts from that stored value.
            fromPostoZhuang = topos;
            // Cancels a pending HideGold, so a reused chip is not deactivated partway through its
            // new move.
            StopAllCoroutines();
            Vector3 RandomPos = GetRandomPostion(topos);
            goldPos.from = fromPos;
            goldPos.to = RandomPos;
            goldPos.duration = time;
            goldPos.ResetToBeginning();
            goldPos.PlayForward();
        }
        public void SetPosition(Vector3 topos)
        {
            StopAllCoroutines();
            Vector3 RandomPos = GetRandomPostion(topos);
            // Places the chip at once. Setting from and to to the same point means a later replay
            // of the tween does not move it.
            goldPos.transform.localPosition = RandomPos;
            goldPos.from = RandomPos;
            goldPos.to = RandomPos;
        }
        public void RevokePosition(float time)
        {
            // Duration is 0.2 plus the given time. For time 0.5 the chip moves to ZhuangPos over
            // 0.7 s and is deactivated when that ends.
            float ResetDuation = duation + time;
            goldPos.from = fromPostoZhuang;
            goldPos.to = ZhuangPos;
            goldPos.duration = ResetDuation;
            goldPos.ResetToBeginning();
            goldPos.PlayForward();
            StartCoroutine(HideGold(ResetDuation));
        }

        public void AllotGoldOne(Vector3 fromPos, Vector3 topos, Vector3 toPlayre_Pos, float time = 0.3f)
        {
            toPlayerPos = toPlayre_Pos;
            StopAllCoroutines();
            Vector3 RandomPos = GetRandomPostion(topos);
            // Unlike GotoPosition, this keeps the randomized point, which becomes the start of
            // RevokePlayerPos.
            fromPosToPlayer = RandomPos;
            goldPos.from = fromPos;
            goldPos.to = RandomPos;
            goldPos.duration = time;
            goldPos.ResetToBeginning();
            goldPos.PlayForward();

        }

        public void RevokePlayerPos(float time)
        {
            float ResetDuation = 0.3f + time;
            goldPos.from = fromPosToPlayer;
            goldPos.to = toPlayerPos;
            goldPos.duration = ResetDuation;
            goldPos.ResetToBeginning();
            goldPos.PlayForward();
            StartCoroutine(HideGold(ResetDuation));
        }

        IEnumerator HideGold(float time = 0.2f)
        {
            yield return new WaitForSeconds(time);
            this.gameObject.SetActive(false);
        }

        Vector3 GetRandomPostion(Vector3 v)
        {
            // Offsets up to ±50 in x and ±20 in y. z is always set to 0, so v.z is not kept.
            float px = Random.Range(v.x - 50f, v.x + 50f);
            float py = Random.Range(v.y - 20f, v.y + 20f);
            return new Vector3(px, py, 0);
        }
    }
}
