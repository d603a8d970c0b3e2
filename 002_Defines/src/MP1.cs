/*
 * Runs the pre-match popup of a match screen: it animates the team panels in, asks the match scene
 * for start and game information, decodes the binary match-info reply into both teams' formations
 * and players, and fills the left and right stat bars and hexagon graphs. Control runs from Start
 * to Request, which forwards to SMatch._this, then to a response method (ResponseMatchStart,
 * ResponseMatchInfo or ResponseOtherTeamInfo), then to SetBarGraphData and finally CompleteP1.
 * Meanwhile Update polls the match type each frame and calls StartGame once play may begin. State
 * is shared through the static SMatch._stMatchInfo and SMatch._this, the static fields here such
 * as _bReceive and _fTimeRemain, and six int arrays that SetBarGraphData fills and CompleteP1
 * draws. StartGame removes this popup and spawns the MPGame prefab under the match scene.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using static vsmMatchFormation;
using Defines;

public class MP1 : PopupScene
{
    /// <summary>
    /// Set in Awake and cleared by DeDestroy, so other code can reach the live popup while it
    /// exists.
    /// </summary>
    public static MP1 _this;
    public GameObject   _goP1L;
    public GameObject   _goP1R;
    public GameObject   _goP1C;
    GameObject          _goP2L;
    GameObject          _goP2R;
    GameObject          _goBottom;
    GameObject          _goTime;
    GameObject          _goCount;
    GameObject          _goStart;

    //for NoMatch
    bool _bNoMatch = false;
    /// <summary>
    /// Tells which response last filled the screen: Start resets it to MATCH_INFO and
    /// ResponseOtherTeamInfo sets OTHER_TEAMINFO.
    /// </summary>
    public Defines.E_MP_RES _eMpRes = Defines.E_MP_RES.MATCH_INFO;
    /// <summary>
    /// Counted down by Update while the type is PLAY, and the clock label is rewritten while it is
    /// positive; StartGame resets it to scheduled time minus server time.
    /// </summary>
    public static float    _fTimeRemain;
    public static int      _lSizeMatchInfo;
    /// <summary>
    /// Raw reply buffer and its reported size, kept by ResponseMatchInfo once a non-empty reply
    /// arrives.
    /// </summary>
    public static byte[]   _pcMatchInfoBuffers;
    /// <summary>
    /// Set by ResponseMatchInfo for replays and cleared by StartGame when it hands over to the game
    /// prefab; being static, it keeps its value across popup instances.
    /// </summary>
    public static bool     _bReceive = false;
    /// <summary>
    /// Seconds StartGame has waited so far; CompleteP1 pre-sets it to 3 for READY and INFO so that
    /// wait ends at once.
    /// </summary>
    float _fStartTime = 0;
    /// <summary>
    /// Six-slot arrays created lazily by SetBarGraphData; bar arrays use OFF, TEC, PHY, MEN, DEF,
    /// GK order, graph arrays use OFF, TEC, GK, DEF, MEN, PHY and hold base plus bonus.
    /// </summary>
    int[] _aiGraphDataL;
    int[] _aiGraphDataR;
    int[] _aiBarDataL;
    int[] _aiBarDataR;
    int[] _aiBarDataLPlus;
    int[] _aiBarDataRPlus;
    public MP1Top                _top;
    public HexGraph              _hexGraphL;
    public HexGraph              _hexGraphF;
    public List<T3DynamicFont>   _listGraphFont;
    public T3DynamicFont         _dfontLeftLineupFont;
    public T3DynamicFont         _dfontRightLineupFont;
    public List<T3DynamicFont>   _listLKeyFont;
    public List<T3DynamicFont>   _listRKeyFont;
    public List<GameObject>      _listLValueBar;
    public List<GameObject>      _listRValueBar;
    public List<T3DynamicFont>   _listLValueFont;
    public List<T3DynamicFont>   _listLValuePlusFont;
    public List<T3DynamicFont>   _listRValueFont;
    public List<T3DynamicFont>   _listRValuePlusFont;
    /// <summary>
    /// Lets CompleteP1 draw bars and graphs only on its first call for this popup.
    /// </summary>
    bool _bOnce;
    /// <summary>
    /// Clears the static instance; it hides the base DeDestroy through new rather than overriding
    /// it.
    /// </summary>
    public static new void DeDestroy()
    {
        _this = null;
    }
    public override void OnDestroy()
    {
        // On application quit the base teardown is skipped entirely.
        if (BaseScene._bAppQuit)
            return;
        base.OnDestroy();
    }
    public override void Awake()
    {
        base.Awake();
        _this = this;

        // Objects are looked up by scene path, so renaming them in the hierarchy makes Find return
        // null and the scale lines below throw.
        _goBottom   = GameObject.Find("SMatch/Bottom");
        _goTime     = GameObject.Find("Bottom/barBottom/dfont");
        _goCount    = GameObject.Find("Bottom/barBottom/sprCount");
        _goStart    = GameObject.Find("Bottom/barBottom/sprStart");

        // Count and start sprites begin at zero scale, so they stay invisible until something
        // scales them up.
        _goStart.transform.localScale = new Vector3(0, 0, 1);
        _goCount.transform.localScale = new Vector3(0, 0, 1);
        // Hex graphs stay inactive until CompleteP1 has data to show.
        _hexGraphL.gameObject.SetActive(false);
        _hexGraphF.gameObject.SetActive(false);

        AMiscGame.SetGameText(_listGraphFont[0], 207); //공격
        AMiscGame.SetGameText(_listGraphFont[1], 208); //기술
        AMiscGame.SetGameText(_listGraphFont[2], 212); //골키퍼
        AMiscGame.SetGameText(_listGraphFont[3], 211); //수비
        AMiscGame.SetGameText(_listGraphFont[4], 210); //정신
        AMiscGame.SetGameText(_listGraphFont[5], 209); //체력
        AMiscGame.SetGameText(_dfontLeftLineupFont, 569); //전술보기
        AMiscGame.SetGameText(_dfontRightLineupFont, 569);//전술보기
        // Key labels on both sides get consecutive text ids from 207, so the right list must be at
        // least as long as the left one.
        for (int i = 0; i < _listLKeyFont.Count; i++) {
            AMiscGame.SetGameText(_listLKeyFont[i], 207 + i);
            AMiscGame.SetGameText(_listRKeyFont[i], 207 + i);
        }
    }
    // Use this for initialization
    public override void Start()
    {
        base.Start();

        SRoot._this.SetBG("bg_2Dbcast");
        // Resets the no-match flag, timer and response kind before any request goes out.
        _bNoMatch = false;
        _fTimeRemain = 0;
        _eMpRes = E_MP_RES.MATCH_INFO;

        // Shows the scheduled hour and minute zero-padded, so 9 and 5 appear as 09:05.
        AMisc.SetTextDynamic(_goTime, string.Format("{0:00}:{1:00}", SMatch._stMatchInfo.time.Hour, SMatch._stMatchInfo.time.Minute));
        TweenP1();
        //타입이 READY or INFO 면 AddList 후에 Update에서 Play or NoMatch 됨
        switch (SMatch._stMatchInfo.eMatchType) {
            // READY and INFO ask for match start information; RESULT and the play types ask for
            // game information only when both game and schedule ids are non-zero.
            case E_MATCHTYPE.READY:
            case E_MATCHTYPE.INFO: Request(1); break;
            case E_MATCHTYPE.RESULT:
                if (0 != SMatch._stMatchInfo.iGameID && 0 != SMatch._stMatchInfo.iScheduleID) {
                    _top.Set(SMatch._stMatchInfo);
                    Request(2);
                }
                break;
            case E_MATCHTYPE.PLAY:
            case E_MATCHTYPE.REPLAY:
            case E_MATCHTYPE.PLAY_TIMESPENT:
                if (0 != SMatch._stMatchInfo.iGameID && 0 != SMatch._stMatchInfo.iScheduleID) {
                    _top.Set(SMatch._stMatchInfo);
                    Request(2);
                }
            // For the play types the bottom bar is hidden whether or not the ids allowed a
            // request.
            _goBottom.SetActive(false);    
            break;
        }
    }
    /// <summary>
    /// Passes the state to the base first, then stops when the login socket is down. State 1
    /// forwards to the match scene's request 2 and state 2 to its request 4; with no SMatch._this
    /// these do nothing. Any other state only hides the progress indicator.
    /// </summary>
    public override void Request(int iRequestState, params object[] aParam)
    {
        base.Request(iRequestState, aParam);
        if (false == BaseScene._loginNet._socket.IsConnected()) //점검시간 패치처리
            return;

        switch (iRequestState) {
            case 1: //매치시작정보 요청
                if(null != SMatch._this)
                    SMatch._this.Request(2);
                break;
            case 2: //게임정보 요청
                if (null != SMatch._this)
                    SMatch._this.Request(4);
                break;
            default:
                AMisc.Progress(false);
                break;
        }
    }
    public override void Update()
    {
        // READY and INFO wait for a response to change the type, REPLAY tries StartGame every
        // frame, and PLAY runs the countdown below; RESULT and PLAY_TIMESPENT do nothing here.
        switch (SMatch._stMatchInfo.eMatchType) {
            case E_MATCHTYPE.READY:
            case E_MATCHTYPE.INFO:break;
            case E_MATCHTYPE.REPLAY:
                StartGame();
                break;
            case E_MATCHTYPE.PLAY:
                #region 매치시작
                if (_bNoMatch) //NoMatch 메세지 출력후 아무 동작 안하게 
                    return;
                // fRemainTime is how many real-time seconds remain until the start time the match
                // scene recorded; negative once it has passed.
                _fTimeRemain -= Time.deltaTime;
                float   fRealTime           = UnityEngine.Time.realtimeSinceStartup;
                float   fMatchStartTime     = SMatch._this._fMatchStartTime;
                float   fRemainTime         = fMatchStartTime - fRealTime;

                if (0 < _fTimeRemain) {
                    AMisc.SetTextDynamic(_goTime, string.Format("{0:00}:{1:00}", SMatch._stMatchInfo.time.Hour, SMatch._stMatchInfo.time.Minute));
                }
                // The block runs whenever fRemainTime is outside (0, 8]: with 5 seconds left it is
                // skipped this frame, while with 10 left or 2 past it runs.
                if (!(8 >= fRemainTime && 0 < fRemainTime)) {
                    // The later of the scheduled time and the real start time set by
                    // ResponseMatchStart is compared with the server clock.
                    T3Time  tMatchTImeA = SMatch._stMatchInfo.time;
                    if (null != SMatch._stMatchInfo.timeReal && SMatch._stMatchInfo.time.Ticks < SMatch._stMatchInfo.timeReal.Ticks)
                        tMatchTImeA = SMatch._stMatchInfo.timeReal;
                    T3Time  tMatchTImeB = new T3Time(SharedData.iServerTimeSec);

                    // When that time lies more than 360 ticks before server time, entry is refused
                    // with a toast and _bNoMatch stops all further PLAY handling for this popup.
                    float   f = tMatchTImeA.Ticks - tMatchTImeB.Ticks;
                    if(-360 > f) {
                        BaseScene.Toast(StringData.GetStringFromGameText(T3Lua.GetString("NO_ENTRANCE")), 3);
                        _bNoMatch = true;
                        return;
                    }
                    
                    // Reaching StartGame does not start at once; it still waits on the bundle
                    // state, its timer and _bReceive.
                    StartGame();

                }
#endregion
                break;
        }
    }
    /// <summary>
    /// Bundle type 0 hands over to the installer. Type 3 waits until 3 seconds of frame time have
    /// built up and _bReceive is set, then removes this popup and both P2 panels, slides the top
    /// bar and spawns MPGame. Other bundle types do nothing.
    /// </summary>
    public void StartGame()
    {
        if (0 == AMiscGame._iAssetBundleType2) { //installer 로 넘어가야함
            AMiscGame.InstallAssetBundle2();
        }
        else if (3 == AMiscGame._iAssetBundleType2) {
            // Called once per frame, so adding deltaTime makes a 3-second timer; CompleteP1 may
            // have pre-set it to 3.
            _fStartTime += Time.deltaTime;
            if (3 > _fStartTime)
                return;
            if (_bReceive) {
                _bReceive = false;
                _fStartTime = 0;
                // Unity defers destruction to the end of the frame, so the rest of this method
                // still runs on this instance.
                DestroyObject(gameObject);
                GameObject goP2L = GameObject.Find("P2L"); DestroyObject(goP2L);
                GameObject goP2R = GameObject.Find("P2R"); DestroyObject(goP2R);
                _goBottom.SetActive(false);
                iTween.MoveTo(_top.gameObject, iTween.Hash("y", 250f, "easeType", iTween.EaseType.easeOutQuart, "time", 0.5f));

                T3Time tMatchTImeB = new T3Time(SharedData.iServerTimeSec);
                // Resets the static countdown to scheduled match time minus server time, in T3Time
                // ticks.
                _fTimeRemain = SMatch._stMatchInfo.time.Ticks - tMatchTImeB.Ticks;

                // The prefab is parented to the match scene object, so it outlives this popup,
                // which is being destroyed.
                GameObject goMPGame = (GameObject)Resources.Load("Prefab/Match/MPGame");
                GameObject goNew = (GameObject)Instantiate(goMPGame);
                goNew.name = "MPGame";
                T3BaseObject.SetParent(goNew, SMatch._this.gameObject);
            }
        }
    }
    /// <summary>
    /// Opens the left or right line-up only when the match scene exists and that side holds at
    /// least one player; every other button is ignored.
    /// </summary>
    public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
    {
        if (null != SMatch._this) {
            if (0 == button.name.CompareTo("btnLineUpL")) {
                if (null != SMatch._this._aPlayerL && 0 < SMatch._this._aPlayerL.Length)
                    SMatch._this.LeftLineUp();
            }
            else if (0 == button.name.CompareTo("btnLineUpR")) {
                if (null != SMatch._this._aPlayerR && 0 < SMatch._this._aPlayerR.Length)
                    SMatch._this.RightLineUp();
            }
        }
    }
#region Tween
    /// <summary>
    /// Grows the bar under strGrow to width 336 in 0.5 s, fades its score text to full alpha once
    /// the bar is done, moves its name to iTextPosX, and fades the strHide object in on the same
    /// delay.
    /// </summary>
    public void TweenTopbarBack(string strGrow, string strHide, int iTextPosX)
    {
        GameObject goBar = GameObject.Find(strGrow + "/Bar");
        iTween.GaugeTo(goBar, iTween.Hash("width", 336, "time", 0.5f));
        GameObject goFont = GameObject.Find(strGrow + "/fontScore");
        iTween.ColorTo(goFont, iTween.Hash("a", 1f, "time", 0.2f, "delay", 0.5f));
        GameObject goName = GameObject.Find(strGrow + "/fontName");
        iTween.MoveTo(goName, iTween.Hash("x", iTextPosX, "time", 0.5f));

        GameObject goHide = GameObject.Find(strHide);
        iTween.ColorTo(goHide, iTween.Hash("a", 1f, "time", 0.2f, "delay", 0.5f));
    }
    void TweenP1()
    {
        // Entrance animation of 0.7 s: top bar to y 250, side panels in from x -700 and +700,
        // centre scaled from zero to its authored size, bottom up from y -700.
        iTween.MoveTo(_top.gameObject, iTween.Hash("y", 250, "easeType", iTween.EaseType.easeOutQuad, "time", 0.7f));
        iTween.MoveFrom(_goP1L, iTween.Hash("x", -700, "easeType", iTween.EaseType.easeOutQuad, "time", 0.7f));
        iTween.MoveFrom(_goP1R, iTween.Hash("x", +700, "easeType", iTween.EaseType.easeOutQuad, "time", 0.7f));
        // The authored scale is captured before zeroing so ScaleTo still has its target size.
        Vector3 v3Scale = _goP1C.transform.localScale;
        _goP1C.transform.localScale = Vector3.zero;
        iTween.ScaleTo(_goP1C, iTween.Hash("x", v3Scale.x, "y", v3Scale.y, "easeType", iTween.EaseType.easeOutQuad, "time", 0.7f));
        iTween.MoveFrom(_goBottom, iTween.Hash("y", -700, "easeType", iTween.EaseType.easeOutQuad, "time", 0.7f));
    }
    /// <summary>
    /// Draws prepared bar and graph data, so SetBarGraphData must have run first or the arrays are
    /// still null.
    /// </summary>
    void CompleteP1()
    {
        switch (SMatch._stMatchInfo.eMatchType) {
            case E_MATCHTYPE.READY:
            // READY and INFO skip StartGame's 3-second wait; PLAY restarts that wait unless it was
            // already pre-set to 3.
            case E_MATCHTYPE.INFO: _fStartTime = 3; break;
            case E_MATCHTYPE.PLAY: {
                if (_fStartTime != 3)
                    _fStartTime = 0; break;
            }
        }
        if (!_bOnce) {
            _bOnce = true;
            for (int i = 0; i < _aiBarDataL.Length; i++) {
                // Bar width is the capped total scaled to 145 units: 100 plus 20 gives 120 / 130 ×
                // 145 ≈ 133.8, while 125 plus 15 caps at 130 and gives the full 145. Labels show
                // base and bonus apart.
                iTween.GaugeTo(_listLValueBar[i], iTween.Hash("width", Mathf.Min(130f, _aiBarDataL[i] + _aiBarDataLPlus[i]) / 130f * 145f, "easeType", iTween.EaseType.easeInQuad, "time", 0.5f));
                AMisc.SetTextDynamic(_listLValueFont[i], string.Format("{0}", _aiBarDataL[i]));
                AMisc.SetTextDynamic(_listLValuePlusFont[i], string.Format("+{0}", _aiBarDataLPlus[i]));
            }
            for (int i = 0; i < _aiBarDataR.Length; i++) {
                iTween.GaugeTo(_listRValueBar[i], iTween.Hash("width", Mathf.Min(130f, _aiBarDataR[i] + _aiBarDataRPlus[i]) / 130f * 145f, "easeType", iTween.EaseType.easeInQuad, "time", 0.5f));
                AMisc.SetTextDynamic(_listRValueFont[i], string.Format("{0}", _aiBarDataR[i]));
                AMisc.SetTextDynamic(_listRValuePlusFont[i], string.Format("+{0}", _aiBarDataRPlus[i]));
            }
            // Graphs are activated before Set so they show with the new values.
            _hexGraphL.gameObject.SetActive(true);
            _hexGraphF.gameObject.SetActive(true);
            _hexGraphL.Set(_aiGraphDataL);
            _hexGraphF.Set(_aiGraphDataR);
        }
    }
#endregion

    /// <summary>
    /// An empty reply marks no match. Otherwise it decodes a fixed header, both formations and both
    /// player lists, then the optional blocks the reserve value enables, in rising order. Every
    /// read advances one shared cursor, so read order and sizes must match the sender exactly.
    /// Afterwards it queues replay tactics or requests play status, builds bar data, records the
    /// opponent's uniform and type, and draws.
    /// </summary>
    public void ResponseMatchInfo(int nGamesId, int nScheduleId, int lSizeMatchInfo, byte[] pcMatchInfoBuffers, short iUniform1, short iUniform2, int iPredictedResult, int iTeamType1, int iTeamType2,
        int lSizeMatchTactics, byte[] pcMatchTacticsBuffers)
    {
        _iRequestState = 0;

        // A zero size sets _bNoMatch, which freezes Update's PLAY branch, and no fields are
        // touched.
        if (0 == lSizeMatchInfo) {
            _bNoMatch = true;
            BaseScene.Toast(StringData.GetStringFromGameText(T3Lua.GetString("NO_MATCHES")), 3);
            AMisc.Progress(false);
            return;
        }
        // Moving READY or INFO to PLAY makes Update start the countdown on the next frame; replays
        // keep their type.
        if (E_MATCHTYPE.REPLAY != SMatch._stMatchInfo.eMatchType)
            SMatch._stMatchInfo.eMatchType = E_MATCHTYPE.PLAY;
        SMatch._stMatchInfo.iGameID = nGamesId;
        SMatch._stMatchInfo.iScheduleID = nScheduleId;
        _lSizeMatchInfo = lSizeMatchInfo;
        _pcMatchInfoBuffers = pcMatchInfoBuffers;

        // Strings in this buffer are read as UTF-16, which Encoding.Unicode selects.
        CIn m_cDecode = new CIn(pcMatchInfoBuffers);
        m_cDecode.SetEncoder(
            System.Text.Encoding.Unicode);
        //왼쪽 오른쪽 고정 firstTeam가
        m_cDecode.ReadInt(); //게임아이디

        m_cDecode.ReadInt(); //메인타입
        m_cDecode.ReadInt(); //게임레벨
        m_cDecode.ReadInt(); //라운드

        m_cDecode.ReadInt(); //Left ID
        m_cDecode.ReadInt(); //Rigeht ID
        m_cDecode.ReadInt(); //Home or Away

        // The left formation is read before the right; this order is part of the layout.
        FillTeamInfo(ref SMatch._this._stFmtL, ref m_cDecode);
        FillTeamInfo(ref SMatch._this._stFmtR, ref m_cDecode);

        // The count is clamped to 0 through the buffer length, so -1 gives an empty team and a
        // huge value cannot size the array beyond the buffer's byte count.
        int iSizeL = Mathf.Clamp(m_cDecode.ReadInt(), 0, pcMatchInfoBuffers.Length);
        SMatch._this._aPlayerL = new STPlayer[iSizeL];
        for (int i = 0; i < iSizeL; i++) {
            SMatch._this._aPlayerL[i] = new STPlayer();
            FillPlayerInfo(ref SMatch._this._aPlayerL[i], ref m_cDecode);
        }
        int iSizeR = Mathf.Clamp(m_cDecode.ReadInt(), 0, pcMatchInfoBuffers.Length);
        SMatch._this._aPlayerR = new STPlayer[iSizeR];
        for (int i = 0; i < iSizeR; i++) {
            SMatch._this._aPlayerR[i] = new STPlayer();
            FillPlayerInfo(ref SMatch._this._aPlayerR[i], ref m_cDecode);
        }

        // The reserve value, also kept in SharedData, works as a layout level: each block below is
        // present only when it is at least the tested number.
        int iReserve = m_cDecode.ReadInt();
        SharedData.iReserve = iReserve;
        if (2 <= iReserve) { // 헤어스타일, 헤어컬러, 인종
            // Each entry holds three bytes; entries past the player count are still read so the
            // cursor stays aligned, then dropped.
            int iSize = m_cDecode.ReadInt();
            for (int i = 0; i < iSize; i++) {
                var iHairStyle = m_cDecode.ReadByte();
                var iHairColor = m_cDecode.ReadByte();
                var iRace = m_cDecode.ReadByte();
                if (i >= SMatch._this._aPlayerL.Length)
                    continue;
                SMatch._this._aPlayerL[i].iHairStyle = iHairStyle;
                SMatch._this._aPlayerL[i].iHairColor = iHairColor;
                SMatch._this._aPlayerL[i].iRace = iRace;
            }
            iSize = m_cDecode.ReadInt();
            for (int i = 0; i < iSize; i++) {
                var iHairStyle = m_cDecode.ReadByte();
                var iHairColor = m_cDecode.ReadByte();
                var iRace = m_cDecode.ReadByte();
                if (i >= SMatch._this._aPlayerR.Length)
                    continue;
                SMatch._this._aPlayerR[i].iHairStyle = iHairStyle;
                SMatch._this._aPlayerR[i].iHairColor = iHairColor;
                SMatch._this._aPlayerR[i].iRace = iRace;
            }

            // Then a weight byte and a nationality short per entry, left list then right, with the
            // same drop rule.
            iSize = m_cDecode.ReadInt();
            for (int i = 0; i < iSize; i++) {
                var iWeight = m_cDecode.ReadByte();
                var iNationality = m_cDecode.ReadShort();
                if (i >= SMatch._this._aPlayerL.Length)
                    continue;
                SMatch._this._aPlayerL[i].iWeight = iWeight;
                SMatch._this._aPlayerL[i].iNationality = iNationality;
            }

            iSize = m_cDecode.ReadInt();
            for (int i = 0; i < iSize; i++) {
                var iWeight = m_cDecode.ReadByte();
                var iNationality = m_cDecode.ReadShort();
                if (i >= SMatch._this._aPlayerR.Length)
                    continue;
                SMatch._this._aPlayerR[i].iWeight = iWeight;
                SMatch._this._aPlayerR[i].iNationality = iNationality;
            }

        }
        if (5 <= iReserve) { // 카드 등급
            // One grade byte per entry, left list then right, extras read and dropped.
            int iSize = m_cDecode.ReadInt();
            for (int i = 0; i < iSize; i++) {
                E_CARDGRADE eGrade = (E_CARDGRADE)m_cDecode.ReadByte();
                if (i < SMatch._this._aPlayerL.Length)
                    SMatch._this._aPlayerL[i].ePlayerCardGrade = eGrade;
            }
            iSize = m_cDecode.ReadInt();
            for (int i = 0; i < iSize; i++) {
                E_CARDGRADE eGrade = (E_CARDGRADE)m_cDecode.ReadByte();
                if (i < SMatch._this._aPlayerR.Length)
                    SMatch._this._aPlayerR[i].ePlayerCardGrade = eGrade;
            }
        }
        if (7 <= iReserve) {
            // Team colour values come as six groups of four bytes, one group per start index 0, 4,
            // …, 20, covering all 24 ability slots. Per side: colour block, an int, then 24 bytes
            // per player read group by group.
            int[] iTeamColorCategory = {0, 4, 8, 12, 16, 20};
            int[] aiTeamColor = new int[24];
            int iCheckSum = 0;

            for (int i = 0; i < iTeamColorCategory.Length; i++) 
                ResponseMatchInfoSetTeamColor(iTeamColorCategory[i], ref aiTeamColor, ref m_cDecode);

            // The int after each colour block is consumed here so the cursor lands on the player
            // bytes.
            iCheckSum = m_cDecode.ReadInt();
            for (int j = 0; j < SMatch._this._aPlayerL.Length; ++j) 
                for (int i = 0; i < iTeamColorCategory.Length; i++) 
                    ResponseMatchInfoSetAbValue(iReserve, iTeamColorCategory[i], ref SMatch._this._aPlayerL[j], ref aiTeamColor, ref m_cDecode);
            
            // aiTeamColor is overwritten with the right side's block before the right players are
            // read.
            for (int i = 0; i < iTeamColorCategory.Length; i++) 
                ResponseMatchInfoSetTeamColor(iTeamColorCategory[i], ref aiTeamColor, ref m_cDecode);

            iCheckSum = m_cDecode.ReadInt();
            for (int j = 0; j < SMatch._this._aPlayerR.Length; ++j) 
                for (int i = 0; i < iTeamColorCategory.Length; i++) 
                    ResponseMatchInfoSetAbValue(iReserve, iTeamColorCategory[i], ref SMatch._this._aPlayerR[j], ref aiTeamColor, ref m_cDecode);
        }
        if (8 <= iReserve) {
            // One enchant byte per entry, left then right, extras read and dropped.
            int iSize = m_cDecode.ReadInt();
            for (int i = 0; i < iSize; ++i) {
                byte val = m_cDecode.ReadByte();
                if (i < SMatch._this._aPlayerL.Length)
                    SMatch._this._aPlayerL[i].iEnchantLevel = val;
            }

            iSize = m_cDecode.ReadInt();
            for (int i = 0; i < iSize; ++i) {
                byte val = m_cDecode.ReadByte();
                if (i < SMatch._this._aPlayerR.Length)
                    SMatch._this._aPlayerR[i].iEnchantLevel = val;
            }
        }
        if (9 <= iReserve) {
            // A player count, then for each player a byte count; bytes past the player count or
            // past the evaluation array length are read but not stored.
            int iOpPosTypeSize = m_cDecode.ReadInt();
            for (int i = 0; i < iOpPosTypeSize; ++i) {
                int iSize = m_cDecode.ReadInt();
                for (int j = 0; j < iSize; ++j) {
                    byte bVal = m_cDecode.ReadByte();
                    if (i < SMatch._this._aPlayerL.Length && j < SMatch._this._aPlayerL[i].aiEvaluation.Length)
                        SMatch._this._aPlayerL[i].aiEvaluation[j] = bVal;
                }
            }
            // Evaluation bytes form triples; for the first four, byte 1 is an ability index and
            // byte 2 an amount subtracted from it. Triple (x, 3, 5) lowers aiAbValues[3] by 5,
            // while a zero amount or an index outside aiAbValues is ignored. Indexes up to 11 are
            // read, so aiEvaluation needs 12 or more entries.
            for (int i = 0; i < SMatch._this._aPlayerL.Length; ++i) {
                for (int j = 0; j < 4; j++) {
                    int iOffset = j * 3;
                    int iVal = SMatch._this._aPlayerL[i].aiEvaluation[iOffset + 2];
                    int iAb = SMatch._this._aPlayerL[i].aiEvaluation[iOffset + 1];
                    if (0 < iVal && 0 <= iAb && iAb < SMatch._this._aPlayerL[i].aiAbValues.Length)
                        SMatch._this._aPlayerL[i].aiAbValues[iAb] -= iVal;
                }
            }

            // Same layout and subtraction for the right team.
            iOpPosTypeSize = m_cDecode.ReadInt();
            for (int i = 0; i < iOpPosTypeSize; ++i) {
                int iSize = m_cDecode.ReadInt();
                for (int j = 0; j < iSize; ++j) {
                    byte bVal = m_cDecode.ReadByte();
                    if (i < SMatch._this._aPlayerR.Length && j < SMatch._this._aPlayerR[i].aiEvaluation.Length)
                        SMatch._this._aPlayerR[i].aiEvaluation[j] = bVal;
                }
            }
            for (int i = 0; i < SMatch._this._aPlayerR.Length; ++i) {
                for (int j = 0; j < 4; j++) {
                    int iOffset = j * 3;
                    int iVal = SMatch._this._aPlayerR[i].aiEvaluation[iOffset + 2];
                    int iAb = SMatch._this._aPlayerR[i].aiEvaluation[iOffset + 1];
                    if (0 < iVal && 0 <= iAb && iAb < SMatch._this._aPlayerR[i].aiAbValues.Length)
                        SMatch._this._aPlayerR[i].aiAbValues[iAb] -= iVal;
                }
            }
        }
        if (10 <= iReserve) {
            // Stored so RequestMatchPlayStatus below can address the right server.
            SMatch._stMatchInfo.iServerID = m_cDecode.ReadUshort();
        }
        if (11 <= iReserve) {
            // Each byte is written to all 24 buff slots of its player; the next loop reads the
            // buff array in the same triple layout as the evaluation block and subtracts under the
            // same checks.
            int iSize = m_cDecode.ReadInt();
            for (int i = 0; i < iSize; ++i) {
                int val = m_cDecode.ReadByte();
                if (i >= SMatch._this._aPlayerL.Length)
                    continue;
                for(int j= 0; j< 24;++j)
                    SMatch._this._aPlayerL[i].aiAbValuesBuff[j] = val;
            }
            for (int i = 0; i < SMatch._this._aPlayerL.Length; ++i) {
                for (int j = 0; j < 4; j++) {
                    int iOffset = j * 3;
                    int iVal = SMatch._this._aPlayerL[i].aiAbValuesBuff[iOffset + 2];
                    int iAb = SMatch._this._aPlayerL[i].aiAbValuesBuff[iOffset + 1];
                    if (0 < iVal && 0 <= iAb && iAb < SMatch._this._aPlayerL[i].aiAbValues.Length)
                        SMatch._this._aPlayerL[i].aiAbValues[iAb] -= iVal;
                }
            }

            iSize = m_cDecode.ReadInt();
            for (int i = 0; i < iSize; ++i) {
                int val = m_cDecode.ReadByte();
                if (i >= SMatch._this._aPlayerR.Length)
                    continue;
                for (int j = 0; j < 24; ++j)
                    SMatch._this._aPlayerR[i].aiAbValuesBuff[j] = val;
            }
            for (int i = 0; i < SMatch._this._aPlayerR.Length; ++i) {
                for (int j = 0; j < 4; j++) {
                    int iOffset = j * 3;
                    int iVal = SMatch._this._aPlayerR[i].aiAbValuesBuff[iOffset + 2];
                    int iAb = SMatch._this._aPlayerR[i].aiAbValuesBuff[iOffset + 1];
                    if (0 < iVal && 0 <= iAb && iAb < SMatch._this._aPlayerR[i].aiAbValues.Length)
                        SMatch._this._aPlayerR[i].aiAbValues[iAb] -= iVal;
                }
            }
        }

        // A replay reply also carries tactic changes, and _bReceive lets StartGame go ahead.
        if (SMatch._stMatchInfo.eMatchType == E_MATCHTYPE.REPLAY) {
            _bReceive = true;

            //전술 정보
            int iDataSize = lSizeMatchTactics;
            byte[] pcTacticsBuffers = pcMatchTacticsBuffers;
            List<STRealTimeTacticsInfo> TacticsList = new List<STRealTimeTacticsInfo>();
            if (0 < iDataSize) {
                // The same reader is pointed at the tactics buffer: a short count, then per entry
                // a side byte, an applying frame int, and two length-prefixed byte blocks for
                // formation and line-up.
                m_cDecode.SetBuffer(pcTacticsBuffers);
                short iTotalCount = m_cDecode.ReadShort();
                for (int i = 0; i < iTotalCount; ++i) {
                    byte btSide = m_cDecode.ReadByte();
                    int iApplyingFrame = m_cDecode.ReadInt();
                    byte[] pFormationData = m_cDecode.ReadBytes(m_cDecode.ReadInt());
                    byte[] pLineUpData = m_cDecode.ReadBytes(m_cDecode.ReadInt());

                    STRealTimeTacticsInfo Tactics = new STRealTimeTacticsInfo();
                    Tactics.iServerId = 0;
                    Tactics.iGameId = nGamesId;
                    Tactics.iScheduleId = nScheduleId;
                    Tactics.imsReqClientTime = 0;
                    Tactics.iReqClientFrameCount = 0;
                    Tactics.iServerCurrFrameCount = 0;
                    Tactics.iServerApplyingFrameCount = iApplyingFrame;
                    Tactics.bySide = btSide;
                    Tactics.abyFormation = pFormationData;
                    Tactics.abyLineup = pLineUpData;

                    // Entries with applying frame -1 are still parsed, so the cursor moves, but
                    // they are not queued.
                    if (Tactics.iServerApplyingFrameCount == -1)
                        continue;

                    TacticsList.Add(Tactics);
                }
            }

            // Frame jump and client time are reset before the tactics go to the match scene in
            // received order.
            SMatch._this._iJumpServerFrameCount = 0;
            SMatch._this._fResClientTimeMatchPlayStatus = Time.realtimeSinceStartup;
            for (int i = 0; i < TacticsList.Count; ++i) {
                STRealTimeTacticsInfo tactics = TacticsList[i];
                SMatch._this.AddRealTimeTacticsInfo(tactics);
            }
        }
        else {
            // Non-replays ask the match service for play status, sending milliseconds since
            // startup truncated to int, so 12.3456 s becomes 12345.
            int lCurrTime = (int)(UnityEngine.Time.realtimeSinceStartup * 1000);
            BaseScene._loginNet._kProxyMatch.RequestMatchPlayStatus(E_SERVICE.MATCH, SMatch._stMatchInfo.iServerID, SMatch._stMatchInfo.iGameID, SMatch._stMatchInfo.iScheduleID, lCurrTime);
        }

        // Bar data comes from the decoded players, after all reserve adjustments to their
        // abilities.
        SetBarGraphData(SMatch._this._aPlayerL.ToList(), SMatch._this._aPlayerR.ToList());

        // The other team info is created on first use and then updated in place.
        if (null == SMatch._this._stOtherTeamInfo)
            SMatch._this._stOtherTeamInfo = new Defines.STTeamInfo();
        // With HOME the other team takes the second uniform and type, otherwise the first pair.
        if (E_HOMEAWAY.HOME == SMatch._stMatchInfo.eHomeAway) {
            SMatch._this._stOtherTeamInfo.iUniform      = iUniform2;
            SMatch._this._stOtherTeamInfo.iBJ           = iTeamType2;
        }
        else {
            SMatch._this._stOtherTeamInfo.iUniform      = iUniform1;
            SMatch._this._stOtherTeamInfo.iBJ           = iTeamType1;
        }
        SMatch._this._stOtherTeamInfo.iEmblem           = SMatch._stMatchInfo.iEmblem;
        // The predicted result int is cast straight to E_MATCH_RESULT without a range check.
        SMatch._stMatchInfo.ePredictedResult            = (E_MATCH_RESULT)iPredictedResult;

        //준비된 E_USERSIDE 설정하기
        SMatch._this.SetMyTeam();


        // CompleteP1 draws only if this is its first call for this popup.
        CompleteP1();
        AMisc.Progress(false);
    }
    /// <summary>
    /// Reads four bytes into aiTeamColor from iIndex on, so iIndex 8 fills slots 8 to 11.
    /// </summary>
    void ResponseMatchInfoSetTeamColor(int iIndex, ref int[] aiTeamColor, ref CIn cIn)
    {
        int iSize = iIndex + 4;
        for (; iIndex < iSize; ++iIndex)
            aiTeamColor[iIndex] = cIn.ReadByte();
    }
    /// <summary>
    /// Reads four bytes for slots iIndex to iIndex+3 of one player. Both branches store byte plus
    /// colour as the enchant value; level 7 subtracts only the colour from the ability, higher
    /// levels subtract both. With ability 70, colour 2, byte 3: level 7 gives 68, level 8 gives 65,
    /// enchant 5 either way.
    /// </summary>
    void ResponseMatchInfoSetAbValue(int iReserve, int iIndex, ref STPlayer stPlayer, ref int[] aiTeamColor, ref CIn cIn)
    {
        int iSize = iIndex + 4;
        int val = 0;
        int iTeamColorVal = 0;
        if (7 == iReserve)
            for (; iIndex < iSize; ++iIndex) {
                val = cIn.ReadByte();
                iTeamColorVal = aiTeamColor[iIndex];
                stPlayer.aiAbValues[iIndex] -= iTeamColorVal;
                stPlayer.aiAbValuesEnchant[iIndex] = val + iTeamColorVal;
            }
        else
            for (; iIndex < iSize; ++iIndex) {
                val = cIn.ReadByte();
                iTeamColorVal = aiTeamColor[iIndex];
                stPlayer.aiAbValues[iIndex] -= (val + iTeamColorVal);
                stPlayer.aiAbValuesEnchant[iIndex] = val + iTeamColorVal;
            }
    }
    public void ResponseOtherTeamInfo(Defines.STTeamInfo stOtherTeamInfo)
    {
        // Builds the screen from opponent team info instead of a buffer: centres the clock, parks
        // count and start sprites at y 1000, picks both line-ups, copies players and formations
        // into the match scene, sets the top bar, applies team colour, adds colour bonuses and
        // draws.
        _eMpRes = E_MP_RES.OTHER_TEAMINFO;

        _goTime.transform.localPosition = new Vector3(0, 0, _goTime.transform.localPosition.z);
        _goCount.transform.localPosition = new Vector3(0, 1000, _goCount.transform.localPosition.z);
        _goStart.transform.localPosition = new Vector3(0, 1000, _goStart.transform.localPosition.z);

        E_LINEUP eLineUpL = E_LINEUP.FIRST;
        E_LINEUP eLineUpR = E_LINEUP.FIRST;
        E_LINEUP eLineUp2 = E_LINEUP.FIRST;
        // The opponent's line-up is its rank line-up for the league and ranking types, its
        // friendly line-up for user friendlies, and FIRST otherwise.
        switch (SMatch._stMatchInfo.eGamesType)
        {
            case E_GAMESTYPE.ROOKIELG:
            case E_GAMESTYPE.AMALG:
            case E_GAMESTYPE.PROLG:
            case E_GAMESTYPE.DAILYRANKING:
                eLineUp2 = (E_LINEUP)stOtherTeamInfo.byRankLineUp;
                break;
            case E_GAMESTYPE.USERFRIENDLY:
                eLineUp2 = (E_LINEUP)stOtherTeamInfo.byFriendLineUp;
                break;
            default:
                eLineUp2 = E_LINEUP.FIRST;
                break;
        }

        List<STPlayer> listLeft;
        List<STPlayer> listRight;
        int iColorL;
        int iColorR;
        // HOME puts our team on the left and stores the opponent line-up as eLineUp2; otherwise
        // the sides swap and it is stored as eLineUp1.
        if (Defines.E_HOMEAWAY.HOME == SMatch._stMatchInfo.eHomeAway) {
            SMatch._stMatchInfo.eLineUp2 = eLineUp2;
            eLineUpL = SMatch._stMatchInfo.eLineUp1;
            eLineUpR = SMatch._stMatchInfo.eLineUp2;
            // Only players whose formation index in the chosen line-up is below 18 are kept.
            listLeft = SharedData.stTeamInfo.listPlayer.Where(row => 18 > row.GetTeamFormationIdx(eLineUpL)).ToList();
            listRight = stOtherTeamInfo.listPlayer.Where(row => 18 > row.GetTeamFormationIdx(eLineUpR)).ToList();
            // Our formation goes through FmtFormationCopy, while the opponent's is used as
            // returned.
            SMatch._this._stFmtL = AMiscGame.FmtFormationCopy(SharedData.stTeamInfo.GetFmtFormation(eLineUpL));
            SMatch._this._stFmtR = stOtherTeamInfo.GetFmtFormation(eLineUpR);
            iColorL = SharedData.stTeamInfo.GetTeamColor(eLineUpL);
            iColorR = stOtherTeamInfo.GetTeamColor(eLineUpR);
        }
        else {
            SMatch._stMatchInfo.eLineUp1 = eLineUp2;
            eLineUpL = SMatch._stMatchInfo.eLineUp1;
            eLineUpR = SMatch._stMatchInfo.eLineUp2;
            listLeft = stOtherTeamInfo.listPlayer.Where(row => 18 > row.GetTeamFormationIdx(eLineUpL)).ToList();
            listRight = SharedData.stTeamInfo.listPlayer.Where(row => 18 > row.GetTeamFormationIdx(eLineUpR)).ToList();
            SMatch._this._stFmtL = stOtherTeamInfo.GetFmtFormation(eLineUpL);
            SMatch._this._stFmtR = AMiscGame.FmtFormationCopy(SharedData.stTeamInfo.GetFmtFormation(eLineUpR));
            iColorL = stOtherTeamInfo.GetTeamColor(eLineUpL);
            iColorR = SharedData.stTeamInfo.GetTeamColor(eLineUpR);
        }

        SMatch._this._aPlayerL = new STPlayer[listLeft.Count];
        for (int i = 0; i < listLeft.Count; i++) {
            SMatch._this._aPlayerL[i] = listLeft[i];
        }
        SMatch._this._aPlayerR = new STPlayer[listRight.Count];
        for (int i = 0; i < listRight.Count; i++) {
            SMatch._this._aPlayerR[i] = listRight[i];
        }

        SetBarGraphData(listLeft, listRight);

        // A fresh match info carries only what the top bar needs, with the opponent's emblem and
        // name.
        SMatch.MatchInfo stCacheTop = new SMatch.MatchInfo();
        stCacheTop.eGamesType = SMatch._stMatchInfo.eGamesType;
        stCacheTop.iGamesLevel = SMatch._stMatchInfo.iGamesLevel;
        stCacheTop.iRound = SMatch._stMatchInfo.iRound;
        stCacheTop.eHomeAway = SMatch._stMatchInfo.eHomeAway;
        stCacheTop.iEmblem = stOtherTeamInfo.iEmblem;
        stCacheTop.strTeamName = stOtherTeamInfo.strTeamName;
        _top.Set(stCacheTop);

        Dictionary<E_PLAYER_AB_TYPE, int> dicTeamColorEffect = new Dictionary<E_PLAYER_AB_TYPE, int>();
        // One entry per ability type int 0 to 23, all starting at zero.
        for (int i = 0; i < 24; ++i) dicTeamColorEffect[(E_PLAYER_AB_TYPE)i] = 0;
        if (Defines.E_HOMEAWAY.HOME == SMatch._stMatchInfo.eHomeAway) {
            var stTeamColorData = OcfVMInterface.TeamColorScript.Instance.scrTeamColorData.GetTeamColorDataSheet(iColorL);
            if (null != stTeamColorData) {
                for (int i = 0; i < 24; ++i) {
                    dicTeamColorEffect[(E_PLAYER_AB_TYPE)i] += stTeamColorData._dicEffectSub[(E_PLAYER_AB_TYPE)i];
                }
            }
            // Every player on our side gets its team-colour ability array for the line-up
            // overwritten, not added to, with the colour sheet's values, or zeros when no sheet is
            // found.
            for (int i = 0; i < SMatch._this._aPlayerL.Length; ++i) {
                int[] aiAbValue = SMatch._this._aPlayerL[i].GetAbValueTeamColor(eLineUpL);
                foreach (var kv in dicTeamColorEffect) {
                    aiAbValue[(int)kv.Key] = kv.Value;
                }
            }
        }
        else {
            var stTeamColorData = OcfVMInterface.TeamColorScript.Instance.scrTeamColorData.GetTeamColorDataSheet(iColorR);
            if (null != stTeamColorData) {
                for (int i = 0; i < 24; ++i) {
                    dicTeamColorEffect[(E_PLAYER_AB_TYPE)i] += stTeamColorData._dicEffectSub[(E_PLAYER_AB_TYPE)i];
                }
            }
            for (int i = 0; i < SMatch._this._aPlayerR.Length; ++i) {
                int[] aiAbValue = SMatch._this._aPlayerR[i].GetAbValueTeamColor(eLineUpR);
                foreach (var kv in dicTeamColorEffect) {
                    aiAbValue[(int)kv.Key] = kv.Value;
                }
            }
        }

        // Category bonuses for both colours; only categories present in each dictionary are added.
        Dictionary<E_PLAYER_AB_TYPE_CATEGORY, int> dicEffectL = AMiscGame.GetTeamColorEffect(iColorL);
        Dictionary<E_PLAYER_AB_TYPE_CATEGORY, int> dicEffectR = AMiscGame.GetTeamColorEffect(iColorR);
        // Colour bonuses go into the bonus bars at the slot GetPosAB returns for that category, and
        // into the graph at that category's graph slot (OFF, TEC, GK, DEF, MEN, PHY).
        int[] aiGraphPos = { 0, 1, 5, 4, 3, 2 };
        // Category ints 0 to 5 are walked; a DEF bonus of 3 raises bar bonus slot 4 and graph slot
        // aiGraphPos[4], which is 3.
        for (int i = 0; i < 6; ++i) {
            E_PLAYER_AB_TYPE_CATEGORY eCategory = (E_PLAYER_AB_TYPE_CATEGORY)i;
            if (dicEffectL.ContainsKey(eCategory)) {
                _aiBarDataLPlus[GetPosAB(eCategory)] += dicEffectL[eCategory];
                _aiGraphDataL[aiGraphPos[GetPosAB(eCategory)]] += dicEffectL[eCategory];
            }
            if (dicEffectR.ContainsKey(eCategory)) {
                _aiBarDataRPlus[GetPosAB(eCategory)] += dicEffectR[eCategory];
                _aiGraphDataR[aiGraphPos[GetPosAB(eCategory)]] += dicEffectR[eCategory];
            }
        }

        // Draws only if no earlier response has already called CompleteP1.
        CompleteP1();
        AMisc.Progress(false);
    }
    /// <summary>
    /// Maps a category to its bar slot; anything not listed, PHY included, falls to slot 2.
    /// </summary>
    int GetPosAB(E_PLAYER_AB_TYPE_CATEGORY eKey)
    {
        switch (eKey) {
            case E_PLAYER_AB_TYPE_CATEGORY.OFF:  return 0;
            case E_PLAYER_AB_TYPE_CATEGORY.TEC:  return 1;
            case E_PLAYER_AB_TYPE_CATEGORY.GK:  return 5;
            case E_PLAYER_AB_TYPE_CATEGORY.DEF:  return 4;
            case E_PLAYER_AB_TYPE_CATEGORY.MEN:  return 3;
            default:                 return 2;
        }
    }

    //byte enum이 있는 경우 캐스팅에러가 있어서 임시로
    public static bool FillFormationInfo(ref vsmMatchFormation.FmtFormation cFormation, ref CIn cDecode)
    {
        // Reads a fixed layout: 11 locations of two ints, 11 overlaps of three ints, line values,
        // two floats, two simple option bytes, 40 detail bytes, 11×40 personal bytes, 6 team
        // set-piece bytes, 11×6 personal set-piece bytes, 23 uint64 key player ids, then one int
        // and six sets of seven ints. Returns the reader's validity after all reads.
        for (int i = 0; i < 11; ++i)
        {
            cFormation.loc_normal[i] = new vsmMatchFormation.FmtLocation();
            cFormation.loc_normal[i].line = (vsmMatchFormation.EFmtLocVertical)cDecode.ReadInt();
            cFormation.loc_normal[i].seq = (vsmMatchFormation.EFmtLocHorizontal)cDecode.ReadInt();
        }
        for (int i = 0; i < 11; ++i)
        {
            cFormation.overlap[i] = new vsmMatchFormation.FmtOverlapping();
            cFormation.overlap[i].ovrLoc.line = (vsmMatchFormation.EFmtLocVertical)cDecode.ReadInt();
            cFormation.overlap[i].ovrLoc.seq = (vsmMatchFormation.EFmtLocHorizontal)cDecode.ReadInt();
            cFormation.overlap[i].ovrType = (vsmMatchFormation.EFmtOverlapType)cDecode.ReadInt();
        }
        cFormation.attLine = (vsmMatchFormation.EFmtAttDefLine)cDecode.ReadInt();
        cFormation.defLine = (vsmMatchFormation.EFmtAttDefLine)cDecode.ReadInt();
        cFormation.overlapLine = cDecode.ReadInt();
        cFormation.defLineAttRate = cDecode.ReadFloat();
        cFormation.widthRate = cDecode.ReadFloat();
        cFormation.iAtkSimpleStrategyOption = cDecode.ReadByte();
        cFormation.iDefSimpleStrategyOption = cDecode.ReadByte();

        for (int i = 0; i < 40; ++i)
            cFormation.iDetailStrategyOption[i] = cDecode.ReadByte();

        for (int i = 0; i < 11; ++i)
            for (int j = 0; j < 40; ++j)
                cFormation.iDetailStrategyOptionPersonal[i, j] = cDecode.ReadByte();

        for (int i = 0; i < 6; ++i)
            cFormation.iDetailTeamSetPieceOption[i] = cDecode.ReadByte();

        for (int i = 0; i < 11; ++i)
            for (int j = 0; j < 6; ++j)
                cFormation.iDetailPersonalSetPieceOption[i, j] = cDecode.ReadByte();

        for (int i = 0; i < 23; ++i)
            cFormation.iKeyPlayerUniqueIndex[i] = cDecode.ReadUint64();

        cFormation.stAutoChange.iIsAllOptionEnable = cDecode.ReadInt();

        for (int i = 0; i < 6; ++i)
        {
            cFormation.stAutoChange.astAutoChangeSet[i] = new vsmMatchFormation.PLAYER_AUTO_CHANGE_SET();
            cFormation.stAutoChange.astAutoChangeSet[i].iChangeSetEnabled = cDecode.ReadInt();

            for (int j = 0; j < 6; ++j)
                cFormation.stAutoChange.astAutoChangeSet[i].iChangeOption[j] = cDecode.ReadInt();
        }

        return cDecode.IsValid();
    }
    /// <summary> 팀 포메이션을 CIn의 앞쪽 데이터부터 읽어서 FmtFormation 에 채워준다. </summary>
    public static int FillTeamInfo(ref vsmMatchFormation.FmtFormation cFormation, ref CIn cDecode)
    {
        // This first int is the return value; apart from the formation, every other field is read
        // only to advance the cursor, so their order must stay matched to the sender.
        int line = cDecode.ReadInt();//line //uid fk 리저브

        cDecode.ReadInt();//reserve
        FillFormationInfo(ref cFormation, ref cDecode);
        cDecode.ReadByte();//aaakReserved[i]
        int iOrderFormationTactics = cDecode.ReadInt();
        cDecode.ReadFloat();//dribble
        cDecode.ReadFloat();//battle
        cDecode.ReadFloat();//tackle
        cDecode.ReadInt();//assist
        cDecode.ReadInt();//boostupNum
        cDecode.ReadInt();//boostupRate
        cDecode.ReadInt();//mixTacticType
        cDecode.ReadInt();//maxInstantTransOp
        cDecode.ReadInt();//useInstantTransOp
        cDecode.ReadInt();//setiMaxSimpleOK
        cDecode.ReadInt();//setiMaxDetailOK
        cDecode.ReadInt();//onSetTacticsCount
        cDecode.ReadInt();//remainSetTacticsSec
        cDecode.ReadInt();//remainReserveSec

        return line;
    }
    /// <summary>
    /// Fills one player from the cursor; fields not kept are still read in place. Returns the
    /// reader's validity after the last read.
    /// </summary>
    public static bool FillPlayerInfo(ref STPlayer cPlayer, ref CIn cDecode)
    {
        cPlayer.ui64PlayerID    = cDecode.ReadUint64();
        cDecode.ReadByte(); //iHasSkillStat
        // One position byte is applied to every line-up from FIRST up to int value 2.
        int bt                  = cDecode.ReadByte();
        for (E_LINEUP e = E_LINEUP.FIRST; (int)e < 3; e++) //위치
            cPlayer.SetTeamFormation(e, bt);
        
        // The length-prefixed name is read to advance the cursor; at the end it is replaced by a
        // name looked up from the license number.
        int strPlayerLen        = cDecode.ReadInt();
        cPlayer.strPlayerName   = cDecode.ReadString(strPlayerLen);

        for (int i = 0; i < 6; i++)
            cDecode.ReadInt(); //Tactics (epu포지션 사이드포지션 기기타입 이펙트 )
        
        cDecode.ReadInt();  //attach skillID          

        cPlayer.iResID          = cDecode.ReadInt();
        cPlayer.iCostLevel      = cDecode.ReadInt();
        cPlayer.eBestPosAbType  = (E_PLAYER_POS_AB)cDecode.ReadByte();

        // Base ability bytes, adjusted later by the reserve-gated blocks in ResponseMatchInfo.
        for (int i = 0; i < 24; ++i)
            cPlayer.aiAbValues[i] = cDecode.ReadByte();

        cPlayer.iHealth         = cDecode.ReadByte();
        cDecode.ReadByte();
        cPlayer.iDailyCondition = (ushort)cDecode.ReadInt();

        for (int i = 0; i < 16; ++i)
            cPlayer.afPosAbValues[i] = cDecode.ReadByte();

        cDecode.ReadInt(); //sPlayerCardLvl

        cPlayer.ePlayerNationID     = (E_NATION)cDecode.ReadInt();
        cPlayer.byPlayingClubID     = (byte)cDecode.ReadInt();
        cPlayer.iPlayerGrade        = cDecode.ReadInt();
        cPlayer.iMaxCostLevel       = cDecode.ReadInt();
        cPlayer.iLicenseNumber      = cDecode.ReadInt();
        cPlayer.iAge                = cDecode.ReadByte();
        cPlayer.iHeight             = cDecode.ReadInt();
        cPlayer.strPlayerName       = AMiscGame.GetPlayerName(cPlayer.iLicenseNumber);
        return cDecode.IsValid();
    }
    void SetBarGraphData(List<STPlayer> listLeft, List<STPlayer> listRight = null)
    {
        // All six arrays are created on the first call and reused after. Every category is indexed
        // directly, so a dictionary missing one throws. With no right list, the right arrays keep
        // earlier values.
        if (null == _aiGraphDataL) {
            _aiGraphDataL = new int[6];
            _aiGraphDataR = new int[6];
            _aiBarDataL     = new int[6];
            _aiBarDataR     = new int[6];
            _aiBarDataLPlus = new int[6];
            _aiBarDataRPlus = new int[6];
        }

        Dictionary<E_PLAYER_AB_TYPE_CATEGORY, float> dicGraphL = AMiscGame.GetGraph(listLeft);
        Dictionary<E_PLAYER_AB_TYPE_CATEGORY, float> dicPlusL = AMiscGame.GetGraphPlus(listLeft);
        // Bar order OFF, TEC, PHY, MEN, DEF, GK matches GetPosAB; each float is truncated, so 12.9
        // becomes 12.
        _aiBarDataL[0] = (int)dicGraphL[E_PLAYER_AB_TYPE_CATEGORY.OFF];
        _aiBarDataL[1] = (int)dicGraphL[E_PLAYER_AB_TYPE_CATEGORY.TEC];
        _aiBarDataL[2] = (int)dicGraphL[E_PLAYER_AB_TYPE_CATEGORY.PHY];
        _aiBarDataL[3] = (int)dicGraphL[E_PLAYER_AB_TYPE_CATEGORY.MEN];
        _aiBarDataL[4] = (int)dicGraphL[E_PLAYER_AB_TYPE_CATEGORY.DEF];
        _aiBarDataL[5] = (int)dicGraphL[E_PLAYER_AB_TYPE_CATEGORY.GK];

        _aiBarDataLPlus[0] = (int)dicPlusL[E_PLAYER_AB_TYPE_CATEGORY.OFF];
        _aiBarDataLPlus[1] = (int)dicPlusL[E_PLAYER_AB_TYPE_CATEGORY.TEC];
        _aiBarDataLPlus[2] = (int)dicPlusL[E_PLAYER_AB_TYPE_CATEGORY.PHY];
        _aiBarDataLPlus[3] = (int)dicPlusL[E_PLAYER_AB_TYPE_CATEGORY.MEN];
        _aiBarDataLPlus[4] = (int)dicPlusL[E_PLAYER_AB_TYPE_CATEGORY.DEF];
        _aiBarDataLPlus[5] = (int)dicPlusL[E_PLAYER_AB_TYPE_CATEGORY.GK];

        _aiGraphDataL[0] = (int)dicGraphL[E_PLAYER_AB_TYPE_CATEGORY.OFF] + (int)dicPlusL[E_PLAYER_AB_TYPE_CATEGORY.OFF];
        _aiGraphDataL[1] = (int)dicGraphL[E_PLAYER_AB_TYPE_CATEGORY.TEC] + (int)dicPlusL[E_PLAYER_AB_TYPE_CATEGORY.TEC];
        // Graph slots follow the graph label order (GK, DEF, MEN, PHY for slots 2 to 5), so they
        // differ from the bar order.
        _aiGraphDataL[2] = (int)dicGraphL[E_PLAYER_AB_TYPE_CATEGORY.GK] + (int)dicPlusL[E_PLAYER_AB_TYPE_CATEGORY.GK];
        _aiGraphDataL[3] = (int)dicGraphL[E_PLAYER_AB_TYPE_CATEGORY.DEF] + (int)dicPlusL[E_PLAYER_AB_TYPE_CATEGORY.DEF];
        _aiGraphDataL[4] = (int)dicGraphL[E_PLAYER_AB_TYPE_CATEGORY.MEN] + (int)dicPlusL[E_PLAYER_AB_TYPE_CATEGORY.MEN];
        _aiGraphDataL[5] = (int)dicGraphL[E_PLAYER_AB_TYPE_CATEGORY.PHY] + (int)dicPlusL[E_PLAYER_AB_TYPE_CATEGORY.PHY];

        // The right side uses the same bar and graph orders as the left.
        if (null != listRight) {
            Dictionary<E_PLAYER_AB_TYPE_CATEGORY, float> dicGraphR = AMiscGame.GetGraph(listRight);
            Dictionary<E_PLAYER_AB_TYPE_CATEGORY, float> dicPlusR = AMiscGame.GetGraphPlus(listRight);

            _aiBarDataR[0] = (int)dicGraphR[E_PLAYER_AB_TYPE_CATEGORY.OFF];
            _aiBarDataR[1] = (int)dicGraphR[E_PLAYER_AB_TYPE_CATEGORY.TEC];
            _aiBarDataR[2] = (int)dicGraphR[E_PLAYER_AB_TYPE_CATEGORY.PHY];
            _aiBarDataR[3] = (int)dicGraphR[E_PLAYER_AB_TYPE_CATEGORY.MEN];
            _aiBarDataR[4] = (int)dicGraphR[E_PLAYER_AB_TYPE_CATEGORY.DEF];
            _aiBarDataR[5] = (int)dicGraphR[E_PLAYER_AB_TYPE_CATEGORY.GK];

            _aiBarDataRPlus[0] = (int)dicPlusR[E_PLAYER_AB_TYPE_CATEGORY.OFF];
            _aiBarDataRPlus[1] = (int)dicPlusR[E_PLAYER_AB_TYPE_CATEGORY.TEC];
            _aiBarDataRPlus[2] = (int)dicPlusR[E_PLAYER_AB_TYPE_CATEGORY.PHY];
            _aiBarDataRPlus[3] = (int)dicPlusR[E_PLAYER_AB_TYPE_CATEGORY.MEN];
            _aiBarDataRPlus[4] = (int)dicPlusR[E_PLAYER_AB_TYPE_CATEGORY.DEF];
            _aiBarDataRPlus[5] = (int)dicPlusR[E_PLAYER_AB_TYPE_CATEGORY.GK];

            _aiGraphDataR[0] = (int)dicGraphR[E_PLAYER_AB_TYPE_CATEGORY.OFF] + (int)dicPlusR[E_PLAYER_AB_TYPE_CATEGORY.OFF];
            _aiGraphDataR[1] = (int)dicGraphR[E_PLAYER_AB_TYPE_CATEGORY.TEC] + (int)dicPlusR[E_PLAYER_AB_TYPE_CATEGORY.TEC];
            _aiGraphDataR[2] = (int)dicGraphR[E_PLAYER_AB_TYPE_CATEGORY.GK]  + (int)dicPlusR[E_PLAYER_AB_TYPE_CATEGORY.GK];
            _aiGraphDataR[3] = (int)dicGraphR[E_PLAYER_AB_TYPE_CATEGORY.DEF] + (int)dicPlusR[E_PLAYER_AB_TYPE_CATEGORY.DEF];
            _aiGraphDataR[4] = (int)dicGraphR[E_PLAYER_AB_TYPE_CATEGORY.MEN] + (int)dicPlusR[E_PLAYER_AB_TYPE_CATEGORY.MEN];
            _aiGraphDataR[5] = (int)dicGraphR[E_PLAYER_AB_TYPE_CATEGORY.PHY] + (int)dicPlusR[E_PLAYER_AB_TYPE_CATEGORY.PHY];
        }
    }

    /// <summary>
    /// Stores ids, game type and real start time, takes as opponent whichever team id is not ours,
    /// updates the top bar, asks the cache service for match info and shows the progress indicator.
    /// </summary>
    public void ResponseMatchStart(int nTeamId1, int nTeamId2, int nGamesId, int nScheduleId, Defines.E_GAMESTYPE eGamesType, int nTime)
    {
        SMatch._stMatchInfo.iGameID = nGamesId;
        SMatch._stMatchInfo.iScheduleID = nScheduleId;
        SMatch._stMatchInfo.eGamesType = eGamesType;
        SMatch._stMatchInfo.timeReal = new T3Time(nTime);

        if (SharedData.stTeamInfo.iTeamID == nTeamId1)
            SMatch._stMatchInfo.iTeamID = nTeamId2;
        else
            SMatch._stMatchInfo.iTeamID = nTeamId1;
        _top.Set(SMatch._stMatchInfo);
        BaseScene._loginNet._kProxyCache.RequestMatchInfo2(E_SERVICE.CACHE, SMatch._stMatchInfo.iGameID, SMatch._stMatchInfo.iScheduleID, (int)SMatch._stMatchInfo.eGamesType);
        AMisc.Progress(true);
    }
}
