using System.Collections.Generic;
using UnityEngine;
using System;
using String = System.String;
using Random = UnityEngine.Random;

namespace solrenex
{
    /// <summary>
    /// A MonoBehaviour holding all reel state in fixed arrays of five columns; UpdateUI only
    /// advances it, so the caller decides when a spin runs and when it ends.
    /// </summary>
    public class AnimationRollLogic : MonoBehaviour
    {
        /// <summary>
        /// Per-column speed phase, in the order UpdateUI and GetMoveDistance step a column through;
        /// MAX marks a column that has fully stopped and is skipped.
        /// </summary>
        private enum RollSpeedState
        {
            ROLL_STATE_START,       //ÆðÊ¼×´Ì¬
            ROLL_STATE_ADD,         //ÀÛ¼Ó×´Ì¬
            ROLL_STATE_CONSTANT,    //³£ËÙ×´Ì¬
            ROLL_STATE_INC,         //¼õËÙ×´Ì¬
            ROLL_STATE_END,         //Æ¯¸¡×´Ì¬
            ROLL_STATE_MAX          //¿ÕÏÐ×´Ì¬
        }

        /// <summary>
        /// Shown in UpdateUI when column 2 stops during a special spin; StopAnimations hides it
        /// again.
        /// </summary>
        GameObject GoSpecialFlash;
        /// <summary>
        /// Y of the bottom visible slot for each column, used as the base when icons are re-stacked
        /// upward by AnimationVInter.
        /// </summary>
        private Vector3[] AniPosition = new Vector3[5];
        /// <summary>
        /// [column, slot]: five objects per column, three visible and two spare. mFirstIndex names
        /// the bottom-most one, and slots first+1 … first+4 stack upward, wrapping through
        /// GetIndex.
        /// </summary>
        private GameObject[,] AniGroup = new GameObject[5, 5];
        /// <summary>
        /// x and y are the Y positions read from ObjectVar[0] and ObjectVar[2]. y is the stop line
        /// that the bottom icon settles on, and an icon is recycled once it falls a full
        /// AnimationVInter below it.
        /// </summary>
        private Vector2 AniRollRange = new Vector2();
        private float AnimationVInter;          //Ã¿ÕÅÍ¼µÄY×Ý×ø±êÏà²îÖµ
        private float AnimationHeight;          //Ã¿ÕÅÍ¼Éí¸ß¶È
        /// <summary>
        /// Symbol index i (0–11) used throughout, including in mLastAnimation, maps to
        /// SpriteImageName[i]. GetPrizeByName reverses this by linear search.
        /// </summary>
        string[] SpriteImageName = new string[12] { "UI_Icon_J", "UI_Icon_Q", "UI_Icon_K", "UI_Icon_A", "UI_Icon_YB", "UI_Icon_JZ", "UI_Icon_YP", "UI_Icon_YRY", "UI_Icon_Bonus", "UI_Icon_DL", "UI_Icon_JY", "UI_Icon_HB" };
        string[] AniSpritePrefix = new string[12];                               //×¢Òâ£ºÓëi18n¹ØÁª
        Vector3[] AniFlashPos = new Vector3[12];
        UIAtlas[] AniAtlas = new UIAtlas[12];
        /// <summary>
        /// Width and height per symbol index, captured in SaveAnimationNameAndPrefix and applied by
        /// SetAnimationKind whenever an icon changes symbol.
        /// </summary>
        int[,] AniSize = new int[12, 2];
        private RollSpeedState[] mRollState = new RollSpeedState[5];          //¹ö¶¯×´Ì¬
        /// <summary>
        /// Bottom-most slot per column inside AniGroup; rotated with GetIndex each time an icon is
        /// recycled.
        /// </summary>
        private byte[] mFirstIndex = new byte[5];            //Í¬Ò»ÁÐ×î¶¥²¿Í¼Æ¬±àºÅ
        /// <summary>
        /// Recycle count at which the column begins to decelerate, drawn per spin by InitRollCount.
        /// </summary>
        private int[] mRollCount = new int[5];               //×ÜµÄ¹ö¶¯´ÎÊý
        /// <summary>
        /// Recycles done this spin, starting at 5; ChangeAnimation compares it with mRollCount to
        /// decide between random and final symbols.
        /// </summary>
        private int[] mCurRollCount = new int[5];            //Ò»Ñ­»··µ»Ø×îºó5´ÎÍ£Ö¹
        private byte[] mStopRunCol = new byte[4];            //Í£Ö¹ÁÐ
        /// <summary>
        /// 1 while the column is still handled by the moving branch of UpdateUI.
        /// </summary>
        private byte[] mRollRunState = new byte[5];          //ÊÇ·ñ¹ö¶¯
        private bool mRunning;          //¹ö¶¯×´Ì¬
        /// <summary>
        /// Result symbols as row*5+column, row 0 on top, e.g. index 7 is the middle row of column
        /// 2.
        /// </summary>
        private byte[] mLastAnimation = new byte[15];       //×îºóÍ£Ö¹µÄ¶¯»­
        /// <summary>
        /// Y the bottom icon reaches at the end of deceleration, and the whole units it must rise
        /// in the settle phase. Both are set when a column enters END and are shared by all
        /// columns.
        /// </summary>
        private float BomttomPos;
        private int BomttomDistance;
        /// <summary>
        /// Auto-stop flags: mAutoStop is the mode, mAutoStopOnce arms one early stop per spin, and
        /// mAutoStopDelay keeps a pending stop after the mode is switched off. mAutoStopTime counts
        /// scaled seconds since InitData.
        /// </summary>
        bool mAutoStop = false;
        bool mAutoStopOnce = false;
        bool mAutoStopDelay = false;
        float mAutoStopTime = 0.0f;

        //¼ÆÊ±Æ÷¡¢¼ÆÃëÆ÷±äÁ¿
        private float[] mCurVariableTick = new float[5];      //±ä²½³¤Ê±ÒòËØ
        /// <summary>
        /// Half pi, so sin(M_PI_2 * x) goes from 0 to 1 as x goes from 0 to 1 in Update_Start.
        /// </summary>
        private float M_PI_2 = (float)Math.PI * 0.5f;
        /// <summary>
        /// Height of the upward lift before the fall (Step_Start), and how far below the stop line
        /// deceleration aims (Step_End).
        /// </summary>
        private float Step_Start = 35f;          //Æðµã²½³¤
        private float Step_End = 80f;          //ÖÕµã²½³¤
        /// <summary>
        /// Acceleration per column, negative while decelerating; CurMoveSpeed is the current
        /// downward speed and MoveSpeed the cruise speed in local units per second.
        /// </summary>
        float[] Move_a = new float[5];
        float MoveSpeed = 2300;
        float[] CurMoveSpeed = new float[5];

        int mRollSoundID = -1;

