/*
 * Animates one reel column of four IconItem symbols scrolling downward. Updata runs a state
 * machine started by StartRun: a short upward pull, acceleration, deceleration once Stop is
 * called, and a final glide to the resting row. Column 0 stops itself after timerun seconds, and
 * each column, once its targets are in view, stops the next one through the parent. Wrapping
 * symbols get random ids until deceleration lets the target ids in jieguos into the three visible
 * slots. SetResult snaps the items into place and starts a small bounce, and column 2 also ends
 * the whole spin.
 */
using UnityEngine;

namespace _316
{
    public class SubIconView
    {
        //子view所包含的Item
        private IconItem[] IconObjArray;

        //父亲
        private IconScrollView ViewParent;

        //我的状态
        private enum RunType
        {
            /// <summary>
            /// 拉长
            /// </summary>
            TypeOne,
            /// <summary>
            /// 加速
            /// </summary>
            TypeTow,
            /// <summary>
            /// 减速
            /// </summary>
            TypeThree,
            /// <summary>
            /// 等待回弹
            /// </summary>
            TypeFour
        }

        #region 赋值属性
        const float y_gap = 96f;

        /// <summary>
        /// 190 is also the spacing between items during the bounce and the spawn height of the
        /// fourth item.
        /// </summary>
        const float y_max = 190f;

        /// <summary>
        /// Items reaching -570 wrap upward by 760, four cells of 190.
        /// </summary>
        const float y_min = -570;

        const float maxspeed = 2200;

        const float minspeed = 1200;

        /// <summary>
        /// Acceleration in units per second squared; deceleration uses twice this.
        /// </summary>
        const float addspeed = 800;

        /// <summary>
        /// Seconds column 0 spins before stopping itself.
        /// </summary>
        const float timerun = 1.2f;
        #endregion

        Vector3 firstvector;

        Vector3 lastvector;

        /// <summary>
        /// 是否开始转动
        /// </summary>
        public bool IsRun = false;

        /// <summary>
        /// Positive speed moves items down, negative moves them up.
        /// </summary>
        private float nowspeed = minspeed;

        private float x_position;

        private bool IsCanStop;

        RunType myruntype;

        /// <summary>
        /// Target ids for the three visible items, assigned only in StartRun; QuitStop and the wrap
        /// step read it, so StartRun must run first.
        /// </summary>
        byte[] jieguos;

        int IconViewID;

        /// <summary>
        /// Vertical offset of the resting row: 0 for three symbols, -94 for two.
        /// </summary>
        int ipos_y_gap;

        /// <summary>
        /// True while the post-stop bounce runs; Updata reaches that branch only when IsRun is
        /// false.
        /// </summary>
        bool IsPlayAni = false;

        float runtimes = 0f;

        public SubIconView(IconScrollView IconView, int i)
        {
            this.IconViewID = i;
            this.ViewParent = IconView;
            // Columns sit 190 units apart: 0, 190, 380.
            this.x_position = i * 190;
            firstvector = new Vector3(x_position, y_max, 0);
            lastvector = new Vector3(x_position, y_min, 0);
            IconObjArray = new IconItem[4];
            for (int a = 0; a < 3; a++)
            {
                // Column i uses children Icon_(3i+1) to Icon_(3i+3); e.g. column 1 finds Icon_4,
                // Icon_5, Icon_6.
                int temp = i * 3 + a + 1;
                IconObjArray[a] = this.ViewParent.transform.FindChild("Sprite/Icon_" + temp).GetComponent<IconItem>();
            }

            // A copy of the third item becomes a fourth, so four items cover the 760-unit wrap
            // cycle.
            GameObject go = (GameObject)GameObject.Instantiate(this.IconObjArray[2].gameObject);
            go.transform.parent = this.IconObjArray[2].transform.parent;
            go.transform.localPosition = new Vector3(x_position, y_max, 0);
            go.transform.localScale = Vector3.one;
            this.IconObjArray[3] = go.GetComponent<IconItem>();
        }
        static int stopnum = 0;

