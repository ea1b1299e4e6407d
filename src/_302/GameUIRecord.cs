/*
 * NGUI components for game 302. GameUIRecord requests the player's record log from the web
 * service, parses each record's Description JSON into GameDetailData and fills pooled rows; its
 * detail buttons open GameUIManager's detail view. GameUIWinPool lists pool winners newest first.
 * UIBetIterm sends repeated bets while pressed. UICycle flashes a coloured ring using UITower
 * textures. UIGameRecord rebuilds a capped strip of recent results from UILDIterm rows.
 */
namespace _302
{
	using System.Collections;
	using System.Collections.Generic;
	using UnityEngine;
	using LitJson;
	using WebService;
	using Common;


	/// <summary>
	/// Built from a record's Description string. The row display reads Prize, Type, Note, Time,
	/// Win, Real and Money from it, and the whole object is handed to the detail view.
	/// </summary>
	public class GameDetailData
	{
		public DetailItem[] Data;
		
		public  string Date;
		
		public  int Id;
		
		public  int Kind;
		
		public  int Level;
		
		public  long Money;
		
		public  string Name;
		
		public  long Note;
		
		public  string Prize;
		
		public  long Real;
		
		public  string Time;
		
		public  string Type;
		
		public  long Win;
	}

	public class DetailItem
	{
		public int Index;

		public  long Note;

		public  int Point;
		
		public bool Win;
	}

	/// <summary>
	/// Awake must find the fixed child paths under UI_Group, otherwise it throws while caching the
	/// close button, grid and row template.
	/// </summary>
	public class GameUIRecord : MonoBehaviour
	{
		private UIButton BtnClose;
		private UIGrid GridPrent;
		private GameObject ItemObjs;

		/// <summary>
		/// Show only calls the service while this is true. GetRecordLogs clears it as soon as the
		/// request is issued, so later Shows reuse the rows already built, whatever the outcome of
		/// that request.
		/// </summary>
		[HideInInspector]
		public bool IsRefresh = true;

		/// <summary>
		/// Row pool indexed by record position. Row i is reused for record i on every refresh and
		/// is created only the first time that many records arrive.
		/// </summary>
		private List<RecordTable> RecordObjList = new List<RecordTable>();

		public class RecordItem
		{
			public int ID;

			public string DeskMarker;

			public string RoomName;

			public long AllBet;
			
			public long ValidBet;

			public long ChangeGb;
			
			public string Description;
			
			public string EndDate;
		}

		public class RecordArray
		{
			public List<RecordItem> RecordList { get; set; }
		}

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
			BtnClose = this.transform.FindChild("UI_Group/BtnClose").GetComponent<UIButton>();
			BtnClose.onClick.Add(new EventDelegate(this.OnBtnClose));
			GridPrent = this.transform.FindChild("UI_Group/Record_ScrollView/Grid").GetComponent<UIGrid>();
			ItemObjs = this.transform.FindChild("UI_Group/Record_Item").gameObject;
			IsRefresh = true;
		}

		void OnBtnClose()
		{
			gameObject.SetActive(false);
		}

		public void Show()
		{
			this.gameObject.SetActive(true);
			if (IsRefresh)
			{
				GetRecordLogs();
			}
		}

		/// <summary>
		/// The request carries the agent, user and fixed game id 302. Both callbacks hide the
		/// loading message. On success a code of 0 means the data array is converted to RecordItems
		/// and displayed; any other code shows the server's msg text.
		/// </summary>
		void GetRecordLogs()
		{
			string Url = "/GameService/User/GameRecordLogs.ws";
			SortedDictionary<string, string> param = new SortedDictionary<string, string>();
			param.Add("agentId", LuaInter.agentId.ToString());
			param.Add("userId", CommonBase.MyUserInfo.uiUserID.ToString());
			param.Add("gameId", "302");
			// The parameter overload returns the complete request URL, which the callback overload
			// below then requests.
			Url = ServiceBase.RequestService(Url, param, true);
			CshapTolLua.ShowLoadingMsg("加载游戏记录");
			ServiceBase.RequestService<RecordArray>(Url, (resuldate) =>
			{
				CshapTolLua.HildLoadingMsg();
				JsonData rootobj = JsonMapper.ToObject(resuldate);

				int status = int.Parse(rootobj["code"].ToString());
				if (status == 0)
				{
					RecordArray recordata = new RecordArray();
					recordata.RecordList  = ServiceBase.JsonToListObject<RecordItem>(rootobj["data"]);
						ShowRecordLogs(recordata);
				}
				else
				{
					CshapTolLua.ShowLblMsgText(rootobj["msg"].ToString());
				}
			}, (errostr) =>
			{
				CshapTolLua.HildLoadingMsg();
				CshapTolLua.ShowLblMsgText("加载游戏记录失败!");
			}, false);
			IsRefresh = false;
		}

