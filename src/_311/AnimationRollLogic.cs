/*
 * Drives five columns of icon objects that scroll downward and stop on given result icons, then
 * highlights winning cells in the resulting 3 by 5 grid. StartUI reads positions and icon sizes
 * from the supplied objects, clones extra objects so that each column holds five, and resets the
 * roll state. SetPrize stores the 15 result kinds and re-arms the columns, and StartRun sets the
 * running flag. UpdateUI must then be called every frame until it returns false. Each column
 * passes through the RollSpeedState phases, moving its bottom object to the top while it scrolls
 * and using the stored result kinds for its last three moves.
 */
using Common;
using System;
using UnityEngine;

namespace _311
{
    public class AnimationRollLogic : MonoBehaviour
    {
        /// <summary>
        /// Vertical spacing between neighbouring cells: the y of the first supplied object minus
        /// the y of the second.
        /// </summary>
        private float AnimationVInter;
        /// <summary>
        /// Base (lowest) local position of each column; each column's stack of objects is laid
        /// upward from here.
        /// </summary>
        private Vector3[] AniPosition = new Vector3[5];
        /// <summary>
        /// Five objects per column, indexed [column, slot]. mFirstIndex tracks which slot is at the
        /// bottom, so the slots are used as a ring.
        /// </summary>
        private GameObject[,] AniGroup = new GameObject[5, 5];
        /// <summary>
        /// x holds the y of the top cell and y the y of the bottom cell, both read from column 0.
        /// The bottom value is the rest height that every column snaps back to.
        /// </summary>
        private Vector2 AniRollRange = default(Vector2);
        private float AnimationHeight;
        /// <summary>
        /// Sprite names for icon kinds 0 to 10; a kind value indexes this array and AniSize.
        /// </summary>
        private string[] SpriteImageName = new string[]
{
    "UI_Icon_TongQian",
    "UI_Icon_BianPao",
    "UI_Icon_YuPei",
    "UI_Icon_Gu",
    "UI_Icon_YuNv",
    "UI_Icon_JinTong",
    "UI_Icon_FuShen",
    "UI_Icon_CaiShen",
    "UI_Icon_ShiZi",
    "UI_Icon_YinFa",
    "UI_Icon_JinFa"
};
        /// <summary>
        /// Name prefixes of the win overlay animation frames, indexed by the same kind values as
        /// SpriteImageName.
        /// </summary>
        private string[] SpriteWinAnima = new string[]
{
    "Flash_TongQian_",
    "Flash_BianPao_",
    "Flash_YuPei_",
    "Flash_Gu_",
    "Flash_YuNv_",
    "Flash_JinTong_",
    "Flash_FuShen_",
    "Flash_CaiShen_",
    "Flash_ShiZi_",
    "Flash_YinFa_",
    "Flash_JinFa_"
};
        private string[] AniSpritePrefix = new string[11];
        private Vector3[] AniFlashPos = new Vector3[11];
        private UIAtlas[] AniAtlas = new UIAtlas[11];
        /// <summary>
        /// Width and height for each icon kind, filled from the first 11 supplied objects before
        /// any kind is changed.
        /// </summary>
        private int[,] AniSize = new int[11, 2];
        /// <summary>
        /// Height of the upward lift that all columns make during ROLL_STATE_START.
        /// </summary>
        private float Step_Start = 35f;
        /// <summary>
        /// Distance below the bottom cell at which a braking column aims to come to rest, before
        /// ROLL_STATE_END lifts it back.
        /// </summary>
        private float Step_End = 80f;
        /// <summary>
        /// Set by SetPrize when columns 3 and 4 are swapped for this spin, and cleared by
        /// InitLastPrize once the swap is undone.
        /// </summary>
        private bool isSpecial;
        /// <summary>
        /// Current phase of each column; column 0 alone drives the START and ADD phases for all
        /// columns.
        /// </summary>
        private AnimationRollLogic.RollSpeedState[] mRollState = new AnimationRollLogic.RollSpeedState[5];
        private bool mRunning;
        private UIAtlas[] Atlases = new UIAtlas[3];
        /// <summary>
        /// For each column, the AniGroup slot of its bottom object. It advances modulo 5 each time
        /// an object leaves the bottom.
        /// </summary>
        private byte[] mFirstIndex = new byte[5];
        /// <summary>
        /// Number of object moves after which a column starts braking; InitRollCount picks it for
        /// each spin.
        /// </summary>
        private int[] mRollCount = new int[5];
        /// <summary>
        /// Object moves done so far in each column; it starts at 5 for each spin.
        /// </summary>
        private int[] mCurRollCount = new int[5];
        private byte[] mStopRunCol = new byte[4];
        /// <summary>
        /// UpdateUI moves a column in its per-column branch only while this value is 1.
        /// </summary>
        private byte[] mRollRunState = new byte[5];
        /// <summary>
        /// Final kinds for the 15 cells, indexed row * 5 + column with row 0 at the top.
        /// </summary>
        private byte[] mLastAnimation = new byte[15];

        /// <summary>
        /// One-time setup, and its order matters. Positions must be read before objects are laid
        /// out, AniGroup must be filled before anything touches it, and icon sizes must be captured
        /// before InitAnimation resizes sprites through SetAnimationKind. ObjectVar needs at least
        /// 15 entries.
        /// </summary>
        public void StartUI(GameObject[] ObjectVar, UIAtlas[] atla)
        {
            // With every bottom slot at 0, InitAnimationPosition stacks each column's slots 0 to 4
            // from bottom to top.
            for (int i = 0; i < 5; i++)
            {
                this.mFirstIndex[i] = 0;
            }
            this.Atlases = atla;
            this.SaveAnimationPos(ObjectVar);
            this.CreateAnimation(ObjectVar);
            this.SaveAnimationNameAndPrefix(ObjectVar);
            this.InitAnimation();
            this.InitAnimationPosition();
            this.InitData();
        }

