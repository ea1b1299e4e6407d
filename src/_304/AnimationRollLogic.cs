/*
 * Runs a 5-by-3 reel display over the objects given to StartUI, with cells indexed row * 5 + col.
 * StartRun sets a stop time for each column, and UpdateUI, called every frame, advances mTime,
 * shows random icons on columns still spinning, and writes mPrize into a column once its time is
 * reached. SetPrize or InitAnimation must fill mPrize before a column stops. StopRun and
 * SetAutoStop can only move stop times earlier. PlayLineAnimation and StopAnimations are separate
 * from the spin and only change tint and win frames through ShowWin.
 */
using System;
using Common;
using UnityEngine;

namespace _304
{
    /// <summary>
    /// 5 列 3 行的转轴。格子按行排：行 * 5 + 列，0 行在上。开始后各列换随机图标，
    /// 到时间从左到右依次停在结果上；全部停下后不再转动。
    /// </summary>
    public class AnimationRollLogic : MonoBehaviour
    {
        /// <summary>
        /// 前九条线的格子（行 * 5 + 列）
        /// </summary>
        private static readonly byte[,] LineData =
        {
            { 5, 6, 7, 8, 9 }, { 0, 1, 2, 3, 4 }, { 10, 11, 12, 13, 14 },
            { 0, 6, 12, 8, 4 }, { 10, 6, 2, 8, 14 }, { 0, 1, 7, 3, 4 },
            { 10, 11, 7, 13, 14 }, { 5, 1, 2, 3, 9 }, { 5, 11, 12, 13, 9 },
        };

        /// <summary>
        /// Random.Range with int arguments excludes the upper bound, so spinning icons use kinds 0
        /// to IconKindCount - 1.
        /// </summary>
        private const int IconKindCount = (int)EIconName.Max - 1;
        /// <summary>
        /// With these values, column i stops at 1.0 + 0.3 * i seconds: 1.0, 1.3, 1.6, 1.9 and 2.2.
        /// </summary>
        private const float FirstStopTime = 1.0f;
        private const float ColStopInterval = 0.3f;

        private GameObject[] mItems;
        /// <summary>
        /// Holds the result kind for each of the 15 cells. Exactly 15 bytes are copied in, so any
        /// source array must be at least that long.
        /// </summary>
        private byte[] mPrize = new byte[15];
        private float[] mStopTime = new float[5];
        private bool[] mStopped = new bool[5];
        private float mTime;
        private bool mRunning;
        private bool mAutoStop;

        public void StartUI(GameObject[] ObjectVar)
        {
            mItems = ObjectVar;
        }

        /// <summary>
        /// 自动停：开始转动后很快自己停下（延时停也一样）
        /// </summary>
        public void SetAutoStop(bool bAutoStop, bool bDelayStop)
        {
            // Either flag turns auto stop on, and it stays on for every later StartRun until both
            // flags are passed as false.
            mAutoStop = bAutoStop || bDelayStop;
            if (mRunning && mAutoStop)
            {
                StopRun();
            }
        }

        public bool IsRunning()
        {
            return mRunning;
        }

        public void SetPrize(byte[] Data)
        {
            Array.Copy(Data, mPrize, mPrize.Length);
        }

        public void StartRun()
        {
            mTime = 0;
            for (int i = 0; i < 5; i++)
            {
                mStopped[i] = false;
                mStopTime[i] = FirstStopTime + ColStopInterval * i;
            }
            mRunning = true;
            // The stored flag is applied again now that mRunning is true. With auto stop on at
            // mTime 0, StopRun moves the stops to 0.1, 0.2, 0.3, 0.4 and 0.5 seconds.
            SetAutoStop(mAutoStop, false);
        }

        /// <summary>
        /// 还在转的列提前停，仍从左到右，每列间隔 0.1 秒
        /// </summary>
        public void StopRun()
        {
            for (int i = 0; i < 5; i++)
            {
                // Min keeps any earlier time, so columns that have already stopped are unaffected
                // and columns still stop from left to right. Example at mTime 1.2: column 1 keeps
                // 1.3 because it is below 1.4, column 2 becomes 1.5, column 3 becomes 1.6 and
                // column 4 becomes 1.7.
                mStopTime[i] = Mathf.Min(mStopTime[i], mTime + 0.1f * (i + 1));
            }
        }

        public void UpdateUI()
        {
            mTime += Time.deltaTime;
            bool running = false;
            for (int col = 0; col < 5; col++)
            {
                // Stopped columns are skipped, so prize icons are written once, on the frame the
                // column stops. Before any StartRun, every stop time is 0, so the first call
                // settles all columns on mPrize.
                if (mStopped[col])
                {
                    continue;
                }
                mStopped[col] = mTime >= mStopTime[col];
                for (int row = 0; row < 3; row++)
                {
                    int index = row * 5 + col;
                    SetIcon(index, mStopped[col] ? mPrize[index] : (byte)UnityEngine.Random.Range(0, IconKindCount));
                }
                running |= !mStopped[col];
            }
            mRunning = running;
        }

        public void InitAnimation(byte[] Data)
        {
            Array.Copy(Data, mPrize, mPrize.Length);
            for (int i = 0; i < mItems.Length; i++)
            {
                // This loop covers every item, so Data needs at least mItems.Length entries, not
                // only the 15 copied into mPrize.
                SetIcon(i, Data[i]);
            }
        }

        /// <summary>
        /// 取消连线效果：图标恢复原色，中奖框隐藏
        /// </summary>
        public void StopAnimations()
        {
            for (int i = 0; i < mItems.Length; i++)
            {
                ShowWin(i, true, false);
            }
        }

        /// <summary>
        /// 显示一条中奖线：Data 从 StartIndex 起 10 个字节，前后两组各 5 个，为 1 的列是该线上中奖的格子。
        /// 其余图标变暗。
        /// </summary>
        public void PlayLineAnimation(byte[] Data, int StartIndex, int LineIndex, int AniPoint, bool bPlay, bool bLoop)
        {
            // Only the nine lines in LineData can be shown. A higher index returns early and
            // leaves the previous highlight in place.
            if (LineIndex >= LineData.GetLength(0))
            {
                return;
            }
            for (int i = 0; i < mItems.Length; i++)
            {
                ShowWin(i, false, false);
            }
            for (int col = 0; col < 5; col++)
            {
                if (Data[StartIndex + col] == 1 || Data[StartIndex + col + 5] == 1)
                {
                    ShowWin(LineData[LineIndex, col], true, true);
                }
            }
        }

        void SetIcon(int index, byte kind)
        {
            UISprite icon = UICommonHelp.FindChildByName<UISprite>(mItems[index], "Icon");
            UICommonHelp.SetIcon(icon, CommonHelp.GetEnumTypeByIndex<EIconName>(kind).ToString(), false);
        }

        void ShowWin(int index, bool bright, bool win)
        {
            UICommonHelp.FindChildByName<UISprite>(mItems[index], "Icon").color = bright ? Color.white : new Color(0.4f, 0.4f, 0.4f, 1f);
            UICommonHelp.FindChildByName(mItems[index], "Icon_Win").gameObject.SetActive(win);
        }
    }
}
