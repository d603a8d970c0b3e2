/*
 * Runs a popup that assigns the eleven field players to fixed role slots (captain, playmaker,
 * targeter, free kick, corner, throw-in and penalty takers). Init or SetEnable first copy the
 * field slots into _listSquadPlayer and bind each role slot to a player. Taps then arrive through
 * OnTouchUp, which routes them to doSelectSquad to pick a field player, or to doSelectDesignation
 * to drop that pick on a slot or to select or clear a slot. The two selection fields and
 * _bTouchLock form the shared state: a successful drop locks touches until the fly-in tween calls
 * SquadPlayerSelectMoveEnd, which unlocks, packs the penalty slots and rebuilds the player list.
 * doAutoDesignation empties every slot and replays the same pick-then-drop sequence for each role,
 * choosing players by ability.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;


/**
 * @brief 팀편성 화면 지명 데이터 클래스
 */
public class SquadDesignation : PopupScene
{
	#region Variable
	public exSprite _sprBG;													///< 배경

	/// <summary>
	/// Role slots; slot i takes its group from _aiGroup[i], so this list must not hold more entries
	/// than _aiGroup has (14) or Init and doAutoDesignation index past the array.
	/// </summary>
	public List<SquadPlayer> _listSquadDesignation;							///< 팀편성 포지션 
	/// <summary>
	/// Title labels; label i gets game text id 416 + i in Start, so their order sets which text
	/// each shows.
	/// </summary>
	public List<T3DynamicFont> _listTitle;

	/// <summary>
	/// Mirror of the first 11 field slots, refilled by Init and SquadPlayerSelectMoveEnd and
	/// emptied by MoveOut; every auto-pick method reads candidates from it.
	/// </summary>
	private List<SquadPlayer> _listSquadPlayer;								///< 팀편성 선수

	/// <summary>
	/// Slot tapped while no field player was pending; a second tap on the same slot clears it, and
	/// a tap on another slot cancels both selections.
	/// </summary>
	private SquadPlayer _scrSquadDesignationSelect = null;					///< 팀편성 포지션 선택된 객체
	/// <summary>
	/// Field player waiting to be dropped on a slot; doSelectDesignation checks it first, so a
	/// pending pick takes priority over slot selection.
	/// </summary>
	private SquadPlayer _scrSquadPlayerSelect = null;						///< 팀편성 선수 선택된 객체
	/// <summary>
	/// Gates OnTouchUp; MoveOut sets it to false, and Init or SetEnable must run again before taps
	/// are handled.
	/// </summary>
	private bool _bSquadDesignationEnable = false;							///< 팀편성 사용여부
	/// <summary>
	/// Set after a successful drop so taps are ignored while the fly-in tween runs;
	/// SquadPlayerSelectMoveEnd, SquadPlayerUnselect and SquadPlayerSelectInit release it.
	/// </summary>
	private bool _bTouchLock = false;										///< 터치 잠금

	public T3BaseButton _btnAutoDesignation;								///< 자동 배치 버튼

	/// <summary>
	/// Group of each slot by list index. Five entries (indices 3 and 10 to 13) are PENALTYKICKER,
	/// which is why SquadPlayerSelectMoveEnd packs when fewer than five penalty slots are filled.
	/// </summary>
	private int[] _aiGroup = {												///< 그룹
		(int)E_SQUADDESIGNATION_GROUP.CAPTAIN,
		(int)E_SQUADDESIGNATION_GROUP.PLAYMAKER,
		(int)E_SQUADDESIGNATION_GROUP.TARGETER,
		(int)E_SQUADDESIGNATION_GROUP.PENALTYKICKER,
		(int)E_SQUADDESIGNATION_GROUP.FREEKICKER,
		(int)E_SQUADDESIGNATION_GROUP.FREEKICKER,
		(int)E_SQUADDESIGNATION_GROUP.CORNERKICKER,
		(int)E_SQUADDESIGNATION_GROUP.CORNERKICKER,
		(int)E_SQUADDESIGNATION_GROUP.THROWIN,
		(int)E_SQUADDESIGNATION_GROUP.THROWIN,
		(int)E_SQUADDESIGNATION_GROUP.PENALTYKICKER,
		(int)E_SQUADDESIGNATION_GROUP.PENALTYKICKER,
		(int)E_SQUADDESIGNATION_GROUP.PENALTYKICKER,
		(int)E_SQUADDESIGNATION_GROUP.PENALTYKICKER,
	};

	/// <summary>
	/// When true, doSelectDesignation assigns players without the fly-in tween. It stays set after
	/// doAutoDesignation until SetEnable resets it.
	/// </summary>
	private bool _bAutoStrategy;
	public GameObject _goPlayer;
	public GameObject _goTitle;
	public GameObject _goAuto;
	#endregion Variable

	#region Function
	/**
	 * 초기화
	 */
	public override void Start()
	{
		// Base setup runs before the three groups are shown and their texts filled.
		base.Start();
		_goPlayer.SetActive( true );
		_goTitle.SetActive( true );
		_goAuto.SetActive( true );
		for( int i = 0; i < _listTitle.Count; ++i )
		{
			// Consecutive ids: the first label gets 416, the second 417, and so on.
			AMiscGame.SetGameText( _listTitle[i], 416 + i );
		}//for( int i = 0; i < _listTitle.Count; ++i )
		AMiscGame.SetGameText( _btnAutoDesignation.GetComponentInChildren<T3DynamicFont>(), 1509 );
	}//public override void Start()

