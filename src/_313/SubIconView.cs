/*
 * Animates one reel column: three visible IconObj cells plus a cloned fourth cell that wraps from
 * the bottom back to the top. A run passes through four phases in Updata: a short upward pull,
 * acceleration to maxspeed, a slowdown after Stop, and a final glide into the resting slots.
 * Stopping cascades from column to column. Column 0 stops itself after timerun seconds, and each
 * column, once its result icons line up, stops the next through StopNext; when IsPlayYuJing is
 * set, column 2 hands that step to the parent's delayed timer. After landing, SetResult starts a
 * small bounce that the IsPlayAni branch plays.
 */
using UnityEngine;
namespace _313
{
    public class SubIconView
    {
        private enum RunType
        {
            TypeOne = 0,
            TypeTow = 1,
            TypeThree=2,
            TypeFour=3
        }

        /// <summary>
        /// Cells sit 146 units apart; y_max is the slot above the top row and y_min, four steps of
        /// 146 lower, is where a cell leaves at the bottom.
        /// </summary>
        const float y_max = 146;
        const float y_min = -438;

        /// <summary>
        /// Speeds are units per second scaled by Time.deltaTime each frame; a positive speed moves
        /// cells downward.
        /// </summary>
        const float maxspeed = 2200;
        const float minspeed = 1200;
        const float addspeed = 800;
        const float timerun = 1.2f;
        float nowspeed=minspeed;