		void ShowRecordLogs(RecordArray recordresult)
		{
			if (recordresult.RecordList != null)
			{
				for (int i = 0; i < recordresult.RecordList.Count; i++)
				{
					RecordTable iterm;
					// The pool is short by exactly one when i equals its count, so a new row is
					// cloned from the template, parented under the grid, reset in position and
					// scale, and its labels are cached once.
					if (RecordObjList.Count < i + 1)
					{
						iterm = new RecordTable();
						iterm.gameObject = Instantiate(ItemObjs);
						iterm.gameObject.transform.parent = GridPrent.transform;
						iterm.gameObject.transform.localPosition = Vector3.zero;
						iterm.gameObject.transform.localScale = Vector3.one;
						iterm.Label_GameName = iterm.gameObject.transform.FindChild("Label_GameName").GetComponent<UILabel>();
						iterm.Label_GameIcon = iterm.gameObject.transform.FindChild("Label_GameIcon").GetComponent<UILabel>();
						iterm.Label_State = iterm.gameObject.transform.FindChild("Label_State").GetComponent<UILabel>();
						iterm.Label_AllDown = iterm.gameObject.transform.FindChild("Label_AllDown").GetComponent<UILabel>();
						iterm.Label_AllWin = iterm.gameObject.transform.FindChild("Label_AllWin").GetComponent<UILabel>();
						iterm.Label_Win = iterm.gameObject.transform.FindChild("Label_Win").GetComponent<UILabel>();
						iterm.Label_Lose = iterm.gameObject.transform.FindChild("Label_Lose").GetComponent<UILabel>();
						iterm.Label_Coin = iterm.gameObject.transform.FindChild("Label_Coin").GetComponent<UILabel>();
						iterm.Label_Date = iterm.gameObject.transform.FindChild("Label_Date").GetComponent<UILabel>();
						iterm.BtnDetail = iterm.gameObject.transform.FindChild("BtnDetail").gameObject;
						UIEventListener.Get(iterm.BtnDetail).onClick = OnShowDetail;
						RecordObjList.Add(iterm);
					}
					else
					{
						iterm = RecordObjList[i];
					}
					// Newlines are removed from Description before it is parsed as JSON into the
					// row's detail object.
					string strDes = recordresult.RecordList[i].Description.Replace("\n", string.Empty);
					iterm.DetailDate = ServiceBase.JsonToObject<GameDetailData>(strDes);
					
					iterm.Label_GameName.text = recordresult.RecordList[i].RoomName;
					iterm.Label_GameIcon.text = iterm.DetailDate.Prize ;
					iterm.Label_State.text = iterm.DetailDate.Type;
					iterm.Label_AllDown.text = GameBase.ParseValue(iterm.DetailDate.Note, false);
					iterm.Label_Date.text = iterm.DetailDate.Time;
					iterm.Label_AllWin.text = GameBase.ParseValue(iterm.DetailDate.Win, false);
					// A Real of zero counts as a win. Only one of the two labels is visible at a
					// time, chosen by sign.
					if (iterm.DetailDate.Real >= 0)
					{
						iterm.Label_Win.text = GameBase.ParseValue(iterm.DetailDate.Real, false);
						iterm.Label_Win.gameObject.SetActive(true);
						iterm.Label_Lose.gameObject.SetActive(false);
					}
					else
					{
						iterm.Label_Lose.text = GameBase.ParseValue(iterm.DetailDate.Real, false);
						iterm.Label_Win.gameObject.SetActive(false);
						iterm.Label_Lose.gameObject.SetActive(true);
					}
					iterm.Label_Coin.text = GameBase.ParseValue(iterm.DetailDate.Money, false);
					iterm.gameObject.SetActive(true);
				}
				// Asks the grid to lay out the rows once, after all of them have been filled.
				GridPrent.repositionNow = true;
			}
		}

