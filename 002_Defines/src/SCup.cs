/*
 * Runs the cup menu scene. It is created once through InstantiatePrefab, takes its cup type from
 * the first PreStart parameter into the static _eCupType, and after its intro tween asks the
 * server for cup info. Touches on the Today and Season tabs switch between the CupToday and
 * CupSeason views. A cup's join button either sends a participation request or asks for round
 * info, and the touched cup is remembered in _stCupLast. Server replies come back through the
 * Response methods, which refresh buttons and F points, fill the season list, or open the round,
 * match or result sub-scenes. _this is cleared only by DeDestroy, and _eCupType keeps its value
 * across instances.
 */
using System.Collections.Generic;
using UnityEngine;

public class SCup : GameScene
{
    /// <summary>
    /// Request ids for this scene. Request switches on them as int values, and an unknown id only
    /// hides the progress indicator.
    /// </summary>
    private enum E_REQUEST
    {
        CUP_INFO   = 0,
        CUP_MATCH_INFO,
        CUP_ROUND_INFO,
        PARTICIPATION_IN_CUP
    }

    /// <summary>
    /// Set in PreStart. While it is non-null, InstantiatePrefab refuses to build another instance.
    /// </summary>
    public static SCup  _this     = null;

    /// <summary>
    /// Prefab cached across instances after the first load; DeDestroy drops the cache.
    /// </summary>
    private static GameObject _goPrefab;
    /// <summary>
    /// Keeps the value from the last PreStart that received a parameter, so a scene created without
    /// parameters reuses the previous cup type.
    /// </summary>
    public static Defines.E_CUP_TYPE   _eCupType;

    public GameObject   _goNotiRookie;
    public T3DynamicFont _dfontNotiRookie;

    public T3DynamicFont _dfont1Today;
    public T3DynamicFont _dfont2Season;

    public T3DynamicFont _dfontBest11;
    public T3DynamicFont _dfontPlayerRank;

    public List< T3DynamicFont > _dfontSeasonBar;

    // Controller
    private CupToday            _today;
    private CupSeason           _season;

    public T3GroupCheck         _grpCheck;

    /// <summary>
    /// Created empty in Start. The Player Rank and Best 11 buttons act only when it holds at least
    /// one cup, and ResponseParticipationInCup names the cells it redraws by this list's index.
    /// </summary>
    public List< Defines.STCupInfo >    _listCup;

    public T3SpriteButton       _btnPlayerRank = null;
    public T3SpriteButton       _btnBest11     = null;

    /// <summary>
    /// The cup whose join button was touched last. Request, AddSceneMatchInfo and ResponseCupRound
    /// read it, so they assume a join touch came first.
    /// </summary>
    Defines.STCupInfo   _stCupLast  = null;
    private GameObject  _goSeasonBar = null;

    /// <summary>
    /// Season match list cache. Once filled, the Season tab reuses it instead of asking the server
    /// again.
    /// </summary>
    List<Defines.STCupMatchInfo>    _listCupMatch = null;

    #region Static
    public static void DeDestroy()
    {
        _this           = null;
        _goPrefab       = null;
    }

    /// <summary>
    /// Returns null when a scene is already live, so callers must check the result.
    /// </summary>
    public static SCup InstantiatePrefab(GameObject goParent, params object[] aParam)
    {
        Debug2.Log(">>>> SCup.InstantiatePrefab >> ");

        if( null != _this ) return null;

        if( null == _goPrefab ){
            _goPrefab =  (GameObject)Resources.Load( "prefab/Cup/SCup" );
        }

        SCup result = (SCup)SMainMenu._this.AddSubScene( goParent, _goPrefab, null );

        result.SetPreStartParams( aParam );

        return result;
    }
    #endregion

