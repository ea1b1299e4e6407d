/*
 * Runs a 5 by 3 grid of reel cells as five SubIconView columns, each ticked from Update. Results
 * arrive as a flat 15-byte array in row-major order (index = row*5 + column). StartRun splits that
 * array per column and sets IsPlayYuJing, which the columns read while stopping. Winning lines map
 * a line index to five grid indices through a fixed table, and showwait/hiedwait manage a delayed
 * stop of column 3 together with GameUIManager's side ray group.
 */
using UnityEngine;

namespace _313
{
    public class IconScrollView : MonoBehaviour
    {
        [System.NonSerialized]
        public SubIconView[] IconObjArray;

        /// <summary>
        /// Icon ids tested by CheckYuJing; a match needs the same id in both column 1 and column 2.
        /// </summary>
        private static int[] yujingarray = new int[] { 8, 9, 10 };

        [System.NonSerialized]
        public bool IsPlayYuJing = false;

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
        /// Visits every column without short-circuiting and returns true if any column changed at
        /// least one cell.
        /// </summary>
        public bool ReSetReRultIcon(byte cbAnzingToIndex)
        {
            bool ReCovery = false;
            for (int i = 0; i < 5; i++)
            {
                if (IconObjArray[i].ReSetReRultIcon(cbAnzingToIndex))
                {
                    ReCovery = true;
                }
            }
            return ReCovery;
        }

        bool GetLineData(byte LineIndex, byte[] Data)
        {
            byte[,] AllLinedata = { 
                                  { 5, 6, 7, 8, 9 }, { 0, 1, 2, 3, 4 }, { 10, 11, 12, 13, 14 }, 
                                  { 0, 6, 12, 8, 4 }, { 10, 6, 2, 8, 14 }, { 0, 1, 7, 3, 4 },
                                  { 10, 11, 7, 13, 14 }, { 5, 1, 2, 3, 9 }, { 5, 11, 12, 13, 9 }, };

            // An out-of-range line index returns false, so ShowWinAni plays nothing.
            if (LineIndex >= 9)
            {
                return false;
            }
            for (int i = 0; i < 5; i++)
            {
                Data[i] = AllLinedata[LineIndex, i];
            }
            return true;
        }

        public void ShowWinAni(int LineIndex,byte[] LineDataCode)
        {
            byte[] Data = new byte[5];
            if (!GetLineData((byte)LineIndex, Data))
            {
                return;
            }
            for (int i = 0; i < 5; i++)
            {
                // LineDataCode flags which of the five positions on the line take part; only
                // positions flagged 1 animate.
                if (LineDataCode[i] == 1)
                    PlayIconAni(Data[i]);
            }
        }

        private void PlayIconAni(byte Index)
        {
            if (Index < 0 || Index >= 15) return;
            // Converts the grid index back to row j and column i; index 12 gives row 2, column 2,
            // so column 2 plays its third cell.
            int j = Index / 5 ;
            int i = Index % 5;
            IconObjArray[i].PlayAni(j);
        }

        public void Init()
        {

            for (int i = 0; i < 5; i++)
            {
                IconObjArray[i].Init();
            }
        }

        public void StartRun(byte[] byGameResult)
        {
            // Transposes the row-major result; byGameResult[7] (row 1, column 2) lands in
            // jieguos[2][1].
            byte[][] jieguos = new byte[5][];
            for (int i = 0; i < 15; i++)
            {
                int j = i / 5;
                int k = i % 5;
                if (jieguos[k] == null)
                    jieguos[k] = new byte[3];

                jieguos[k][j] = byGameResult[i];
            }

            for (int i = 0; i < 5; i++)
            {
                IconObjArray[i].StartRun(jieguos[i]);
            }
            // Columns read this only in their later stopping phase, so setting it after starting
            // them is in time.
            IsPlayYuJing = CheckYuJing(jieguos[1], jieguos[2]);
        }

        bool CheckYuJing(byte[] bytes_1, byte[] bytes_2)
        {
            for (int i = 0; i < yujingarray.Length; i++)
            {
                bool IsIn_1 = false;
                bool IsIn_2 = false;
                for (int j = 0; j < 3; j++)
                {
                    if (bytes_1[j] == yujingarray[i])
                        IsIn_1 = true;
                }
                for (int j = 0; j < 3; j++)
                {
                    if (bytes_2[j] == yujingarray[i])
                        IsIn_2 = true;
                }
                if (IsIn_1 && IsIn_2)
                    return true;
            }
            return false;
        }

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
            // Column 3 is stopped after a 2 second delay instead of immediately; hiedwait cancels
            // this pending call.
            Invoke("waittostopnext", 2f);
            GameUIManager.Instance.ShowSideRayGroup();
        }

        void waittostopnext()
        {
            IconObjArray[3].Stop();
        }

        public void hiedwait()
        {
            // Cancelling here keeps waittostopnext from stopping column 3 after the column has
            // already been settled.
            if (IsInvoking("waittostopnext"))
                CancelInvoke("waittostopnext");

            GameUIManager.Instance.HiedSideRayGroup();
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
