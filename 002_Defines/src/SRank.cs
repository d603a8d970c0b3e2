/*
 * Runs the league ranking screen. Start asks for ranking data. InitRank then fills the header with
 * the player's own record and gives the ranked rows to the list adapter, padded to 11. The action
 * button and matching replies drive the rank-match flow: RequestRkMatching leads to
 * ResponseRkMatching, which sets _iRankType. ResponseMatchingResult stores the schedule and
 * opponent, then requests inventory, and ResponseInven opens RankPopup. The scene and the adapter
 * share _listRankTable as one list object. Requests show a progress indicator, which later
 * handlers or the adapter's Complete hide.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using Defines;
using SimpleJSON;

public class SRank : GameScene
{
	/// <summary>
	/// Cached prefab, loaded on the first InstantiatePrefab call and reused after that until
	/// DeDestroy clears it.
	/// </summary>
	public static GameObject _goPrefab = null;
	/// <summary>
	/// Set in Awake. While it is non-null, InstantiatePrefab refuses to create a second instance.
	/// </summary>
	public static SRank _this = null;

	/// <summary>
	/// Clears both statics, so the next InstantiatePrefab reloads the prefab and is allowed to
	/// create a new instance.
	/// </summary>
	public static void DeDestroy()
	{
		_this = null;
		_goPrefab = null;
	}

	/// <summary>
	/// Returns null if an instance already exists. Otherwise it loads the prefab if needed, adds it
	/// as a main-menu sub-scene under goParent and hands aParam to SetPreStartParams.
	/// </summary>
	public static SRank InstantiatePrefab( GameObject goParent, params object[] aParam )
	{
		if( null != _this )
			return null;

		if( null == _goPrefab )
			_goPrefab = (GameObject)Resources.Load( "Prefab/Rank/SRank" );

		SRank kSc = (SRank)SMainMenu._this.AddSubScene( goParent, _goPrefab );
		kSc.SetPreStartParams( aParam );
		return kSc;
	}

    public T3DynamicFont    _dfontTeamName = null;

    public exSprite         _sprInfoMainEmblem = null;
    public T3DynamicFont    _dfontInfoMainLeague = null;
    public RegularRank      _scrRegularRank = null;
    public T3DynamicFont    _dfontInfoSub1Point = null;
    public T3DynamicFont    _dfontInfoSub1Win = null;
    public T3DynamicFont    _dfontInfoSub1Draw = null;
    public T3DynamicFont    _dfontInfoSub1Lose = null;
    public T3DynamicFont    _dfontInfoSub1Rate = null;
    public T3BaseButton     _btnInfoSub2Action = null;
    public HomeTopTicket    _scrHomeTopTicket = null;

    public GameObject       _goGroup = null;
    /// <summary>
    /// Found by path on the first Update and reused on later frames.
    /// </summary>
    GameObject              _goScroll = null;
	public T3ListViewShuttleVertical _listView = null;
    /// <summary>
    /// Created in Start; Start must run before InitRank uses it.
    /// </summary>
    EfficientAdapter _adapter = null;

    public T3SpriteButton   _btnPlayerRank = null;
    public T3DynamicFont    _dfontPlayerRankFont = null;
    public T3SpriteButton   _btnBest11 = null;
    public T3DynamicFont    _dfontBest11Font = null;
    public List<T3DynamicFont> _listKeyFont = null;
    public List<T3DynamicFont> _listListBarFont = null;
    public T3DynamicFont    _dfontActionFont = null;
    public T3DynamicFont    _dfontRankFont = null;
	public SelectLineUp 	_scrLineUp = null;
    
	/// <summary>
	/// Values start at 1, so the 0 that ResponseRkMatching writes to _iRequestState matches no case
	/// here.
	/// </summary>
	private enum E_REQUEST_TYPE
	{
		E_REQUEST_LEAGUERANKINGINFO = 1,
		E_REQUEST_RKMATCHING,
		E_REQUEST_RK_INVEN,
        E_REQUEST_OTHER_TEAMINFO,
		E_REQUEST_CHANGE_LINEUP
	}

    public class STRankTable
    {
        /// <summary>
        /// Numeric fields stay 0 and the name is empty. InitRank uses these rows as padding; their
        /// team ID of 0 makes the 2000 touch case ignore them.
        /// </summary>
        public STRankTable()
        {
            _strTeamName = string.Empty;
        }

        public STRankTable(int iPoint, int iWin, int iLose, int iDraw, int iRank, uint uiUserNumber, uint uiTeamID, string strTeamName, E_GAMESTYPE eGamesType, int iGamesLevel, int iNationID, int iEmblem)
        {
            _iPoint = iPoint;
            _iWin = iWin;
            _iLose = iLose;
            _iDraw = iDraw;
            _iRank = iRank;
            _uiUserNumber = uiUserNumber;
            _uiTeamID = uiTeamID;
            _strTeamName = strTeamName;
            _eGamesType = eGamesType;
            _iGamesLevel = iGamesLevel;
            _iNationID = iNationID;
            _iEmblem = iEmblem;

            // The win rate leaves draws out and rounds to one decimal. For example, 2 wins and 1
            // loss gives 200/3 = 66.67, shown as 66.7. With no wins or losses the division would
            // be 0/0 (NaN), so the rate is set to 0.
            float fTotalGame = _iWin + _iLose;
            if (fTotalGame == 0f)
                _fRate = 0f;
            else
                _fRate = (float)System.Math.Round(_iWin * 100f / (_iWin + _iLose), 1);

            _iSelectType = 0;
        }

        public int _iPoint;
        public int _iWin;
        public int _iLose;
        public int _iDraw;
        public int _iRank;

        public uint _uiUserNumber;
        public uint _uiTeamID;

        public string _strTeamName;

        public Defines.E_GAMESTYPE _eGamesType;
        public int _iGamesLevel;
        public int _iNationID;
        public int _iEmblem;
        public int iBJ;
        
        public float _fRate;
        /// <summary>
        /// A 1-based list position assigned by InitRank. Padding rows keep 0.
        /// </summary>
        public int _iIndex;
        public bool _bSelected;
        public GameObject _go;
        public int _iSelectType;
    }

    /// <summary>
    /// Feeds the shuttle list view. It holds the row list, builds pooled row views from a prefab
    /// and fills a view whenever a row scrolls into it.
    /// </summary>
    public class EfficientAdapter : T3BaseShuttleAdapter
    {
        public EfficientAdapter()
        {
        }

        public EfficientAdapter(List<STRankTable> listData)
        {
            SetData(listData);
        }

        /// <summary>
        /// SetData keeps a reference, not a copy, so clearing here also empties the scene's
        /// _listRankTable.
        /// </summary>
        public void OnDestroy()
        {
            _listData.Clear();
        }

        /// <summary>
        /// Stores the caller's list itself. Later changes to that list are visible to the adapter.
        /// </summary>
        public void SetData(List<SRank.STRankTable> listData)
        {
            _listData = listData;
        }
        
        public List<STRankTable> GetData()
        {
            return _listData;
        }

        /// <summary>
        /// Includes InitRank's padding rows, so the count is at least 11 after InitRank.
        /// </summary>
        public override int getCount()
        {
            return _listData.Count;
        }

        /// <summary>
        /// Pooled row views: 12, one more than the 11 rows InitRank pads to.
        /// </summary>
        public override int getShuttleCount()
        {
            return 11 + 1;
        }

        public override int getShuttleSeekJump()
        {
            return 1;
        }

        public override int getShuttleWidth()
        {
            return 200;
        }

        /// <summary>
        /// Hides the indicator that the ranking request showed with the same (false, true, -1)
        /// arguments.
        /// </summary>
        public override void Complete()
        {
            AMisc.Progress(false, true, -1);
        }

        /// <summary>
        /// Loads the row prefab into goProto once through the ref parameter; each later call only
        /// instantiates a copy, named after its pool slot.
        /// </summary>
        public override GameObject getShuttleView(ref GameObject goProto, int iShuttleIdx)
        {
            if (null == goProto)
                goProto = (GameObject)Resources.Load("prefab/Rank/RankList");

            GameObject go = Instantiate(goProto) as GameObject;
            go.name = "RankList" + iShuttleIdx;
            return go;
        }

        /// <summary>
        /// Fills the pooled view with the row at iPosition, which must be below getCount.
        /// </summary>
        public override System.Collections.IEnumerator getShuttleIn(exSprite spriteParent, int iShuttleIdx, int iPosition)
        {
            STRankTable stData = _listData[iPosition];

            SetCell(spriteParent, stData, iPosition);
            yield return null;
        }
        
        public override System.Collections.IEnumerator getShuttleOut(exSprite spriteParent, int iShuttleIdx, int iPosition)
        {
            SetCellNull(spriteParent);
            yield return null;
        }

        /// <summary>
        /// Fills the RankList component. It marks the row as the player's own team with select type
        /// 2 when its team name equals the stored team name, and otherwise uses 0. It then stores
        /// the row on the cell's button for the 2000 touch case.
        /// </summary>
        void SetCell(exSpriteBase spriteCell, STRankTable stData, int iPosition)
        {
			// 순위실력 정보.
            RankList scrRankList = spriteCell.GetComponent<RankList>();
            scrRankList.SetRankList( stData, false );

            // Padding rows have an empty name, so they match only if the stored team name is also
            // empty.
            if (stData._strTeamName.CompareTo(SharedData.stTeamInfo.strTeamName) == 0)
                scrRankList.SetSelectType(2);
            else
                scrRankList.SetSelectType(0);

            if (null == _scrRankListFirst)
                _scrRankListFirst = scrRankList;

            T3BaseButton button = spriteCell.GetComponent<T3BaseButton>();

            // OnTouchUp case 2000 casts this object back to STRankTable.
            if (null != button)
                button._obj = stData;
        }

        void SetCellNull(exSpriteBase spriteCell)
        {
        }

        RankList _scrRankListFirst = null;
        List<STRankTable> _listData = new List<STRankTable>();
    }

	public override void OnTweenInComplete( bool bChild )
	{
		base.OnTweenInComplete( bChild );
		// Raises the status bar only when the scene itself finished tweening, not a child; help is
		// shown in both cases.
		if( false == bChild )
		{
			SMainMenu._this._scrStatusBar.Up();
		}

        SMainMenu._this._scrStatusBar.SetVisibleHelp( true );
	}

	protected override void PreStart( object[] aoParam )
	{
		base.PreStart( aoParam );
		// Switches to the green background; TweenOut restores the dark one.
		SRoot._this.SetBG( "bg_green" );
		TweenIn( gameObject.transform.parent.gameObject );
	}

	public override void TweenOut( GameObject goParent, bool bDestroy = true )
    {
		base.TweenOut(goParent, bDestroy);
		SRoot._this.SetBG( "bg_dark");

        // Up/Down하지 않았으면, 기본적으로 Down이 false이다
        SMainMenu._this._scrStatusBar.SetVisibleHelp(false);
    }

    /// <summary>
    /// Registers the static instance and writes the localized labels by game-text ID. _listKeyFont
    /// needs at least 5 entries and _listListBarFont at least 7, or the indexing throws.
    /// </summary>
    public override void Awake()
    {
        base.Awake();

        _this = this;

        AMiscGame.SetGameText(_dfontPlayerRankFont, 518);
        AMiscGame.SetGameText(_dfontBest11Font, 519);

        AMiscGame.SetGameText(_listKeyFont[0], 527);  //순위
        AMiscGame.SetGameText(_listKeyFont[1], 505);  //승
        AMiscGame.SetGameText(_listKeyFont[2], 506);  //무
        AMiscGame.SetGameText(_listKeyFont[3], 507);  //패
        AMiscGame.SetGameText(_listKeyFont[4], 528);  //승률

        AMiscGame.SetGameText(_listListBarFont[0], 590);  //전술
        AMiscGame.SetGameText(_listListBarFont[1], 526);  //랭킹
        AMiscGame.SetGameText(_listListBarFont[2], 527);  //순위
        AMiscGame.SetGameText(_listListBarFont[3], 505);  //승
        AMiscGame.SetGameText(_listListBarFont[4], 506);  //무
        AMiscGame.SetGameText(_listListBarFont[5], 507);  //패
        AMiscGame.SetGameText(_listListBarFont[6], 528);  //승률

        AMiscGame.SetGameText(_dfontRankFont, 529);  //실시간 랭킹 업데이트
    }

	// Use this for initialization
	public override void Start()
	{
		base.Start();
        // The adapter must be attached before RequestLeagueRankingInfo, because its reply reaches
        // InitRank, which calls _adapter.SetData.
        _adapter = new SRank.EfficientAdapter();
        _listView.SetAdapter(_adapter);

		// Shows the lineup index stored in the shared team info, the same value that cases
		// 5202–5204 write.
		_scrLineUp.SetCheck( SharedData.stTeamInfo.byRankLineUp );

        RequestLeagueRankingInfo();

		BottomMenu(true);
	}
	
	// Update is called once per frame
	public override void Update()
	{
        // Clamps the scroll's local y to [-228, -15] and shifts it by 228, so the group's y moves
        // within [0, 213]. For example, a scroll y of -100 puts the group at 128, and a scroll y
        // of -300 clamps to -228, putting the group at 0.
        if (null != _goScroll)
        {
            float fX = _goScroll.transform.localPosition.y;
            if (-228f > fX)
                fX = -228f;
            if (-15f < fX)
                fX = -15f;

            fX += 228f;

            _goGroup.transform.localPosition = new Vector3(_goGroup.transform.localPosition.x, fX, _goGroup.transform.localPosition.z);
        }
        else
        {
            // On the first frame it finds the scroll by path and resets the scroll and group to
            // the start of that range. The object must exist at this path.
            _goScroll = GameObject.Find("SRank/Group/List/Scroll");
            _goScroll.transform.localPosition = new Vector3(_goScroll.transform.localPosition.x, -228f, _goScroll.transform.localPosition.z);
            _goGroup.transform.localPosition = new Vector3(_goGroup.transform.localPosition.x, 0f, _goGroup.transform.localPosition.z);
        }
	}

    public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
		// Touches are ignored while loading runs or while touches are locked.
		if( T3Loading.IsRun() || _bLockTouch ) return;

		switch( button.iTag )
		{
		case 5201:
            // The action depends on the last known rank type. Types 0, 1, 3 and 4 switch the
            // button to the schedule image, disable it and request matching. Type 2 opens the
            // schedule. Any other value does nothing.
            switch(_iRankType)
            {
            case 0: //순위전 배치 실력으로
            case 1: //순위전
            case 3: //배치 불비
            case 4: //배치 실력으로
                {
                    _btnInfoSub2Action.SetImage("Images/Rank/rank_action_schedule_m", "Images/Rank/rank_action_schedule_m", string.Empty);
                    _btnInfoSub2Action.SetCollide(false);
                    AMiscGame.SetGameText(_dfontActionFont, 532);  //일정관리
                    RequestRkMatching();
                }
                break;

            case 2: //일정관리
                {
                    // Copies the player's own team identity into the shared fields before the
                    // schedule scene is opened.
                    SharedData.strTeamName = SharedData.stTeamInfo.strTeamName;
                    SharedData.strEmblem = string.Format("emb{0}", SharedData.stTeamInfo.iEmblem);
                    SharedData.iUserNumber = SharedData.stTeamInfo.iUserNumber;
                    SharedData.iTeamID = SharedData.stTeamInfo.iTeamID;

                    BaseScene kSc = SMainMenu._this.AddSubScene(gameObject, "prefab/Schedule/SSchedule");
                    kSc.TweenIn(gameObject);

                    SMainMenu._this._scrStatusBar.Down();
                    SSchedule.SetSortType(2, -1);

                    AMisc.Progress(true, true, -1);
                }
                break;
            }
			break;
		case 5202:
		case 5203:
		case 5204:
			// line up 변경에 대해서는 superdocument에 바로 적용.
			SharedData.stTeamInfo.byRankLineUp = (byte)( button.iTag - 5202 );
			_scrLineUp.SetCheck( button );
			break;
		case 10301: 
			//선수 랭킹
			{
				// If the other-team view (MP2L) is open, it steps back once before the player
				// ranking opens.
				GameObject goTarget = GameObject.Find("MP2L");
                if (null != goTarget)
                {
					SMainMenu._this.BackScene(true, false);
                }

                // The indicator with ID 2 is turned off by TweenOutComplete, which
                // BottomMenu(false) reaches.
                AMisc.Progress(true, false, 2);
                SPlayerRank.InstantiatePrefab(gameObject, (int)SPlayerRank.E_SHOW_TYPE.NONE, 0);
                BottomMenu(false);
			}
			
			break;
		case 10302: 	
			//베스트 11
			{
				GameObject goTarget = GameObject.Find("MP2L");
                if (null != goTarget)
                {
					SMainMenu._this.BackScene(true, false);
                }
    
				AMisc.Progress( true, false, 2 );
				SBest11.InstantiatePrefab( gameObject, E_LINEUP.SECOND, (int)SBest11.E_SHOW_TYPE.NONE, 0 );
                BottomMenu(false);
			}
			break;
		case 8000:
            BottomMenu(true);
            break;
        // 무료 이용권
        case 2104:
			SMainMenu._this.ChangeScene( "SShop", false, false, null );
			SShop.SetType( (int)SShop.SHOP_TYPE.TICKET );
			return;
        // 상대팀 정보
        case 2000:
            {
                // Padding rows carry a team ID of 0, so touching them sends no request.
                STRankTable stTeam = (STRankTable)button._obj;
                if (null == stTeam || 0 == stTeam._uiTeamID)
                    return;

                // The IDs are cast to int because Request unboxes aParam[0] and aParam[1] as int.
                Request( (int)E_REQUEST_TYPE.E_REQUEST_OTHER_TEAMINFO, (int)stTeam._uiUserNumber, (int)stTeam._uiTeamID );
            }
            break;
        }
    }

	/// <summary>
	/// Moves both bottom buttons to y -292 when raising them and to -360 when lowering them. When
	/// raising while Help exists, it returns early if Best11 or PlayerRank is open, which also
	/// skips hiding the indicator.
	/// </summary>
	public void BottomMenu( bool bUp )
	{
		float fMove = -292f;
		if( false == bUp )
		{
			fMove = -360f;
        }
        else
        {
            if (null != Help._this)
            {
                if (null != SBest11._this)
                    return;
                if (null != SPlayerRank._this)
                    return;
            }
        }

        if( null != _btnBest11 )
            _btnBest11.transform.localPosition = new Vector3( _btnBest11.transform.localPosition.x, fMove, _btnBest11.transform.localPosition.z );

		if( null != _btnPlayerRank )
			_btnPlayerRank.transform.localPosition = new Vector3( _btnPlayerRank.transform.localPosition.x, fMove, _btnPlayerRank.transform.localPosition.z );

        // Every call that gets this far hides the indicator with ID 2.
        TweenOutComplete();
	}

    void TweenOutComplete()
    {
        Debug2.Log("TweenOutComplete : false");
        AMisc.Progress(false, false, 2);
    }

	/// <summary>
	/// Shared with the adapter as the same list object, and includes the padding rows.
	/// </summary>
	List<STRankTable> _listRankTable = null;
	STRankTable _stRankMe = null;
	/// <summary>
	/// Set from the ranking reply in InitRank and overwritten by ResponseRkMatching; OnTouchUp case
	/// 5201 branches on it.
	/// </summary>
	int _iRankType = 0;
	T3Time _timeRankMatch = null;
	T3Time _timeMatch = null;
	/// <summary>
	/// The opponent fields are filled by ResponseMatchingResult and read only by ResponseInven.
	/// </summary>
	string _strOtherTeamName = null;
	int _iOtherEmblem = 0;
	int _nOtherRank = 0;
	int _nOtherPoint = 0;

	/// <summary>
	/// Together these two IDs key the schedule entry that ButtonMatch looks up; both come from the
	/// last ResponseMatchingResult.
	/// </summary>
	int _iGameID = 0;
	int _iScheduleID = 0;

	/// <summary>
	/// Starts the match for the schedule entry recorded by the last matching result. If no entry
	/// has both IDs, for example before any result arrived when both are 0, it shows an error toast
	/// instead.
	/// </summary>
	public void ButtonMatch()
	{
		STSchedule stSchedule = SharedData.listSchedule.Find(element => ( ( element.iScheduleID == _iScheduleID ) && ( element.iGameID == _iGameID ) ) );
		if( null != stSchedule )
		{
			SSchedule.SetMatchInfo( E_MATCHTYPE.PLAY, stSchedule );
			MP1._bReceive = true;
			SMainMenu._this.ChangeScene( "SMatch", false, false, null );
		}
		else
		{
			BaseScene.Toast("ERROR - RankMatch Start", 3f);
		}
   }
	
	/// <summary>
	/// Opens the schedule the same way as rank type 2 in OnTouchUp, but without copying team data
	/// or showing the indicator.
	/// </summary>
	public void ButtonScehdule()
	{
		BaseScene kSc = SMainMenu._this.AddSubScene(gameObject, "prefab/Schedule/SSchedule");
		kSc.TweenIn(gameObject);

		SMainMenu._this._scrStatusBar.Down();
		SSchedule.SetSortType( 2, -1 );
	}

	void InitRank(int iRankType, T3Time time, STRankTable stRankMe, List<STRankTable> listRankTable)
	{
		// 랭킹 타입.
		_iRankType = iRankType;
		// 내팀 랭킹 전적 정보
		_stRankMe = stRankMe;

		// The game-text format receives the team name as {0}.
		AMisc.SetTextDynamic(_dfontTeamName, string.Format(StringData.GetStringFromGameText(T3Lua.GetString("SRANK", 1)), SharedData.stTeamInfo.strTeamName));
		AMisc.SetImageByWeb(_sprInfoMainEmblem.gameObject, string.Format("emb{0}", SharedData.stTeamInfo.iEmblem), "emblem");
        AMisc.SetTextDynamic(_dfontInfoMainLeague, AMiscGame.GetLeagueName(SharedData.stTeamInfo.eGameType, SharedData.stTeamInfo.iGameLevel));

        // superdocument에 순위리그 랭킹 정보 저장
        STLeagueResult stLLL = SharedData.listLeagueResult.Find(element => element.eGameType == E_GAMESTYPE.FRIENDLYRANKING);
        if (null != stLLL)
            stLLL.sRank = (short)_stRankMe._iRank;
        // 세로선 안에 랭킹 정보
		_scrRegularRank.SetRank(_stRankMe._iRank);
        // 숫자 정보
		AMisc.SetTextDynamic(_dfontInfoSub1Point, _stRankMe._iPoint.ToString("n0"));
		AMisc.SetTextDynamic(_dfontInfoSub1Win, _stRankMe._iWin.ToString());
		AMisc.SetTextDynamic(_dfontInfoSub1Draw, _stRankMe._iDraw.ToString());
		AMisc.SetTextDynamic(_dfontInfoSub1Lose, _stRankMe._iLose.ToString());

        // Same formula as the STRankTable constructor: draws are left out, and with no wins or
        // losses the text is "0%".
        float fRate = 0f;
        float fTotalGame = _stRankMe._iWin + _stRankMe._iLose;
        if (0f < fTotalGame)
        {
            fRate = (float)System.Math.Round(_stRankMe._iWin * 100f / fTotalGame, 1);
        }
        AMisc.SetTextDynamic(_dfontInfoSub1Rate, string.Format("{0}%", fRate));

        switch(_iRankType)
        {
        case 0: //순위전 배치 실력으로
        case 3: //배치 불비
        case 4: //배치 실력으로
			_btnInfoSub2Action.SetImage("Images/Rank/rank_action_start_n", "Images/Rank/rank_action_start_p", string.Empty);
            _btnInfoSub2Action.SetCollide(true);
            AMiscGame.SetGameText(_dfontActionFont, 502);  //순위경기
            break;

        case 1: //순위전
			_btnInfoSub2Action.SetImage("Images/Rank/rank_action_start_n", "Images/Rank/rank_action_start_p", string.Empty);
            _btnInfoSub2Action.SetCollide(true);
            AMiscGame.SetGameText(_dfontActionFont, 502);  //순위경기
            // Only type 1 also sends a matching request right away; the other types wait for the
            // button.
            RequestRkMatching();
            break;

        case 2: //일정관리
			_btnInfoSub2Action.SetImage("Images/Rank/rank_action_schedule_m", "Images/Rank/rank_action_schedule_m", string.Empty);
            _btnInfoSub2Action.SetCollide(false);
            AMiscGame.SetGameText(_dfontActionFont, 532);  //일정관리
            break;
        }

		_listRankTable = listRankTable;

        int iLoop = 0;
        // The indexer is evaluated before ++iLoop, so element 0 gets 1, element 1 gets 2, and so
        // on.
        while (iLoop < _listRankTable.Count)
        {
            _listRankTable[iLoop]._iIndex = ++iLoop;
        }

		// ★ 11개로 더미 데이터 밀어넣음!!! 11이상일때는 하지 말아!! ★
		for( int i=_listRankTable.Count; i<11; ++i )
		{
			_listRankTable.Add( new STRankTable() );
		}

        _adapter.SetData(_listRankTable);
        _adapter.notifyDataSetChanged(true);
	}

	/// <summary>
	/// The switch reads _iRequestState, not the parameter, so it depends on base.Request having
	/// recorded the state.
	/// </summary>
	public override void Request(int iRequestState, params object[] aParam)
	{
		base.Request(iRequestState, aParam);

		// 네트워크 연결이 되어 있지 않다면 패스.
		if (false == _loginNet._socket.IsConnected())
		{
			return;
		}

		// Registers this scene with the network object before any request is sent.
		_loginNet.SetScene(this);

		switch ((E_REQUEST_TYPE)_iRequestState)
		{
		case E_REQUEST_TYPE.E_REQUEST_LEAGUERANKINGINFO:
            AMisc.Progress(true, true, -1);
            _loginNet._kProxyCache.RequestLeagueRankingInfo(E_SERVICE.CACHE);
			break;

		case E_REQUEST_TYPE.E_REQUEST_RKMATCHING:
            AMisc.Progress(true, true, -1);
			_loginNet._kProxyCache.RequestRkMatching( E_SERVICE.CACHE, SharedData.stTeamInfo.byRankLineUp );
			break;
			
		case E_REQUEST_TYPE.E_REQUEST_RK_INVEN:
            AMisc.Progress(true, true, -1);
            _loginNet._kProxyCache.RequestInven2(E_SERVICE.CACHE);
			break;

        case E_REQUEST_TYPE.E_REQUEST_OTHER_TEAMINFO:
            AMisc.Progress(true, true, -1);
            // Both arguments must be boxed int values; the 2000 touch case casts them for that
            // reason.
            _loginNet._kProxyCache.RequestOtherTeamInfo( E_SERVICE.CACHE, (int)aParam[0], (int)aParam[1] );
            break;
		
		case E_REQUEST_TYPE.E_REQUEST_CHANGE_LINEUP:
			// Shows the indicator but sends nothing.
			AMisc.Progress(true, true, -1); 
			break;

		default:
			AMisc.Progress(false, true, -1);
			break;
		}
	}

	/// <summary>
	/// Marks the schedule entry with these game and schedule IDs as playing and forwards the start
	/// to an open RankPopup.
	/// </summary>
	public void NotifyMatchStart( int nTeamId1, int nTeamId2, int nGamesId, int nScheduleId, int nGamesType, int nTime )
	{
		STSchedule stSchedule = null;
		
		stSchedule = SharedData.listSchedule.Find( element => ( element.iGameID == nGamesId && element.iScheduleID == nScheduleId ) );
		
		if( null != stSchedule )
		{
			stSchedule.eResult = E_RESULT.PLAY;
		}
		
		if( null != RankPopup._this )
		{
			RankPopup._this.OnMatchStartButton();
		}
	}
	
	public void RequestLeagueRankingInfo()
	{
		Request((int)E_REQUEST_TYPE.E_REQUEST_LEAGUERANKINGINFO, null);
	}
	
	public void ResponseLeagueRankingInfo(int iRankType, T3Time time, STRankTable stRankMe, List<STRankTable> listRankTable)
	{
		InitRank( iRankType, time, stRankMe, listRankTable );
	}
	
	public void RequestRkMatching()
	{
		Request((int)E_REQUEST_TYPE.E_REQUEST_RKMATCHING);
	}

	public override void OnApplicationPause(bool bPause)
	{
		base.OnApplicationPause(bPause);

        // After a pause ends, the ticket info is requested again with the current server time, and
        // the indicator is hidden.
        _loginNet._kProxyCache.RequestInvenTicketInfo2(E_SERVICE.CACHE, SharedData.iServerTimeSec);
        AMisc.Progress(false, true, -1);
    }

	/// <summary>
	/// Refreshes ticket info and stores the returned state as the new rank type, which changes what
	/// the action button does next. It also resets the request state to 0 and hides the indicator.
	/// </summary>
	public void ResponseRkMatching( byte byState, int tTime )
	{
        _loginNet._kProxyCache.RequestInvenTicketInfo2(E_SERVICE.CACHE, SharedData.iServerTimeSec);

        _iRankType = byState;
		_iRequestState = 0;
        AMisc.Progress(false, true, -1);
    }

	/// <summary>
	/// Records the match time and IDs for ButtonMatch. It adds a schedule entry only when none has
	/// the same IDs, stores the opponent data, then asks for inventory, and ResponseInven opens the
	/// popup.
	/// </summary>
	public void ResponseMatchingResult(byte byHomeAway, string strOtherTeamName, int nOtherTeamID, int nOtherUserNum, Int16 iOtherNation, int nOtherPoint, int nOtherRank, int iOtherEmblem
		, int nGamesType, int nGamesLevel, int nGamesID, int nScheduleID, int nMatchTime, int nOtherTeamType, byte byLineUp)
	{
		_timeMatch = new T3Time(nMatchTime);
		_iScheduleID = nScheduleID;
		_iGameID = nGamesID;

		// 일정정보 저장
		STSchedule stSchedule = SharedData.listSchedule.Find(element => ( element.iScheduleID == nScheduleID && element.iGameID == nGamesID ) );
		if( null == stSchedule )
		{
			stSchedule = new STSchedule();
			stSchedule.iGameID = nGamesID;
			stSchedule.iScheduleID = nScheduleID;
			stSchedule.iEmblem = iOtherEmblem;
			stSchedule.eGameType = (E_GAMESTYPE)nGamesType;
			stSchedule.eHomeAway = (E_HOMEAWAY)byHomeAway;
			stSchedule.iGameLevel = nGamesLevel;
			stSchedule.strTeamName = strOtherTeamName;
			stSchedule.uiTeamID = (uint)nOtherTeamID;
			stSchedule.iUserNumber = nOtherUserNum;

			stSchedule.lTime = nMatchTime;
			stSchedule.time = new T3Time( nMatchTime );
			stSchedule.eResult = E_RESULT.READY;
			stSchedule.eReward = E_REWARD_ICON.HIDE;
            stSchedule.iBJ = nOtherTeamType;
			//일정등록시에는 각각의 팀 라인업이므로, 홈 원정에 따라 code를 다르게 설정 한다.
			if( stSchedule.eHomeAway == E_HOMEAWAY.HOME)
            {
				stSchedule.byLineUp1 = SharedData.stTeamInfo.byRankLineUp;
				stSchedule.byLineUp2 = 0;
            }
			else
			{
				stSchedule.byLineUp1 = 0;
				stSchedule.byLineUp2 = SharedData.stTeamInfo.byRankLineUp;
			}
			SharedData.listSchedule.Add( stSchedule );
			// Re-sorts by lTime in ascending order after each new entry; the Find above keeps
			// duplicates out.
			SharedData.listSchedule.Sort( delegate( STSchedule a, STSchedule b )
            {
				return a.lTime.CompareTo(b.lTime);
			} );								
		}
		
		_strOtherTeamName = strOtherTeamName;
		_iOtherEmblem = iOtherEmblem;
		_nOtherRank = nOtherRank;
		_nOtherPoint = nOtherPoint;
		
		Request( (int)E_REQUEST_TYPE.E_REQUEST_RK_INVEN );
	}

	/// <summary>
	/// Opens the popup from the fields stored by ResponseMatchingResult, so it depends on that call
	/// having run first.
	/// </summary>
	public void ResponseInven()
	{
        RankPopup.InstantiatePrefab(gameObject, _timeMatch, _stRankMe, _strOtherTeamName, _iOtherEmblem, _nOtherRank, _nOtherPoint);
		BottomMenu(false);

        AMisc.Progress(false, true, -1);
    }

    public void ResponseOtherTeamInfo(STTeamInfo stOtherTeamInfo )
    {
        // Builds an emblem key in the same "emb{0}" form used for the player's own team.
        string strEmblem = string.Format( "emb{0}", stOtherTeamInfo.iEmblem );

		Defines.E_LINEUP lineUp = (Defines.E_LINEUP)stOtherTeamInfo.byRankLineUp;

        // Keeps only players whose formation index for the team's rank lineup is below 11, then
        // wraps each one in a match-player entry for MP2L.
        List<STPlayer> listPlayer = stOtherTeamInfo.listPlayer.Where( row => (int)row.GetTeamFormationIdx( lineUp ) < 11 ).ToList();
        List<STLeagueMatch.STMatchPlayer> listMatchPlayer = new List<STLeagueMatch.STMatchPlayer>();
        for ( int i = 0; i < listPlayer.Count; ++i )
        {
            STLeagueMatch.STMatchPlayer stMachPlayer = new STLeagueMatch.STMatchPlayer();
            stMachPlayer.stPlayer = listPlayer[ i ];
            listMatchPlayer.Add( stMachPlayer );
        }

        MP2L.InstantiatePrefab(    gameObject, 
                                            E_GAMESTYPE.FRIENDLYRANKING, 
                                            E_RESULT.NONE, 
                                            stOtherTeamInfo.strTeamName, 
                                            strEmblem, 
                                            stOtherTeamInfo.GetFmtFormation( lineUp ), 
                                            listMatchPlayer, 
                                            false, 
                                            E_MP_RES.OTHER_TEAMINFO, 
											lineUp
                                          );

        AMisc.Progress(false, true, -1);
    }
}