        /// <summary>
        /// Advances the animation by one frame and returns whether the spin is still running. Frame
        /// time is scaled by mTimeFactor and capped at 0.08 s. With the factor at 1, a long frame
        /// therefore moves a column at most 0.08 * 2300 = 184 units at constant speed.
        /// </summary>
        public bool UpdateUI()
        {
            float distance = 0f;
            float deltaTime = Time.deltaTime;
            deltaTime *= this.mTimeFactor;
            if (0.08 < deltaTime)
            {
                deltaTime = 0.08f;
            }
            // Auto-stop timer; InitData resets it for each spin.
            this.mAutoStopTime += deltaTime;
            if (this.mAutoStop || this.mAutoStopDelay)
            {
                // The threshold is drawn anew every frame, so the stop fires on the first frame
                // where the elapsed time beats a fresh value between 0.3 and 0.5 seconds.
                // mAutoStopOnce limits this to one StopRun per spin.
                if (this.mAutoStopOnce && this.mAutoStopTime >= UnityEngine.Random.Range(0.3f, 0.5f))
                {
                    this.StopRun();
                    this.mAutoStopOnce = false;
                    this.mAutoStopDelay = false;
                }
            }
            // Wind-up phase: column 0's timer lifts every column together.
            if (this.mRollState[0] == RollSpeedState.ROLL_STATE_START)
            {
                this.Update_Start(deltaTime);
            }
            else if (this.mRollState[0] == AnimationRollLogic.RollSpeedState.ROLL_STATE_ADD)
            {
                // Acceleration phase: the distance from column 0's speed moves all five columns.
                // GetMoveDistance switches every column to CONSTANT once full speed is reached.
                // The sign is flipped because columns move downward.
                distance = this.GetMoveDistance(0, deltaTime);
                this.UpdateAnimationPos(-1f * distance, -1);
            }
            else
            {
                for (int i = 0; i < 5; i++)
                {
                    // Stopped columns are skipped; a column leaves END only when Update_End
                    // returns false.
                    if (this.mRollState[i] != AnimationRollLogic.RollSpeedState.ROLL_STATE_MAX)
                    {
                        if (this.mRollState[i] == AnimationRollLogic.RollSpeedState.ROLL_STATE_END)
                        {
                            distance = this.GetMoveDistance(i, deltaTime);
                            // Update_End returns false on the frame in which GetMoveDistance has
                            // just set MAX, after it snaps the column to its rest height.
                            if (!this.Update_End(i, distance))
                            {
                                this.mRollState[i] = AnimationRollLogic.RollSpeedState.ROLL_STATE_MAX;
                                // Column 4 has the highest roll count range, so it is the last to
                                // stop, and its stop ends the spin.
                                if (i == 4)
                                {
                                    this.mRunning = false;
                                    // -1 means there is no roll sound to stop.
                                    if (this.mRollSoundID != -1)
                                    {
                                        EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams(new object[]
                                        {
                                            "stopline"
                                        }));
                                        this.mRollSoundID = -1;
                                    }
                                    // Undoes the column swap of a special spin and lays out every
                                    // column with its final kinds.
                                    this.InitLastPrize();
                                }
                            }
                        }
                        else if (this.mRollRunState[i] == 1)
                        {
                            // A braking column moves by its own distance; every other running
                            // column is at constant speed.
                            distance = this.GetMoveDistance(i, deltaTime);
                            if (this.mRollState[i] == AnimationRollLogic.RollSpeedState.ROLL_STATE_INC)
                            {
                                if (!this.Update_Normal(i, distance))
                                {
                                    this.mRollRunState[i] = 0;
                                }
                            }
                            else
                            {
                                // At constant speed the distance is MoveSpeed * dt for every
                                // column. This column and every column to its right are moved by
                                // it in one pass, and the loop ends here.
                                for (int j = i; j < 5; j++)
                                {
                                    this.Update_Normal(j, distance);
                                }
                                break;
                            }
                        }
                    }
                }
            }
            return this.mRunning;
        }

        /// <summary>
        /// Only sets the flag; SetPrize, through InitData, must already have armed the column
        /// states.
        /// </summary>
        public void StartRun()
        {
            this.mRunning = true;
        }

        /// <summary>
        /// Arms a one-shot StopRun when auto-stop is turned on during a spin. If auto-stop was on
        /// and is turned off, a pending stop survives only when bDelayStop is true, through
        /// mAutoStopDelay.
        /// </summary>
        public void SetAutoStop(bool bAutoStop = true, bool bDelayStop = false)
        {
            if (this.mRunning && !this.mAutoStop)
            {
                this.mAutoStopOnce = true;
            }
            this.mAutoStopDelay = false;
            if (!bAutoStop && this.mAutoStop)
            {
                this.mAutoStopDelay = bDelayStop;
            }
            this.mAutoStop = bAutoStop;
        }

