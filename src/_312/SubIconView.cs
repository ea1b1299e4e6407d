/*
 * Animates one reel column of three visible icons plus one cloned spare, moving all four down and
 * wrapping any that pass the bottom back to the top. Updata, called each frame by the parent, runs
 * a staged state machine: a short upward kick, acceleration, then deceleration while result icons
 * are fed in, a final glide to rest, and a small bounce. Columns stop in a chain: column 0 stops
 * itself on a timer, and each column that settles on its results stops the next one. When the
 * warning flag is set, column 2 hands that step to the parent instead.
 */
using Common;
using UnityEngine;

namespace _312
{
    public class SubIconView
    {
        enum RunType
        {
            TypeOne = 0,
            TypeTow = 1,
            TypeThree = 2,
            TypeFour = 3
        }
        /// <summary>
        /// Slots are 152 apart, and the four slots span 152 down to -456, a full loop of 608.
        /// </summary>
        const float y_max = 152;
        const float y_min = -456;
        const float maxspeed = 2200f;
        const float minspeed = 1200f;
        const float addspeed = 800f;
        const float timerun = 1.2f;
        IconItem[] IconObjArray;
        IconScrollView ViewParent;
        Vector3 firstvector;
        Vector3 lastvector;
        public bool IsRun;

        float x_position;
        float nowspeed = minspeed;
        /// <summary>
        /// Once this is true, icons 0 to 2 that wrap take their result ids instead of random ones.
        /// </summary>
        bool IsCanStop;
        RunType myruntype;
        byte[] jieguos;
        int IconViewID;
        bool IsPlayAni;
        float runtimes = 0;
        public SubIconView(IconScrollView IconView, int i)
        {
            IconViewID = i;
            ViewParent = IconView;
            // Columns are 180 apart in x, so column 3 sits at 540.
            x_position = i * 180;
            firstvector = new Vector3(x_position, y_max);
            lastvector = new Vector3(x_position, y_min);
            IconObjArray = new IconItem[4];
            for (int j = 0; j < 3; ++j)
            {
                int t = i * 3 + j + 1;
                IconObjArray[j] = ViewParent.transform.FindChild("Sprite/Icon_" + t.ToString()).GetComponent<IconItem>();
            }

            // The spare is cloned from the third icon and parked at the top slot, so a fourth icon
            // fills the gap entering from above as the others wrap.
            GameObject temp = GameObject.Instantiate(IconObjArray[2].gameObject);
            temp.transform.parent = IconObjArray[2].transform.parent;
            temp.transform.localPosition = new Vector3( x_position, y_max, 0 );
            temp.transform.localScale = Vector3.one;
            IconObjArray[3] = temp.GetComponent<IconItem>();
        }
        static int stopnum = 0;
        public void StartRun(byte[] jieguo)
        {
            Init();
            nowspeed = minspeed;
            IsRun = true;
            myruntype = RunType.TypeOne;
            IsCanStop = false;
            jieguos = jieguo;
            stopnum = 0;
            runtimes = 0;
        }

        public void Stop()
        {
            myruntype = RunType.TypeThree;
            IsCanStop = false;
        }