    #region Override
    public override void OnTweenInComplete( bool bChild )
    {
        base.OnTweenInComplete( bChild );

        // fDelay grows before each use, so the first tab button starts TWEEN_TIME + 0.1 s after
        // the tween and each following one 0.1 s later. Each button rises from y -65 to 0 over 0.4
        // s.
        float   fDelay   = TWEEN_TIME;
        for( int i=0; i<_grpCheck._list.Count; ++i ) {
            T3BaseButton button = _grpCheck._list[ i ];
            button.transform.localPosition  = new Vector3( button.transform.localPosition.x, - 65, button.transform.localPosition.z );
            iTween.MoveTo( button.gameObject, iTween.Hash( "y", 0.0f, "islocal", true, "easeType", iTween.EaseType.easeOutExpo, "delay", fDelay += 0.1f, "time", 0.4f ) );
        }

        // FA cups put the Best 11 and Player Rank buttons at the lowered y of -360; every other
        // type puts them at -292.
        switch( _eCupType ) {
        case Defines.E_CUP_TYPE.FA:     BottomMenu( false );     break;
        case Defines.E_CUP_TYPE.SYSTEM: BottomMenu( true );      break;
        default:                        BottomMenu( true );      break;
        }

        if( true == bChild ) {
            // The cup type goes as a byte because the CUP_INFO case unboxes aParam[0] as byte.
            // Boxing the enum itself or an int there would throw InvalidCastException.
            Request( (int)E_REQUEST.CUP_INFO, (byte)_eCupType );
        }
        _grpCheck.gameObject.SetActive( true );
        SMainMenu._this._scrStatusBar.Up();
        SMainMenu._this._scrStatusBar.SetVisibleHelp( true );
    }

    public override void TweenOut( GameObject goParent, bool bDestroy = true )
    {
        base.TweenOut( goParent, bDestroy );
        SMainMenu._this._scrStatusBar.SetVisibleHelp( false );
        // Restores the dark background that PreStart replaced with bg_green.
        SRoot._this.SetBG( "bg_dark" );
    }

    public override void OnTweenOutComplete( bool bDestroy )
    {
        base.OnTweenOutComplete( bDestroy );
    }

    protected override void PreStart( params object[] aoParam )
    {
        base.PreStart( aoParam );

        _this = this;

        // 앞에서 넘어온 파라미터를 확인하고, 이에 따른 화면을 그려준다.
        if (null != aoParam && 0 < aoParam.Length) {
           // The parameter must be a boxed byte, because unboxing any other numeric type throws
           // InvalidCastException before the cast to the enum.
           _eCupType = (Defines.E_CUP_TYPE)(byte)aoParam[ 0 ];
        }

        // Found by name, so a missing SeasonBar object makes SetActive throw
        // NullReferenceException. It stays hidden until the Season tab is chosen, and the Today
        // tab hides it again.
        _goSeasonBar = GameObject.Find( "SeasonBar" );
        _goSeasonBar.SetActive( false );

        SRoot._this.SetBG( "bg_green" );

        TweenIn( gameObject.transform.parent.gameObject );
    }

    public override void Awake()
    {
        base.Awake();

        AMiscGame.SetGameText( _dfont1Today,       583 );
        AMiscGame.SetGameText( _dfont2Season,      586 );
        AMiscGame.SetGameText( _dfontBest11,       519 );
        AMiscGame.SetGameText( _dfontPlayerRank,   518 );

        // _dfontSeasonBar needs at least seven entries, or this indexing throws.
        AMiscGame.SetGameText( _dfontSeasonBar[ 0 ],  498 );
        AMiscGame.SetGameText( _dfontSeasonBar[ 1 ],  625 );
        AMiscGame.SetGameText( _dfontSeasonBar[ 2 ],  590 );
        AMiscGame.SetGameText( _dfontSeasonBar[ 3 ],  591 );
        AMiscGame.SetGameText( _dfontSeasonBar[ 4 ],  505 );
        AMiscGame.SetGameText( _dfontSeasonBar[ 5 ],  592 );
        AMiscGame.SetGameText( _dfontSeasonBar[ 6 ],  593 );
    }