	/**
	 * 초기화
	 * @param bool bGameObjectActive (true=게임오브젝트 생성, false=데이터만)
	 */
	public void Init( bool bGameObjectActive = true )
	{
		if( null == _listSquadPlayer )
		{
			// 선수 리스트 할당
			_listSquadPlayer = new List<SquadPlayer>();
		}
		else
		{
			// 선수 리스트 정리
			_listSquadPlayer.Clear();
		}//if( null == _listSquadPlayer )
		// 선수 리스트 탐색
		for( int i = 0; i < 11; ++i )
		{
            // Slot i of the field view is reused as the list entry. Its player data is refreshed
            // from the matching field player before use.
            SquadPlayer scrSquad = SSquad._this._scrSquadField._listFieldScr[i];
            scrSquad._stPlayer = SSquad._this._scrSquadField._listPlayerField[i]._stPlayer;
			// _iIndex -2 and group NONE mark these entries as field players, not role slots, so
			// they never equal a slot index in doSelectDesignation.
			scrSquad._iIndex = -2;
			scrSquad._iGroup = (int)E_SQUAD_GROUP.NONE;
			// In data-only mode no highlight call is made, so the entries' visual state is left
			// untouched.
			if( bGameObjectActive )
			{
				scrSquad.SelectSquadPlayer( (int)E_SQUAD_SELECT.NONE );
			}//if( bGameObjectActive )
			_listSquadPlayer.Add( scrSquad );
		}//for( int i = 0; i < 11; ++i )
		
		// 팀 편성
		// 팀 편성 포지션 리스트 탐색
		for( int i = 0; i < _listSquadDesignation.Count; ++i )
		{
			SquadPlayer scrSquad = null;
			// The formation for the current line-up is fetched on each pass. Slot i is bound to
			// the field player whose _iTeamFormatIdx equals iKeyPlayerUniqueIndex[i]. If there is
			// no match, or the match has no player, the slot is set empty.
			vsmMatchFormation.FmtFormation vsmFormation = SharedData.stTeamInfo.GetFmtFormation( SSquad._this._eLineUp );
			scrSquad = _listSquadPlayer.Find( (SquadPlayer element) => { return element._stSquadFieldPlayer._iTeamFormatIdx == (int)vsmFormation.iKeyPlayerUniqueIndex[i]; } );

			// The overloads taking the "SquadDesignation/Player" path are used only when game
			// objects are wanted; otherwise only the player data is set.
			if( bGameObjectActive )
			{
				if( null == scrSquad )
				{
					_listSquadDesignation[i].SetPlayer( "SquadDesignation/Player", null );
				}
				else
				{
					if( null == scrSquad._stPlayer )
					{
						_listSquadDesignation[i].SetPlayer( "SquadDesignation/Player", null );
					}
					else
					{
						_listSquadDesignation[i].SetPlayer( "SquadDesignation/Player", scrSquad._stPlayer );
					}//if( null == scrSquad._stPlayer )
				}//if( null == scrSquad )
				_listSquadDesignation[i].SelectSquadPlayer();
			}
			else
			{
				if( null == scrSquad )
				{
					_listSquadDesignation[i].SetPlayer( null );
				}
				else
				{
					if( null == scrSquad._stPlayer )
					{
						_listSquadDesignation[i].SetPlayer( null );
					}
					else
					{
						_listSquadDesignation[i].SetPlayer( scrSquad._stPlayer );
					}//if( null == scrSquad._stPlayer )
				}//if( null == scrSquad )
			}//if( bGameObjectActive )
			 // Index and group are reassigned on every Init because doSelectDesignation compares
			 // _iIndex to detect a repeat tap, and checks _iGroup for the penalty and goalkeeper
			 // rules.
			 _listSquadDesignation[i]._iIndex = i;
			_listSquadDesignation[i]._iGroup = _aiGroup[i];
			// The button tag makes OnTouchUp route taps on this slot to doSelectDesignation.
			_listSquadDesignation[i].SetButton( (int)DEFINE.BUTTON.BTN_DESIGNATION );
		}//for( int i = 0; i < _listSquadDesignation.Count; ++i )
		// 팀 편성 가능
		_bSquadDesignationEnable = true;
		// Any earlier lock is dropped so the freshly bound slots respond to touch at once.
		_bTouchLock = false;

	}//public void Init()

	/**
	 * 팀편성 활성화
	 */
	public void SetEnable()
	{
		_sprBG.gameObject.SetActive( true );
		// Only line-up L gets the _l background; every other line-up value uses the _f image.
		if( eLINEUP.L == (eLINEUP)SSquad._this._eLineUp )
		{
			AMisc.SetImage( _sprBG, "Images/Squad/squad_designation_l" );
		}//if( eLINEUP.L == (eLINEUP)SSquad._this._eLineUp )
		else
		{
			AMisc.SetImage( _sprBG, "Images/Squad/squad_designation_f" );
		}//if( eLINEUP.L == (eLINEUP)SSquad._this._eLineUp )

		// Runs the tween-end logic right away: it clears a pending pick, unlocks, packs the
		// penalty slots and rebuilds _listSquadPlayer, which MoveOut left empty.
		SquadPlayerSelectMoveEnd();

		_bSquadDesignationEnable = true;
		_bTouchLock = false;
		_bAutoStrategy = false;

		for( int i = 0; i < _listSquadDesignation.Count; ++i )
		{
			// Re-sets each slot's own current player through the path overload, so the stored
			// assignments are kept.
			_listSquadDesignation[i].SetPlayer( "SquadDesignation/Player", _listSquadDesignation[i]._stPlayer );
			_listSquadDesignation[i].SelectSquadPlayer();
		}//for( int i = 0; i < _listSquadDesignation.Count; ++i )

		// Shows the auto button. MoveAutoBtn delays this by TWEEN_TIME.
		MoveAutoBtn( true );
	}//public void SetEnable()