        /// <summary>
        /// 自己转一转(主要兼容新手)
        /// </summary>
        public void StartRun(byte[] jieguo, bool isThree)
        {
            Init();
            nowspeed = minspeed;
            this.IsRun = true;
            this.myruntype = RunType.TypeOne;
            this.IsCanStop = false;
            this.jieguos = jieguo;
            stopnum = 0;
            runtimes = 0f;
            if (!isThree)
            {
                // -94 moves the resting row so a two-symbol column sits centred, half a cell lower
                // than a full column.
                ipos_y_gap = -94;
            }
            else
            {
                ipos_y_gap = 0;
            }
        }

        /// <summary>
        /// 停止
        /// </summary>
        public void Stop()
        {
            // Only the state changes here; the speed drops over the following frames.
            myruntype = RunType.TypeThree;
            this.IsCanStop = false;
        }

        /// <summary>
        /// 结束转动直接设置结果
        /// </summary>
        public void QuitStop()
        {
            this.IsRun = false;
            for (int a = 0; a < 3; a++)
            {
                // Sets the targets directly without motion; SetResult(false) then snaps positions
                // without the stop sound.
                this.IconObjArray[a].SetIcon(this.jieguos[a]);
            }
            SetResult(false);
        }

        /// <summary>
        /// 进入游戏前先设置
        /// </summary>
        /// <param name="_PrizeData"></param>
        public void SetIconArr(byte[] _PrizeData)
        {
            for (int i = 0; i < 3; i++)
            {
                IconObjArray[i].SetIcon(_PrizeData[i]);
            }
        }

        public void Updata()
        {
            if (IsRun)
            {
                this.runtimes += Time.deltaTime;
                switch (this.myruntype)
                {
                    //初始状态拉长动画
                    case RunType.TypeOne:
                        // Negative speed pulls the column up first; once item 0 rises above 40 it
                        // starts falling at minspeed.
                        nowspeed = -1200;
                        if (this.IconObjArray[0].transform.localPosition.y > 40)
                        {
                            nowspeed = minspeed;
                            this.myruntype = RunType.TypeTow;
                            IsCanStop = false;
                        }
                        break;
                    //初次转
                    case RunType.TypeTow:
                        if (nowspeed < maxspeed)
                        {
                            // At 800 per second squared, going from 1200 to 2200 takes 1.25 s,
                            // with the last step clamped.
                            nowspeed += addspeed * Time.deltaTime;
                        }
                        else
                        {
                            nowspeed = maxspeed;
                        }
                        // Only column 0 stops on a timer; columns 1 and 2 wait for StopNext from
                        // the column before.
                        if (this.IconViewID == 0 && this.runtimes > timerun)
                        {
                            Stop();
                        }
                        break;
                    //速度降低
                    case RunType.TypeThree:
                        if (nowspeed > 1800)
                        {
                            // Speed falls at 1600 per second squared, so from 2200 it reaches 1800
                            // in 0.25 s.
                            nowspeed -= addspeed * Time.deltaTime * 2;
                        }
                        else
                        {
                            nowspeed = 1800;
                        }
                        if (nowspeed <= 1800)
                        {
                            // From here on, wrapping items take their target ids, so the result
                            // appears within one cycle.
                            IsCanStop = true;
                            bool sss = true;
                            for (int a = 0; a < 3; a++)
                            {
                                if (jieguos[a] != this.IconObjArray[a].IconId)
                                {
                                    sss = false;
                                    break;
                                }
                            }
                            if (sss)
                            {
                                // Waits until all three targets are shown and item 0 is above 0,
                                // which leaves room for the glide down to rest.
                                if (this.IconObjArray[0].transform.localPosition.y > 0)
                                {
                                    this.myruntype = RunType.TypeFour;
                                    StopNext();
                                }
                            }
                        }
                        break;
                    //设置结果
                    case RunType.TypeFour:
                        if (nowspeed > 1800)
                        {
                            nowspeed -= addspeed * Time.deltaTime * 2;
                        }
                        else
                        {
                            nowspeed = 1800;
                        }
                        // Predicts item 0's next position relative to the resting row; stopping
                        // before the move, when it would reach or pass the row, prevents
                        // overshoot.
                        float ndd = this.IconObjArray[0].transform.localPosition.y - nowspeed * Time.deltaTime - ipos_y_gap;
                        if (ndd <= 0)
                        {
                            SetResult();
                            this.IsRun = false;
                            return;
                        }
                        break;
                }
                for (int a = 0; a < 4; a++)
                {
                    float ndd = this.IconObjArray[a].transform.localPosition.y;

                    ndd -= nowspeed * Time.deltaTime;
                    if (ndd <= y_min)
                    {
                        // E.g. -575 becomes 185, back above the top item.
                        ndd += 760;
                        //前三个图标使用设置的结果
                        if (a < 3 && IsCanStop)
                        {
                            this.IconObjArray[a].SetIcon(jieguos[a]);
                        }
                        else
                        {
                            this.IconObjArray[a].SetIcon();
                        }
                    }
                    this.IconObjArray[a].transform.localPosition = new Vector3(x_position, ndd, 0);
                }
            }
            else if (IsPlayAni)
            {
                // Speed is reset every frame: upward at 1200 while rising, then downward at
                // minspeed.
                if (this.myruntype == RunType.TypeOne)
                {
                    nowspeed = -1200;
                }
                else
                {
                    nowspeed = minspeed;
                }
                if (this.myruntype == RunType.TypeOne)
                {
                    // Rises until item 0 passes 50; with offset 0 this takes about 50/1200 ≈ 0.04
                    // s.
                    if (this.IconObjArray[0].transform.localPosition.y > 50)
                    {
                        nowspeed = minspeed;
                        this.myruntype = RunType.TypeTow;
                        IsCanStop = false;
                    }
                }
                else
                {
                    // Falls until item 0 would reach the resting row, then snaps all four items
                    // exactly into place and ends the bounce.
                    float ndd = this.IconObjArray[0].transform.localPosition.y - nowspeed * Time.deltaTime - ipos_y_gap;
                    if (ndd <= 0)
                    {
                        for (int a = 0; a < 4; a++)
                        {
                            this.IconObjArray[a].transform.localPosition = new Vector3(x_position, a * -190 + ipos_y_gap);
                        }
                        IsPlayAni = false;
                        return;
                    }
                }
                float nd = this.IconObjArray[0].transform.localPosition.y;
                nd -= nowspeed * Time.deltaTime;
                for (int a = 0; a < 4; a++)
                {
                    // Items are spaced 190 apart below item 0.
                    float ndd = nd - a * y_max;
                    this.IconObjArray[a].transform.localPosition = new Vector3(x_position, ndd, 0);
                }
            }
        }
        /// <summary>
        /// 停掉下一列
        /// </summary>
        private void StopNext()
        {
            // Column 2 is last, so the stop chain 0 → 1 → 2 ends here.
            if (IconViewID < 2)
            {
                this.ViewParent.IconObjArray[IconViewID + 1].Stop();
            }
        }

