/*
 * Runs a five-column slot reel display. Each column is a ring of five icon objects that slide
 * downward, are moved back to the top once they pass below the rest line, and are given random
 * symbol kinds until the last three moves, which carry the stored results. StartUI builds and lays
 * out the rings once. SetPrize stores the 15 results and rewinds every column's motion, and
 * StartRun raises the running flag. UpdateUI, called each frame, advances a per-column phase
 * machine (wind-up, acceleration, constant speed, deceleration, settle) and returns false once
 * column 4 has settled and the final symbols are in place. StopRun and the auto-stop timer cut the
 * remaining rolls short, and the Play methods switch win highlights on cells addressed by grid
 * index row*5+col.
 */
using UnityEngine;
using System;

namespace _318
{
	public class AnimationRollLogic : MonoBehaviour {
	    #region Var
	    private GameObject GoSpecialFlash=null;
	    /// <summary>
	    /// Rest position of the lowest cell of each column, copied from ObjectVar[Col*3+2]; the
	    /// other cells of the column stack upward from it in steps of AnimationVInter.
	    /// </summary>
	    private Vector3[] AniPosition = new Vector3[5];

	    /// <summary>
	    /// Cell spacing, taken as ObjectVar[0].y minus ObjectVar[1].y; with ObjectVar[0] above
	    /// ObjectVar[1] it is positive, and each next ring cell sits that much higher.
	    /// </summary>
	    private float AnimationVInter;
	    private float AnimationHeight;
	    private bool isSpecial = false;
	    /// <summary>
	    /// Five ring cells per column. mFirstIndex[col] names the lowest cell, and the others
	    /// follow it upward in ring order through GetIndex. Columns 3 and 4 trade entries while a
	    /// special spin is active.
	    /// </summary>
	    private GameObject[,] AniGroup = new GameObject[5,5];

	    /// <summary>
	    /// x holds ObjectVar[0].y and y holds ObjectVar[2].y; y is the rest line for a column's
	    /// lowest cell, and a cell that drops a full spacing below it gets recycled.
	    /// </summary>
	    private Vector2 AniRollRange = new Vector2();
	    
	    /// <summary>
	    /// Sprite name for each of the 12 symbol kinds; a kind number 0..11 indexes both this array
	    /// and AniSize.
	    /// </summary>
	    private string[] SpriteImageName = new string[]{"UI_Icon_HLB", "UI_Icon_XHS", "UI_Icon_YC", "UI_Icon_PT", "UI_Icon_CM", "UI_Icon_QPG", "UI_Icon_YT", "UI_Icon_NM", "UI_Icon_TZ", "UI_Icon_WH", "UI_Icon_Bonus", "UI_Icon_Scatter"};
	    
	    private string[] AniSpritePrefix = new string[12];

	    private Vector3[] AniFlashPos = new Vector3[12];
	    private UIAtlas[] AniAtlas = new UIAtlas[12];
	    /// <summary>
	    /// Width and height per symbol kind, read at startup and reapplied every time a cell is
	    /// reskinned.
	    /// </summary>
	    private int[,] AniSize = new int[12,2];

	    /// <summary>
	    /// True from StartRun until column 4 reaches ROLL_STATE_MAX; UpdateUI returns it.
	    /// </summary>
	    private bool mRunning=false;

	    /// <summary>
	    /// Ring position of the lowest cell in each column, kept in 0..4 by GetIndex.
	    /// </summary>
	    private byte[] mFirstIndex=new byte[5];
	    /// <summary>
	    /// Target number of recycles per column, drawn by InitRollCount; mCurRollCount counts up
	    /// from 5 toward it.
	    /// </summary>
	    private int[] mRollCount = new int[5];
	    private int[] mCurRollCount=new int[5];
	    /// <summary>
	    /// StopRun sets this to 1 for each column among 0..3 that it shortened, and SetPrize clears
	    /// it.
	    /// </summary>
	    private byte[] mStopRunCol = new byte[4];
	    /// <summary>
	    /// While this is 1, a column is handled by the constant-speed and deceleration branch of
	    /// UpdateUI; InitData sets it to 1 for every column.
	    /// </summary>
	    private byte[] mRollRunState = new byte[5];

	    /// <summary>
	    /// The 15 result kinds, indexed row*5+col. Row 0 ends in the highest visible cell of a
	    /// column and row 2 in the lowest, as the (2 - Row) mapping in SetLastPrize shows.
	    /// </summary>
	    private byte[] mLastAnimation = new byte[15];

	    private enum RollSpeedState
	    {
	        ROLL_STATE_START = 0,//正在滚动的状态
	        ROLL_STATE_ADD,		//正在滚动的状态
	        ROLL_STATE_CONSTANT,//匀速
	        ROLL_STATE_INC,		//匀速减速状态
	        ROLL_STATE_END,	//倒数第二个演员的状态  //被称为结束状态
	        ROLL_STATE_MAX		//终止状态
	    };
	    
	    /// <summary>
	    /// Phase per column. Only column 0 passes through START, since InitData starts the others
	    /// at ADD, and leaving ADD switches all five columns to CONSTANT together.
	    /// </summary>
	    private RollSpeedState[] mRollState = new RollSpeedState[5];
	    
	    /// <summary>
	    /// Elapsed time within the timed phases: the 0.2 s wind-up of column 0 and the 0.1 s settle
	    /// of ROLL_STATE_END.
	    /// </summary>
	    private float[] mCurVariableTick = new float[5];
	    /// <summary>
	    /// Height in layout units of the upward wind-up at spin start.
	    /// </summary>
	    private const float Step_Start = 35.0f;
	    /// <summary>
	    /// Depth below the rest line at which a column's lowest result cell stops after
	    /// deceleration; the settle phase then lifts it back.
	    /// </summary>
	    private float Step_End=80;
	    
