/*
 * Shows the player's game history for game 303 in a scrollable panel. Show activates the panel
 * and, while IsRefresh is set, GetRecordLogs requests the records from the web service. Its
 * callback parses the reply and passes the list to ShowRecordLogs, which fills one pooled row per
 * record. Each record's Description text is itself JSON and is parsed into a GameDetailData kept
 * on the row, so the row's detail button can hand that same object to GameUIDetail through
 * OnShowDetail. Awake must run before Show, since it caches the close button, grid and row
 * template and publishes the static Instance.
 */
using UnityEngine;
using _303;
using System.Collections.Generic;
using System;
using LitJson;
using Common;
namespace _303
{
    /// <summary>
    /// Per-record details parsed from a record's Description JSON; ShowRecordLogs shows Prize,
    /// Type, Note, Time, Win, Real and Money, and the whole object is passed to the detail view.
    /// </summary>
    public class GameDetailData
    {
        public int Id;
        public int Kind;
        public int Level;
        public string Name;
        public string Type;
        public string Prize;
        public string Time;
        public long Money;
        public string Date;
        public long Note;
        public long Win;
        public long Real;
        /// <summary>
        /// Per-item entries carried in the parsed detail; this panel does not read them.
        /// </summary>
        public DetailItem[] Data;
        
    }
    public class DetailItem {
        public int Index;
        public long Note;
        public int Point;
        public bool Win;
    }
    public class GameUIRecord : MonoBehaviour
    {
        /// <summary>
        /// Assigned in Awake, so it stays null until the panel object has woken.
        /// </summary>
        public static GameUIRecord Instance;


        [HideInInspector]
        public bool IsRefresh = true;
        private UIButton BtnClose;
        private UIGrid GridPrent;
        private GameObject ItemObjs;

        /// <summary>
        /// Row pool indexed like the record list: entry i is reused for record i on every refresh.
        /// </summary>
        private List<RecordTable> RecordObjList = new List<RecordTable>();

        /// <summary>
        /// Cached widget references for one instantiated row, plus the parsed detail data that the
        /// row's button opens.
        /// </summary>
        private class RecordTable
        {
            public GameObject gameObject;
            public UILabel Label_GameName;
            public UILabel Label_GameIcon;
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

        void Awake()
        {
            BtnClose = transform.FindChild("UI_Group/BtnClose").GetComponent<UIButton>();
            BtnClose.onClick.Add(new EventDelegate(OnBtnClose));

            GridPrent = transform.FindChild("UI_Group/Record_ScrollView/Grid").GetComponent<UIGrid>();
            ItemObjs = transform.FindChild("UI_Group/Record_Item").gameObject;
            IsRefresh = true;
            // The panel starts hidden, but Instance is still set so other code can call Show on
            // it.
            gameObject.SetActive(false);
            Instance = this;
        }

        void OnBtnClose()
        {
            gameObject.SetActive(false);
        }

        public void Show()
        {
            gameObject.SetActive(true);
            if (IsRefresh)
            {
                GetRecordLogs();
            }
        }

        void GetRecordLogs()
        {
            string apiUrl = "/GameService/User/GameRecordLogs.ws";
            SortedDictionary<string, string> dict = new SortedDictionary<string, string>();
            dict.Add("agentId", LuaInter.agentId.ToString());
            dict.Add("userId", CommonBase.MyUserInfo.uiUserID.ToString());
            dict.Add("gameId", "303");
            // The first call builds the request URL from the path and the sorted parameters; the
            // call below sends it.
            apiUrl = WebService.ServiceBase.RequestService(apiUrl, dict, true);
            CshapTolLua.ShowLoadingMsg("加载游戏记录");
            // The callback receives the raw response text and parses it with LitJson. A code of 0
            // means success and the data array becomes the record list; any other code shows the
            // server's msg text.
            WebService.ServiceBase.RequestService<RecordArray>(apiUrl, (resuldate) =>{
                CshapTolLua.HildLoadingMsg();
                JsonData resultJson = JsonMapper.ToObject(resuldate);
                int resultcode = int.Parse(resultJson["code"].ToString());
           
                if (resultcode == 0)
                {
                    RecordArray recordresult = new RecordArray();
                    recordresult.RecordList = WebService.ServiceBase.JsonToListObject<RecordItem>(resultJson["data"]);
                    ShowRecordLogs(recordresult);
                }
                else
                {
                    CshapTolLua.ShowLblMsgText(resultJson["msg"].ToString());
                }
            }, (errostr) =>
                {
                   CshapTolLua.HildLoadingMsg();
                   CshapTolLua.ShowLblMsgText("加载游戏记录失败!");
                }, false);
            // Cleared right after sending rather than in the callback, so a failed request is not
            // repeated by the next Show.
            IsRefresh = false;
        }

