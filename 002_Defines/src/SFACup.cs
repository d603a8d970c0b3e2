/*
 * Runs the cup screen. A single instance made by InstantiatePrefab reads the cup type in PreStart,
 * asks for the cup list once its tween-in finishes, and turns touches into join requests, round
 * views or day pages. Each request goes through Request, which shows a progress indicator and
 * calls the cache proxy. The Response methods handle the replies: they update the shown cells,
 * deduct fees and close the indicator. Round data opens either a single match scene or the SRound
 * bracket, with parameters passed by position in an object array.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class SFACup : GameScene
{
	private enum E_REQUEST
	{
		CUP_INFO = 0,
		CUP_MATCH_INFO,
		CUP_ROUND_INFO,
		PARTICIPATION_IN_CUP,
	}

	/// <summary>
	/// Loaded once from Resources and reused by later instantiations until DeDestroy clears it.
	/// </summary>
	private static GameObject		_goPrefab = null;	

	/// <summary>
	/// Static, so it outlives a single instance. PreStart sets it, and the CUP_INFO request and
	/// SRound read it.
	/// </summary>
	public static Defines.E_CUP_TYPE		_eCupType;

	public	T3DynamicFont				_dfontSeason = null;
	public	List<T3BaseButton>			_listDayBtn = null;

	/// <summary>
	/// Indexed by day minus one, the same way _iSelectDayOfSeason is used in
	/// ResponseParticipationInCup.
	/// </summary>
	public List<List<Defines.STCupInfo>> _listCup = new List<List<Defines.STCupInfo>>();	// 요일별로 대회의 정보들이 들어감
	private List<Defines.STCupMatchInfo>	_listCupMatch = null;

	/// <summary>
	/// The cup whose join button was touched last. The round and participation paths and the match
	/// and round scenes read it.
	/// </summary>
	private Defines.STCupInfo		_stCupLast = null;

	public FACupToday				_today = null;
	/// <summary>
	/// While true, OnTouchUp ignores every touch.
	/// </summary>
	public	bool					_bTouchLock = false;

	private int						_iSelectDayOfSeason = 0;	// 시즌의 요일(1 ~ 8)

	// 각종 Static
	public static	SFACup		_this = null;
	public static void	DeDestroy()
	{
		_this = null;
		_goPrefab = null;
	}

	// 각종 함수
	public static SFACup		InstantiatePrefab(GameObject goParent, params System.Object[] aParam)
	{
		Debug2.Log(">>>> SFACup.InstantiatePrefab >> ");

		// Returns null instead of a second instance while _this is set. _this is assigned in
		// PreStart.
		if ( null != _this )
			return	null;

		if ( null == _goPrefab )
			_goPrefab = Resources.Load ( "prefab/Cup/SFACup" ) as GameObject;

		SFACup	script = SMainMenu._this.AddSubScene ( goParent, _goPrefab ) as SFACup;
		// These parameters reach PreStart, where the first one must be a boxed byte holding the
		// cup type.
		script.SetPreStartParams ( aParam );
		return	script;
	}

	public override void Awake ()
	{
		base.Awake ();

		AMisc.SetTextDynamic(_dfontSeason, StringData.dicGameText[10033].GetDesc() );

		// Labels the day buttons 1, 2, 3 and so on, in list order.
		for ( int i = 0; i < _listDayBtn.Count; ++i )
		{
			_listDayBtn[i].SetText ( "font", ( i + 1 ).ToString() );
		}
	}

	public override void OnTweenInComplete(bool bChild)
	{
		base.OnTweenInComplete ( bChild );
		
		// Only this scene's own tween-in (bChild true) fetches the cup list. The status bar
		// changes run either way.
		if ( bChild )
		{
			Request ( (int)E_REQUEST.CUP_INFO, (byte) _eCupType );
		}
        
        SMainMenu._this._scrStatusBar.Up();
        SMainMenu._this._scrStatusBar.SetVisibleHelp( true );        
	}

	public override void TweenOut(GameObject goParent, bool bDestroy = true)
	{
		base.TweenOut(goParent, bDestroy);
        SMainMenu._this._scrStatusBar.SetVisibleHelp( false );
	}

	public override void OnTweenOutComplete(bool bDestroy)
	{
		// The background goes back to dark before the base call finishes the tween-out. PreStart
		// set it to green.
		SRoot._this.SetBG("bg_dark");

		base.OnTweenOutComplete(bDestroy);
	}

	protected override void PreStart(object[] aoParam)
	{
		base.PreStart(aoParam);

		_this = this;

		// Without parameters, the static _eCupType from the previous instance is kept.
		if ( null != aoParam && 0 < aoParam.Length )
		{
			_eCupType = (Defines.E_CUP_TYPE)(byte)aoParam[0];
		}

		SRoot._this.SetBG("bg_green");

		// 실행
		TweenIn ( transform.parent.gameObject );
	}

	public override void Request(int iRequestState, params System.Object[] aParam)
	{
		base.Request(iRequestState, aParam);

		// With no connection, nothing is sent and no progress indicator is shown.
		if ( false == _loginNet._socket.IsConnected() )
			return;

		_loginNet.SetScene ( this );

		switch ( _iRequestState )
		{
			case (int)E_REQUEST.CUP_INFO:
			{
				// 컵 대회 정보 요청
				AMisc.Progress ( true, true, -1 );
				// aParam[0] is the cup type as a byte, as sent from OnTweenInComplete.
				_loginNet._kProxyCache.RequestCupInfo ( Defines.E_SERVICE.CACHE, (byte)aParam[0] );
			}
			break;

			case (int)E_REQUEST.CUP_MATCH_INFO:
			{
				// 컵 대회 매치 정보 요청
				AMisc.Progress ( true, true, -1 );
				_loginNet._kProxyCache.RequestCupMatchInfo ( Defines.E_SERVICE.CACHE, (byte)aParam[0] );
			}
			break;

			case (int)E_REQUEST.CUP_ROUND_INFO:
			{
				// 컵 대회 라운드 정보 요청
				AMisc.Progress ( true, true, -1 );
				Debug2.Log ( (int)aParam[0] + "   " + (Defines.E_GAMESTYPE)(int)aParam[1] + "   " + (int)aParam[2] );
				// Expects three ints in order: game id, game type and round, as built in
				// OnTouchUp.
				_loginNet._kProxyCache.RequestCupRoundInfo2 ( Defines.E_SERVICE.CACHE, (int)aParam[0], (int)aParam[1], (int)aParam[2] );
			}
			break;

			case (int)E_REQUEST.PARTICIPATION_IN_CUP:
			{
				// 컵 대회 참가 신청
				AMisc.Progress ( true, true, -1 );
				Debug2.Log ( _stCupLast.iGAMESID + "   " + _stCupLast.eGAMESTYPE );
				// Expects game id and game type. The reply is handled by
				// ResponseParticipationInCup.
				_loginNet._kProxyCache.RequestParticipationInCup ( Defines.E_SERVICE.CACHE, (int)aParam[0], (int)aParam[1] );
			}
			break;

			default:
				// An unknown state closes any open progress indicator.
				AMisc.Progress ( false, true, -1 );
				break;
		}
	}

	public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
		if ( true == _bTouchLock )
			return;

		switch ( button.iTag )
		{
			case 20000:	// 대회 참가버튼 터치
			{
				// Each join button carries its STCupInfo in _obj. It is kept in _stCupLast for the
				// reply handlers and the scenes opened later.
				_stCupLast = (Defines.STCupInfo)( button._obj );

				// A cup whose iLGTOSPECCOUNT is zero or less does nothing on touch.
				if ( _stCupLast.iLGTOSPECCOUNT <= 0 )
					break;
				
				switch ( _stCupLast.eRealState )
				{
					case Defines.E_CUP_STATE.REGISTRATION:
					{
						// During registration, a join request goes out only if the team has not
						// joined yet. Touching an already joined cup does nothing.
						if ( false == _stCupLast.bJoin )
						{
							Request ( (int)E_REQUEST.PARTICIPATION_IN_CUP, _stCupLast.iGAMESID, (int)_stCupLast.eGAMESTYPE );
						}
					}
					break;

					case Defines.E_CUP_STATE.INPLAY:
					case Defines.E_CUP_STATE.END:
					{
						// Only a joined team can view the rounds of a running or finished cup. The
						// status bar is lowered first, and iLGTOSPECINDEX is sent as the round.
						if ( true == _stCupLast.bJoin )
						{
							SMainMenu._this._scrStatusBar.Down();

							Request ( (int)E_REQUEST.CUP_ROUND_INFO, _stCupLast.iGAMESID, (int)_stCupLast.eGAMESTYPE, _stCupLast.iLGTOSPECINDEX );
						}
					}
					break;
				}
			} break;

			// Tags 40001 to 40007 map to pages 1 to 7 by subtracting 40000, so 40003 opens page 3.
			case 40001:
			case 40002:
			case 40003:
			case 40004:
			case 40005:
			case 40006:
			case 40007:
			{
				// 1, 2, 3, 4, 5, 6, 7
				_today.StartCoroutine ( _today.SetPage ( button.iTag - 40000 ) );
			}
			break;
			default:
				break;
		}
	}

	public void	AddSceneMatchInfo(Defines.STCupRoundInfo stData, int iRound, int iDisqualifiedRound, GameObject goCurrent)
	{
		// NONE, PLAY and READY open CupMatch, and every other state opens CupResult. Both scenes
		// receive the round data, the last touched cup, the round and the disqualified round, in
		// that order.
		switch ( (Defines.E_RESULT)stData.iGAMESTATE )
		{
			case Defines.E_RESULT.NONE:
			case Defines.E_RESULT.PLAY:
			case Defines.E_RESULT.READY:
			{
				SMainMenu._this.AddSubScene(gameObject, "Prefab/Cup/CupMatch", new object[] { stData, _stCupLast, iRound, iDisqualifiedRound } ).TweenIn(gameObject);
			} break;

			default:
			{
				SMainMenu._this.AddSubScene(gameObject, "Prefab/Cup/CupResult", new object[] { stData, _stCupLast, iRound, iDisqualifiedRound } ).TweenIn(gameObject);
			} break;
		}	
	}
	
	public void		SetButton(string strCellName, Defines.STCupInfo stCup, bool bJoinedOther)
	{
		// The button is found by path, so strCellName must name a cell object that holds
		// Body/btnJoin.
		T3SpriteButton			button = GameObject.Find ( strCellName + "/Body/btnJoin" ).GetComponent <T3SpriteButton>();

		// SetCollide decides whether the button takes touches. States not listed here leave the
		// button as it was.
		switch ( stCup.eRealState )
		{
			case Defines.E_CUP_STATE.INPLAY:
			{
				if ( stCup.bJoin )
				{
					button.SetCollide ( true );
					button.SetImage ( "rank_action_schedule_n", "rank_action_schedule_p", string.Empty, string.Empty );
					button.SetText ( "dfont", AMiscGame.GetGameText ( 588 ) );
				}
				else
				{
					button.SetCollide ( false );
					button.SetImage ( "rank_action_schedule_n", string.Empty, string.Empty, string.Empty );
					button.SetText ( "dfont", AMiscGame.GetGameText ( 587 ) );
				}
			} break;

			case Defines.E_CUP_STATE.REGISTRATION:
			{
				// Once the team has joined a cup that day, every cell is locked and its body
				// background is reset. The text still shows whether this cup is the joined one.
				if ( bJoinedOther )
				{
					button.SetCollide ( false );
					if ( stCup.bJoin )
					{
						button.SetImage ( "onschedule_0", string.Empty, string.Empty, string.Empty );
						AMisc.SetImage ( strCellName + "/Body", "Images/FA/FA_bg_nor", false, Vector3.zero );
						button.SetText ( "dfont", AMiscGame.GetGameText ( 588 ) );
					}
					else
					{
						button.SetImage ( "onschedule_0", string.Empty, string.Empty, string.Empty );
						button.SetText ( "dfont", AMiscGame.GetGameText ( 587 ) );
						AMisc.SetImage ( strCellName + "/Body", "Images/FA/FA_bg_nor", false, Vector3.zero );
					}
				}
				else
				{
					// A full cup, where the joined count equals the limit, is locked and shows
					// text 584. Otherwise the team may join.
					if ( stCup.iJOINEDTEAMCOUNT == stCup.iMAXTEAMCOUNTLIMIT )
					{
						button.SetCollide ( false );
						button.SetImage ( "rank_action_schedule_n", string.Empty, string.Empty, string.Empty );
						button.SetText ( "dfont", AMiscGame.GetGameText ( 584 ) );
					}
					else
					{
						button.SetCollide ( true );
						button.SetImage ( "rank_action_schedule_n", "rank_action_schedule_p", string.Empty, string.Empty );
						button.SetText ( "dfont", AMiscGame.GetGameText ( 587 ) );
					}
				}
			} break;

			case Defines.E_CUP_STATE.END:
			{
				// A finished cup stays touchable only for a joined team, and only if enough teams
				// took part. For example, 6 joined against a minimum of 8 locks it.
				if ( stCup.bJoin && stCup.iJOINEDTEAMCOUNT >= stCup.iMINTEAMCOUNTLIMIT )
				{
					button.SetCollide ( true );
					button.SetImage ( "rank_action_schedule_n", "rank_action_schedule_p", string.Empty, string.Empty );
					button.SetText ( "dfont", AMiscGame.GetGameText ( 585 ) );
				}
				else
				{
					button.SetCollide ( false );
					button.SetImage ( "rank_action_schedule_n", string.Empty, string.Empty, string.Empty );
					button.SetText ( "dfont", AMiscGame.GetGameText ( 585 ) );
				}
			} break;

			case Defines.E_CUP_STATE.WAIT:
			{
				button.SetCollide ( false );
				button.SetImage ( "trans_Rank", string.Empty, string.Empty, string.Empty );
				button.SetText ( "dfont", string.Empty );
			} break;
		}
	}

	/// <summary>
	/// day is 1-based, so day 3 checks button index 2 with black text and turns the rest white. A
	/// day outside the list checks none of them.
	/// </summary>
	public void		SetDayBar(int day)
	{
		_iSelectDayOfSeason = day;

		for ( int i = 0; i < _listDayBtn.Count; ++i )
		{
			if ( day-1 == i )
			{
				_listDayBtn[i].SetChecked ( true );
				T3DynamicFont font = _listDayBtn[i].transform.GetComponentInChildren<T3DynamicFont>();
				font._Color = Color.black;
				font.Commit ();
			}
			else
			{
				_listDayBtn[i].SetChecked ( false );
				T3DynamicFont font = _listDayBtn[i].transform.GetComponentInChildren<T3DynamicFont>();
				font._Color = Color.white;
				font.Commit ();
			}
		}
	}
	
	public void		ResponseCupInfo(List<Defines.STCupInfo> listCupInfo)
	{
		Debug2.Log ( "ResponseCupInfo " + listCupInfo.Count + "  " );
		// The list goes to _today by reference before the progress indicator closes.
		_today.ResponseCupInfo ( ref listCupInfo );

		AMisc.Progress ( false, true, -1 );
	}

	public void		ResponseParticipationInCup(int nGamesId, int nGamesType, int nCurrentTeamCount, int nFee)
	{
		// Every day's list is searched, so the joined cup is updated wherever it sits. Only the
		// buttons of the selected day are redrawn.
		for ( int i = 0; i < _listCup.Count; ++i )
		{
			for ( int j = 0; j < _listCup[i].Count; ++j )
			{
				Defines.STCupInfo	stCup = _listCup[i][j];
				if ( stCup.iGAMESID == nGamesId )
				{
					stCup.bJoin = true;
					stCup.iJOINEDTEAMCOUNT = nCurrentTeamCount;
				}

				if ( i == _iSelectDayOfSeason-1 )
				{
					// 그 날의 대회 정보이면 버튼텍스트의 표시를 바꿔줌

					int idx = j % 4;

					// Cells are named Cell_1 to Cell_4, so position j wraps with j % 4; for
					// example, j = 5 redraws Cell_2. Passing true locks every cell of that day.
					SetButton ( "Cell_" + ( idx + 1 ), stCup, true );
				}
			}
		}

		// 참가비 빼줌
		SharedData.stTeamInfo.iFPoint -= nFee;
		// The fee is subtracted locally and the result is clamped at zero, so 30 points minus a
		// fee of 50 leaves 0. The status bar then shows the new totals.
		if ( 0 > SharedData.stTeamInfo.iFPoint )
			SharedData.stTeamInfo.iFPoint = 0;
		
		SMainMenu._this._scrStatusBar.SetAsset ( SharedData.stTeamInfo.iGPoint, SharedData.stTeamInfo.iFPoint, SharedData.stTeamInfo.iDPoint, SharedData.stTeamInfo.iSocialPoint );


		AMisc.Progress ( false, true, -1 );
	}

	public void		ResponseCupMatchInfo(List<Defines.STCupMatchInfo> listCupMatch)
	{
		Debug2.Log ( "ResponseCupMatchInfo " + listCupMatch.Count );
	}

	public void		ResponseCupRound(int iDisqualifiedRound, int iGamesId, int iGamesType, int iRound, List<Defines.STCupRoundInfo > listCupRound)
	{
		// An empty round list shows an error toast and closes the indicator.
		if ( 0 == listCupRound.Count )
		{
			BaseScene.Toast ( "Error - ResponseCupRound 0", 3f );

			AMisc.Progress ( false, true, -1 );
		}
		else
		{
			// An iLGTOSPECINDEX above 8 lies past the eight round buttons SRound handles. In that
			// case only the first match opens, as a single scene.
			if ( 8 < _stCupLast.iLGTOSPECINDEX )
			{
				AddSceneMatchInfo ( listCupRound[0], iRound, iDisqualifiedRound, gameObject );
			}
			else
			{			
				// The array order is fixed. SRound reads cup, game id, game type, disqualified
				// round, round, list and cup type from positions 0 to 6.
				BaseScene	scene = SMainMenu._this.AddSubScene(gameObject, "Prefab/Cup/SRound", new object[] { _stCupLast, iGamesId, iGamesType, iDisqualifiedRound, iRound, listCupRound, _eCupType });
			}
		}
	}
}