        /// <summary>
        /// 设置初始抽奖结果
        /// </summary>
        public bool ReSetReRultIcon(byte cbAnzingToIndex)
        {
            bool IsAnyType = false;

            for (int i = 0; i < 3; i++)
            {
                // Symbol-7 cells are replaced with the given code through IconItem.PlayAni(byte),
                // which also hides their glow.
                if (IconObjArray[i].IconId == 7)
                {
                    IconObjArray[i].PlayAni(cbAnzingToIndex);
                    IsAnyType = true;
                }
            }
            return IsAnyType;   
        }

        /// <summary>
        /// 播放动画
        /// </summary>
        /// <param name="code"></param>
        public void PlayAni(int code)
        {
            // code indexes items 0–3; 1 is the middle visible symbol.
            this.IconObjArray[code].PlayAni();
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public void Init()
        {
            for (int a = 0; a < 4; a++)
            {
                this.IconObjArray[a].init();
            }
        }

        /// <summary>
        /// 设置位置
        /// </summary>
        private void SetResult(bool playaudio=true)
        {
            // With IsRun false, Updata runs the bounce branch from the next frame.
            IsPlayAni = true;
            myruntype = RunType.TypeOne;
            for (int a = 0; a < 4; a++)
            {
                // Rest heights from item 0 down are offset, offset-190, offset-380, offset-570.
                this.IconObjArray[a].transform.localPosition = new Vector3(x_position, a * -190 + ipos_y_gap);
            }
            // Column 2 stops last in the chain, so its settling finishes the spin for all columns.
            if (IconViewID == 2)
            {
                //停掉所有音效
                EventManager.Instance.Excute(AUDIOMANAGER.STOPALLSOURCE);
                                //结束转动
                GameUIManager.Instance.RollOver();
            }

            if (playaudio)
            {
                EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("stopline"));
            }

        }
    }
}