    public override void Start()
    {
        base.Start();

        // _today and _season are plain objects built here, so touches and responses that use them
        // assume Start has already run.
        _listCup            = new List< Defines.STCupInfo >();

        _today  = new CupToday();
        _today.Init();

        _season = new CupSeason();
        _season.Init();

        _goNotiRookie.SetActive( false );
        // The rookie notice shows only when the cup type's value is 0 and the team's game type is
        // ROOKIELG; otherwise it stays hidden by the line above.
        if( 0 == (int)_eCupType  && SharedData.stTeamInfo.eGameType == Defines.E_GAMESTYPE.ROOKIELG) {
            _goNotiRookie.SetActive( true );
            AMiscGame.SetGameText( _dfontNotiRookie, 594 );
        }
    }

    public override void BackStart()
    {
    }

    public override void Update()
    {
        base.Update();
    }
    #endregion

    public override void Request( int iRequestState, params object[] aParam )
    {
        base.Request( iRequestState, aParam );

        // Without a connected socket nothing is sent and no progress indicator is shown, although
        // the base call has already run.
        if( false == BaseScene._loginNet._socket.IsConnected() ) return;
        BaseScene._loginNet.SetScene( this );

        switch( _iRequestState )
        {
        case (int)E_REQUEST.CUP_INFO:
            // ResponseCupInfo hides this progress indicator again after the reply.
            AMisc.Progress( true, true, -1 );
            BaseScene._loginNet._kProxyCache.RequestCupInfo( Defines.E_SERVICE.CACHE, (byte)aParam[ 0 ] );
            break;

        case (int)E_REQUEST.CUP_MATCH_INFO:
            AMisc.Progress( true, true, -1 );
            BaseScene._loginNet._kProxyCache.RequestCupMatchInfo( Defines.E_SERVICE.CACHE, (byte)aParam[ 0 ] );
            break;

        case (int)E_REQUEST.CUP_ROUND_INFO:
            AMisc.Progress( true, true, -1 );
            Debug2.Log( (int)aParam[0] + "   " + (Defines.E_GAMESTYPE)(int)aParam[1] + "   " + (int)aParam[2]);
            // aParam must hold three boxed ints in this order: games id, games type and spec
            // index, as OnTouchUp sends them.
            BaseScene._loginNet._kProxyCache.RequestCupRoundInfo2( Defines.E_SERVICE.CACHE
                , (int)aParam[0]
                , (int)aParam[1]
                , (int)aParam[2]
            );
            break;

        case (int)E_REQUEST.PARTICIPATION_IN_CUP:
            AMisc.Progress( true, true, -1 );
            // Logs _stCupLast, so this case needs a join touch to have set it first, or it throws
            // NullReferenceException.
            Debug2.Log( _stCupLast.iGAMESID + "   " + _stCupLast.eGAMESTYPE );
            // aParam carries the games id and games type as boxed ints.
            BaseScene._loginNet._kProxyCache.RequestParticipationInCup( Defines.E_SERVICE.CACHE
                                                                    , (int)aParam[0]
                                                                    , (int)aParam[1]
                                                                        );
            break;

        default:
            AMisc.Progress( false, true, -1 );
            break;
        }
    }