	/**
	 * 팀편성 비활성화
	 */
	public void MoveOut()
	{
		// Slides the auto button out before the field players lose their highlights.
		MoveAutoBtn( false );

		for( int i = 0; i < _listSquadPlayer.Count; ++i )
		{
			_listSquadPlayer[i].SelectSquadPlayer();
		}//for( int i = 0; i < _listSquadPlayer.Count; ++i )

		// Emptying the list leaves the auto-pick methods nothing to choose from until SetEnable or
		// Init refills it.
		_listSquadPlayer.Clear();
		_bSquadDesignationEnable = false;
		SquadStrategy._this._fDelay = 0f;
	}

	/**
	 * 자동 배치 버튼 등장 / 비활성화
	 * @param bool visible (true = 등장, false = 비활성화)
	 */
	private void MoveAutoBtn( bool visible = true )
	{
		// Both directions tween local y over 0.4 s. Hiding goes to -350 at once; showing goes to
		// -292 after a TWEEN_TIME delay.
		if( !visible )
		{
			iTween.MoveTo( _btnAutoDesignation.gameObject, iTween.Hash( "y", -350f, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "time", 0.4f ) );
		}
		else
		{
			iTween.MoveTo( _btnAutoDesignation.gameObject, iTween.Hash( "y", -292f, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", TWEEN_TIME, "time", 0.4f ) );
		}//if( !visible )
	}

	/**
	 * 버튼 터치
	 * @param T3BaseButton button (터치한 버튼)
	 */
	public void OnTouchUp( T3BaseButton button )
	{
		// Taps are dropped while the popup is disabled or while a drop tween holds the lock.
		if( true == _bSquadDesignationEnable && false == _bTouchLock )
		{
			switch( button.iTag )
			{
			case (int)DEFINE.BUTTON.BTN_SQUAD:
				// Picking a field player cancels any slot selected earlier, so only one kind of
				// selection is pending at a time.
				if( null != _scrSquadDesignationSelect)
				{
					_scrSquadDesignationSelect.SelectSquadPlayer();
					_scrSquadDesignationSelect = null;
				}//if( null != _scrSquadDesignationSelect)
				doSelectSquad((SquadPlayer)button._obj);
				break;
			case (int)DEFINE.BUTTON.BTN_DESIGNATION:
				doSelectDesignation((SquadPlayer)button._obj);
				break;
			case (int)DEFINE.BUTTON.BTN_AUTODESIGNATION:
				// Called with its default argument, so a manual auto layout keeps the fly-in
				// animation.
				doAutoDesignation();
				break;
			}//switch( button.iTag )
		}// if( true == _bSquadDesignationEnable && false == _bTouchLock )
	}//public void OnTouchUp( T3BaseButton button )

	/**
	 * 선수 열 선택
	 * @param SquadPlayer player (선택할 선수)
	 */
	void doSelectSquad( SquadPlayer player )
	{
		SquadPlayer scrPlayer = player;
		// Acts as a toggle by the player's current select state. NONE makes this player the
		// pending pick and highlights every slot as a target; SELECT cancels the pick and clears
		// slot highlights. Any other state does nothing.
		switch( scrPlayer._iSelectType )
		{
		case (int)E_SQUAD_SELECT.NONE:
			// Clears all field highlights first so an earlier pick does not stay marked.
			for( int i = 0; i < _listSquadPlayer.Count; ++i )
			{
				_listSquadPlayer[i].SelectSquadPlayer();
			}//for( int i = 0; i < _listSquadPlayer.Count; ++i )

			_scrSquadPlayerSelect = scrPlayer;
			_scrSquadPlayerSelect.SelectSquadPlayer( (int)E_SQUAD_SELECT.SELECT );
			for( int i = 0; i < _listSquadDesignation.Count; ++i )
			{
				_listSquadDesignation[i].SelectSquadPlayer( (int)E_SQUAD_SELECT.POSITION );
			}//for( int i = 0; i < _listSquadDesignation.Count; ++i )
			break;
		case (int)E_SQUAD_SELECT.SELECT:
			if( null != _scrSquadPlayerSelect )
			{
				_scrSquadPlayerSelect.SelectSquadPlayer();
				_scrSquadPlayerSelect = null;
				for( int i = 0; i < _listSquadDesignation.Count; ++i )
				{
					_listSquadDesignation[i].SelectSquadPlayer();
				}//for( int i = 0; i < _listSquadDesignation.Count; ++i )
			}//if( null != _scrSquadPlayerSelect )
			break;
		}//switch( scrPlayer._iSelectType )
	}

	/**
	 * 팀편성 포지션 선택
	 * @param SquadPlayer player (선택할 선수)
	 */
	void doSelectDesignation( SquadPlayer player )
	{
		SquadPlayer scrPlayer = player;
		if( null != _scrSquadPlayerSelect)
		{
			int iSameCheck = 0;
			// Penalty slots must hold distinct players. If the pending player's ID already sits in
			// any penalty slot, the drop is rejected with code 1.
			if( (int)E_SQUADDESIGNATION_GROUP.PENALTYKICKER == scrPlayer._iGroup )
			{
				List<SquadPlayer> listPlaymakerCorner = _listSquadDesignation.Where( (row) => { return row._iGroup == (int)E_SQUADDESIGNATION_GROUP.PENALTYKICKER && ( null != row._stPlayer ); } ).ToList();
				for( int i = 0; i < listPlaymakerCorner.Count; ++i )
				{
					if( listPlaymakerCorner[i]._stPlayer.ui64PlayerID == _scrSquadPlayerSelect._stPlayer.ui64PlayerID )
					{
						iSameCheck = 1;
						break;
					}
				}//for( int i = 0; i < listPlaymakerCorner.Count; ++i )
			}

			// For slot groups from TARGETER to THROWIN in enum order, a player whose best position
			// is GK is rejected with code 2. This check runs second, so it overrides code 1.
			if ( scrPlayer._iGroup >= (int)E_SQUADDESIGNATION_GROUP.TARGETER && scrPlayer._iGroup <= (int)E_SQUADDESIGNATION_GROUP.THROWIN )
			{
				if ( _scrSquadPlayerSelect._stPlayer.eBestPosAbType == Defines.E_PLAYER_POS_AB.GK )
				{
					iSameCheck = 2;
				}
			}

			// Codes 1 and 2 both cancel the pick and show a three-second toast with a different
			// text; only code 0 assigns the player.
			switch( iSameCheck )
			{
			case 1:
				_scrSquadPlayerSelect.SelectSquadPlayer();
				_scrSquadPlayerSelect = null;
				BaseScene.Toast( StringData.GetStringFromGameText( T3Lua.GetString( "SSQUAD", 25 ) ), 3f );
				break;
			case 2:
				_scrSquadPlayerSelect.SelectSquadPlayer();
				_scrSquadPlayerSelect = null;
				BaseScene.Toast( StringData.GetStringFromGameText( T3Lua.GetString( "SSQUAD", 26 ) ), 3f );
				break;
			default:
				scrPlayer.SetPlayer( string.Empty, _scrSquadPlayerSelect._stPlayer );
				if ( !_bAutoStrategy)
				{
					// The slot is jumped to the picked player's world x,y and 10 units nearer in
					// z. It then tweens back to its own saved local position, and on completion
					// SquadPlayerSelectMoveEnd runs.
					Vector3 vLocalPostion = scrPlayer.transform.localPosition;
					scrPlayer.transform.position = new Vector3( _scrSquadPlayerSelect.transform.position.x, _scrSquadPlayerSelect.transform.position.y, scrPlayer.transform.position.z - 10f );
					iTween.MoveTo( scrPlayer.gameObject, iTween.Hash( "x", vLocalPostion.x, "y", vLocalPostion.y, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "time", TWEEN_TIME,
																		"oncompletetarget", this.gameObject, "oncomplete", "SquadPlayerSelectMoveEnd" ) );
				}
				// In auto mode no tween starts, so the completion callback does not run. The lock
				// and the pending pick set here stay until another call clears them.
				_scrSquadPlayerSelect.SelectSquadPlayer( (int)E_SQUAD_SELECT.POSITION );
				_bTouchLock = true;
				break;
			}//switch( iSameCheck )
			// Slot highlights are cleared on every outcome, including rejections.
			for( int i = 0; i < _listSquadDesignation.Count; ++i )
			{
				_listSquadDesignation[i].SelectSquadPlayer();
			}//for( int i = 0; i < _listSquadDesignation.Count; ++i )
		}//if( null != _scrSquadPlayerSelect)
		else if( null != _scrSquadDesignationSelect)
		{
			// Matching _iIndex means the same slot was tapped twice. The slot is then emptied,
			// re-tagged and deselected, and the penalty slots are packed again.
			if( _scrSquadDesignationSelect._iIndex == scrPlayer._iIndex )
			{
				_scrSquadDesignationSelect.SetPlayer( string.Empty, null );
				_scrSquadDesignationSelect.SetButton( (int)DEFINE.BUTTON.BTN_DESIGNATION );
				_scrSquadDesignationSelect.SetBGClear();
				_scrSquadDesignationSelect.SelectSquadPlayer();
				_scrSquadDesignationSelect = null;
				SquadPlayerSelectMoveEnd();
			}
			else
			{
				SquadPlayerUnselect();
			}//if( _scrSquadDesignationSelect._iIndex == scrPlayer._iIndex )
		}//if( null != _scrSquadDesignationSelect)
		else
		{
			// With nothing pending, tapping an empty slot is ignored; only a filled slot becomes
			// selected.
			if( scrPlayer._stPlayer != null )
			{
				_scrSquadDesignationSelect = scrPlayer;
				_scrSquadDesignationSelect.SelectSquadPlayer( (int)E_SQUAD_SELECT.POSITION );
			}
		}//if( null != _scrSquadDesignationSelect)
		// Runs on every path through this method, including rejected drops and ignored taps.
		SSquad._this.SquadChange( true );
	}

	/**
	 * 선수 선택 이동 끝
	 */
	void SquadPlayerSelectMoveEnd()
	{
		if( null != _scrSquadPlayerSelect )
		{
			_scrSquadPlayerSelect.SelectSquadPlayer();
			_scrSquadPlayerSelect = null;
		}//if( null != _scrSquadPlayerSelect )

		_bTouchLock = false;


		// Filled penalty slots, kept in list order. Fewer than five means a gap may exist, so the
		// filled ones are shifted forward.
		List<SquadPlayer> listDesignationPlayer = _listSquadDesignation.Where( row => row._iGroup == (int)E_SQUADDESIGNATION_GROUP.PENALTYKICKER && ( null != row._stPlayer ) ).ToList();
		if( listDesignationPlayer.Count < 5 )
		{
			// Example: penalty slots 3, 10, 11, 12, 13 with players only in 10 and 12. Slot 3 gets
			// the player from 10, slot 10 gets the one from 12, each flying in over 0.1 s, and
			// slots 11 to 13 are emptied.
			List<SquadPlayer> listPlaymakerCorner = _listSquadDesignation.Where( row => (int)E_SQUADDESIGNATION_GROUP.PENALTYKICKER == row._iGroup ).ToList();
			for( int i = 0; i < listDesignationPlayer.Count; ++i )
			{
				listPlaymakerCorner[i].SetPlayer( string.Empty, listDesignationPlayer[i]._stPlayer );
				Vector3 vLocalPostion = listPlaymakerCorner[i].transform.localPosition;
				listPlaymakerCorner[i].transform.position = new Vector3( listDesignationPlayer[i].transform.position.x, listDesignationPlayer[i].transform.position.y, listPlaymakerCorner[i].transform.position.z - 10f );
				iTween.MoveTo( listPlaymakerCorner[i].gameObject, iTween.Hash( "x", vLocalPostion.x, "y", vLocalPostion.y, "z", vLocalPostion.z, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "time", 0.1f ) );
			}//for( int i = 0; i < listDesignationPlayer.Count;++i)
			// Trailing slots past the filled count are cleared and re-tagged so they accept drops
			// again.
			for( int i = listDesignationPlayer.Count; i < listPlaymakerCorner.Count; ++i )
			{
				listPlaymakerCorner[i].SetPlayer( string.Empty, null );
				listPlaymakerCorner[i].SetButton( (int)DEFINE.BUTTON.BTN_DESIGNATION );
			}
		}
		// Rebuilt the same way as Init but with no highlight reset, so the next auto step or tap
		// sees current field data.
		_listSquadPlayer.Clear();
        for( int i = 0; i < 11; ++i )
        {
            SquadPlayer scrSquad = SSquad._this._scrSquadField._listFieldScr[i];
            scrSquad._stPlayer = SSquad._this._scrSquadField._listPlayerField[i]._stPlayer;
            scrSquad._iIndex = -2;
            scrSquad._iGroup = (int)E_SQUAD_GROUP.NONE;
            _listSquadPlayer.Add( scrSquad );
        }//for( int i = 0; i < 11; ++i )
	}//void SquadPlayerSelectMoveEnd()

	/**
	 * 선택 초기화
	 */
	public void SquadPlayerSelectInit()
	{
		// Unlike SquadPlayerUnselect, this also empties every slot, wiping all assignments.
		_bTouchLock = false;
		if( null != _scrSquadDesignationSelect )
		{
			_scrSquadDesignationSelect.SelectSquadPlayer();
			_scrSquadDesignationSelect = null;
		}//if( null != _scrSquadDesignationSelect )
		if( null != _scrSquadPlayerSelect )
		{
			_scrSquadPlayerSelect.SelectSquadPlayer();
			_scrSquadPlayerSelect = null;
		}//if( null != _scrSquadPlayerSelect )
		for( int i = 0; i < _listSquadDesignation.Count; ++i )
		{
			_listSquadDesignation[i].SelectSquadPlayer();
			_listSquadDesignation[i].SetPlayer( string.Empty, null );
		}//for( int i = 0; i < _listSquadDesignation.Count; ++i )
	}//public void SquadPlayerSelectInit()

	/**
	 * 선수 선택 취소
	 */
	public void SquadPlayerUnselect()
	{
		// Drops both selections and the lock but keeps slot assignments.
		_bTouchLock = false;
		if( null != _scrSquadDesignationSelect )
		{
			_scrSquadDesignationSelect.SelectSquadPlayer();
			_scrSquadDesignationSelect = null;
		}//if( null != _scrSquadDesignationSelect )
		if( null != _scrSquadPlayerSelect )
		{
			_scrSquadPlayerSelect.SelectSquadPlayer();
			_scrSquadPlayerSelect = null;
		}//if( null != _scrSquadPlayerSelect )
	}//public void SquadPlayerUnselect()

	/** 
	 * 주장 자동 선택
	 */
	void doAutoCatptain()
	{
		// A copy is sorted ascending by overall ability, so the last entry holds the maximum. All
		// players tied at that maximum are collected.
		List<SquadPlayer> sortplayes = _listSquadPlayer.ToList();
		sortplayes.Sort( (SquadPlayer a, SquadPlayer b) =>
		{ return a._stPlayer.aiAbValues[(int)E_PLAYER_ABILITY.ALL].CompareTo( b._stPlayer.aiAbValues[(int)E_PLAYER_ABILITY.ALL] ); } );
		List<SquadPlayer> players = sortplayes.Where( row => row._stPlayer.aiAbValues[ (int)E_PLAYER_ABILITY.ALL ] == 
		sortplayes[sortplayes.Count - 1]._stPlayer.aiAbValues[ (int)E_PLAYER_ABILITY.ALL ] ).ToList();

		// The first tied player is the default. Among several ties, the loop does not break, so
		// the last goalkeeper found wins. Example: values 80, 85, 85 with the second 85 a GK gives
		// that GK.
		SquadPlayer player = players[0];

		if( players.Count > 1 )
		{
			foreach( SquadPlayer item in players )
			{
				if( item._stPlayer.eBestPosAbType == Defines.E_PLAYER_POS_AB.GK )
				{
					player = item;
				}
			}
		}
		doSelectSquadOfDesignation( player, _listSquadDesignation[(int)E_SQUAD_DESIGNATION.CAPTAIN] );
	}//void doAutoCatptain()

	/**
	 * 선수 선택 후 포지션 지정
	 */
	void doSelectSquadOfDesignation( SquadPlayer squad, SquadPlayer designation )
	{
		// Imitates a tap on the field player, then a tap on the slot. It succeeds only if the
		// player's select state makes doSelectSquad set it as the pending pick.
		doSelectSquad( squad );
		doSelectDesignation( designation );
	}

	void doAutoTargeter()
	{
		// Tiers are tried in order and the first non-empty tier decides. If no tier matches, the
		// targeter slot stays empty.
		List<SquadPlayer> listTargeter = _listSquadPlayer.Where( row => row._stSquadFieldPlayer._iType2Index >= 1 && row._stSquadFieldPlayer._iType2Index <= 3 ).ToList();
		SquadPlayer player;

		if( listTargeter.Count > 0 )
		{
			// Ascending by torrent + heading, so the last entry is best. Example: 70+60=130 loses
			// to 65+70=135.
			listTargeter.Sort( ( a, b ) => { return ( a._stPlayer.aiAbValues[ (int)E_PLAYER_ABILITY.torrent ] + a._stPlayer.aiAbValues[ (int)E_PLAYER_ABILITY.heading ] ).CompareTo(
				b._stPlayer.aiAbValues[ (int)E_PLAYER_ABILITY.torrent ] + b._stPlayer.aiAbValues[ (int)E_PLAYER_ABILITY.heading ] ); } );
			player = listTargeter[ listTargeter.Count - 1 ];
			doSelectSquadOfDesignation( player, _listSquadDesignation[ (int)E_SQUAD_DESIGNATION.TARGETTER ] );
			return;
		}

		listTargeter = _listSquadPlayer.Where( row => row._stSquadFieldPlayer._iType2Index == 0 && row._stSquadFieldPlayer._iType2Index == 5).ToList();
		if( listTargeter.Count > 0 )
		{
			listTargeter.Sort( ( a, b ) => { return ( a._stPlayer.aiAbValues[ (int)E_PLAYER_ABILITY.torrent ] + a._stPlayer.aiAbValues[ (int)E_PLAYER_ABILITY.heading ] ).CompareTo(
				b._stPlayer.aiAbValues[ (int)E_PLAYER_ABILITY.torrent ] + b._stPlayer.aiAbValues[ (int)E_PLAYER_ABILITY.heading ] ); } );
			player = listTargeter[listTargeter.Count - 1];
			doSelectSquadOfDesignation( player, _listSquadDesignation[(int)E_SQUAD_DESIGNATION.TARGETTER] );
			return;
		}

		listTargeter = _listSquadPlayer.Where( row => row._stSquadFieldPlayer._iType2Index >= 7 && row._stSquadFieldPlayer._iType2Index <= 9 ).ToList();
		if( listTargeter.Count > 0 )
		{
			listTargeter.Sort( ( a, b ) => { return ( a._stPlayer.aiAbValues[ (int)E_PLAYER_ABILITY.torrent ] + a._stPlayer.aiAbValues[ (int)E_PLAYER_ABILITY.heading ] ).CompareTo(
				b._stPlayer.aiAbValues[ (int)E_PLAYER_ABILITY.torrent ] + b._stPlayer.aiAbValues[ (int)E_PLAYER_ABILITY.heading ] ); } );
			player = listTargeter[listTargeter.Count - 1];
			doSelectSquadOfDesignation( player, _listSquadDesignation[(int)E_SQUAD_DESIGNATION.TARGETTER] );
			return;
		}
	}//void doAutoTargeter()

	void doAutoPlayMaker()
	{
		// First tier takes the three index bands 6-8, 11-13 and 16-18. The best player is chosen
		// by balance + pass.
		List<SquadPlayer> listPlayMarker = _listSquadPlayer.Where( row => ( row._stSquadFieldPlayer._iType2Index >= 6 && row._stSquadFieldPlayer._iType2Index <= 8 ) ||
			( row._stSquadFieldPlayer._iType2Index >= 11 && row._stSquadFieldPlayer._iType2Index <= 13 ) ||
			( row._stSquadFieldPlayer._iType2Index >= 16 && row._stSquadFieldPlayer._iType2Index <= 18 ) ).ToList();

		SquadPlayer player;
		if( listPlayMarker.Count > 0 )
		{
			listPlayMarker.Sort( (a, b) => { return ( a._stPlayer.aiAbValues[ (int)E_PLAYER_ABILITY.balance ] + a._stPlayer.aiAbValues[ (int)E_PLAYER_ABILITY.pass ] ).CompareTo(
				b._stPlayer.aiAbValues[ (int)E_PLAYER_ABILITY.balance ] + b._stPlayer.aiAbValues[ (int)E_PLAYER_ABILITY.pass ] ); } );
			player = listPlayMarker[listPlayMarker.Count - 1];
			doSelectSquadOfDesignation( player, _listSquadDesignation[(int)E_SQUAD_DESIGNATION.PLAYMAKER] );
			return;
		}

		// Fallback filter, used only when the first tier is empty.
		listPlayMarker = _listSquadPlayer.Where( row =>row._stSquadFieldPlayer._iType2Index == 5 ||
			row._stSquadFieldPlayer._iType2Index == 10 || 
			row._stSquadFieldPlayer._iType2Index == 15 || 
			row._stSquadFieldPlayer._iType2Index <= 9 || row._stSquadFieldPlayer._iType2Index >= 14 ||
			row._stSquadFieldPlayer._iType2Index <= 19 ).ToList();
		if( listPlayMarker.Count > 0 )
		{
			listPlayMarker.Sort( ( a, b ) => { return ( a._stPlayer.aiAbValues[ (int)E_PLAYER_ABILITY.balance ] + a._stPlayer.aiAbValues[ (int)E_PLAYER_ABILITY.pass ] ).CompareTo(
				b._stPlayer.aiAbValues[ (int)E_PLAYER_ABILITY.balance ] + b._stPlayer.aiAbValues[ (int)E_PLAYER_ABILITY.pass ] ); } );
			player = listPlayMarker[listPlayMarker.Count - 1];
			doSelectSquadOfDesignation( player, _listSquadDesignation[(int)E_SQUAD_DESIGNATION.PLAYMAKER] );
			return;
		}
	}//void doAutoPlayMaker()

	void doAutoFreeKicker()
	{
		List<SquadPlayer> listFreeKicker = _listSquadPlayer.ToList();

		SquadPlayer	player = null;
		if( listFreeKicker.Count > 0 )
		{
			// Sorted by torrent + heading, then reversed so the best comes first. The first
			// non-goalkeeper is taken.
			listFreeKicker.Sort( ( a, b ) => { return ( a._stPlayer.aiAbValues[ (int)E_PLAYER_ABILITY.torrent ] + a._stPlayer.aiAbValues[ (int)E_PLAYER_ABILITY.heading ] ).CompareTo(
				b._stPlayer.aiAbValues[ (int)E_PLAYER_ABILITY.torrent ] + b._stPlayer.aiAbValues[ (int)E_PLAYER_ABILITY.heading ] ); } );

			listFreeKicker.Reverse();

			foreach( SquadPlayer item in listFreeKicker )
			{
				if( item._stPlayer.eBestPosAbType != Defines.E_PLAYER_POS_AB.GK )
				{
					player = item;
					break;
				}
			}
			// If every candidate is a goalkeeper, neither free kick slot is filled.
			if( player == null )
				return;
			// The same player is dropped on both free kick slots in turn.
			doSelectSquadOfDesignation( player, _listSquadDesignation[(int)E_SQUAD_DESIGNATION.FREEKICKER] );
			doSelectSquadOfDesignation( player, _listSquadDesignation[(int)E_SQUAD_DESIGNATION.FREEKICKER_PLAYMAKER] );
			return;
		}
	}//void doAutoFreeKicker()

	void doAutoThrowerL()
	{
		// Exact _iType2Index values are tried in the order 24, 19, 14, 9. There is no sort: the
		// last matching entry in field order is used.
		List<SquadPlayer> listThrowerL = _listSquadPlayer.Where( row => row._stSquadFieldPlayer._iType2Index == 24 ).ToList();
		SquadPlayer player;


		if( listThrowerL.Count > 0 )
		{
			player = listThrowerL[listThrowerL.Count - 1];
			doSelectSquadOfDesignation( player, _listSquadDesignation[(int)E_SQUAD_DESIGNATION.THROW_IN_L] );
			return;
		}

		listThrowerL = _listSquadPlayer.Where( row => row._stSquadFieldPlayer._iType2Index == 19 ).ToList();
		if( listThrowerL.Count > 0 )
		{
			player = listThrowerL[listThrowerL.Count - 1];
			doSelectSquadOfDesignation( player, _listSquadDesignation[(int)E_SQUAD_DESIGNATION.THROW_IN_L] );
			return;
		}

		listThrowerL = _listSquadPlayer.Where( row => row._stSquadFieldPlayer._iType2Index == 14 ).ToList();
		if( listThrowerL.Count > 0 )
		{
			player = listThrowerL[listThrowerL.Count - 1];
			doSelectSquadOfDesignation( player, _listSquadDesignation[(int)E_SQUAD_DESIGNATION.THROW_IN_L] );
			return;
		}

		listThrowerL = _listSquadPlayer.Where( row => row._stSquadFieldPlayer._iType2Index == 9 ).ToList();

		if( listThrowerL.Count > 0 )
		{
			player = listThrowerL[listThrowerL.Count - 1];
			doSelectSquadOfDesignation( player, _listSquadDesignation[(int)E_SQUAD_DESIGNATION.THROW_IN_L] );
			return;
		}
	}

	void doPenaltyKicker()
	{
		List<SquadPlayer> listPenaltyKicker = _listSquadPlayer.ToList();

		if( listPenaltyKicker.Count > 0 )
		{
			// Ranked by torrent + heading, best first, exactly like the free kick choice but with
			// no goalkeeper filter.
			listPenaltyKicker.Sort( ( a, b ) => { return ( a._stPlayer.aiAbValues[ (int)E_PLAYER_ABILITY.torrent ] + a._stPlayer.aiAbValues[ (int)E_PLAYER_ABILITY.heading ] ).CompareTo(
				b._stPlayer.aiAbValues[ (int)E_PLAYER_ABILITY.torrent ] + b._stPlayer.aiAbValues[ (int)E_PLAYER_ABILITY.heading ] ); } );

			listPenaltyKicker.Reverse();

			// The top five fill the penalty slot and then WINNING_PENALTYKICKER_1 through _1+3.
			// The fixed count needs at least five entries, which the 11-slot list provides.
			for( int i = 0, iMax = 5; i < iMax; ++i )
			{
				if (i == 0)
					doSelectSquadOfDesignation(listPenaltyKicker[i], _listSquadDesignation[(int)E_SQUAD_DESIGNATION.PENALTYKICKER]);
				else
					doSelectSquadOfDesignation(listPenaltyKicker[i], _listSquadDesignation[(int)E_SQUAD_DESIGNATION.WINNING_PENALTYKICKER_1 + i - 1]);
			}
		}//if( listPenaltyKicker.Count > 0 )
	}//void doPenaltyKicker()


	void doAutoThrowerR()
	{
		// Mirror of doAutoThrowerL with the values 20, 15, 10, 5.
		List<SquadPlayer> listThrowerR = _listSquadPlayer.Where( row => row._stSquadFieldPlayer._iType2Index == 20 ).ToList();
		SquadPlayer player;

		if( listThrowerR.Count > 0 )
		{
			player = listThrowerR[listThrowerR.Count - 1];
			doSelectSquadOfDesignation( player, _listSquadDesignation[(int)E_SQUAD_DESIGNATION.THROW_IN_R] );
			return;
		}

		listThrowerR = _listSquadPlayer.Where( row => row._stSquadFieldPlayer._iType2Index == 15 ).ToList();
		if( listThrowerR.Count > 0 )
		{
			player = listThrowerR[listThrowerR.Count - 1];
			doSelectSquadOfDesignation( player, _listSquadDesignation[(int)E_SQUAD_DESIGNATION.THROW_IN_R] );
			return;
		}

		listThrowerR = _listSquadPlayer.Where( row => row._stSquadFieldPlayer._iType2Index == 10 ).ToList();
		if( listThrowerR.Count > 0 )
		{
			player = listThrowerR[listThrowerR.Count - 1];
			doSelectSquadOfDesignation( player, _listSquadDesignation[(int)E_SQUAD_DESIGNATION.THROW_IN_R] );
			return;
		}

		listThrowerR = _listSquadPlayer.Where( row => row._stSquadFieldPlayer._iType2Index == 5 ).ToList();
		if( listThrowerR.Count > 0 )
		{
			player = listThrowerR[listThrowerR.Count - 1];
			doSelectSquadOfDesignation( player, _listSquadDesignation[(int)E_SQUAD_DESIGNATION.THROW_IN_R] );
			return;
		}
	}//void doAutoThrowerR()

	void doAutoCornerKicker()
	{
		// First tier is index 5-19, then 0-4. The highest cross value wins, and that player is
		// dropped on both corner slots.
		List<SquadPlayer> listCornerKicker = _listSquadPlayer.Where( row => row._stSquadFieldPlayer._iType2Index >= 5 && row._stSquadFieldPlayer._iType2Index <= 19 ).ToList();
		SquadPlayer player;


		if( listCornerKicker.Count > 0 )
		{
			listCornerKicker.Sort( ( a, b ) => { return a._stPlayer.aiAbValues[ (int)E_PLAYER_ABILITY.cross ].CompareTo( b._stPlayer.aiAbValues[ (int)E_PLAYER_ABILITY.cross ] ); } );

			player = listCornerKicker[listCornerKicker.Count - 1];

			doSelectSquadOfDesignation( player, _listSquadDesignation[(int)E_SQUAD_DESIGNATION.CORNERKICKER] );
			doSelectSquadOfDesignation( player, _listSquadDesignation[(int)E_SQUAD_DESIGNATION.CORNERKICKER_PLAYMAKER] );
			return;
		}

		listCornerKicker = _listSquadPlayer.Where( row => row._stSquadFieldPlayer._iType2Index >= 0 && row._stSquadFieldPlayer._iType2Index <= 4 ).ToList();

		if( listCornerKicker.Count > 0 )
		{
			listCornerKicker.Sort( ( a, b ) => { return a._stPlayer.aiAbValues[ (int)E_PLAYER_ABILITY.cross ].CompareTo( b._stPlayer.aiAbValues[ (int)E_PLAYER_ABILITY.cross ] ); } );

			player = listCornerKicker[listCornerKicker.Count - 1];

			doSelectSquadOfDesignation( player, _listSquadDesignation[(int)E_SQUAD_DESIGNATION.CORNERKICKER] );
			doSelectSquadOfDesignation( player, _listSquadDesignation[(int)E_SQUAD_DESIGNATION.CORNERKICKER_PLAYMAKER] );
			return;
		}
	}//void doAutoCornerKicker()

	/** 
	 * 팀 편성 자동 이벤트
	 */
	public void doAutoDesignation( bool bAutoStrategy = false )
	{
		// 팀편성 포지션 없애기
		for( int i = 0, iMax = _listSquadDesignation.Count; i < iMax; i++ )
		{
			// Every slot is emptied and its index, group and tag are restored before any pick.
			// Earlier manual assignments therefore do not block the penalty uniqueness check.
			_listSquadDesignation[i].SetPlayer( "SquadDesignation/Player", null );
			_listSquadDesignation[i]._iIndex = i;
			_listSquadDesignation[i]._iGroup = _aiGroup[i];
			_listSquadDesignation[i].SetButton( (int)DEFINE.BUTTON.BTN_DESIGNATION );
		}//for( int i = 0, iMax = _listSquadDesignation.Count; i < iMax; i++)
		// Set before the picks run, so each drop skips or plays the fly-in tween accordingly.
		_bAutoStrategy = bAutoStrategy;
		// Roles are filled in this fixed order. A pick rejected by the goalkeeper rule leaves that
		// slot empty.
		doAutoCatptain();
		doAutoTargeter();
		doAutoPlayMaker();
		doAutoCornerKicker();
		doAutoFreeKicker();
		doAutoThrowerL();
		doAutoThrowerR();
		doPenaltyKicker();
	}//public void doAutoDesignation()
	#endregion Function
}//public class SquadDesignation : PopupScene
