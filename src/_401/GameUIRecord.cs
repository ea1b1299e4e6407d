/*
 * Loads this user's game-401 play records from the web service and shows them as rows in a
 * scrolling grid, each with a button that opens that record's detail view. Show fetches only while
 * IsRefresh is true, and GetRecordLogs clears that flag, so later Shows keep the rows already
 * built. A successful response is turned into a RecordArray and passed to ShowRecordLogs. That
 * method reuses or creates one RecordTable per record by position and parses each record's
 * Description JSON into GameDetailData, which supplies most label values. The close button plays
 * the hide clip and deactivates the panel one second later.
 */
using System.Collections;
using System.Collections.Generic;
using Common;
using UnityEngine;
using WebService;
using LitJson;

namespace _401
{
    /// <summary>
    /// Shape of the JSON held in each record's Description; ShowRecordLogs reads Note, Win, Real,
    /// Money and Time from it for the row labels and passes the whole object on when the detail
    /// button is clicked.
    /// </summary>
    public class GameDetailData
    {
        public DetailItem[] Data;
        public string Date;
        public int Id;
        public int Kind;
        public int Level;
        public long Money;
        public string Name;
        public long Note;
        public int Real;
        public string Time;
        public string Type;
        public long Win;
    }

    /// <summary>
    /// Element type of GameDetailData.Data, filled from the same Description JSON.
    /// </summary>
    public class DetailItem
    {
        /// <summary>
        /// 卡牌
        /// </summary>
        public long Card;

        /// <summary>
        /// 索引
        /// </summary>
        public int Index;

        /// <summary>
        /// 下注
        /// </summary>
        public long Note;

        /// <summary>
        /// 点数
        /// </summary>
        public int Point;

        /// <summary>
        /// 类型
        /// </summary>
        public string Type;

        /// <summary>
        /// 赢分
        /// </summary>
        public long Win;
    }

    public class GameUIRecord : MonoBehaviour
    {
        /// <summary>
        /// 游戏记录
        /// </summary>
        public class RecordItem
        {
            /// <summary>
            ///     ID
            /// </summary>
            public int ID;

            /// <summary>
            ///     桌子ID
            /// </summary>
            public string DeskMarker;

            /// <summary>
            ///     桌子名称
            /// </summary>
            public string RoomName;


            /// <summary>
            ///     总下注
            /// </summary>
            public int AllBet;

            /// <summary>
            ///     有效下注
            /// </summary>
            public int ValidBet;

            /// <summary>
            ///     改变货币
            /// </summary>
            public int ChangeGb;

            /// <summary>
            ///     描述
            /// </summary>
            public string Description;

            /// <summary>
            ///     结束时间
            /// </summary>
            public string EndDate;
        }

        /// <summary>
        /// 游戏记录列表
        /// </summary>
        public class RecordArray
        {
            /// <summary>
            /// Set from the response's data field by ServiceBase.JsonToListObject; may be null, and
            /// ShowRecordLogs then leaves the rows untouched.
            /// </summary>
            public List<RecordItem> RecordList { get; set; }
        }

        private UIButton BtnClose;
        // 关闭记录

        private UIGrid GridPrent;
        // 记录父节点

        private GameObject ItemObjs;
        // 记录子节点s

        [HideInInspector]
        public bool IsRefresh = true;

        /// <summary>
        /// Row pool where entry i displays record i; it grows only when a response has more records
        /// than there are rows, and it is never trimmed.
        /// </summary>
        private List<RecordTable> RecordObjList = new List<RecordTable>();

        /// <summary>
        /// The child paths must exist under this object, or the lookups fail before any button is
        /// wired.
        /// </summary>
        private void Awake()
        {
            BtnClose = transform.FindChild("UI_Group/BtnClose").GetComponent<UIButton>();
            BtnClose.onClick.Add(new EventDelegate(OnBtnClose));
            GridPrent = transform.FindChild("UI_Group/Record_ScrollView/Grid").GetComponent<UIGrid>();
            ItemObjs = transform.FindChild("UI_Group/Record_Item").gameObject;
            IsRefresh = true;
        }