    #region Button.Listener
    public override void OnTouchUp(T3BaseButton button, int iTouchIdx, UnityEngine.Vector2 vec2Hit)
    {
        switch( button.iTag )
        {
        case 10001: // Today
            // Today is selected only from another tab while the today list is hidden. It
            // re-registers the list's listener, resets its scroll position, and hides the season
            // bar and season list.
            if( false == _grpCheck.IsSame( button ) ) {
                if( false == _today._svToday.gameObject.activeInHierarchy ) {
                    _today._svToday.AddListener();
                    _today._svToday.gameObject.SetActive( true );
                    _today._svToday.MoveDefaultPosition();
                    _grpCheck.SetCheck( button );
                    _goSeasonBar.SetActive( false );
                    _season._adapterSeason.GetScrollView().gameObject.SetActive( false );
                }
            }
            break;

        case 10002: // Season
            // Season opens only while Today is showing. A cached match list is redrawn at once;
            // otherwise the server is asked and ResponseCupMatchInfo draws the list on reply.
            if( false == _grpCheck.IsSame( button ) && _today._svToday.gameObject.activeInHierarchy ) {
                _grpCheck.SetCheck( button );
                _today._svToday.RemoveListener();
                _today._svToday.gameObject.SetActive( false );
                _goSeasonBar.SetActive( true );

                if( null != _listCupMatch ) {
                    ResponseCupMatchInfo( _listCupMatch );
                }
                else {
                    Request( (int)E_REQUEST.CUP_MATCH_INFO, (byte)_eCupType );
                }
            }
            break;

        case 20000: // 월드컵 신청
            // The join button carries its cup in _obj, set when the cell was filled. The cast
            // throws if another type is stored there.
            _stCupLast  = (Defines.STCupInfo)button._obj;

            switch( _eCupType )
            {
            case Defines.E_CUP_TYPE.SYSTEM:
                // System cups always open round info, after the tab group is hidden and the status
                // bar lowered.
                _grpCheck.gameObject.SetActive( false );
                SMainMenu._this._scrStatusBar.Down();
                Request((int)E_REQUEST.CUP_ROUND_INFO, _stCupLast.iGAMESID, (int)_stCupLast.eGAMESTYPE, _stCupLast.iLGTOSPECINDEX);
                break;

            case Defines.E_CUP_TYPE.FA    :
                // An FA cup with no spec count ignores the touch.
                if( 0 >= _stCupLast.iLGTOSPECCOUNT ) break;

                // Registration sends a join request only for a cup not yet joined. In-play or
                // ended cups open round info only when joined. Any other state does nothing.
                switch( _stCupLast.eRealState ) {
                case Defines.E_CUP_STATE.REGISTRATION:  // 참가 신청하기
                    if( false == _stCupLast.bJoin ) {
                        Request( (int)E_REQUEST.PARTICIPATION_IN_CUP, _stCupLast.iGAMESID, (int)_stCupLast.eGAMESTYPE );
                    }
                    break;
                case Defines.E_CUP_STATE.INPLAY:        // 월드 컵 결과 조회
                case Defines.E_CUP_STATE.END:           // 종료
                    if( true == _stCupLast.bJoin ) {
                        _grpCheck.gameObject.SetActive( false );
                        SMainMenu._this._scrStatusBar.Down();
                        Request( (int)E_REQUEST.CUP_ROUND_INFO, _stCupLast.iGAMESID, (int)_stCupLast.eGAMESTYPE, _stCupLast.iLGTOSPECINDEX );
                    }
                    break;
                }
                break;
            }
            break;

        case 10301:
            // When an MP2L object exists, SMainMenu.BackScene runs first. FA cups then stop; other
            // types open the player ranking for the first cup's game type and lower the bottom
            // buttons.
            GameObject goMP2L   = GameObject.Find( "MP2L" );
            if( null != goMP2L ) {
                SMainMenu._this.BackScene( true, false );
            }

            if( Defines.E_CUP_TYPE.FA == _eCupType )         break;
            if( 0 < _listCup.Count ) {
                AMisc.Progress( true, false, 2 );
                SPlayerRank.InstantiatePrefab( gameObject , (int)_listCup[ 0 ].eGAMESTYPE, 0 );
                BottomMenu( false );
            }
            break;

        case 10302:
            // Same flow as 10301, but it opens Best 11 with the second lineup.
            GameObject goP2L    = GameObject.Find( "MP2L" );
            if( null != goP2L ) {
                SMainMenu._this.BackScene( true, false );
            }

            if( Defines.E_CUP_TYPE.FA == _eCupType )         break;
            if( 0 < _listCup.Count ) {
                AMisc.Progress( true, true, -1 );
                SBest11.InstantiatePrefab( gameObject, Defines.E_LINEUP.SECOND, (int)_listCup[ 0 ].eGAMESTYPE, 0 );
                BottomMenu( false );
            }
            break;

        case 8000:  // Round에서 오는 경우
            // The bottom buttons rise only once SRound has gone.
            if( null == SRound._this ) {
                BottomMenu( true );
            }
            break;
        }
    }
    #endregion

