/*
 * Drives five columns of icon tiles that scroll downward together and then stop one by one on a
 * 15-cell result grid, and switches highlight animations on result cells. StartUI must run first:
 * it builds a ring of five tiles per column from the scene objects and records spacing, roll
 * bounds and icon sizes. SetPrize then loads the result and resets per-column state, and UpdateUI
 * is called each frame; it returns the running flag, which StartRun sets and column 4 clears when
 * it comes to rest. Column 0's state drives a shared lift and acceleration phase. After that each
 * column scrolls at constant speed, recycles tiles that drop below the lower bound, decelerates,
 * bounces back and snaps into place. Cell n means row n / 5 and column n % 5, with row 0 at the
 * top.
 */
using System;
using UnityEngine;
using Common;

namespace _312 {
    public class AnimationRollLogic : MonoBehaviour {
        /// <summary>
        /// Per-column phases in the order a roll passes through them; only column 0 is ever put
        /// into ROLL_STATE_START, and ROLL_STATE_MAX marks a column that has come to rest.
        /// </summary>
        private enum RollSpeedState {
            ROLL_STATE_START,               //启动状态
            ROLL_STATE_ADD,                 //加速状态
            ROLL_STATE_CONSTANT,            //匀速状态
            ROLL_STATE_INC,                 //匀减速状态
            ROLL_STATE_END,                 //缓冲状态
            ROLL_STATE_MAX,
        }

        /// <summary>
        /// Filled from ObjectVar[2], [5], [8], [11] and [14]; each is where a column's lowest ring
        /// tile rests, with the other four stacked above it by AnimationVInter.
        /// </summary>
        Vector3[] AniPosition = new Vector3[5];                  //5列图片的起始位置
        private GameObject GoSpecialFlash = null;
        float AnimationVInter = 0.0f;                           //两张图片之间垂直的像素距离
        float AnimationHeight = 0.0f;                           //图片的高
        GameObject[,] AniGroup = new GameObject[5, 5];          //用来引用游戏对象数组[i,j] i-->列[0~4] j-->该列的第几个图片[0~4] j=2为主要图片
        Vector2 AniRollRange = new Vector2();                   //垂直滚动的范围值，Y为下边界，X为上边界
        String[] SpriteImageName = { "UI_Icon_PG", "UI_Icon_CZ", "UI_Icon_NM", "UI_Icon_PT",
                                     "UI_Icon_YT", "UI_Icon_XG", "UI_Icon_SJ", "UI_Icon_GL", "UI_Icon_Bonus","UI_Icon_7","UI_Icon_HZ" };
        String[] AniSpritePrefix = new String[11];
        Vector3[] AniFlashPos = new Vector3[11];
        UIAtlas[] AniAtlas = new UIAtlas[11];
        int[,] AniSize = new int[11, 2];                         //保存动画图片的宽和高

        //定义动画图片的滚动状态 
        private float Step_Start = 35;
        /// <summary>
        /// Step_Start is the height of the upward lift before scrolling; Step_End is how far below
        /// the lower bound the braking target lies before the bounce back.
        /// </summary>
        private float Step_End = 80;

        private RollSpeedState[] mRollState = new RollSpeedState[5];
        /// <summary>
        /// Ring slot of each column's lowest tile; slots first, first + 1 and first + 2 (mod 5)
        /// hold result rows 2, 1 and 0, and the other two sit above them.
        /// </summary>
        private Byte[] mFirstIndex = new Byte[5];               //第一个图片的索引[0~4]
        private int[] mRollCount = new int[5];                  //滚动的停止图片的索引[15~20]
        /// <summary>
        /// Counts tiles that have left the bottom of the column, starting at 5 per roll; when it
        /// equals mRollCount the column starts braking.
        /// </summary>
        private int[] mCurRollCount = new int[5];               //当前滚动的个数
        private Byte[] mStopRunCol = new Byte[4];
        private Byte[] mRollRunState = new Byte[5];             //1,滚动 0，不动
        private bool isSpecial = false;
        private bool mRunning = false;
        /// <summary>
        /// Result kinds indexed row * 5 + column, row 0 at the top; each value indexes
        /// SpriteImageName.
        /// </summary>
        private Byte[] mLastAnimation = new Byte[15];            //最终图片结果
        /// <summary>
        /// Seconds spent in the timed phases: the 0.2 s lift of column 0 and the 0.1 s bounce of
        /// each column.
        /// </summary>
        private float[] mCurVariableTick = new float[5];
        private float M_PI_2 = (Mathf.PI) / 2;
        //计算滚动速度所用
        private float[] Move_a = new float[5];
        /// <summary>
        /// Top scroll speed in local units per second; at constant speed a 0.016 s frame moves 2300
        /// * 0.016 ≈ 36.8 units.
        /// </summary>
        private float MoveSpeed = 2300.0f;
        private float[] CurMoveSpeed = new float[5];

        /// <summary>
        /// Written when a column's speed reaches zero and read during its bounce; all columns share
        /// these two fields, so each column that stops overwrites them.
        /// </summary>
        private float BomttomPos = 0;
        private int BomttomDistance = 0;

        /// <summary>
        /// mAutoStop keeps auto stop on across rolls, mAutoStopDelay carries one pending stop after
        /// it is switched off, mAutoStopOnce arms a single StopRun per roll, and mAutoStopTime
        /// counts scaled seconds since InitData.
        /// </summary>
        private bool mAutoStop = false;
        private bool mAutoStopOnce = false;
        private bool mAutoStopDelay = false;
        private float mAutoStopTime = 0.0f;

        private int mRollSoundID = -1;

        /// <summary>
        /// Scales frame time; InitData sets 1 and StopRun sets 2, so a stopped roll plays out at
        /// double speed.
        /// </summary>
        private float mTimeFactor = 1.0f;
        public AnimationRollLogic()
        {
        }