        private void OnBtnClose()
        {
            gameObject.GetComponent<Animation>().Play("Record_Hide");
            // The one-second wait is fixed rather than read from the clip, so the panel is
            // switched off after a full second whatever the hide clip's length.
            StartCoroutine(HideGameUI());
        }

        private IEnumerator HideGameUI()
        {
            yield return new WaitForSeconds(1f);
            gameObject.SetActive(false);
        }

        public void Show()
        {
            // The object is activated before the clip is played so the show animation can run on
            // it.
            gameObject.SetActive(true);
            gameObject.GetComponent<Animation>().Play("Record_Show");
            if (IsRefresh)
            {
                GetRecordLogs();
            }
        }

        private class RecordTable
        {
            public GameObject gameObject;

            public UILabel Label_GameName;

            public UILabel Label_State;

            public UILabel Label_AllDown;

            public UILabel Label_AllWin;

            public UILabel Label_Win;

            public UILabel Label_Lose;

            public UILabel Label_Coin;

            public UILabel Label_Date;

            public GameObject BtnDetail;

            public GameDetailData DetailDate;
        }

        /// <summary>
        ///     获取记录
        /// </summary>
        private void GetRecordLogs()
        {
            string _ServiceName = "/GameService/User/GameRecordLogs.ws";
            // Parameters for ServiceBase.RequestService, whose returned string replaces
            // _ServiceName and is the address used for the actual request below.
            var _PDictionary = new SortedDictionary<string, string>
            {
                {"agentId", LuaInter.agentId.ToString()},
                {"userId", CommonBase.MyUserInfo.uiUserID.ToString()},
                {"gameId", "401"}
            };
            _ServiceName = ServiceBase.RequestService(_ServiceName, _PDictionary, true);
            CshapTolLua.ShowLoadingMsg("加载游戏记录");
            // The success callback receives the raw response text and parses it with LitJson
            // itself; the loading message is hidden first on both the success and the error path.
            ServiceBase.RequestService<RecordArray>(_ServiceName, resuldate =>
            {
                CshapTolLua.HildLoadingMsg();
                JsonData jd = JsonMapper.ToObject(resuldate);
                // A code of 0 means success; int.Parse throws if the code value is not an integer
                // string.
                int code = int.Parse(jd["code"].ToString());
                if (code == 0)
                {
                    // 成功
                    RecordArray _ResultData = new RecordArray
                    {
                        //从data中提取记录列表数据
                        RecordList = ServiceBase.JsonToListObject<RecordItem>(jd["data"]),
                    };

                    //显示记录数据
                    ShowRecordLogs(_ResultData);
                }
                else
                {
                    // On a nonzero code, the server's own msg text is shown to the user.
                    CshapTolLua.ShowLblMsgText(jd["msg"].ToString());
                }
            }, errostr =>
            {
                // Transport failure: only a fixed message is shown, and the current rows stay as
                // they were.
                CshapTolLua.HildLoadingMsg();
                CshapTolLua.ShowLblMsgText("加载游戏记录失败!");
            }, false);
            // Cleared as soon as the request is issued, not when it finishes, so even a failed
            // request stops the next Show from fetching again.
            IsRefresh = false;
        }