    public void BottomMenu( bool bUp )
    {
        float fY   = -292.0f;
        if( false == bUp ) {
            fY = -360.0f;
        }
        else {
            // While Help is open, raising is skipped when Best 11 or Player Rank is open. In that
            // case the progress indicator is left as it is.
            if( null != Help._this ) {
                if( null != SBest11._this )         return;
                if( null != SPlayerRank._this )     return;
            }
        }

        if( null != _btnBest11 ) {
            _btnBest11.transform.localPosition      = new Vector3( _btnBest11.transform.localPosition.x, fY, _btnBest11.transform.localPosition.z );
        }

        if( null != _btnPlayerRank ) {
            _btnPlayerRank.transform.localPosition  = new Vector3( _btnPlayerRank.transform.localPosition.x, fY, _btnPlayerRank.transform.localPosition.z );
        }

        // Hides the progress indicator with id 2 that the 10301 case shows.
        TweenOutComplete();
    }

    void TweenOutComplete()
    {
        AMisc.Progress( false, false, 2 );
    }

    #region Scene.Add
    public void AddSceneMatchInfo( Defines.STCupRoundInfo stData, int iRound, int iDisqualifiedRound, GameObject goCurrent )
    {
        // iGAMESTATE is narrowed to a byte before the enum cast. NONE, PLAY and READY open
        // CupMatch, and every other result opens CupResult; both get the same arguments plus
        // _stCupLast.
        switch( (Defines.E_RESULT)(byte)stData.iGAMESTATE ) {
        case Defines.E_RESULT.NONE:        // FALL-THROUGH
        case Defines.E_RESULT.PLAY:        // FALL-THROUGH
        case Defines.E_RESULT.READY:
            BaseScene scene = SMainMenu._this.AddSubScene( gameObject, "Prefab/Cup/CupMatch", stData, _stCupLast, iRound, iDisqualifiedRound );
            scene.TweenIn( gameObject );
            break;

        default:
            BaseScene scene2 = SMainMenu._this.AddSubScene( gameObject, "Prefab/Cup/CupResult", stData, _stCupLast, iRound, iDisqualifiedRound );
            scene2.TweenIn( gameObject );
            break;
        }
    }
    #endregion

    public static string GetRoundName( int iRound )
    {
        // Negative rounds count as their absolute value. Rounds 1 to 8 use the ROUND text for that
        // number. Above 8, the label is 2 to the round's power followed by the TROUND text, so 9
        // gives "512" and then that text.
        iRound = (int)Mathf.Abs( iRound );
        if( 8 >= iRound ) {
            return StringData.GetStringFromGameText( T3Lua.GetString( "ROUND", iRound ) ); // 1라운드 ~ 8라운드
        }
        else {
            return string.Format( "{0}{1}", ((int)Mathf.Pow( 2, iRound )).ToString( "n0" ), StringData.GetStringFromGameText( T3Lua.GetString( "TROUND" ) ) ); // 16강, 32강
        }
    }

