/*
 * Runs the regular-league screen as a sub-scene of the main menu. It shows the league table in a
 * vertical list of recycled rows, a panel with the player's own rank, record and next match, and
 * buttons that open the player-rank and best-eleven scenes. Start installs the list adapter and
 * requests the league table. ResponseLeagueTable then fills the list through InitRegular and the
 * panel through InitInfo. Tapping a row requests that team's details, and ResponseOtherTeamInfo
 * opens an MP2L lineup view with them. Update ties the panel's height to the list's scroll
 * position every frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class SRegular : GameScene
{
	/// <summary>
	/// Request codes; Start sends the league table request as the literal 1.
	/// </summary>
	enum E_REQUEST_TYPE
	{
		E_REQUEST_LEAGUETABLE	= 1,
		E_REQUEST_OTHER_TEAMINFO,
	}
	
	/// <summary>
	/// Set in Awake and used by InstantiatePrefab as the single-instance guard; DeDestroy clears it
	/// along with the cached prefab.
	/// </summary>
	public static SRegular		_this;
	static GameObject			_goPrefab;

    public static void DeDestroy()
    {
        SRegular._this = null;
        SRegular._goPrefab = null;
    }

	/// <summary>
	/// Returns null without creating anything while an instance exists. The prefab is loaded once,
	/// cached in _goPrefab, and the parameters go to SetPreStartParams.
	/// </summary>
	public static SRegular InstantiatePrefab(GameObject goParent, params object[] aParam)
	{
		Debug2.Log(">>>> SRegular.InstantiatePrefab >> ");

		if(null != _this)
			return null;
		
		if(_goPrefab == null)
		{
			_goPrefab = (GameObject)Resources.Load("prefab/Regular/SRegular");
		}
		
		SRegular kSCRegular = (SRegular)SMainMenu._this.AddSubScene(goParent, _goPrefab, null);
		kSCRegular.SetPreStartParams(aParam);
		
		return kSCRegular;
	}
	
	public override void OnTweenInComplete(bool bChild)
	{
		base.OnTweenInComplete(bChild);
		// The help button becomes visible only after the tween in finishes, and TweenOut hides it
		// as soon as leaving starts.
		SMainMenu._this._scrStatusBar.SetVisibleHelp(true);
	}
	
	public override void TweenOut(GameObject goParent, bool bDestroy = true)
	{
		base.TweenOut(goParent, bDestroy);
		SMainMenu._this._scrStatusBar.SetVisibleHelp(false);
	}
	
	public override void OnTweenOutComplete(bool bDestroy)
	{
		// The dark background is set before the base completion runs.
		SRoot._this.SetBG("bg_dark");
		base.OnTweenOutComplete(bDestroy);
	}
	
	public override void Awake()
	{
		base.Awake();
		
		_this = this;
		
		// Info
		AMiscGame.SetGameText(_dfontPlayerRankFont, 518);
		AMiscGame.SetGameText(_dfontBest11Font, 519);
		
		// List
		AMiscGame.SetGameText(_dfontRegularRankFont, 529);
		
		// _listListBarFont needs at least ten entries, one per column header.
		AMiscGame.SetGameText(_listListBarFont[0], 590);
		AMiscGame.SetGameText(_listListBarFont[1], 526);
		AMiscGame.SetGameText(_listListBarFont[2], 521);
		AMiscGame.SetGameText(_listListBarFont[3], 505);
		AMiscGame.SetGameText(_listListBarFont[4], 506);
		AMiscGame.SetGameText(_listListBarFont[5], 507);
		AMiscGame.SetGameText(_listListBarFont[6], 522);
		AMiscGame.SetGameText(_listListBarFont[7], 523);
		AMiscGame.SetGameText(_listListBarFont[8], 524);
		AMiscGame.SetGameText(_listListBarFont[9], 525);

		AMiscGame.SetGameText(_dfontInfoSub1GameFont, 512);
		AMiscGame.SetGameText(_dfontInfoSub1WinFont, 505);
		AMiscGame.SetGameText(_dfontInfoSub1DrawFont, 506);
		AMiscGame.SetGameText(_dfontInfoSub1LoseFont, 507);
		AMiscGame.SetGameText(_dfontInfoSub1GoalFont, 522);
		AMiscGame.SetGameText(_dfontInfoSub1ConcFont, 523);
		AMiscGame.SetGameText(_dfontInfoSub1GDFont, 524);
		AMiscGame.SetGameText(_dfontInfoSub1PTSFont, 525);
	}
	
	protected override void PreStart(object[] aoParam)
	{
		base.PreStart(aoParam);
		// The green background stays while this screen is shown; the scene then tweens in under
		// its parent.
		SRoot._this.SetBG("bg_green");
		
		TweenIn(gameObject.transform.parent.gameObject);
	}
	
	public override void Start()
	{
		base.Start();
				
		// adapter
		_adapter = new EfficientAdapter();
		_listView.SetAdapter(_adapter);
		
		// 1 is E_REQUEST_LEAGUETABLE; its answer is handled in ResponseLeagueTable.
		Request(1);

		// Bottom
		BottomMenu(true);
	}
	
	
    public override void Update()
	{
		if(null != _goScroll)
		{
			float fLocY = _goScroll.transform.localPosition.y;
			// The scroll y is clamped to -228..-15 and then shifted by 228, so the group moves
			// between 0 and 213. For example, a scroll at -100 puts the group at 128.
			if(fLocY < -228)
				fLocY = -228;
		
			if(-15 < fLocY)
				fLocY = -15;

			fLocY += 228;
			
			_goGroup.transform.localPosition = new Vector3(_goGroup.transform.localPosition.x, fLocY, _goGroup.transform.localPosition.z);

		}
		else
		{
			// List초기화중 원위치
			_goScroll = GameObject.Find("SRegular/Group/List/Scroll");
			// The scroll is reset to its lower bound and the group to 0, which matches the clamped
			// mapping above.
			_goScroll.transform.localPosition = new Vector3(_goScroll.transform.localPosition.x, -228, _goScroll.transform.localPosition.z);
			_goGroup.transform.localPosition = new Vector3(_goGroup.transform.localPosition.x, 0, _goGroup.transform.localPosition.z);
		}
	}
	
	public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
		// While locked, every button is ignored. In this method, only cases 10301 and 10302 set
		// the lock.
		if(_bLockTouch)
			return;
		
		switch(button.iTag)
		{
		// Info
		case 10301:
			{
				_bLockTouch = true;
				
				// An MP2L view opened from a row is closed through BackScene before the next scene
				// is created.
				GameObject goMP2L = GameObject.Find("MP2L");
				if(null != goMP2L)
				{
					SMainMenu._this.BackScene(true, false);
				}
				
				AMisc.Progress(true, true);
				// Own game type and level are passed so the new scene shows the same league. The
				// bottom buttons are then lowered.
				SPlayerRank.InstantiatePrefab(gameObject, (int)SharedData.stTeamInfo.eGameType, SharedData.stTeamInfo.iGameLevel);
				
				// Bottom
				BottomMenu(false);
			}
			break;	

		// Info
		case 10302:
			{
				_bLockTouch = true;
				
				GameObject goMP2L = GameObject.Find("MP2L");
				if(null != goMP2L)
				{
					SMainMenu._this.BackScene(true, false);
				}
				
				AMisc.Progress(true, true);
				SBest11.InstantiatePrefab(gameObject, Defines.E_LINEUP.FIRST, (int)SharedData.stTeamInfo.eGameType, SharedData.stTeamInfo.iGameLevel);
				
				// Bottom
				BottomMenu(false);
			}
			break;	
			
		// Help
		case (int)SMainMenu.E_TAG.HELP:	// 8000
			{
				BottomMenu(true);
			}
			break;
			
		// Regular list
		case 2000:
			{
				RegularList scRegularList = (RegularList)button._obj;
				Defines.STLeagueTable stLeagueTable = scRegularList._stLeagueTable;
				
				if(null != stLeagueTable)
				{
					// The row's button carries the RegularList set in SetCell. Its entry supplies
					// user number and team id, in the order Request reads them from aParam.
					Request((int)E_REQUEST_TYPE.E_REQUEST_OTHER_TEAMINFO, stLeagueTable.iUserNumber, (int)stLeagueTable.uiTeamID);
				}
			}
			break;
		}
	}
	
	public void BottomMenu(bool bUp)
	{
		// -292 is the raised position and -360 the lowered one, used while another scene covers
		// this one.
		float fPosY = -292;
		if(!bUp)
		{
			fPosY = -360;
		}
		else
		{
			// When raising while Help is open and either SBest11 or SPlayerRank exists, this
			// returns before moving the buttons or hiding the progress indicator.
			if(null != Help._this)
			{
				if(null != SBest11._this)
					return;
				if(null != SPlayerRank._this)
					return;
			}
		}
		
		if(null != _btnBest11)
		{
			_btnBest11.transform.localPosition = new Vector3(_btnBest11.transform.localPosition.x, fPosY, _btnBest11.transform.localPosition.z);
		}
			
		if(null != _btnPlayerRank)
		{
			_btnPlayerRank.transform.localPosition = new Vector3(_btnPlayerRank.transform.localPosition.x, fPosY, _btnPlayerRank.transform.localPosition.z);
		}
		
		// Every call that gets this far hides the progress indicator.
		TweenOutComplete();
	}
	
	void TweenOutComplete()
	{
		AMisc.Progress(false, false, 2);
	}
	
	void InitRegular()
	{
		// The up and down counts come from the Lua table, keyed by game type and level, at indexes
		// 1 and 2.
		int iUp = T3Lua.GetInt("REGULAR_UPDOWN", (int)SharedData.stTeamInfo.eGameType, SharedData.stTeamInfo.iGameLevel, 1);
		int iDown = T3Lua.GetInt("REGULAR_UPDOWN", (int)SharedData.stTeamInfo.eGameType, SharedData.stTeamInfo.iGameLevel, 2);

		// This is the same list object as SharedData.listLeagueTable, so the marks and padding
		// below change the shared list too.
		_listLeagueTable = SharedData.listLeagueTable;
		for(int i=0; i<_listLeagueTable.Count; i++)
		{
			// Up is tested first, so a rank in both zones counts as up. With 10 entries, iUp 2 and
			// iDown 3, ranks 1-2 get 1, ranks 8-10 get -1 (10-3=7 < rank) and the rest get 0.
			if(_listLeagueTable[i].iRank <= iUp)
			{
				_listLeagueTable[i].iUpDown = 1;
			}
			else if(_listLeagueTable.Count-iDown < _listLeagueTable[i].iRank)
			{
				_listLeagueTable[i].iUpDown = -1;
			}
			else
			{
				_listLeagueTable[i].iUpDown = 0;
			}
		}

		// List[11] empty data
		for(int i=_listLeagueTable.Count; i<11; i++)
		{
			// The count used above is taken before this padding. The list is padded to 11 entries
			// so the view always has at least 11 rows.
			_listLeagueTable.Add(new Defines.STLeagueTable());
		}
		
		_adapter.SetData(_listLeagueTable);
		_adapter.notifyDataSetChanged(true);
	}
	
	void InitInfo()
	{
		// Info Main
		AMisc.SetTextDynamic(_dfontTeamName, string.Format(StringData.GetStringFromGameText(T3Lua.GetString("SREGULAR", 1)), SharedData.stTeamInfo.strTeamName));
		AMisc.SetImageByWeb(_sprInfoMainEmblem.gameObject, string.Format("emb{0}", SharedData.stTeamInfo.iEmblem), "emblem");
		AMisc.SetTextDynamic(_dfontInfoMainLeague, AMiscGame.GetLeagueName(SharedData.stTeamInfo.eGameType, SharedData.stTeamInfo.iGameLevel));

		// Info Sub1
		if(null != _listLeagueTable)
		{
			// Own team is found by exact team name, and the first match wins.
			Defines.STLeagueTable stLeagueTableData = _listLeagueTable.Find(
				delegate(Defines.STLeagueTable element)
				{
				 	return (0 == element.strTeamName.CompareTo(SharedData.stTeamInfo.strTeamName));
				}
			);
			
			if(null != stLeagueTableData)
			{
				// Rank 100 and a missing own entry both show the no-rank form of SetRank.
				if(stLeagueTableData.iRank == 100)
				{
					_scrRegularRank.SetRank(0);
				}
				else
				{
					_scrRegularRank.SetRank(stLeagueTableData.iRank);
				}
				
				AMisc.SetTextDynamic(_dfontInfoSub1Game, stLeagueTableData.sGames.ToString());
				AMisc.SetTextDynamic(_dfontInfoSub1Win, stLeagueTableData.sWin.ToString());
				AMisc.SetTextDynamic(_dfontInfoSub1Draw, stLeagueTableData.sDraw.ToString());
				AMisc.SetTextDynamic(_dfontInfoSub1Lose, stLeagueTableData.sLose.ToString());
				AMisc.SetTextDynamic(_dfontInfoSub1Goal, stLeagueTableData.sGoals.ToString());
				AMisc.SetTextDynamic(_dfontInfoSub1Conc, stLeagueTableData.sConc.ToString());
				AMisc.SetTextDynamic(_dfontInfoSub1GD, stLeagueTableData.sGD.ToString());
				AMisc.SetTextDynamic(_dfontInfoSub1PTS, stLeagueTableData.sPts.ToString());	
			}
			else
			{
				_scrRegularRank.SetRank(0);
			}
		}
		else
		{
			_scrRegularRank.SetRank(0);
		}
		
		// Info Sub2
		Defines.STSchedule stMatchData = null;
		// Only ROOKIELG, AMALG and PROLG schedules are considered.
		List<Defines.STSchedule> listSchedule = (from row in SharedData.listSchedule
			where row.eGameType == Defines.E_GAMESTYPE.ROOKIELG || row.eGameType == Defines.E_GAMESTYPE.AMALG || Defines.E_GAMESTYPE.PROLG == row.eGameType
					select row).ToList();
		if(0 < listSchedule.Count())
		{
			// The match is chosen in three passes: the last READY or PLAY entry, scanning from the
			// end; else the first entry with nonzero game and schedule ids and a result value of
			// 0; else the first RESULT entry. If none match, the next-match fields keep their
			// previous content.
			for(int i=listSchedule.Count-1; i>=0; i--)
			{
				if(listSchedule[i].eResult == Defines.E_RESULT.READY || listSchedule[i].eResult == Defines.E_RESULT.PLAY)
				{
					stMatchData = listSchedule[i];
					break;
				}
			}
			
			if(null == stMatchData)
			{
				for(int i=0; i<listSchedule.Count; i++)
				{
					if(0 != listSchedule[i].iGameID && 0 != listSchedule[i].iScheduleID && 0 == (byte)listSchedule[i].eResult)
					{
						stMatchData = listSchedule[i];
						break;
					}
				}
			}
			
			if(null == stMatchData)
			{
				for(int i=0; i<listSchedule.Count; i++)
				{
					if(Defines.E_RESULT.RESULT == listSchedule[i].eResult)
					{
						stMatchData = listSchedule[i];
						break;
					}
				}
			}
		}
		
		if(null != stMatchData)
		{
			AMisc.SetImageByWeb(_sprInfoSub2Emblem.gameObject, string.Format("emb{0}", stMatchData.iEmblem), "emblem");

			AMisc.SetTextDynamic(_dfontInfoSub2TeamName, stMatchData.strTeamName);
			// For example, March 7 at 9:05 shows "3/7 09:05"; only hour and minute are
			// zero-padded.
			AMisc.SetTextDynamic(_dfontInfoSub2Date, string.Format("{0}/{1} {2:00}:{3:00}", stMatchData.time.Month, stMatchData.time.Day, stMatchData.time.Hour, stMatchData.time.Minute));
		}
	}
	
	// Network
	public override void Request(int iRequestState, params object[] aParam)
	{
		// The base call runs first. The switch below reads the stored _iRequestState, not the
		// argument.
		base.Request(iRequestState, aParam);
		
		// Without a connection, this returns before showing progress or sending anything.
		if(!BaseScene._loginNet._socket.IsConnected())
			return;
		
		// Registers this scene with the login network before the request is sent.
		BaseScene._loginNet.SetScene(this);
		
		switch(_iRequestState)
		{
		case (int)E_REQUEST_TYPE.E_REQUEST_LEAGUETABLE:
			AMisc.Progress(true, true);
			BaseScene._loginNet._kProxyCache.RequestLeagueTable2(Defines.E_SERVICE.CACHE);
			break;
			
		case (int)E_REQUEST_TYPE.E_REQUEST_OTHER_TEAMINFO:
			AMisc.Progress(true, true);
			// aParam must hold two boxed ints, user number then team id; the (int) unboxing throws
			// on any other type.
			BaseScene._loginNet._kProxyCache.RequestOtherTeamInfo(Defines.E_SERVICE.CACHE, (int)aParam[0], (int)aParam[1]);
			break;
		}
	}
	
	public void ResponseOtherTeamInfo(Defines.STTeamInfo stOtherTeamInfo)
	{
		string strEmblem = string.Format("emb{0}", stOtherTeamInfo.iEmblem);
		// The lineup comes from byRankLineUp. Only players whose formation index for that lineup
		// is below 11 are kept, each wrapped in a STMatchPlayer with only stPlayer set.
		Defines.E_LINEUP eLineUp = (Defines.E_LINEUP)stOtherTeamInfo.byRankLineUp;
		
		List<Defines.STPlayer> listPlayer = (from row in stOtherTeamInfo.listPlayer
			where row.GetTeamFormationIdx(eLineUp) < 11
				select row).ToList();
		
		List<Defines.STLeagueMatch.STMatchPlayer> listMatchPlayer = new List<Defines.STLeagueMatch.STMatchPlayer>();
		for(int i=0; i<listPlayer.Count; i++)
		{
			Defines.STLeagueMatch.STMatchPlayer stMatchPlayer = new Defines.STLeagueMatch.STMatchPlayer();
			stMatchPlayer.stPlayer = listPlayer[i];
			listMatchPlayer.Add(stMatchPlayer);
		}
		
		MP2L.InstantiatePrefab(gameObject, Defines.E_GAMESTYPE.ROOKIELG, Defines.E_RESULT.NONE, stOtherTeamInfo.strTeamName, strEmblem, stOtherTeamInfo.GetFmtFormation(eLineUp), listMatchPlayer, false, Defines.E_MP_RES.OTHER_TEAMINFO, eLineUp);
		// The progress indicator is hidden only after the lineup view has been created.
		AMisc.Progress(false, true);
	}
	
	public void ResponseLeagueTable()
	{
		// InitRegular must run first because it sets _listLeagueTable, which InitInfo searches. In
		// the reverse order, the first response would show no rank.
		InitRegular();
		InitInfo();
	}
	
	// Components : Outlet
	public T3DynamicFont		_dfontTeamName;
	public exSprite			_sprInfoMainEmblem;
	public T3DynamicFont		_dfontInfoMainLeague;

	// Info sub 1
	public RegularRank		_scrRegularRank;
	public T3DynamicFont		_dfontRegularRankFont;
	
	public T3DynamicFont		_dfontInfoSub1GameFont;
	public T3DynamicFont		_dfontInfoSub1WinFont;
	public T3DynamicFont		_dfontInfoSub1DrawFont;
	public T3DynamicFont		_dfontInfoSub1LoseFont;
	public T3DynamicFont		_dfontInfoSub1GoalFont;
	public T3DynamicFont		_dfontInfoSub1ConcFont;
	public T3DynamicFont		_dfontInfoSub1GDFont;
	public T3DynamicFont		_dfontInfoSub1PTSFont;

	public T3DynamicFont		_dfontInfoSub1Game;
	public T3DynamicFont		_dfontInfoSub1Win;
	public T3DynamicFont		_dfontInfoSub1Draw;
	public T3DynamicFont		_dfontInfoSub1Lose;
	public T3DynamicFont		_dfontInfoSub1Goal;
	public T3DynamicFont		_dfontInfoSub1Conc;
	public T3DynamicFont		_dfontInfoSub1GD;
	public T3DynamicFont		_dfontInfoSub1PTS;
	
	// Info sub 2
	public exSprite			_sprInfoSub2Emblem;
	public T3DynamicFont		_dfontInfoSub2TeamName;
	public T3DynamicFont		_dfontInfoSub2Date;
	
	/// <summary>
	/// Moved vertically by Update to follow the list's scroll.
	/// </summary>
	public GameObject		_goGroup;
	public T3SpriteButton		_btnPlayerRank;
	public T3DynamicFont		_dfontPlayerRankFont;
	public T3SpriteButton		_btnBest11;
	public T3DynamicFont		_dfontBest11Font;

	// Header
	public List<T3DynamicFont> _listListBarFont;

    // Components
	GameObject					_goScroll = null;
	public	T3ListViewShuttleVertical	_listView;
	EfficientAdapter 			_adapter;
	List<Defines.STLeagueTable>	_listLeagueTable;
	
	// Sprite	
	public	class EfficientAdapter : T3BaseShuttleAdapter
	{
		/// <summary>
		/// SetData keeps the caller's list without copying, so this normally holds the same list as
		/// the scene and SharedData.
		/// </summary>
		List<Defines.STLeagueTable>						_listData = new List<Defines.STLeagueTable>();
		public Defines.STPositionCount						_stPostionCount = new Defines.STPositionCount();
		
		
		public EfficientAdapter()
		{}
		
		public EfficientAdapter(List<Defines.STLeagueTable> listData)
		{
			SetData(listData);
		}
		
		public void OnDestroy()
		{
			// Because the list is shared, clearing it here also empties the scene's and
			// SharedData's league table.
			_listData.Clear();
		}
		
		public void SetData(List<Defines.STLeagueTable> listData)
		{
			_listData = listData;
		}
		
		public Defines.STPositionCount GetPositionCountInfo()
		{
			return _stPostionCount;
		}
		
		public List<Defines.STLeagueTable> GetData()
		{
			return _listData;
		}
		
		public override void Complete()
		{
			// Hides the progress indicator that Request turned on.
			AMisc.Progress(false, true);
		}
		
		public override int getCount()
		{
			// This counts data entries (at least 11 after padding); getShuttleCount is the
			// separate number of row objects, 12.
			return _listData.Count;
		}
		
		public override int getShuttleCount()
		{
			return 12; // MAX
		}
		
		public override int getShuttleSeekJump()
		{
			return 1;
		}
		
		public override int getShuttleWidth()
		{
			return 200;
		}
		
		public override GameObject getShuttleView(ref GameObject goProto, int iShuttleIdx)
		{
			// goProto is loaded once and kept by the caller through ref. Each call creates a new
			// row named with its shuttle index.
			if(null == goProto)
			{
				goProto = (GameObject)Resources.Load("prefab/Regular/RegularList");
			}
		
			GameObject gIcon = Instantiate(goProto) as GameObject;
			gIcon.name = "RegularList" + iShuttleIdx;
			
			return gIcon;
		}

		public override IEnumerator getShuttleIn(exSprite spriteParent, int iShuttleIdx, int iPosition)
		{
			// Binds the entry at iPosition to the row; iPosition must lie within getCount.
			Defines.STLeagueTable stData = _listData[iPosition];

			SetCell(spriteParent, stData, iPosition);
			
			yield return null;
		}
		
		public override IEnumerator getShuttleOut(exSprite spriteParent, int iShuttleIdx, int iPosition)
		{
			SetCellNull(spriteParent);
			
			yield return null;
		}
		
		// Private
		void SetCell(exSpriteBase spriteCell, Defines.STLeagueTable stData, int iPosition)
		{
			RegularList scRegularList = spriteCell.GetComponent<RegularList>();
			scRegularList.SetRegularList(stData);

			// Own team's row gets highlight 2, and other rows get the transparent highlight.
			if(0 == stData.strTeamName.CompareTo(SharedData.stTeamInfo.strTeamName))
			{
				scRegularList.SetSelectType(2);
			}
			else
			{
				scRegularList.SetSelectType(0);
			}
			
			// Links the button to the row so OnTouchUp case 2000 can read its entry.
			T3BaseButton btnCell = spriteCell.GetComponent<T3BaseButton>();
			if(null != btnCell)
			{
				btnCell._obj = scRegularList;
			}
		}
		
		void SetCellNull(exSpriteBase spriteCell)
		{
		}
	}	
}