        /// <summary>
        /// Order matters: spacing and bounds are read before any tile moves, sizes are read from
        /// ObjectVar[0..10] before InitAnimation rewrites their sprites, and InitData needs
        /// AniRollRange and AnimationVInter. ObjectVar needs at least 15 entries.
        /// </summary>
        public void StartUI(GameObject[] ObjectVar, GameObject GoFlash)
        {
            for (int i = 0; i < 5; i++) {
                mFirstIndex[i] = 0;
            }
            SaveAnimationPos(ObjectVar);
            CreateAnimation(ObjectVar);
            SaveAnimationNameAndPrefix(ObjectVar);
            InitAnimation();
            InitAnimationPosition();
            InitData();
            GoSpecialFlash = GoFlash;
        }

        /// <summary>
        /// 滚动函数,return: true 正在滚动，false 已经停止
        /// </summary>
        public bool UpdateUI()
        {
            float s = 0.0f;
            float dt = Time.deltaTime;
            dt *= mTimeFactor;
            // Caps a frame at 0.08 scaled seconds, so one step at full speed moves a column at
            // most 2300 * 0.08 = 184 units.
            if (dt > 0.08) {
                dt = 0.08f;
            }
            mAutoStopTime += dt;
            if (mAutoStop || mAutoStopDelay) {
                if (mAutoStopOnce) {
                    // A new threshold between 0.3 and 0.5 s is drawn every frame, and StopRun
                    // fires on the first frame the timer passes its draw; clearing the flags keeps
                    // it to one call until InitData rearms it.
                    if (mAutoStopTime >= UnityEngine.Random.Range(0.3f, 0.5f)) {
                        StopRun();
                        mAutoStopOnce = false;
                        mAutoStopDelay = false;
                    }
                }
            }
            // While column 0 is lifting or accelerating, every column moves by column 0's distance
            // and the per-column loop below is skipped.
            if (mRollState[0] == RollSpeedState.ROLL_STATE_START) {
                Update_Start(dt);
                return mRunning;
            } else if (mRollState[0] == RollSpeedState.ROLL_STATE_ADD) {
                s = GetMoveDistance(0, dt);
                // Negative because scrolling is downward; index -1 moves all 25 tiles and recycles
                // in every column.
                UpdateAnimationPos(-1 * s, -1);
                return mRunning;
            }

            // Each column now follows its own phase: finished ones are skipped, bouncing ones ease
            // upward, braking ones slow alone, and the first column still at constant speed
            // carries all later columns with it.
            for (int i = 0; i < 5; i++) {
                if (mRollState[i] == RollSpeedState.ROLL_STATE_MAX) {  //当前的滚动已经完毕
                    continue;
                } else if (mRollState[i] == RollSpeedState.ROLL_STATE_END) {
                    s = GetMoveDistance(i, dt);
                    // Update_End returns false only once GetMoveDistance has moved the column into
                    // ROLL_STATE_MAX, after snapping its bottom tile to the lower bound.
                    if (!Update_End(i, s)) {
                        mRollState[i] = RollSpeedState.ROLL_STATE_MAX;
                        EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("option"));
                        // Column 4 reaching rest ends the roll: the running flag is cleared and
                        // InitLastPrize lays every column out exactly on the result.
                        if (i == 4) {
                            mRunning = false;
                            if (mRollSoundID != -1) {
								EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("stopline"));
                                mRollSoundID = -1;
                            }
                            InitLastPrize();
                        }
                        // The special flash is shown when column 2 settles, as long as isSpecial
                        // is still set.
                        if (i == 2 && isSpecial) {
                            if (!GoSpecialFlash.activeSelf) {
                                GoSpecialFlash.SetActive(true);
                            }
                        }
                    }
					continue;
                }
				if (mRollRunState[i] == 0) {
					continue;
                }
                s = GetMoveDistance(i, dt);   //获取当前的单位滚动距离
                // Braking columns are moved alone by their own decelerating distance.
                if (mRollState[i] == RollSpeedState.ROLL_STATE_INC) {  //减速状态
                    if (!Update_Normal(i, s)) {
                        mRollRunState[i] = 0;
                    }
                    continue;
                } else {
                    // The first column found at constant speed moves itself and every later column
                    // by the same distance, and the loop breaks so none of them is stepped twice.
                    for (int j = i; j < 5; j++) {
                        Update_Normal(j, s);
                    }
                    break;
                }
            }
            return mRunning;

        }

        //设置滚动状态
        public void StartRun()
        {
            // Only sets the flag UpdateUI returns; motion state itself comes from InitData, run by
            // StartUI and SetPrize.
            mRunning = true;
        }

        /// <summary>
        /// Switching auto stop on during a roll arms one stop for that roll; switching it off while
        /// on keeps a single pending stop only when bDelayStop is true. Example: running with
        /// mAutoStop false, SetAutoStop(true) sets mAutoStopOnce, so UpdateUI calls StopRun 0.3 to
        /// 0.5 scaled seconds after the roll's InitData.
        /// </summary>
        public void SetAutoStop(bool bAutoStop = true, bool bDelayStop = false)
        {
            if (mRunning && !mAutoStop) {
                mAutoStopOnce = true;
            }
            mAutoStopDelay = false;
            if (!bAutoStop && mAutoStop) {
                mAutoStopDelay = bDelayStop;
            }
            mAutoStop = bAutoStop;
        }

        /// <summary>
        /// Puts the column back on its rest grid in ring order and repaints its three lowest tiles
        /// from mLastAnimation, so the final picture matches the result however the roll ended;
        /// slot first + i gets row 2 - i.
        /// </summary>
        public void SetLastPrize(int ColIndex)
        {
            Vector3 aniVec;
            int Index = 0;
            aniVec = AniPosition[ColIndex];
            for (int i = 0; i < 5; i++) {
                Index = GetIndex(mFirstIndex[ColIndex] + i);
                AniGroup[ColIndex, Index].transform.localPosition = aniVec;
                aniVec.y += AnimationVInter;
            }
            int Num = 0;
            int NumIndex = 0;
            for (int i = 0; i < 3; i++) {
                Num = GetIndex(mFirstIndex[ColIndex] + i);
                NumIndex = mLastAnimation[(2 - i) * 5 + ColIndex];
                SetAnimationKind(AniGroup[ColIndex, Num], NumIndex);
            }
        }

        /// <summary>
        /// 点击停止按钮时， 调用该函数
        /// </summary>
        public void StopRun()
        {
            //检查当前的滚动是否落败，确保每列的图片总是落后于停止图片一个以上
            for (int i = 0; i < 5; i++) {
                // Columns more than three tiles short of their stop count jump to mRollCount - 4:
                // one more random tile, then the result rows. Example: stop 18 and count 10
                // becomes 14; count 15 stays, because 18 is not below 18.
                if (mCurRollCount[i] + 3 < mRollCount[i]) {
                    mCurRollCount[i] = mRollCount[i] - 4;
                    if (i < 4) {
                        mStopRunCol[i] = 1;
                    }
                }
            }
            // Doubles scaled frame time until the next InitData.
            mTimeFactor = 2.0f;
        }

        /// <summary>
        /// Data must hold at least 15 entries in row * 5 + column order; with _isSpecial set,
        /// columns 3 and 4 are swapped in every row of the caller's own array before it is copied.
        /// </summary>
        public void SetPrize(Byte[] Data, bool _isSpecial)
        {
            isSpecial = _isSpecial;
            if (isSpecial == true) {
                //如果有特殊奖，图片的最后得奖数据另外调整一下
                for (int i = 0; i < 3; i++) {
                    Byte temp= Data[5 * i + 3];
                    Data[5 * i + 3] = Data[5 * i + 4];
                    Data[5 * i + 4] = temp;
                }
            }
            Array.Copy(Data, mLastAnimation, 15);
            // Resets stop counts and phases for a new roll, which also rearms a pending auto stop.
            InitData();
            //重置在滚动的时候排除落后的数据
            for (int i = 0; i < 4; i++) {
                mStopRunCol[i] = 0;
            }

            //替换奖金
            if (isSpecial == true) {
                GameObject Target = null;
                for (int i = 0; i < 5; i++) {
                    Target = AniGroup[3, i];
                    AniGroup[3, i] = AniGroup[4, i];
                    AniGroup[4, i] = Target;
                    Target = null;
                }
                Byte First = mFirstIndex[3];
                mFirstIndex[3] = mFirstIndex[4];
                mFirstIndex[4] = First;
            }
        }

        /// <summary>
        /// Maps a sprite name back to its kind 0 to 10, or -1 for any other name.
        /// </summary>
        public int GetPrizeByName(String Str)
        {
            for (int i = 0; i < 11; i++) {
                if (SpriteImageName[i] == Str) {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// 检测图片是否正确
        /// </summary>
        public void CheckPrize()
        {
            UISprite ss;
            int StartIndex = 0;
            int ItemIndex = 0;
            for (int ColIndex = 0; ColIndex < 5; ColIndex++) {
                // Starts at the top visible slot, first + 2, and walks down, so RowIndex 0 is
                // checked against result row 0; mismatches are only logged.
                StartIndex = GetIndex(mFirstIndex[ColIndex] + 2);
                for (int RowIndex = 0; RowIndex < 3; RowIndex++) {
                    ss = UICommonHelp.FindChildByName<UISprite>(AniGroup[ColIndex, GetIndex(StartIndex - RowIndex)], "Icon");
                    ItemIndex = GetPrizeByName(ss.spriteName);
                    if (ItemIndex != mLastAnimation[RowIndex * 5 + ColIndex]) {
                        Debug.LogError("CheckPrize Dif  Col=" + ColIndex + " Row=" + RowIndex + "   Index=" + ItemIndex);
                    }
                }
            }
        }

        //初始化结果
        protected void InitLastPrize()
        {
            // Reverses SetPrize's swaps of the result and the tile groups and clears isSpecial, so
            // the next roll starts unswapped, before laying out every column.
            if (isSpecial) {
                //转换奖金，下一次如果没有奖金，还继续使用
                isSpecial = false;
                for (int i = 0; i < 3; i++) {
                    Byte temp = mLastAnimation[5 * i + 3];
                    mLastAnimation[5 * i + 3] = mLastAnimation[5 * i + 4];
                    mLastAnimation[5 * i + 4] = temp;
                }
                GameObject Target = null;
                for (int i = 0; i < 5; i++) {
                    Target = AniGroup[3, i];
                    AniGroup[3, i] = AniGroup[4, i];
                    AniGroup[4, i] = Target;
                    Target = null;
                }
                Byte First = mFirstIndex[3];
                mFirstIndex[3] = mFirstIndex[4];
                mFirstIndex[4] = First;
            }
            for (int i = 0; i < 5; i++) {
                SetLastPrize(i);
            }
        }

        //显示图片的背景

        public void ShowAnimationBg(GameObject ObjectVar, bool bShow = true)
        {
            // Shows or hides the tile's Icon child; a null tile is ignored.
            if (ObjectVar == null) {
                return;
            }
            ObjectVar = UICommonHelp.FindChildByName(ObjectVar, "Icon").gameObject;
            ObjectVar.SetActive(bShow);
        }

        //播放图片的动画
        private void PlayIconAnimation(GameObject ObjectVar, bool bPlay, bool bLoop = true)
        {
            // Drives the UISpriteAnimation on the tile's Animation child: playing restarts it from
            // the first frame with the requested looping, stopping pauses it, and the child stays
            // active only while playing.
            GameObject target = UICommonHelp.FindChildByName(ObjectVar, "Animation").gameObject;
            if (target != null) {
                UISpriteAnimation ani = target.GetComponent<UISpriteAnimation>();
                if (ani != null) {
                    if (bPlay) {
                        ani.loop = bLoop;
                        ani.ResetToBeginning();
                        ani.Play();
                    } else {
                        ani.Pause();
                    }
                }
                target.SetActive(bPlay);
            }
        }

        //播放光背景动画
        private void PlayLightAnimation(GameObject ObjectVar, int AniPoint, bool bPlay, bool bLoop = true)
        {
            // Needs a Win_Ray child and an Animation component on the Icon child. A cell is lit,
            // with the Icon animation looping, only when bPlay is true and AniPoint is not
            // negative; any other call hides the ray and sets the Icon animation to play once.
            Transform target = UICommonHelp.FindChildByName(ObjectVar, "Win_Ray");
            if (target != null) {
                UnityEngine.Animation ani = UICommonHelp.FindChildByName<UnityEngine.Animation>(ObjectVar, "Icon");
                if (ani != null) {
                    if (bPlay) {
                        if (AniPoint >= 0) {
                            target.gameObject.SetActive(true);
                            ani.wrapMode = WrapMode.Loop;
                            ani.Play();
                        } else {
                            ani.wrapMode = WrapMode.Once;
                            target.gameObject.SetActive(false);
                        }
                    } else {
                        ani.wrapMode = WrapMode.Once;
                        target.gameObject.SetActive(false);
                    }
                }
            }
        }

        //播放图片的动画
        public void PlayAnimation(int Index, int AniPoint, bool bPlay, bool bLoop = true)
        {
            // Cell Index is row Index / 5 and column Index % 5, and row r sits in ring slot first
            // + 2 - r. Example: Index 7 is column 2, row 1, slot mFirstIndex[2] + 1.
            int Col = Index % 5;  //计算哪一
            if (Index < 0 || Index >= 15) {
                return;
            }
            GameObject IconObject = AniGroup[Col, GetIndex(mFirstIndex[Col] + 2 - (Index / 5))];
            if (IconObject == null) {
                return;
            }
            //播放图片的背景动画    
            ShowAnimationBg(IconObject, !bPlay);
            //播放图片的上光背景动画
            PlayLightAnimation(IconObject, AniPoint, bPlay, bLoop);
        }

        /// <summary>
        /// Same cell-to-tile mapping as PlayAnimation, returning null for cells 15 and up.
        /// </summary>
        GameObject GetIconObject(Byte Index)
        {
            int Col = Index % 5;  //计算哪一
            if (Index < 0 || Index >= 15) {
                return null;
            }
            GameObject IconObject = AniGroup[Col, GetIndex(mFirstIndex[Col] + 2 - (Index / 5))];
            return IconObject;
        }

        String GetIconKind(Byte Index)
        {
            if (Index < 0 || Index >= 15) {
                return String.Empty;
            }
            int Col = Index % 5;  //计算哪一
            GameObject IconObject = AniGroup[Col, GetIndex(mFirstIndex[Col] + 2 - (Index / 5))];
            if (IconObject == null) {
                return String.Empty;
            }
            Transform Target = UICommonHelp.FindChildByName(IconObject, "Icon");
            if (Target == null) {
                return String.Empty;
            }
            // Returns the tile's current sprite name; empty for out-of-range cells or tiles
            // without an Icon child.
            return Target.gameObject.GetComponent<UISprite>().spriteName;
        }

        /// <summary>
        /// True when the cell shows UI_Icon_Coin or a different sprite from NextIndex; false when
        /// they match or when either cell is out of range or unreadable.
        /// </summary>
        public bool IsIcon(Byte Index, Byte NextIndex)
        {
            if (Index < 0 || Index >= 15 || NextIndex < 0 || NextIndex >= 15) {
                return false;
            }
            String str = GetIconKind(Index);
            if (str == String.Empty) {
                return false;
            }
            if (str == "UI_Icon_Coin") {
                return true;
            }

            if (str != GetIconKind(NextIndex)) {
                return true;
            }
            return false;

        }

        bool GetLineData(Byte LineIndex, Byte[] Data)
        {
            // Each of the nine rows lists one result cell per column, in column order (each value
            // % 5 equals its position); for example, 12 is row 2, column 2. Line indices 9 and up
            // return false and leave Data unchanged.
            Byte[,] mArray ={{5,6,7,8,9},
                             {0,1,2,3,4},
                             {10,11,12,13,14},
                             {0,6,12,8,4},
                             {10,6,2,8,14},
                             {0,1,7,3,4},
                             {10,11,7,13,14},
                             {5,1,2,3,9},
                             {5,11,12,13,9}};
            if (LineIndex >= 9) {
                return false;
            }
            for (int i = 0; i < 5; i++) {
                Data[i] = mArray[LineIndex, i];
            }
            return true;
        }
        /// <summary>
        /// Data holds one 10-byte block per line, in GetLineData's line order, whose first five
        /// bytes flag that line's cells column by column. Every cell flagged on any line is marked
        /// 1 in the 15-cell output, so data needs at least 85 bytes.
        /// </summary>
        Byte[] GetPrizeData(Byte[] data)
        {
            Byte[,] mArray ={{5,6,7,8,9},
                             {0,1,2,3,4},
                             {10,11,12,13,14},
                             {0,6,12,8,4},
                             {10,6,2,8,14},
                             {0,1,7,3,4},
                             {10,11,7,13,14},
                             {5,1,2,3,9},
                             {5,11,12,13,9}};
            Byte[] PrizeData = new Byte[15];
            for (int i = 0; i < 15; i++) {
                PrizeData[i] = 0;
            }
            for (int i = 0; i < 9; i++) {
                for (int j = 0; j < 5; j++) {
                    if (data[i * 10 + j] == 1) {
                        PrizeData[mArray[i, j]] = data[i * 10 + j];
                    }
                }
            }
            return PrizeData;
        }
        //播放中奖的中彩小球动画
        public void PlayCoinAnimation(Byte[] Data, int StartIndex, int AniPoint, bool bPlay, bool bLoop)
        {
            // Data[StartIndex] to Data[StartIndex + 4] are cell indices; values 15 and up are
            // skipped, so they can fill unused places.
            GameObject mIconObject = null;
            for (int i = 0; i < 5; i++) {
                if (Data[i + StartIndex] < 15) {
                    mIconObject = GetIconObject(Data[i + StartIndex]);
                    PlayLightAnimation(mIconObject, AniPoint, bPlay, bLoop);
                }
            }
        }

        /// <summary>
        /// Data[StartIndex + i] flags whether the line's cell in column i is lit; unflagged cells
        /// get AniPoint -1, which hides their ray.
        /// </summary>
        public void PlayLineAnimation(Byte[] Data, int StartIndex, int LineIndex, int AniPoint, bool bPlay, bool bLoop)
        {
            GameObject mIconObject = null;
            Byte[] LineData = new Byte[5];
            if (!GetLineData((Byte)LineIndex, LineData)) {
                return;
            }
            for (int i = 0; i < 5; i++) {
                if (Data[i + StartIndex] == 1) {
                    mIconObject = GetIconObject(LineData[i]);
                    PlayLightAnimation(mIconObject, AniPoint, bPlay, bLoop);
                } else {
                    mIconObject = GetIconObject(LineData[i]);
                    PlayLightAnimation(mIconObject, -1, bPlay, bLoop);
                }
            }
        }

        /// <summary>
        /// Covers all 15 cells: those on any flagged line are lit and all others are switched off.
        /// </summary>
        public void PlayPrizeAnimation(Byte[] Data, int AniPoint, bool bPlay, bool bLoop)
        {
            GameObject mIconObject = null;
            Byte[] PrizeData = GetPrizeData(Data);
            for (int i = 0; i < 15; i++) {
                if (PrizeData[i] == 1) {
                    mIconObject = GetIconObject((Byte)i);
                    PlayLightAnimation(mIconObject, AniPoint, bPlay, bLoop);
                } else {
                    mIconObject = GetIconObject((Byte)i);
                    PlayLightAnimation(mIconObject, -1, bPlay, bLoop);
                }
            }
        }

        /// <summary>
        /// Takes the same five cell indices as PlayCoinAnimation but goes through PlayAnimation,
        /// which also hides or shows each tile's Icon.
        /// </summary>
        public void PlayAnimations(Byte[] Data, int StartIndex, int AniPoint, bool bPlay, bool bLoop)
        {
            int i_I = 0;
            for (int i = 0; i < 5; i++) {
                i_I = StartIndex + i;
                if (Data[StartIndex + i] < 15) {
                    PlayAnimation(Data[StartIndex + i], AniPoint, bPlay, bLoop);
                }
            }
        }


        /// <summary>
        /// The first test always holds, so the copy keeps entries whose position % 10 is below 5,
        /// packed in order: positions 0 to 4 and 10 to 14 become 0 to 9. The 125-byte result fits
        /// up to 250 input bytes.
        /// </summary>
        private Byte[] GetSigleLinePrizeData(Byte[] data)
        {
            Byte[] ResultData = new Byte[125];
            int Index = 0;
            for (int i = 0; i < data.Length; i++) {
                if (i >= (i / 10) * 10 && i < (i / 10) * 10 + 5) {
                    ResultData[Index] = data[i];
                    Index++;
                }
            }
            return ResultData;
        }

        /// <summary>
        /// Reads the Light child of tile [0, 0] and returns its sprite animation's length in
        /// seconds times PlayCount; for example, 12 frames at 24 fps played twice gives 1.0.
        /// Returns 0 when any part is missing, and rebuilds the frame list first when frames reads
        /// zero or less.
        /// </summary>
        public float GetLightAnimationDelta(int PlayCount = 1)
        {
            if (AniGroup[0, 0] == null) {
                return 0.0f;
            }
            Transform Target = UICommonHelp.FindChildByName(AniGroup[0, 0], "Light");
            if (Target == null) {
                return 0.0f;
            }
            UISpriteAnimation Temp = Target.gameObject.GetComponent<UISpriteAnimation>();
            if (Temp == null) {
                return 0.0f;
            }
            if (Temp.frames <= 0) {
                Temp.RebuildSpriteList();
            }
            return Temp.frames * 1.0f / Temp.framesPerSecond * PlayCount;
        }

        public float GetAnimationDelta(Byte[] Data, int StartIndex, int PlayCount)
        {
            int Index = 0;
            int Col = 0;
            float FrameCount = 0;
            float MaxTime = 0.0f;
            for (int i = 0; i < 5; i++) {
                Index = Data[StartIndex + i];
                if (Index >= 15) {
                    continue;
                }
                Col = Index % 5;
                if (AniGroup[Col, GetIndex(mFirstIndex[Col] + 2 - (Index / 5))] == null) {
                    continue;
                }

            }
            return FrameCount * PlayCount;
        }

        //关闭所有动画
        public void StopAnimations()
        {
            //检查是否存在
            if(GoSpecialFlash.activeSelf)
            {
                GoSpecialFlash.SetActive(false);
            }
            // Switches off all 15 result cells through PlayAnimation, which shows each Icon again
            // and hides its ray; GoSpecialFlash must already have been set by StartUI.
            int index = 0;
            for (int i = 0; i < 5; i++) {
                for (int j = 0; j < 3; j++) {
                    index = j * 5 + i;
                    PlayAnimation(index, 0, false,true);
                }
            }
        }

        public bool IsRunning()
        {
            return mRunning;
        }

        //调整滚动图片距离最低点的距离
        protected void AdjustAnimationPos(int Index)
        {
            // Recycles while the bottom tile lies a full spacing or more below the lower bound;
            // the loop handles several tiles in one large step. Before the stop count each tile is
            // repainted and moved above the top tile; after it only the ring offset and count
            // advance, so the result tiles slide down into place.
            int AniIndex = mFirstIndex[Index];
            while (AniGroup[Index, AniIndex].transform.localPosition.y <= AniRollRange.y - AnimationVInter) {
                //判断当前是否已经滚动到最后一个图片
                if (!IsRollLast(Index)) {  //[15~20]保存的图片不动，其他的换成随机图片
                    ChangeAnimation(Index);
                } else {
                    //该列的图片因该停止，移动显示索引
                    mFirstIndex[Index] = (byte)GetIndex(mFirstIndex[Index] + 1);
                    mCurRollCount[Index]++;
                }
                AniIndex = mFirstIndex[Index];
            }
        }

        //更新图片的位置
        public void UpdateAnimationPos(float s, int Index)
        {
            // Positive s moves up and negative s moves down; Index -1 moves all 25 tiles, any
            // other value moves only that column, and each moved column is then recycled.
            Vector3 localPosition;
            if (Index == -1) {
                for (int i = 0; i < 5; i++) {
                    for (int j = 0; j < 5; j++) {
                        localPosition = AniGroup[i, j].transform.localPosition;
                        localPosition.y += s;
                        AniGroup[i, j].transform.localPosition = localPosition;
                    }
                    AdjustAnimationPos(i);
                }
                return;
            }
            for (int i = 0; i < 5; i++) {
                localPosition = AniGroup[Index, i].transform.localPosition;
                localPosition.y += s;
                AniGroup[Index, i].transform.localPosition = localPosition;
            }
            AdjustAnimationPos(Index);
        }

        //判断第Index列是否滚动完成
        private bool IsRollOver(int Index)
        {
            return mCurRollCount[Index] >= mRollCount[Index] ? true : false;
        }

        //判断该列是否滚动到最后
        private bool IsRollLast(int Index)
        {
            return mCurRollCount[Index] >= mRollCount[Index] ? true : false;
        }

        //判断是否是最开始的启动状态 因该值与停止值(mRollCount[Index])的内容相同
        private bool IsIncRoll(int Index)
        {
            // Equals zero exactly when ChangeAnimation's increment reaches the stop count, which
            // is when braking starts; later increments come from AdjustAnimationPos and push the
            // count past it, so this fires once per roll.
            return mRollCount[Index] - mCurRollCount[Index] == 0 ? true : false;
        }

        //获取图片的索引 在 [0~4]
        private int GetIndex(int Index)
        {
            // Wraps ring slots into 0 to 4 for any value from -5 up; for example, -1 gives 4 and 7
            // gives 2.
            return (Index + 5) % 5;
        }

        /// <summary>
        /// Index must be a kind from 0 to 10; sets the Icon sprite's name and the size recorded for
        /// that kind.
        /// </summary>
        private void SetAnimationKind(GameObject ObjectVar, int Index)
        {
            
            Transform Temp = UICommonHelp.FindChildByName(ObjectVar, "Icon");
            GameObject SpriteObject = Temp.gameObject;
            UISprite sp = SpriteObject.GetComponent<UISprite>();
            if (sp == null) {
                Debug.LogError("InitAnimation  SpriteObject==null！");
            }
            sp.spriteName = SpriteImageName[Index];
            sp.SetDimensions(AniSize[Index, 0], AniSize[Index, 1]);
        }
        /// <summary>
        /// 初始化所有图片
        /// </summary>
        private void InitAnimation()
        {
            // Random.Range with int bounds excludes 11, so every tile gets a kind from 0 to 10.
            int AniIndex = 0;
            for (int i = 0; i < 5; i++) {
                for (int j = 0; j < 5; j++) {
                    AniIndex = UnityEngine.Random.Range(0, 11);
                    SetAnimationKind(AniGroup[i, j], AniIndex);
                }
            }
        }

        #region API
        /// <summary>
        /// Repaints each column's three lowest tiles from a result grid without moving them or
        /// changing any roll state.
        /// </summary>
        public void InitAnimation(Byte[] Data)
        {
            for (int i = 0; i < 5; i++) {
                for (int j = 0; j < 3; j++) {
                    // Places result row 2 - j on ring slot first + j, starting with the bottom tile.
                    SetAnimationKind(AniGroup[i, GetIndex(mFirstIndex[i] + j)], Data[(2 - j) * 5 + i]);
                }
            }
        }
        #endregion

        /// <summary>
        /// 初始化显示的图片的位置
        /// </summary>
        private void InitAnimationPosition()
        {
            // Stacks each column upward from AniPosition in ring order, starting at mFirstIndex,
            // one AnimationVInter apart.
            Vector3 aniVec;
            int Index = 0;
            for (int i = 0; i < 5; i++) {
                aniVec = AniPosition[i];
                for (int j = 0; j < 5; j++) {
                    Index = GetIndex(mFirstIndex[i] + j);
                    AniGroup[i, Index].transform.localPosition = aniVec;
                    aniVec.y += AnimationVInter;
                }
            }
        }

        /// <summary>
        /// 初始化数据
        /// </summary>
        private void InitData()
        {
            // Column 0 starts in the lift phase while the others wait in ROLL_STATE_ADD; they move
            // only through column 0 until its acceleration ends and every column turns to constant
            // speed.
            InitRollCount();
            for (int i = 0; i < 5; i++) {
                mRollState[i] = RollSpeedState.ROLL_STATE_ADD;          //滚动状态为加速状态
                mCurVariableTick[i] = 0;                    //当前对应状态所用的时间
                mRollRunState[i] = 1;                       //默认都为运动状态
                CurMoveSpeed[i] = 0.0f;
            }
            mRollState[0] = RollSpeedState.ROLL_STATE_START;

            BomttomPos = AniRollRange.y - AnimationVInter;
            mTimeFactor = 1.0f;

            mAutoStopTime = 0.0f;
            // The timer resets for each roll, so an active auto stop fires 0.3 to 0.5 scaled
            // seconds after each new start.
            if (mAutoStop || mAutoStopDelay) {
                mAutoStopOnce = true;
            }
        }

        /// <summary>
        /// 保存每个图片的设计时候的默认位置，和两个相邻图片之间的垂直间隔
        /// </summary>
        /// <param name="ObjectVar"></param>
        private void SaveAnimationPos(GameObject[] ObjectVar)
        {
            // Spacing is ObjectVar[0].y minus ObjectVar[1].y, ObjectVar[0] and ObjectVar[2] give
            // the upper and lower roll bounds, and AniPosition takes every third object from index
            // 2.
            int Index = 0;
            for (int i = 0; i < 5; i++) {
                Index = i * 3 + 2;
                AniPosition[i] = ObjectVar[Index].transform.localPosition;
            }
            //保存图片之间的垂直距离值
            AnimationVInter = ObjectVar[0].transform.localPosition.y - ObjectVar[1].transform.localPosition.y;
            //图片的高
            AnimationHeight = UICommonHelp.FindChildByName<UISprite>(ObjectVar[0],"Icon").height;
            //滚动范围的差值
            AniRollRange.x = ObjectVar[0].transform.localPosition.y;
            AniRollRange.y = ObjectVar[2].transform.localPosition.y;
        }

        /// <summary>
        /// 创建动画
        /// </summary>
        private void CreateAnimation(GameObject[] ObjectVar)
        {
            // Rows 0 to 2 reuse ObjectVar[j * 5 + i]; rows 3 and 4 are clones of ObjectVar[0]
            // under the same parent, named by their 1-based grid number (column 2, row 3 becomes
            // Icon_18). InitAnimationPosition places them later.
            GameObject BaseObject = ObjectVar[0];
            GameObject AniObject;
            String Name;
            int Index = 0;
            for (int i = 0; i < 5; i++) {
                for (int j = 0; j < 5; j++) {
                    Index = j * 5 + i + 1;
                    Name = "Icon_" + Index;
                    if (Index <= 15) {
                        if (Index == 1) {
                            AniObject = BaseObject;
                        } else {
                            AniObject = ObjectVar[Index-1];
                        }
                        AniGroup[i, j] = AniObject;
                        continue;
                    }
                    AniObject = GameObject.Instantiate(BaseObject) as GameObject;
                    AniGroup[i, j] = AniObject;
                    if (AniObject != null) {
                        AniObject.transform.parent = BaseObject.transform.parent;
                        AniObject.name = Name;
                        AniObject.transform.localPosition = Vector3.zero;
                        AniObject.transform.localScale = Vector3.one;
                    } else {
                        Debug.LogError("CreateAnimation  AniObject==null");
                    }
                    if(AniGroup == null) {
                        Debug.Log("AniGroup == null i=" + i + "j=" + j);
                    }
                }
            }
        }

        /// <summary>
        /// 保存每种图片的宽和高
        /// </summary>
        /// <param name="ObjectVar"></param>
        private void SaveAnimationNameAndPrefix(GameObject[] ObjectVar)
        {
            // Kind i's size is read from ObjectVar[i]'s Icon sprite, so this has to run before
            // InitAnimation resizes those sprites; ObjectVar needs at least 11 entries.
            UISprite Sp;
            for (int i = 0; i < 11; i++) {
                Sp = UICommonHelp.FindChildByName<UISprite>(ObjectVar[i], "Icon");
                AniSize[i, 0] = Sp.width;
                AniSize[i, 1] = Sp.height;
            }
        }

        /// <summary>
        /// 更新 第一个图片的状态
        /// </summary>
        /// <param name="Step"></param>
        public void Update_Start(float Step)
        {
            // For 0.2 s the columns rise along a quarter sine to Step_Start above rest.
            // Subtracting the bottom tile's current offset places it absolutely each frame, so at
            // 0.1 s it sits 35 * sin(π/4) ≈ 24.7 above the lower bound.
            mCurVariableTick[0] += Step;
            if (mCurVariableTick[0] >= 0.2f) {
                mRollState[0] = RollSpeedState.ROLL_STATE_ADD;
                // Acceleration that reaches MoveSpeed in 0.2 s: 2300 / 0.2 = 11500, covering 230
                // units from rest.
                Move_a[0] = MoveSpeed / 0.2f;
                mCurVariableTick[0] = 0.2f; ;
            }
            float Sn = (mCurVariableTick[0] * 1.0f) / 0.2f;
            float StepMove = Step_Start * Mathf.Sin(M_PI_2 * Sn);
            StepMove -= AniGroup[0, mFirstIndex[0]].transform.localPosition.y - AniRollRange.y;
            UpdateAnimationPos(StepMove, -1);
        }

        //更新单个图片的Update_End状态
        bool Update_End(int Index, float s)
        {
            if (mRollState[Index] == RollSpeedState.ROLL_STATE_MAX) {
                // The bounce is over: snap the whole column so its bottom tile lands exactly on
                // the lower bound.
                s = AniRollRange.y - AniGroup[Index, mFirstIndex[Index]].transform.localPosition.y;
                UpdateAnimationPos(s, Index);
                return false;
            }
            Vector3 vec;
            // During the bounce only the three lowest tiles move; the two above are realigned by
            // the final snap and by SetLastPrize.
            for (int i = 0; i < 3; i++) {
                vec = AniGroup[Index, GetIndex(mFirstIndex[Index] + i)].transform.localPosition;
                vec.y += s;
                AniGroup[Index, GetIndex(mFirstIndex[Index] + i)].transform.localPosition = vec;

            }
            return true;
        }

        //更新单个列的滚动向下移动(加速，匀速，减速)
        bool Update_Normal(int Index, float s)
        {
            // Moves the column down by s. Recycling, repainting and the switch to braking all
            // happen inside UpdateAnimationPos through AdjustAnimationPos and ChangeAnimation, and
            // the result is always true.
            int OldAniIndex = mFirstIndex[Index];
            bool ChangeFlag = false;
            UpdateAnimationPos(-s, Index);
            if (ChangeFlag) {
                Vector3 vec = AniGroup[Index, GetIndex(OldAniIndex - 1)].transform.localPosition;
                vec.y -= 50;
                AniGroup[Index, GetIndex(OldAniIndex - 1)].transform.localPosition = vec;
                mRollState[Index] = RollSpeedState.ROLL_STATE_END;
            }
            return true;
        }

        //改变显示的图片
        private void ChangeAnimation(int Index)
        {
            int AniChangeIndex = mFirstIndex[Index];        //首个图片
            int AniKind = 0;
            // The last three tiles recycled before the stop count take result rows 2, 1, then 0,
            // so they stack bottom to top in order. Example: with stop 18, count 15 gives row 18 -
            // 15 - 1 = 2 and count 17 gives row 0.
            if (mRollCount[Index] <= mCurRollCount[Index] + 3) {
                AniKind = mRollCount[Index] - mCurRollCount[Index] - 1;
                AniKind = mLastAnimation[5 * AniKind + Index];     //该图片应该等于停止的结果值
            } else {
                do {
                    // Range(0, 11) yields kinds 0 to 10.
                    AniKind = UnityEngine.Random.Range(0, 11);         //随机图片
                    if (Index != 0 && Index != 4) {
                        break;
                    }
                } while (AniKind == 11);
            }

            SetAnimationKind(AniGroup[Index, AniChangeIndex], AniKind);
            // The tile leaving the bottom goes one spacing above the current top tile, which is at
            // ring slot first - 1.
            int IndexLast = GetIndex(AniChangeIndex - 1);
            Vector3 Vec = AniGroup[Index, IndexLast].transform.localPosition;
            Vec.y += AnimationVInter;
            AniGroup[Index, AniChangeIndex].transform.localPosition = Vec;
            //调整第一个图片的索引
            mFirstIndex[Index] = (byte)GetIndex(mFirstIndex[Index] + 1);
            mCurRollCount[Index]++;
            if (IsIncRoll(Index)) {
                mRollState[Index] = RollSpeedState.ROLL_STATE_INC;      //开始进入减速状态
                // The braking distance s brings the tile now at slot first + 2, the row-2 result,
                // to Step_End below the lower bound, and a = -v² / 2s stops it exactly there.
                // Example: s = 460 gives a = -2300² / 920 = -5750.
                float s = AniGroup[Index, GetIndex(mFirstIndex[Index] + 2)].transform.localPosition.y - (AniRollRange.y - Step_End);
                Move_a[Index] = -1 * (MoveSpeed * MoveSpeed) / (2 * s);
                CurMoveSpeed[Index] = MoveSpeed;
            }
        }

        //计算第Index列当前单位运动的高度
        public float GetMoveDistance(int Index, float dt)
        {
            float s = 0;
            switch (mRollState[Index]) {
                case RollSpeedState.ROLL_STATE_ADD:
                    float CurSpeed = CurMoveSpeed[Index] + Move_a[Index] * dt;
                    if (CurSpeed >= MoveSpeed) {
                        //计算当前的速度与满速的时间差
                        float V_V0_dt = (MoveSpeed - CurMoveSpeed[Index]) / Move_a[Index];       //等于正时间段
                        // Splits the frame at the moment full speed is reached. Example: v0 2000,
                        // a 11500, dt 0.05 gives full speed after 0.026 s and 56.1 units, plus
                        // 2300 * 0.024 ≈ 55.0, so s ≈ 111.1.
                        s = (MoveSpeed * MoveSpeed - CurMoveSpeed[Index] * CurMoveSpeed[Index]) / (2 * Move_a[Index]);
                        s = s + MoveSpeed * (dt - V_V0_dt);
                        // Reaching full speed switches every column to constant speed at once,
                        // ending the shared phase.
                        for (int i = 0; i < 5; i++) {
                            mRollState[i] = RollSpeedState.ROLL_STATE_CONSTANT;
                        }
                    } else {
                        s = CurMoveSpeed[Index] * dt + 1.0f / 2 * Move_a[Index] * dt * dt;
                    }
                    CurMoveSpeed[Index] = CurSpeed;
                    break;
                case RollSpeedState.ROLL_STATE_INC:
                    float Temp = CurMoveSpeed[Index] + Move_a[Index] * dt;
                    if (Temp < 0.000001f) {
                        Temp = 0;
                    }
                    // With negative a, (v1² - v0²) / 2a is the positive distance covered while
                    // slowing; clamping the end speed to 0 keeps the last frame from running
                    // backward.
                    s = (Temp * Temp - CurMoveSpeed[Index] * CurMoveSpeed[Index]) / (2 * Move_a[Index]);
                    if (Temp < 0.0000001) {
                        // At zero speed the bounce begins: BomttomPos is the bottom tile's y plus
                        // this frame's s, and BomttomDistance is the gap up to the lower bound,
                        // truncated toward zero, plus 1.
                        mRollState[Index] = RollSpeedState.ROLL_STATE_END;
                        mCurVariableTick[Index] = 0.0f;
                        BomttomPos = AniGroup[Index, mFirstIndex[Index]].transform.localPosition.y + s;
                        BomttomDistance = (int)(AniRollRange.y - BomttomPos);
                        BomttomDistance++;
                    } else {
                        CurMoveSpeed[Index] = Temp;
                    }
                    break;
                case RollSpeedState.ROLL_STATE_END:
                    mCurVariableTick[Index] += dt;
                    if (mCurVariableTick[Index] >= 0.1f) {
                        mCurVariableTick[Index] = 0.1f;
                        mRollState[Index] = RollSpeedState.ROLL_STATE_MAX;
                    }
                    // Linear over 0.1 s: each frame's s takes the bottom tile from its current y
                    // to BomttomPos + BomttomDistance * t / 0.1. Example: with a gap of 31, at
                    // 0.05 s the target is BomttomPos + 15.5.
                    float Sn = (mCurVariableTick[Index] * 1.0f) / 0.1f;
                    float StepMove = BomttomDistance * Sn;
                    s = StepMove - (AniGroup[Index, mFirstIndex[Index]].transform.localPosition.y - BomttomPos);
                    break;
                default:
                    // Constant speed, and any other state, moves MoveSpeed * dt.
                    s = MoveSpeed * dt;
                    break;
            }
            return s;
        }

        //初始化结束的个数距离值
        private void InitRollCount()
        {
            int[,] Array;
            byte bMode = 0;
            if (bMode == 1) {
                Array = new int[,] { { 5, 10 }, { 15, 20 }, { 25, 30 }, { 35, 40 }, { 45, 50 } };
            } else if (bMode == 2) {
                Array = new int[,] { { 15, 20 }, { 25, 30 }, { 85, 90 }, { 155, 160 }, { 165, 170 } };
            } else {
                Array = new int[,] { { 15, 20 }, { 25, 30 }, { 35, 40 }, { 45, 50 }, { 55, 60 } };
            }
            for (int i = 0; i < 5; i++) {
                // Random.Range with int bounds excludes the upper one, so column 0 stops after 15
                // to 19 counts and each later column 10 more. Counting starts at 5, so column 0
                // recycles 10 to 14 tiles before braking.
                mRollCount[i] = UnityEngine.Random.Range(Array[i,0], Array[i,1]);
                mCurRollCount[i] = 5;
            }
        }
    }
}