        IconObj[] IconObjArray;
        IconScrollView ViewParent;            // 显示view 
        Vector3 firstvector;                         // 第一个座标
        Vector3 lastvector;
        public bool IsRun = false;                   // 是否正在运行
        float x_position;
        bool IsCanStop = false;
        RunType myruntype = RunType.TypeOne;
        byte[] jieguos;
        int IconViewID;
        bool IsPlayAni = false;
        float runtimes = 0;
        public SubIconView(IconScrollView IconView, int i)
        {
            IconViewID = i;
            ViewParent = IconView;
            // Columns are 174 units apart along x, so column 4 sits at x = 696.
            x_position = i * 174;
            firstvector = new Vector3(x_position, y_max, 0);
            lastvector = new Vector3(x_position, y_min, 0);
    
            IconObjArray = new IconObj[4];
            // Cells are named column by column, so column 1 uses Icon_4, Icon_5 and Icon_6.
            for (int j = 0; j < 3; j++)
            {
                int NameID = i * 3 + j + 1;
                IconObjArray[j] = ViewParent.transform.FindChild("Sprite/Icon_" + NameID.ToString()).GetComponent<IconObj>();
            }
            // The fourth cell is a copy of the bottom cell placed at y_max, so a spare cell waits
            // above the view while the column scrolls.
            GameObject AddObj = GameObject.Instantiate(IconObjArray[2].gameObject) as GameObject;
            AddObj.transform.parent = IconObjArray[2].transform.parent;
            AddObj.transform.localPosition=new Vector3(x_position,y_max,0);
            AddObj.transform.localScale = Vector3.one;
            IconObjArray[3] = AddObj.GetComponent<IconObj>();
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

        /// <summary>
        /// Enters the slowdown phase; IsCanStop stays false until speed has dropped to 1800, so
        /// result icons are not injected earlier.
        /// </summary>
        public void Stop()
        {
            myruntype = RunType.TypeThree;
            IsCanStop = false;
       }

        /// <summary>
        /// Ends the run at once by writing the three result icons directly and settling without the
        /// stop sound.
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

        public void Updata()
        {
            if (IsRun)
            {
                runtimes+=Time.deltaTime;
                switch (myruntype)
                {
                    case RunType.TypeOne:

                        // Phase one moves cells upward (negative speed) until the top cell rises
                        // above y = 40, then switches to downward acceleration.
                        nowspeed = -(minspeed);
                        if (IconObjArray[0].transform.localPosition.y > 40)
                        {
                            nowspeed = (minspeed);
                            myruntype = RunType.TypeTow;
                            IsCanStop = false;
                        }
                        break;
                    case RunType.TypeTow:
                        if (nowspeed < maxspeed)
                        {
                            // Accelerates by 800 per second, so from 1200 the 2200 cap is reached
                            // after about 1.25 seconds.
                            nowspeed += addspeed * Time.deltaTime;
                        }
                        else
                        {
                            nowspeed = maxspeed;
                        }
                        // Only column 0 stops on a timer; other columns wait for StopNext or the
                        // parent's delayed stop.
                        if (IconViewID == 0)
                        {
                            if (runtimes > timerun)
                                Stop();
                        }
                        break;
                    case RunType.TypeThree:
                        if (nowspeed > 1800)
                        {
                            // Decelerates at twice addspeed (1600 per second), so from 2200 the
                            // 1800 floor is reached in 0.25 seconds.
                            nowspeed -= addspeed * Time.deltaTime * 2;
                        }
                        else
                        {
                            nowspeed = 1800;
                        }
                        if (nowspeed <= 1800)
                        {
                            // From here on, cells wrapping at the bottom take result icons instead
                            // of random ones in the move loop below.
                            IsCanStop = true;
                            bool IsOk = true;
                            for (int i = 0; i < 3; i++)
                            {
                                if (jieguos[i] != IconObjArray[i].IconId)
                                {
                                    IsOk = false;
                                    break;
                                }
                            }

                            // The column lands only once all three visible cells show their result
                            // ids and the top cell is still above y = 0, which leaves room for the
                            // final glide.
                            if (IsOk)
                            {                              
                                if (IconObjArray[0].transform.localPosition.y > 0)
                                {
                                    myruntype = RunType.TypeFour;

                                    if (ViewParent.IsPlayYuJing)
                                    {
                                        // With IsPlayYuJing set, column 2 does not stop column 3
                                        // directly; it starts the parent's 2 second delay, which
                                        // also shows the side ray group.
                                        if (IconViewID == 2)
                                        {
                                            ViewParent.showwait();
                                        }
                                        else
                                        {
                                            StopNext();
                                        }
                                    }
                                    else
                                        StopNext();                                 
                                }
                            }
                        }
                        break;
                    case RunType.TypeFour:
                        if (nowspeed > 1800)
                        {
                            nowspeed -= addspeed * Time.deltaTime * 2;
                        }
                        else
                        {
                            nowspeed = 1800;
                        }
                        // Predicts the top cell's next position; when that would reach or pass 0,
                        // the column settles instead of overshooting.
                        float m = IconObjArray[0].transform.localPosition.y - nowspeed * Time.deltaTime;
                        if (m <= 0)
                        {
                            SetResult();
                            IsRun = false;
                            return;
                        }
                        break;
                }
                for (int i = 0; i < 4; i++)
                {
                    float y = IconObjArray[i].transform.localPosition.y;
                    y = y - (nowspeed) * Time.deltaTime;
                    if (y <= y_min)
                    {
                        // Wrapping adds 584 (four slots), so a cell leaving at -438 reappears at
                        // 146, the slot above the view, and gets a new icon there.
                        y = y + ((146 * 4));
                        // Only the three visible cells take results, with index i matching row i;
                        // the cloned fourth cell always gets a random icon.
                        if ((i < 3) && IsCanStop)
                        {
                            IconObjArray[i].SetIcon(jieguos[i]);
                        }
                        else
                        {
                            IconObjArray[i].SetIcon();
                        }
                    }
                    IconObjArray[i].transform.localPosition = new Vector3(x_position, y, 0);
                }
            }
            else if (IsPlayAni)
            {
                // The settle bounce reuses the phase one flag: cells first move up until the top
                // cell passes y = 50, then come back down at minspeed until it would reach 0,
                // where every cell snaps to its slot.
                if (myruntype == RunType.TypeOne)
                {
                    nowspeed = -(minspeed);
                }
                else
                {
                    nowspeed = minspeed;
                }

                // 第一次准备
                if (myruntype == RunType.TypeOne)
                {
                    if (IconObjArray[0].transform.localPosition.y > 50)
                    {
                        nowspeed = (minspeed);
                        myruntype = RunType.TypeTow;
                        IsCanStop = false;
                    }
                }
                else
                {
                    float m = IconObjArray[0].transform.localPosition.y - (nowspeed) * Time.deltaTime;
                    if (m <= 0)
                    {
                        for (int i = 0; i < 4; i++)
                        {
                            IconObjArray[i].transform.localPosition = new Vector3(x_position, (i * -146), 0);
                        }
                        IsPlayAni = false;
                        return;
                    }
                }
                float y_first = IconObjArray[0].transform.localPosition.y;
                y_first -= (nowspeed) * Time.deltaTime;
                for (int i = 0; i < 4; i++)
                {
                    // Positions are rebuilt from the top cell, each 146 below the last, so the
                    // column keeps its spacing during the bounce.
                    float y = y_first - (i) * y_max;
                    IconObjArray[i].transform.localPosition = new Vector3(x_position, y, 0);
                }
            }
        }
        void StopNext()
        {
            // Column 4 has no successor, so the chain ends there.
            if(IconViewID<4)
                ViewParent.IconObjArray[IconViewID + 1].Stop();
        }

        public bool ReSetReRultIcon(byte cbAnzingToIndex)
        {
            bool ReCovery = false;
            for (int i = 0; i < 3; i++)
            {
                // Each visible cell holding icon id 7 is switched to cbAnzingToIndex through
                // IconObj.PlayAni(byte).
                if (IconObjArray[i].IconId == 7)
                {
                    IconObjArray[i].PlayAni(cbAnzingToIndex);
                    ReCovery = true;
                }
            }
            return ReCovery;
       }

        public void PlayAni(int code)
        {
            IconObjArray[code].PlayAni();
        }

        public void Init()
        {
            for (int i = 0; i < 4; i++)
            {
                IconObjArray[i].init();
            }
        }

        void SetResult(bool playaudio = true)
        {
            IsPlayAni = true;
            myruntype = RunType.TypeOne;
            // 把他测两边设置进来
            for (int i = 0; i < 4; i++)
            {
                // Puts the cells at 0, -146 and -292, and the fourth cell at -438, the lower
                // bound.
                IconObjArray[i].transform.localPosition = new Vector3(x_position, (i * -146), 0);
            }
            // When the last column settles, all audio stops and ShowAcont is called.
            if (IconViewID == 4)
            {
                EventManager.Instance.Excute(AUDIOMANAGER.STOPALLSOURCE);
                GameUIManager.Instance.ShowAcont();
            }
            if (ViewParent.IsPlayYuJing)
            {
                // When column 3 settles, it also clears the parent's pending delayed stop and the
                // side rays, and it plays a different stop sound from the other columns.
                if (IconViewID == 3)
                {
                   
                    ViewParent.hiedwait();
                    if (playaudio) EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("stoplinespecail"));                   
                }
                else
                {
                    if (playaudio) EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("stopline"));  
                }
            }
            else
            {
                if (playaudio) EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("stopline"));
            }
           
        }
    }
}