    public void SetTeamCount( string strCellName, Defines.STCupInfo stCup )
    {
        // This default maximum remains only for cup types other than system and FA.
        int iMaxPI = 16384;      // 2^14
        Color colorCur = new Color( 36.0f/255.0f, 43.0f/255.0f, 66.0f/255.0f );
        Color colorMax = new Color( 2.0f/255.0f, 174.0f/255.0f, 1.0f );

        switch( _eCupType ) {
        // System cups allow 2 to the power of the spec count teams, so 5 gives 32.
        case Defines.E_CUP_TYPE.SYSTEM: iMaxPI = (int)Mathf.Pow( 2, stCup.iLGTOSPECCOUNT ); break;
        case Defines.E_CUP_TYPE.FA:
            iMaxPI = stCup.iMAXTEAMCOUNTLIMIT;
            // An FA cup short of its minimum team count draws the current count grey.
            if( stCup.iJOINEDTEAMCOUNT < stCup.iMINTEAMCOUNTLIMIT ){
                colorCur = new Color( 125.0f/255.0f, 126.0f/255.0f, 131.0f/255.0f );
                colorMax = Color.red;
            }
            break;
        }

        // Labels are found by path, so strCellName must name a live cell with Body/fontPl1 and
        // Body/fontPl2. The count is then placed the slash label's width plus 3 units to its left.
        T3DynamicFont dfontSlash = AMisc.SetTextDynamic( strCellName + "/Body/fontPl2", "/" + iMaxPI );
        T3DynamicFont dfontCur   = AMisc.SetTextDynamic( strCellName + "/Body/fontPl1", stCup.iJOINEDTEAMCOUNT.ToString(), colorCur );
        dfontCur.transform.localPosition    = new Vector3( dfontSlash.transform.localPosition.x - ( dfontSlash.GetLineWidth() + 3 ), dfontCur.transform.localPosition.y, dfontCur.transform.localPosition.z );
    }

    public void SetButton( string strCellName, Defines.STCupInfo stCup , bool bJoinedOther )
    {
        // Find returns null for a wrong cell name, and calling GetComponent on that null throws
        // NullReferenceException.
        T3SpriteButton btnJoin   = GameObject.Find( strCellName + "/Body/btnJoin" ).GetComponent< T3SpriteButton >();
        // States without a case leave the button unchanged.
        switch( stCup.eRealState )
        {
        case Defines.E_CUP_STATE.INPLAY:
            if( true == stCup.bJoin ) {
                btnJoin.SetCollide( true );
                btnJoin.SetImage( "Images/Cup/joining_nor", "Images/Cup/joining_pre", string.Empty, string.Empty );
            }
            else {
                btnJoin.SetCollide( false );
                btnJoin.SetImage( "Images/Cup/close", string.Empty, string.Empty, string.Empty );
            }
            break;

        case Defines.E_CUP_STATE.REGISTRATION:
            // After any join in the group, registration buttons are disabled. Joined cups show
            // joining_dis, others show join_dis, and the body background resets to bg_nor.
            if( true == bJoinedOther ) {
                btnJoin.SetCollide( false );
                if( true == stCup.bJoin ) {
                    btnJoin.SetImage( "Images/Cup/joining_dis", string.Empty, string.Empty, string.Empty );
                    AMisc.SetImage( strCellName + "/Body", "Images/Cup/bg_nor" );
                }
                else {
                    btnJoin.SetImage( "Images/Cup/join_dis", string.Empty, string.Empty, string.Empty );
                    AMisc.SetImage( strCellName + "/Body", "Images/Cup/bg_nor" );
                }
            }
            else if( stCup.iJOINEDTEAMCOUNT == stCup.iMAXTEAMCOUNTLIMIT ){
                    // A cup whose joined count equals its limit is full, and joining it is
                    // disabled.
                    btnJoin.SetCollide( false );
                    btnJoin.SetImage( "Images/Cup/full", string.Empty, string.Empty, string.Empty );
            }
            else {
                btnJoin.SetCollide( true );
                btnJoin.SetImage( "Images/Cup/join_nor", "Images/Cup/join_pre", string.Empty, string.Empty );
            }
            break;

        case Defines.E_CUP_STATE.END:
            // An ended cup stays touchable only for a joined team, and only when the cup reached
            // its minimum team count. That touch leads to round info through OnTouchUp.
            if( true == stCup.bJoin && stCup.iJOINEDTEAMCOUNT >= stCup.iMINTEAMCOUNTLIMIT ) {
                btnJoin.SetCollide( true );
                btnJoin.SetImage( "Images/Cup/close_nor", "Images/Cup/close_pre", string.Empty, string.Empty );
            }
            else {
                btnJoin.SetCollide( false );
                btnJoin.SetImage( "Images/Cup/close_dis", string.Empty, string.Empty, string.Empty );
            }
            break;

        case Defines.E_CUP_STATE.WAIT:
            // Waiting cups get a transparent button that cannot be touched.
            btnJoin.SetCollide( false );
            btnJoin.SetImage( "Images/Common/transparence", string.Empty, string.Empty, string.Empty );
            break;
        }
    }