        /// <summary>
        /// Rebuilds one column at rest. Five objects are stacked upward from the column's base at
        /// AnimationVInter spacing, starting from its bottom slot, and the bottom three get the
        /// final kinds. j = 0 is the bottom cell, so it reads row 2; for column 1 the kinds come
        /// from entries 11, 6 and 1.
        /// </summary>
        public void SetLastPrize(int ColIndex)
        {
            int index = 0;
            Vector3 localPosition = this.AniPosition[ColIndex];
            for (int i = 0; i < 5; i++)
            {
                index = this.GetIndex(this.mFirstIndex[ColIndex] + (byte)i);
                this.AniGroup[ColIndex, index].transform.localPosition = localPosition;
                localPosition.y += this.AnimationVInter;
            }
            int rowIndex = 0;
            int kind = 0;
            for (int j = 0; j < 3; j++)
            {
                rowIndex = this.GetIndex(this.mFirstIndex[ColIndex] + (byte)j);
                kind = this.mLastAnimation[(2 - j) * 5 + ColIndex];
                this.SetAnimationKind(this.AniGroup[ColIndex, rowIndex], kind);
            }
        }

        /// <summary>
        /// Shortens the spin. Any column with more than three moves left jumps so that exactly four
        /// remain: the first of these is still random and the last three carry the result kinds.
        /// For example, rollCount 27 with cur 10 gives cur 23. Columns already within three of the
        /// end are left alone. The doubled time factor makes the rest run twice as fast until
        /// InitData resets it.
        /// </summary>
        public void StopRun()
        {
            for (int i = 0; i < 5; i++)
            {
                if (this.mCurRollCount[i] + 3 < this.mRollCount[i])
                {
                    this.mCurRollCount[i] = this.mRollCount[i] - 4;
                    if (i < 4)
                    {
                        this.mStopRunCol[i] = 1;
                    }
                }
            }
            this.mTimeFactor = 2f;
        }

        /// <summary>
        /// Stores the 15 result kinds and re-arms all columns for a new spin. For a special spin,
        /// columns 3 and 4 are swapped in the data and in AniGroup and mFirstIndex. Logical column
        /// 3, with its shorter roll count, then drives the fifth physical column, so that column
        /// stops before the fourth; InitLastPrize reverses both swaps. The caller's Data array is
        /// changed in place.
        /// </summary>
        public void SetPrize(byte[] Data, bool _isSpecial)
        {
            this.isSpecial = _isSpecial;
            if (this.isSpecial)
            {
                // Within row i, entries 5 * i + 3 and 5 * i + 4 are columns 3 and 4.
                for (int i = 0; i < 3; i++)
                {
                    byte temp = Data[5 * i + 3];
                    Data[5 * i + 3] = Data[5 * i + 4];
                    Data[5 * i + 4] = temp;
                }
            }
            // Data needs at least 15 entries.
            Array.Copy(Data, this.mLastAnimation, 15);
            this.InitData();
            for (int j = 0; j < 4; j++)
            {
                this.mStopRunCol[j] = 0;
            }
            if (this.isSpecial)
            {
                GameObject tempObj = null;
                for (int k = 0; k < 5; k++)
                {
                    tempObj = this.AniGroup[3, k];
                    this.AniGroup[3, k] = this.AniGroup[4, k];
                    this.AniGroup[4, k] = tempObj;
                    tempObj = null;
                }
                byte first = this.mFirstIndex[3];
                this.mFirstIndex[3] = this.mFirstIndex[4];
                this.mFirstIndex[4] = first;
            }
        }

        /// <summary>
        /// Called when the last column stops. It reverses the swap of data and objects made in
        /// SetPrize for a special spin, so logical and physical columns match again before the
        /// final layout.
        /// </summary>
        protected void InitLastPrize()
        {
            if (this.isSpecial)
            {
                this.isSpecial = false;
                for (int i = 0; i < 3; i++)
                {
                    byte temp = this.mLastAnimation[5 * i + 3];
                    this.mLastAnimation[5 * i + 3] = this.mLastAnimation[5 * i + 4];
                    this.mLastAnimation[5 * i + 4] = temp;
                }
                GameObject tempObj = null;
                for (int j = 0; j < 5; j++)
                {
                    tempObj = this.AniGroup[3, j];
                    this.AniGroup[3, j] = this.AniGroup[4, j];
                    this.AniGroup[4, j] = tempObj;
                    tempObj = null;
                }
                byte first = this.mFirstIndex[3];
                this.mFirstIndex[3] = this.mFirstIndex[4];
                this.mFirstIndex[4] = first;
            }
            for (int k = 0; k < 5; k++)
            {
                this.SetLastPrize(k);
            }
        }

        /// <summary>
        /// Shows or hides the child named Icon of the given cell object; a null object is ignored.
        /// </summary>
        public void ShowAnimationBg(GameObject ObjectVar, bool bShow = true)
        {
            if (ObjectVar == null)
            {
                return;
            }
            ObjectVar = UICommonHelp.FindChildByName(ObjectVar, "Icon").gameObject;
            ObjectVar.SetActive(bShow);
        }

        /// <summary>
        /// Resets one cell: it hides the win overlay, shows the icon unless bPlay is true, and
        /// restores full colour. Index is row * 5 + column; for example, Index 7 is column 2, row
        /// 1, which maps to slot mFirstIndex + 1, the middle object of that column. Out-of-range
        /// indices return with no change.
        /// </summary>
        public void PlayAnimation(int Index, int AniPoint, bool bPlay, bool bLoop = true)
        {
            int column = Index % 5;
            if (Index < 0 || Index >= 15)
            {
                return;
            }
            // Row 0 is the top cell, two slots above the bottom slot; GetIndex wraps the result
            // into 0 to 4.
            GameObject iconObject = this.AniGroup[column,this.GetIndex(this.mFirstIndex[column] + 2 - Index / 5)];
            if (iconObject == null)
            {
                return;
            }
            UICommonHelp.FindChildByName(iconObject, "Icon_Win").gameObject.SetActive(false);
            this.ShowAnimationBg(iconObject, !bPlay);
            UISprite sprite = UICommonHelp.FindChildByName<UISprite>(iconObject, "Icon");
            sprite.color = Color.white;
        }

