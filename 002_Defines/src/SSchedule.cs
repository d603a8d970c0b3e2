/*
 * Runs the season schedule screen: it filters the shared match list by competition and selected
 * day, feeds the result to a pooled list view through the nested adapter, and fills a next-match
 * panel from the same filtered list. Start fixes the day of season and then calls
 * ResponseLeagueSchedule, which calls SortList and then NextMatch; touch handling, server
 * responses and notifications all rebuild through SortList. Sort type, day of season, the pending
 * next-match day and the one-time notice are static, so they carry over between scene instances
 * until DeDestroy resets them. Touches store the chosen row in _stSchedule, and later requests and
 * responses read it from there.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class SSchedule : GameScene
{
	public enum SORT_TYPE { SORT_TYPE_TIME_DESC = 0 }	// SortList type 0: all games
	#region DEFINE
	/// <summary>
	/// Numbering starts at 1; Request hides the progress indicator again for any state it does not
	/// recognise.
	/// </summary>
	private enum E_REQUEST_TYPE
	{
		E_REQUEST_LEAGUESCHEDULE = 1,
		E_REQUEST_LEAGUEMATCHRESULT,
		E_REQUEST_MATCHREWARD,
		E_REQUEST_CHANGE_LINEUP,
	}
	#endregion DEFINE

	#region CLASS_VALUE
	/// <summary>
	/// Set in Awake and cleared in DeDestroy.
	/// </summary>
	public static SSchedule			_this;
	/// <summary>
	/// Filter index 0–5 read by SortList; values outside 1–5 fall back to 0 there.
	/// </summary>
	private static int				_iSortType;
	#endregion CLASS_VALUE

	#region PUBLIC_VALUE
	/// <summary>
	/// Needs at least six tabs, because SortList checks _listSort[5 - _iSortType]; the list
	/// therefore holds the tabs in reverse sort-type order.
	/// </summary>
	public List<T3BaseButton>		_listSort;
	public List<T3DynamicFont>		_listSortFont;

	public T3DynamicFont			_dfontTeamName;
	public T3DynamicFont			_dfontDay;

	/// <summary>
	/// Reads rows from _adapter, which Start attaches.
	/// </summary>
	public T3ListViewShuttleVertical _listView;

	/// <summary>
	/// Moved vertically every frame by Update to follow the list's scroll object.
	/// </summary>
	public GameObject				_goGroup;
	/// <summary>
	/// Looked up by hierarchy path on the first Update rather than assigned in the editor.
	/// </summary>
	private GameObject				_goScroll;

	public T3DynamicFont			_dfontNextMatchLeague;
	public T3DynamicFont			_dfontNextMatchDate;
	public T3DynamicFont			_dfontNextMatchLeft;
	public exSprite					_sprNextMatchLeftEmblem;
	public T3DynamicFont			_dfontNextMatchRight;
	public exSprite					_sprNextMatchRightEmblem;
	public T3BaseButton				_btnNextMatchResult;
	public T3DynamicFont			_dfontNextMatchResult;
	public exSprite					_sprNextMatchReward;

	public List<T3DynamicFont>		_listListBarFont;

	/// <summary>
	/// A total-day number, not a day of season; SortList turns it into a day of season at most once
	/// and then resets it to -1.
	/// </summary>
	public static int				_iNextMatchDay = -1;
	#endregion PUBLIC_VALUE

	#region PRIVATE_VALUE
	private EfficientAdapter _adapter;
	private List<Defines.STSchedule>
									_listSchedule;

	/// <summary>
	/// Chosen by NextMatch, and also stored on _btnNextMatchResult so a touch on that button opens
	/// the same match.
	/// </summary>
	private Defines.STSchedule		_stScheduleNext;		// 다음경기 정보 셋팅
	/// <summary>
	/// The row last acted on; later requests, Replay and several responses read it, so it must be
	/// set before those run.
	/// </summary>
	private Defines.STSchedule		_stSchedule;
	/// <summary>
	/// 1-based; -1 means no day has been chosen yet, and Start then takes the team's current day.
	/// </summary>
	private static int				_iDayOfSeason = -1;		// 현재 시즌일(항상 기준일 1일)
	/// <summary>
	/// While true, a pending _iNextMatchDay may overwrite the day; SortList clears it after it uses
	/// one.
	/// </summary>
	private static bool				_bDayOfSeasonCheck = true;
	/// <summary>
	/// Upper bound for the "next day" button; updated only when the filtered list is not empty.
	/// </summary>
	private int						_iLastDayOfSeason;		// 현재 시즌중 경기있는 마지막 날

	/// <summary>
	/// Makes the adapter show its notice toast only once, until DeDestroy clears it.
	/// </summary>
	public static bool				_bNotiOnce = false;
	#endregion PRIVATE_VALUE

	private GameObject _goNextMatchBJ = null;
	private GameObject _goMyBJ = null;
	#region FUNCTION_COMMON
	/** 전역 변수 초기화 */
	public void DeDestroy()
	{
		// Sets every static back to its starting sentinel so the next instance of the scene starts
		// fresh.
		_this = null;
		_iSortType = 0;

		_bNotiOnce = false;

		_iNextMatchDay = -1;
		_iDayOfSeason = -1;
		_bDayOfSeasonCheck = true;
	}

	/** 정렬할 타입 저장 */
	public static void SetSortType(int iSortType, int iNextMatchDay = -1)
	{
		// Only stores the values; they take effect on the next SortList call. Pass a total-day
		// number as iNextMatchDay to jump the view to that day.
		_iSortType = iSortType;
		_iNextMatchDay = iNextMatchDay;
	}

	/** 현재 시즌일 저장 */
	public static void SetDayOfSeason(int iDayOfSeason)
	{
		// Re-arming the check flag lets a pending _iNextMatchDay override this day on the next
		// sort.
		_iDayOfSeason = iDayOfSeason;
		_bDayOfSeasonCheck = true;
	}
	#endregion FUNCTION_COMMON

	#region FUNCTION_LIFE
	/** Init */
	public override void Awake()
	{
		base.Awake();

		_this = this;

		// Tab labels take consecutive game text IDs starting at 495; list-bar labels below start
		// at 508.
		for (int i = 0; i < _listSortFont.Count; i++)
		{
			AMiscGame.SetGameText(_listSortFont[i], 495 + i);
		}

		for (int i = 0; i < _listListBarFont.Count; i++)
		{
			AMiscGame.SetGameText(_listListBarFont[i], 508 + i);
		}
	}

	/** 초기화 */
	public override void Start()
	{
		base.Start();

		// BG 초기화
		SRoot._this.SetBG("bg_green");

		// 정렬탭 셋팅
		float fTime = 0.4f;
		// Each tab slides to local y 0 over 0.4 s, with delays 0.4, 0.5, 0.6 s and so on, so the
		// tabs arrive one after another.
		for (int i = 0; i < _listSort.Count; i++)
		{
			_listSort[i].SetChecked(false);
			iTween.MoveTo(_listSort[i].gameObject,
						  iTween.Hash("y", 0.0f, "islocal", true, "easeType", iTween.EaseType.easeOutExpo,
									  "delay", fTime, "time", 0.4f));
			fTime += 0.1f;
		}

		_listSchedule = new List<Defines.STSchedule>();
		_adapter = new EfficientAdapter();
		_listView.SetAdapter(_adapter);

		// Keeps a day already chosen in an earlier visit; the team's day is used only when none is
		// stored.
		if (-1 == _iDayOfSeason && _bDayOfSeasonCheck)
		{
			_iDayOfSeason = SharedData.stTeamInfo.iDayOfSeason;
		}

		// 리그 일정 응답
		ResponseLeagueSchedule();

		// 리그경기 결과를 받자마자 씬을 전환하지 않도록 처리
		if (SMatch._bRestart)
		{
			// The flag is cleared before changing scene so the return trip does not start the
			// match again. The match is found by both schedule and game ID in the unfiltered
			// shared list.
			SMatch._bRestart = false;

			Defines.STSchedule stSchedule = SharedData.listSchedule.Find(element => element.iScheduleID == SMatch._stMatchInfo.iScheduleID && element.iGameID == SMatch._stMatchInfo.iGameID);
			if (null != stSchedule)
			{
				SetMatchInfo(Defines.E_MATCHTYPE.PLAY, stSchedule);
				SMainMenu._this.ChangeScene("SMatch", false, false, null);
			}
			else
			{
				Toast("ERROR - RankMatch Start", 3.0f);
			}
		}

		// Hides any progress indicator left from loading into this scene.
		AMisc.Progress(false, true, -1);
	}

	/** Update */
	public override void Update()
	{
		if (null != _goScroll)
		{
			// Clamps the scroll y to [-228, -15] and shifts it by 228, so the group moves between
			// 0 and 213; for example, scroll y -100 gives group y 128, and -300 is clamped to -228
			// and gives 0.
			float fy = _goScroll.transform.localPosition.y;

			if (-228.0f > fy)
			{
				fy = -228.0f;
			}

			if (-15.0f < fy)
			{
				fy = -15.0f;
			}

			fy += 228.0f;
			_goGroup.transform.localPosition = new Vector3(_goGroup.transform.localPosition.x, fy, _goGroup.transform.localPosition.z);
		}
		else
		{
			// First frame: once the scroll object is found, both objects are reset to their top
			// positions (scroll -228, group 0).
			_goScroll = GameObject.Find("SSchedule/Group/List/Scroll");
			_goScroll.transform.localPosition = new Vector3(_goScroll.transform.localPosition.x, -228.0f, _goScroll.transform.localPosition.z);
			_goGroup.transform.localPosition = new Vector3(_goGroup.transform.localPosition.x, 0.0f, _goGroup.transform.localPosition.z);
		}
	}
	#endregion FUNCTION_LIFE

	#region FUNCTION_UI
	private void InitScroll()
	{
		// Clears the list view and puts the header group back at its top position before the rows
		// are rebuilt.
		_listView.Clear();
		_goGroup.transform.localPosition = new Vector3(_goGroup.transform.localPosition.x, 0.0f, _goGroup.transform.localPosition.z);
	}

	/** 클릭 이벤트 처리 */
	public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
		// Ignores touches while a loading screen is running.
		if (T3Loading.IsRun()) return;

		switch (button.iTag)
		{
		case 4001:
		{
			// Row buttons carry their STSchedule in _obj; SetCell in the adapter puts it there.
			_stSchedule = (Defines.STSchedule)button._obj;

			if (null != _stSchedule)
			{
				switch (_stSchedule.eResult)
				{
				case Defines.E_RESULT.RESULT:
				{
					SetMatchInfo(Defines.E_MATCHTYPE.RESULT, _stSchedule);
					
					// The match info is set first; the server's reply arrives in
					// ResponseLeagueMatchResult, which opens the result prefab.
					Request(
						(int)E_REQUEST_TYPE.E_REQUEST_LEAGUEMATCHRESULT,
						_stSchedule.iGameID,
						_stSchedule.iScheduleID,
						_stSchedule.eGameType,
						0
					);
				}
				break;
				case Defines.E_RESULT.READY:
				{
					SetMatchInfo(Defines.E_MATCHTYPE.READY, _stSchedule);
					SMainMenu._this.ChangeScene("SMatch", false, false, null);
				}
				break;
				case Defines.E_RESULT.PLAY:
				{
					T3Time timeNow = new T3Time(SharedData.iServerTimeSec);
					T3Time timePlay = _stSchedule.time;

					// Uses the later of the scheduled time and the real start time when a real
					// time exists.
					if (null != _stSchedule.timeReal && _stSchedule.time.Ticks < _stSchedule.timeReal.Ticks)
					{
						timePlay = _stSchedule.timeReal;
					}

					long nOffset = timePlay.Ticks - timeNow.Ticks;

					// Entry is refused only when the start lies more than 360 ticks before now;
					// for example, start 1000 and now 1400 gives -400 and is refused, while now
					// 1300 gives -300 and enters.
					if (-360f > nOffset)
					{
						Toast(StringData.GetStringFromGameText(T3Lua.GetString("NO_ENTRANCE")), 3.0f);
					}
					else
					{
						SetMatchInfo(Defines.E_MATCHTYPE.PLAY, _stSchedule);
						SMainMenu._this.ChangeScene("SMatch", false, false, null);
					}
				}
				break;
				case Defines.E_RESULT.NONE:
				{
					SetMatchInfo(Defines.E_MATCHTYPE.INFO, _stSchedule);
					SMainMenu._this.ChangeScene("SMatch", false, false, null);
				}
				break;
				}
			}
		}
		break;
		case 4002:
		{	// 리그 리스트 결과 버튼
			// The result button is a child of the row, so the schedule is read from the parent
			// button's _obj.
			_stSchedule =
				(Defines.STSchedule)button.transform.parent.GetComponent<T3BaseButton>()._obj;
			
			if (null != _stSchedule)
			{
				SetMatchInfo(Defines.E_MATCHTYPE.RESULT, _stSchedule);
				SMainMenu._this.ChangeScene("SMatch", false, false, null);
			}
		}
		break;
		case 4021:
		case 4022:
		case 4023:
		case 4024:
		case 4025:
		case 4026:
		{	// 정렬
			// Tags 4021–4026 map to sort types 0–5.
			SortList(button.iTag - 4021);
		}
		break;
		case 4031:
		{	// 이전
			// Day 1 is the lower bound; SortList rebuilds the list for the new day.
			if (1 < _iDayOfSeason)
			{
				_iDayOfSeason--;
				AMisc.SetTextDynamic(_dfontDay, string.Format(StringData.GetStringFromGameText(T3Lua.GetString("SSCHEDULE", 1)), _iDayOfSeason));
				SortList();
			}
		}
		break;
		case 4032:
		{	// 다음
			// 날짜 이동 시 경기가 있는 마지막 날 이후로는 움직이지 않도록 처리
			if (_iLastDayOfSeason > _iDayOfSeason)
			{
				_iDayOfSeason++;
				AMisc.SetTextDynamic(_dfontDay, string.Format(StringData.GetStringFromGameText(T3Lua.GetString("SSCHEDULE", 1)), _iDayOfSeason));
				SortList();
			}
		}
		break;
		case 4033:
		case 4034:
		case 4035:
		{	// 출전멤버 설정
			// Tags 4033–4035 send lineup byte 0–2 for the row that owns the touched button;
			// _stSchedule must be set first because Request reads it.
			ScheduleList list =
				button.gameObject.GetComponentInParent<ScheduleList>();
			
			if (null != list)
			{
				_stSchedule = (Defines.STSchedule)list._btnResult.GetComponent<T3BaseButton>()._obj;

				Request(
					(int)E_REQUEST_TYPE.E_REQUEST_CHANGE_LINEUP,
					(byte)(button.iTag - 4033)
				);

				// The checked lineup is shown at once, before ResponseChangeLineUp arrives.
				list._scrLineup.SetCheck(button);
			}
		}
		break;
		}
	}
	
	/**
	 * Match 씬에 넘길 데이터를 셋팅 (SMatch.cs에서 받아 사용)
	 */
	public static void SetMatchInfo(Defines.E_MATCHTYPE eMatchType, Defines.STSchedule stScheduleResult)
	{
		// Copies the row into SMatch's static match info, which the SMatch scene reads after
		// ChangeScene; lineup bytes are cast to E_LINEUP and the team ID to int.
		SMatch._stMatchInfo.eMatchType		= eMatchType;
		SMatch._stMatchInfo.iGameID			= stScheduleResult.iGameID;
		SMatch._stMatchInfo.iScheduleID		= stScheduleResult.iScheduleID;
		SMatch._stMatchInfo.eGamesType		= stScheduleResult.eGameType;
		SMatch._stMatchInfo.iGamesLevel		= stScheduleResult.iGameLevel;
		SMatch._stMatchInfo.iGamesNode		= stScheduleResult.iGameNode;
		SMatch._stMatchInfo.iRound			= stScheduleResult.usRound;
		SMatch._stMatchInfo.strTeamName		= stScheduleResult.strTeamName;
		SMatch._stMatchInfo.time			= stScheduleResult.time;
		SMatch._stMatchInfo.eHomeAway		= stScheduleResult.eHomeAway;
		SMatch._stMatchInfo.iUserNumber		= stScheduleResult.iUserNumber;
		SMatch._stMatchInfo.iTeamID			= (int)stScheduleResult.uiTeamID;
		SMatch._stMatchInfo.iEmblem			= stScheduleResult.iEmblem;
		SMatch._stMatchInfo.eLineUp1		= (Defines.E_LINEUP)stScheduleResult.byLineUp1;
		SMatch._stMatchInfo.eLineUp2		= (Defines.E_LINEUP)stScheduleResult.byLineUp2;
	}

	/** 리플레이 시작 */
	public void Replay()
	{
		// Uses _stSchedule, so a row must have been touched before this is called.
		SetMatchInfo(Defines.E_MATCHTYPE.REPLAY, _stSchedule);
		SMainMenu._this.ChangeScene("SMatch", false, false, null);
	}
	#endregion FUNCTION_UI

	#region FUNCTION_CUSTOM
	/** 정렬 */
	void SortList(int iSortType = -1, bool bRefresh = true)
	{
		// -1 keeps the current sort type; bRefresh is passed through to the adapter's notify call.
		InitScroll();

		if (iSortType != -1)
		{
			_iSortType = iSortType;
		}

		_listSchedule.Clear();

		// Case 1 keeps league games, 2 ranking games, 3 cup games, 4 user friendlies and 5 world
		// tour and challenge games; any other value resets to 0 and keeps every game.
		switch (_iSortType)
		{
		case 1: _listSchedule.AddSchedule(SharedData.listSchedule.Where(row => (row.eGameType == Defines.E_GAMESTYPE.PROLG || row.eGameType == Defines.E_GAMESTYPE.AMALG || row.eGameType == Defines.E_GAMESTYPE.ROOKIELG)).ToList()); break;
		case 2: _listSchedule.AddSchedule(SharedData.listSchedule.Where(row => (row.eGameType == Defines.E_GAMESTYPE.FRIENDLYRANKING || row.eGameType == Defines.E_GAMESTYPE.DAILYRANKING)).ToList()); break;
		case 3: _listSchedule.AddSchedule(SharedData.listSchedule.Where(row => (row.eGameType == Defines.E_GAMESTYPE.AMA1LGCUP || row.eGameType == Defines.E_GAMESTYPE.AMA2LGCUP || row.eGameType == Defines.E_GAMESTYPE.AMA3LGCUP ||
																				row.eGameType == Defines.E_GAMESTYPE.PROLGCUP || row.eGameType == Defines.E_GAMESTYPE.FACUP || row.eGameType == Defines.E_GAMESTYPE.FREECUP ||
																				row.eGameType == Defines.E_GAMESTYPE.SILVERCUP || row.eGameType == Defines.E_GAMESTYPE.GOLDCUP || row.eGameType == Defines.E_GAMESTYPE.CHAMPIONCUP)).ToList()); break;
		case 4: _listSchedule.AddSchedule(SharedData.listSchedule.Where(row => row.eGameType == Defines.E_GAMESTYPE.USERFRIENDLY).ToList()); break;
		case 5: _listSchedule.AddSchedule(SharedData.listSchedule.Where(row => row.eGameType == Defines.E_GAMESTYPE.WORLDTOUR || row.eGameType == Defines.E_GAMESTYPE.WORLDCHALLENGE).ToList()); break;
		default: 
			{
				_iSortType = 0;
				_listSchedule.AddSchedule(SharedData.listSchedule);
			}
			break;
		}

		T3Time timeStart = new T3Time(SharedData.stTeamInfo.iDayOfSeasonStart);
		// Total-day number of the season start; day of season d maps to total day iStartTotalDay +
		// d - 1.
		int iStartTotalDay = timeStart.GetTotalDay;

		if (-1 != _iNextMatchDay)
		{
			if (_bDayOfSeasonCheck)
			{
				// For example, season start total day 200 and next match day 203 give day of
				// season 4.
				_iDayOfSeason = _iNextMatchDay - iStartTotalDay + 1;
				_bDayOfSeasonCheck = false;
			}

			_iNextMatchDay = -1;
		}

		if (0 < _listSchedule.Count)
		{
			int nTime = timeStart.GetTotalTime;

			// 리스트 출력시 현재 시간이후 경기 부터 보여주기
			List<Defines.STSchedule> listStBefore = _listSchedule.Where(row => row.time.GetTotalDay == (iStartTotalDay + _iDayOfSeason - 1)).ToList();
			List<Defines.STSchedule> listSTAfter = _listSchedule.Where(row => row.time.GetTotalDay == (iStartTotalDay + _iDayOfSeason)).ToList();

			listStBefore = listStBefore.Where(row => row.time.GetTotalTime > nTime).ToList();
			listSTAfter = listSTAfter.Where(row => row.time.GetTotalTime < nTime).ToList();

			// 현재 경기 시간이전 경기 셔플효과를 위해 순서변경
			_listSchedule.Clear();
			// 현재 시간 이전 날짜에서 현재 시간이후는 다음날과 합치기
			_listSchedule = listStBefore;

			for (int i = 0; i < listSTAfter.Count; ++i)
				_listSchedule.Add(listSTAfter[i]);

			// 날짜 이동 시 경기가 있는 마지막 날 이후로는 움직이지 않도록 처리
			_iLastDayOfSeason = SharedData.listSchedule[SharedData.listSchedule.Count - 1].time.GetTotalDay - iStartTotalDay + 1;
		}

		// Pads the list up to 11 rows with blank schedules; later code skips rows whose game ID,
		// schedule ID or team ID is 0.
		for (int i = _listSchedule.Count; i < 11; ++i)
		{	// 12칸 이상 생성하지 않으면 이펙트가 꼬이기 때문에 임시로 DATA_NULL로 채워넣기
			_listSchedule.Add(new Defines.STSchedule());
		}

		// clear current collection and add
		_adapter.SetData(_listSchedule);
		// The adapter keeps a reference to _listSchedule, not a copy, so later in-place changes to
		// these rows show in the view.
		_adapter.notifyDataSetChanged(bRefresh);

		for (int i = 0; i < _listSort.Count; i++)
		{
			_listSort[i].SetChecked(false);
		}
		// Tab index is reversed from sort type: type 0 checks tab 5 and type 5 checks tab 0.
		_listSort[5 - _iSortType].SetChecked(true);

		AMisc.SetTextDynamic(_dfontDay, string.Format(StringData.GetStringFromGameText(T3Lua.GetString("SSCHEDULE", 1)), _iDayOfSeason));

		// The next-match panel is chosen from the filtered, padded list, so it follows the current
		// filter and day.
		NextMatch();
	}

	/** 다음 경기 정보 출력 */
	void NextMatch()
	{
		// Order of choice: the last READY or PLAY row, then the first NONE row with real IDs, then
		// the last RESULT row.
		_stScheduleNext = null;

		if (0 < _listSchedule.Count)
		{
			// 진행중인 경기가 있는지 확인
			for (int i = _listSchedule.Count - 1; 0 <= i; i--)
			{
				if (_listSchedule[i].eResult == Defines.E_RESULT.READY || _listSchedule[i].eResult == Defines.E_RESULT.PLAY)
				{
					_stScheduleNext = _listSchedule[i];
					break;
				}
			}

			// 진행중인 경기가 없을경우 가장 시간이 가까운 경기로
			if (null == _stScheduleNext)
			{
				for (int i = 0; i < _listSchedule.Count; i++)
				{
					if (0 == _listSchedule[i].iGameID
						|| 0 == _listSchedule[i].iScheduleID) continue;

					if (Defines.E_RESULT.NONE == _listSchedule[i].eResult)
					{
						_stScheduleNext = _listSchedule[i];
						break;
					}
				}
			}

			// 위에 경기가 없으면 결과 재생
			if (null == _stScheduleNext)
			{
				for (int i = _listSchedule.Count - 1; 0 <= i; i--)
				{
					if (_listSchedule[i].eResult == Defines.E_RESULT.RESULT)
					{
						_stScheduleNext = _listSchedule[i];
						break;
					}
				}
			}
		}

		// UI 셋팅
		if (null != _stScheduleNext)
		{
			string strLeagueName = AMiscGame.GetLeagueName(_stScheduleNext.eGameType, _stScheduleNext.iGameLevel);
			AMisc.SetTextDynamic(_dfontNextMatchLeague, AMiscGame.GetLeagueName(_stScheduleNext.eGameType, _stScheduleNext.iGameLevel));

			// Shown as month/day and zero-padded hour:minute, for example 3/7 09:05.
			DateTime date = _stScheduleNext.time.GetDate(true);
			AMisc.SetTextDynamic(_dfontNextMatchDate, string.Format("{0}/{1} {2:00}:{3:00}", date.Month, date.Day, date.Hour, date.Minute));

			// For home games the player's team goes on the left and the opponent on the right;
			// away games swap the sides.
			if (Defines.E_HOMEAWAY.HOME == _stScheduleNext.eHomeAway)
			{
				AMisc.SetTextDynamic(_dfontNextMatchLeft, SharedData.stTeamInfo.strTeamName);
				AMisc.SetImageByWeb(_sprNextMatchLeftEmblem.gameObject, string.Format("emb{0}", SharedData.stTeamInfo.iEmblem), "emblem");
				AMisc.SetTextDynamic(_dfontNextMatchRight, _stScheduleNext.strTeamName);
				AMisc.SetImageByWeb(_sprNextMatchRightEmblem.gameObject, string.Format("emb{0}", _stScheduleNext.iEmblem), "emblem");
			}
			else
			{
				AMisc.SetTextDynamic(_dfontNextMatchLeft, _stScheduleNext.strTeamName);
				AMisc.SetImageByWeb(_sprNextMatchLeftEmblem.gameObject, string.Format("emb{0}", _stScheduleNext.iEmblem), "emblem");
				AMisc.SetTextDynamic(_dfontNextMatchRight, SharedData.stTeamInfo.strTeamName);
				AMisc.SetImageByWeb(_sprNextMatchRightEmblem.gameObject, string.Format("emb{0}", SharedData.stTeamInfo.iEmblem), "emblem");
			}

			// A transparent texture hides the reward icon instead of disabling the sprite.
			if (Defines.E_REWARD_ICON.SHOW == _stScheduleNext.eReward)
			{
				AMisc.SetImage(_sprNextMatchReward, "Images/Schedule/schedule_reward");
			}
			else
			{
				AMisc.SetImage(_sprNextMatchReward, AMiscGame._texTrans);
			}

			_btnNextMatchResult.SetChecked(true);
			_btnNextMatchResult.SetCollide(true);
			// Stores the schedule on the button so a touch on it acts on the same match.
			_btnNextMatchResult._obj = _stScheduleNext;

			// Each result state picks its own button art and label text ID: RESULT 504, PLAY 502,
			// READY 503, NONE 501.
			switch (_stScheduleNext.eResult)
			{
			case Defines.E_RESULT.RESULT:
			{
				_btnNextMatchResult.SetImage(
					"Images/Schedule/schedule_lang_type_result_n",
					"Images/Schedule/schedule_lang_type_result_p",
					string.Empty);
				AMiscGame.SetGameText(_dfontNextMatchResult, 504);
			}
			break;
			case Defines.E_RESULT.PLAY:
			{
				_btnNextMatchResult.SetImage(
					"Images/Schedule/schedule_lang_type_play_n",
					"Images/Schedule/schedule_lang_type_play_p",
					string.Empty);
				AMiscGame.SetGameText(_dfontNextMatchResult, 502);
			}
			break;
			case Defines.E_RESULT.READY:
			{
				_btnNextMatchResult.SetImage(
					"Images/Schedule/schedule_lang_type_ready_n",
					"Images/Schedule/schedule_lang_type_ready_p",
					string.Empty);
				AMiscGame.SetGameText(_dfontNextMatchResult, 503);
			}
			break;
			case Defines.E_RESULT.NONE:
			{
				_btnNextMatchResult.SetImage(
					"Images/Schedule/schedule_lang_type_info_n",
					"Images/Schedule/schedule_lang_type_info_p",
					string.Empty);
				AMiscGame.SetGameText(_dfontNextMatchResult, 501);
			}
			break;
			}
		}
		else
		{
			// No match found: the panel shows a fallback text, every other field is blanked, and
			// the button can no longer be touched.
			AMisc.SetTextDynamic(_dfontNextMatchLeague, StringData.GetStringFromGameText(T3Lua.GetString("SSCHEDULE", 2)));
			AMisc.SetTextDynamic(_dfontNextMatchDate, string.Empty);
			AMisc.SetTextDynamic(_dfontNextMatchLeft, string.Empty);
			AMisc.SetImage(_sprNextMatchLeftEmblem, AMiscGame._texTrans);
			AMisc.SetTextDynamic(_dfontNextMatchRight, string.Empty);
			AMisc.SetImageByWeb(_sprNextMatchRightEmblem.gameObject, string.Format("emb{0}", SharedData.stTeamInfo.iEmblem), "emblem");
			AMisc.SetImage(_sprNextMatchRightEmblem, AMiscGame._texTrans);
			_btnNextMatchResult.SetChecked(false);
			_btnNextMatchResult.SetCollide(false);
			_btnNextMatchResult._obj = null;
			_btnNextMatchResult.SetImage(
				"Images/Common/transparence",
				"Images/Common/transparence",
				string.Empty);
			AMisc.SetTextDynamic(_dfontNextMatchResult, string.Empty);
			AMisc.SetImage(_sprNextMatchReward, AMiscGame._texTrans);

			// Destroy My Team Maru
			if(_goMyBJ != null)
				DestroyImmediate(_goMyBJ);

			// Destroy Next Maru
			if(_goNextMatchBJ != null)
				DestroyImmediate(_goNextMatchBJ);
		}
	}
	#endregion FUNCTION_CUSTOM

	#region FUNCTION_SERVER_COMM
	/** 서버 요청 */
	public override void Request(int iRequestState, params object[] aParam)
	{
		// The switch below reads _iRequestState, a field of the base class, not the iRequestState
		// argument.
		base.Request(iRequestState, aParam);

		// Returns before showing progress when the socket is disconnected.
		if (false == BaseScene._loginNet._socket.IsConnected()) return;

		// The matching response handlers hide this indicator again.
		AMisc.Progress(true, true, -1);

		// Sends the server's replies for this request to this scene's Response and Notify methods.
		BaseScene._loginNet.SetScene(this);

		switch (_iRequestState)
		{
		case (int)E_REQUEST_TYPE.E_REQUEST_LEAGUESCHEDULE:
		{
			BaseScene._loginNet._kProxyCache.RequestLeagueSchedule2(
				Defines.E_SERVICE.CACHE
			);
		}
		break;
		case (int)E_REQUEST_TYPE.E_REQUEST_LEAGUEMATCHRESULT:
		{
			// Each parameter is unboxed with (int), so callers must pass int values (or enums with
			// int storage) in this order: game ID, schedule ID, game type, and a fourth value.
			BaseScene._loginNet._kProxyCache.RequestLeagueMatchResult2(
				Defines.E_SERVICE.CACHE,
				(int)aParam[0],
				(int)aParam[1],
				(int)aParam[2],
				(int)aParam[3]
			);
		}
		break;
		case (int)E_REQUEST_TYPE.E_REQUEST_MATCHREWARD:
		{
			BaseScene._loginNet._kProxyCache.RequestMatchReward(
				Defines.E_SERVICE.CACHE,
				(int)aParam[0],
				(int)aParam[1],
				(int)aParam[2]
			);
		}
		break;
		case (int)E_REQUEST_TYPE.E_REQUEST_CHANGE_LINEUP:
		{
			// Takes the match from _stSchedule; the only parameter is the lineup, which must be
			// passed as a boxed byte.
			BaseScene._loginNet._kProxyCache.RequestChangeLineUp(
				Defines.E_SERVICE.CACHE,
				(int)_stSchedule.eGameType,
				_stSchedule.iGameID,
				_stSchedule.iScheduleID,
				(int)_stSchedule.uiTeamID,
				(byte)aParam[0]
			);
		}
		break;
		default: AMisc.Progress(false, true, -1); break;
		}
	}

	/** 리그 시즌정보 응답 */
	public void ResponseLeagueSchedule()
	{
		// Inserts the team name into game text 266, then re-applies the stored sort type, which
		// rebuilds the list and the next-match panel.
		AMisc.SetTextDynamic(_dfontTeamName, string.Format(AMiscGame.GetGameText(266), SharedData.stTeamInfo.strTeamName));

		// 리그 일정 세팅
		SortList(_iSortType);
	}


	/** 리그경기 결과 응답 */
	public void ResponseLeagueMatchResult(int nGamesId, int nScheduleId, Defines.STLeagueMatch stLeagueMatch)
	{
		// Looks up the schedule in the adapter's filtered list by schedule ID only. If no row
		// matches, both lineups stay FIRST.
		List<Defines.STSchedule> list = _adapter.GetData();
		Defines.E_LINEUP eLineUpMy = Defines.E_LINEUP.FIRST;
		Defines.E_LINEUP eLineUpOp = Defines.E_LINEUP.FIRST;

		Defines.STSchedule stSchedule = list.Find(element => element.iScheduleID == nScheduleId);
		if (null != stSchedule)
		{
			stSchedule.eReward = Defines.E_REWARD_ICON.HIDE;
			if (Defines.E_HOMEAWAY.HOME == stSchedule.eHomeAway)
			{
				// Lineup 1 belongs to the home side, so the player's lineup depends on home or
				// away.
				eLineUpMy = (Defines.E_LINEUP)stSchedule.byLineUp1;
				eLineUpOp = (Defines.E_LINEUP)stSchedule.byLineUp2;
			}
			else
			{
				eLineUpMy = (Defines.E_LINEUP)stSchedule.byLineUp2;
				eLineUpOp = (Defines.E_LINEUP)stSchedule.byLineUp1;
			}
		}

		// Stores the result in SMatch's static result data for later use.
		SMatch._stMatchResult._iGamesId = nGamesId;
		SMatch._stMatchResult._iScheduleId = nScheduleId;
		SMatch._stMatchResult._bResultData = true;
		SMatch._stMatchResult._stLeagueMatch = stLeagueMatch;

		// Home/away and game type come from _stSchedule, the touched row, not from the row found
		// above.
		ScheduleResult.InstantiatePrefab(
			gameObject,
			ScheduleResult.E_TWEEN_TYPE.SCHEDULE,
			stLeagueMatch,
			_stSchedule.eHomeAway,
			_stSchedule.eGameType,
			gameObject.name,
			true,
			true,
			nGamesId,
			nScheduleId,
			eLineUpMy,
			eLineUpOp
		);
	}

	/** 매치 보상출력 요청 */
	public void RequestMatchReward(int nGamesID, int nScheduleID, int nGameType)
	{
		Request(
			(int)E_REQUEST_TYPE.E_REQUEST_MATCHREWARD,
			nGamesID,
			nScheduleID,
			nGameType
		);
	}

	/** 보상아이템 응답 */
	public void ResponseMatchReward(int nGamesId, int nScheduleId, byte byRet, int nFund, int nDPoint, int nTotalFund, int nTotalDPoint,
									List<Defines.STItems> listItems, int nFundBuff, int nDPointBuff)
	{
		// Hides the reward icon in the next-match panel by its hierarchy path.
		AMisc.SetImage("Group/Info/Sub1/btnResult/sprReward", AMiscGame._texTrans);

		_stSchedule.eReward = Defines.E_REWARD_ICON.HIDE;

		// Redraws the reward icon on each active row; only real rows (non-zero game and schedule
		// IDs) whose reward is SHOW keep it.
		List<GameObject> listScheduleGo = _adapter.GetGo();
		for (int i = 0; i < listScheduleGo.Count; i++)
		{
			ScheduleList list = listScheduleGo[i].GetComponent<ScheduleList>();
			if (list.gameObject.activeSelf)
			{
				if (0 != list._stSchedule.iGameID
					&& 0 != list._stSchedule.iScheduleID
					&& Defines.E_REWARD_ICON.SHOW == list._stSchedule.eReward)
				{
					AMisc.SetImage(listScheduleGo[i].name + "/Reward", "Images/Schedule/schedule_reward");
				}
				else
				{
					AMisc.SetImage(listScheduleGo[i].name + "/Reward", AMiscGame._texTrans);
				}
			}
		}

		// Forwards the reward details to the result popup only when one is open.
		if (null != ScheduleResult._this)
		{
			ScheduleResult._this.ResponseMatchReward(nGamesId, nScheduleId, byRet, nFund, nDPoint, nTotalFund, nTotalDPoint, listItems, nFundBuff, nDPointBuff);
		}

		AMisc.Progress(false, true, -1);
	}

	/** Match Start (최초 경기 시작시) */
	public void NotifyMatchStart(int nTeamId1, int nTeamId2, int nGamesId, int nScheduleId, int nGamesType, int nTime)
	{
		// Searches the filtered list by both IDs, then resorts without refreshing the view.
		Defines.STSchedule stSchedule = _listSchedule.Find(element => element.iGameID == nGamesId && element.iScheduleID == nScheduleId);
		if (null != stSchedule)
		{
			stSchedule.eResult = Defines.E_RESULT.PLAY;
			SortList(-1, false);
		}
		AMisc.Progress(false, true, -1);
	}

	/** GamesType Notify (남은 경기 정보 요청) */
	public void NotifyGamesType(Defines.E_GAMESTYPE eGameType)
	{
		// The game type is not used; the whole league schedule is requested again.
		Request((int)E_REQUEST_TYPE.E_REQUEST_LEAGUESCHEDULE);
	}

	/** 리그 종료시 (이를테면 승강전이 끝나고 승리했을때 다음시즌으로 변경) */
	public void NotifyLeagueResult()
	{
		SortList(-1);
		AMisc.Progress(false, true, -1);
	}

	/** 라인업 변경 */
	public void ResponseChangeLineUp(int nResult, byte byLineUp)
	{
		// Progress is hidden before the null check, so it also clears when no row is selected.
		AMisc.Progress(false, true, -1);

		if (null == _stSchedule) return;

		// Lineup 1 belongs to the home side, matching the orientation used in
		// ResponseLeagueMatchResult; nResult is not checked.
		if (Defines.E_HOMEAWAY.HOME == _stSchedule.eHomeAway)
		{
			_stSchedule.byLineUp1 = byLineUp;
		}
		else
		{
			_stSchedule.byLineUp2 = byLineUp;
		}
	}
	#endregion FUNCTION_SERVER_COMM

	#region EfficientAdapter

	/// <summary>
	/// Adapter between the schedule list and the pooled list view: it holds the current rows by
	/// reference and records each view it creates so responses can reach them later.
	/// </summary>
	public class EfficientAdapter : T3BaseShuttleAdapter
	{
		public delegate void AdapterComplete();

		private List<Defines.STSchedule> _listData;
		private List<GameObject> _listGo;

		public EfficientAdapter()
		{
		}
		
		public void OnDestroy()
		{
			_listData.Clear();
		}

		/// <summary>
		/// Replaces the data reference and clears the list of created views; views are added back
		/// as getShuttleView creates them.
		/// </summary>
		public void SetData(List<Defines.STSchedule> listData)
		{
			_listData = listData;
			if (null == _listGo)
			{
				_listGo = new List<GameObject>();
			}
			else
			{
				_listGo.Clear();
			}
		}
		public List<Defines.STSchedule> GetData()
		{
			return _listData;
		}
		public List<GameObject> GetGo()
		{
			return _listGo;
		}

		/// <summary>
		/// Includes the padding rows that SortList adds.
		/// </summary>
		public override int getCount()
		{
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
			return 70;
		}

		/** 리스트뷰 생성이 완료되면 수행 할 콜백 처리 */
		public override void Complete()
		{
			// Jumps to the first real row (non-zero team ID) that still shows a reward or has no
			// result yet, but only when its index is above 3. The index is capped at Count - 7;
			// for example, with 11 rows and a hit at 6, the list goes to min(6, 4) = 4, while a
			// hit at 2 stays at 0.
			base.Complete();

			AMisc.Progress(false, true, -1);

			int nJumpIdx = 0;
			for (int i = 0; i < _listData.Count; i++)
			{
				if (0 == _listData[i].uiTeamID) continue;

				if (Defines.E_REWARD_ICON.SHOW == _listData[i].eReward
					|| Defines.E_RESULT.RESULT != _listData[i].eResult)
				{
					if (3 < i)
					{
						nJumpIdx = i;
					}
					break;
				}
			}
			GetScrollView().SetPosition(Math.Min(nJumpIdx, _listData.Count - 7));

			if (false == SSchedule._bNotiOnce)
			{
				SSchedule._bNotiOnce = true;
				Toast(StringData.GetStringFromGameText(T3Lua.GetString("NOTI_REMOVED_GIFT")), 4f);
			}
		}
		
		/** 해당 인덱스의 뷰를 생성해서 반환 */
		public override GameObject getShuttleView(ref GameObject goProto, int iShuttleIdx)
		{
			// The prefab is loaded once into the caller's goProto through ref and reused after
			// that. Names "SL" + index let ResponseMatchReward build child paths from the view
			// names.
			if (null == goProto)
			{
				goProto = Resources.Load("prefab/Schedule/ScheduleList") as GameObject;
			}

			GameObject go = Instantiate(goProto) as GameObject;
			go.name = "SL" + iShuttleIdx;

			_listGo.Add(go);

			return go;
		}
		
		/// <summary>
		/// Binds the row at iPosition to the view before yielding once.
		/// </summary>
		public override IEnumerator getShuttleIn(exSprite spriteParent, int iShuttleIdx, int iPosition)
		{

			SetCell(spriteParent, _listData[iPosition], iPosition);
			yield return null;
		}
		
		public override IEnumerator getShuttleOut(exSprite spriteParent, int iShuttleIdx, int iPosition)
		{
			yield return null;
		}

		/// <summary>
		/// Fills the row view and stores the schedule on its button, where OnTouchUp reads it for
		/// tag 4001.
		/// </summary>
		private void SetCell(exSpriteBase spriteCell, Defines.STSchedule stData, int iPosition)
		{
			ScheduleList list = spriteCell.GetComponent<ScheduleList>();
			list.SetScheduleList(stData, iPosition);

			T3BaseButton btn = spriteCell.GetComponent<T3BaseButton>();
			if (null != btn)
			{
				btn._obj = stData;
			}
		}
		private void SetCellNull(exSpriteBase spriteCell)
		{
		}
	}
	#endregion EfficientAdapter
}