        /// <summary>
        /// Fills rows in order. For record i it reuses RecordObjList[i], or clones the row template
        /// under the grid when the pool holds only i entries.
        /// </summary>
        void ShowRecordLogs(RecordArray recordresult)
        {
            if (recordresult.RecordList != null)
            {
                for (int i = 0; i < recordresult.RecordList.Count; i++)
                {
                    RecordTable table = null;
                    if (RecordObjList.Count < i + 1)
                    {
                        table = new RecordTable();
                        table.gameObject = GameObject.Instantiate(ItemObjs);
                        table.gameObject.transform.parent = GridPrent.transform;
                        table.gameObject.transform.localPosition = Vector3.zero;
                        table.gameObject.transform.localScale = Vector3.one;
                        table.Label_GameName = table.gameObject.transform.FindChild("Label_GameName").GetComponent<UILabel>();
                        table.Label_GameIcon = table.gameObject.transform.FindChild("Label_GameIcon").GetComponent<UILabel>();
                        table.Label_State = table.gameObject.transform.FindChild("Label_State").GetComponent<UILabel>();
                        table.Label_AllDown = table.gameObject.transform.FindChild("Label_AllDown").GetComponent<UILabel>();
                        table.Label_AllWin = table.gameObject.transform.FindChild("Label_AllWin").GetComponent<UILabel>();
                        table.Label_Win = table.gameObject.transform.FindChild("Label_Win").GetComponent<UILabel>();
                        table.Label_Lose = table.gameObject.transform.FindChild("Label_Lose").GetComponent<UILabel>();
                        table.Label_Coin = table.gameObject.transform.FindChild("Label_Coin").GetComponent<UILabel>();
                        table.Label_Date = table.gameObject.transform.FindChild("Label_Date").GetComponent<UILabel>();
                        table.BtnDetail = table.gameObject.transform.FindChild("BtnDetail").gameObject;
                        // Every row's button shares this handler; OnShowDetail tells the rows
                        // apart by comparing the clicked object.
                        UIEventListener.Get(table.BtnDetail).onClick = OnShowDetail;
                       
                        RecordObjList.Add(table);
                    }
                    else
                    {
                        table = RecordObjList[i];
                    }
                    string Description = recordresult.RecordList[i].Description;
                    // Description holds the JSON for GameDetailData; newlines are stripped before
                    // it is parsed.
                    string jsonstr = Description.Replace("\n", string.Empty);
                    table.DetailDate = WebService.ServiceBase.JsonToObject<GameDetailData>(jsonstr);

                    table.Label_GameName.text = recordresult.RecordList[i].RoomName;
                    table.Label_GameIcon.text = table.DetailDate.Prize;
                    table.Label_State.text = table.DetailDate.Type;
                    table.Label_AllDown.text = GameBase.ParseValue(table.DetailDate.Note,true);
                    table.Label_Date.text = table.DetailDate.Time;
                    table.Label_AllWin.text = GameBase.ParseValue(table.DetailDate.Win, true);
                    // Zero counts as a win. A Real of 0 goes on the win label, while a Real of
                    // -500 goes on the lose label and the win label is hidden.
                    if (table.DetailDate.Real >= 0)
                    {
                        table.Label_Win.text = GameBase.ParseValue(table.DetailDate.Real, true);
                        table.Label_Win.gameObject.SetActive(true);
                        table.Label_Lose.gameObject.SetActive(false);
                    }
                    else {
                        table.Label_Lose.text = GameBase.ParseValue(table.DetailDate.Real, true);
                        table.Label_Win.gameObject.SetActive(false);
                        table.Label_Lose.gameObject.SetActive(true);
                    }
                    table.Label_Coin.text = GameBase.ParseValue(table.DetailDate.Money, true);
                    table.gameObject.SetActive(true);

                }
                // Asks the grid to lay out its rows again after rows are added or shown.
                GridPrent.repositionNow = true;
            }
        }

        void OnShowDetail(GameObject go)
        {
                // Linear search over the rows; the first row whose button is the clicked object
                // sends its detail, and the loop stops.
                for (int i = 0; i < RecordObjList.Count; i++)
                {
                    if (RecordObjList[i].BtnDetail == go)
                    {
                        GameUIDetail.Instance.Show(RecordObjList[i].DetailDate);
                        break;
                    }
                }
        }

        #region 
        /// <summary>
        /// One entry of the service's data array; only RoomName and Description are read here.
        /// </summary>
        public class RecordItem {
            public int ID;
            public string DeskMarker;
            public string RoomName;
            public long AllBet;
            public long ValidBet;
            public long ChangeGb;
            public string Description;
            public string EndDate;
        }
        public class RecordArray {
            public List<RecordItem> RecordList { get; set; }
        }
        #endregion
    }
}
