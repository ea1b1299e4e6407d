/*
 * Builds one betting chip out of sprites and moves it across the table with a TweenPosition added
 * in Awake. CreatChouMa creates the background and one digit sprite per character of the amount.
 * ReSetData reuses those sprites for a new amount, so CreatChouMa must have run first.
 * GotoPosition and AllotGoldOne fly the chip to a jittered spot and record where it should return
 * from, and RevokePosition and RevokePlayerPos then send it to the banker spot or the stored
 * player spot and deactivate it when the tween ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Common;
namespace _306
{

    public class UIGoldAnima : MonoBehaviour
    {

        TweenPosition goldPos;
        /// <summary>
        /// Fixed local position that RevokePosition sends chips to.
        /// </summary>
        Vector3 ZhuangPos = new Vector3(-588, 183, -15);
        Vector3 fromPosToPlayer;
        Vector3 toPlayerPos;

        /// <summary>
        /// Unjittered bet target saved by GotoPosition and used as the starting point of
        /// RevokePosition.
        /// </summary>
        Vector3 fromPostoZhuang;

        /// <summary>
        /// Starts with five slots. CreatChouMa or ReSetData replace it with a larger array for
        /// longer amounts.
        /// </summary>
        UISprite[] IconNum = new UISprite[5];
        UISprite IconBg;

        float duation = 0.2f;
        /// <summary>
        /// Chip backgrounds chosen by the index argument, which must be 0 to 4.
        /// </summary>
        string[] BgName = new string[]{"UI_Game_CM_0","UI_Game_CM_1",
            "UI_Game_CM_2","UI_Game_CM_3","UI_Game_CM_4"};

        void Awake()
        {
            goldPos = gameObject.AddComponent<TweenPosition>();

        }

        //创建筹码 moneyStr:金额  BgName:颜色  count:金额层次
        public void CreatChouMa(string moneyStr, int index, int count, UISprite Numsprite, UISprite Bgsprite)
        {
            GameObject goActor = new GameObject("Background");
            goActor.layer = 8;
            UICommonHelp.SetParent(gameObject, goActor);
            IconBg = goActor.AddComponent<UISprite>();
            // Only the atlases of Bgsprite and Numsprite are used; those sprites themselves are
            // not changed.
            IconBg.atlas = Bgsprite.atlas;
            IconBg.spriteName = BgName[index];
            IconBg.MakePixelPerfect();
            // count % 300 keeps depths in 90 to 389, so later chips draw above earlier ones. The
            // digits, at 91 + count % 300, sit just above their own background. A count of 305
            // wraps back to 95.
            IconBg.depth = 90 + count % 300;
        

            char[] DigitArr = moneyStr.ToCharArray();
            int digitLen = DigitArr.Length;
            // Digits sit 16 units apart, starting 10 units left for each extra digit. "500" gives
            // an offset of -20 and x positions of -20, -4 and 12.
            int nOffest = -10 * (digitLen - 1);
            if (digitLen > IconNum.Length)
                IconNum = new UISprite[digitLen];

            // A sprite is created for every slot, including slots the amount does not use. The
            // next loop hides those.
            for (int i = 0; i < IconNum.Length; i++)
            {
                GameObject NumObj = new GameObject("IconNum");
                NumObj.layer = 8;
                UICommonHelp.SetParent(gameObject, NumObj);
                IconNum[i] = NumObj.AddComponent<UISprite>();
                IconNum[i].atlas = Numsprite.atlas;
                IconNum[i].MakePixelPerfect();
                IconNum[i].transform.localScale = new Vector3(0.82f, 0.82f, 1);
            }

            for (int i = 0; i < IconNum.Length; i++)
            {
                if (i >= digitLen)
                {
                    IconNum[i].gameObject.SetActive(false);
                    continue;
                }
                IconNum[i].gameObject.SetActive(true);
                char str = moneyStr[i];
                string atlasName = str.ToString();
                // Each character maps to a sprite named "nbr_chouma_" plus that character, so the
                // amount string is expected to hold only characters that have matching sprites.
                IconNum[i].spriteName = "nbr_chouma_" + atlasName;
                IconNum[i].transform.localPosition = new Vector3(nOffest + i * 16, 0, 0);
                IconNum[i].depth = 91 + count % 300;
            }

        }

        /// <summary>
        /// Reuses the sprites built by CreatChouMa. A longer amount adds the sprites it lacks.
        /// </summary>
        public void ReSetData(string moneyStr, int index, int count)
        {
            IconBg.spriteName = BgName[index];
            IconBg.depth = 90 + count % 300;

            char[] DigitArr = moneyStr.ToCharArray();
            int digitLen = DigitArr.Length;
            int nOffest = -10 * (digitLen - 1);
            // Existing sprites are copied over and only the missing slots are created. The new
            // ones take their atlas from the first digit sprite.
            if (digitLen > IconNum.Length)
            {
                UISprite[] grown = new UISprite[digitLen];
                System.Array.Copy(IconNum, grown, IconNum.Length);
                for (int i = IconNum.Length; i < digitLen; i++)
                {
                    GameObject NumObj = new GameObject("IconNum");
                    NumObj.layer = 8;
                    UICommonHelp.SetParent(gameObject, NumObj);
                    grown[i] = NumObj.AddComponent<UISprite>();
                    grown[i].atlas = IconNum[0].atlas;
                    grown[i].MakePixelPerfect();
                    grown[i].transform.localScale = new Vector3(0.82f, 0.82f, 1);
                }
                IconNum = grown;
            }

            for (int i = 0; i < IconNum.Length; i++)
            {
                if (i >= digitLen)
                {
                    IconNum[i].gameObject.SetActive(false);
                    continue;
                }
                IconNum[i].gameObject.SetActive(true);
                IconNum[i].spriteName = "nbr_chouma_" + DigitArr[i];
                IconNum[i].transform.localPosition = new Vector3(nOffest + i * 16, 0, 0);
                IconNum[i].depth = 91 + count % 300;
            }
        }

        //筹码移动下注区域
        public void GotoPosition(Vector3 fromPos, Vector3 topos, float time = 0.4f)
        {
            fromPostoZhuang = topos;
            // Cancels a pending HideGold from an earlier revoke, so a reused chip is not switched
            // off mid-move.
            StopAllCoroutines();
            // The jitter spreads chips up to 50 units sideways and 20 units up or down around the
            // target.
            Vector3 pos = GetRandomPostion(topos);
            goldPos.from = fromPos;
            goldPos.to = pos;
            goldPos.duration = time;
            goldPos.ResetToBeginning();
            goldPos.PlayForward();
        }
        //移动已有筹码位置
        public void SetPosition(Vector3 topos)
        {
            StopAllCoroutines();
            Vector3 pos = GetRandomPostion(topos);
            // Places the chip at once. Setting from and to to the same point makes any replay of
            // the tween keep it there.
            transform.localPosition = pos;
            goldPos.from = pos;
            goldPos.to = pos;
        }
        //收回押注区域筹码
        public void RevokePosition(float time)
        {
            // With a time of 0.5 the chip travels for 0.7 seconds and is deactivated when it
            // arrives.
            float _time = duation + time;
            goldPos.from = fromPostoZhuang;
            goldPos.to = ZhuangPos;
            goldPos.duration = _time;
            goldPos.ResetToBeginning();
            goldPos.PlayForward();
            StartCoroutine(HideGold(_time));
        }

        //筹码移动下注区域
        public void AllotGoldOne(Vector3 fromPos, Vector3 topos, Vector3 toPlayre_Pos, float time = 0.3f)
        {
            toPlayerPos = toPlayre_Pos;
            StopAllCoroutines();

            Vector3 pos = GetRandomPostion(topos);
            // Unlike GotoPosition, this stores the jittered landing spot, so RevokePlayerPos
            // starts from where the chip actually went.
            fromPosToPlayer = pos;
            goldPos.from = fromPos;
            goldPos.to = pos;
            goldPos.duration = time;
            goldPos.ResetToBeginning();
            goldPos.PlayForward();
        }

        public void RevokePlayerPos(float time)
        {
            // The base travel time here is 0.3 seconds instead of duation.
            float _time = 0.3f + time;
            goldPos.from = fromPosToPlayer;
            goldPos.to = toPlayerPos;
            goldPos.duration = _time;
            goldPos.ResetToBeginning();
            goldPos.PlayForward();
            StartCoroutine(HideGold(_time));
        }

        IEnumerator HideGold(float time = 0.2f)
        {
            yield return new WaitForSeconds(time);
            gameObject.SetActive(false);
        }

        Vector3 GetRandomPostion(Vector3 v)
        {
            float posX = Random.Range(v.x - 50, v.x + 50);
            float posY = Random.Range(v.y - 20, v.y + 20);
            // The input's z is dropped and set to 0.
            return new Vector3(posX, posY, 0);
        }

   




    }
}