        public void QuitStop()
        {
            IsRun = false;
            for (int i = 0; i < 3; ++i)
                IconObjArray[i].SetIcon(jieguos[i]);
            SetResult(false);
        }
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
                runtimes += Time.deltaTime;
                switch (myruntype)
                {
                    case RunType.TypeOne:
                        // A negative speed moves the icons upward, giving a short lift before the
                        // spin until icon 0 rises above 40.
                        nowspeed = -1200;
                        if (IconObjArray[0].transform.localPosition.y > 40)
                        {
                            nowspeed = minspeed;
                            myruntype = RunType.TypeTow;
                            IsCanStop = false;
                        }
                        break;
                    case RunType.TypeTow:
                        if (nowspeed < maxspeed)
                        {
                            // Speed rises by 800 per second from 1200 and reaches the 2200 cap
                            // after about 1.25 seconds.
                            nowspeed += addspeed * Time.deltaTime;
                        }
                        else
                        {
                            nowspeed = maxspeed;
                        }

                        // Only column 0 stops on a timer; the others wait for StopNext from the
                        // column before them.
                        if (IconViewID == 0 && runtimes > timerun)
                        {
                            Stop();
                        }
                        break;
                    case RunType.TypeThree:
                        // Decelerating at 1600 per second, speed drops from 2200 to 1800 in 0.25
                        // seconds.
                        if (nowspeed > 1800)
                            nowspeed -= addspeed * Time.deltaTime * 2;
                        else
                            nowspeed = 1800;

                        if (nowspeed <= 1800)
                        {
                            IsCanStop = true;
                            bool isstop = true;
                            // The column may stop only after all three result icons have been fed
                            // in by wrapping, which is checked by id.
                            for (int j = 0; j < 3; ++j)
                            {
                                if (jieguos[j] != IconObjArray[j].IconId)
                                {
                                    isstop = false;
                                    break;
                                }
                            }
                            if (isstop)
                            {
                                // Waiting until icon 0 is above 0 leaves room for the final glide
                                // down to rest.
                                if (IconObjArray[0].transform.localPosition.y > 0)
                                {
                                    myruntype = RunType.TypeFour;

                                    if (ViewParent.IsPlayYuJing && IconViewID == 2)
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
                    case RunType.TypeFour:
                        if (nowspeed > 1800)
                            nowspeed -= addspeed * Time.deltaTime * 2;
                        else
                            nowspeed = 1800;
                        // The stop is taken a step early: if this frame's move would reach or
                        // cross 0, the column snaps to rest instead of overshooting.
                        float temp = IconObjArray[0].transform.localPosition.y - nowspeed * Time.deltaTime;
                        if (temp <= 0)
                        {
                            SetResult();
                            IsRun = false;
                            return;
                        }
                        break;
                }

                for (int i = 0; i < 4; ++i)
                {
                    float tempy = IconObjArray[i].transform.localPosition.y;

                    tempy -= nowspeed * Time.deltaTime;


                    if (tempy <= y_min)
                    {
                        // Adding 608 moves an icon at -456 or below back to the top and keeps the
                        // overshoot, so -460 becomes 148.
                        tempy += 608;
                        // The spare at index 3 has no result and always gets a random icon.
                        if (i < 3 && IsCanStop)
                        {
                            IconObjArray[i].SetIcon(jieguos[i]);
                        }
                        else
                        {
                            IconObjArray[i].SetIcon();
                        }
                    }

                    IconObjArray[i].transform.localPosition = new Vector3(x_position, tempy);
                }
            }
            else if (IsPlayAni)
            {
                // The bounce reuses RunType: TypeOne lifts the icons at 1200 until icon 0 passes
                // 50, then TypeTow drops them at 1200 back to 0.
                if (myruntype == RunType.TypeOne)
                    nowspeed = -1200;
                else
                    nowspeed = minspeed;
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
                    float temp = IconObjArray[0].transform.localPosition.y - nowspeed * Time.deltaTime;
                    if (temp <= 0)
                    {
                        for (int i = 0; i < 4; ++i)
                            IconObjArray[i].transform.localPosition = new Vector3(x_position, i * -1 * y_max);
                        IsPlayAni = false;
                        return;
                    }
                }
                float tempy = IconObjArray[0].transform.localPosition.y;
                tempy -= nowspeed * Time.deltaTime;
                for (int i = 0; i < 4; ++i)
                {
                    // All four icons follow icon 0 at a fixed 152 spacing, so no wrap is needed
                    // during the bounce.
                    float tempy1 = tempy - i * y_max;
                    IconObjArray[i].transform.localPosition = new Vector3(x_position, tempy1);
                }

            }
        }

        void StopNext()
        {
            // Column 4 is the last column, so it has no next column to stop.
            if (IconViewID < 4)
                ViewParent.IconObjArray[IconViewID + 1].Stop();
        }
        public bool ReSetReRultIcon(byte cbAnzingToIndex)//中奖开始播放动画
        {
            bool isplay = false;
            for (int i = 0; i < 3; i++)
            {
                // Every icon with id 7 in this column has its sprite swapped to cbAnzingToIndex,
                // which also changes its IconId.
                if (IconObjArray[i].IconId == 7)  //火车特殊图标
                {
                    IconObjArray[i].PlayAni(cbAnzingToIndex);
                    isplay = true;
                }
            }
            return isplay;
        }

        public void PlayAni(int code)
        {
            // code is the row, 0 to 2, within this column.
            IconObjArray[code].PlayAni();
        }
        public void Init()
        {
            for (int i = 0; i < 4; i++)
            {
                IconObjArray[i].init();
            }
        }
        void SetResult( bool playaudio =true)
        {
            // Sets up the bounce that the IsPlayAni branch of Updata handles, starting in TypeOne.
            IsPlayAni = true;
            myruntype = RunType.TypeOne;

            for (int i = 0; i < 4; ++i)
                IconObjArray[i].transform.localPosition = new Vector3(x_position, i * -1 * y_max);

            // Column 4 is the last to settle, so it notifies the game UI through RollOver.
            if ( IconViewID == 4 )
            {
                GameUIManager.Instance.RollOver();
            }


            // When column 3 settles, the warning wait ends: any pending delayed stop and the side
            // ray are cleared. QuitStop passes false here so no sound plays.
            if (ViewParent.IsPlayYuJing && IconViewID == 3 )
            {
                ViewParent.hiedwait();
                if (playaudio)
                {
                    EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("stoplinespecail"));
                }
            }
            else if (playaudio)
            {
                EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("stopline"));
            }
        }
    }
}