        /// <summary>
        /// Uses the same cell-to-object mapping as PlayAnimation and returns null for indices 15
        /// and above.
        /// </summary>
        private GameObject GetIconObject(byte Index)
        {
            int column = Index % 5;
            if (Index < 0 || Index >= 15)
            {
                return null;
            }
            return this.AniGroup[column,this.GetIndex(this.mFirstIndex[column] + 2 - Index / 5)];
        }

        private bool GetLineData(byte LineIndex, byte[] Data)
        {
            byte[,] lines = new byte[,]
            {
               {
        5,
        6,
        7,
        8,
        9
    },
    {
        0,
        1,
        2,
        3,
        4
    },
    {
        10,
        11,
        12,
        13,
        14
    },
    {
        0,
        6,
        12,
        8,
        4
    },
    {
        10,
        6,
        2,
        8,
        14
    },
    {
        0,
        1,
        7,
        3,
        4
    },
    {
        10,
        11,
        7,
        13,
        14
    },
    {
        5,
        1,
        2,
        3,
        9
    },
    {
        5,
        11,
        12,
        13,
        9
    }
            };
            if (LineIndex >= 9)
            {
                return false;
            }
            for (int i = 0; i < 5; i++)
            {
                Data[i] = lines[LineIndex, i];
            }
            return true;
        }

        private byte[] GetPrizeData(byte[] data)
        {
            byte[,] lines = new byte[,]
            {
                {
                    5,
                    6,
                    7,
                    8,
                    9
                },
                {
                    0,
                    1,
                    2,
                    3,
                    4
                },
                {
                    10,
                    11,
                    12,
                    13,
                    14
                },
                {
                    0,
                    6,
                    12,
                    8,
                    4
                },
                {
                    10,
                    6,
                    2,
                    8,
                    14
                },
                {
                    0,
                    1,
                    7,
                    3,
                    4
                },
                {
                    10,
                    11,
                    7,
                    13,
                    14
                },
                {
                    5,
                    1,
                    2,
                    3,
                    9
                },
                {
                    5,
                    11,
                    12,
                    13,
                    9
                }
            };
            byte[] prizeData = new byte[15];
            for (int i = 0; i < 15; i++)
            {
                prizeData[i] = 0;
            }
            for (int j = 0; j < 9; j++)
            {
                for (int k = 0; k < 5; k++)
                {
                    if (data[j * 10 + k] == 1)
                    {
                        prizeData[lines[j, k]] = data[j * 10 + k];
                    }
                    if (data[j * 10 + k + 5] == 1)
                    {
                        prizeData[lines[j, k]] = data[j * 10 + k + 5];
                    }
                }
            }
            return prizeData;
        }

        /// <summary>
        /// Marks every cell whose value in prizePosArr is 10: it shows that cell's win overlay and
        /// changes its icon to kind questionIcon. The array position is used as the cell index, so
        /// only the first 15 entries can map to an object.
        /// </summary>
        public void PlayQuestionMarkAnimation(byte[] prizePosArr, int questionIcon)
        {
            GameObject tempAniObject = null;
            for (int i = 0; i < prizePosArr.Length; i++)
            {
                if (prizePosArr[i] == 10)
                {
                    tempAniObject = this.GetIconObject((byte)i);
                    if (tempAniObject != null)
                    {
                        UICommonHelp.FindChildByName(tempAniObject, "Icon_Win").gameObject.SetActive(true);
                        SetAnimationKind(tempAniObject, questionIcon);
                    }
                }
            }
        }

        /// <summary>
        /// Dims all 15 cells to 40 percent grey. It then restores full colour on the cells of line
        /// LineIndex whose flag is 1 in either five-byte half of Data, starting at StartIndex. Data
        /// needs at least StartIndex + 10 entries, and an unknown line returns before any cell is
        /// dimmed.
        /// </summary>
        public void PlayLineAnimation(byte[] Data, int StartIndex, int LineIndex, int AniPoint, bool bPlay, bool bLoop)
        {
            GameObject iconObject = null;
            byte[] lineData = new byte[5];
            if (!this.GetLineData((byte)LineIndex, lineData))
            {
                return;
            }
            for (int i = 0; i < 15; i++)
            {
                iconObject = this.GetIconObject((byte)i);
                UISprite sprite = UICommonHelp.FindChildByName<UISprite>(iconObject, "Icon");
                sprite.color = new Color(0.4f, 0.4f, 0.4f, 1f);
            }
            for (int j = 0; j < 5; j++)
            {
                if (Data[j + StartIndex] == 1)
                {
                    iconObject = this.GetIconObject(lineData[j]);
                    UISprite sprite = UICommonHelp.FindChildByName<UISprite>(iconObject, "Icon");
                    sprite.color = Color.white;
                }
                if (Data[j + StartIndex + 5] == 1)
                {
                    iconObject = this.GetIconObject(lineData[j]);
                    UISprite sprite = UICommonHelp.FindChildByName<UISprite>(iconObject, "Icon");
                    sprite.color = Color.white;
                }
            }
        }