        /// <summary>
        ///     显示记录
        /// </summary>
        /// <param name="recordresult"></param>
        private void ShowRecordLogs(RecordArray recordresult)
        {
            // A null list changes nothing, including the grid layout.
            if (recordresult.RecordList != null)
            {
                for (var i = 0; i < recordresult.RecordList.Count; i++)
                {
                    RecordTable _Record;
                    // True when no row exists yet at index i; for example, with 3 pooled rows and
                    // 5 records, rows are created for i = 3 and i = 4 and reused for i = 0 to 2.
                    if (RecordObjList.Count < i + 1)
                    {
                        _Record = new RecordTable();
                        // The clone is parented under the grid with its local position and scale
                        // reset, so the grid alone decides its layout.
                        _Record.gameObject = Instantiate(ItemObjs);
                        _Record.gameObject.transform.parent = GridPrent.transform;
                        _Record.gameObject.transform.localPosition = Vector3.zero;
                        _Record.gameObject.transform.localScale = Vector3.one;
                        _Record.Label_GameName = _Record.gameObject.transform.FindChild("Label_GameName").GetComponent<UILabel>();
                        _Record.Label_State = _Record.gameObject.transform.FindChild("Label_State").GetComponent<UILabel>();
                        _Record.Label_AllDown = _Record.gameObject.transform.FindChild("Label_AllDown").GetComponent<UILabel>();
                        _Record.Label_AllWin = _Record.gameObject.transform.FindChild("Label_AllWin").GetComponent<UILabel>();
                        _Record.Label_Win = _Record.gameObject.transform.FindChild("Label_Win").GetComponent<UILabel>();
                        _Record.Label_Lose = _Record.gameObject.transform.FindChild("Label_Lose").GetComponent<UILabel>();
                        _Record.Label_Coin = _Record.gameObject.transform.FindChild("Label_Coin").GetComponent<UILabel>();
                        _Record.Label_Date = _Record.gameObject.transform.FindChild("Label_Date").GetComponent<UILabel>();
                        _Record.BtnDetail = _Record.gameObject.transform.FindChild("BtnDetail").gameObject;
                        // Every row's button shares one handler, which finds the clicked row by
                        // comparing button objects.
                        UIEventListener.Get(_Record.BtnDetail).onClick = OnShowDetail;
                        RecordObjList.Add(_Record);
                    }
                    else
                    {
                        _Record = RecordObjList[i];
                    }

                    // Newlines are stripped from Description before it is parsed as
                    // GameDetailData.
                    string _StrDate = recordresult.RecordList[i].Description.Replace("\n", string.Empty);

                    // Replaced on every refresh, so a reused row's detail button always opens the
                    // latest data for that position.
                    _Record.DetailDate = ServiceBase.JsonToObject<GameDetailData>(_StrDate);

                    _Record.Label_GameName.text = recordresult.RecordList[i].RoomName;
                    // An AllBet above zero picks the bet label; zero or below picks the banker
                    // label.
                    _Record.Label_State.text = recordresult.RecordList[i].AllBet > 0 ? "下注" : "庄家";
                    _Record.Label_AllDown.text = GameBase.ParseValue(_Record.DetailDate.Note, false);

                    _Record.Label_Date.text = _Record.DetailDate.Time;

                    _Record.Label_AllWin.text = GameBase.ParseValue(_Record.DetailDate.Win, false);
                    
                    // Zero counts as a win; a Real of -300, for example, fills and shows
                    // Label_Lose and hides Label_Win.
                    if (_Record.DetailDate.Real >= 0)
                    {
                        _Record.Label_Win.text = GameBase.ParseValue(_Record.DetailDate.Real, false);
                        _Record.Label_Win.gameObject.SetActive(true);
                        _Record.Label_Lose.gameObject.SetActive(false);
                    }
                    else {
                        _Record.Label_Lose.text = GameBase.ParseValue(_Record.DetailDate.Real, false);
                        _Record.Label_Win.gameObject.SetActive(false);
                        _Record.Label_Lose.gameObject.SetActive(true);
                    }
                    _Record.Label_Coin.text = GameBase.ParseValue(_Record.DetailDate.Money, false);

                    _Record.gameObject.SetActive(true);
                }
                // Asks the NGUI grid to lay out its children again, so new and reused rows are
                // placed in order.
                GridPrent.repositionNow = true;
            }
        }

        /// <summary>
        /// Linear search over the pool; the first row whose button is the clicked object hands its
        /// DetailDate to GameUIManager.
        /// </summary>
        private void OnShowDetail(GameObject go)
        {
            for (var i = 0; i < RecordObjList.Count; i++)
            {
                if (RecordObjList[i].BtnDetail == go)
                {
                    GameUIManager.Instance.ShowGameDetail(RecordObjList[i].DetailDate);
                    break;
                }
            }
        }
    }
}
