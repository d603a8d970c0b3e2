/*
 * Runs a squad popup with two modes: choosing one of six attack and six defence strategies, and an
 * overlapping editor where a field player is given one of 25 points on a 5x5 grid. SetData copies
 * a formation into _FmtFormation, which ChangeAttack, ChangeDefence and the point-touch handler
 * then edit in place, so SetData must run before them. EnterStrategyTeam and EnterOverlapping call
 * MoveIn only when the panels are not already in. InitOverlapping or ClearOverlapping must run
 * before any arrow drawing, because they fill _listSquadPlayer and _dicSquadPlayerOverlappingPoint
 * from the eleven field slots held by SSquad._this. A player tap (tag 8702) selects a player, and
 * a point tap (tags 7300–7324) stores that point for the player and redraws the arrows.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SquadMenuStrategy : PopupScene
{
	/// <summary>
	/// Indexed by strategy option 0–5, and MoveIn, DrawAttack and StrategyIn index six entries
	/// directly, so each button list must hold at least six.
	/// </summary>
	public List<T3BaseButton>								_listButtonAttack;
	public List<T3BaseButton>								_listButtonDefence;
	/// <summary>
	/// Large image of the chosen attack option; it is hidden at local y -420 and shown at y 170.
	/// </summary>
	public exSprite                                         _sprAttack;                   
	/// <summary>
	/// Large image of the chosen defence option; it is hidden at local y 470 and shown at y -120.
	/// </summary>
	public exSprite                                         _sprDefence;                  
	public exSprite                                         _sprAttackBG;                 
	public exSprite                                         _sprDefenceBG;                
	public exSprite                                         _sprFieldBG;                  
	/// <summary>
	/// Working formation edited by this class, allocated on the first SetData call.
	/// </summary>
	public vsmMatchFormation.FmtFormation                   _FmtFormation;

	string[]														astrAttack;
	string[]														astrDefence;
	int															_iSquadMenuStrategyType;

	public List<T3DynamicFont>                              _listFontAttack; 
	public List<T3DynamicFont>                              _listFontDefence;                     

	/// <summary>
	/// True from MoveIn until MoveOut; the Enter methods check it so the button slide-in runs once
	/// per showing.
	/// </summary>
	public bool                                             _bMoveIn;                              
	public GameObject                                       _goAttack;                            
	public GameObject                                       _goDefence;                           
	public GameObject                                       _goField;                             
	public GameObject                                       _goOverlapping;                       
	public GameObject                                       _goOverlappingArrows;                
	/// <summary>
	/// Set once by Init and never reset here, so the font texts are assigned only the first time
	/// MoveIn runs.
	/// </summary>
	bool                                                    _bInit;

	// 오버랩핑 //
	public GameObject                                       _goOverlappingPoint;                   // 선택된 포인트 표시
	public GameObject                                       _goOverlappingArrow;                   // 오버랩핑 화살표 오브젝트
	public List<T3BaseButton>                               _listOverlappingPoint;                // 위치점들
	/// <summary>
	/// Arrows are parallel to _listSquadPlayer: OverlappingDraw loops over the arrow count but
	/// reads _listSquadPlayer[i] and the dictionary entry i, so there must be at least as many
	/// players and entries as arrows.
	/// </summary>
	public List<exSpriteBorder>                             _listOverlappingArrow;                // 위치점들 이동 표시
	public List<SquadPlayer>                                _listSquadPlayer;                 // 11명 데이타
	public Dictionary<int, int>                             _dicSquadPlayerOverlappingPoint;       // 오버랩핑정보. [index : 0~10] [seq: 0~24]
	/// <summary>
	/// Player picked in the overlapping editor, or null; set by a 8702 tap and cleared when a point
	/// is chosen, on a second tap, or in OverlappingOut.
	/// </summary>
	SquadPlayer                                             _scrSquadPlayerSelect;
	/// <summary>
	/// Stays -1 until SetData or a Change call; with -1 DrawAttack checks no button and builds
	/// image number 00.
	/// </summary>
	int                                                     _iAtkSimpleStrategyOption = -1;
	int                                                     _iDefSimpleStrategyOption = -1;

	/// <summary>
	/// Assigns game texts to the label fonts once; attack labels use ids from 325 up and defence
	/// labels from 331 up, so six attack labels take 325–330 and defence starts right after.
	/// </summary>
	private void Init()
	{
		if(_bInit == false)
		{
			_bInit = true;
			for( int i = 0; i < _listFontAttack.Count; ++i )
			{
				AMiscGame.SetGameText( _listFontAttack[i], 325+i );
			}
			for( int i = 0; i < _listFontDefence.Count; ++i )
			{
				AMiscGame.SetGameText( _listFontDefence[i], 331+i );
			}

		}
	}

    /// <summary>
    /// Copies each overlap entry, its normal location and both strategy options field by field into
    /// _FmtFormation. The overlap array is sized from the argument only on the first call; later
    /// calls reuse it and expect the same length.
    /// </summary>
    public void SetData(vsmMatchFormation.FmtFormation FmtFormation)
    {
        if (_FmtFormation == null)
        {
            _FmtFormation = new vsmMatchFormation.FmtFormation();
            _FmtFormation.overlap = new vsmMatchFormation.FmtOverlapping[FmtFormation.overlap.Length];
        }

        for (int i = 0; i < FmtFormation.overlap.Length; i++)
        {
            _FmtFormation.overlap[i].ovrLoc.line = FmtFormation.overlap[i].ovrLoc.line;
            _FmtFormation.overlap[i].ovrLoc.seq = FmtFormation.overlap[i].ovrLoc.seq;
            _FmtFormation.overlap[i].ovrType = FmtFormation.overlap[i].ovrType;
			_FmtFormation.loc_normal[i] = FmtFormation.loc_normal[i];
        }

        _FmtFormation.iAtkSimpleStrategyOption = FmtFormation.iAtkSimpleStrategyOption;
        _FmtFormation.iDefSimpleStrategyOption = FmtFormation.iDefSimpleStrategyOption;

		// 지금 초기화 되는 시점이 언젠지 몰라서 콜백에서 값을 받지 못하니 변수로 한번 가지고 있게 하겠음.
		_iAtkSimpleStrategyOption = _FmtFormation.iAtkSimpleStrategyOption;
		_iDefSimpleStrategyOption = _FmtFormation.iDefSimpleStrategyOption;
    }

	/// <summary>
	/// Shows the strategy panel; the attack image animates after 0.2 s and the defence image after
	/// 0.5 s, so they arrive one after the other.
	/// </summary>
	public void EnterStrategyTeam()
	{
		if(_bMoveIn == false)
		{
			MoveIn();
		}

		StrategyIn();

		ChangeAttack( _iAtkSimpleStrategyOption, 0.2f ); 
		ChangeDefence( _iDefSimpleStrategyOption, 0.5f );
	}

	public void EnterOverlapping()
	{
		if(_bMoveIn == false)
		{
			MoveIn();
		}
		OverlappingIn();
	}

	/// <summary>
	/// Activates all panels and runs Init. It then slides the six button pairs in: attack to local
	/// x 310 and defence to -315, each pair starting 0.1 s after the one before (delays 0.0 to 0.5)
	/// and lasting 0.4 s. The backgrounds jump to ±465 without a tween.
	/// </summary>
	public void MoveIn()
	{
		_goAttack.SetActive( true );
		_goDefence.SetActive( true );
		_goField.SetActive( true );
		_goOverlapping.SetActive( true );
		_goOverlappingArrow.SetActive( true );
		Init();

		_bMoveIn = true;

		float fDelay = 0.0f;
		for(int i = 0; i < 6; i++)
		{
			iTween.MoveTo( _listButtonAttack[i].gameObject,  iTween.Hash("x", 310f, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", fDelay, "time", 0.4f) );	
			iTween.MoveTo( _listButtonDefence[i].gameObject,  iTween.Hash("x",-315f, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", fDelay, "time", 0.4f) );	

			fDelay += 0.1f;
		}

		_sprAttackBG.transform.localPosition    = new Vector3( 465, _sprAttackBG.transform.localPosition.y,  _sprAttackBG.transform.localPosition.z );
		_sprDefenceBG.transform.localPosition   = new Vector3(-465, _sprDefenceBG.transform.localPosition.y, _sprDefenceBG.transform.localPosition.z );

		_iSquadMenuStrategyType = 1;
	}

	/// <summary>
	/// Reverses MoveIn. Both big images get the transparent texture and the buttons slide back to x
	/// 0 with the same stagger. The field background, the big images and the arrow container jump
	/// to their hidden positions with alpha 0.
	/// </summary>
	public void MoveOut()
	{
		_bMoveIn = false;

		AMisc.SetImage( _sprAttack, AMiscGame._texTrans, false);
		AMisc.SetImage( _sprDefence, AMiscGame._texTrans, false);

		float fDelay = 0.0f;
		for(int i = 0; i < 6; i++)
		{
			iTween.MoveTo( _listButtonAttack[i].gameObject,  iTween.Hash("x",0f, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", fDelay, "time", 0.4f) );	
			iTween.MoveTo( _listButtonDefence[i].gameObject,  iTween.Hash("x",0f, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", fDelay, "time", 0.4f) );	

			fDelay += 0.1f;
		}
		_sprFieldBG.transform.localPosition     = new Vector3( _sprFieldBG.transform.localPosition.x,   630, _sprFieldBG.transform.localPosition.z);
		_sprAttackBG.transform.localPosition    = new Vector3(0, _sprAttackBG.transform.localPosition.y,    _sprAttackBG.transform.localPosition.z );
		_sprDefenceBG.transform.localPosition   = new Vector3(0, _sprDefenceBG.transform.localPosition.y,   _sprDefenceBG.transform.localPosition.z );

		// After six 0.1 steps fDelay is about 0.6, the time at which the last button starts
		// moving; it is handed to SquadStrategy._this when that exists.
		if(SquadStrategy._this != null)
		{
			SquadStrategy._this._fDelay = fDelay; 
		}

		_sprAttack.transform.localPosition = new Vector3( _sprAttack.transform.localPosition.x,   -420, _sprAttack.transform.localPosition.z);
		_sprAttack.color = new Color(_sprAttack.color.r, _sprAttack.color.g, _sprAttack.color.b, 0);
		_sprDefence.transform.localPosition = new Vector3( _sprDefence.transform.localPosition.x, 470, _sprDefence.transform.localPosition.z);
		_sprDefence.color = new Color(_sprDefence.color.r, _sprDefence.color.g, _sprDefence.color.b, 0);
		_goOverlappingArrow.transform.localPosition = new Vector3( _goOverlappingArrow.transform.localPosition.x,   -800, _goOverlappingArrow.transform.localPosition.z);
	}

	/// <summary>
	/// Stores the option both locally and in _FmtFormation, then redraws the buttons and image. The
	/// image animation restarts from y -420 and alpha 0, so repeated taps replay the full entry.
	/// </summary>
	public void ChangeAttack( int iAtkSimpleStrategyOption, float fDelay = 0.1f )
	{
		_iAtkSimpleStrategyOption = iAtkSimpleStrategyOption;
		_FmtFormation.iAtkSimpleStrategyOption = _iAtkSimpleStrategyOption;

		DrawAttack();

		_sprAttack.transform.localPosition = new Vector3( _sprAttack.transform.localPosition.x, -420, _sprAttack.transform.localPosition.z); 
		iTween.MoveTo( _sprAttack.gameObject, iTween.Hash("y", 170f, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", fDelay, "time", 0.4f) );	

		_sprAttack.color = new Color(_sprAttack.color.r, _sprAttack.color.g, _sprAttack.color.b, 0);
		iTween.FadeTo( _sprAttack.gameObject, iTween.Hash("alpha", 1f, "delay", fDelay, "time", 0.4f) );
	}

	public void ChangeDefence( int iDefSimpleStrategyOption, float fDelay = 0.1f )
	{
		_iDefSimpleStrategyOption = iDefSimpleStrategyOption;
		_FmtFormation.iDefSimpleStrategyOption = _iDefSimpleStrategyOption;
		
		DrawDefence();

		_sprDefence.transform.localPosition = new Vector3( _sprDefence.transform.localPosition.x, 470, _sprDefence.transform.localPosition.z); 
		iTween.MoveTo( _sprDefence.gameObject, iTween.Hash("y", -120f, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", fDelay, "time", 0.4f) );

		// Unlike ChangeAttack, the defence fade starts from alpha 0.4, not 0.
		_sprDefence.color = new Color(_sprDefence.color.r, _sprDefence.color.g, _sprDefence.color.b, 0.4f);
		iTween.FadeTo( _sprDefence.gameObject, iTween.Hash("alpha", 1f, "delay", fDelay, "time", 0.4f) );
	}
	
	/// <summary>
	/// Checks only the button whose index equals the option. The image path is option+1 in two
	/// digits, so option 2 loads squad_atk_03_big; an option outside 0–5 leaves every button
	/// unchecked.
	/// </summary>
	public void DrawAttack()
	{
		for(int i = 0; i < 6; i++)
		{
			if(i == _iAtkSimpleStrategyOption)
			{
				_listButtonAttack[i].SetChecked( true );
			}
			else
			{
				_listButtonAttack[i].SetChecked( false );
			}
		}

		AMisc.SetImage( _sprAttack, string.Format("Images/Squad/squad_atk_{0:00}_big", _iAtkSimpleStrategyOption+1), false);
	}
	
	/// <summary>
	/// Same as DrawAttack for the defence buttons and squad_def images.
	/// </summary>
	public void DrawDefence()
	{
		for(int i = 0; i < 6; i++)
		{
			if(i == _iDefSimpleStrategyOption)
			{
				_listButtonDefence[i].SetChecked( true );
			}
			else
			{
				_listButtonDefence[i].SetChecked( false );
			}
		}

		AMisc.SetImage( _sprDefence, string.Format("Images/Squad/squad_def_{0:00}_big", _iDefSimpleStrategyOption+1), false);
	}
	
	public int GetAttack()
	{
		return _iAtkSimpleStrategyOption;
	}

	public int GetDefence()
	{
		return _iDefSimpleStrategyOption;
	}

	/// <summary>
	/// Rebuilds all six names on every call from SSQUAD_MENUSTRATEGY keys 1–6 and returns the
	/// chosen one; the option must be 0–5 or the array index throws.
	/// </summary>
	public string GetAttackString()
	{
		astrAttack = new string[6];
		
		for(int i = 0; i < 6; i++)
		{
			astrAttack[i] = StringData.GetStringFromGameText( T3Lua.GetString("SSQUAD_MENUSTRATEGY", (i+1) ) );
		}

		return astrAttack[_iAtkSimpleStrategyOption];
	}

	/// <summary>
	/// Defence names use keys 7–12, right after the six attack keys.
	/// </summary>
	public string GetDefenceString()
	{
		astrDefence = new string[6];
	
		for(int i = 0; i < 6; i++)
		{
			astrDefence[i] = StringData.GetStringFromGameText( T3Lua.GetString("SSQUAD_MENUSTRATEGY", (i+7)) );
		}

		return astrDefence[_iDefSimpleStrategyOption];
	}

	/// <summary>
	/// Handles player taps (tag 8702); button._obj carries the SquadPlayer, and goalkeepers are
	/// ignored. Select state 0 clears every player and selects this one with state 4, shows the
	/// point marker at y 0 and redraws arrows with the selected one in cyan. State 4 deselects and
	/// hides the marker at y -800.
	/// </summary>
	public void OnTouchUp(T3BaseButton button)
	{
		switch( button.iTag)
		{
		case 8702: // 선수
			{
				SquadPlayer _sp = (SquadPlayer)button._obj;
				if(_sp._stSquadFieldPlayer._stPlayer.eBestPosAbType != Defines.E_PLAYER_POS_AB.GK)  // 골키퍼 인지 확인
				{
					switch(_sp._iSelectType)
					{
					case 0:
						for (int i = 0; i < _listSquadPlayer.Count; ++i)
						{
							_listSquadPlayer[i].SelectSquadPlayer(0);
						}
						_scrSquadPlayerSelect = _sp;
						_scrSquadPlayerSelect.SelectSquadPlayer( 4 );
						_goOverlappingPoint.transform.localPosition = new Vector3(_goOverlappingPoint.transform.localPosition.x, 0, _goOverlappingPoint.transform.localPosition.z);
						// 선택된 좌표에 대한 중복선수 답을 계산해낸다.
						OverlappingDraw( new Color(0.0f, 1.0f, 1.0f) );
						break;
					case 4:
						_scrSquadPlayerSelect.SelectSquadPlayer( 0 );
						_scrSquadPlayerSelect = null;
						_goOverlappingPoint.transform.localPosition = new Vector3(_goOverlappingPoint.transform.localPosition.x, -800, _goOverlappingPoint.transform.localPosition.z);
						break;
					}
				}
			}
			break;	
		} // end selec
	}

	/// <summary>
	/// Handles taps on the 25 grid points. A point is applied only while a player is selected, and
	/// the marker is hidden afterwards in every case.
	/// </summary>
	public override void OnTouchUp( T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
		switch(button.iTag)
		{
		case 7300:case 7301:case 7302:case 7303:case 7304:case 7305:case 7306:case 7307:case 7308:case 7309:
		case 7310:case 7311:case 7312:case 7313:case 7314:case 7315:case 7316:case 7317:case 7318:case 7319:
		case 7320:case 7321:case 7322:case 7323:case 7324:
			{
				if(null != _scrSquadPlayerSelect)
				{
					// An index in range of the overlap array is a player slot; -2 marks a line,
					// which is first turned into its overlap index, and that index stays on the
					// player after this.
					if( 0 <= _scrSquadPlayerSelect._iIndex && _scrSquadPlayerSelect._iIndex < _FmtFormation.overlap.Length) 
					{
						int _iNewOverlapIndx = button.iTag - 7300;
						_dicSquadPlayerOverlappingPoint[_scrSquadPlayerSelect._iIndex ] = _iNewOverlapIndx;
						// OverlappingDraw reads only the dictionary, so drawing before the
						// formation is updated still shows the new point.
						OverlappingDraw( Color.yellow );					

						_FmtFormation.overlap[_scrSquadPlayerSelect._iIndex ].ovrLoc.line = ( vsmMatchFormation.EFmtLocVertical ) ( _iNewOverlapIndx / 5 );
						_FmtFormation.overlap[_scrSquadPlayerSelect._iIndex ].ovrLoc.seq = ( vsmMatchFormation.EFmtLocHorizontal ) ( _iNewOverlapIndx % 5 );
						_FmtFormation.overlap[_scrSquadPlayerSelect._iIndex ].ovrType = vsmMatchFormation.EFmtOverlapType.eFmtOvrTypeAlways;
					}
					else if( _scrSquadPlayerSelect._iIndex == -2)  // 플레이어가 아니고 라인 변화일 경우, -1은 오버랩 처리 불가능한 상태  , -2는 라인.
					{
						 // index를 오버랩 인덱스로 변환 해준다. 
						_scrSquadPlayerSelect._iIndex = _scrSquadPlayerSelect._iIndexOverlab;

						int _iNewOverlapIndx = button.iTag - 7300;
						_dicSquadPlayerOverlappingPoint[_scrSquadPlayerSelect._iIndex ] = _iNewOverlapIndx;
						OverlappingDraw( Color.yellow );					

				        _FmtFormation.overlap[_scrSquadPlayerSelect._iIndex ].ovrLoc.line = ( vsmMatchFormation.EFmtLocVertical ) ( _iNewOverlapIndx / 5 );
						_FmtFormation.overlap[_scrSquadPlayerSelect._iIndex ].ovrLoc.seq = ( vsmMatchFormation.EFmtLocHorizontal ) ( _iNewOverlapIndx % 5 );
						_FmtFormation.overlap[_scrSquadPlayerSelect._iIndex ].ovrType = vsmMatchFormation.EFmtOverlapType.eFmtOvrTypeAlways;
					}

					// After either branch the selection is cleared and SSquad is notified of a
					// squad change.
					_scrSquadPlayerSelect.SelectSquadPlayer( 0 );
					_scrSquadPlayerSelect = null;
					SSquad._this.SquadChange( true );
				}
				_goOverlappingPoint.transform.localPosition = new Vector3(_goOverlappingPoint.transform.localPosition.x, -800, _goOverlappingPoint.transform.localPosition.z);
			}
			break;
		}
	}
	

	/// <summary>
	/// Creates or empties the player list and the dictionary, then resets the x of all 25 points so
	/// column j sits at 180 - 90j (180, 90, 0, -90, -180), keeping y and z. _listOverlappingPoint
	/// must hold 25 entries.
	/// </summary>
	private void InitOverlappingData()
	{
		// 선수들 리스트 생성.
		if( null == _listSquadPlayer ) 
			_listSquadPlayer = new List<SquadPlayer>();
		else 
			_listSquadPlayer.Clear();

		if( null == _dicSquadPlayerOverlappingPoint ) 
			_dicSquadPlayerOverlappingPoint = new Dictionary<int, int>();
		else
			_dicSquadPlayerOverlappingPoint.Clear();

		// 중복 선수표시 위치 초기화.		
		for( int i = 0; i < 5; ++i )
		{
			for( int j = 0; j < 5; ++j )
			{		
				int _index = i * 5 + j;
				_listOverlappingPoint[ _index ].transform.localPosition = new Vector3( 180.0f - (90.0f * j), _listOverlappingPoint[_index].transform.localPosition.y , _listOverlappingPoint[_index].transform.localPosition.z );
			}
		}
	}

	/// <summary>
	/// Binds the SquadPlayer on each of SSquad's eleven field objects to slot i's data, with index
	/// i, group -1 and no selection.
	/// </summary>
	public void InitOverlapping()
	{
		InitOverlappingData();

		for (int i = 0; i < 10+1; ++i)
		{
			SquadPlayer _scrSP = SSquad._this._scrSquadField._listFieldGo[ i ].GetComponent<SquadPlayer>();
			_scrSP._stSquadFieldPlayer = SSquad._this._scrSquadField._listPlayerField[ i ];
			_scrSP._stPlayer = SSquad._this._scrSquadField._listPlayerField[ i ]._stPlayer;
			_scrSP._iIndex = i;
			_scrSP._iIndexOverlab = _scrSP._iIndex; // 인덱스 체크 확인.
			_scrSP._iGroup = -1;
			_scrSP.SelectSquadPlayer( 0 );
			_listSquadPlayer.Add( _scrSP );

			// Grid index of the player's own slot is row*5+column, so row 3, column 1 gives 16;
			// that point is moved to the player's x so it lines up with the player.
			int _index = _listSquadPlayer[i]._stSquadFieldPlayer._iType2IndexY * 5 + _listSquadPlayer[i]._stSquadFieldPlayer._iType2IndexX;
			if( _index < _listOverlappingPoint.Count) 
				_listOverlappingPoint[ _index ].gameObject.transform.localPosition = new Vector3(_listSquadPlayer[i]._stSquadFieldPlayer._iType2X, _listOverlappingPoint[ _index ].gameObject.transform.localPosition.y, _listOverlappingPoint[ _index ].gameObject.transform.localPosition.z);

			int _indexSeq = 0;
			int _teamFormatIndx = _listSquadPlayer[i]._stSquadFieldPlayer._iTeamFormatIdx;
			if(_FmtFormation.overlap[ _teamFormatIndx ].ovrType == vsmMatchFormation.EFmtOverlapType.eFmtOvrTypeNever )
			{
				_indexSeq = -1;
			}
			else
			{
				_indexSeq = (int)_FmtFormation.overlap[ _teamFormatIndx ].ovrLoc.seq + ( (int)_FmtFormation.overlap[ _teamFormatIndx ].ovrLoc.line * 5);
			}
			_dicSquadPlayerOverlappingPoint.Add(i, _indexSeq);
		}	
	}

	/// <summary>
	/// Same binding as InitOverlapping, but each player's stored point is its own slot index
	/// (Y*5+X) rather than the formation's overlap. _FmtFormation is left unchanged, and each
	/// component keeps its existing _stSquadFieldPlayer.
	/// </summary>
	public void ClearOverlapping()
	{
		InitOverlappingData();

		for (int i = 0; i < 10+1; ++i)
		{
			SquadPlayer _scrSP = SSquad._this._scrSquadField._listFieldGo[i].GetComponent<SquadPlayer>();
			_scrSP._stPlayer = SSquad._this._scrSquadField._listPlayerField[i]._stPlayer;
			_scrSP._iIndex = i;
			_scrSP._iIndexOverlab = _scrSP._iIndex; // 인덱스 체크 확인.
			_scrSP._iGroup = -1;
			_scrSP.SelectSquadPlayer( 0 );
			_listSquadPlayer.Add( _scrSP );
	
			int _index = _listSquadPlayer[i]._stSquadFieldPlayer._iType2IndexY * 5 + _listSquadPlayer[i]._stSquadFieldPlayer._iType2IndexX;

			if( _index < _listOverlappingPoint.Count) 
				_listOverlappingPoint[ _index ].gameObject.transform.localPosition = new Vector3(_listSquadPlayer[i]._stSquadFieldPlayer._iType2X, _listOverlappingPoint[ _index ].gameObject.transform.localPosition.y, _listOverlappingPoint[ _index ].gameObject.transform.localPosition.z);
			_dicSquadPlayerOverlappingPoint.Add(i, _index);
		}			
	}
	/// <summary>
	/// Brings the arrow container to y 0 and draws every arrow in yellow.
	/// </summary>
	public void OverlappingIn()
	{
		_goOverlappingArrow.transform.localPosition = new Vector3(_goOverlappingArrow.transform.localPosition.x, 0, _goOverlappingArrow.transform.localPosition.z);

		OverlappingDraw( Color.yellow );
	}

	/// <summary>
	/// Drops any selection and moves the point marker and the arrow container to y -800.
	/// </summary>
	public void OverlappingOut()
	{
		if(null != _scrSquadPlayerSelect)
		{
			_scrSquadPlayerSelect.SelectSquadPlayer( 0 );
			_scrSquadPlayerSelect = null;
		}
		_goOverlappingPoint.transform.localPosition = new Vector3(_goOverlappingPoint.transform.localPosition.x, -800, _goOverlappingPoint.transform.localPosition.z);
		_goOverlappingArrow.transform.localPosition = new Vector3(_goOverlappingArrow.transform.localPosition.x, -800, _goOverlappingArrow.transform.localPosition.z);
	}

	/// <summary>
	/// For each arrow i, the arrow is made transparent for a goalkeeper, a stored point of -1 or
	/// out of range, or a point equal to the player's own _iType2Index. Otherwise it is anchored 32
	/// above the player, stretched to the distance plus 10 and turned toward the point. Each branch
	/// calls Commit after changing the arrow.
	/// </summary>
	private void OverlappingDraw( Color colorSelectArrow)
	{
		// fHeight and fAngle carry over between iterations; fAngle is not updated for distances up
		// to 0.1, but those arrows fall under the 50 cutoff and are hidden.
		float fHeight = 0;
		float fAngle = 0.0f;
		Vector3 p1;

		for( int i = 0; i < _listOverlappingArrow.Count; ++i)
		{
			if(_listSquadPlayer[i]._stSquadFieldPlayer._stPlayer.eBestPosAbType == Defines.E_PLAYER_POS_AB.GK)
			{
				_listOverlappingArrow[i].color = new Color(1.0f, 1.0f, 1.0f, 0.0f); // 투명
				_listOverlappingArrow[i].Commit();
				continue;
			}

			int _index = _dicSquadPlayerOverlappingPoint[i];
			if(_index == -1)
			{
				_listOverlappingArrow[i].color = new Color(1.0f, 1.0f, 1.0f, 0.0f); // 투명
				_listOverlappingArrow[i].Commit();
				continue;
			}
			else if((_index < 0) || (_listOverlappingPoint.Count <= _index))
			{
				_listOverlappingArrow[i].color = new Color(1.0f, 1.0f, 1.0f, 0.0f); // 투명
				_listOverlappingArrow[i].Commit();
				continue;
			}
			else if( _index == _listSquadPlayer[i]._stSquadFieldPlayer._iType2Index)
			{
				_listOverlappingArrow[i].color = new Color(1.0f, 1.0f, 1.0f, 0.0f); // 투명
				_listOverlappingArrow[i].Commit();
				continue;
			}
			else
			{
				p1 = new Vector3(_listSquadPlayer[i].transform.localPosition.x, _listSquadPlayer[i].transform.localPosition.y+32, _listOverlappingArrow[i].transform.localPosition.z);
				OverlappingDistanceAngle(p1 , _listOverlappingPoint[ _dicSquadPlayerOverlappingPoint[i] ].transform.localPosition, ref fHeight, ref fAngle);
				_listOverlappingArrow[i].transform.localPosition = p1;
				_listOverlappingArrow[i].height = fHeight + 10;

				// Rotation is reset before Rotate so the angle is absolute and not added to the
				// last draw's.
				_listOverlappingArrow[i].transform.localRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f );
				// Points 50 or fewer units away get no visible arrow.
				if(50 >= fHeight)
				{
					_listOverlappingArrow[i].color = new Color(1.0f, 1.0f, 1.0f, 0.0f); // 투명
					_listOverlappingArrow[i].Commit();
				}
				else
				{
					_listOverlappingArrow[i].transform.Rotate(0.0f, 0.0f, fAngle);
					// The selected player is matched by player ID, not by component reference.
					if( (null != _scrSquadPlayerSelect) && (_scrSquadPlayerSelect._stSquadFieldPlayer._stPlayer.ui64PlayerID == _listSquadPlayer[i]._stSquadFieldPlayer._stPlayer.ui64PlayerID) )
					{
						Color _c = colorSelectArrow;
						_listOverlappingArrow[i].color = new Color( _c.r, _c.g, _c.b );
					}
					else
					{
						Color _c = Color.yellow;
						_listOverlappingArrow[i].color = new Color( _c.r, _c.g, _c.b );
					}
					_listOverlappingArrow[i].Commit();
				}
			}	
		}
	}

	/// <summary>
	/// Distance in x and y only, ignoring z: (0,0) to (30,40) gives 50. The angle is atan2(x1-x2,
	/// y2-y1) in degrees, so a point straight above gives 0, one to the right gives -90, and
	/// (30,40) gives about -36.87.
	/// </summary>
	private void OverlappingDistanceAngle(Vector3 point1, Vector3 point2, ref float fHeight, ref float fAngle)
	{
		float fPow = point1.x - point2.x;
		fPow = fPow * fPow;
		float fPow2 = point1.y - point2.y;
		fPow2 = fPow2 * fPow2;
		
		fHeight = (float) Math.Sqrt(fPow + fPow2);
		if(0.1f < fHeight)
		{
			fPow = point1.x - point2.x;
			fPow2 = -point1.y - (-point2.y);
			double _DAngle = Math.Atan2( fPow, fPow2);
			fAngle = (float) (_DAngle * 180 / Math.PI);
		}	
	}

	/// <summary>
	/// Enables touch on all twelve strategy buttons and shows the field background.
	/// </summary>
	public void StrategyIn()
	{
		for(int i = 0; i < 6; ++i)
		{
			_listButtonAttack[i].SetCollide( true );
			_listButtonDefence[i].SetCollide( true );
		}
		FieldBGIn();
	}

	/// <summary>
	/// Disables the twelve buttons, animates both big images out and hides the field background.
	/// </summary>
	public void StrategyOut()
	{
		for(int i = 0; i < 6; ++i)
		{
			_listButtonAttack[i].SetCollide( false );
			_listButtonDefence[i].SetCollide( false );
		}
		sprArrowOut();
		FieldBGout();
	}

	/// <summary>
	/// Redraws both options and tweens the images to their shown positions from wherever they are,
	/// without the position and alpha reset that ChangeAttack does.
	/// </summary>
	public void sprArrowIn()
	{
		DrawAttack();
		DrawDefence();
		iTween.MoveTo( _sprAttack.gameObject, iTween.Hash("y", 170f, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", 0.1f, "time", 0.4f) );	
		iTween.FadeTo( _sprAttack.gameObject, iTween.Hash("alpha", 1f, "delay", 0.1f, "time", 0.4f) );
		iTween.MoveTo( _sprDefence.gameObject, iTween.Hash("y", -120f, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", 0.1f, "time", 0.4f) );
		iTween.FadeTo( _sprDefence.gameObject, iTween.Hash("alpha", 1f, "delay", 0.1f, "time", 0.4f) );
	}

	/// <summary>
	/// Images slide to their hidden y at once, and the fades start 0.1 s after the moves.
	/// </summary>
	public void sprArrowOut()
	{
		iTween.MoveTo( _sprAttack.gameObject, iTween.Hash("y", -420f, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", 0.0f, "time", 0.4f) );
		iTween.FadeTo( _sprAttack.gameObject, iTween.Hash("alpha", 0f, "delay", 0.1f, "time", 0.4f) );
		iTween.MoveTo( _sprDefence.gameObject, iTween.Hash("y", 470f, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", 0.0f, "time", 0.4f) );
		iTween.FadeTo( _sprDefence.gameObject, iTween.Hash("alpha", 0f, "delay", 0.1f, "time", 0.4f) );
	}

	/// <summary>
	/// Instant form of hiding: transparent texture, hidden positions and alpha 0, the same end
	/// state MoveOut gives the images.
	/// </summary>
	public void sprArrowClean()
	{
		AMisc.SetImage(_sprAttack, AMiscGame._texTrans, false);
		AMisc.SetImage(_sprDefence, AMiscGame._texTrans, false);
		_sprAttack.transform.localPosition = new Vector3( _sprAttack.transform.localPosition.x, -420, _sprAttack.transform.localPosition.z);
		_sprAttack.color = new Color(_sprAttack.color.r, _sprAttack.color.g, _sprAttack.color.b, 0);
		_sprDefence.transform.localPosition = new Vector3( _sprDefence.transform.localPosition.x, 470, _sprDefence.transform.localPosition.z);
		_sprDefence.color = new Color(_sprDefence.color.r, _sprDefence.color.g, _sprDefence.color.b, 0);
	}

	/// <summary>
	/// The field background is shown at local y 30 and hidden at 630.
	/// </summary>
	public void FieldBGIn()
	{
		_sprFieldBG.transform.localPosition	    = new Vector3( _sprFieldBG.transform.localPosition.x,  30, _sprFieldBG.transform.localPosition.z);
	}

	public void FieldBGout()
	{
		_sprFieldBG.transform.localPosition     = new Vector3( _sprFieldBG.transform.localPosition.x, 630, _sprFieldBG.transform.localPosition.z);
	}
}