        /// <summary>
        /// Multiplies frame time; 1 normally, 2 after StopRun, reset by InitData.
        /// </summary>
        float mTimeFactor = 1.0f;               //ÐÐ×ßÅ¾Êý
        //----------------------------------------------------------------------------------------
        public void StartUI(GameObject[] ObjectVar, GameObject GoFlash)
        {
            // Every column starts with slot 0 at the bottom, which InitAnimationPosition and
            // InitAnimation(byte[]) rely on.
            for (int i = 0; i < 5; i++)
            {
                mFirstIndex[i] = 0;
            }

            // Order matters. Positions are read before anything moves. AniGroup must exist before
            // sizes and symbols are set. Sizes are read before InitAnimation resizes those same
            // sprites. InitData needs AniRollRange.
            SaveAnimationPos(ObjectVar);
            CreateAnimation(ObjectVar);
            SaveAnimationNameAndPrefix(ObjectVar);
            InitAnimation();
            InitAnimationPosition();
            InitData();
            GoSpecialFlash = GoFlash;
        }



        private bool isSpecial = false;
        /// <summary>
        /// Advances one frame and returns whether a spin is still running. Column 0's state chooses
        /// the mode. While it is START or ADD, every column moves as one block by column 0's
        /// distance. Afterwards, each column is handled in turn until the first one still at
        /// constant speed, which then drives itself and all columns to its right.
        /// </summary>
        public bool UpdateUI()
        {
            float dt = Time.deltaTime;
            float SumMove = 0.0f;
            dt *= mTimeFactor;
            // The cap applies after scaling, e.g. at 15 fps with factor 2 the dt of 0.133 becomes
            // 0.08. A constant-speed column then moves at most 2300 × 0.08 = 184 units per frame.
            if (dt > 0.08f)
            {
                dt = 0.08f;
            }

            // The auto-stop timer advances even when no auto-stop is armed; InitData resets it for
            // each spin.
            mAutoStopTime += dt;
            if (mAutoStop || mAutoStopDelay)
            {
                // A new threshold between 0.3 and 0.5 seconds is drawn each frame. StopRun fires
                // once per armed spin and then clears both the one-shot and the delayed flag.
                if (mAutoStopOnce && (mAutoStopTime >= Random.Range(0.3f, 0.5f)))
                {
                    StopRun();
                    mAutoStopOnce = false;
                    mAutoStopDelay = false;  // quick stop anyway
                }
            }

            // Column 0 in START means the lift phase, which moves every column by the same amount.
            if (mRollState[0] == RollSpeedState.ROLL_STATE_START)
            {
                Update_Start(dt);
            }
            else
            {
                if (mRollState[0] == RollSpeedState.ROLL_STATE_ADD)
                {
                    //½×¶ÎÐÔ¼ÓËÙ×´Ì¬ÊÓÎªÒ»¸öÕûÌå×ö´¦Àí
                    SumMove = GetMoveDistance(0, dt);
                    // Negative because falling lowers Y; index -1 moves all five columns and
                    // recycles any icon that passed the bottom.
                    UpdateAnimationPos(-1 * SumMove, -1);
                }
                else            //½òºøºÍÆ¯¸¡×´Ì¬ÔÚÓÐ¶ÂÍ£Ê±ÎªÎ´Öª×´Ì¬
                {
                    // From here on, columns are visited left to right, so a decelerating or
                    // settling column never blocks the ones to its right.
                    for (int i = 0; i < 5; ++i)
                    {
                        if (mRollState[i] == RollSpeedState.ROLL_STATE_MAX)
                        {
                            //Ê×ÁÐÍ£Ö¹ºó¿ªÊ¼Ò»ÁÐÒ»ÁÐÍ£Ö¹£¬Ã¿ÁÐ½×¶Î½áÊøºóÖÃmRollStateÎªMAX×´Ì¬£¬ÔÚUpdateÖÐÌø¹ý¸ÃÁÐ×÷´¦Àí
                            continue;
                        }
                        // Settle phase: the column climbs back to the stop line over 0.1 s.
                        // Update_End returns false on the frame GetMoveDistance has switched it to
                        // MAX.
                        if (mRollState[i] == RollSpeedState.ROLL_STATE_END)
                        {
                            SumMove = GetMoveDistance(i, dt);

                            bool bMoveDown = Update_End(i, SumMove);

                            if (!bMoveDown)
                            {
                                mRollState[i] = RollSpeedState.ROLL_STATE_MAX;

                                // The last column finishing ends the spin. InitLastPrize then
                                // re-places every column and writes the final symbols.
                                if (i == 4)
                                {
                                    mRunning = false;

                                    if (mRollSoundID != -1)
                                    {
                                        EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("stopline"));
                                        mRollSoundID = -1;
                                    }

                                    InitLastPrize();
                                }

                                // The special flash appears once column 2 has settled, and only in
                                // a special spin.
                                if ((i == 2) && isSpecial && (!GoSpecialFlash.activeSelf))
                                {
                                    GoSpecialFlash.SetActive(true);
                                }
                            }
                        }
                        else
                        {
                            // Columns whose run flag was cleared are no longer moved here.
                            if (mRollRunState[i] == 1)
                            {
                                SumMove = GetMoveDistance(i, dt);

                                //½×¶ÎÐÔ¼õËÙ×´Ì¬µ¥¶ÀÖ´ÐÐÃ¿ÁÐµÄµ¯ÉÏ¹¦ÄÜ£¬ÆäÓàµÄÍ¬Ê±±ØÐëÀ­³Ö
                                if (mRollState[i] == RollSpeedState.ROLL_STATE_INC)
                                {
                                    if (!Update_Normal(i, SumMove))
                                    {
                                        mRollRunState[i] = 0;
                                    }
                                }
                                else
                                {
                                    // The first constant-speed column moves itself and every
                                    // column to its right by its distance. For example, with
                                    // column 0 decelerating and columns 1–4 at speed, column 1's
                                    // 2300·dt moves columns 1 to 4, and the break skips them in
                                    // this loop.
                                    for (int j = i; j < 5; j++)
                                    {
                                        Update_Normal(j, SumMove);
                                    }
                                    break;
                                }
                            }
                        }
                    }
                }
            }



            return mRunning;
        }

        public void StartRun()
        {
            mRunning = true;
        }