        /// <summary>
        /// Shows the win overlay on every cell that GetPrizeData marks and dims the rest.
        /// resultData holds a kind for each cell. The overlay takes that kind's atlas, its first
        /// frame name (prefix + "00") and the frame prefix for UISpriteAnimation.
        /// </summary>
        public void PlayPrizeAnimation(byte[] Data, byte[] resultData)
        {
            GameObject iconObject = null;
            byte[] prizeData = this.GetPrizeData(Data);
            for (int i = 0; i < 15; i++)
            {
                iconObject = this.GetIconObject((byte)i);
                UISprite sprite = UICommonHelp.FindChildByName<UISprite>(iconObject, "Icon");
                UISprite winSprite = UICommonHelp.FindChildByName<UISprite>(iconObject, "Icon_Win");
                if (prizeData[i] == 1)
                {
                    sprite.color = Color.white;
                    // GetAtlas expects the kind plus one.
                    winSprite.atlas = this.GetAtlas((byte)(resultData[i] + 1));
                    winSprite.spriteName = this.SpriteWinAnima[resultData[i]] + "00";
                    winSprite.GetComponent<UISpriteAnimation>().namePrefix = this.SpriteWinAnima[resultData[i]];
                    winSprite.gameObject.SetActive(true);
                }
                else
                {
                    sprite.color = new Color(0.4f, 0.4f, 0.4f, 1f);
                    winSprite.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Resets all 15 cells through PlayAnimation with bPlay false.
        /// </summary>
        public void StopAnimations()
        {
            for (int i = 0; i < 5; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    this.PlayAnimation(j * 5 + i, 0, false, true);
                }
            }
        }

        public bool IsRunning()
        {
            return this.mRunning;
        }

        /// <summary>
        /// Handles objects that have moved a full spacing below the bottom cell. While moves
        /// remain, ChangeAnimation takes the bottom object to the top with a new kind. After the
        /// last move only the bottom slot advances, so the final icons keep moving until they
        /// settle. The loop can handle several objects in one frame if a large step has passed
        /// them.
        /// </summary>
        protected void AdjustAnimationPos(int Index)
        {
            byte aniIndex = this.mFirstIndex[Index];
            while (this.AniGroup[Index, aniIndex].transform.localPosition.y <= this.AniRollRange.y - this.AnimationVInter)
            {
                if (!this.IsRollLast(Index))
                {
                    this.ChangeAnimation(Index);
                }
                else
                {
                    this.mFirstIndex[Index] = (byte)this.GetIndex(this.mFirstIndex[Index] + 1);
                    this.mCurRollCount[Index]++;
                }
                aniIndex = this.mFirstIndex[Index];
            }
        }

        /// <summary>
        /// Moves every object of one column, or of all columns when Index is -1, by s (negative is
        /// downward). AdjustAnimationPos then handles any object that has left the bottom.
        /// </summary>
        public void UpdateAnimationPos(float s, int Index)
        {
            if (Index == -1)
            {
                for (int i = 0; i < 5; i++)
                {
                    for (int j = 0; j < 5; j++)
                    {
                        Vector3 localPosition = this.AniGroup[i, j].transform.localPosition;
                        localPosition.y += s;
                        this.AniGroup[i, j].transform.localPosition = localPosition;
                    }
                    this.AdjustAnimationPos(i);
                }
            }
            else
            {
                for (int k = 0; k < 5; k++)
                {
                    Vector3 localPosition = this.AniGroup[Index, k].transform.localPosition;
                    localPosition.y += s;
                    this.AniGroup[Index, k].transform.localPosition = localPosition;
                }
                this.AdjustAnimationPos(Index);
            }
        }

        /// <summary>
        /// True once the column has done all its moves.
        /// </summary>
        private bool IsRollLast(int Index)
        {
            return this.mCurRollCount[Index] >= this.mRollCount[Index];
        }

        /// <summary>
        /// True exactly on the move that reaches the roll count, the point where braking begins.
        /// </summary>
        private bool IsIncRoll(int Index)
        {
            return this.mRollCount[Index] - this.mCurRollCount[Index] == 0;
        }

        /// <summary>
        /// Wraps a slot index into 0 to 4; -1 becomes 4 and 6 becomes 1. The result is only in
        /// range for values from -5 upward.
        /// </summary>
        private int GetIndex(int Index)
        {
            return (Index + 5) % 5;
        }

        /// <summary>
        /// Sets the Icon child's sprite to kind Index (0 to 10) and resizes it to the size captured
        /// for that kind.
        /// </summary>
        private void SetAnimationKind(GameObject ObjectVar, int Index)
        {
            UISprite sprite = null;
            GameObject spriteObject = UICommonHelp.FindChildByName(ObjectVar, "Icon").gameObject;
            sprite = spriteObject.GetComponent<UISprite>();
            if (sprite == null)
            {
                Debug.LogError("InitAnimation  SpriteObject==null！");
            }
            sprite.spriteName = this.SpriteImageName[Index];
            sprite.SetDimensions(this.AniSize[Index, 0], this.AniSize[Index, 1]);
        }

        /// <summary>
        /// Returns Atlases[0] for data values 2, 4, 7, 8, 10 and 11, and Atlases[1] for every other
        /// value; callers pass a kind plus one.
        /// </summary>
        private UIAtlas GetAtlas(byte data)
        {
            UIAtlas result = null;
            if (data == 2 || data == 8 || data == 7 || data == 4 || data == 11 || data == 10)
            {
                result = this.Atlases[0];
            }
            else
            {
                result = this.Atlases[1];
            }
            return result;
        }

        /// <summary>
        /// Gives all 25 objects random kinds from 0 to 10; the int form of Random.Range excludes
        /// its upper bound of 11.
        /// </summary>
        private void InitAnimation()
        {
            int kind = 0;
            for (int i = 0; i < 5; i++)
            {
                for (int j = 0; j < 5; j++)
                {
                    kind = UnityEngine.Random.Range(0, 11);
                    this.SetAnimationKind(this.AniGroup[i, j], kind);
                }
            }
        }

        /// <summary>
        /// Sets the 15 visible cells from Data, indexed row * 5 + column with row 0 at the top,
        /// using the same cell-to-slot mapping as PlayAnimation.
        /// </summary>
        public void InitAnimation(byte[] Data)
        {
            for (int i = 0; i < 15; i++)
            {
                int column = i % 5;
                this.SetAnimationKind(this.AniGroup[column,this.GetIndex(this.mFirstIndex[column] + 2 - i / 5)], Data[i]);
            }
        }

        /// <summary>
        /// Stacks each column's five objects upward from its base position at AnimationVInter
        /// spacing, starting at its bottom slot. Two objects therefore sit above the three visible
        /// cells.
        /// </summary>
        private void InitAnimationPosition()
        {
            int index = 0;
            for (int i = 0; i < 5; i++)
            {
                Vector3 localPosition = this.AniPosition[i];
                for (int j = 0; j < 5; j++)
                {
                    index = this.GetIndex(this.mFirstIndex[i] + (byte)j);
                    this.AniGroup[i, index].transform.localPosition = localPosition;
                    localPosition.y += this.AnimationVInter;
                }
            }
        }

        /// <summary>
        /// Resets the state for one spin. It picks new roll counts and puts every column in ADD
        /// with zero speed and timer, then puts column 0 in START so the wind-up runs first. The
        /// time factor returns to 1, and auto-stop is re-armed if it is enabled.
        /// </summary>
        private void InitData()
        {
            this.InitRollCount();
            for (int i = 0; i < 5; i++)
            {
                this.mRollState[i] = AnimationRollLogic.RollSpeedState.ROLL_STATE_ADD;
                this.mCurVariableTick[i] = 0f;
                this.mRollRunState[i] = 1;
                this.CurMoveSpeed[i] = 0f;
            }
            this.mRollState[0] = AnimationRollLogic.RollSpeedState.ROLL_STATE_START;
            this.BomttomPos = this.AniRollRange.y - this.AnimationVInter;
            this.mTimeFactor = 1f;
            this.mAutoStopTime = 0f;
            if (this.mAutoStop || this.mAutoStopDelay)
            {
                this.mAutoStopOnce = true;
            }
        }

        /// <summary>
        /// Reads ObjectVar[i * 3 + 2] as the base of column i. Spacing is the y of ObjectVar[0]
        /// minus that of ObjectVar[1], and the roll range runs from the y of ObjectVar[0] down to
        /// that of ObjectVar[2].
        /// </summary>
        private void SaveAnimationPos(GameObject[] ObjectVar)
        {
            int index = 0;
            for (int i = 0; i < 5; i++)
            {
                index = i * 3 + 2;
                this.AniPosition[i] = ObjectVar[index].transform.localPosition;
            }
            this.AnimationVInter = ObjectVar[0].transform.localPosition.y - ObjectVar[1].transform.localPosition.y;
            this.AnimationHeight = UICommonHelp.FindChildByName<UISprite>(ObjectVar[0], "Icon").height;
            this.AniRollRange.x = ObjectVar[0].transform.localPosition.y;
            this.AniRollRange.y = ObjectVar[2].transform.localPosition.y;
        }

        /// <summary>
        /// Fills AniGroup[column, slot]. Slots 0 to 2 reuse ObjectVar[slot * 5 + column]; slots 3
        /// and 4 are clones of ObjectVar[0] under the same parent, named Icon_16 to Icon_25.
        /// InitAnimationPosition sets their positions later.
        /// </summary>
        private void CreateAnimation(GameObject[] ObjectVar)
        {
            GameObject baseObject = ObjectVar[0];
            GameObject aniObject = null;
            string iconName = string.Empty;
            int index = 0;
            for (int i = 0; i < 5; i++)
            {
                for (int j = 0; j < 5; j++)
                {
                    index = j * 5 + i + 1;
                    iconName = "Icon_" + index;
                    if (index <= 15)
                    {
                        if (index == 1)
                        {
                            aniObject = baseObject;
                        }
                        else
                        {
                            aniObject = ObjectVar[index - 1];
                        }
                        this.AniGroup[i, j] = aniObject;
                    }
                    else
                    {
                        aniObject = UnityEngine.Object.Instantiate<GameObject>(baseObject);
                        this.AniGroup[i, j] = aniObject;
                        if (aniObject != null)
                        {
                            aniObject.transform.parent = baseObject.transform.parent;
                            aniObject.name = iconName;
                            aniObject.transform.localPosition = Vector3.zero;
                            aniObject.transform.localScale = Vector3.one;
                        }
                        else
                        {
                            Debug.LogError("CreateAnimation  AniObject==null");
                        }
                    }
                    if (this.AniGroup == null)
                    {
                        Debug.Log(string.Concat(new object[]
                        {
                            "AniGroup == null i=",
                            i,
                            "j=",
                            j
                        }));
                    }
                }
            }
        }

        /// <summary>
        /// Records the Icon sprite size of ObjectVar[0] to ObjectVar[10] as the size of kinds 0 to
        /// 10. It must run before any SetAnimationKind call changes those sizes.
        /// </summary>
        private void SaveAnimationNameAndPrefix(GameObject[] ObjectVar)
        {
            for (int i = 0; i < 11; i++)
            {
                UISprite sprite = UICommonHelp.FindChildByName<UISprite>(ObjectVar[i], "Icon");
                this.AniSize[i, 0] = sprite.width;
                this.AniSize[i, 1] = sprite.height;
            }
        }

        /// <summary>
        /// Wind-up over 0.2 s. Each frame, column 0's bottom object is set to Step_Start * sin(pi/2
        /// * progress) above the bottom cell, and every column moves by the same amount; at
        /// progress 0.5 the lift is about 24.7 units. At the end, the acceleration is set so the
        /// speed reaches MoveSpeed in another 0.2 s (2300 / 0.2 = 11500).
        /// </summary>
        public void Update_Start(float Step)
        {
            this.mCurVariableTick[0] += Step;
            if (0.2 <= this.mCurVariableTick[0])
            {
                this.mRollState[0] = AnimationRollLogic.RollSpeedState.ROLL_STATE_ADD;
                this.Move_a[0] = this.MoveSpeed / 0.2f;
                this.mCurVariableTick[0] = 0.2f;
            }
            float progress = this.mCurVariableTick[0] * 1f / 0.2f;
            float stepMove = this.Step_Start * (float)Math.Sin((double)(this.M_PI_2 * progress));
            // Subtracting the current offset turns the target height into the step still needed.
            stepMove -= this.AniGroup[0, this.mFirstIndex[0]].transform.localPosition.y - this.AniRollRange.y;
            this.UpdateAnimationPos(stepMove, -1);
        }

        /// <summary>
        /// Moves the three lowest objects of a column by s during the settle. If GetMoveDistance
        /// has just set MAX, it instead moves the whole column so its bottom object lands exactly
        /// on the bottom cell, and returns false.
        /// </summary>
        private bool Update_End(int Index, float s)
        {
            if (this.mRollState[Index] == AnimationRollLogic.RollSpeedState.ROLL_STATE_MAX)
            {
                s = this.AniRollRange.y - this.AniGroup[Index, this.mFirstIndex[Index]].transform.localPosition.y;
                this.UpdateAnimationPos(s, Index);
                return false;
            }
            for (int i = 0; i < 3; i++)
            {
                Vector3 localPosition = this.AniGroup[Index, this.GetIndex(this.mFirstIndex[Index] + (byte)i)].transform.localPosition;
                localPosition.y += s;
                this.AniGroup[Index, this.GetIndex(this.mFirstIndex[Index] + (byte)i)].transform.localPosition = localPosition;
            }
            return true;
        }

        /// <summary>
        /// Moves the column down by s; it always returns true.
        /// </summary>
        private bool Update_Normal(int Index, float s)
        {
            this.UpdateAnimationPos(-s, Index);
            return true;
        }

        /// <summary>
        /// Moves the bottom object to one spacing above the top object, gives it a new kind, and
        /// advances the bottom slot and the move count. The last three moves use the result kinds.
        /// With rollCount 17 and cur 14, the kind comes from row 2 (the bottom row), then row 1,
        /// then row 0, so they end up in screen order. Earlier moves use a random kind, never 9 in
        /// columns 0 and 4.
        /// </summary>
        private void ChangeAnimation(int Index)
        {
            int aniChangeIndex = this.mFirstIndex[Index];
            int num2 = 0;
            if (this.mRollCount[Index] <= this.mCurRollCount[Index] + 3)
            {
                num2 = this.mRollCount[Index] - this.mCurRollCount[Index] - 1;
                num2 = this.mLastAnimation[5 * num2 + Index];
            }
            else
            {
                do
                {
                    num2 = UnityEngine.Random.Range(0, 11);
                }
                while ((Index == 0 || Index == 4) && num2 == 9);
            }
            this.SetAnimationKind(this.AniGroup[Index, aniChangeIndex], num2);
            // In ring order, the slot before the bottom slot holds the top object.
            int lastIndex = this.GetIndex(aniChangeIndex - 1);
            Vector3 localPosition = this.AniGroup[Index, lastIndex].transform.localPosition;
            localPosition.y += this.AnimationVInter;
            this.AniGroup[Index, aniChangeIndex].transform.localPosition = localPosition;
            this.mFirstIndex[Index] = (byte)this.GetIndex(this.mFirstIndex[Index] + 1);
            this.mCurRollCount[Index]++;
            if (this.IsIncRoll(Index))
            {
                this.mRollState[Index] = AnimationRollLogic.RollSpeedState.ROLL_STATE_INC;
                // Braking brings the object two slots above the bottom, which carries the
                // bottom-row result, to rest Step_End below the bottom cell, using a = -v² / (2d).
                // For example, a gap of 400 gives a = -2300² / 800 = -6612.5.
                float brakeDistance = this.AniGroup[Index, this.GetIndex(this.mFirstIndex[Index] + 2)].transform.localPosition.y - (this.AniRollRange.y - this.Step_End);
                this.Move_a[Index] = -1f * this.MoveSpeed * this.MoveSpeed / (2f * brakeDistance);
                this.CurMoveSpeed[Index] = this.MoveSpeed;
            }
        }

        /// <summary>
        /// Returns the downward distance for one frame, based on the column's phase. ADD applies
        /// constant acceleration and splits a frame in which full speed is crossed. For example,
        /// speed 2000, a 11500 and dt 0.05 cross 2300 after about 0.026 s, giving about 56.1 units
        /// while accelerating plus 55 at full speed. INC uses (v1² - v0²) / (2a), and END eases
        /// linearly over 0.1 s.
        /// </summary>
        public float GetMoveDistance(int Index, float dt)
        {
            float distance = 0f;
            switch (this.mRollState[Index])
            {
                case AnimationRollLogic.RollSpeedState.ROLL_STATE_ADD:
                    {
                        float newSpeed = this.CurMoveSpeed[Index] + this.Move_a[Index] * dt;
                        if (this.MoveSpeed <= newSpeed)
                        {
                            float realDt = (this.MoveSpeed - this.CurMoveSpeed[Index]) / this.Move_a[Index];
                            distance = (this.MoveSpeed * this.MoveSpeed - this.CurMoveSpeed[Index] * this.CurMoveSpeed[Index]) / (2f * this.Move_a[Index]);
                            distance += this.MoveSpeed * (dt - realDt);
                            for (int i = 0; i < 5; i++)
                            {
                                // This switch covers all five columns, not only Index.
                                this.mRollState[i] = AnimationRollLogic.RollSpeedState.ROLL_STATE_CONSTANT;
                            }
                        }
                        else
                        {
                            distance = this.CurMoveSpeed[Index] * dt + 0.5f * this.Move_a[Index] * dt * dt;
                        }
                        this.CurMoveSpeed[Index] = newSpeed;
                        break;
                    }
                case AnimationRollLogic.RollSpeedState.ROLL_STATE_INC:
                    {
                        float newSpeed = this.CurMoveSpeed[Index] + this.Move_a[Index] * dt;
                        // Speed is clamped at zero, so the last braking step stops at zero speed
                        // instead of reversing.
                        if (newSpeed < 1E-06f)
                        {
                            newSpeed = 0f;
                        }
                        distance = (newSpeed * newSpeed - this.CurMoveSpeed[Index] * this.CurMoveSpeed[Index]) / (2f * this.Move_a[Index]);
                        if (newSpeed < 1E-07)
                        {
                            this.mRollState[Index] = AnimationRollLogic.RollSpeedState.ROLL_STATE_END;
                            this.mCurVariableTick[Index] = 0f;
                            // One value shared by all columns and overwritten each time a column
                            // enters END. BomttomDistance is its gap below the bottom cell,
                            // truncated, plus one.
                            this.BomttomPos = this.AniGroup[Index, this.mFirstIndex[Index]].transform.localPosition.y + distance;
                            this.BomttomDistance = (int)(this.AniRollRange.y - this.BomttomPos);
                            this.BomttomDistance++;
                        }
                        else
                        {
                            this.CurMoveSpeed[Index] = newSpeed;
                        }
                        break;
                    }
                case AnimationRollLogic.RollSpeedState.ROLL_STATE_END:
                    {
                        // The settle reaches progress 1 after 0.1 s and then switches to MAX.
                        this.mCurVariableTick[Index] += dt;
                        if (0.1f <= this.mCurVariableTick[Index])
                        {
                            this.mCurVariableTick[Index] = 0.1f;
                            this.mRollState[Index] = AnimationRollLogic.RollSpeedState.ROLL_STATE_MAX;
                        }
                        float progress = this.mCurVariableTick[Index] * 1f / 0.1f;
                        float stepMove = this.BomttomDistance * progress;
                        // The step is what takes the bottom object from its current height to
                        // BomttomPos + BomttomDistance * progress.
                        distance = stepMove - (this.AniGroup[Index, this.mFirstIndex[Index]].transform.localPosition.y - this.BomttomPos);
                        break;
                    }
                default:
                    // CONSTANT moves at MoveSpeed.
                    distance = this.MoveSpeed * dt;
                    break;
            }
            return distance;
        }

        /// <summary>
        /// Random.Range with ints excludes the upper bound, so columns 0 to 4 make 15 to 19, 25 to
        /// 29, 35 to 39, 45 to 49 and 55 to 59 moves. The ranges never overlap, so each column has
        /// more moves than the one to its left. Counting starts at 5.
        /// </summary>
        private void InitRollCount()
        {
            int[,] rollCount = new int[,]
            {
                {
                    15,
                    20
                },
                {
                    25,
                    30
                },
                {
                    35,
                    40
                },
                {
                    45,
                    50
                },
                {
                    55,
                    60
                }
            };
            for (int i = 0; i < 5; i++)
            {
                this.mRollCount[i] = UnityEngine.Random.Range(rollCount[i, 0], rollCount[i, 1]);
                this.mCurRollCount[i] = 5;
            }
        }
        /// <summary>
        /// START is column 0's wind-up, ADD is acceleration, CONSTANT is full speed, INC is
        /// braking, END is the short return to the rest height, and MAX is stopped.
        /// </summary>
        private enum RollSpeedState
        {
            ROLL_STATE_START,
            ROLL_STATE_ADD,
            ROLL_STATE_CONSTANT,
            ROLL_STATE_INC,
            ROLL_STATE_END,
            ROLL_STATE_MAX
        }

        private bool mAutoStop;

        /// <summary>
        /// Set while a pending auto-stop may still fire this spin; cleared once StopRun runs.
        /// </summary>
        private bool mAutoStopOnce;

        private bool mAutoStopDelay;

        /// <summary>
        /// Seconds since the spin was armed, in scaled time.
        /// </summary>
        private float mAutoStopTime;

        private int mRollSoundID = -1;

        /// <summary>
        /// Multiplies frame time; StopRun sets it to 2 and InitData resets it to 1.
        /// </summary>
        private float mTimeFactor = 1f;

        /// <summary>
        /// Phase timer for each column, used for the 0.2 s wind-up and the 0.1 s settle.
        /// </summary>
        private float[] mCurVariableTick = new float[5];

        private float M_PI_2 = 1.57079637f;

        private float BomttomPos = 0f;

        private int BomttomDistance = 0;

        /// <summary>
        /// Acceleration for each column: positive while speeding up, negative while braking.
        /// </summary>
        private float[] Move_a = new float[5];

        /// <summary>
        /// Full scrolling speed in local units per second.
        /// </summary>
        private float MoveSpeed = 2300f;

        private float[] CurMoveSpeed = new float[5];
    }
}
