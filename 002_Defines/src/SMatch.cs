/*
 * Drives the match scene for one league fixture. The static MatchInfo names the game and schedule
 * being shown, and the scene keeps left (home) and right (away) formations and player arrays that
 * the lineup panels and real-time tactics read. Request sends result, opponent team, reward and
 * match info queries through the cache proxy, and the Response methods receive the answers and
 * hide the progress indicator that Request showed. Tactics changes arrive as encoded formation
 * bytes plus a lineup of 18 player ids and are queued in _listRealTimeTacticsInfo.
 * ApplyRealTimeTactics takes one entry and rewrites the matching side's formation and players
 * before handing the bytes to FcmCallback. Outgoing changes are encoded the same way and checked
 * locally before RequestChangeTactics sends them.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Scene component for the match screen; Awake stores the instance in _this so panels and network
/// handlers reach it statically.
/// </summary>
public class SMatch : GameScene
{
    /// <summary>
    /// Describes the fixture on screen; one static instance (_stMatchInfo) is shared, and game id
    /// plus schedule id together identify the match in every Notify check below.
    /// </summary>
    public class MatchInfo
    {
        /// <summary>
        /// Selects both the panel result state and the prefab flag in LeftLineUp and RightLineUp;
        /// ApplyCompleteToast runs only when this is PLAY.
        /// </summary>
        public Defines.E_MATCHTYPE eMatchType;
        public int iServerID;
        public int iGameID;
        public int iScheduleID;
        public T3Time time;
        public T3Time timeReal;
        public Defines.E_GAMESTYPE eGamesType;
        public int iGamesLevel;
        public int iGamesNode;
        public int iRound;
        /// <summary>
        /// Decides which side is the local user's: HOME maps to the left formation and players and
        /// to side byte 0, AWAY to the right ones and side byte 1.
        /// </summary>
        public Defines.E_HOMEAWAY eHomeAway;
        public String strTeamName;
        public int iUserNumber;
        public int iTeamID;
        public int iEmblem;
        /// <summary>
        /// Lineup kind used to read formation indices when the user is home; eLineUp2 is used when
        /// the user is away.
        /// </summary>
        public Defines.E_LINEUP eLineUp1;
        public Defines.E_LINEUP eLineUp2;
        public Defines.E_MATCH_RESULT ePredictedResult;
    }

    /// <summary>
    /// Cache of a finished match's result; ids of -1 and a false _bResultData mean nothing is
    /// cached. NotifyEndMatch fills it, and ResponseSkipWtMatch clears the flag when the cached ids
    /// belong to another match.
    /// </summary>
    public class MatchResult
    {
        public int _iGamesId = -1;
        public int _iScheduleId = -1;
        public bool _bResultData = false;
        public Defines.STLeagueMatch _stLeagueMatch = null;
    }

    /// <summary>
    /// Request codes passed as iRequestState to Request; any other value only hides the progress
    /// indicator again.
    /// </summary>
    public enum E_REQUEST
    {
        MATCH_RESULT = 1,
        OTHER_TEAMINFO = 2,
        MATCH_REWARD = 3,
        MATCH_INFO = 4,
        MATCH_PREDICT = 5
    }

    /// <summary>
    /// Set in Awake; other scripts and panels reach the scene through it.
    /// </summary>
    public static SMatch _this	= null;

    /// <summary>
    /// MP1 component found by object name in Awake; it stays null if no object named MP1 exists.
    /// </summary>
    public MP1 _MP1 = null;
    /// <summary>
    /// Left formation and players belong to the home team and right ones to the away team,
    /// whichever side the user is on.
    /// </summary>
    public vsmMatchFormation.FmtFormation _stFmtL = null;
    public vsmMatchFormation.FmtFormation _stFmtR = null;
    /// <summary>
    /// Snapshot copies of the user's own formation and players, taken by SetMyTeam.
    /// </summary>
    public vsmMatchFormation.FmtFormation _stFmtStart = null;
    public Defines.STPlayer[] _aPlayerL = null;
    public Defines.STPlayer[] _aPlayerR = null;
    public Defines.STPlayer[] _aPlayerStart = null;
    // 결과창
    private GameObject _goResult = null;

    // 다른 유저의 팀 정보
    public Defines.STTeamInfo _stOtherTeamInfo  = null;

    // 경기 정보
    public static MatchInfo _stMatchInfo = new MatchInfo();
    public static bool _bRestart = false;

    public static MatchResult _stMatchResult = new MatchResult();

    GameObject _goP2L = null;
    GameObject _goP2R = null;
    /// <summary>
    /// Lineup kind last chosen by LeftLineUp or RightLineUp; it is static, so whichever ran last
    /// overwrites it.
    /// </summary>
    private static Defines.E_LINEUP _eLineUp;

    /// <summary>
    /// Tactics changes from the server, appended in arrival order by the Response and Notify
    /// handlers.
    /// </summary>
    public List<Defines.STRealTimeTacticsInfo> _listRealTimeTacticsInfo;

    /// <summary>
    /// Server frame count from the latest play status response.
    /// </summary>
    public int _iJumpServerFrameCount = 0;

    public float _fResClientTimeMatchPlayStatus = 0f;
    public float _fGapTimeNetwork = 0f;
    public float _fMatchStartTime = 0.0f;

    /// <summary>
    /// Skips cleanup while the application quits; otherwise it stops background music by passing
    /// null before the base teardown.
    /// </summary>
    override public void OnDestroy()
    {
        if (true == _bAppQuit) return;

        ASound.PlayBGM(null);

        base.OnDestroy();
    }

    override public void Awake()
    {
        base.Awake();

        _this	= this;

        // Fresh empty formations, so the left and right fields are not null before tactics data
        // replaces them.
        _stFmtL = new vsmMatchFormation.FmtFormation();
        _stFmtR = new vsmMatchFormation.FmtFormation();

        GameObject _goMatchP1L = GameObject.Find("MP1");

        if (null != _goMatchP1L)
        {
            _MP1 = _goMatchP1L.GetComponent<MP1>();
        }
		
		// Awake creates the list only when it is null.
		if (null == _this._listRealTimeTacticsInfo)
        {
            _this._listRealTimeTacticsInfo = new List<Defines.STRealTimeTacticsInfo>();
        }

        // Timing counters start at zero for each scene instance.
        _iJumpServerFrameCount = 0;
        _fResClientTimeMatchPlayStatus = 0f;
        _fGapTimeNetwork = 0f;
        _fMatchStartTime = 0.0f;
    }

    override public void Start()
    {
        base.Start();
        ASound.PlayMatchReady();
        // Lowers the main menu status bar, so SMainMenu._this must already exist.
        SMainMenu._this._scrStatusBar.Down();
    }
    
    /// <summary>
    /// Writes the league and round label. The case is picked from the stored
    /// _stMatchInfo.eGamesType, while the text uses the eGamesType argument. Rookie leagues write
    /// "name-3R" into the object at strName; amateur and pro leagues add the level, so level 2
    /// round 5 gives "name2-5R" in BarBottom/dfontInfo; other types show only the league name
    /// there.
    /// </summary>
    public static void SetLeagueRound(string strName, Defines.E_GAMESTYPE eGamesType, int iGamesLevel, int iRound)
    {
        switch (_stMatchInfo.eGamesType)
        {
            case Defines.E_GAMESTYPE.ROOKIELG:
            {
                AMisc.SetTextDynamic(strName, string.Format("{0}-{1}R", AMiscGame.GetLeagueName(eGamesType), iRound));
                break;
            }

            case Defines.E_GAMESTYPE.AMALG:
            case Defines.E_GAMESTYPE.PROLG:
            {
                AMisc.SetTextDynamic("BarBottom/dfontInfo", string.Format("{0}{1}-{2}R", AMiscGame.GetLeagueName(eGamesType), iGamesLevel, iRound));
                break;
            }

            default:
            {
                AMisc.SetTextDynamic("BarBottom/dfontInfo", string.Format("{0}", AMiscGame.GetLeagueName(eGamesType)));
                break;
            }
        }
    }

    /// <summary>
    /// Builds the home side's panel: the user's own team when the user is home, otherwise the
    /// opponent named in _stMatchInfo. The lineup kind is eLineUp1 when the user is home and
    /// eLineUp2 when away.
    /// </summary>
    public void LeftLineUp()
    {
        string strTeamName;
        string strEmblem;

        #region Team Info
         if (_stMatchInfo.eHomeAway == Defines.E_HOMEAWAY.HOME)
        {
            strTeamName = SharedData.stTeamInfo.strTeamName;
            strEmblem = string.Format("emb{0}", SharedData.stTeamInfo.iEmblem);
            _eLineUp    = _stMatchInfo.eLineUp1;
        }
        else
        {
            strTeamName = _stMatchInfo.strTeamName;
            strEmblem = string.Format("emb{0}", _stMatchInfo.iEmblem);
            _eLineUp    = _stMatchInfo.eLineUp2;
        }
        #endregion

        #region Create List Player

        List<Defines.STLeagueMatch.STMatchPlayer> listPlayer = new List<Defines.STLeagueMatch.STMatchPlayer>();

        // Only starters pass: a formation index below 11 (0 to 10) under _eLineUp. For example,
        // index 11 or higher is a bench player and is left out. _aPlayerL must be set before this
        // runs.
        for (int i = 0; i < _aPlayerL.Length; i++)
        {
            bool bLineUp = false;

            Defines.STLeagueMatch.STMatchPlayer stMatchPlayer = new Defines.STLeagueMatch.STMatchPlayer();

            if (_aPlayerL[i].GetTeamFormationIdx(_eLineUp) < 11)
            {
                bLineUp = true;
            }
            else
            {
                bLineUp = false;
            }
            
            if (true == bLineUp)
            {
                listPlayer.Add(stMatchPlayer);

                stMatchPlayer.stPlayer = _aPlayerL[i];
            }
        }
            
        #endregion

        // Maps the match type to the panel's result state: INFO shows as READY, REPLAY as RESULT
        // and PLAY_TIMESPENT as PLAY; any other type leaves NONE.
        Defines.E_RESULT eResult = Defines.E_RESULT.NONE;

        switch (_stMatchInfo.eMatchType)
        {
            case Defines.E_MATCHTYPE.RESULT:
            {
                eResult = Defines.E_RESULT.RESULT;
                break;
            }

            case Defines.E_MATCHTYPE.READY:
            {
                eResult = Defines.E_RESULT.READY;
                break;
            }

            case Defines.E_MATCHTYPE.PLAY:
            {
                eResult = Defines.E_RESULT.PLAY;
                break;
            }

            case Defines.E_MATCHTYPE.INFO:
            {
                eResult = Defines.E_RESULT.READY;
                break;
            }

            case Defines.E_MATCHTYPE.REPLAY:
            {
                eResult = Defines.E_RESULT.RESULT;
                break;
            }

            case Defines.E_MATCHTYPE.PLAY_TIMESPENT:
            {
                eResult = Defines.E_RESULT.PLAY;
                break;
            }
        }

        #region Create Prefab

        // Reads the resource mode from MP1's static instance, so MP1 must exist before this runs.
        Defines.E_MP_RES eRes = MP1._this._eMpRes;

        // The boolean argument is false only for INFO and READY; PLAY, REPLAY and every other type
        // pass true.
        switch (_stMatchInfo.eMatchType)
        {
		    case Defines.E_MATCHTYPE.INFO:
            {
                MP2L.InstantiatePrefab(gameObject, _stMatchInfo.eGamesType, eResult, strTeamName, strEmblem, _stFmtL, listPlayer, false, eRes, _eLineUp);
                break;
            }

            case Defines.E_MATCHTYPE.PLAY:
            {
                MP2L.InstantiatePrefab(gameObject, _stMatchInfo.eGamesType, eResult, strTeamName, strEmblem, _stFmtL, listPlayer, true, eRes, _eLineUp);
                break;
            }

            case Defines.E_MATCHTYPE.READY:
            {
                MP2L.InstantiatePrefab(gameObject, _stMatchInfo.eGamesType, eResult, strTeamName, strEmblem, _stFmtL, listPlayer, false, eRes, _eLineUp);
                break;
            }

            case Defines.E_MATCHTYPE.REPLAY:
            {
                MP2L.InstantiatePrefab(gameObject, _stMatchInfo.eGamesType, eResult, strTeamName, strEmblem, _stFmtL, listPlayer, true, eRes, _eLineUp);
                break;
            }

            default:
            {
                MP2L.InstantiatePrefab(gameObject, _stMatchInfo.eGamesType, eResult, strTeamName, strEmblem, _stFmtL, listPlayer, true, eRes, _eLineUp);
                break;
            }
        }

        #endregion function
    }

    /// <summary>
    /// Mirror of LeftLineUp for the away side: the opponent when the user is home and the user's
    /// team otherwise, built from _aPlayerR and _stFmtR. The lineup kind is eLineUp1 when the user
    /// is home and eLineUp2 otherwise.
    /// </summary>
    public void RightLineUp()
    {
        string strTeamName;
        string strEmblem;

        #region Team Info
         if (_stMatchInfo.eHomeAway == Defines.E_HOMEAWAY.HOME)
        {
            strTeamName = _stMatchInfo.strTeamName;
            strEmblem = string.Format("emb{0}", _stMatchInfo.iEmblem);
            _eLineUp    = _stMatchInfo.eLineUp1;
        }
        else
        {
            strTeamName = SharedData.stTeamInfo.strTeamName;
            strEmblem = string.Format("emb{0}", SharedData.stTeamInfo.iEmblem);
            _eLineUp    = _stMatchInfo.eLineUp2;
        }
        #endregion

        #region Create List Player

        List<Defines.STLeagueMatch.STMatchPlayer> listPlayer = new List<Defines.STLeagueMatch.STMatchPlayer>();
        
        // Same starter filter as the left side: a formation index below 11 under _eLineUp.
        for(int i = 0; i < _aPlayerR.Length; i++)
        {
            bool bLineUp = false;

            Defines.STLeagueMatch.STMatchPlayer stMatchPlayer = new Defines.STLeagueMatch.STMatchPlayer();

            if (_aPlayerR[i].GetTeamFormationIdx(_eLineUp) < 11)
            {
                bLineUp = true;
            }
            else
            {
                bLineUp = false;
            }
            
            if (true == bLineUp)
            {
                listPlayer.Add(stMatchPlayer);

                stMatchPlayer.stPlayer = _aPlayerR[i];
            }
        }

        #endregion

        Defines.E_RESULT eResult = Defines.E_RESULT.NONE;

        switch (_stMatchInfo.eMatchType)
        {
            case Defines.E_MATCHTYPE.RESULT:
            {
                eResult = Defines.E_RESULT.RESULT;
                break;
            }

            case Defines.E_MATCHTYPE.READY:
            {
                eResult = Defines.E_RESULT.READY;
                break;
            }

            case Defines.E_MATCHTYPE.PLAY:
            {
                eResult = Defines.E_RESULT.PLAY;
                break;
            }

            case Defines.E_MATCHTYPE.INFO:
            {
                eResult = Defines.E_RESULT.READY;
                break;
            }

            case Defines.E_MATCHTYPE.REPLAY:
            {
                eResult = Defines.E_RESULT.RESULT;
                break;
            }

            case Defines.E_MATCHTYPE.PLAY_TIMESPENT:
            {
                eResult = Defines.E_RESULT.PLAY;
                break;
            }
        }

        #region Create Prefab

        Defines.E_MP_RES eRes	= MP1._this._eMpRes;

        switch (_stMatchInfo.eMatchType)
        {
            case Defines.E_MATCHTYPE.INFO:
            {
                MP2R.InstantiatePrefab(gameObject, _stMatchInfo.eGamesType, eResult, strTeamName, strEmblem, _stFmtR, listPlayer, false, eRes, _eLineUp);
                break;
            }

            case Defines.E_MATCHTYPE.PLAY:
            {
                MP2R.InstantiatePrefab(gameObject, _stMatchInfo.eGamesType, eResult, strTeamName, strEmblem, _stFmtR, listPlayer, true, eRes, _eLineUp);
                break;
            }

            case Defines.E_MATCHTYPE.READY:
            {
                MP2R.InstantiatePrefab(gameObject, _stMatchInfo.eGamesType, eResult, strTeamName, strEmblem, _stFmtR, listPlayer, false, eRes, _eLineUp);
                break;
            }

            case Defines.E_MATCHTYPE.REPLAY:
            {
                MP2R.InstantiatePrefab(gameObject, _stMatchInfo.eGamesType, eResult, strTeamName, strEmblem, _stFmtR, listPlayer, true, eRes, _eLineUp);
                break;
            }

            default:
            {
                MP2R.InstantiatePrefab(gameObject, _stMatchInfo.eGamesType, eResult, strTeamName, strEmblem, _stFmtR, listPlayer, true, eRes, _eLineUp);
                break;
            }
        }

        #endregion function
    }

    /// <summary>
    /// Ignores touches while a loading screen runs. Tags 5011 and 5012 open the left and right
    /// lineup panels, and each also dismisses MPGame's settings buttons.
    /// </summary>
    override public void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
    {
        if (true == T3Loading.IsRun())
        {
            return;
        }
        
        switch (button.iTag)
        {
            case 5011:
                LeftLineUp();
                MPGame._this.ButtonSettingOut();
                break;

            case 5012:
                RightLineUp();
                MPGame._this.ButtonSettingOut();
                break;
        }
    }
        
    /// <summary>
    /// Base handling runs first. Nothing is sent while the login socket is disconnected, and no
    /// progress indicator is shown in that case. Otherwise the indicator stays up until the
    /// matching Response method hides it.
    /// </summary>
    override public void Request(int iRequestState, params object[] aParam)
    {
        base.Request(iRequestState, aParam);

        if (false == _loginNet._socket.IsConnected())
            return;

        AMisc.Progress(true, true);

        switch((E_REQUEST)iRequestState)
        {
            // Closes both lineup panels before asking the cache service for the result; the last
            // argument is 0.
            case E_REQUEST.MATCH_RESULT:
            {
                if (null != MP2L._this)
                    MP2L._this.TweenOut(gameObject, true);

                if (null != MP2R._this)
                    MP2R._this.TweenOut(gameObject, true);

                // 이전 Scene이 경기 준비 창이면, 비활성 해준다.
                if(null != MatchSquad._this)
                {
                    SMainMenu._this.BackScene();
                }
                
                _loginNet._kProxyCache.RequestLeagueMatchResult2(Defines.E_SERVICE.CACHE, _stMatchInfo.iGameID, 
                                                                                          _stMatchInfo.iScheduleID,
                                                                                          (int)_stMatchInfo.eGamesType,
                                                                                          0);
                break;
            }
        

            // Uses the opponent user number and team id stored in _stMatchInfo;
            // ResponseOtherTeamInfo receives the answer.
            case E_REQUEST.OTHER_TEAMINFO:
            {
                _loginNet._kProxyCache.RequestOtherTeamInfo(Defines.E_SERVICE.CACHE, _stMatchInfo.iUserNumber, _stMatchInfo.iTeamID);
                break;
            }

            // ResponseMatchReward receives the answer and forwards it to ScheduleResult.
            case E_REQUEST.MATCH_REWARD:
            {
                _loginNet._kProxyCache.RequestMatchReward(Defines.E_SERVICE.CACHE, _stMatchInfo.iGameID, 
                                                                                   _stMatchInfo.iScheduleID,
                                                                                   (int)_stMatchInfo.eGamesType);
                break;
            }
        
            case E_REQUEST.MATCH_INFO:
            {
                _loginNet._kProxyCache.RequestMatchInfo2(Defines.E_SERVICE.CACHE, _stMatchInfo.iGameID, _stMatchInfo.iScheduleID, (int)_stMatchInfo.eGamesType);
                break;
            }

            // No request goes out for an unknown code, so the indicator shown above is hidden at
            // once.
            default:
            {
                AMisc.Progress(false, true);
                break;
            }
        }
    }

    /// <summary>
    /// Encodes the user's new formation and lineup and validates them locally with
    /// FcmCallback.CheckTactics for the user's side. Only on a zero result does it send them to the
    /// match service, together with the client time and the current server frame count. A nonzero
    /// result is logged and nothing is sent.
    /// </summary>
    public void RequestChangeTactics(vsmMatchFormation.FmtFormation formation, Defines.STPlayer[] lineup)
    {
        int iServerId           = _stMatchInfo.iServerID;
        int iGamesId            = _stMatchInfo.iGameID;
        int iScheduleId         = _stMatchInfo.iScheduleID;
        // Client time in whole milliseconds since startup; for example, 12.3456 seconds becomes
        // 12345.
        int iClientTimePoint    = (int)(Time.realtimeSinceStartup * 1000);
        int iServerFrameCount = FcmCallback.GetCurrentFrameCount();
        int iFormationLength    = 0;

        byte[] abyFomation      = null;

        #region Formation =
        abyFomation             = AMiscGame.FmtEncodeFormation(formation);
        iFormationLength        = abyFomation.Length;
        #endregion

        #region Lineup =
		Defines.E_LINEUP stLinup	= _stMatchInfo.eHomeAway == Defines.E_HOMEAWAY.HOME ? _stMatchInfo.eLineUp1 : _stMatchInfo.eLineUp2;
		// Sorts the list from MakeCloneSTPlayer by formation index under the user's lineup kind,
		// so ids are written as 64-bit values starting with index 0. This is the slot order that
		// SetMatchMyData reads back.
		List<Defines.STPlayer> listLineup = AMiscGame.MakeCloneSTPlayer(lineup).ToList();
		listLineup.Sort(delegate(Defines.STPlayer a, Defines.STPlayer b) { return a.GetTeamFormationIdx(stLinup).CompareTo(b.GetTeamFormationIdx(stLinup)); });
		COut cLineup = new COut();
		
        for (int i = 0; i < listLineup.Count; i++)
        {
            ulong ui64PlayerId = listLineup[i].ui64PlayerID;

            cLineup.AddUint64(ui64PlayerId);
        }
        #endregion

		int iSide = GetMySide();
        // Zero means the tactics are valid; the same check runs in CheckChangeRealTimeTactics and
        // ApplyRealTimeTactics.
        int iRet = FcmCallback.CheckTactics((Byte)iSide, abyFomation, cLineup.ToArray());

        if (iRet != 0)
        {
            Debug2.Log(String.Format("[SMatch::RequestChangeTactics][CheckTactics is failed:{0}]", iRet));
            return;
        }
        else
        {
            // The lineup byte length and bytes both come from cLineup.ToArray(), and the formation
            // goes with its own byte length.
            _loginNet._kProxyMatch.RequestChangeTactics(Defines.E_SERVICE.MATCH, iServerId, _stMatchInfo.iGameID, _stMatchInfo.iScheduleID, iClientTimePoint, iServerFrameCount, iFormationLength, abyFomation, cLineup.ToArray().Length, cLineup.ToArray());
        }
    }

    /// <summary>
    /// Runs the same encoding and CheckTactics test as RequestChangeTactics without sending
    /// anything; it returns true only when the check returns zero.
    /// </summary>
    public bool CheckChangeRealTimeTactics(vsmMatchFormation.FmtFormation formation, Defines.STPlayer[] lineup)
    {
        bool bVaild = false;
        int iServerId           = _stMatchInfo.iServerID;
        int iGamesId            = _stMatchInfo.iGameID;
        int iScheduleId         = _stMatchInfo.iScheduleID;
        int iClientTimePoint    = (int)(Time.realtimeSinceStartup * 1000);
        int iServerFrameCount = FcmCallback.GetCurrentFrameCount();
        int iFormationLength    = 0;

        byte[] abyFomation      = null;

        #region Formation =
        abyFomation             = AMiscGame.FmtEncodeFormation(formation);
        iFormationLength        = abyFomation.Length;
        #endregion

        #region Lineup =
		Defines.E_LINEUP stLinup	= _stMatchInfo.eHomeAway == Defines.E_HOMEAWAY.HOME ? _stMatchInfo.eLineUp1 : _stMatchInfo.eLineUp2;
		List<Defines.STPlayer> listLineup = AMiscGame.MakeCloneSTPlayer(lineup).ToList();
		listLineup.Sort(delegate(Defines.STPlayer a, Defines.STPlayer b) { return a.GetTeamFormationIdx(stLinup).CompareTo(b.GetTeamFormationIdx(stLinup)); });
		COut cLineup = new COut();
		
        for (int i = 0; i < listLineup.Count; i++)
        {
            ulong ui64PlayerId = listLineup[i].ui64PlayerID;

            cLineup.AddUint64(ui64PlayerId);
        }
        #endregion

		int iSide = GetMySide();
        int iRet = FcmCallback.CheckTactics((Byte)iSide, abyFomation, cLineup.ToArray());

        if (iRet != 0)
        {
            Debug2.Log(String.Format("[SMatch::RequestChangeTactics][CheckTactics is failed:{0}]", iRet));
            return bVaild;
        }
        else
        {
            bVaild = true;
        }

        return bVaild;
    }

    /// <summary>
    /// Closes the player comparison and match setting panels if open, along with MPGame's buttons
    /// and UI. It then opens ScheduleResult as a sub scene with the result, home/away, games type
    /// and this object's name, and hides the indicator shown by Request.
    /// </summary>
    public void ResponseLeagueMatchResult(Defines.STLeagueMatch stLeagueMatch)
    {
        if (null != CompPlayer._this)
            CompPlayer._this.TweenOut(null);

        if (null != MatchSetting._this)
            MatchSetting._this.TweenOut(null);

        MPGame._this.ButtonSettingOut();
        MPGame._this.UiOut();

        ScheduleResult._eTweenType = ScheduleResult.E_TWEEN_TYPE.MATCH;

        // Parameters are positional; the trailing false and the two zeros fill the slots after the
        // group rank flag.
        object[] aParam	= { stLeagueMatch, 
                            _stMatchInfo.eHomeAway, 
                            _stMatchInfo.eGamesType, 
                            name, 
                            false /* 조별 리그 내 순위 표시 여부 */, 
                            false, 
                            0, 
                            0 };

        SMainMenu._this.AddSubScene(gameObject, "Prefab/Schedule/ScheduleResult", aParam);

        AMisc.Progress(false, true);
    }

    /// <summary>
    /// Stores the opponent's team info, passes it to MP1, hides the indicator and resets the
    /// inherited request state to 0.
    /// </summary>
    public void ResponseOtherTeamInfo(Defines.STTeamInfo stOtherTeamInfo)
    {
        // 개인 전술 정보를 보관.
        _stOtherTeamInfo    = stOtherTeamInfo;

        _MP1.ResponseOtherTeamInfo(stOtherTeamInfo);

        AMisc.Progress(false, true);

        _iRequestState      = 0;
    }

    /// <summary>
    /// Moves MPGame to the walk-out state, flags a result check, shows progress and calls the AI
    /// manager's SpentTime with false. A cached result whose game or schedule id differs from the
    /// current match is marked as having no data.
    /// </summary>
    public void ResponseSkipWtMatch(int nServerId, int nGamesId, int nScheduleId)
    {
        MPGame._this._eState = MPGame.eSTATE.WALK_OUT;
        MPGame._this._bResultCheck = true;
        AMiscGame.PlayProgress(true);
        MPGame._this._aiManager.SpentTime(false);

        if(_stMatchResult._iGamesId != SMatch._stMatchInfo.iGameID ||
            _stMatchResult._iScheduleId != SMatch._stMatchInfo.iScheduleID)
                _stMatchResult._bResultData = false;
    }

    public void ResponseMatchReward(int nGamesId, int nScheduleId, 
                                    byte byRet, int nFund, int nDPoint,
                                    int nTotalFund, int nTotalDPoint,
                                    List<Defines.STItems> listItems, int nFundBuff, int nDPointBuff)
    {
        ScheduleResult._this.ResponseMatchReward(nGamesId, nScheduleId,
                                                 byRet, nFund, nDPoint,
                                                 nTotalFund, nTotalDPoint,
                                                 listItems,
                                                 nFundBuff, nDPointBuff);

        AMisc.Progress(false, true);
    }

    /// <summary>
    /// Marks the matching schedule entry, if one exists, as playing with its real start time. The
    /// start is forwarded to MP1 only when it is the match on screen.
    /// </summary>
    public void NotifyMatchStart(int nTeamId1, int nTeamId2, int nGamesId, int nScheduleId, int nGamesType, int nTime)
    {
        Defines.STSchedule stSchedule = SharedData.listSchedule.Find(delegate(Defines.STSchedule element)
        {
            return (element.iGameID == nGamesId && element.iScheduleID == nScheduleId) ? true : false;
        });

        if(stSchedule != null)
        {
            stSchedule.eResult = Defines.E_RESULT.PLAY;
            stSchedule.timeReal = new T3Time(nTime);
        }
    
        if (_stMatchInfo.iGameID == nGamesId && _stMatchInfo.iScheduleID == nScheduleId)
        {
            _MP1.ResponseMatchStart(nTeamId1, nTeamId2, nGamesId, nScheduleId, (Defines.E_GAMESTYPE)nGamesType, nTime);
        }
    }

    /// <summary>
    /// Copies the user's side, left when home and right when away; any other eHomeAway value keeps
    /// the previous snapshot.
    /// </summary>
    public void SetMyTeam()
    {
        if (_stMatchInfo.eHomeAway == Defines.E_HOMEAWAY.HOME)
        {
            _stFmtStart = AMiscGame.FmtFormationCopy(_stFmtL);
            _aPlayerStart = AMiscGame.MakeCloneSTPlayer(_aPlayerL);
        }
        else if (_stMatchInfo.eHomeAway == Defines.E_HOMEAWAY.AWAY)
        {
            _stFmtStart = AMiscGame.FmtFormationCopy(_stFmtR);
            _aPlayerStart = AMiscGame.MakeCloneSTPlayer(_aPlayerR);
        }
    }

    /// <summary>
    /// Records the server frame count and queues every tactics entry in list order.
    /// </summary>
    public void ResponseMatchPlayStatus(List<Defines.STRealTimeTacticsInfo>listRealTimeTacticsInfo, int iServerFrameCount)
    {
        _iJumpServerFrameCount = iServerFrameCount;

        for (int i = 0; i < listRealTimeTacticsInfo.Count; i++)
        {
            Defines.STRealTimeTacticsInfo stRealTimeTacticsInfo = listRealTimeTacticsInfo[i];
            AddRealTimeTacticsInfo(stRealTimeTacticsInfo);
        }
    }

    /// <summary>
    /// Queues the user's accepted change, lets RealTimeTactics react, then checks whether a starter
    /// was moved to the bench.
    /// </summary>
    public void ResponseChangeTactics(Defines.STRealTimeTacticsInfo stRealTimeTacticsInfo)
    {
        AddRealTimeTacticsInfo(stRealTimeTacticsInfo);
        RealTimeTactics._this.ResponseTactics(stRealTimeTacticsInfo);
        ResponseSquad(stRealTimeTacticsInfo);
    }

    public void NotifyChangeTactics(int iGamesId, int iScheduleId, Defines.STRealTimeTacticsInfo stRealTimeTacticsInfo)
    {
        // 같은 경기가 아니면 리턴.
        if (_stMatchInfo.iGameID != iGamesId || _stMatchInfo.iScheduleID != iScheduleId)
        {
            return;
        }

        AddRealTimeTacticsInfo(stRealTimeTacticsInfo);
    }

    /// <summary>
    /// Caches the end result only for the match on screen; results for other matches are dropped.
    /// </summary>
    public void NotifyEndMatch(int iGamesId, int iScheduleId, Defines.STLeagueMatch stLeagueMatch)
    {
        if (_stMatchInfo.iGameID == iGamesId && _stMatchInfo.iScheduleID == iScheduleId)
        {
            _stMatchResult._iGamesId = iGamesId;
            _stMatchResult._iScheduleId = iScheduleId;
            _stMatchResult._bResultData = true;
            _stMatchResult._stLeagueMatch = stLeagueMatch;
        }
    }

    /// <summary>
    /// Appends without checking match ids or duplicates; NotifyChangeTactics filters by match
    /// before calling this.
    /// </summary>
    public void AddRealTimeTacticsInfo(Defines.STRealTimeTacticsInfo stRealTimeTacticsInfo)
    {
        _listRealTimeTacticsInfo.Add(stRealTimeTacticsInfo);
    }

    public void ClearRealTimeTacticsInfo()
    {
        _listRealTimeTacticsInfo.Clear();
    }

    /// <summary>
    /// True whenever at least one tactics entry is queued.
    /// </summary>
    public bool IsApplyRealTimeTactics()
    {
        bool bApply = false;

        if (_listRealTimeTacticsInfo.Count > 0)
        {
            bApply = true;
        }

        return bApply;
    }

    /// <summary>
    /// Applies one tactics entry. When its side byte is the user's (0 at home, 1 away), it shows
    /// completion toasts, overwrites the user's formation and players, and pushes the attack and
    /// defense options to RealTimeTactics; otherwise it overwrites the opponent's data. The local
    /// fields change before the engine check, so a failed check leaves them updated but skips
    /// AdjustTactics.
    /// </summary>
    public void ApplyRealTimeTactics(Defines.STRealTimeTacticsInfo stRealTimeTacticsInfo)
    {
        // 실시간 전술 정보가 NULL이면 리턴.
        if (null == stRealTimeTacticsInfo)
        {
            Debug2.Log(String.Format("[RealTimeTactics]RealTimeTactics is failed."));
            return;
        }

        #region Def RealTimeTactecs
        if (_stMatchInfo.eHomeAway == Defines.E_HOMEAWAY.HOME)
        {
            if (stRealTimeTacticsInfo.bySide == 0)
            {
                // The toast step must come before SetMatchMyData, because it compares the incoming
                // options and bench with the formation and players about to be replaced.
                ApplyCompleteToast(stRealTimeTacticsInfo);
                // 적용.
                SetMatchMyData(stRealTimeTacticsInfo);
                if (_stMatchInfo.eHomeAway == Defines.E_HOMEAWAY.HOME)
                {
                    // Options are read from the formation that SetMatchMyData has just decoded.
                    RealTimeTactics._this.ApplyTactics(_stFmtL.iAtkSimpleStrategyOption, _stFmtL.iDefSimpleStrategyOption);
                }
                else
                {
                    RealTimeTactics._this.ApplyTactics(_stFmtR.iAtkSimpleStrategyOption, _stFmtR.iDefSimpleStrategyOption);
                }
            }
            else
            {
                SetMatchEnemyData(stRealTimeTacticsInfo);
            }
        }
        else
        {
            if (stRealTimeTacticsInfo.bySide == 1)
            {
                ApplyCompleteToast(stRealTimeTacticsInfo);
                // 적용.
                SetMatchMyData(stRealTimeTacticsInfo);

                if (_stMatchInfo.eHomeAway == Defines.E_HOMEAWAY.HOME)
                {
                    RealTimeTactics._this.ApplyTactics(_stFmtL.iAtkSimpleStrategyOption, _stFmtL.iDefSimpleStrategyOption);
                }
                else
                {
                    RealTimeTactics._this.ApplyTactics(_stFmtR.iAtkSimpleStrategyOption, _stFmtR.iDefSimpleStrategyOption);
                }
            }
            else
            {
                SetMatchEnemyData(stRealTimeTacticsInfo);
            }
        }
        #endregion

        #region ApplyTactics

        {
            // On the engine side, AdjustTactics runs only when CheckTactics returns zero;
            // otherwise the failure code is logged.
            int iRet = FcmCallback.CheckTactics(stRealTimeTacticsInfo.bySide, stRealTimeTacticsInfo.abyFormation, stRealTimeTacticsInfo.abyLineup);
            if (iRet != 0)
            {
                Debug2.Log(String.Format("[SMatch::ApplyRealTimeTactics][CheckTactics is failed:{0}]", iRet));
                return;
            }
            else
            {
                FcmCallback.AdjustTactics(stRealTimeTacticsInfo.bySide, stRealTimeTacticsInfo.abyFormation, stRealTimeTacticsInfo.abyLineup);
            }
        }
        #endregion
    }

    /// <summary>
    /// Replaces the user's formation with the decoded bytes and rebuilds the user's player array
    /// from 18 ids read in order. Slot i gets a copy of the player with that id and formation index
    /// i under the user's lineup kind; for example, the twelfth id (i = 11) becomes a bench player.
    /// An id that matches no current player leaves its slot at the default value.
    /// </summary>
    private void SetMatchMyData(Defines.STRealTimeTacticsInfo stRealTimeTacticsInfo)
    {
        Defines.E_LINEUP stLinup =  _stMatchInfo.eHomeAway == Defines.E_HOMEAWAY.HOME ? _stMatchInfo.eLineUp1 : _stMatchInfo.eLineUp2;

        if (_stMatchInfo.eHomeAway == Defines.E_HOMEAWAY.HOME)
        {
            _stFmtL = AMiscGame.FmtDecodeFormation(stRealTimeTacticsInfo.abyFormation);
        }
        else if (_stMatchInfo.eHomeAway == Defines.E_HOMEAWAY.AWAY)
        {
            _stFmtR = AMiscGame.FmtDecodeFormation(stRealTimeTacticsInfo.abyFormation);
        }

        CIn cLineup = new CIn(stRealTimeTacticsInfo.abyLineup);
        // Eighteen ids are read in order; slots 0 to 10 are starters and 11 to 17 are bench,
        // matching the below-11 filters elsewhere.
        ulong[] player = new ulong[18];

        for (int i = 0; i < player.Length; i++)
        {
            player[i] = cLineup.ReadUint64();
        }

        Defines.STPlayer[] aPlayer = _stMatchInfo.eHomeAway == Defines.E_HOMEAWAY.HOME ? _aPlayerL : _aPlayerR;
        Defines.STPlayer[] cachePlayer = new Defines.STPlayer[18];
        List<Defines.STPlayer> listPlayer = aPlayer.ToList();

        for (int i = 0; i < 18; i++)
        {
            for (int k = 0; k < listPlayer.Count; k++)
            {
                if (listPlayer[k].ui64PlayerID == player[i])
                {
                    AMiscGame.STPlayerCopy(ref cachePlayer[i], listPlayer[k], stLinup, i);
                    break;
                }
            }
        }

        if (_stMatchInfo.eHomeAway == Defines.E_HOMEAWAY.HOME)
        {
            _aPlayerL = cachePlayer;
        }
        else if (_stMatchInfo.eHomeAway == Defines.E_HOMEAWAY.AWAY)
        {
            _aPlayerR = cachePlayer;
        }
    }

    /// <summary>
    /// Does the same rebuild for the side named by the entry's side byte (0 is home and left,
    /// anything else away and right), using Clone and SetTeamFormation. Formation indices are
    /// stored under the user's own lineup kind.
    /// </summary>
    private void SetMatchEnemyData(Defines.STRealTimeTacticsInfo stRealTimeTacticsInfo)
    {
        Defines.E_HOMEAWAY eTeamSide = stRealTimeTacticsInfo.bySide == 0 ? Defines.E_HOMEAWAY.HOME : Defines.E_HOMEAWAY.AWAY;
        Defines.E_LINEUP stLinup = _stMatchInfo.eHomeAway == Defines.E_HOMEAWAY.HOME ? _stMatchInfo.eLineUp1 : _stMatchInfo.eLineUp2;

        if (eTeamSide == Defines.E_HOMEAWAY.HOME)
        {
            _stFmtL = AMiscGame.FmtDecodeFormation(stRealTimeTacticsInfo.abyFormation);
        }
        else if (eTeamSide == Defines.E_HOMEAWAY.AWAY)
        {
            _stFmtR = AMiscGame.FmtDecodeFormation(stRealTimeTacticsInfo.abyFormation);
        }

        CIn cLineup = new CIn(stRealTimeTacticsInfo.abyLineup);
        ulong[] player = new ulong[18];

        for (int i = 0; i < player.Length; i++)
        {
            player[i] = cLineup.ReadUint64();
        }

        List<Defines.STPlayer> listPlayer = null;
        Defines.STPlayer[] cachePlayer = new Defines.STPlayer[18];

        // A side byte other than 0 was mapped to AWAY above, so one of these branches always sets
        // listPlayer.
        if (eTeamSide == Defines.E_HOMEAWAY.HOME)
        {
            listPlayer = _aPlayerL.ToList();
        }
        else if (eTeamSide == Defines.E_HOMEAWAY.AWAY)
        {
            listPlayer = _aPlayerR.ToList();
        }

        for (int i = 0; i < 18; i++)
        {
            for (int k = 0; k < listPlayer.Count; k++)
            {
                if (listPlayer[k].ui64PlayerID == player[i])
                {
                    cachePlayer[i] = listPlayer[k].Clone();
                    cachePlayer[i].SetTeamFormation(stLinup, i);
                    break;
                }
            }
        }

        if (eTeamSide == Defines.E_HOMEAWAY.HOME)
        {
            _aPlayerL = cachePlayer;
        }
        else if (eTeamSide == Defines.E_HOMEAWAY.AWAY)
        {
            _aPlayerR = cachePlayer;
        }
    }

    /// <summary>
    /// Checks whether any of the user's current starters (formation index below 11) appears in
    /// bench slots 11 to 17 of the new lineup. If one does, it shows the BETWEEN_PLAYER_5065 text
    /// as a toast for 3 seconds, provided that text exists.
    /// </summary>
    private void ResponseSquad(Defines.STRealTimeTacticsInfo stRealTimeTacticsInfo)
    {
        bool bExistSub = false;
        Defines.E_LINEUP eLineup = _stMatchInfo.eHomeAway == Defines.E_HOMEAWAY.HOME ? _stMatchInfo.eLineUp1 : _stMatchInfo.eLineUp2;

        CIn cLineup = new CIn(stRealTimeTacticsInfo.abyLineup);
        ulong[] aPlayerId = new ulong[18];

        for (int i = 0; i < aPlayerId.Length; i++)
        {
            aPlayerId[i] = cLineup.ReadUint64();
        }

        List<Defines.STPlayer> listPlayerHome = null;
        Defines.STPlayer[] cachePlayerHome = _stMatchInfo.eHomeAway == Defines.E_HOMEAWAY.HOME ? _aPlayerL : _aPlayerR;

        // Starters are taken from the array before this change is applied, so the comparison is
        // old starters against the new bench.
        listPlayerHome = cachePlayerHome.ToList().Where(row => row.GetTeamFormationIdx(eLineup) < 11).ToList();
        
        for (int i = 0; i < listPlayerHome.Count; i++)
        {
            for (int j = 11; j < aPlayerId.Length; j++)
            {
                if (listPlayerHome[i].ui64PlayerID == aPlayerId[j])
                {
                    bExistSub = true;
                    break;
                }
            }

            // Stops at the first starter found on the bench, so one toast covers several moves.
            if (bExistSub == true)
            {
                break;
            }
        }

        if (true == bExistSub)
        {
            if (true == StringData.dicGameText.ContainsKey((int)E_TEXT_SKILL.BETWEEN_PLAYER_5065))
            {
                BaseScene.Toast(StringData.dicGameText[(int)E_TEXT_SKILL.BETWEEN_PLAYER_5065].GetDesc(), 3.0f);
            }
        }
    }

    /// <summary>
    /// Runs only in live PLAY matches. It shows REALTIME_NOTICE_5070 when the incoming attack or
    /// defense option differs from the user's current one, falling back to a "GameText[id]" string
    /// if the text is missing.
    /// </summary>
    private void ApplyCompleteToast(Defines.STRealTimeTacticsInfo stRealTimeTacticsInfo)
    {
        if (_stMatchInfo.eMatchType != Defines.E_MATCHTYPE.PLAY)
        {
            return;
        }

        vsmMatchFormation.FmtFormation stFormation = AMiscGame.FmtDecodeFormation(stRealTimeTacticsInfo.abyFormation);
        vsmMatchFormation.FmtFormation stMyFormation = _stMatchInfo.eHomeAway == Defines.E_HOMEAWAY.HOME ? _stFmtL : _stFmtR;
        Defines.STPlayer[] aMyPlayer = _stMatchInfo.eHomeAway == Defines.E_HOMEAWAY.HOME ? _aPlayerL : _aPlayerR;

        bool bAttackOption = stMyFormation.iAtkSimpleStrategyOption == stFormation.iAtkSimpleStrategyOption;
        bool bDefenceOption = stMyFormation.iDefSimpleStrategyOption == stFormation.iDefSimpleStrategyOption;

        #region To be completed tactics
        // 전술 완료 메시지.
        // (bool) 공격전술 || (bool) 수비전술
        if ((bAttackOption == false || bDefenceOption == false))
        {
            if (true == StringData.dicGameText.ContainsKey((int)E_TEXT_SKILL.REALTIME_NOTICE_5070))
            {
                BaseScene.Toast(StringData.dicGameText[(int)E_TEXT_SKILL.REALTIME_NOTICE_5070].GetDesc(), 3.0f);
            }
            else
            {
                BaseScene.Toast(String.Format("GameText[{0}]", (int)E_TEXT_SKILL.REALTIME_NOTICE_5070), 3.0f);
            }
        }
        #endregion

        #region No exist Substitute
        // 서브 선수 미존재 메시지.
        ulong[] aMyPlayerId = new ulong[18];
        ulong[] aChanagePlayerId = new ulong[18];

        List<Defines.STPlayer> listMyPlayer = aMyPlayer.ToList();

		Defines.E_LINEUP eLinup =  _stMatchInfo.eHomeAway == Defines.E_HOMEAWAY.HOME ? _stMatchInfo.eLineUp1 : _stMatchInfo.eLineUp2;

		// Sorting by formation index puts the current starters in the first 11 entries, which the
		// bench loop below compares against.
		listMyPlayer.Sort(delegate(Defines.STPlayer s1, Defines.STPlayer s2)
        { return s1.GetTeamFormationIdx(eLinup).CompareTo(s2.GetTeamFormationIdx(eLinup)); });

        for (int i = 0; i < listMyPlayer.Count; i++)
        {
            aMyPlayerId[i] = listMyPlayer[i].ui64PlayerID;
        }

        CIn cLineup = new CIn(stRealTimeTacticsInfo.abyLineup);

        for (int i = 0; i < aChanagePlayerId.Length; i++)
        {
            aChanagePlayerId[i] = cLineup.ReadUint64();
        }

        // Each bench slot 11 to 17 holding a current starter shows REALTIME_NOTICE_5071; the inner
        // break ends only that slot's search, so two moved starters give two toasts.
        for (int i = 11; i < 18; i++)
        {
            for (int j = 0; j < 11; j++)
            {
                if (aMyPlayerId[j] == aChanagePlayerId[i])
                {
                    if (true == StringData.dicGameText.ContainsKey((int)E_TEXT_SKILL.REALTIME_NOTICE_5071))
                    {
                        BaseScene.Toast(StringData.dicGameText[(int)E_TEXT_SKILL.REALTIME_NOTICE_5071].GetDesc(), 3.0f);
                    }
                    else
                    {
                        BaseScene.Toast(String.Format("GameText[{0}]", (int)E_TEXT_SKILL.REALTIME_NOTICE_5071), 3.0f);
                    }
                    break;
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Side byte passed to the engine and compared with incoming entries: 0 for HOME, 1 for AWAY,
    /// and 0 for any other value.
    /// </summary>
    public int GetMySide()
    {
        Byte bySide = 0;

        if (_stMatchInfo.eHomeAway == Defines.E_HOMEAWAY.HOME)
        {
            bySide = 0;
        }

        if (_stMatchInfo.eHomeAway == Defines.E_HOMEAWAY.AWAY)
        {
            bySide = 1;
        }

        return bySide;
    }
}