    #region 응답함수
    public void ResponseCupInfo( List< Defines.STCupInfo > listCupInfo )
    {
        Debug2.Log( "ResponseCupInfo " + listCupInfo.Count + "  " );

        _today.ResponseCupInfo( ref listCupInfo );
        AMisc.Progress( false, true, -1 );
    }

    public void ResponseParticipationInCup( int nGamesId, int nGamesType, int nCurrentTeamCount, int nFee )
    {
        Debug2.Log( "ResponseParticipationInCup  " + nGamesId + " " + nGamesType + " " + nCurrentTeamCount + " " + nFee );

        // STCupInfo is a reference type, so setting bJoin and the count here updates the list
        // entry. Every cell is then redrawn with bJoinedOther true, which locks the other
        // registration buttons.
        for( int i=0; i<_listCup.Count; ++i ) {
            Defines.STCupInfo stCup = _listCup[ i ];
            if( stCup.iGAMESID == nGamesId ) {
                stCup.bJoin = true;
                stCup.iJOINEDTEAMCOUNT = nCurrentTeamCount;
            }
            SetButton( "Cell" + (i+1), stCup, true );
        }

        // The fee is deducted locally and clamped at 0, so 300 points with a 500 fee leaves 0. The
        // status bar then shows all four assets.
        SharedData.stTeamInfo.iFPoint -= nFee;
        if( 0 > SharedData.stTeamInfo.iFPoint ) {
            SharedData.stTeamInfo.iFPoint = 0;
        }
        SMainMenu._this._scrStatusBar.SetAsset( SharedData.stTeamInfo.iGPoint, SharedData.stTeamInfo.iFPoint, SharedData.stTeamInfo.iDPoint, SharedData.stTeamInfo.iSocialPoint );

        AMisc.Progress( false, true, -1 );
    }

    public void ResponseCupMatchInfo( List< Defines.STCupMatchInfo > listCupMatch )
    {
        Debug2.Log( "ResponseCupMatchInfo " + listCupMatch.Count );
        // Cached so the Season tab can redraw without a new request.
        _listCupMatch   = listCupMatch;

        _season._adapterSeason.GetScrollView().AddListener();
        _season._adapterSeason.GetScrollView().gameObject.SetActive( true );

        // _listCup and the match list go by ref to the season adapter, and then the view is
        // refreshed.
        _season._adapterSeason.SetData( ref _listCup, ref listCupMatch );
        _season._adapterSeason.notifyDataSetChanged( true );
    }

    public void ResponseCupRound( int iDisqualifiedRound, int iGamesId, int iGamesType, int iRound, List<Defines.STCupRoundInfo> listCupRound )
    {
        // An empty round list shows an error toast and hides the progress indicator instead of
        // opening a scene.
        if( 0 == listCupRound.Count ) {
            Toast( "Error - ResponseCupRound 0", 3.0f );
            AMisc.Progress( false, true, -1 );
            return;
        }

        // A spec index above 8 opens the match or result scene for the first round entry.
        // Otherwise the round scene receives the whole list together with the cup type.
        if( 8 < _stCupLast.iLGTOSPECINDEX ) {
            AddSceneMatchInfo( listCupRound[ 0 ], iRound, iDisqualifiedRound, gameObject );
            return;
        }

        BaseScene scene = SMainMenu._this.AddSubScene( gameObject, "Prefab/Cup/SRound"
                                , _stCupLast, iGamesId, iGamesType, iDisqualifiedRound, iRound, listCupRound, _eCupType );
    }
    #endregion
}
