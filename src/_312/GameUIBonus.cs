/*
 * Drives a 24-cell bonus slot wheel with 11 payout labels. Pulling the lever sends a bonus request
 * and locks the lever. The server's result arrives through OpenPrize, which maps a payout index to
 * one of that payout's wheel cells, chosen at random, and starts RunPrizeListAnimation from the
 * last stop. The animation lights the cells one by one, first speeding up and then slowing down.
 * When it ends, FinishOpenPrize highlights the won cell, shows the win, unlocks the lever and runs
 * any one-shot callback; ReSet fills the labels and restarts the wheel from cell 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Common;
using System;

namespace _312
{
    public class GameUIBonus : MonoBehaviour
    {
        /// <summary>
        /// Set by OpenPrize only when a callback is passed, and cleared after FinishOpenPrize calls
        /// it, so each callback runs at most once.
        /// </summary>
        private EventDelegate.Callback _onReturnCallback;
        UILabel LbCount;

        /// UILable
        UILabel LbWinScore;

        /// UILable
        UILabel[] LbPointList = new UILabel[11];
        /// UIPlayAnimation
        UIPlayAnimation BtnLaGan;
        /// UIAnimaton
        UnityEngine.Animation Anim;
        /// GameObject
        GameObject[] GoRunEffect = new GameObject[24];
        GameObject[] GoWinFlash = new GameObject[24];

        long mWinScore;
        /// 显示动画参数
        string[] prizeIndexs = new string[] { "4,15,23", "7,14,20", "2,12,18", "3,10,19", "0,6,16", "8,11,22", "5,17", "13", "9", "1", "21" };
        /// <summary>
        /// The cell where the next spin starts. FinishOpenPrize moves it to the cell just won, and
        /// ReSet returns it to 0.
        /// </summary>
        int mLastPrizeIndex = 0;
        /// 当前赢取的奖励所在位置Index
        int mCurrentPrizeIndex;

        /// <summary>
        /// a1 to a3 are step delays in seconds used near the end of a spin. Jisu is the shortest
        /// delay, and JiasuSpeed is how much the delay drops per step while speeding up. tep and
        /// jiansuTep are distances in cells from the stop at which slowing down begins and the
        /// slowest phase starts.
        /// </summary>
        float a1 = 0.017f;

        float a2 = 0.2f;

        float a3 = 0.5f;
        float Jisu = 0.016f;

        float JiasuSpeed = 0.05f;
        float tep = 20f;
        float jiansuTep = 3f;

        void Awake()
        {
            Anim = GetComponent<Animation>();

            BtnLaGan = UICommonHelp.FindChildByName<UIPlayAnimation>(transform.gameObject, "UI_Group/Slots_Game/LaGan_Team/Slots_Ani/Icon_Qiu");
            // The bonus request is sent when the lever's animation finishes, not when the lever is
            // pressed.
            EventDelegate.Set(BtnLaGan.onFinished, OnPressLaGan);
            LbWinScore = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "UI_Group/Slots_Game/Win_Coin/Label_Coin");
            LbCount = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "UI_Group/Slots_Game/LaGan_Team/Slots_Ani/CS_Box/Label_CS");
            for (int i = 0; i < LbPointList.Length; i++)
            {
                LbPointList[i] = UICommonHelp.FindChildByName<UILabel>(transform.gameObject, "UI_Group/Slots_Game/BeiLv_Team/Icon_" + i + "/Label");
            }

            for (int i = 0; i < GoRunEffect.Length; i++)
            {
                GoRunEffect[i] = UICommonHelp.FindChildByName(transform.gameObject, "UI_Group/Slots_Game/Fruit_Team/Fruit_" + i).gameObject;
                GoWinFlash[i] = UICommonHelp.FindChildByName(transform.gameObject, "UI_Group/Slots_Game/Win_Ray/Ray_" + i).gameObject;
            }
        }
        void OnPressLaGan()
        {
            // The lever stays disabled until FinishOpenPrize or ReSet enables it again.
            BtnLaGan.enabled = false;
            EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("foollaza"));   /// 音效 
            CMD_GM_Client_Bonus mBonus;
            mBonus = new CMD_GM_Client_Bonus();
            mBonus.nDeskStation = CommonBase.MyUserInfo.iDeskStation;
            GameManager.Instance.SendGameData(mBonus, 2000180, (int)ASS_GAME_TYPE.GM_SUB_C_BONUS);
        }
        private void ResetGameData()
        {
            for (int i = 0; i < GoRunEffect.Length; i++)
            {
                // Every cell is dimmed to 0.3 alpha and every win flash is hidden, so only the
                // moving light and the final cell stand out.
                GoRunEffect[i].GetComponent<UISprite>().alpha = 0.3f;
                GoWinFlash[i].SetActive(false);
            }
        }
        /// <summary>
        /// 重置操作、初始化数据。
        /// </summary>
        public void ReSet(int _count, long[] prizePoints, long _winScore)
        {
            ResetGameData();
            BtnLaGan.enabled = true;
            // prizePoints may hold at most 11 entries, one for each payout label.
            for (int i = 0; i < prizePoints.Length; i++)
            {
                LbPointList[i].text = GameBase.ParseValue(prizePoints[i]);
            }
            mLastPrizeIndex = 0;
            mWinScore = _winScore;
            LbWinScore.text = GameBase.ParseValue(mWinScore);
            LbCount.text = _count.ToString();
        }
        /// <summary>
        /// 重置操作、好似能全部走一遍特效。
        /// </summary>
        /// <param name="foolIndex"></param>
        /// <param name="prizeCount"></param>
        /// <param name="_winScore"></param>
        /// <param name="callBack"></param>
        public void OpenPrize(int foolIndex, int prizeCount, long _winScore, EventDelegate.Callback callBack = null)
        {
            if (callBack != null) { _onReturnCallback = callBack; }
            ResetGameData();
            LbCount.text = prizeCount.ToString();
            mWinScore = _winScore;
            // foolIndex picks one of the 11 groups in prizeIndexs, from 0 to 10, and one cell in
            // that group is picked at random. For group 1, "7,14,20", the wheel stops on cell 7,
            // 14 or 20.
            string[] tps = prizeIndexs[foolIndex].Split(',');
            mCurrentPrizeIndex = Convert.ToInt32(tps[UnityEngine.Random.Range(0, tps.Length)]);
            StartCoroutine(RunPrizeListAnimation(mLastPrizeIndex, mCurrentPrizeIndex, FinishOpenPrize));
        }
        /// <summary>
        /// 奖励动画运行完毕。
        /// </summary>
        private void FinishOpenPrize()
        {
            BtnLaGan.enabled = true;
            mLastPrizeIndex = mCurrentPrizeIndex;
            GoRunEffect[mCurrentPrizeIndex].GetComponent<UISprite>().alpha = 1f;
            GoWinFlash[mCurrentPrizeIndex].SetActive(true);
            LbWinScore.text = GameBase.ParseValue(mWinScore);
            if (_onReturnCallback != null)
            {
                _onReturnCallback();
                _onReturnCallback = null;
            }
        }
        /***
         * 水果机动画
         * 开始速度是a1，从最大速度a2,最低a3(a1<a2<a3);开始Jisu=0.016为超速滚动。
         * 水果机运行过程中，每次递增效果依次提高转速，直到最后设置速度为设计预估；
         * 直到tep-jiansuTep=17水果滚动开始减速，知道水果停止
         * 转速越来越慢，间距越来越大，感觉越来越像是把停。最后停在位置。
         * ***/

        IEnumerator RunPrizeListAnimation(int a, int b, Action OnComplete)
        {
            EventManager.Instance.Excute(AUDIOMANAGER.PLAYBGSOURCE, new EventParams("foolrun"));   // 后台音乐
            bool isLoop = true;
            // b is moved ahead in whole laps of 24, so b % 24 stays the target cell, until it is
            // at least 12 cells past a; then 120 more cells (five laps) are added. Example: a = 20
            // and b = 5 gives 29, then 53 because 9 is under 12, then 173, a run that ends on 173
            // % 24 = 5.
            if (b >= a)
            {
                if (b - a < 12) //保证至少滚动12个以上位置再停下来
                {
                    b += 24;//滚动了一圈
                }
            }
            else
            {
                b += 24;//滚动了一圈
                if (b - a < 12) //保证至少滚动12个以上位置再停下来
                {
                    b += 24;//滚动了一圈
                }
            }
            b += 120;//保证滚动五圈以上

            float t = 0.3f;
            /// Spped default 
            while (isLoop)
            {
                // The exit flag is set once a reaches b, but the loop body still runs once more,
                // so the last cell lit is b % 24, the target.
                if (a > b - 1)
                {
                    isLoop = false;
                }
                yield return new WaitForSeconds(t);
                TweenIconAlpha(GoRunEffect[a % 24]);
                // Far from the stop, the delay starts at 0.3 s and falls by JiasuSpeed each step,
                // down to Jisu. Within 20 cells it is interpolated instead: with 3 to 19 cells
                // left it rises from a1 toward a2, so 10 left gives 10/17 of the way, about 0.125
                // s. With fewer than 3 left the factor is above 1 and Mathf.Lerp clamps it, so
                // every last step waits a3, 0.5 s.
                if (b - a < tep)
                {
                    //实现由慢到快，保持加速度运动的过程上的减速过程。
                    //按水果末端速度a3速度减速到由a1加速到a3的倒数速度处，形成无刚性接触实现停止。
                    if (b - a < jiansuTep)
                    {
                        t = Mathf.Lerp(a2, a3, (tep - (b - a)) / jiansuTep);
                    }
                    else
                    {
                        t = Mathf.Lerp(a1, a2, (tep - (b - a)) / (tep - jiansuTep));
                    }
                }
                else
                {
                    t -= JiasuSpeed;
                    if (t <= Jisu)
                    {
                        t = Jisu;
                    }
                }

                a++;
            }

            // The wheel rests for one second on the target before the background sound stops and
            // the completion callback runs.
            yield return new WaitForSeconds(1f);
            EventManager.Instance.Excute(AUDIOMANAGER.STOPBGSOURCE, new EventParams("foolrun"));   // 后台音乐

            if (OnComplete != null)
            {
                OnComplete();
            }
            yield return null;
        }
        void TweenIconAlpha(GameObject target)
        {
            // Each cell passed is lit fully and then fades back to 0.3 alpha over half a second,
            // leaving a short trail behind the moving light.
            target.GetComponent<UISprite>().alpha = 1;
            TweenAlpha tw = TweenAlpha.Begin(target, 0.5f, 0.3f);
            tw.method = UITweener.Method.EaseOut;
        }
        public void ShowUi()
        {
            if (Anim)
            {
                AnimationClip clip = Anim.GetClip("BonusGame_In");
                if (clip)
                {
                    Anim.enabled = true;
                    Anim.Play("BonusGame_In");
                }
            }
        }
        public void HideUi()
        {
            if (this.gameObject.activeSelf == false) return;
            float time = 0;
            if (Anim)
            {
                AnimationClip clip = Anim.GetClip("BonusGame_Out");
                if (clip)
                {
                    Anim.enabled = true;
                    Anim.Play("BonusGame_Out");
                    time = clip.length;
                }
            }
            // StopAllCoroutines also ends a spin that is still running, so its completion step
            // does not run.
            StopAllCoroutines();
            StartCoroutine(yieldHide(time));
        }
        IEnumerator yieldHide(float time)
        {
            // Stops the clip of that name after the wait, once HideUi's exit clip has played.
            yield return new WaitForSeconds(time);
            if (Anim) Anim.Stop("BonusGame_Out");
            this.gameObject.SetActive(false);
        }
    }
}