	    private float M_PI_2 = (float)(Math.PI / 2.0);
	    /// <summary>
	    /// Acceleration per column. It is positive in ADD, set by Update_Start for column 0, and
	    /// negative in INC, set by ChangeAnimation.
	    /// </summary>
	    private float[] Move_a = new float[5];
	    /// <summary>
	    /// Top reel speed in layout units per second, and the fixed speed of CONSTANT columns.
	    /// </summary>
	    private float MoveSpeed = 2300.0f;
	    /// <summary>
	    /// Height at which a settling column stopped. One value is shared by all columns and is
	    /// rewritten whenever any column enters ROLL_STATE_END.
	    /// </summary>
	    private float BomttomPos = 0;
	    /// <summary>
	    /// Current speed per column in ADD and INC; CONSTANT columns move at MoveSpeed instead.
	    /// </summary>
	    private float[] CurMoveSpeed = new float[5];
	    /// <summary>
	    /// Whole-unit lift applied over the 0.1 s settle, computed from BomttomPos when a column
	    /// enters END.
	    /// </summary>
	    private int BomttomDistance = 0;
	    	    
	    #endregion
	    
	    /// <summary>
	    /// Builds the reels once, and the call order matters. ObjectVar must hold at least 15 scene
	    /// cells. SaveAnimationNameAndPrefix reads the symbol sizes before InitAnimation reskins
	    /// the sprites at random. InitAnimationPosition relies on the zeroed mFirstIndex and on the
	    /// spacing read by SaveAnimationPos.
	    /// </summary>
	    public void StartUI(GameObject[] ObjectVar, GameObject GoFlash)
	    {
	        for(int i=0; i<5; i++)
	        {
	            mFirstIndex[i] = 0;
	        }
	        
	        SaveAnimationPos(ObjectVar);
	        CreateAnimation(ObjectVar);
	        SaveAnimationNameAndPrefix(ObjectVar);
	        InitAnimation();
	        InitAnimationPosition();
	        InitData();

	        // StopAnimations and the column-2 settle in UpdateUI both touch this object, so it has
	        // to be set before either of them runs.
	        GoSpecialFlash = GoFlash;
	    }
	    /// <summary>
	    /// Advances the reels by one frame and returns mRunning. Column 0's phase picks the branch:
	    /// during START and ADD every column moves by column 0's distance, and after that each
	    /// column runs its own deceleration and settle.
	    /// </summary>
	    public bool UpdateUI()
	    {
	        float Distance = 0;
	        float TimeDelta = Time.deltaTime;
	        // After StopRun the factor is 2, so the reels advance twice as fast. The cap limits
	        // one frame to 0.08 s of motion, for example 184 units at MoveSpeed.
	        TimeDelta *= mTimeFactor;
	        if(TimeDelta > 0.08)
	        {
	        	TimeDelta = 0.08f;
	        }

	        // The threshold is a new random value between 0.3 and 0.5 s on every frame.
	        // mAutoStopOnce allows one StopRun per spin until InitData rearms it.
	        mAutoStopTime += TimeDelta;
            if (mAutoStop || mAutoStopDelay)
	        {
	            if (mAutoStopOnce && mAutoStopTime >= UnityEngine.Random.Range(0.3f, 0.5f))
	            {
	                StopRun();
	                mAutoStopOnce = false;
                    mAutoStopDelay = false;
	            }
	        }
	        if (mRollState[0] == RollSpeedState.ROLL_STATE_START)
	        {
	            //start状态走完了
	            Update_Start(TimeDelta);
	        }
	        else if (mRollState[0] == RollSpeedState.ROLL_STATE_ADD)
	        {
	            //开始加速
	            Distance = GetMoveDistance(0,TimeDelta);
	            // The ADD distance is positive, so the negative offset moves every column down.
	            UpdateAnimationPos(-Distance,-1);
	        }
	        else
	        {
                // Columns are visited left to right. Settled columns are skipped, settling columns
                // advance alone and decelerating columns move themselves. The first column found
                // in any other phase moves itself and every column to its right by its own
                // distance and ends the loop, so those columns keep pace with it.
                for (int j=0; j<5; j++)
	            {
	                if (mRollState[j] == RollSpeedState.ROLL_STATE_MAX)
	                {
	                    continue;
	                }
	                if (mRollState[j] == RollSpeedState.ROLL_STATE_END)
	                {
	                    Distance = GetMoveDistance(j, TimeDelta);
	                    // Update_End returns false only after GetMoveDistance has marked the
	                    // column MAX at the end of its settle. At that point the column has been
	                    // snapped onto the rest line, and its stop sound plays.
	                    if (!Update_End(j, Distance))
	                    {
	                        mRollState[j] = RollSpeedState.ROLL_STATE_MAX;
	                        EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams(new object[] { "option" }));
	                        //动画结束状态的时候设置为假
	                        if (j ==(int) RollIndex.SLOT_COL_4)
	                        {
	                            // Column 4 settling ends the spin: the running flag drops, a
	                            // tracked roll sound is stopped once, and InitLastPrize undoes any
	                            // column swap and snaps every column to its results.
	                            mRunning = false;
                                if (mRollSoundID != -1)
                                {
                                    EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams(new object[] { "stopline" }));
                                    mRollSoundID = -1;
                                }
	                            InitLastPrize();
	                        }
                            // In a special spin the flash appears as soon as column 2 settles.
                            if (j == (int)RollIndex.SLOT_COL_2 && isSpecial && !GoSpecialFlash.activeSelf)
                            {
                                GoSpecialFlash.SetActive(true);
                            }
	                    }
	                }
	                else if (mRollRunState[j] == 1)
	                {
	                    Distance = GetMoveDistance(j, TimeDelta);
	                    //如果此时是加速阶段判断，是否进入匀速阶段

	                    //不是的话，进入减速阶段，结束状态完成，认为结束滚动
	                    if (mRollState[j] == RollSpeedState.ROLL_STATE_INC)
	                    {
	                        if(!Update_Normal(j, Distance))
	                        {
	                            mRollRunState[j] = 0;
	                        }
	                    }
	                    else //匀速阶段的处理
	                    {
	                        for (int Row = j; Row < 5; Row++)
	                        {
	                            Update_Normal(Row, Distance);
	                        }
	                        break;
	                    }
	                }
	            }
	        }

