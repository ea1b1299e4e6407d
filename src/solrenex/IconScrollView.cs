/*
 * Animates a slot reel of five columns and three rows. IconScrollView owns five SubIconView
 * columns, splits each 15-byte row-major result into per-column arrays, and ticks every column
 * from Update. Each column moves four IconItems through a state machine: back up, accelerate, slow
 * down, then settle onto the result, followed by a short bounce. Stopping cascades: column 0 stops
 * itself after a timer, and each column stops the next once its result symbols are lined up. When
 * the warning flag is set, the stop of column 3 waits two seconds. Column 4's landing calls
 * RollOver.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace solrenex
{
    /// <summary>
    /// One reel column. Three scene items plus a clone form a strip spaced y_max (136) apart, all
    /// at x_position. Wrapping an item up by 544 (4 × 136) keeps the four cycling.
    /// </summary>
    public class SubIconView
    {
        private IconItem[] IconObjArray;
        private IconScrollView ViewParent;

        public bool IsRun = false;

        //最高高度
        float y_max = 136;
        //最小高度
        float y_min = -408;

        //最大速度
        float maxspeed = 2200;
        //最小速度
        float minspeed = 1200;

        //渐增速度
        float addspeed = 800;


        Vector3 firstvector;
        Vector3 lastvector;

        //时间差
        float runtimes = 0;
        //转动计时
        float timerun = 1.2f;
        float nowspeed = 1200;

        //x减去的值
        float x_position;
        /// <summary>
        /// Once true, items 0 to 2 take their result symbols as they wrap to the top, instead of
        /// random ones.
        /// </summary>
        private bool IsCanStop = false;
        /// <summary>
        /// TypeOne backs the strip up and TypeTow accelerates. TypeThree slows to 1800 and waits
        /// for the result symbols, and TypeFour slides them into place. SetResult reuses TypeOne
        /// for the landing bounce.
        /// </summary>
        private enum RunType
        {
            TypeOne,
            TypeTow,
            TypeThree,
            TypeFour
        }

        RunType myruntype;
        /// <summary>
        /// This column's three result ids, top row first. StartRun sets them; the stop logic and
        /// QuitStop read them.
        /// </summary>
        byte[] jieguos;

        private int IconViewID;

        /// <summary>
        /// True from SetResult until the landing bounce ends; Updata plays the bounce while IsRun
        /// is false.
        /// </summary>
        private bool IsPlayAni = false;

        public SubIconView(IconScrollView IconView, int i)
        {
            IconViewID = i;
            ViewParent = IconView;
            // Columns sit 175 apart, so column 2 is at x = 350.
            x_position = i * 175;
            firstvector = new Vector3(x_position, y_max,0);
            lastvector = new Vector3(x_position, y_min, 0);
            IconObjArray = new IconItem[4];
            // Scene items are numbered column by column, so column 1 uses Icon_4 to Icon_6.
            for (int j = 0; j < 3; j++)
            {
                int nameid = i * 3 + j + 1;
                IconObjArray[j] = ViewParent.transform.FindChild("Sprite/Icon_" + nameid.ToString()).GetComponent<IconItem>();
            }

            // The fourth item is a clone of the bottom one, parked at the top slot (y 136), so one
            // symbol is always entering as another leaves.
            GameObject obj = UnityEngine.Object.Instantiate(IconObjArray[2].gameObject) as GameObject;
            obj.transform.parent = IconObjArray[2].transform.parent;
            obj.transform.localPosition = new Vector3(x_position, y_max, 0);
            obj.transform.localScale = Vector3.one;
            IconObjArray[3] = obj.GetComponent<IconItem>();
        }

        private static int stopnum = 0;
        //开始转动
        public void StartRun(byte[] jieguo)
        {
            Init();

            nowspeed = minspeed;
            IsRun = true;
            // TypeOne sets the speed to -1200 on the first frame, so the minspeed set above is
            // overwritten and the strip first moves up.
            myruntype = RunType.TypeOne;
            IsCanStop = false;
            jieguos = jieguo;
            stopnum = 0;
            runtimes = 0f;
        }

        /// <summary>
        /// Enters the slowdown phase. IsCanStop stays false until the speed reaches 1800, so
        /// wrapped symbols stay random until then.
        /// </summary>
        public void Stop()
        {
            myruntype = RunType.TypeThree;
            IsCanStop = false;
        }

        /// <summary>
        /// Ends the spin at once. It writes the results straight onto items 0 to 2, then runs
        /// SetResult without the stop sound, which still starts the bounce.
        /// </summary>
        public void QuitStop()
        {
            IsRun = false;

            for (int i = 0; i < 3; i++)
            {
                IconObjArray[i].SetIcon(jieguos[i]);
            }

            SetResult(false);

        }

        /// <summary>
        /// Sets the three visible symbols without animation; _PrizeData must hold at least three
        /// ids.
        /// </summary>
        public void SetIconArr(byte[] _PrizeData)
        {
            for (int i = 0; i < 3; i++)
            {
                IconObjArray[i].SetIcon(_PrizeData[i]);
            }
        }

        //更新信息
        public void Updata()
        {
            if (IsRun == true)
            {
                // Time since StartRun; only column 0 compares it with timerun.
                runtimes += Time.deltaTime;
                switch (myruntype)
                {
                    //第一次滚动的时候
                    case RunType.TypeOne:

                        // A negative speed moves the strip up, because the move loop subtracts
                        // speed × deltaTime. At 60 fps each frame lifts it 20, so item 0 goes from
                        // 0 past 40 on the third frame.
                        nowspeed = -1200;
                        if (IconObjArray[0].transform.localPosition.y > 40)
                        {//大于40的时候改变状态
                            nowspeed = minspeed;
                            myruntype = RunType.TypeTow;
                            IsCanStop = false;
                        }
                        break;
                    //正常滚动时
                    case RunType.TypeTow:

                        // Acceleration is 800 per second, so from 1200 the 2200 cap is reached
                        // after 1.25 s.
                        if (nowspeed < maxspeed)
                        {
                            nowspeed += addspeed * Time.deltaTime;
                        }
                        else
                        {
                            nowspeed = maxspeed;
                        }

                        // Only column 0 stops on its own, after 1.2 s. The others wait for
                        // StopNext from their left neighbour.
                        if (IconViewID == 0 && runtimes > timerun)
                        {
                            //时间计时达到转动时间时，开始停止转动
                            Stop();
                        }
                        break;
                    //这一步是图标要停止转动时
                    case RunType.TypeThree:

                     
                        // Slows at 1600 per second, twice the acceleration, down to a floor of
                        // 1800. From 2200 this takes 0.25 s.
                        if (nowspeed > 1800)
                        {
                            nowspeed -= addspeed * Time.deltaTime*2;
                        }
                        else
                        {
                            nowspeed = 1800;
                        }

                        if (nowspeed <= 1800)
                        {
                            IsCanStop = true;
                            //如果开奖结果和第一个节点一样的话
                            bool isresultok=true;
                            // The column may land only once items 0 to 2, which take result ids
                            // when they wrap, all show the results in row order.
                            for (int i = 0; i <3; i++)
                            {
                                if (jieguos[i] != IconObjArray[i].IconId)
                                {
                                    isresultok = false;
                                    break;
                                }
                            }


                            if (isresultok)
                            {

                                // Item 0 must still be above its resting y of 0, so that TypeFour
                                // can slide down onto it.
                                if (IconObjArray[0].transform.localPosition.y > 0)
                                {
                                    myruntype = RunType.TypeFour;

                                    // With the warning on, column 2 hands the stop of column 3 to
                                    // the parent's two-second delay instead of stopping it now.
                                    if (ViewParent.IsPlayYuJing == true && (IconViewID == 2))
                                    {
                                        ViewParent.showwait();
                                    }
                                    else
                                    {
                                        StopNext();
                                    }
                                    
                                }
                            }

                        }

                        break;
                    //这一步是当图标要停止转动时的 话
                    case RunType.TypeFour:
                     

                        if (nowspeed > 1800)
                        {
                            nowspeed -= addspeed * Time.deltaTime *2;
                        }
                        else
                        {
                            nowspeed = 1800;
                        }

                        // Predicts item 0's next position. If it would reach or pass 0, the column
                        // snaps to its resting layout instead of overshooting.
                        float foursdasda = IconObjArray[0].transform.localPosition.y - (nowspeed * Time.deltaTime);
                        if (foursdasda <= 0)
                        {
                            SetResult();
                            IsRun = false;
                            // Returns before the move loop, so the positions snapped by SetResult
                            // are kept.
                            return;
                        }
                        break;
                    default:
                        break;
                }

                // Moves all four items by the same step. An item that reaches y_min (-408) moves
                // up 544 into the top slot, so -410 becomes 134.
                for (int i = 0; i < 4; i++)
                {
                    float newheight = IconObjArray[i].transform.localPosition.y;
                    newheight -= nowspeed * Time.deltaTime;
                    if (newheight <= y_min)
                    {
                        //如果超出下边界，则反弹到最上边
                        newheight += 544;
                        //如果可以停转了，则进行图标分配
                        if (i < 3 && IsCanStop == true)
                        {
                            // Only rows 0 to 2 take results; the spare item 3 always gets a random
                            // symbol.
                            IconObjArray[i].SetIcon(jieguos[i]);
                        }
                        else
                        {
                            IconObjArray[i].SetIcon();
                        }

                    }

                    IconObjArray[i].transform.localPosition = new Vector3(x_position, newheight, 0);
                }
            }
            else if (IsPlayAni == true)
            {
                // The landing bounce after SetResult. TypeOne rises at 1200 until item 0 passes
                // 50, then TypeTow falls at 1200 back to 0.
                if (myruntype == RunType.TypeOne)
                {
                    nowspeed = -1200;
                }
                else
                {
                    nowspeed = minspeed;
                }

                if (myruntype == RunType.TypeOne)
                {
                    if (IconObjArray[0].transform.localPosition.y > 50)
                    {
                        nowspeed = minspeed;
                        myruntype = RunType.TypeTow;
                        IsCanStop = false;
                    }
                }
                else
                {
                    float foursdasda = IconObjArray[0].transform.localPosition.y - (nowspeed * Time.deltaTime);
                    if (foursdasda <= 0)
                    {
                        for (int i = 0; i < 4; i++)
                        {
                            // The resting layout is y = 0, -136, -272 and -408.
                            IconObjArray[i].transform.localPosition = new Vector3(x_position, i * -1 * y_max, 0); ;
                        }
                        IsPlayAni = false;
                        return;
                    }
                }

                // During the bounce every item follows item 0 at a fixed 136 spacing, so no
                // wrapping or symbol changes happen.
                float newheight = IconObjArray[0].transform.localPosition.y;
                newheight -= nowspeed * Time.deltaTime;
                for (int i = 0; i < 4; i++)
                {
                    float fangtodasdsa = newheight - i * y_max;
                    IconObjArray[i].transform.localPosition = new Vector3(x_position, fangtodasdsa, 0);
                }
            }
        }

        private void StopNext()
        {
            // Column 4 has no right neighbour, so the cascade ends there.
            if (IconViewID < 4)
            {
                ViewParent.IconObjArray[IconViewID + 1].Stop();
            }
        }

        /// <summary>
        /// Replaces each visible item showing id 7 with cbAnzingToIndex and hides its ray. Returns
        /// true if at least one item changed; only rows 0 to 2 are checked.
        /// </summary>
        public bool ReSetReRultIcon(byte cbAnzingToIndex)
        {
            bool isok = false;
            for (int i = 0; i < 3; i++)
            {
                if (IconObjArray[i].IconId == 7)
                {
                    IconObjArray[i].PlayAni(cbAnzingToIndex);
                    isok = true;
                }
            }
            
            return isok;
        }

        public void PlayAni(int code)
        {
            IconObjArray[code].PlayAni();
        }

        // 播放红包动效
        public void PlayHongBaoAnim(int code, long money)
        {
            IconObjArray[code].PlayHongBaoAnim(money);
        }

        /// <summary>
        /// Before returning its local position, this switches the item to the last IconName entry,
        /// id 12.
        /// </summary>
        public Vector3 GetItemPos(int code)
        {
            IconObjArray[code].SetIcon(12);
            return IconObjArray[code].transform.localPosition;
        }

        public void Init()
        {
            for (int i = 0; i < 4; i++)
            {
                IconObjArray[i].init();
            }
        }


        /// <summary>
        /// Puts the column at rest, starts the landing bounce, and plays a stop sound unless
        /// playaudio is false. QuitStop reaches here for every column, so column 4 calls RollOver
        /// on that path too.
        /// </summary>
        private void SetResult(bool playaudio=true)
        {
            IsPlayAni = true;
            myruntype = RunType.TypeOne;
            for (int i = 0; i < 4; i++)
            {
                IconObjArray[i].transform.localPosition = new Vector3(x_position, i* -1 * y_max, 0);
            }

            if (IconViewID == 4)
            {
                GameUIManager.Instance.RollOver();
            }

            // Column 3 closes the warning: it cancels any pending delayed stop, turns the side
            // rays off and uses the special stop sound.
            if (ViewParent.IsPlayYuJing == true && IconViewID == 3)
            {
                ViewParent.hiedwait();
                if (playaudio == true)
                {
                    EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("stoplinespecail"));
                }
            }
            else
            {
                if (playaudio == true)
                {
                    EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("stopline"));
                }
            }
        }
    }

    /// <summary>
    /// Owns the five columns and turns row-major 15-cell results, where index = row × 5 + column,
    /// into work for each column.
    /// </summary>
    public class IconScrollView : MonoBehaviour
    {
        //每个图标的对象
        [NonSerialized]
        public SubIconView[] IconObjArray;

        //是否播放预警
        [NonSerialized]
        public bool IsPlayYuJing = false;

        /// <summary>
        /// Symbol ids that CheckYuJing looks for.
        /// </summary>
        private int[] yujingarray = { 9 ,10,11};

        void Awake()
        {
            IsPlayYuJing = false;
            IconObjArray = new SubIconView[5];
            for (int i = 0; i < 5; i++)
            {
                IconObjArray[i] = new SubIconView(this,i);
            }
        }

        /// <summary>
        /// True if any column replaced an id-7 symbol.
        /// </summary>
        public bool ReSetReRultIcon(byte cbAnzingToIndex)
        {
            bool isok = false;
            for (int i = 0; i < 5; i++)
            {
                if (IconObjArray[i].ReSetReRultIcon(cbAnzingToIndex) == true)
                {
                    isok = true;
                }
            }
            return isok;
        }

        //获取线数据，中奖结果对应的下标
        private bool GetLineData(byte LineIndex, byte[] Data)
        {
            byte[,] LineData = { 
                                   {5,6,7,8,9},
                                   {0,1,2,3,4},
                                   {10,11,12,13,14},
                                   {0,6,12,8,4},
                                   {10,6,2,8,14},
                                   {0,1,7,3,4},
                                   {10,11,7,13,14},
                                   {5,1,2,3,9},
                                   {5,11,12,13,9},
                               };

            // Index 9 and above returns false and leaves Data untouched.
            if (LineIndex >= 9)
            {
                return false;
            }

            for (int i = 0; i < 5; i++)
            {
                Data[i] = LineData[LineIndex, i];
            }

            return true;
        }


        /// <summary>
        /// LineDataCode marks with 1 which of the line's five cells animate. Unknown lines do
        /// nothing.
        /// </summary>
        public void ShowWinAni(int LineIndex, byte[] LineDataCode)
        {
            byte[] DataArry = new byte[5];

            if (GetLineData((byte)LineIndex, DataArry) == false)
            {
                return;
            }

            for (int i = 0; i < 5; i++)
            {
                if (LineDataCode[i] == 1)
                {
                    PlayIconAni(DataArry[i]);
                }
            }
        }

        private void PlayIconAni(byte Index)
        {
            if (Index < 0 || Index >= 15)
            {
                return;
            }

            // Row and column come from the cell index: 12 gives row 2, column 2, and 8 gives row
            // 1, column 3.
            int code = Index / 5;
            int position = Index % 5;

            IconObjArray[position].PlayAni(code);
        }


        public void Init()
        {
            for (int i = 0; i < 5; i++)
            {
                IconObjArray[i].Init();
            }
        }

        // 设置开始时的图片
        public void SetInitPrize(byte[] gameResult)
        {
            // Turns the 15 row-major bytes into five 3-byte columns. Cell 7 (row 1, column 2) goes
            // to temArray[2][1].
            byte[][] temArray = new byte[5][];
            for (int i = 0; i < 15; i++)
            {
                int row = i / 5;
                int column = i % 5;
                if (temArray[column] == null)
                {
                    temArray[column] = new byte[3];
                }
                temArray[column][row] = gameResult[i];
            }

            for (int j = 0; j < 5; j++)
            {
                IconObjArray[j].SetIconArr(temArray[j]);
            }
        }

        //运行游戏
        public void StartRun(byte[] byGameResult,bool isFree)
        {
            // Same split as SetInitPrize. Columns 1 and 2 are then passed to the warning check.
            byte[][] array = new byte[5][];
            for (int i = 0; i < 15; i++)
            {
                int row = i / 5;
                int column = i % 5;
                if (array[column] == null)
                {
                    array[column] = new byte[3];
                }
                array[column][row] = byGameResult[i];
            }


            for (int i = 0; i < 5; i++)
            {
                IconObjArray[i].StartRun(array[i]);
            }

            // In free mode the warning never plays.
            if (isFree==false)
            {
                IsPlayYuJing = CheckYuJing(array[1], array[2]);
            }
            else
            {
                IsPlayYuJing = false;
            }
        }

        /// <summary>
        /// True when one of the ids 9, 10 or 11 shows in both column 1 and column 2. It must be the
        /// same id, so 9 in one column and 10 in the other gives false.
        /// </summary>
        private bool CheckYuJing(byte[] bytes_1,byte[] bytes_2)
        {
            for (int i = 0; i < yujingarray.Length; i++)
            {
                bool yujing_1 = false;
                bool yujing_2 = false;
                for (int j = 0; j < 3; j++)
                {
                    if (bytes_1[j] == yujingarray[i])
                    {
                        yujing_1 = true;
                    }
                }

                for (int j = 0; j < 3; j++)
                {
                    if (bytes_2[j] == yujingarray[i])
                    {
                        yujing_2 = true;
                    }
                }


                if (yujing_1 == true && yujing_2 == true)
                {
                    return true;
                }
            }


            return false;
        }
        /// <summary>
        /// Stops every column at once, then cancels any pending delayed stop.
        /// </summary>
        public void QuitStop()
        {
            for (int i = 0; i < 5; i++)
            {
                IconObjArray[i].QuitStop();
            }

            hiedwait();
        }


        public void showwait()
        {
            // After two seconds, waittostopnext stops column 3, and column 3's own landing then
            // stops column 4.
            base.Invoke("waittostopnext", 2);

            GameUIManager.Instance.GameUISetSideRayState(true);
        }

        void waittostopnext()
        {
            IconObjArray[3].Stop();
        }

        /// <summary>
        /// Cancels only a pending delayed stop; the side rays go off either way.
        /// </summary>
        public void hiedwait()
        {
            if (base.IsInvoking("waittostopnext") == true)
            {
                base.CancelInvoke("waittostopnext");
            }
            GameUIManager.Instance.GameUISetSideRayState(false);
        }

        /// <summary>
        /// 播放红包动画
        /// </summary>
        /// <param name="prizePosArr"></param>
        /// <param name="redPoints"></param>
        /// <param name="redCount"></param>
        public void PlayHongBaoAnimation(byte[] prizePosArr ,byte[] redPoints, int redCount,long betVlue)
        {
            // redPoints is consumed in scan order of the cells holding id 11. If cells 3 and 7
            // hold it, cell 3 gets redPoints[0] × betVlue and cell 7 gets redPoints[1] × betVlue.
            int temIndex = 0;
            for (int i = 0; i < prizePosArr.Length; i++ )
            {
                if (prizePosArr[i] == 11)
                {
                    int code = i / 5;
                    int position = i % 5;
                    IconObjArray[position].PlayHongBaoAnim(code, redPoints[temIndex] * betVlue);
                    temIndex++;
                }
            }
        }

        /// <summary>
        /// Collects the local positions of cells holding id 8, shifted by (-350, 153, 0). The
        /// lookup also switches those items to id 12.
        /// </summary>
        public List<Vector3> GetCaiShenPos(byte[] prizePosArr)
        {
            List<Vector3> list = new List<Vector3>();
            for (int i = 0; i < prizePosArr.Length; i++)
            {
                if (prizePosArr[i] == 8)
                {
                    int code = i / 5;
                    int position = i % 5;
                    Vector3 v =  IconObjArray[position].GetItemPos(code);
                    list.Add(v + new Vector3(-350,153, 0));
                }
            }
            return list;
        }

        /// <summary>
        /// A Stop that a column sends to its right neighbour takes effect in the same frame, since
        /// that neighbour updates later in the loop.
        /// </summary>
        void Update()
        {
            for (int i = 0; i < 5; i++)
            {
                IconObjArray[i].Updata();
            }
        }
    }
}
