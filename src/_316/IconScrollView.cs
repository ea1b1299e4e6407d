/*
 * Drives three reel columns, each a SubIconView built in Awake and advanced from Update.
 * GetPrizeData regroups a 15-byte result into three three-byte lists, one per column. Those lists
 * either set the symbols directly (SetInitPrize) or become the stop targets of a spin (StartRun).
 * QuitStop ends every column at once, while ShowWinAni and ReSetReRultIcon play highlights on the
 * settled symbols.
 */
using UnityEngine;
using System;


namespace _316
{
    public class IconScrollView : MonoBehaviour
    {
        [NonSerialized]
        public SubIconView[] IconObjArray;

        [NonSerialized]
        public bool IsPlayYuJing;

        void Awake()
        {
            this.IsPlayYuJing = false;
            // Exactly three columns; every loop in this class assumes this count.
            IconObjArray = new SubIconView[3];
            for (int a = 0; a < 3; a++)
            {
                IconObjArray[a] = new SubIconView(this, a);
            }
        }

        /// <summary>
        /// 设置初始抽奖结果
        /// </summary>
        public bool ReSetReRultIcon(byte cbAnzingToIndex)
        {
            bool IsAnyType = false;

            // Every column is visited even after a match, so all symbol-7 cells are handled; the
            // result is true if any column had one.
            for (int i = 0; i < 3; i++)
            {

                if (IconObjArray[i].ReSetReRultIcon(cbAnzingToIndex))
                {
                    IsAnyType = true;
                }
            }

            return IsAnyType;

        }

        /// <summary>
        /// 设置图标为初始界面
        /// </summary>
        /// <param name="gameResult"></param>
        public void SetInitPrize(byte[] gameResult)
        {
            // 重新编排数据
            byte[][] arrayData = GetPrizeData(gameResult);
            for (int i = 0; i < 3; i++)
            {
                IconObjArray[i].SetIconArr(arrayData[i]);
            }
        }

        /// <summary>
        /// 根据线的ID得到相应的数据
        /// </summary>
        /// <param name="LineIndex"></param>
        /// <param name="Data"></param>
        /// <returns></returns>
        private bool GetLineData(byte LineIndex, byte[] Data)
        {
            // Nine lines, each listing five positions in the 0–14 cell grid of a 15-byte result.
            byte[,] poolData = 
            {//9条线的坐标
                {5,6,7,8,9},
                {0,1,2,3,4 },
                {10,11,12,13,14},
                {0,6,12,8,4},
                {10,6,2,8,14},
                {0,1,7,3,4},
                {10,11,7,13,14},
                {5,1,2,3,9},
                {5,11,12,13,9},
            };

            // An out-of-range line returns false and leaves Data untouched; otherwise Data must
            // hold at least five bytes.
            if (LineIndex >= 9)
            {
                //如果传过来的线超出了9条的范围是没有此线的
                return false;
            }
            for (int i = 0; i < 5; i++)
            {
                Data[i] = poolData[LineIndex, i];
            }
            return true;

        }

        /// <summary>
        /// 展示赢分动画
        /// </summary>
        /// <param name="winScore"></param>
        public void ShowWinAni(long winScore)
        {
            if (winScore > 0)
            {
                // Item 1, the middle visible symbol of each column, gets the highlight.
                for (int i = 0; i < 3; i++)
                {
                    IconObjArray[i].PlayAni(1);
                }
            }
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public void Init()
        {
            //初始化
            for (int i = 0; i < 3; i++)
            {
                IconObjArray[i].Init();
            }
        }

        /// <summary>
        /// 牌自己先转
        /// </summary>
        public void StartRun(byte[] byGameResult)
        {
            byte[][] arrayData = GetPrizeData(byGameResult);
            //获取数据
            for (int i = 0; i < 3; i++)
            {
                // The third value is 8 only for a group whose first value was 8 (see
                // GetPrizeData), which tells the column to rest with the two-symbol offset.
                IconObjArray[i].StartRun(arrayData[i], arrayData[i][2] != 8);
            }
            EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams("foolrun", true));
        }

        private byte[][] GetPrizeData(byte[] _byteGameResult)
        {
            byte[][] arr = new byte[3][];
            byte[][] arr2 = new byte[3][];
            for (int i = 0; i < 15; i++)
            {
                // Cell i goes to group i % 3 at position i / 3; e.g. i = 7 lands in group 1,
                // position 2, so group j gets cells j, j+3, j+6, j+9, j+12.
                int x = i / 3;
                int y = i % 3;
                if (arr[y] == null)
                    arr[y] = new byte[5];
                arr[y][x] = _byteGameResult[i];
            }
            for (int j = 0; j < 3; j++)
            {
                int x = 0;
                byte[] temp = new byte[3];
                // Entries equal to 8 are dropped and the rest are packed from slot 0, and unfilled
                // slots stay 0. When a group's first value is 8, slot 2 is then overwritten with 8
                // as a marker.
                if (arr[j][0] == 8)
                {
                    for (int k = 0; k < 5; k++)
                    {
                        if (arr[j][k] != 8)
                        {
                            temp[x] = arr[j][k];
                            x++;
                        }
                    }
                    temp[2] = 8;
                }
                else
                {
                    for (int k = 0; k < 5; k++)
                    {
                        if (arr[j][k] != 8)
                        {
                            temp[x] = arr[j][k];
                            x++;
                        }
                    }
                }
                arr2[j] = temp;
            }
            return arr2;
        }

        public void QuitStop()
        {
            for (int i = 0; i < 3; i++)
            {
                IconObjArray[i].QuitStop();
            }
        }

        private void waittostopnext()
        {
            this.IconObjArray[3].Stop();
        }

        void Update()
        {
            for (int i = 0; i < 3; i++)
            {
                // Each column advances its own motion every frame; the stop order is chained
                // between the columns themselves.
                IconObjArray[i].Updata();
            }
        }
    }
}