        /// <summary>
        /// Turning the mode on during a run arms one early stop for that spin. Turning it off while
        /// it was on keeps a pending stop only if bDelayStop is true. InitData re-arms the one-shot
        /// each spin while either flag is set.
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
                mAutoStopDelay = bDelayStop;  // OFF state
            }
            mAutoStop = bAutoStop;
        }

        /// <summary>
        /// Re-stacks one column from its base position so its five icons sit exactly one
        /// AnimationVInter apart. It then writes the three result symbols bottom-up, so slot
        /// first+0 gets row 2 and first+2 gets row 0.
        /// </summary>
        public void SetLastPrize(int ColIndex)
        {
            Vector3 sPos = AniPosition[ColIndex];

            int AniIndex = 0;
            for (int j = 0; j < 5; j++)
            {
                AniIndex = GetIndex(mFirstIndex[ColIndex] + j);
                AniGroup[ColIndex, AniIndex].transform.localPosition = sPos;
                sPos.y += AnimationVInter;
            }

            int nRow = 0;
            int Val = 0;
            for (int j = 0; j < 3; j++)
            {
                nRow = GetIndex(mFirstIndex[ColIndex] + j);
                Val = mLastAnimation[(2 - j) * 5 + ColIndex];
                SetAnimationKind(AniGroup[ColIndex, nRow], Val);
            }
        }
        /// <summary>
        /// Shortens every column that still has more than three recycles to go. Setting the count
        /// to total−4 leaves one random icon and then the three result icons before deceleration,
        /// e.g. a total of 20 with 10 done jumps to 16. It also doubles the time factor.
        /// </summary>
        public void StopRun()
        {
            for (int i = 0; i < 5; i++)
            {
                // Columns already within three recycles of their total are left alone, since their
                // result symbols may already be on the way in.
                if (mCurRollCount[i] + 3 < mRollCount[i])
                {
                    mCurRollCount[i] = mRollCount[i] - 4;
                    if (i < 4)
                    {
                        mStopRunCol[i] = 1;
                    }
                }
            }

            // Doubled speed lasts until the next InitData.
            mTimeFactor = 2.0f;
        }

        /// <summary>
        /// Stores a new result and resets the columns for the next spin; the caller then uses
        /// StartRun and UpdateUI. In a special spin, columns 3 and 4 are swapped in both the data
        /// and the objects, so physical column 4 stops in column 3's turn, before physical column
        /// 3. InitLastPrize undoes the swap after the spin.
        /// </summary>
        public void SetPrize(byte[] Data, bool _isSpecial)
        {
            isSpecial = _isSpecial;

            // This swap also writes into the caller's array before the copy.
            if (isSpecial)
            {
                for (int i = 0; i < 3; i++)
                {
                    byte Temp = Data[i * 5 + 3];
                    Data[i * 5 + 3] = Data[i * 5 + 4];
                    Data[i * 5 + 4] = Temp;
                }
            }

            // Data must hold at least 15 bytes in row*5+column order.
            Array.Copy(Data, mLastAnimation, 15);

            InitData();

            for (int i = 0; i < 4; i++)
            {
                mStopRunCol[i] = 0;
            }

            // The swap exchanges whole object columns together with their bottom index, so each
            // column's icons stay consistently stacked.
            if (isSpecial)
            {
                GameObject tempObj = null;
                for (int i = 0; i < 5; i++)
                {
                    tempObj = AniGroup[3, i];
                    AniGroup[3, i] = AniGroup[4, i];
                    AniGroup[4, i] = tempObj;
                    tempObj = null;
                }
                byte tempFirst = mFirstIndex[3];
                mFirstIndex[3] = mFirstIndex[4];
                mFirstIndex[4] = tempFirst;
            }
        }

        /// <summary>
        /// Returns the symbol index for a sprite name, or -1 when the name is not among the 12.
        /// </summary>
        public int GetPrizeByName(string Str)
        {
            for (int i = 0; i < 12; i++)
            {
                if (SpriteImageName[i] == Str)
                {
                    return i;
                }
            }
            return -1;
        }
        /// <summary>
        /// Reads the sprite name from each visible icon, top row first, and logs every cell whose
        /// symbol index differs from the stored result.
        /// </summary>
        public void CheckPrize()
        {
            UISprite childTransform;
            int nCol = 0;
            int nIndex = 0;
            for (int i = 0; i < 5; i++)
            {
                nCol = GetIndex(mFirstIndex[i] + 2);
                for (int j = 0; j < 3; j++)
                {
                    // GetIndex(nCol - j) walks down from the top visible slot: j=0 is top, 1
                    // middle, 2 bottom.
                    childTransform = Common.UICommonHelp.FindChildByName<UISprite>(AniGroup[i, GetIndex(nCol - j)], "Icon");
                    nIndex = GetPrizeByName(childTransform.spriteName);
                    if (nIndex != mLastAnimation[j * 5 + i])
                    {
                        Debug.LogError("CheckPrize Dif  Col=" + i + " Row=" + j + "   Index=" + nIndex);
                    }
                }
            }
        }

        /// <summary>
        /// Runs when the last column stops. The special-spin swap is undone first so that data and
        /// object columns are back in physical order before SetLastPrize writes them.
        /// </summary>
        protected void InitLastPrize()
        {
            if(isSpecial)
            {
                isSpecial = false;
                for (int i = 0; i < 3; i++)
                {
                    byte Temp = mLastAnimation[i * 5 + 3];
                    mLastAnimation[i * 5 + 3] = mLastAnimation[i * 5 + 4];
                    mLastAnimation[i * 5 + 4] = Temp;
                }

                GameObject tempObj = null;
                for (int i = 0; i < 5; i++)
                {
                    tempObj = AniGroup[3, i];
                    AniGroup[3, i] = AniGroup[4, i];
                    AniGroup[4, i] = tempObj;
                    tempObj = null;
                }
                byte tempFirst = mFirstIndex[3];
                mFirstIndex[3] = mFirstIndex[4];
                mFirstIndex[4] = tempFirst;
            }

            // Re-placing every column snaps away any offsets left by the settle phase.
            for (int i = 0; i < 5; i++)
            {
                SetLastPrize(i);
            }
        }

        /// <summary>
        /// Toggles the icon's "Icon" child; a null object is ignored.
        /// </summary>
        public void ShowAnimationBg(GameObject ObjectVar, bool bShow = true)
        {
            if (ObjectVar == null)
            {
                return;
            }

            ObjectVar = Common.UICommonHelp.FindChildByName(ObjectVar, "Icon").gameObject;

            ObjectVar.SetActive(bShow);
        }
        /// <summary>
        /// Restarts the sprite animation under the "Animation" child from its first frame when
        /// playing, pauses it otherwise, and shows or hides that child to match.
        /// </summary>
        private void PlayIconAnimation(GameObject ObjectVar, bool bPlay, bool bLoop = true)
        {
            GameObject AniObject = Common.UICommonHelp.FindChildByName(ObjectVar, "Animation").gameObject;
            if (null != AniObject)
            {
                UISpriteAnimation ud = AniObject.GetComponent<UISpriteAnimation>();
                if (null != ud)
                {
                    if (bPlay)
                    {
                        ud.loop = bLoop;
                        ud.ResetToBeginning();
                        ud.Play();
                    }
                    else
                    {
                        ud.Pause();
                    }
                }

                AniObject.SetActive(bPlay);
            }

        }
        /// <summary>
        /// With bPlay and a non-negative AniPoint, shows the "Win_Ray" child and loops the
        /// animation on "Icon". Any other combination switches to play-once and hides the ray.
        /// Nothing happens if either child is missing.
        /// </summary>
        private void PlayLightAnimation(GameObject ObjectVar, int AniPoint, bool bPlay, bool bLoop = true)
        {
            Transform AniTran = Common.UICommonHelp.FindChildByName(ObjectVar, "Win_Ray");
            if (null != AniTran)
            {
                Animation ani = Common.UICommonHelp.FindChildByName<Animation>(ObjectVar, "Icon");
                if (ani != null)
                {
                    if (bPlay)
                    {
                        if (AniPoint >= 0)
                        {
                            AniTran.gameObject.SetActive(true);
                            ani.wrapMode = WrapMode.Loop;
                            ani.Play();
                        }
                        else
                        {
                            ani.wrapMode = WrapMode.Once;
                            AniTran.gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        ani.wrapMode = WrapMode.Once;
                        AniTran.gameObject.SetActive(false);
                    }
                }
            }
        }
        /// <summary>
        /// Index is a visible cell (row*5+column, 0–14); others are ignored. Playing hides the icon
        /// background and starts the light; stopping does the reverse. The HongBao child is always
        /// hidden.
        /// </summary>
        public void PlayAnimation(int Index, int AniPoint, bool bPlay, bool bLoop = true)
        {
            int nCol = Index % 5;
            if (Index < 0 || Index >= 15)
            {
                return;
            }
            // Row r of column c is slot first+2−r, e.g. index 12 (row 2, column 2) is that
            // column's bottom slot.
            GameObject ObjectVar = AniGroup[nCol, GetIndex(mFirstIndex[nCol] + 2 - Index / 5)];
            if (ObjectVar == null)
            {
                return;
            }


            Common.UICommonHelp.FindChildByName(ObjectVar, "FreeGame_HongBao_Ani").gameObject.SetActive(false);

            ShowAnimationBg(ObjectVar, !bPlay);
            PlayLightAnimation(ObjectVar, AniPoint, bPlay, bLoop);

        }

        /// <summary>
        /// Maps a cell index to its current icon object in the same way as PlayAnimation, or
        /// returns null outside 0–14.
        /// </summary>
        private GameObject GetIconObject(byte Index)
        {
            int nCol = Index % 5;
            if (Index < 0 || Index >= 15)
            {
                return null;
            }
            GameObject ObjectVar = AniGroup[nCol, GetIndex(mFirstIndex[nCol] + 2 - Index / 5)];

            return ObjectVar;
        }

        /// <summary>
        /// Returns the sprite name of a visible cell, or an empty string when the cell, its object
        /// or its "Icon" child is absent.
        /// </summary>
        private string GetIconKind(byte Index)
        {
            if (Index < 0 || Index >= 15)
            {
                return String.Empty;
            }
            int nCol = Index % 5;
            GameObject ObjectVar = AniGroup[nCol, GetIndex(mFirstIndex[nCol] + 2 - Index / 5)];
            if (ObjectVar == null)
            {
                return String.Empty;
            }


            Transform AniTran = Common.UICommonHelp.FindChildByName(ObjectVar, "Icon");
            if (null == AniTran)
            {
                return String.Empty;
            }

            return AniTran.gameObject.GetComponent<UISprite>().spriteName;
        }

        /// <summary>
        /// True when the first cell shows "UI_Icon_Coin" or shows a different sprite from
        /// NextIndex. False when either index is out of range or the first cell has no sprite name.
        /// </summary>
        public bool IsIcon(byte Index, byte NextIndex)
        {
            if (Index < 0 || Index >= 15 || NextIndex < 0 || NextIndex >= 15)
            {
                return false;
            }

            string Str = GetIconKind(Index);

            if (Str == String.Empty)
            {
                return false;
            }

            if (Str == "UI_Icon_Coin")
            {
                return true;
            }
            if (Str != GetIconKind(NextIndex))
            {
                return true;
            }

            return false;
        }

        private bool GetLineData(byte LineIndex, byte[] Data)
        {
            byte[,] ALineData ={ { 5, 6, 7, 8, 9 }, 
				                   { 0, 1, 2, 3, 4 }, 
				                   {10,11,12,13,14}, 
				                   { 0, 6,12, 8, 4},
				                   {10, 6, 2, 8,14}, 
				                   { 0, 1, 7, 3, 4}, 
				                   {10,11, 7,13,14}, 
				                   { 5, 1, 2, 3, 9},
				                   { 5, 11,12,13, 9}};

            if (LineIndex >= 9)
            {
                return false;
            }
            for (int i = 0; i < 5; i++)
            {
                Data[i] = ALineData[LineIndex, i];
            }
            return true;
        }

        /// <summary>
        /// Merges per-line hit flags into one 15-cell mask. The input has 10 bytes per line, with
        /// the first 5 being one flag per column, so it must hold at least 85 bytes.
        /// </summary>
        private byte[] GetPrizeData(byte[] data)
        {
            byte[,] ALineData ={ { 5, 6, 7, 8, 9 }, 
				                   { 0, 1, 2, 3, 4 }, 
				                   {10,11,12,13,14}, 
				                   { 0, 6,12, 8, 4},
				                   {10, 6, 2, 8,14}, 
				                   { 0, 1, 7, 3, 4}, 
				                   {10,11, 7,13,14}, 
				                   { 5, 1, 2, 3, 9},
				                   { 5, 11,12,13, 9}};


            byte[] Result = new byte[15];
            for (int i = 0; i < 15; i++)
            {
                Result[i] = 0;
            }

            for (int i = 0; i < 9; i++)
            {
                for (int j = 0; j < 5; j++)
                {

                    // Only a flag of 1 marks a cell; a cell hit by several lines is simply set to
                    // 1 again.
                    if (data[i * 10 + j] == 1)
                    {
                        Result[ALineData[i, j]] = data[i * 10 + j];
                    }

                }
            }
            return Result;
        }

        /// <summary>
        /// Collects the positions of cells whose value is 8, shifted by a fixed offset, and blanks
        /// the sprite of each one. prizePosArr is read as cell-ordered, so only its first 15
        /// entries can map to icons.
        /// </summary>
        public System.Collections.Generic.List<Vector3> GetCaiShenPos(byte[] prizePosArr)
        {
            GameObject obj = null;
            System.Collections.Generic.List<Vector3> posList = new System.Collections.Generic.List<Vector3>();
            for (int i = 0; i < prizePosArr.Length; ++i)
            {
                if (8 == prizePosArr[i])
                {
                    obj = GetIconObject((byte)i);
                    if (null != obj)
                    {
                        posList.Add(obj.transform.localPosition + new Vector3(-350, 136, 0));
                        Common.UICommonHelp.FindChildByName<UISprite>(obj, "Icon").spriteName = string.Empty;
                    }
                }
            }
            return posList;
        }

        /// <summary>
        /// For cells whose value is 11, shows the HongBao child and writes redPoints[n]·betVlue
        /// into its label. n counts matched cells in order and stops at redCount, so the
        /// (redCount+1)th such cell and later ones are left unchanged.
        /// </summary>
        public void PlayHongBaoAnimation(byte[] prizePosArr, byte[] redPoints, int redCount, int betVlue)
        {
            GameObject obj = null;
            int index = 0;
            for (int i = 0; i < prizePosArr.Length; ++i)
            {
                if (11 == prizePosArr[i])
                {
                    obj = GetIconObject((byte)i);
                    if (null != obj && index < redCount)
                    {
                        Common.UICommonHelp.FindChildByName(obj, "FreeGame_HongBao_Ani").gameObject.SetActive(true);
                        Common.UICommonHelp.FindChildByName<UILabel>(obj, "FreeGame_HongBao_Ani/Black_Box/Label_Score").text = (redPoints[index] * betVlue).ToString();
                        index++;
                    }
                }
            }
        }

        /// <summary>
        /// Lights the cells listed in the five bytes from StartIndex; values of 15 or more are
        /// skipped as empty.
        /// </summary>
        public void PlayCoinAnimation(byte[] Data, int StartIndex, int AniPoint, bool bPlay, bool bLoop)
        {
            GameObject AniObject = null;
            for (int i = 0; i < 5; i++)
            {
                if (Data[i + StartIndex] < 15)
                {
                    AniObject = GetIconObject(Data[i + StartIndex]);
                    PlayLightAnimation(AniObject, AniPoint, bPlay, bLoop);
                }
            }
        }    // StartInde = 5*i

        /// <summary>
        /// Walks the chosen line's five cells: a flag of 1 at Data[StartIndex+i] lights that cell,
        /// anything else passes -1 so its ray is hidden.
        /// </summary>
        public void PlayLineAnimation(byte[] Data, int StartIndex, int LineIndex, int AniPoint, bool bPlay, bool bLoop)
        {
            GameObject AniObject = null;
            byte[] LineData = new byte[5];

            if (!GetLineData((byte)LineIndex, LineData))
            {
                return;
            }

            for (int i = 0; i < 5; i++)
            {
                if (Data[i + StartIndex] == 1)
                {
                    AniObject = GetIconObject(LineData[i]);
                    PlayLightAnimation(AniObject, AniPoint, bPlay, bLoop);
                }
                else
                {
                    AniObject = GetIconObject(LineData[i]);
                    PlayLightAnimation(AniObject, -1, bPlay, bLoop);
                }
            }
        }

        /// <summary>
        /// Lights every cell that any line marks and turns the light off on all others, so all 15
        /// cells are updated.
        /// </summary>
        public void PlayPrizeAnimation(byte[] Data, int AniPoint, bool bPlay, bool bLoop)
        {
            GameObject AniObject = null;
            byte[] AnimationArr = GetPrizeData(Data);//×ª»»¿ÉÓÃÐÎÊ½
            for (int i = 0; i < 15; i++)
            {
                if (AnimationArr[i] == 1)
                {
                    AniObject = GetIconObject((byte)i);
                    PlayLightAnimation(AniObject, AniPoint, bPlay, bLoop);
                }
                else
                {
                    AniObject = GetIconObject((byte)i);
                    PlayLightAnimation(AniObject, -1, bPlay, bLoop);
                }
            }
        }

        /// <summary>
        /// Calls PlayAnimation for each of the five cell indices from StartIndex, skipping values
        /// of 15 or more.
        /// </summary>
        public void PlayAnimations(byte[] Data, int StartIndex, int AniPoint, bool bPlay, bool bLoop)
        {
            int nIndex = 0;
            for (int i = 0; i < 5; i++)
            {
                nIndex = StartIndex + i;
                if (Data[StartIndex + i] < 15)
                {
                    PlayAnimation(Data[StartIndex + i], AniPoint, bPlay, bLoop);
                }
            }
        }

        //------------------------------------------
        private byte[] GetSigleLinePrizeData(byte[] data)
        {
            // Keeps the first five bytes of every 10-byte line record and packs them back to back.
            // The result holds 125 bytes, room for 25 lines.
            byte[] Result = new byte[5 * 25];
            int nIndex = 0;

            for (int i = 0; i < data.Length; i++)
            {
                // The test equals i % 10 < 5, e.g. 13 is kept and 17 is dropped.
                if (i < ((i / 10) * 10 + 5))
                {
                    Result[nIndex] = data[i];
                    nIndex++;
                }
            }
            return Result;
        }

        /// <summary>
        /// Length of one run of the "Light" sprite animation on the first icon, times PlayCount; it
        /// returns 0 if the object, child or component is missing.
        /// </summary>
        public float GetLightAnimationDelta(int PlayCount = 1)
        {
            if (AniGroup[0, 0] == null)
            {
                return 0.0f;
            }
            Transform AniTran = Common.UICommonHelp.FindChildByName(AniGroup[0, 0], "Light");
            if (null == AniTran)
            {
                return 0.0f;
            }
            UISpriteAnimation ud = AniTran.gameObject.GetComponent<UISpriteAnimation>();
            if (null == ud)
            {
                return 0.0f;
            }
            if (ud.frames <= 0)
            {
                ud.RebuildSpriteList();
            }
            // For example, 12 frames at 24 fps played twice gives 1.0 second. The sprite list is
            // rebuilt first when the frame count is not yet known.
            return (ud.frames * 1.0f / ud.framesPerSecond) * PlayCount;
        }

        /// <summary>
        /// Checks the five cell indices from StartIndex with the same cell mapping as
        /// PlayAnimation; indices of 15 or more and cells without an object are skipped.
        /// </summary>
        public float GetAnimationDelta(byte[] Data, int StartIndex, int PlayCount)
        {
            int Index = 0;
            int i = 0;
            int TmpNumber = 0;
            float AniLen = 0.0f;
            for (i = 0; i < 5; i++)
            {
                Index = Data[StartIndex + i];
                if (Index >= 15)
                {
                    continue;
                }
                TmpNumber = Index % 5;

                if (AniGroup[TmpNumber, GetIndex(mFirstIndex[TmpNumber] + 2 - Index / 5)] == null)
                {
                    continue;
                }
            }
            AniLen *= PlayCount;

            return AniLen;
        }

        /// <summary>
        /// Hides the special flash and turns every one of the 15 visible cells back to its idle
        /// look.
        /// </summary>
        public void StopAnimations()
        {
            if (GoSpecialFlash.activeSelf)
            {
                GoSpecialFlash.SetActive(false);
            }

            for (int i = 0; i < 5; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    PlayAnimation(j * 5 + i, 0, false, true);
                }
            }
        }       //ÓÉÍâ²¿¿  Òª¸ú¿ªÊ¼Ò»ÖÂ  ÄÜ¸´ÖÆ¾¡Á¿¸´ÖÆ

        //»ñÈ¡ÐÐ×Ê¶î
        public bool IsRunning()
        {
            return mRunning;
        }

        //---------------------------------------------------------------------------------------
        protected void AdjustAnimationPos(int Index)
        {
            // Recycles every icon in one column that has dropped a full slot below the stop line;
            // it repeats while the new bottom icon is also too low, so a long frame can recycle
            // several. Once the column's recycle total is reached it only rotates the bottom index
            // and leaves symbols and positions as they are.
            int TmpIndex = mFirstIndex[Index];

            while (true)
            {
                if (AniGroup[Index, TmpIndex].transform.localPosition.y <= AniRollRange.y - AnimationVInter)
                {
                    if (IsRollLast(Index))
                    {
                        mFirstIndex[Index] = (byte)GetIndex(mFirstIndex[Index] + 1);
                        ++mCurRollCount[Index];
                    }
                    else
                    {
                        //Æ½³£¹ö¶¯
                        ChangeAnimation(Index);
                    }
                    TmpIndex = mFirstIndex[Index];
                }
                else
                {
                    break;
                }
            }
        }
        /// <summary>
        /// Index -1 moves all five columns, otherwise just one. Recycling runs after the move so
        /// the positions it compares are current.
        /// </summary>
        public void UpdateAnimationPos(float s, int Index)
        {
            Vector3 ObjectVar;
            if (Index == -1)
            {
                for (int i = 0; i < 5; i++)
                {
                    for (int j = 0; j < 5; j++)
                    {
                        ObjectVar = AniGroup[i, j].transform.localPosition;
                        ObjectVar.y += s;
                        AniGroup[i, j].transform.localPosition = ObjectVar;
                    }
                    AdjustAnimationPos(i);
                }
            }
            else
            {
                for (int j = 0; j < 5; j++)
                {
                    ObjectVar = AniGroup[Index, j].transform.localPosition;
                    ObjectVar.y += s;
                    AniGroup[Index, j].transform.localPosition = ObjectVar;
                }
                AdjustAnimationPos(Index);
            }
        }

        //¹ö¶¯Ò»ÀÖ
        private bool IsRollOver(int Index)
        {
            return (mCurRollCount[Index] >= mRollCount[Index]) ? true : false;
        }
        /// <summary>
        /// The column has done all its planned recycles, so later wraps rotate the index only.
        /// </summary>
        private bool IsRollLast(int Index)
        {
            return (mCurRollCount[Index] >= mRollCount[Index]) ? true : false;
        }
        /// <summary>
        /// True on exactly the recycle that reaches the total, which is where ChangeAnimation
        /// switches the column to deceleration.
        /// </summary>
        private bool IsIncRoll(int Index)
        {
            return ((mRollCount[Index] - mCurRollCount[Index]) == 0) ? true : false;
        }
        /// <summary>
        /// Wraps a slot number into 0–4 for inputs from -5 upward, e.g. -1 → 4 and 6 → 1.
        /// </summary>
        private int GetIndex(int Index)
        {
            return (Index + 5) % 5;
        }
        /// <summary>
        /// Sets the icon's sprite and its stored size for symbol Index (0–11); an index outside
        /// that range would fall outside both tables.
        /// </summary>
        private void SetAnimationKind(GameObject ObjectVar, int Index)
        {
            GameObject SpriteObject = Common.UICommonHelp.FindChildByName(ObjectVar, "Icon").gameObject;
            
            UISprite us = SpriteObject.GetComponent<UISprite>();

            if (null == us)
            {
                Debug.LogError("InitAnimation  SpriteObject==null！");
            }

            us.spriteName = SpriteImageName[Index];
            us.SetDimensions(AniSize[Index, 0], AniSize[Index, 1]);
        }
        /// <summary>
        /// Fills all 25 icons with random symbols; the int overload of Random.Range excludes 12.
        /// </summary>
        private void InitAnimation()
        {
            int Index;
            for (int i = 0; i < 5; i++)
            {
                for (int j = 0; j < 5; j++)
                {
                    Index = UnityEngine.Random.Range(0, 12);
                    SetAnimationKind(AniGroup[i, j], Index);
                }
            }
        }

        /// <summary>
        /// Shows a given 15-cell result without spinning, using the same bottom-up row mapping as
        /// SetLastPrize.
        /// </summary>
        public void InitAnimation(byte[] Data)
        {
            for (int i = 0; i < 5; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    SetAnimationKind(AniGroup[i, GetIndex(mFirstIndex[i] + j)], Data[(2 - j) * 5 + i]);
                }
            }
        }
        /// <summary>
        /// Stacks each column upward from its base with one AnimationVInter between icons, starting
        /// at the bottom slot.
        /// </summary>
        private void InitAnimationPosition()
        {
            Vector3 ObjectVar;
            int Index = 0;
            for (int i = 0; i < 5; i++)
            {
                ObjectVar = AniPosition[i];
                for (int j = 0; j < 5; j++)
                {
                    Index = GetIndex(mFirstIndex[i] + j);
                    AniGroup[i, Index].transform.localPosition = ObjectVar;
                    ObjectVar.y += AnimationVInter;
                }
            }
        }

        /// <summary>
        /// Prepares a new spin: fresh recycle totals, every column in ADD except column 0 in START,
        /// zero speed and timers, and normal time. Move_a is not reset here; Update_Start and
        /// ChangeAnimation set it.
        /// </summary>
        private void InitData()
        {
            InitRollCount();
            for (int i = 0; i < 5; i++)
            {
                mRollState[i] = RollSpeedState.ROLL_STATE_ADD;
                mCurVariableTick[i] = 0.0f;
                mRollRunState[i] = 1;
                CurMoveSpeed[i] = 0.0f;
            }
            mRollState[0] = RollSpeedState.ROLL_STATE_START; //Ê×ÁÐÀ¡¼ÓËÙ×´Ì¬

            // Placeholder stop value; the real one is set as each column finishes decelerating.
            BomttomPos = (AniRollRange.y - AnimationVInter);

            mTimeFactor = 1.0f;

            mAutoStopTime = 0.0f;
            // Re-arms one auto-stop for this spin while auto-stop mode or a delayed stop is on.
            if(mAutoStop || mAutoStopDelay)
            {
                mAutoStopOnce = true;
            }
        }

        /// <summary>
        /// Column bases are read from ObjectVar[2], [5], [8], [11] and [14]. The slot spacing is
        /// the Y difference between ObjectVar[0] and [1], and the roll range comes from the Y of
        /// ObjectVar[0] and [2].
        /// </summary>
        private void SaveAnimationPos(GameObject[] ObjectVar)
        {
            int Index = 0;
            for (int i = 0; i < 5; i++)
            {
                Index = i * 3 + 2;
                AniPosition[i] = ObjectVar[Index].transform.localPosition;
            }
            AnimationVInter = ObjectVar[0].transform.localPosition.y - ObjectVar[1].transform.localPosition.y;
            AnimationHeight = Common.UICommonHelp.FindChildByName<UISprite>(ObjectVar[0], "Icon").height;
            AniRollRange.x = ObjectVar[0].transform.localPosition.y;
            AniRollRange.y = ObjectVar[2].transform.localPosition.y;
        }
        /// <summary>
        /// Slots numbered j*5+i+1 up to 15 reuse the passed objects, so ObjectVar needs 15 entries.
        /// Slots 16–25 are clones of ObjectVar[0] with the same parent, named by slot number.
        /// </summary>
        private void CreateAnimation(GameObject[] ObjectVar)
        {
            GameObject SrcObject = ObjectVar[0];
            GameObject AnimationObj = null;
            string Name = String.Empty;
            int Index = 0;
            for (int i = 0; i < 5; i++)
            {
                for (int j = 0; j < 5; j++)
                {
                    Index = j * 5 + i + 1;
                    Name = "Icon_" + Index.ToString();
                    if (Index <= 15)
                    {
                        if (Index == 1)
                        {
                            AnimationObj = SrcObject;
                        }
                        else
                        {
                            AnimationObj = ObjectVar[Index - 1];
                        }
                        AniGroup[i, j] = AnimationObj;
                    }
                    else
                    {
                        //·ÖÅä¶¯»­¿Õ¼ä
                        AnimationObj = GameObject.Instantiate(SrcObject) as GameObject;
                        AniGroup[i, j] = AnimationObj;
                        if (null != AnimationObj)
                        {
                            // Clones start at the origin with unit scale; InitAnimationPosition
                            // places them afterwards.
                            AnimationObj.transform.parent = SrcObject.transform.parent;
                            AnimationObj.name = Name;
                            AnimationObj.transform.localPosition = Vector3.zero;
                            AnimationObj.transform.localScale = Vector3.one;
                        }
                        else
                        {
                            Debug.LogError("CreateAnimation  AniObject==null");
                        }
                    }

                    if (AniGroup == null)
                    {
                        UnityEngine.Debug.Log("AniGroup == null i=" + i + "j=" + j);
                    }
                }
            }
        }
        /// <summary>
        /// Records the icon size of each of the first 12 passed objects as the size for symbol
        /// index 0–11.
        /// </summary>
        private void SaveAnimationNameAndPrefix(GameObject[] ObjectVar)
        {
            UISprite us;
            for (int i = 0; i < 12; ++i)
            {
                us = Common.UICommonHelp.FindChildByName<UISprite>(ObjectVar[i], "Icon");
                AniSize[i, 0] = us.width;
                AniSize[i, 1] = us.height;
            }
        }

        //---------------------------------------------------------------------------------------

        public void Update_Start(float Step)
        {
            // Lifts all columns over 0.2 s, then hands over to acceleration. The move is absolute:
            // it places column 0's bottom icon at the stop line plus 35·sin(90°·t/0.2), so frame
            // timing cannot add drift.
            mCurVariableTick[0] += Step;

            // At 0.2 s the sine peaks and the speed it would need is zero, so acceleration starts
            // cleanly; 2300/0.2 gives 11500 units/s², reaching cruise speed in 0.2 s.
            if (mCurVariableTick[0] >= 0.2f)  // Í£Ö¹Ê¹¼ÓËÙÖÕµã·¢ÔÚ sin=1
            {
                mRollState[0] = RollSpeedState.ROLL_STATE_ADD;
                Move_a[0] = MoveSpeed / 0.2f;
                mCurVariableTick[0] = 0.2f;
            }

            float x = mCurVariableTick[0] * (1.0f / 0.2f);
            float SumMove = Step_Start * (float)Math.Sin(M_PI_2 * x);

            SumMove = SumMove - (AniGroup[0, mFirstIndex[0]].transform.localPosition.y - (AniRollRange.y));

            UpdateAnimationPos(SumMove, -1);
        }

        /// <summary>
        /// Settle step: it moves only the three visible icons up by s. Once GetMoveDistance has
        /// marked the column MAX, it snaps the whole column so the bottom icon sits on the stop
        /// line and returns false.
        /// </summary>
        private bool Update_End(int Index, float s)
        {
            if (mRollState[Index] == RollSpeedState.ROLL_STATE_MAX)
            {
                s = AniRollRange.y - AniGroup[Index, mFirstIndex[Index]].transform.localPosition.y;
                UpdateAnimationPos(s, Index);

                return false;
            }

            Vector3 ObjectVar;

            for (int j = 0; j < 3; j++)
            {
                ObjectVar = AniGroup[Index, GetIndex(mFirstIndex[Index] + j)].transform.localPosition;
                ObjectVar.y += s;
                AniGroup[Index, GetIndex(mFirstIndex[Index] + j)].transform.localPosition = ObjectVar;
            }

            return true;
        }

        /// <summary>
        /// Returns this frame's downward distance (or upward in END) for a column, from its state;
        /// it may also change that state.
        /// </summary>
        public float GetMoveDistance(int Index, float dt)
        {
            float SumMove = 0.0f;//Ò»Ö¡ÄÚµÄÒÆ¶¯¾àÀë

            switch (mRollState[Index])
            {
                // Uniform acceleration. If cruise speed is reached inside this frame, the frame is
                // split at the crossing. For example, with v=2200, a=11500 and dt=0.016, the
                // crossing comes after about 0.0087 s, giving (2300²−2200²)/23000 ≈ 19.6 plus
                // 2300·0.0073 ≈ 16.8 units.
                case RollSpeedState.ROLL_STATE_ADD:
                    {
                        float NewSpeed = CurMoveSpeed[Index] + Move_a[Index] * dt;
                        // Reaching cruise speed moves every column to CONSTANT at once, since they
                        // are still moving as one block.
                        if (NewSpeed >= MoveSpeed)
                        {
                            float RealDt = (MoveSpeed - CurMoveSpeed[Index]) / Move_a[Index];
                            SumMove = (MoveSpeed * MoveSpeed - CurMoveSpeed[Index] * CurMoveSpeed[Index]) / (2.0f * Move_a[Index]);
                            SumMove += MoveSpeed * (dt - RealDt);

                            for (int i = 0; i < 5; i++)
                            {
                                mRollState[i] = RollSpeedState.ROLL_STATE_CONSTANT;
                            }
                        }
                        else
                        {
                            SumMove = CurMoveSpeed[Index] * dt + 0.5f * Move_a[Index] * dt * dt;
                        }
                        CurMoveSpeed[Index] = NewSpeed;
                    }
                    break;
                case RollSpeedState.ROLL_STATE_INC:
                    {

                        // Deceleration with negative Move_a. The distance (v₁²−v₀²)/(2a) is
                        // positive because both numerator and a are negative, e.g. v 1000→0 with a
                        // −5750 gives about 87 units.
                        float NewSpeed = CurMoveSpeed[Index] + Move_a[Index] * dt;
                        if (NewSpeed < 0.000001f)
                        {
                            NewSpeed = 0;
                        }
                        SumMove = (NewSpeed * NewSpeed - CurMoveSpeed[Index] * CurMoveSpeed[Index]) / (2.0f * Move_a[Index]);

                        // When the speed hits zero the column starts settling. BomttomDistance is
                        // the whole units from that point back up to the stop line, plus one, e.g.
                        // 12.4 below becomes 13.
                        if (NewSpeed < 0.0000001)
                        {
                            mRollState[Index] = RollSpeedState.ROLL_STATE_END;
                            mCurVariableTick[Index] = 0.0f;
                            BomttomPos = (AniGroup[Index, mFirstIndex[Index]].transform.localPosition.y + SumMove);
                            BomttomDistance = (int)((AniRollRange.y) - BomttomPos);
                            BomttomDistance++;
                        }
                        else
                        {
                            CurMoveSpeed[Index] = NewSpeed;
                        }
                    }
                    break;
                // Over 0.1 s the bottom icon's target rises linearly by BomttomDistance from
                // BomttomPos. The return is the difference to its current Y, so the motion cannot
                // accumulate error.
                case RollSpeedState.ROLL_STATE_END:
                    mCurVariableTick[Index] += dt;
                    if (mCurVariableTick[Index] >= 0.1f)
                    {
                        mCurVariableTick[Index] = 0.1f;
                        mRollState[Index] = RollSpeedState.ROLL_STATE_MAX;
                    }
                    
                    float fx = mCurVariableTick[Index] * (1.0f / 0.1f);
                    float TempMove = (BomttomDistance * fx);

                    SumMove = TempMove - (AniGroup[Index, mFirstIndex[Index]].transform.localPosition.y - BomttomPos);
                    break;
                // CONSTANT, and any state not listed above, moves at cruise speed.
                default:
                    SumMove = MoveSpeed * dt;
                    break;
            }

            return SumMove;
        }

        /// <summary>
        /// Moves one column down by s, recycling icons as they pass the bottom.
        /// </summary>
        private bool Update_Normal(int Index, float s)
        {
            int TmpIndex = mFirstIndex[Index];
            bool bMoveDown = false;

            UpdateAnimationPos(-s, Index);

            if (bMoveDown)
            {
                //Æ¯¸¡ÉÏÃæÒ»¸öÊý¾Ý
                Vector3 AniPos = AniGroup[Index, GetIndex(TmpIndex - 1)].transform.localPosition;
                AniPos.y -= 50;
                AniGroup[Index, GetIndex(TmpIndex - 1)].transform.localPosition = AniPos;
                mRollState[Index] = RollSpeedState.ROLL_STATE_END;      //Æ¯¸¡×´Ì¬
            }

            return true;
        }

        /// <summary>
        /// Recycles the bottom icon of a column to the top. In the last three recycles before the
        /// total it takes the result symbol for row total−done−1, so rows 2, 1 and 0 arrive in
        /// turn, bottom first. Otherwise it takes a random symbol.
        /// </summary>
        private void ChangeAnimation(int Index)
        {
            int TmpIndex = mFirstIndex[Index];
            int WillBeIndex = 0;
            //12ÌØÊâ¶¯»­²»ÄÜÊ¹ÓÃÔÚÐÇÐÇÎ»ºÍÍ£ÖÕÍ£Î»ÉÏ
            if (mRollCount[Index] <= mCurRollCount[Index] + 3)
            {
                // For example, with a total of 20 and 17 done, row 2 is shown; at 18 row 1; at 19
                // row 0.
                WillBeIndex = mRollCount[Index] - mCurRollCount[Index] - 1;
                WillBeIndex = mLastAnimation[WillBeIndex * 5 + Index];
            }
            else
            {
                // Draws a random symbol index from 0 to 11.
                do
                {
                    WillBeIndex = UnityEngine.Random.Range(0, 12);
                    if (Index != 0 && Index != 4)
                    {
                        break;
                    }
                } while (WillBeIndex == 12);
            }

            //Éè¶¨±»¸²¸ÇµÄÍ¼ÆÆµÄ×ø±ê
            SetAnimationKind(AniGroup[Index, TmpIndex], WillBeIndex);

            //Éè¶¨ÐÂÍ¼Æ¬×ø±ê
            int LastIndex = GetIndex(TmpIndex - 1);
            // The wrapped icon goes one spacing above the current top icon, slot first−1, so the
            // stack stays gap-free.
            Vector3 AniPos = AniGroup[Index, LastIndex].transform.localPosition;
            AniPos.y += AnimationVInter;
            AniGroup[Index, TmpIndex].transform.localPosition = AniPos;
            mFirstIndex[Index] = (byte)GetIndex(mFirstIndex[Index] + 1);
            ++mCurRollCount[Index];

            // On the recycle that reaches the total, the column switches to deceleration. a =
            // −V²/(2d) stops it exactly after d, the distance from icon first+2 down to 80 below
            // the stop line. For example, d=460 gives −5750.
            if (IsIncRoll(Index))
            {
                mRollState[Index] = RollSpeedState.ROLL_STATE_INC;
                float SumMove = AniGroup[Index, GetIndex(mFirstIndex[Index] + 2)].transform.localPosition.y - (AniRollRange.y - Step_End);
                Move_a[Index] = -1 * MoveSpeed * MoveSpeed / (2.0f * SumMove);

                CurMoveSpeed[Index] = MoveSpeed;
            }

        }

        //-------------------------------------------------------------------------------

        private void InitRollCount()
        {
            // LevelId is 0 here, so the default table applies: column i draws a total in [15+10i,
            // 20+10i), and the upper bound is excluded.
            int[,] RollCount;
            int LevelId = 0;
            switch (LevelId)
            {
                case 1:
                    RollCount = new int[,] { { 5, 10 }, { 15, 20 }, { 25, 30 }, { 35, 40 }, { 45, 50 } };
                    break;
                case 2:
                    RollCount = new int[,] { { 15, 20 }, { 25, 30 }, { 85, 90 }, { 155, 160 }, { 165, 170 } };
                    break;
                default:
                    RollCount = new int[,] { { 15, 20 }, { 25, 30 }, { 35, 40 }, { 45, 50 }, { 55, 60 } };
                    break;
            }

            for (int i = 0; i < 5; i++)
            {
                // Counting starts at 5, so column 0 recycles 10 to 14 icons before slowing, and
                // each next column spins about 10 more.
                mRollCount[i] = UnityEngine.Random.Range(RollCount[i, 0], RollCount[i, 1]);
                mCurRollCount[i] = 5;
            }
        }
    }
}
