/*
 * Shows the team's match history. OnTweenInComplete sends a cache request through _loginNet, and
 * ResponseOtherTeamHistory fills the header table from the first returned entry. Sort then filters
 * the rows by game type and pads them with nulls to at least twelve. Finally it hands the list to
 * the nested EfficientAdapter, which binds each entry to a recycled list view. Update keeps
 * _goGroup moving with the list's scroll object. The progress indicator shown in Request is hidden
 * again by the response handler or by the adapter's Complete.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using Defines;

public class SResultInfo : GameScene
{
	/// <summary>
	/// Request codes this scene understands. Any other code only toggles the progress indicator.
	/// </summary>
	private enum E_REQUEST_TYPE
	{
		E_REQUEST_OTHERTEAMHISTORY = 1,
	}
	
	/// <summary>
	/// Static handle used by the nested adapter's Complete to call back into the scene.
	/// </summary>
	public static SResultInfo _this;

    #region public field
    public T3DynamicFont _dfontTeamName;
    public exSprite _sprEmblem;    
    public T3DynamicFont _dfontKeyBWin;
    public T3DynamicFont _dfontKeyBDraw;
    public T3DynamicFont _dfontKeyBLose;
    public T3DynamicFont _dfontKeyBGF;
    public T3DynamicFont _dfontKeyBGA;
    public T3DynamicFont _dfontKeyBGD;
    public T3DynamicFont _dfontKeyBPTS;
    public T3DynamicFont _dfontTSeason;
    public T3DynamicFont _dfontTLeague;
    public T3DynamicFont _dfontTDate;
    public T3DynamicFont _dfontBWin;
    public T3DynamicFont _dfontBDraw;
    public T3DynamicFont _dfontBLose;
    public T3DynamicFont _dfontBGF;
    public T3DynamicFont _dfontBGA;
    public T3DynamicFont _dfontBGD;
    public T3DynamicFont _dfontBPTS;    
    public RegularRank _scrRegularRank;
    public T3DynamicFont _dfontLeague;
    public List<T3DynamicFont> _listListBarFont;
    public T3DynamicFont _dfontRank; // 리그순위 영문
    public T3DynamicFont _dfontRankFont; // 리그순위 영문 폰트

    #region Group
    public GameObject _goGroup;
    #endregion
    #endregion

    #region private field
    private GameObject _goScroll;

    #region List
    public T3ListViewShuttleVertical _listView;
    private EfficientAdapter _adapter;
    #endregion
    #region Data
    private List<STTeamHistory> _listOtherTeamHistory;
    private List<STTeamHistory> _listOtherTeamHistoryTemp;
    #endregion
    #endregion

    public static void DeDestroy()
    {
        _this = null;
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
    }

    public override void Awake()
    {
        base.Awake();
		_this = this;

        // Assigns game-text IDs to the header labels. _listListBarFont must hold at least ten
        // fonts, or the index lookups below throw.
        AMiscGame.SetGameText(_dfontKeyBWin, 505);
        AMiscGame.SetGameText(_dfontKeyBDraw, 506);
        AMiscGame.SetGameText(_dfontKeyBLose, 507);
        AMiscGame.SetGameText(_dfontKeyBGF, 522);
        AMiscGame.SetGameText(_dfontKeyBGA, 523);
        AMiscGame.SetGameText(_dfontKeyBGD, 524);
        AMiscGame.SetGameText(_dfontKeyBPTS, 525);

        AMiscGame.SetGameText(_dfontRank, 520);
        AMiscGame.SetGameText(_dfontRankFont, 607);

        AMiscGame.SetGameText(_listListBarFont[0], 549);
        AMiscGame.SetGameText(_listListBarFont[1], 550);
        AMiscGame.SetGameText(_listListBarFont[2], 590);

        AMiscGame.SetGameText(_listListBarFont[3], 505);
        AMiscGame.SetGameText(_listListBarFont[4], 506);
        AMiscGame.SetGameText(_listListBarFont[5], 507);
        AMiscGame.SetGameText(_listListBarFont[6], 522);
        AMiscGame.SetGameText(_listListBarFont[7], 523);
        AMiscGame.SetGameText(_listListBarFont[8], 524);
        AMiscGame.SetGameText(_listListBarFont[9], 525);
	}

    public override void Start()
    {
        base.Start();

        SRoot._this.SetBG("bg_green");

        // The adapter and both lists are created here, so Sort and ResponseOtherTeamHistory depend
        // on Start having run first.
        _adapter = new EfficientAdapter();
        _listView.SetAdapter(_adapter);

        _listOtherTeamHistory = new List<STTeamHistory>();
        _listOtherTeamHistoryTemp = new List<STTeamHistory>();
    }

    public override void TweenOut(GameObject goParent, bool bDestroy = true)
    {
        base.TweenOut(goParent, bDestroy);

        // Restores the login background that Start replaced with bg_green.
        SRoot._this.SetBG("bg_login");
    }

    public override void OnTweenInComplete(bool bChild)
    {
        base.OnTweenInComplete(bChild);

        // Only the child tween completion triggers the history request, so the data is fetched
        // once the panel is in place.
        if (bChild == false)
        {
            return;
        }

        // The arguments are boxed ints, which Request unboxes with (int) casts. They must stay
        // int-typed or the casts throw.
        Request((int)E_REQUEST_TYPE.E_REQUEST_OTHERTEAMHISTORY, SharedData.iUserNumber, SharedData.iTeamID);
    }

    public override void Update()
    {
        if (null != _goScroll)
        {
            // Clamps the scroll's y to the range -228 to -15 and shifts it by 228, so the group
            // moves from 0 to 213. For example, a scroll y of -100 puts the group at 128, and -300
            // clamps to -228, giving 0.
            float fPos = _goScroll.transform.localPosition.y;

            if (-228.0f > fPos)
            {
                fPos = -228.0f;
            }

            if (-15.0f < fPos)
            {
                fPos = -15.0f;
            }

            fPos += 228.0f;

            _goGroup.transform.localPosition = new Vector3(_goGroup.transform.localPosition.x, fPos, _goGroup.transform.localPosition.z);
        }
        else
        {
            // On the first frame the scroll object is found by its hierarchy path and both it and
            // the group are reset to the top position. That path must exist when this scene
            // updates.
            _goScroll = GameObject.Find("SResultInfo/Group/List/Scroll");
            _goScroll.transform.localPosition = new Vector3(_goScroll.transform.localPosition.x, -228.0f, _goScroll.transform.localPosition.z);

            _goGroup.transform.localPosition = new Vector3(_goGroup.transform.localPosition.x, 0.0f, _goGroup.transform.localPosition.z);
        }
    }

    public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
    {
    }

    public override void Request(int iRequestState, params object[] aParam)
    {
        // The switch below reads the inherited _iRequestState field rather than the iRequestState
        // argument.
        base.Request(iRequestState, aParam);

        // When the socket is down the method returns before showing progress, so no response will
        // arrive to hide it.
        if (false == _loginNet._socket.IsConnected())
        {
            return;
        }

        AMisc.Progress(true, true);
        _loginNet.SetScene(this);

        switch (_iRequestState)
        {
            case (int)E_REQUEST_TYPE.E_REQUEST_OTHERTEAMHISTORY:
                // Progress stays visible until ResponseOtherTeamHistory or the adapter's Complete
                // hides it.
                _loginNet._kProxyCache.RequestOtherTeamHistory(E_SERVICE.CACHE, (int)aParam[0], (int)aParam[1]);
                break;

            default:
                AMisc.Progress(false, true);
                break;
        }
    }

    public void ResponseOtherTeamHistory(List<STTeamHistory> listOtherTeamHistory)
    {
        // The team name and emblem come from SharedData, not from the response.
        AMisc.SetTextDynamic(_dfontTeamName, string.Format(StringData.GetStringFromGameText(T3Lua.GetString("SRESULTINFO", 1)), SharedData.strTeamName));
        AMisc.SetImageByWeb(_sprEmblem.gameObject, SharedData.strEmblem, "emblem");

        // 리스트 설정
        _listOtherTeamHistory = listOtherTeamHistory;

        // An empty response leaves the header table untouched but still builds a list of twelve
        // blank rows through Sort.
        int iSize = listOtherTeamHistory.Count();

        if (0 < iSize)
        {
            #region Table
            STTeamHistory stTeamHistory = listOtherTeamHistory[0];

            // Takes the last two digits of the year, so year 2016 and week 3 show "16-3 SEASON".
            // Substring(2, 2) needs a year with at least four digits.
            AMisc.SetTextDynamic(_dfontTSeason, string.Format("{0}-{1} SEASON", stTeamHistory.sSeasonYear.ToString().Substring(2, 2), stTeamHistory.sSeasonWeek));
            AMisc.SetTextDynamic(_dfontTLeague, AMiscGame.GetLeagueName(stTeamHistory.eGameType, stTeamHistory.iGameLevel));            
            // The date shown is the current server time, not a time taken from the history entry.
            T3Time t3Time = new T3Time(SharedData.iServerTimeSec);
            AMisc.SetTextDynamic(_dfontTDate, t3Time.GetDate(true).ToString("yyyy/M/d H:mm"));

            AMisc.SetTextDynamic(_dfontBWin, stTeamHistory.sWin.ToString());
            AMisc.SetTextDynamic(_dfontBDraw, stTeamHistory.sDraw.ToString());
            AMisc.SetTextDynamic(_dfontBLose, stTeamHistory.sLose.ToString());
            AMisc.SetTextDynamic(_dfontBGF, stTeamHistory.sGoal.ToString());
            AMisc.SetTextDynamic(_dfontBGA, stTeamHistory.sConc.ToString());
            // Goal difference is goals minus goals conceded: 12 and 7 show "5".
            AMisc.SetTextDynamic(_dfontBGD, (stTeamHistory.sGoal - stTeamHistory.sConc).ToString());

            string strPTS = "-";

            // Points appear only for the three league types. Every other game type shows "-".
            switch (stTeamHistory.eGameType)
            {
                case E_GAMESTYPE.ROOKIELG:
                case E_GAMESTYPE.AMALG:
                case E_GAMESTYPE.PROLG:
                    strPTS = stTeamHistory.fPoint.ToString();
                    break;
            }

            AMisc.SetTextDynamic(_dfontBPTS, strPTS);

            _scrRegularRank.SetRank(stTeamHistory.iRank);

            AMisc.SetTextDynamic(_dfontLeague, AMiscGame.GetLeagueName(stTeamHistory.eGameType, stTeamHistory.iGameLevel));
            #endregion
        }

        // Uses the default sort type 1, which falls to the default branch and shows every row.
        Sort(listOtherTeamHistory);
        AMisc.Progress(false, true);
    }

    private void Sort(List<STTeamHistory> listOtherTeamHistory, int iSortType = 1)
    {
        _goGroup.transform.localPosition = new Vector3(_goGroup.transform.localPosition.x, 0.0f, _goGroup.transform.localPosition.z);

        // Sort is called with the list just stored in _listOtherTeamHistory, but it filters from
        // that field rather than from its parameter. This list is the same object the adapter
        // received last time, so clearing it also empties the adapter's data until SetData runs
        // again.
        _listOtherTeamHistoryTemp.Clear();

        // Type 2 keeps the league rows, 3 friendly ranking, 4 the two cup types, 5 user
        // friendlies, 6 world tour. Any other value keeps everything.
        switch (iSortType)
        {
            case 2:
                _listOtherTeamHistoryTemp.AddTeamHistory(_listOtherTeamHistory.Where(row => row.eGameType == E_GAMESTYPE.PROLG || row.eGameType == E_GAMESTYPE.AMALG || row.eGameType == E_GAMESTYPE.ROOKIELG).ToList());
                break;

            case 3:
                _listOtherTeamHistoryTemp.AddTeamHistory(_listOtherTeamHistory.Where(row => row.eGameType == E_GAMESTYPE.FRIENDLYRANKING).ToList());
                break;

            case 4:
                _listOtherTeamHistoryTemp.AddTeamHistory(_listOtherTeamHistory.Where(row => row.eGameType == E_GAMESTYPE.PROLGCUP || row.eGameType == E_GAMESTYPE.FACUP).ToList());
                break;

            case 5:
                _listOtherTeamHistoryTemp.AddTeamHistory(_listOtherTeamHistory.Where(row => row.eGameType == E_GAMESTYPE.USERFRIENDLY).ToList());
                break;

            case 6:
                _listOtherTeamHistoryTemp.AddTeamHistory(_listOtherTeamHistory.Where(row => row.eGameType == E_GAMESTYPE.WORLDTOUR).ToList());
                break;

            default:
                _listOtherTeamHistoryTemp.AddTeamHistory(_listOtherTeamHistory);
                break;
        }

        // The entries are shared with _listOtherTeamHistory, so this overwrites their iIndex with
        // the filtered position. SetCell uses it to alternate row backgrounds.
        for (int i = 0; i < _listOtherTeamHistoryTemp.Count; ++i)
        {
            _listOtherTeamHistoryTemp[i].iIndex = i;
        }
        
        // Pads the list to at least twelve rows with nulls, which SetCell draws as faded blank
        // rows. Five entries gain seven nulls, while fifteen entries gain none.
        for (int i = _listOtherTeamHistoryTemp.Count; i < 12; ++i)
        {
            _listOtherTeamHistoryTemp.Add(null);
        }

        _adapter.SetData(_listOtherTeamHistoryTemp);
        _adapter.notifyDataSetChanged(true);
    }

    public void AdapterComplete()
    {        
    }
    
	/// <summary>
	/// Feeds STTeamHistory rows to the shuttle list view, which builds a fixed set of views and
	/// fills them by list position.
	/// </summary>
	public class EfficientAdapter : T3BaseShuttleAdapter
	{
        private List<STTeamHistory> _listData = new List<STTeamHistory>();
        private List<T3BaseButton> _listButton = new List<T3BaseButton>();

        public EfficientAdapter()
        {
        }

        public void OnDestroy()
        {
            _listData.Clear();
        }

        public void SetData(List<STTeamHistory> listData)
        {
            // Keeps a reference to the caller's list rather than a copy, and forgets buttons
            // collected from earlier views.
            _listData = listData;
            _listButton.Clear();
        }

        public List<STTeamHistory> GetData()
        {
            return _listData;
        }

        public List<T3BaseButton> GetButton()
        {
            return _listButton;
        }

		public override int getCount()
        {
            // Counts the null padding rows as well, so the view always has at least twelve
            // positions.
            return _listData.Count;
        }

		public override int getShuttleCount()
        {
            return 15;
        }

		public override int getShuttleSeekJump()
        {
            return 1;
        }

		public override int getShuttleWidth()
        {
            return 200;
        }

        public override void Complete()
        {
            // AdapterComplete is empty in the scene, so the visible effect here is hiding the
            // progress indicator. It needs SResultInfo._this to be set.
            _this.AdapterComplete();                   
            AMisc.Progress(false, true);
        }

		public override GameObject getShuttleView(ref GameObject goProto, int iShuttleIdx)
        {
            if (null == goProto)
            {
                // The prototype is loaded only when the caller's ref slot is empty, so later calls
                // reuse the same loaded prefab.
                goProto = Resources.Load("prefab/ResultInfo/ResultInfo") as GameObject;
            }

            GameObject gObj = Instantiate(goProto) as GameObject;
            // Each view is named "RI" plus its index, and SetCell builds child paths from that
            // name.
            gObj.name = "RI" + iShuttleIdx;
            _listButton.Add(gObj.GetComponent<T3BaseButton>());
            return gObj;
        }

		public override IEnumerator getShuttleIn(exSprite spriteParent, int iShuttleIdx, int iPosition)
        {
            // Binds the entry at the list position, possibly a padding null, to the incoming view.
            SetCell(spriteParent, _listData[iPosition]);
            yield return null;
        }

		public override IEnumerator getShuttleOut(exSprite spriteParent, int iShuttleIdx, int iPosition)
        {
            yield return null;
        }

        private void SetCell(exSpriteBase spriteCell, STTeamHistory stData)
        {
            T3BaseButton btn = spriteCell.GetComponent<T3BaseButton>();

            if (null != btn)
            {
                // Stores the entry on the cell's button, or null for padding rows.
                btn._obj = stData;
            }

            string strName = spriteCell.name;

            if (null != stData)
            {

				// Child labels are found by path under the cell, so a cell named "RI3" writes to
				// "RI3/dfontSeason".
				AMisc.SetTextDynamic(strName + "/dfontSeason", string.Format("{0}-{1}", stData.sSeasonYear.ToString().Substring(2, 2), stData.sSeasonWeek));
				AMiscGame.SetLeagueName(strName + "/dfontLeague", stData.eGameType, stData.iGameLevel);
				// Formats the rank with group separators, so 1234 becomes "1,234" under an English
				// culture.
				AMisc.SetTextDynamic(strName + "/dfontRank", stData.iRank.ToString("n0"));
                AMisc.SetTextDynamic(strName + "/dfontWin", stData.sWin.ToString());
                AMisc.SetTextDynamic(strName + "/dfontDraw", stData.sDraw.ToString());
                AMisc.SetTextDynamic(strName + "/dfontLose", stData.sLose.ToString());
                AMisc.SetTextDynamic(strName + "/dfontGF", stData.sGoal.ToString());
                AMisc.SetTextDynamic(strName + "/dfontGA", stData.sConc.ToString());
                AMisc.SetTextDynamic(strName + "/dfontGD", (stData.sGoal - stData.sConc).ToString());

                string strPTS = "-";

                switch (stData.eGameType)
                {
                    case E_GAMESTYPE.ROOKIELG:
                    case E_GAMESTYPE.AMALG:
                    case E_GAMESTYPE.PROLG:
                        strPTS = stData.fPoint.ToString();
                        break;
                }

                AMisc.SetTextDynamic(strName + "/dfontPTS", strPTS);

                // Even iIndex values get the first background and odd ones the second, giving
                // striped rows.
                if (0 == stData.iIndex % 2)
                {
                    AMisc.SetImage(strName, "Images/ResultInfo/resultinfo_listbg1", false);
                }
                else
                {
                    AMisc.SetImage(strName, "Images/ResultInfo/resultinfo_listbg2", false);
                }
            }
            else
            {
                // Blank padding rows use the first background with its sprite alpha set to 0.25.
                AMisc.SetImage(strName, "Images/ResultInfo/resultinfo_listbg1", false);
                exSprite spr = spriteCell.GetComponent<exSprite>();
                spr.color = new Color(1.0f, 1.0f, 1.0f, 0.25f);
                spr.Commit();
            }
        }

        private void SetCellNull(exSpriteBase spriteCell)
        {
            
        }
	}
}