	        return mRunning;
	    }
	    
	    /// <summary>
	    /// Only raises the running flag. Motion state is rewound by InitData, which SetPrize calls.
	    /// </summary>
	    public void StartRun()
	    {
	        mRunning = true;
	    }

	    /// <summary>
	    /// While true, every spin is cut short by the auto-stop timer in UpdateUI.
	    /// </summary>
	    private bool mAutoStop = false;
        /// <summary>
        /// One-shot guard, armed by SetAutoStop during a running spin or by InitData, and cleared
        /// when the auto stop fires.
        /// </summary>
        private bool mAutoStopOnce = false;
        /// <summary>
        /// Keeps one pending auto stop alive after auto mode is switched off mid-spin.
        /// </summary>
        private bool mAutoStopDelay = false;
	    private float mAutoStopTime = 0;
	    /// <summary>
	    /// Multiplier on frame time; InitData resets it to 1 and StopRun sets it to 2.
	    /// </summary>
	    private float mTimeFactor = 1;

	    private int mRollSoundID = -1;

        /// <summary>
        /// Switching auto mode on during a running spin arms a one-shot stop. mAutoStopDelay is
        /// cleared on every call and is set to bDelayStop only when auto mode goes from on to off.
        /// For example, SetAutoStop(false, true) while auto is on keeps the armed stop for the
        /// current spin, whereas SetAutoStop(false) cancels it.
        /// </summary>
        public void SetAutoStop(bool bAutoStop = true, bool bDelayStop = false)
	    {
	        if (mRunning && !mAutoStop)
	        {
	            mAutoStopOnce = true;
	        }
            mAutoStopDelay = false;
            if (!bAutoStop && mAutoStop)
            {
                mAutoStopDelay = bDelayStop;
            }
	        mAutoStop = bAutoStop;
	    }
    
	    /// <summary>
	    /// Snaps one column to rest. It re-stacks the five cells upward from AniPosition in ring
	    /// order from mFirstIndex, then sets the three visible cells to the stored result kinds.
	    /// </summary>
	    public void SetLastPrize(int ColIndex)
	    {
	        Vector3 Pos = AniPosition[ColIndex];
	        int Index = 0;
	        Pos = AniPosition[ColIndex];
	        for (int Row = 0; Row < 5; Row++)
	        {
	            Index = GetIndex(mFirstIndex[ColIndex] + Row);
	            AniGroup[ColIndex,Index].transform.localPosition = Pos;
	            Pos.y += AnimationVInter;
	        }  
	        
	        int RowIndex = 0;
	        int SpriteType = 0;
	        for (int Row = 0; Row < 3; Row++)
	        {
	            RowIndex = GetIndex(mFirstIndex[ColIndex] + Row);
	            // For column 1, the lowest cell (Row 0) gets mLastAnimation[11] and the highest
	            // (Row 2) gets mLastAnimation[1].
	            SpriteType = mLastAnimation[(2 - Row) * 5 + ColIndex];
	            SetAnimationKind(AniGroup[ColIndex,RowIndex], SpriteType);
	        }
	        
	    }

	    /// <summary>
	    /// Shortens every column with more than 3 recycles left to exactly 4 left: one more random
	    /// symbol, then the three results. For example, count 47 with current 20 becomes current
	    /// 43. Columns already inside their last three recycles keep their count.
	    /// </summary>
	    public void StopRun()
	    {
	        for (int Col = 0; Col < 5; Col++)
	        {
	            if (mCurRollCount[Col] + 3 < mRollCount[Col])
	            {
	                mCurRollCount[Col] = mRollCount[Col] - 4;
	                if (Col<4)
	                {
	                    mStopRunCol[Col] = 1;
	                }
	            }
	        }
	        mTimeFactor = 2;
	    }

	    /// <summary>
	    /// Stores the 15 result kinds for the next spin and rewinds all motion through InitData. In
	    /// a special spin, columns 3 and 4 trade places in both the data and the cell rings. The
	    /// reel drawn in column 3 is then driven as index 4: it takes column 4's roll count and
	    /// timing but still receives its own results.
	    /// </summary>
	    public void SetPrize(byte[] Data,bool _isSpecial)
	    {
	        isSpecial = _isSpecial;
	        if(isSpecial)
	        {
	            // The swap is made in the caller's array before copying; entries 3 and 4, 8 and 9,
	            // and 13 and 14 trade places.
	            for(int i = 0; i < 3; ++i)
	            {
	                var backTmp = Data[i*5 + 3];
	                Data[i*5 + 3] = Data[i*5 + 4];
	                Data[i*5 + 4] = backTmp;
	            }
	        }
	        Array.Copy(Data, mLastAnimation, 15);
	        // InitData runs before the ring swap, so the roll counts stay tied to the indices, not
	        // to the reels drawn at those positions.
	        InitData();
	        for (int i = 0; i < 4; i++)
	        {
	            mStopRunCol[i] = 0;
            }
            if(isSpecial)
            {
                GameObject objTmp = null;
                byte idxTmp = mFirstIndex[3];
                mFirstIndex[3] = mFirstIndex[4];
                mFirstIndex[4] = idxTmp;
                for(int i = 0; i < 5; ++i)
                {
                    objTmp = AniGroup[3,i];
                    AniGroup[3,i] = AniGroup[4,i];
                    AniGroup[4,i] = objTmp;
                    objTmp = null;                    
                }                
            }
        }

        /// <summary>
        /// Reverses the special swap on the results, the ring index and the cell objects, so each
        /// index again matches the reel drawn at its position, and clears isSpecial. Then it snaps
        /// all five columns to their final symbols.
        /// </summary>
        protected void InitLastPrize()
        {
            if(isSpecial)
            {
                isSpecial = false;
                for(int i = 0; i < 3; ++i)
                {
                    var backTmp = mLastAnimation[i*5 + 3];
                    mLastAnimation[i*5 + 3] = mLastAnimation[i*5 + 4];
                    mLastAnimation[i*5 + 4] = backTmp;
                }
                GameObject objTmp = null;
                byte idxTmp = mFirstIndex[3];
                mFirstIndex[3] = mFirstIndex[4];
                mFirstIndex[4] = idxTmp;
                for(int i = 0; i < 5; ++i)
                {
                    objTmp = AniGroup[3,i];
                    AniGroup[3,i] = AniGroup[4,i];
                    AniGroup[4,i] = objTmp;
                    objTmp = null;                    
                }                
            }

	        for (int i = 0; i < 5; i++)
	        {
	            SetLastPrize(i);
	        }
        }
	    
	    /// <summary>
	    /// Shows or hides the Icon child of a cell; a null cell is ignored.
	    /// </summary>
	    public void ShowAnimationBg(GameObject ObjectVar, Boolean bShow = true)
	    {
	        if (ObjectVar == null) {
	            return;
	        }
	        
            ObjectVar = Common.UICommonHelp.FindChildByName(ObjectVar, "Icon").gameObject;

            ObjectVar.SetActive(bShow);
	    }
	    
	    /// <summary>
	    /// Acts only when the cell has both a Win_Ray child and an Animation on its Icon child. A
	    /// non-negative AniPoint with bPlay shows the ray and plays the icon animation in a loop. A
	    /// negative AniPoint, or bPlay false, hides the ray and sets ClampForever.
	    /// </summary>
	    private void PlayLightAnimation(GameObject ObjectVar, int AniPoint, Boolean bPlay, Boolean bLoop = true)
	    {
            Transform SpcailObjectVar = Common.UICommonHelp.FindChildByName(ObjectVar, "Win_Ray");

            if (SpcailObjectVar != null)
            {
                Animation SpcailAvatarObjectVar = Common.UICommonHelp.FindChildByName<Animation>(ObjectVar, "Icon");


                if (SpcailAvatarObjectVar != null)
                {
                    if (bPlay)
                    {
                        if (AniPoint >= 0)
                        {
                            SpcailObjectVar.gameObject.SetActive(true);
                            SpcailAvatarObjectVar.wrapMode = WrapMode.Loop;
                            SpcailAvatarObjectVar.Play();
                        }
                        else
                        {
                            SpcailAvatarObjectVar.wrapMode = WrapMode.ClampForever;
                            SpcailObjectVar.gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        SpcailAvatarObjectVar.wrapMode = WrapMode.ClampForever;
                        SpcailObjectVar.gameObject.SetActive(false);
                    }
                }
            }
	    }
	    
	    /// <summary>
	    /// Index is a grid position row*5+col with row 0 at the top, mapped to ring offset 2 - row
	    /// above the lowest cell. For example, Index 7 gives column 2 and offset 1, the middle
	    /// visible cell. Indices outside 0..14 are ignored. The WH_Ani child is always hidden, and
	    /// the Icon child is hidden while playing and shown again when stopping.
	    /// </summary>
	    public void PlayAnimation(int Index, int AniPoint, Boolean bPlay, Boolean bLoop = true)
	    {
	        int Col = Index % 5;
	        
	        if (Index < 0 || Index >= 15)
	        {
	            return;
	        }
	        
	        GameObject Object = AniGroup[Col, GetIndex(mFirstIndex[Col] + 2 - Index / 5)];
	        if (Object == null)
	        {
	        	return;
	        }

	        Common.UICommonHelp.FindChildByName(Object, "WH_Ani").gameObject.SetActive(false);
	        
	        ShowAnimationBg(Object, !bPlay);

	        PlayLightAnimation(Object, AniPoint, bPlay,bLoop);
	    }

	    /// <summary>
	    /// Uses the same grid-to-cell mapping as PlayAnimation and returns null for indices 15 and
	    /// above.
	    /// </summary>
	    private GameObject GetIconObject(byte Index)
	    {
	        int Col = Index % 5;
	        
	        if (Index < 0 || Index >= 15) {
	            return null;
	        }
	        
	        GameObject Object = AniGroup[Col,GetIndex(mFirstIndex[Col] + 2 - Index / 5)];

	        return Object;
	    }
	    
	    /// <summary>
	    /// Copies the five grid indices of line LineIndex from a fixed 9×5 table into Data, which
	    /// needs at least 5 bytes. For LineIndex 9 or above it writes nothing and returns false.
	    /// </summary>
	    private bool GetLineData(byte LineIndex, byte[] Data) {
	        byte[,] Lines = new byte[9,5] { { 5, 6, 7, 8, 9 }, { 0, 1, 2, 3, 4 },
	                    { 10, 11, 12, 13, 14 }, { 0, 6, 12, 8, 4 },
	                    { 10, 6, 2, 8, 14 }, { 0, 1, 7, 3, 4 }, { 10, 11, 7, 13, 14 },
	                    { 5, 1, 2, 3, 9 }, { 5, 11, 12, 13, 9 } };
	        
	        if (LineIndex >= 9) {
	            return false;
	        }
	        
	        for (int i = 0; i < 5; i++) {
	            Data[i] = Lines[LineIndex,i];
	        }
	        
	        return true;
	    }

        /// <summary>
        /// Turns per-line win flags into per-cell flags. data holds 10 bytes for each of 9 lines,
        /// and the first 5 are one flag per reel. Each flag equal to 1 marks the cell Lines[Line,
        /// i] in the 15-byte result, so a cell shared by several winning lines is simply marked
        /// again.
        /// </summary>
        private byte[] GetPrizeData(byte[] data)
        {
            byte[,] Lines = new byte[9, 5] { { 5, 6, 7, 8, 9 }, { 0, 1, 2, 3, 4 },
                        { 10, 11, 12, 13, 14 }, { 0, 6, 12, 8, 4 },
                        { 10, 6, 2, 8, 14 }, { 0, 1, 7, 3, 4 }, { 10, 11, 7, 13, 14 },
                        { 5, 1, 2, 3, 9 }, { 5, 11, 12, 13, 9 } };
            byte[] PrizeData = new byte[15];
            for (int i = 0; i < 15; i++)
            {
                PrizeData[i] = 0;
            }
            for (int Line = 0; Line < 9; Line++)
            {
                for (int i = 0; i < 5; i++)
                {
                    if (data[Line * 10 + i] == 1)
                    {
                        PrizeData[Lines[Line, i]] = data[Line * 10 + i];
                    }
                }
            }
            return PrizeData;
        }

        /// <summary>
        /// For every grid position whose entry equals MatrixIndex.MATRIX_INDEX_KONG, shows that
        /// cell's WH_Ani child and reskins it with kind questionIcon, which must be within 0..11.
        /// </summary>
        public void PlayQuestionMarkAnimation(byte[] prizePosArr, int questionIcon)
        {
            GameObject tempAniObject = null;
            for (int i = 0; i < prizePosArr.Length; i++)
            {
                if (prizePosArr[i] == (int)MatrixIndex.MATRIX_INDEX_KONG)
                {
                    tempAniObject = GetIconObject((byte)i);
                    if (tempAniObject != null)
                    {
                        Common.UICommonHelp.FindChildByName(tempAniObject, "WH_Ani").gameObject.SetActive(true);
                        SetAnimationKind(tempAniObject, questionIcon);
                    }
                }
            }
        }

        /// <summary>
        /// Lights every cell marked by GetPrizeData and passes -1 for all other cells, so with
        /// bPlay true their ray is hidden.
        /// </summary>
        public void PlayPrizeAnimation(byte[] Data, int AniPoint, bool bPlay,bool bLoop)
        {
            GameObject tempAniObject = null;
            byte[] data = GetPrizeData(Data);
            for (int i = 0; i < 15; i++)
            {
                if (data[i] == 1)
                {
                    tempAniObject = GetIconObject((byte)i);
                    PlayLightAnimation(tempAniObject, AniPoint, bPlay, bLoop);
                }
                else
                {
                    tempAniObject = GetIconObject((byte)i);
                    PlayLightAnimation(tempAniObject, -1, bPlay, bLoop);
                }
            }
        }

        /// <summary>
        /// Keeps the first 5 bytes of each 10-byte block and packs them together; i is kept when it
        /// is below its block start plus 5. For example, i = 13 is kept and i = 17 dropped. The
        /// output is a fixed 125 bytes, so data may span at most 25 blocks before a write goes past
        /// the end and throws.
        /// </summary>
        private byte[] GetSigleLinePrizeData(byte[] data)
        {
            byte[] prizeData = new byte[125];
            int counterIndex = 0;
            for (int i = 0; i < data.Length; i++)
            {
                if (i < i / 10 * 10 + 5)
                {
                    prizeData[counterIndex] = data[i];
                    counterIndex++;
                }
            }
            return prizeData;
        }

	    /// <summary>
	    /// Hides the special flash and turns off the highlight on all 15 visible cells, showing
	    /// their Icon children again.
	    /// </summary>
	    public void StopAnimations()
	    {
            if (GoSpecialFlash.activeSelf)
            {
                GoSpecialFlash.SetActive(false);
            }
	        for (int Col=0; Col<5; Col++)
	        {
	            for (int Row = 0; Row < 3; Row++)
	            {
	                PlayAnimation(Row*5+Col, 0, false, true);
	            } 
	        } 
	    }

	    public bool IsRunning()
	    {
	        return mRunning;
	    }
		
	    /// <summary>
	    /// Recycles cells of one column while its lowest cell sits at least one spacing below the
	    /// rest line. Before the roll count is reached, each pass reskins that cell and moves it to
	    /// the top. After that, the ring index only advances and the cell stays where it is, which
	    /// lets the two filler cells below the results pass out during deceleration.
	    /// </summary>
	    protected void AdjustAnimationPos(int Index)
	    {
	        int Howmany = mFirstIndex[Index];
	        while (AniGroup[Index, Howmany].transform.localPosition.y <= AniRollRange.y - AnimationVInter)
	        {
	            //换素材
	            if (!IsRollLast(Index))
	            {
	                ChangeAnimation(Index);
	            }
	            else
	            {
	                //如果已经是最后一次变身了，重新计算位置等即可
	                mFirstIndex[Index] = (byte)GetIndex(mFirstIndex[Index] + 1);
	                mCurRollCount[Index]++;
	            }
	            Howmany = mFirstIndex[Index];
	        }   
	    }
	    
	    //位置变化调整
	    public void UpdateAnimationPos(float s, int Index) 
	    {
	        Vector3 Pos;
	        if (Index == -1)
	        {
	            for (int Col = 0; Col < 5; Col++)
	            {
	                for (int Row = 0; Row < 5; Row++)
	                {
	                    Pos = AniGroup[Col,Row].transform.localPosition;
	                    Pos.y += s;
	                    AniGroup[Col,Row].transform.localPosition = Pos;
	                }
	                AdjustAnimationPos(Col);
	            } 
	        }
	        else
	        {
	            for (int Row = 0; Row < 5; Row++)
	            {
	                Pos = AniGroup[Index,Row].transform.localPosition;
	                Pos.y += s;
	                AniGroup[Index,Row].transform.localPosition = Pos;
	            }
	            AdjustAnimationPos(Index);
	        }
	    }
	    
	    private bool IsRollOver(int Index)
	    {
	        return (mCurRollCount[Index] >= mRollCount[Index]) ? true : false;
	    }
	    
	    /// <summary>
	    /// True once the column has used up its recycles.
	    /// </summary>
	    private bool IsRollLast(int Index)
	    {
	        return (mCurRollCount[Index] >= mRollCount[Index]) ? true : false;
	    }
	    
	    /// <summary>
	    /// True only at the recycle that exactly reaches the target, which is when ChangeAnimation
	    /// starts deceleration.
	    /// </summary>
	    private bool IsIncRoll(int Index)
	    {
	        return (mRollCount[Index] - mCurRollCount[Index] == 0) ? true : false;
	    }
	    
	    //返回正数
	    private int GetIndex(int Index)
	    {
	        return (Index + 5) % 5;
	    }
	    
	    //设置动画种类
	    private void SetAnimationKind(GameObject ObjectVar, int Index)
	    {
	        //先更换animationpic中子节点的sprite，然后设置spriteAnimation
	        //更换sprite
	        Transform nodeTmp = Common.UICommonHelp.FindChildByName(ObjectVar, "Icon");
	        GameObject SpriteObject = nodeTmp.gameObject;
	        UISprite sprite = SpriteObject.GetComponent<UISprite>();
	        
	        if(sprite == null)
	        {
	            Debug.LogError("InitAnimation  SpriteObject==null！");
	        }
	        sprite.spriteName = SpriteImageName[Index];
	        sprite.SetDimensions(AniSize[Index, 0], AniSize[Index, 1]);
	        //更换sprite完毕
	    }
	    
	    //初始化动画信息
	    private void InitAnimation()
	    {
	        int Type = 0;
	        for (int Col=0; Col<5; Col++)
	        {
	            for (int Row = 0; Row < 5; Row++)
	            {
	                Type = UnityEngine.Random.Range(0, 12);
	                SetAnimationKind(AniGroup[Col,Row], Type);
	            } 
	        } 
	         
	    }
	    
	    //cmd--服务器传过来的盘面5个数字
	    public void InitAnimation(byte[] Data)
	    {
	        for (int Col = 0; Col < 5; Col++)
	        {
	            for (int Row = 0; Row < 3; Row++)
	            {
	                SetAnimationKind(AniGroup[Col,GetIndex(mFirstIndex[Col] + Row)], Data[(2 - Row) * 5 + Col]);
	            }
	        }
	    }
	    
	    //动画位置刷新
	    private void InitAnimationPosition()
	    {
	        Vector3 Pos;
	        int Index = 0;
	        for (int Col = 0; Col < 5; Col++)
	        {
	            Pos = AniPosition[Col];
	            for (int Row = 0; Row < 5; Row++)
	            {
	                Index = GetIndex(mFirstIndex[Col] + Row);
	                AniGroup[Col,Index].transform.localPosition = Pos;
	                Pos.y += AnimationVInter;
	            }
	        } 
	        
	    }
	    
	    /// <summary>
	    /// Rewinds motion for a new spin: it draws new roll counts, puts column 0 in the wind-up
	    /// and the others in ADD at zero speed, and resets the time factor to 1. It also clears the
	    /// auto-stop timer and rearms its one-shot when auto mode or a delayed stop is active.
	    /// </summary>
	    private void InitData()
	    {
	        InitRollCount();
	        for (int Col = 0; Col < 5; Col++)
	        {
	            mRollState[Col] = RollSpeedState.ROLL_STATE_ADD;
	            mCurVariableTick[Col] = 0;
	            mRollRunState[Col] = 1;
	            CurMoveSpeed[Col] = 0;
	        }
	        
	        mRollState[0] = RollSpeedState.ROLL_STATE_START;
	        BomttomPos = AniRollRange.y - AnimationVInter;
	        mTimeFactor = 1;

	        mAutoStopTime = 0;
            if (mAutoStop || mAutoStopDelay)
	        {
	            mAutoStopOnce = true;
	        }
	    }
	    
	    //此函数用于保存动画的位置信息
	    private void SaveAnimationPos(GameObject[]ObjectVar)
	    {
	        int Row = 0;
	        for (int Col = 0; Col < 5; Col++)
	        {
	        	Row = Col*3 + 2;
	            AniPosition[Col] = ObjectVar[Row].transform.localPosition;
	        }
	        
	        AnimationVInter = ObjectVar[0].transform.localPosition.y - ObjectVar[1].transform.localPosition.y;
            AnimationHeight = Common.UICommonHelp.FindChildByName<UISprite>(ObjectVar[0], "Icon").height;
	        AniRollRange.x = ObjectVar[0].transform.localPosition.y;
	        AniRollRange.y = ObjectVar[2].transform.localPosition.y;
	    }
	    
	    /// <summary>
	    /// Fills the 5×5 ring array. The first three rows use the scene cells ObjectVar[row*5+col],
	    /// so 15 are needed. The two extra rows are clones of ObjectVar[0] under the same parent,
	    /// named Icon_16 to Icon_25, left at the origin with unit scale until InitAnimationPosition
	    /// places them.
	    /// </summary>
	    private void CreateAnimation(GameObject[]ObjectVar)
	    {
	        GameObject objFirst = ObjectVar[0];
	        GameObject objCreted;
	        string name;
	        int oriIndex = 0;
	        for (int col = 0; col < 5; col++)
	        {
	            for (int row = 0; row < 5; row++)
	            {
	                oriIndex = row * 5 + col+1;
	                name = "Icon_" + oriIndex;
	                if (oriIndex <= 15)
	                {
	                    if (oriIndex == 1)
	                    {
	                        objCreted = objFirst;
	                    }
	                    else
	                    {
	                        objCreted = ObjectVar[oriIndex - 1];
	                    }
	                    AniGroup[col,row] = objCreted;  
	                }
	                else
	                {
	                    objCreted = GameObject.Instantiate(objFirst) as GameObject;
	                    AniGroup[col, row] = objCreted;
	                    if (objCreted != null) {
	                        objCreted.transform.parent = objFirst.transform.parent;
	                        objCreted.name = name;
	                        objCreted.transform.localPosition = Vector3.zero;
	                        objCreted.transform.localScale = Vector3.one;
	                    } else {
	                        Debug.LogError("CreateAnimation  AniObject==null");
	                    }
	                }
	                if (AniGroup == null) {
	                    Debug.Log("AniGroup == null i=" +col +"j=" +row);
	                }
	            }
	        }
	    }
	    
	    //保存动画的名字和精灵的名字前缀
	    private void SaveAnimationNameAndPrefix(GameObject[]ObjectVar)
	    {     
	        for (int i=0; i<12; i++)
	        {
                UISprite sprite = Common.UICommonHelp.FindChildByName<UISprite>(ObjectVar[i], "Icon");
                AniSize[i, 0] = sprite.width;
                AniSize[i, 1] = sprite.height;
	        }
	    }
	    
	    //更新动画,等效于Update
	    public void Update_Start(float Step)
	    {
	        mCurVariableTick[0] += Step;
	        if (0.2 <= mCurVariableTick[0])
	        {
	            mRollState[0] = RollSpeedState.ROLL_STATE_ADD;
	            Move_a[0] = MoveSpeed / 0.2f;
	            mCurVariableTick[0] = 0.2f;
	        }
	        
	        float k = mCurVariableTick[0] * 1 / 0.2f;
	        float s = Step_Start * (float)Math.Sin(M_PI_2 * k);
	        
	        s -= (AniGroup[0, mFirstIndex[0]].transform.localPosition.y - AniRollRange.y);
	        UpdateAnimationPos(s,-1);
	    }
	    
	    /// <summary>
	    /// During the settle, lifts only the three visible cells by s. Once the column is MAX, it
	    /// moves all five cells so the lowest lands exactly on the rest line, then returns false.
	    /// </summary>
	    private bool Update_End(int Index, float s)
	    {
	        if (mRollState[Index] == RollSpeedState.ROLL_STATE_MAX)
	        {
	            s = AniRollRange.y - AniGroup[Index, mFirstIndex[Index]].transform.localPosition.y;
	            UpdateAnimationPos(s,Index);
	            return false;
	        }
	        Vector3 Pos;
	        int RowIndex = 0;

	        for (int j = 0; j < 3; j++)
	        {
	            RowIndex = GetIndex(mFirstIndex[Index] + j);
	            Pos = AniGroup[Index, RowIndex].transform.localPosition;
	            Pos.y += s;
	            AniGroup[Index, RowIndex].transform.localPosition = Pos;
	        }
	        
	        return true;
	    }
	    
	    /// <summary>
	    /// Moves one column down by s and always returns true.
	    /// </summary>
	    private bool Update_Normal(int Index, float s)
	    {
	        UpdateAnimationPos(-s, Index);
	        return true;
	    }
	    
	    //更换动画素材
	    private void ChangeAnimation(int Index)
	    {
	        int Row = mFirstIndex[Index];  
	        int Type = 0;
	        if (mRollCount[Index] <= mCurRollCount[Index] + 3)
	        {
	            Type = mRollCount[Index] - mCurRollCount[Index] - 1;
	            Type = mLastAnimation[5 * Type + Index];
	        }
	        else
	        {
	            do
	            {
	                Type = UnityEngine.Random.Range(0, 12);
	                if (Index != 0 && Index != 4){
	                    break;
	                }
	            } while (Type == 12);
	        }
	      
	        //直接用第一个跟随实现转动画效果
	        SetAnimationKind(AniGroup[Index, Row], Type);
	        // The ring entry before the lowest cell is the highest one; for example, Row 0 goes
	        // above cell 4.
	        int _preIdx = GetIndex(Row - 1);
	        Vector3 v3Pos = AniGroup[Index, _preIdx].transform.localPosition;
	        v3Pos.y = v3Pos.y + AnimationVInter;
	        AniGroup[Index, Row].transform.localPosition = v3Pos;
	        
	        mFirstIndex[Index] = (byte)GetIndex(mFirstIndex[Index] + 1);
	        mCurRollCount[Index]++;

	        if (IsIncRoll(Index))
	        {
	            mRollState[Index] = RollSpeedState.ROLL_STATE_INC;
	            //计算减速度
	            float s = AniGroup[Index, GetIndex(mFirstIndex[Index] + 2)].transform.localPosition.y - (AniRollRange.y - Step_End);
	            Move_a[Index] = -1 * MoveSpeed * MoveSpeed / (2 * s);
	            CurMoveSpeed[Index] = MoveSpeed;
	        }
	    }
	    
	    /// <summary>
	    /// Returns how far a column moves this frame and updates its speed and phase. The value is
	    /// a downward amount in every phase except END, where it is the upward step of the settle.
	    /// </summary>
	    public float GetMoveDistance(int Index, float dt)
	    {
	        float Distance = 0;
	        
	        switch (mRollState[Index])
	        {
	            case RollSpeedState.ROLL_STATE_ADD:
	                float TempCurSpeed = 0; 
	                // If full speed is reached within this frame, the distance is split: the
	                // accelerating part up to MoveSpeed plus the rest of the frame at MoveSpeed,
	                // and all five columns switch to CONSTANT. For example, from speed 0 with a =
	                // 11500 and dt 0.02, the else branch gives 2.3 units.
	                TempCurSpeed = CurMoveSpeed[Index] + Move_a[Index] * dt;
	                if(MoveSpeed <= TempCurSpeed)
	                {
	                	//已经加速到最大速度
	                	float TempTime = (MoveSpeed - CurMoveSpeed[Index])/Move_a[Index];
                        Distance = (MoveSpeed * MoveSpeed - CurMoveSpeed[Index] * CurMoveSpeed[Index]) / (2 * Move_a[Index]);
                        Distance += MoveSpeed * (dt - TempTime);
                        for (int i = 0; i < 5; ++i)
                        {
                            mRollState[i] = RollSpeedState.ROLL_STATE_CONSTANT;
                        }
	                }
	                else
	                {
                        Distance = CurMoveSpeed[Index] * dt + 0.5f * Move_a[Index] * dt * dt;
	                }	                
	                CurMoveSpeed[Index] = TempCurSpeed;
	                break;

	            case RollSpeedState.ROLL_STATE_INC:
                    // Speed drops by |a|·dt and is clamped to zero. The distance (v'² - v²)/(2a)
                    // stays positive because a is negative. At zero speed the column enters END.
                    float TempSpeed = CurMoveSpeed[Index] + Move_a[Index] * dt;
                    if (TempSpeed < 0.000001f)
                    {
                        TempSpeed = 0;
                    }
                    Distance = (TempSpeed * TempSpeed - CurMoveSpeed[Index] * CurMoveSpeed[Index]) / (2 * Move_a[Index]);                    
                    if (TempSpeed < 0.0000001)
                    {
                        mRollState[Index] = RollSpeedState.ROLL_STATE_END;
                        mCurVariableTick[Index] = 0;
                        // BomttomPos adds this frame's distance to the lowest cell's current
                        // height. BomttomDistance is the truncated gap to the rest line plus 1;
                        // for example, a gap of 79.6 gives 80.
                        BomttomPos = AniGroup[Index, mFirstIndex[Index]].transform.localPosition.y + Distance;
                        BomttomDistance = (int)(AniRollRange.y - BomttomPos);
                        BomttomDistance += 1;
                    }
                    else
                    {
                        CurMoveSpeed[Index] = TempSpeed;
                    }

	                break;

	            // Linear settle over 0.1 s. The target height is BomttomPos plus
	            // BomttomDistance·k, and the returned step is the gap between the current height
	            // and that target. At 0.1 s the phase becomes MAX, and Update_End snaps the column
	            // instead of using this step.
	            case RollSpeedState.ROLL_STATE_END:
	                mCurVariableTick[Index] += dt;
	                if (0.1f <= mCurVariableTick[Index])
	                {
	                    mCurVariableTick[Index] = 0.1f;
	                    mRollState[Index] = RollSpeedState.ROLL_STATE_MAX;                            
	                }
	                
	                float k = mCurVariableTick[Index] * 1 / 0.1f;
	                float f = BomttomDistance * k;
	                Distance = f - (AniGroup[Index, mFirstIndex[Index]].transform.localPosition.y - BomttomPos);  
	                break;

	            // CONSTANT and any other phase not listed move at MoveSpeed.
	            default:
	                Distance = MoveSpeed * dt;
	                break;
	        }
	        return Distance;
	    }
	    
	    /// <summary>
	    /// Draws each column's roll count from its range. Random.Range excludes the upper bound,
	    /// and with RollType 0 column c gets 15+10c to 19+10c; column 4, for example, gets 55..59.
	    /// mCurRollCount starts at 5, so column 0 recycles 10 to 14 cells before it stops.
	    /// </summary>
	    private void InitRollCount()
	    {
	        int[,] RollCount;
	        //0:正常滚动  1:快速滚动  2:免费次数一次性花光时的滚动状态
	        byte RollType = 0;
	        if (RollType == 1)
	        {
	            RollCount = new int[,] { { 5, 10 }, { 15, 20 }, { 25, 30 }, { 35, 40 }, { 45, 50 } };
	        }
	        else if (RollType == 2)
	        {
	            RollCount = new int[,] { { 15, 20 }, { 25, 30 }, { 85, 90 }, { 155, 160 }, { 165, 170 } };
	        }
	        else
	        {
	            RollCount = new int[,] { { 15, 20 }, { 25, 30 }, { 35, 40 }, { 45, 50 }, { 55, 60 } };
	        }
	        
	        for (int Col = 0; Col < 5; Col++)
	        {
	            mRollCount[Col] = UnityEngine.Random.Range(RollCount[Col, 0], RollCount[Col, 1]);
	            mCurRollCount[Col] = 5;
	        }
	       
	    }

	}
}