		/// <summary>
		/// All detail buttons share this handler, so the clicked button is matched against each
		/// row's BtnDetail to find which record's details to open.
		/// </summary>
		private  void OnShowDetail(GameObject go)
		{
			for (int i = 0; i < this.RecordObjList.Count; i++)
			{
				if (this.RecordObjList[i].BtnDetail == go)
				{
					GameUIManager.Instance.ShowGameDetail(this.RecordObjList[i].DetailDate);
					return;
				}
			}
		}
	}

	/// <summary>
	/// Shows the pool-winner list. UpdateUI replaces the data and redraws, while ShowUi and HideUi
	/// play the JiangChi_Show and JiangChi_Hide clips when the Animation has them.
	/// </summary>
	public class GameUIWinPool : MonoBehaviour
	{
		List<UIPrizeItem> listIterm = new List<UIPrizeItem>();
		List<PoolPrizeInfo> listData = new List<PoolPrizeInfo>();
		
		Animation Anim;
		GameObject ItemParent;
		GameObject Obj_Iterm;
		Vector3 mViewPos;
	
		void Awake()
		{
			this.Anim = gameObject.GetComponent<Animation>();
			this.ItemParent = UICommonHelp.FindChildByName(gameObject, "UI_Group/Grid").gameObject;
			this.Obj_Iterm = UICommonHelp.FindChildByName(gameObject, "UI_Group/Player_Item").gameObject;
		}

		/// <summary>
		/// nLen is the last data index. With fewer than six entries, all pooled rows are hidden
		/// first and only the needed ones are reactivated. The loop walks the data backwards, so
		/// slot 0 gets the last entry. With 3 entries, nLen = 2: slot 0 gets listData[2], slot 1
		/// gets listData[1], slot 2 gets listData[0]. An empty list gives nLen = -1, which hides
		/// every row and draws nothing.
		/// </summary>
		public void UpdateRecord()
		{
			int nLen = listData.Count - 1;
			if (nLen < 5)
			{
				for (int i = 0; i < listIterm.Count; i++)
				{
					listIterm[i].gameObject.SetActive(false);
				}
			}

			for (int i = nLen; i >= 0; --i)
			{
				UIPrizeItem iterm = GetItermObj(nLen - i);
				iterm.SetInfo(listData[i]);
			}
		}

		/// <summary>
		/// Reuses and reactivates the pooled row at nIndex. Otherwise it clones Obj_Iterm under the
		/// grid, repositions the grid and adds a UIPrizeItem, whose Awake caches its labels.
		/// </summary>
		UIPrizeItem GetItermObj(int nIndex)
		{
			if (nIndex < listIterm.Count)
			{
				listIterm[nIndex].gameObject.SetActive(true);
				listIterm[nIndex].gameObject.name = "iterm" + nIndex;
				return listIterm[nIndex];
			}
			GameObject itermObj = GameObject.Instantiate(Obj_Iterm) as GameObject;
			itermObj.name = "iterm" + nIndex;
			itermObj.SetActive(true);
			itermObj.transform.parent = ItemParent.transform;
			itermObj.transform.position = Vector3.zero;
			itermObj.transform.localScale = Vector3.one;
			ItemParent.GetComponent<UIGrid>().Reposition();
		
			UIPrizeItem component = itermObj.AddComponent<UIPrizeItem>();
			listIterm.Add(component);

			return component;
		}

		public void ShowUi()
		{
			if (this.Anim)
			{
				AnimationClip ac = this.Anim.GetClip("JiangChi_Show");
				if (ac)
				{
					this.Anim.enabled = true;	
					this.Anim.Play("JiangChi_Show");
				}
			}
		}

		public void UpdateUI(List<PoolPrizeInfo> ListInfo)
		{
			listData.Clear();
			listData.AddRange(ListInfo);
			UpdateRecord();
		}

		/// <summary>
		/// An inactive object is left alone. The hide clip plays and the object is deactivated
		/// after the clip's length. Without the clip, the wait is zero seconds. StopAllCoroutines
		/// drops any earlier pending hide so that only the latest one runs.
		/// </summary>
		public void HideUi()
		{
			if (!gameObject.activeSelf)
				return;

			float showTime = 0;
			if (this.Anim)
			{
				AnimationClip ac = this.Anim.GetClip("JiangChi_Hide");
				if (ac)
				{
					this.Anim.enabled = true;
					this.Anim.Play("JiangChi_Hide");
					showTime = ac.length;
				}
			}
			
			StopAllCoroutines();
			StartCoroutine(yieldHide(showTime));
		}

		IEnumerator yieldHide(float time)
		{
			yield return new WaitForSeconds(time);
			gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// A bet button that bets once on release and, while held and enabled, bets again every
	/// mPressTime seconds. Holding it for 0.5 s gives bets near 0.22 s and 0.44 s plus one on
	/// release, three in all. Init must supply the area index.
	/// </summary>
	public class UIBetIterm : MonoBehaviour
	{	
		public UILabel LbBase;
		public UILabel LbBet;
		public UILabel LbAllBet;
		public UILabel LbGaiLv;
		int mIndex = 0;
		
		bool mPress;
		float mPressTime = 0.22f;
		float mCurTime = 0.0f;

		bool isCanbet = false;

		/// <summary>
		/// Passed unchanged to OnUserBet with every bet.
		/// </summary>
		int mFlag = 1;

		public string mBase
		{
			set
			{
				if (null != LbBase)
				{
					LbBase.text = value;
				}
			}
		}

		public long mBet
		{
			set
			{
				if (null != LbBet)
				{
					LbBet.text = GameBase.ParseValue(value, false);
				}
			}
		}
		public long mTatolBet
		{
			set
			{
				if (null != LbAllBet)
				{
					LbAllBet.text = GameBase.ParseValue(value, false);
				}
			}
		}

		public int mGL
		{
			set
			{
				if (null != LbGaiLv)
				{
					LbGaiLv.text = value.ToString() + "%";
				}
			}
		}

		public bool mFlash
		{
			set
			{
			}
		}
		
		/// <summary>
		/// The setter requires a UIButton on the same GameObject. Update reads the getter to decide
		/// whether a held press repeats.
		/// </summary>
		public bool mEnable
		{
			get
			{
				return isCanbet;
			}
			set
			{
				gameObject.GetComponent<UIButton>().isEnabled = value;
				isCanbet = value;
			}
		}

		/// <summary>
		/// LbBase, LbBet and LbAllBet must exist because they are written straight away. LbGaiLv is
		/// optional, and the setters null-check every label.
		/// </summary>
		void Start ()
		{
			LbBase = UICommonHelp.FindChildByName<UILabel>(gameObject, "LbBase", false);
			LbBase.text = "0";
			LbBet = UICommonHelp.FindChildByName<UILabel>(gameObject, "LbBet", false);
			LbBet.text = "0";
			LbAllBet = UICommonHelp.FindChildByName<UILabel>(gameObject, "LbAllBet", false);
			LbAllBet.text = "0";
			LbGaiLv = UICommonHelp.FindChildByName<UILabel>(gameObject, "LbGaiLv", false);
			if (LbGaiLv != null) {
				LbGaiLv.text = "0%";
			}
		}

		void Update()
		{
			if (mEnable)
			{
				if (mPress)
				{
					mCurTime += Time.deltaTime;
					if (mPressTime <= mCurTime)
					{
						GameUIManager.Instance.OnUserBet(mIndex, mFlag);
						mCurTime = 0;
					}
				}
			}
		}

		public void Init(int nIndex)
		{
			mIndex = nIndex;
		}

		/// <summary>
		/// Called by NGUI on press and release. Both edges reset the timer so a new hold waits a
		/// full interval. A release always sends one bet and does not check mEnable.
		/// </summary>
		void OnPress(bool bPress)
		{
			mPress = bPress;
			if (mPress)
			{
				mCurTime = 0.0f;
			}
			else
			{
				mCurTime = 0.0f;
				GameUIManager.Instance.OnUserBet(mIndex, mFlag);
			}
		}
	}

	/// <summary>
	/// Init must run before ShowColor, because ShowColor uses the renderer, the parent UITower's
	/// textures and the rotation tween without checks.
	/// </summary>
	public class UICycle : MonoBehaviour
	{
		[HideInInspector]
		public MeshRenderer mLightRender;

		[HideInInspector]
		public UITower mTower;
		
		[HideInInspector]
		public TweenRotation mRota;
		
		int mCurCount = 0;
		float mDuration = 0.2f;
		int mFalshCount = 4;

		public void Init()
		{
			if (null == mLightRender)
			{
				mLightRender = gameObject.GetComponent<MeshRenderer>();
			}

			if (null == mTower)
			{
				mTower = NGUITools.FindInParents<UITower>(gameObject);
			}

			// Without an existing tween, a looping TweenRotation from the current rotation to 360°
			// on z over one second is added.
			if (null == mRota)
			{
				mRota = gameObject.GetComponent<TweenRotation>();
				if (null == mRota)
				{
					mRota = gameObject.AddComponent<TweenRotation>();
					mRota.style = UITweener.Style.Loop;
					mRota.to = new Vector3(0, 0, 360);
					mRota.duration = 1.0f;
					mRota.enabled = true;
				}
			}
		}

		/// <summary>
		/// Restarts the spin, shows the tower texture at nIndex and starts the blink chain after
		/// mDuration.
		/// </summary>
		public void ShowColor(int nIndex)
		{
			mRota.enabled = true;
			mRota.ResetToBeginning();
			mCurCount = 0;
			mLightRender.material.mainTexture = mTower.mTexture[nIndex];
			gameObject.SetActive(true);
			Invoke("Flash", mDuration);
		}

		/// <summary>
		/// The object is visible on even counts. Once the count passes mFalshCount the chain stops
		/// with the object shown. With 4: counts 1 and 3 hide it, 2 and 4 show it, and 5 ends the
		/// chain visible.
		/// </summary>
		public void Flash()
		{
			++mCurCount;
			gameObject.SetActive(mCurCount % 2 == 0);
			if (mFalshCount < mCurCount)
			{
				mCurCount = 0;
				gameObject.SetActive(true);
				CancelInvoke("Flash");
				return;
			}
			Invoke("Flash", mDuration);
		}

		public void Hide()
		{
			CancelInvoke("Flash");
			mCurCount = 0;
			gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Shows up to 30 recent results as rows cloned from Up/Item into a grid. Each update destroys
	/// every row and rebuilds them from listLDData. The up and down buttons only log a warning.
	/// </summary>
	public class UIGameRecord : MonoBehaviour
    {
		bool IsOnClick = false;
		UIButton BtnUp;
        UIButton BtnDown;
        UIGrid _grid;

		Transform GoPos;
		Transform GoIterm;
		
		Vector3 mViewPos;
		float mDistane = 0;
		
		protected UIPanel Pnl;
		
		int mShowNum = 0;

		List<UILDIterm> listLDIterm = new List<UILDIterm>();
		List<RecordIterm> listLDData = new List<RecordIterm>();
		private bool isViewPos = true;

		/// <summary>
		/// The grid stays disabled until the first row is added. GoPos is dereferenced for mViewPos
		/// even though it was null-checked just above.
		/// </summary>
		void Start ()
		{
			BtnUp = UICommonHelp.FindChildByName<UIButton>(gameObject, "Up/BtnUp");
			EventDelegate.Set(BtnUp.onClick, OnBtnLeftBtnPress);
			BtnDown = UICommonHelp.FindChildByName<UIButton>(gameObject, "Up/BtnDown");
			EventDelegate.Set(BtnDown.onClick, OnBtnRightBtnPress);
			GoPos = UICommonHelp.FindChildByName(gameObject, "Up/Scroll View");
			if (GoPos != null)
			{
				Pnl = GoPos.GetComponent<UIPanel>();
			}
			GoIterm = UICommonHelp.FindChildByName(gameObject, "Up/Item");
			_grid = UICommonHelp.FindChildByName<UIGrid>(gameObject, "Up/Scroll View/Grid");
			if (_grid != null)
			{
				_grid.enabled = false;
			}
			mViewPos = GoPos.localPosition;
		}
		
		public void Init(List<RecordIterm> listLD)
		{
			listLDData.Clear();
			if (listLD != null)
			{
				listLDData.AddRange(listLD);
			}

			// Trimming from the front runs while there are 30 or more entries, so Init keeps at
			// most the newest 29. Passing 40 entries leaves the last 29.
			while (30 <= listLDData.Count)
			{
				listLDData.RemoveAt(0);
			}
			UpdateRecord();
		}
		
		/// <summary>
		/// The name is the zero-padded index, so index 7 becomes "07". Row i is placed at i ×
		/// cellHeight before the grid repositions. The template must carry UILDIterm for the
		/// returned value to be usable.
		/// </summary>
		UILDIterm GetLDItermObj(int nIndex)
		{
			GameObject itermObj = GameObject.Instantiate(GoIterm.gameObject) as GameObject;
			itermObj.name = string.Format("{0:D2}", nIndex);
			itermObj.transform.parent = _grid.transform;
			Vector3 vPos = Vector3.zero;
			vPos.y = nIndex * _grid.cellHeight;
			itermObj.transform.localPosition = vPos;
			itermObj.transform.localScale = Vector3.one;
			
			Quaternion curQua = itermObj.transform.localRotation;
			curQua.z = 180;
			itermObj.transform.localRotation = curQua;
			_grid.enabled = true;
			_grid.repositionNow = true;
			
			UILDIterm component = itermObj.GetComponent<UILDIterm>();
			listLDIterm.Add(component);
			return component;
		}

		/// <summary>
		/// Trims to at most 29 before appending, so the list holds at most 30.
		/// </summary>
		public void InsertRecordIterm(RecordIterm iterm)
		{
			while (30 <= listLDData.Count)
			{
				listLDData.RemoveAt(0);
			}
			listLDData.Add(iterm);
			UpdateRecord();
		}

		public void UpdateRecord()
		{
			ClearLDIterm();
			
			for (int i = 0; i < listLDData.Count; i++)
			{
				UILDIterm iterm = GetLDItermObj(i);
				if (iterm)
				{
					iterm.InitItem();
					// Only the last (newest) entry gets the highlight effect.
					iterm.Init(listLDData[i], (i == (listLDData.Count - 1)));
				}
			}
		}

		void OnBtnLeftBtnPress()
		{
			LogUtility.LogWarning(false, "暂停优化。。。");
		}

		void OnBtnRightBtnPress()
		{
			LogUtility.LogWarning(false, "暂停优化。。。");
		}

		/// <summary>
		/// Rows are destroyed in reverse, with already-destroyed entries skipped. The list is then
		/// emptied and the scroll panel reset.
		/// </summary>
		public void ClearLDIterm()
		{
			for (int i = listLDIterm.Count - 1; i >= 0; --i)
			{
				UILDIterm iterm = listLDIterm[i];
				if (iterm != null)
				{
					UICommonHelp.DestroyGo(iterm.gameObject);
				}
			}
			listLDIterm.Clear();
			UICommonHelp.ResetPanelPosition(Pnl);
		}

	}

	/// <summary>
	/// One result row. InitItem must run before Init to cache the sprites; UpdateRecord calls them
	/// in that order.
	/// </summary>
	public class UILDIterm : MonoBehaviour
	{
		UISprite IconAnimal;
		UISprite IconColor;
		UISprite IconZXH;
		UISprite IconBig;
		GameObject GoEffect;


		string[] strAnimal = {"Lion", "Panda", "Monkey", "Rabit"};
		string[] strColor = {"RedBox", "GreenBox", "YellowBox"};
		string[] strXHX = {"zhuang", "he", "xian"};
		Transform mTranform;

		float mMoveSpeed = 0.01f;
		Vector3 mMovePos;
		
		protected bool IsInit = false;

		public void InitItem()
		{
			if (!IsInit)
			{
				IsInit = true;
			}
			
			mTranform = this.transform;
			mMovePos = Vector3.zero;

			IconAnimal = UICommonHelp.FindChildByName<UISprite>(gameObject, "IconAnimal");
			IconColor = UICommonHelp.FindChildByName<UISprite>(gameObject, "IconColor");
			IconZXH = UICommonHelp.FindChildByName<UISprite>(gameObject, "IconZXH");
			IconBig = UICommonHelp.FindChildByName<UISprite>(gameObject, "IconBig");
			GoEffect = UICommonHelp.FindChildByName(gameObject, "GoEffect").gameObject;
		}

		/// <summary>
		/// animaltype must be 0–3, and colortype and bettype 0–2, since they index the name arrays
		/// directly. The big icon shows for any positive special. Values 1–3 pick its sprite, and
		/// any other positive value keeps the previous sprite name.
		/// </summary>
		public void Init(RecordIterm iterm, bool bFirst)
		{
			IconAnimal.spriteName = "UI_Game_JS_" +strAnimal[iterm.animaltype];
			IconColor.spriteName = "UI_Game_JS_" + strColor[iterm.colortype];
			IconZXH.spriteName = "txt_yazhu_" + strXHX[iterm.bettype];
			GoEffect.SetActive(bFirst);
			IconBig.gameObject.SetActive(0 < iterm.special);
			if (iterm.special == 1)
			{
				IconBig.spriteName = "txt_game_chunyu";
			}
			else if (iterm.special == 2)
			{
				IconBig.spriteName = "txt_game_dasanyuan";
			}
			else if (iterm.special == 3)
			{
				IconBig.spriteName = "txt_game_dasixi";
			}
		}

		public void UpdateObjPos(float fMoveLen)
		{
			mMovePos = mTranform.position;
			mMovePos.x += fMoveLen;
			
		}
		
		public void UpdateObjPos(Vector3 vPos)
		{
			mMovePos = vPos;
		}

	}
}
