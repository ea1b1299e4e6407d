/*
 * Drives a board of five columns and three rows. A 15-byte result is split into one array per
 * column and handed to one SubIconView per column, and Update forwards each frame to them. When a
 * spin starts, a warning flag decides whether column 2's stop passes column 3's stop through a
 * two-second delay. Win lines map to cell indices, and each index's row and column select the icon
 * to animate. Awake must have built the columns before any other method is used.
 */
using UnityEngine;
using Common;

namespace _312
{
    public class IconScrollView : MonoBehaviour
    {
        [System.NonSerialized]
        public SubIconView[] IconObjArray;  //5列每列的滚动图标

        /// <summary>
        /// These are the icon ids that CheckYuJing looks for in columns 1 and 2.
        /// </summary>
        static int[] yujingarray = { 8, 9, 10 }; //预警图标显示
        [System.NonSerialized]
        public bool IsPlayYuJing;

        void Awake()
        {
            IsPlayYuJing = false;
            IconObjArray = new SubIconView[5];
            for (int i = 0; i < 5; i++)
            {
                IconObjArray[i] = new SubIconView(this, i);
            }
        }
        /// <summary>
        /// Returns true when at least one column had an icon replaced. Every column is visited,
        /// even after a hit.
        /// </summary>
        public bool ReSetReRultIcon(byte cbAnzingToIndex)
        {
            bool isplay = false;
            for (int i = 0; i < 5; i++)
            {
                if (IconObjArray[i].ReSetReRultIcon(cbAnzingToIndex))  //只能重开的图标
                {
                    isplay = true;
                }
            }
            return isplay;
        }

        private bool GetLineData(byte LineIndex, byte[] Data)
        {
            byte[,] temp = {
                            {5,6,7,8,9},
                            {0,1,2,3,4},
                            {10,11,12,13,14},
                            {0,6,12,8,4},
                            {10,6,2,8,14},
                            {0,1,7,3,4},
                            {10,11,7,13,14},
                            {5,1,2,3,9},
                            {5,11,12,13,9} };
            if (LineIndex >= 9)
            {
                return false;
            }
            for (int i = 0; i < 5; i++)
            {
                Data[i] = temp[LineIndex, i];
            }
            return true;
        }
        public void ShowWinAni(int LineIndex, byte[] LineDataCode)
        {
            byte[] LineData = new byte[5];
            if (!GetLineData((byte)LineIndex, LineData))
            {
                return;
            }
            for (int i = 0; i < 5; i++)
            {
                // A 1 in LineDataCode marks which of the line's five cells take part in the win.
                if (LineDataCode[i] == 1)
                {
                    PlayIconAni(LineData[i]);
                }
            }
        }
        private void PlayIconAni(byte Index)
        {
            if (Index < 0 || Index >= 15)
            {
                return;
            }
            int Row = Index / 5;
            int Coloumn = Index % 5;
            IconObjArray[Coloumn].PlayAni(Row);
        }

        public void Init()
        {
            for (int i = 0; i < 5; i++)
            {
                IconObjArray[i].Init();
            }
        }

        public void SetInitPrize(byte[] gameResult) //开始初始化图标
        {
            byte[][] gameResults = new byte[5][];
            // gameResult is row-major: index 7 lands in column 2, row 1, so each column array
            // holds its three cells from top to bottom.
            for (int i = 0; i < 15; i++)
            {
                int R = i / 5;
                int C = i % 5;
                if (gameResults[C] == null)
                {
                    gameResults[C] = new byte[3];
                }
                gameResults[C][R] = gameResult[i];
            }

            for (int i = 0; i < 5; i++)
            {
                IconObjArray[i].SetIconArr( gameResults[i]);
            }
        }
        public void StartRun(byte[] byGameResult)//开始转动
        {
            byte[][] gameResults = new byte[5][];
            for (int i = 0; i < 15; i++)
            {
                int R = i / 5;
                int C = i % 5;
                if (gameResults[C] == null)
                {
                    gameResults[C] = new byte[3];
                }
                gameResults[C][R] = byGameResult[i];
            }
            for (int i = 0; i < 5; i++)
            {
                IconObjArray[i].StartRun( gameResults[i]);
            }
            // This is set before the next Update, so it is known before any column reaches its
            // stop phase.
            IsPlayYuJing = CheckYuJing(gameResults[1], gameResults[2]);
        }
        /// <summary>
        /// Returns true only when the same warning id occurs in both arrays. An 8 in one column and
        /// a 9 in the other does not count.
        /// </summary>
        bool CheckYuJing(byte[] bytes_1, byte[] bytes_2)
        {
            for (int i = 0; i < yujingarray.Length; i++)
            {
                bool bflag1 = false;
                bool bflag2 = false;
                for (int k = 0; k < 3; k++)
                {
                    if (bytes_1[k] == yujingarray[i])
                    {
                        bflag1 = true;  //第一列有小火车
                    }
                }
                for (int k = 0; k < 3; k++)
                {
                    if (bytes_2[k] == yujingarray[i])
                    {
                        bflag2 = true;  //第二列有小火车
                    }
                }
                if (bflag1 && bflag2)
                {
                    return true;  //两侧有小火车
                }
            }
            return false;
        }

        public void QuitStop()
        {
            for (int i = 0; i < 5; ++i)
                IconObjArray[i].QuitStop();
            // Cancels any pending delayed stop so column 3 is not stopped after the quit, and
            // hides the side ray.
            hiedwait();
        }

        public void showwait()
        {
            // Called by column 2 when the warning applies. Column 3 receives Stop after two
            // seconds instead of right away, and the side ray is shown meanwhile.
            Invoke("waittostopnext", 2f);
            GameUIManager.Instance.GameUISetSideRayState(true);
        }

        void waittostopnext()
        {
            IconObjArray[3].Stop();
        }

        public void hiedwait()
        {
            if (IsInvoking("waittostopnext"))
            {
                CancelInvoke("waittostopnext");
            }
            GameUIManager.Instance.GameUISetSideRayState(false);
        }

        void Update()
        {
            for (int i = 0; i < 5; i++)
            {
                IconObjArray[i].Updata();
            }
        }
    }
}
