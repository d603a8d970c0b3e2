using System;
using System.Linq;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ScheduleResult : PopupScene
{
    public enum E_TWEEN_TYPE
    {
        SCHEDULE,
        MATCH,
    }

    public T3DynamicFont _dfontLeftTeamTopName;
    public T3DynamicFont _dfontLeftTeamTopScore;
    public exSprite _sprLeftTeamTopEmble;

    public static ScheduleResult _this;
    public static E_TWEEN_TYPE _eTweenType;
    private string _strParent;
    private int _nGamesId;
    private int _nScheduleId;
    private Defines.E_GAMESTYPE _eGameType;
    private int _nFund;
    private int _nDPoint;
    private int _nFundStart;
    private int _nDPointStart;
    private Defines.E_LINEUP _eLineUpLeft;
    private Defines.E_LINEUP _eLineUpRight;

    private GameObject _goWinText;
    private GameObject _goWinPaper;
    private GameObject _goLose;
    private GameObject _goP2L;
    private GameObject _goP2R;
    private bool _bLineUpLeft;

    public GameObject _goPK;
    public T3DynamicFont _fontPK1;
    public T3DynamicFont _fontPK2;
    public List<T3DynamicFont> _listCenterFont;
    public T3DynamicFont _dfontReplayFont;
    public T3DynamicFont _dfontLeftLineupFont;
    public T3DynamicFont _dfontRightLineupFont;

    private bool _bReward;
    private GameObject _goReplay;
	
	public Defines.STLeagueMatch _stLeagueMatch;

    public GameObject _goResult;
    

    public List<Defines.STLeagueMatch.STLeagueMatchGoal> _listLeftGoalPlayer;
    public List<Defines.STLeagueMatch.STLeagueMatchGoal> _listRightGoalPlayer;

    private Defines.E_MATCH_RESULT _eMatchResult;

    private List<Defines.STLeagueMatch.STMatchPlayer> _listMyPlayer;
    private Defines.STLeagueMatch.STLeagueMatchResult _stMyResult;

    public static void DeDestroy()
    {
        _this = null;
        goPrefab = null;
    }

    private static GameObject goPrefab = null;
    public static ScheduleResult InstantiatePrefab(GameObject goParent, E_TWEEN_TYPE eTweenType, params object[] aParams)
    {
        if (_this != null)
        {
            return null;
        }
        if (goPrefab == null)
        {
            goPrefab = (GameObject)Resources.Load("Prefab/Schedule/ScheduleResult");
        }

        ScheduleResult script = (ScheduleResult)SMainMenu._this.AddSubScene(goParent, goPrefab, aParams);
        script.SetPreStartParams(aParams);
        _eTweenType = eTweenType;
        return script;
    }

    public override void TweenIn(GameObject goParent)
    {
        switch (_eTweenType)
        {
            case E_TWEEN_TYPE.SCHEDULE:
                {
                    base.TweenIn(goParent);
                }
                break;

            case E_TWEEN_TYPE.MATCH:
                {
                    SMainMenu._this.ClearLastSubScene();

                    GameObject goLeftClipTop = GameObject.Find("LeftTeam/ClipTop");
                    GameObject goLeftClipBottom = GameObject.Find("LeftTeam/ClipBottom");
                    GameObject goRightClipTop = GameObject.Find("RightTeam/ClipTop");
                    GameObject goRightClipBottom = GameObject.Find("RightTeam/ClipBottom");
                    GameObject goClipPanel = GameObject.Find("Panel/ClipPanel");

                    goClipPanel.SetActive(false);

                    goLeftClipTop.SetActive(false);
                    goLeftClipBottom.SetActive(false);
                    goRightClipTop.SetActive(false);
                    goRightClipBottom.SetActive(false);

                    GameObject goBBar = GameObject.Find("MPGame/BBar");
                    if (null != goBBar)
                    {
                        goBBar.SetActive(false);
                    }

                    _goResult.transform.localPosition = new Vector3(1200, _goResult.transform.localPosition.y, _goResult.transform.localPosition.z);
                    iTween.MoveTo(_goResult, iTween.Hash(
                        "x", 0, "islocal", true, "easeType", iTween.EaseType.easeInQuart, "time", 0.6f, "delay", TWEEN_DELAY,
                        "oncompletetarget", gameObject, "oncomplete", "OnTweenInComplete", "oncompleteparams", true));
                }
                break;
        }

        gameObject.transform.localScale = Vector3.one;
    }

    public override void OnTweenInComplete(bool bChild)
    {
        base.OnTweenInComplete(bChild);
        AMisc.Progress(false, true);
        if (_bReward)
        {
            RequestMatchReward();
        }
    }

    public override void TweenOut(GameObject goParent, bool bDestroy = true)
    {
        switch (_eTweenType)
        {
            case E_TWEEN_TYPE.SCHEDULE:
                {
                    int iSceneMoveX = 0;
                    if (null != STour._this || null != SRank._this || null != SDailyRank._this)
                    {
                        iSceneMoveX = SCENE_MOVE_POS_X;
                    }
                    iTween.MoveTo(goParent, iTween.Hash(
                        "x", iSceneMoveX, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "time", 0.6f, "delay", TWEEN_DELAY,
                        "oncompletetarget", gameObject, "oncomplete", "OnTweenOutComplete", "oncompleteparams", bDestroy));
                }
                break;

            case E_TWEEN_TYPE.MATCH:
                {
                    iTween.MoveTo(gameObject, iTween.Hash(
                        "x", -1200, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "time", 0.6f, "delay", TWEEN_DELAY,
                        "oncompletetarget", gameObject, "oncomplete", "OnTweenOutComplete", "oncompleteparams", bDestroy));
                }
                break;
        }
    }

    public override void OnPreDestroy(GameObject goParent)
    {
        _bLockTouch = true;
        base.OnPreDestroy(goParent);
    }

    public override void OnDestroy()
    {
        _this = null;
        base.OnDestroy();
    }

    public override void Awake()
    {
        base.Awake();
        _this = this;
        for (int i = 0; i < _listCenterFont.Count; i++)
        {
            AMiscGame.SetGameText(_listCenterFont[i], 562 + i);
        }
        AMiscGame.SetGameText(_dfontReplayFont, 570);
        AMiscGame.SetGameText(_dfontLeftLineupFont, 569);
        AMiscGame.SetGameText(_dfontRightLineupFont, 569);
    }

    protected override void PreStart(object[] aoParam)
    {
        base.PreStart(aoParam);
        InitReward();
        SetScheduleResult((Defines.STLeagueMatch)aoParam[0],
            (Defines.E_HOMEAWAY)(byte)aoParam[1],
            (Defines.E_GAMESTYPE)(int)aoParam[2],
            (string)aoParam[3],
            (bool)aoParam[4],
            (bool)aoParam[5],
            (int)aoParam[6],
            (int)aoParam[7],
            (Defines.E_LINEUP)(byte)aoParam[8],
            (Defines.E_LINEUP)(byte)aoParam[9]);

        TweenIn(transform.parent.gameObject);
    }

    private void InitReward()
    {
        if (null == _goReplay)
        {
            _goReplay = GameObject.Find("Result/Center/btnReplay");
        }
    }

    public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
    {
        if (_bLockTouch)
        {
            return;
        }
        switch (button.iTag)
        {
            case 4103:
                GameObject.Find("SSchedule").GetComponent<SSchedule>().Replay();
                break;

            case 4201:
                _bLineUpLeft = true;
                if (_strParent.CompareTo("SSchedule") == 0)
                {
                    SetLineUP(_stLeagueMatch);
                }
                else if (_strParent.CompareTo("SMatch") == 0)
                {
                    if (null != SMatch._this)
                        SMatch._this.LeftLineUp();
                }
                break;
            case 4202:
                _bLineUpLeft = false;
                if (_strParent.CompareTo("SSchedule") == 0)
                {
                    SetLineUP(_stLeagueMatch);
                }
                else if (_strParent.CompareTo("SMatch") == 0)
                {
                    if (null != SMatch._this)
                        SMatch._this.RightLineUp();
                }
                break;
        }
    }

    public bool ScheduleResultBack()
    {
        if (_strParent.CompareTo("SSchedule") == 0)
        {
            SMainMenu._this.BackScene();
        }
        else
        {
            SRoot._this.SetBG("bg_home");
            SMainMenu._this.ChangeScene("SSchedule", false, false, null);
        }

        GameObject.DestroyImmediate(_goWinText);
        GameObject.DestroyImmediate(_goWinPaper);
        GameObject.DestroyImmediate(_goLose);
        return true;
    }

    public void SetLineUP(Defines.STLeagueMatch stMatch)
    {
        List<Defines.STLeagueMatch.STMatchPlayer> stPlayerInfo = null;
        if (_strParent.CompareTo("SSchedule") == 0)
        {

            Defines.STLeagueMatch.STLeagueMatchResult matchResult;
            if (_bLineUpLeft)
            {
                matchResult = stMatch.stTeam1;
                stPlayerInfo = _stLeagueMatch.listMatchPlayer1;
            }
            else
            {
                matchResult = stMatch.stTeam2;
                stPlayerInfo = _stLeagueMatch.listMatchPlayer2;
            }

            if (matchResult.iTeamID != SharedData.stTeamInfo.iTeamID)
            {
                SharedData.stVersusRecordInfo.OtherTeamName = matchResult.strTeamName;
                SharedData.stVersusRecordInfo.OtherTeamID = matchResult.iTeamID;
            }

            if (_bLineUpLeft)
            {
                MP2L.InstantiatePrefab(gameObject, _eGameType, Defines.E_RESULT.RESULT, 
                    matchResult.strTeamName, 
                    string.Format("emb{0}", matchResult.iEmblem), 
                    matchResult.stFmtFormation, 
                    stPlayerInfo, 
                    false, 
                    Defines.E_MP_RES.MATCH_INFO,
                    _eLineUpLeft);
            }
            else
            {
                MP2R.InstantiatePrefab(gameObject, _eGameType, Defines.E_RESULT.RESULT, 
                    matchResult.strTeamName, 
                    string.Format("emb{0}", matchResult.iEmblem), 
                    matchResult.stFmtFormation, 
                    stPlayerInfo, 
                    false, 
                    Defines.E_MP_RES.MATCH_INFO,
                    _eLineUpRight);
            }
		}
		else if (_strParent.CompareTo("SMatch") == 0)
		{
            stPlayerInfo = new List<Defines.STLeagueMatch.STMatchPlayer>();
            if (_bLineUpLeft)
            {
                for (int i = 0; i < SMatch._this._aPlayerL.Length; i++)
                {
                    Defines.STLeagueMatch.STMatchPlayer stMatchPlayer = new Defines.STLeagueMatch.STMatchPlayer();
                    stPlayerInfo.Add(stMatchPlayer);
                    stMatchPlayer.stPlayer = (SMatch._this._aPlayerL[i]);
                }

                if (_stLeagueMatch.stTeam1.iTeamID != SharedData.stTeamInfo.iTeamID)
                {
                    SharedData.stVersusRecordInfo.OtherTeamName = _stLeagueMatch.stTeam1.strTeamName;
                    SharedData.stVersusRecordInfo.OtherTeamID = _stLeagueMatch.stTeam1.iTeamID;
                }

                MP2L.InstantiatePrefab(gameObject, SMatch._stMatchInfo.eGamesType, Defines.E_RESULT.READY,
                    _stLeagueMatch.stTeam1.strTeamName,
                    string.Format("emb{0}", _stLeagueMatch.stTeam1.iEmblem),
                    SMatch._this._stFmtL, stPlayerInfo, false,
                    Defines.E_MP_RES.MATCH_INFO,
                    _eLineUpLeft);
            }
            else
            {
                for (int i = 0; i < SMatch._this._aPlayerR.Length; i++)
                {
                    Defines.STLeagueMatch.STMatchPlayer stMatchPlayer = new Defines.STLeagueMatch.STMatchPlayer();
                    stPlayerInfo.Add(stMatchPlayer);
                    stMatchPlayer.stPlayer = (SMatch._this._aPlayerR[i]);
                }

                if (_stLeagueMatch.stTeam2.iTeamID != SharedData.stTeamInfo.iTeamID)
                {
                    SharedData.stVersusRecordInfo.OtherTeamName = _stLeagueMatch.stTeam2.strTeamName;
                    SharedData.stVersusRecordInfo.OtherTeamID = _stLeagueMatch.stTeam2.iTeamID;
                }

                MP2R.InstantiatePrefab(gameObject, SMatch._stMatchInfo.eGamesType, Defines.E_RESULT.READY,
                    _stLeagueMatch.stTeam2.strTeamName,
                    string.Format("emb{0}", _stLeagueMatch.stTeam2.iEmblem),
                    SMatch._this._stFmtR, stPlayerInfo, false,
                    Defines.E_MP_RES.MATCH_INFO,
                    _eLineUpRight);
            }
		}
    }

    private void RequestMatchReward()
    {
        if (_strParent.CompareTo("SSchedule") == 0)
        {
            SSchedule._this.RequestMatchReward(_nGamesId, _nScheduleId, (int)_eGameType);
        }
        else if (_strParent.CompareTo("SMatch") == 0)
        {
            if (null != SMatch._this)
                SMatch._this.Request((byte)SMatch.E_REQUEST.MATCH_REWARD);
        }
    }

    public void ResponseMatchReward(int nGamesId, int nScheduleId, byte byRet, int nFund, int nDPoint, int nTotalFund, int nTotalDPoint,
        List<Defines.STItems> listItems, int nFundBuff, int nDPointBuff)
    {
        SharedData.stTeamInfo.iFPoint = nTotalFund;
        SharedData.stTeamInfo.iDPoint = nTotalDPoint;

        ScheduleResultBonus.InstantiatePrefab(gameObject, nFund, nDPoint, nTotalFund, nTotalDPoint, listItems, nFundBuff, nDPointBuff, _eMatchResult);

        SMainMenu._this._scrStatusBar.Up();

        InitReward();
        if (0 < listItems.Count)
        {
#if UNITY_IPHONE || UNITY_ANDROID
            BaseScene._loginNet._kProxyMessage.RequestLetterBoxCount(Defines.E_SERVICE.MESSAGE);
#else
            InitNoti initNoti = GameObject.Find("--GameMISC--").GetComponent<InitNoti>();
            initNoti.GetMailCount();
#endif
        }
        AMisc.Progress(false, true);
    }

    public void SetScheduleResult(Defines.STLeagueMatch stLeagueMatch, Defines.E_HOMEAWAY eHomeAway, Defines.E_GAMESTYPE eGamesType,
        string strParent,
     bool bRewardButton, bool bReplayButton, int nGamesId, int nScheduleId, Defines.E_LINEUP eLineUpLeft, Defines.E_LINEUP eLineUpRight)
    {
		_stLeagueMatch = stLeagueMatch;
		
        _eGameType = eGamesType;
        _strParent = strParent;
        _nGamesId = nGamesId;
        _nScheduleId = nScheduleId;
        _eLineUpLeft = eLineUpLeft;
        _eLineUpRight = eLineUpRight;

        Defines.STLeagueMatch.STLeagueMatchResult stResult1 = stLeagueMatch.stTeam1;
        Defines.STLeagueMatch.STLeagueMatchResult stResult2 = stLeagueMatch.stTeam2;

        try
        {
            string strParentName;
            int nPossession = 0;
            if (0 < stResult1.sPOSS + stResult2.sPOSS)
            {
                nPossession = (int)(stResult1.sPOSS * 100f / (stResult1.sPOSS + stResult2.sPOSS));
            }
            
            strParentName = "Result/Center/LeftScore";
            AMisc.SetTextDynamic(string.Format("{0}/fontShots", strParentName), stResult1.bySHOOT.ToString());
            AMisc.SetTextDynamic(string.Format("{0}/fontOnTarget", strParentName), stResult1.bySHOOTOT.ToString());
            AMisc.SetTextDynamic(string.Format("{0}/fontPossession", strParentName), string.Format("{0}%", nPossession));
            AMisc.SetTextDynamic(string.Format("{0}/fontFree", strParentName), stResult1.byFREEKICK.ToString());
            AMisc.SetTextDynamic(string.Format("{0}/fontFouls", strParentName), stResult1.byFOUL.ToString());
            AMisc.SetTextDynamic(_dfontLeftTeamTopName, stResult1.strTeamName);
            AMisc.SetTextDynamic(_dfontLeftTeamTopScore, stResult1.byGOAL.ToString());
            AMisc.SetImageByWeb(_sprLeftTeamTopEmble.gameObject, string.Format("emb{0}", stResult1.iEmblem), "emblem");

            strParentName = "Result/Center/RightScore";
            AMisc.SetTextDynamic(string.Format("{0}/fontShots", strParentName), stResult2.bySHOOT.ToString());
            AMisc.SetTextDynamic(string.Format("{0}/fontOnTarget", strParentName), stResult2.bySHOOTOT.ToString());
            AMisc.SetTextDynamic(string.Format("{0}/fontPossession", strParentName), string.Format("{0}%", 100-nPossession));
            AMisc.SetTextDynamic(string.Format("{0}/fontFree", strParentName), stResult2.byFREEKICK.ToString());
            AMisc.SetTextDynamic(string.Format("{0}/fontFouls", strParentName), stResult2.byFOUL.ToString());

            strParentName = "Result/RightTeam/Top";
            AMisc.SetTextDynamic(string.Format("{0}/fontName", strParentName), stResult2.strTeamName);
            AMisc.SetTextDynamic(string.Format("{0}/fontScore", strParentName), stResult2.byGOAL.ToString());
            AMisc.SetImageByWeb(GameObject.Find(string.Format("{0}/Emblem", strParentName)),
                string.Format("emb{0}", stResult2.iEmblem), "emblem");
        }
        catch
        {
        }

        if (0 < (stResult1.iGoalPK + stResult2.iGoalPK))
        {
            _goPK.SetActive(true);
            AMisc.SetTextDynamic(_fontPK1, stResult1.iGoalPK.ToString());
            AMisc.SetTextDynamic(_fontPK2, stResult2.iGoalPK.ToString());
        }
        else
        {
            _goPK.SetActive(false);
        }

        foreach (Defines.STLeagueMatch.STMatchPlayer stMatchPlayer in stLeagueMatch.listMatchPlayer1)
        {
            if (stMatchPlayer.bMom)
            {
                Mom.InstantiatePrefab(_goResult, true, stMatchPlayer.stPlayer);
                break;
            }
        }

        foreach (Defines.STLeagueMatch.STMatchPlayer stMatchPlayer in stLeagueMatch.listMatchPlayer2)
        {
            if (stMatchPlayer.bMom)
            {
                Mom.InstantiatePrefab(_goResult, false, stMatchPlayer.stPlayer);
                break;
            }
        }

        if (eHomeAway == Defines.E_HOMEAWAY.HOME)
        {
            if (stResult1.byGOAL > stResult2.byGOAL)
            {
                _goWinText = EffectPlay("Effect/prefab/2D/YouWinText");
                _goWinPaper = EffectPlay("Effect/prefab/2D/YouWinColorPaper");
                _goWinText.transform.localPosition = new Vector3(0, 110, -11);
                _goWinPaper.transform.localPosition = new Vector3(0, 266, -12);
                _eMatchResult = Defines.E_MATCH_RESULT.WIN;
            }
            else if (stResult1.byGOAL == stResult2.byGOAL)
            {
                _goLose = EffectPlay("Effect/prefab/2D/YouDraw");
                _goLose.transform.localPosition = new Vector3(0, 110, -11);
                _eMatchResult = Defines.E_MATCH_RESULT.DRAW;
            }
            else
            {
                _goLose = EffectPlay("Effect/prefab/2D/YouLose");
                _goLose.transform.localPosition = new Vector3(0, 110, -11);
                _eMatchResult = Defines.E_MATCH_RESULT.LOSE;
            }
        }
        else
        {
            if (stResult1.byGOAL < stResult2.byGOAL)
            {
                _goWinText = EffectPlay("Effect/prefab/2D/YouWinText");
                _goWinPaper = EffectPlay("Effect/prefab/2D/YouWinColorPaper");
                _goWinText.transform.localPosition = new Vector3(0, 110, -11);
                _goWinPaper.transform.localPosition = new Vector3(0, 266, -12);
                _eMatchResult = Defines.E_MATCH_RESULT.WIN;
            }
            else if (stResult1.byGOAL == stResult2.byGOAL)
            {
                _goLose = EffectPlay("Effect/prefab/2D/YouDraw");
                _goLose.transform.localPosition = new Vector3(0, 110, -11);
                _eMatchResult = Defines.E_MATCH_RESULT.DRAW;
            }
            else
            {
                _goLose = EffectPlay("Effect/prefab/2D/YouLose");
                _goLose.transform.localPosition = new Vector3(0, 110, -11);
                _eMatchResult = Defines.E_MATCH_RESULT.LOSE;
            }
        }

        _listLeftGoalPlayer = stLeagueMatch.listGoal.Where(row => row.iTEAMID == stResult1.iTeamID).ToList();

        List<STGoalPlayer> listLeftGoal = new List<STGoalPlayer>();
        for (int i = 0; i < _listLeftGoalPlayer.Count; i++)
        {
            listLeftGoal.Add(new STGoalPlayer(string.Format("{0:00}:{1:00}'", _listLeftGoalPlayer[i].byTIMEMIN, _listLeftGoalPlayer[i].byTIMESEC), _listLeftGoalPlayer[i].strGoal, _listLeftGoalPlayer[i].strAssist));
        }


        if (0 <= listLeftGoal.Count)
        {
            T3ListViewShuttleVertical t3ListView = GameObject.Find("LeftTeam/GoalPlayer/List").GetComponent<T3ListViewShuttleVertical>();
            EfficientAdapter pAdapter = new EfficientAdapter();
            t3ListView.SetAdapter(pAdapter);
            pAdapter.SetName("Left");
            pAdapter.SetData(listLeftGoal);
            pAdapter.notifyDataSetChanged();
        }

        _listRightGoalPlayer = stLeagueMatch.listGoal.Where(row => row.iTEAMID == stResult2.iTeamID).ToList();

        List<STGoalPlayer> listRightGoal = new List<STGoalPlayer>();
        for (int i = 0; i < _listRightGoalPlayer.Count; i++)
        {
            listRightGoal.Add(new STGoalPlayer(string.Format("{0:00}:{1:00}'", _listRightGoalPlayer[i].byTIMEMIN, _listRightGoalPlayer[i].byTIMESEC), _listRightGoalPlayer[i].strGoal, _listRightGoalPlayer[i].strAssist));
        }


        if (0 <= listRightGoal.Count)
        {
            T3ListViewShuttleVertical t3ListView = GameObject.Find("RightTeam/GoalPlayer/List").GetComponent<T3ListViewShuttleVertical>();
            EfficientAdapter pAdapter = new EfficientAdapter();
            t3ListView.SetAdapter(pAdapter);
            pAdapter.SetName("Right");
            pAdapter.SetData(listRightGoal);
            pAdapter.notifyDataSetChanged();
        }


        AMisc.SetVisible("LeftTeam/HomeAway", true);
        AMisc.SetVisible("RightTeam/HomeAway", false);

        switch ( SMatch._stMatchInfo.eGamesType )
        {
            case Defines.E_GAMESTYPE.AMALG :
                AMisc.SetTextDynamic("Center/MatchBar/font", string.Format("{0}{1}-{2}R", AMiscGame.GetLeagueName(SMatch._stMatchInfo.eGamesType), SMatch._stMatchInfo.iGamesLevel, SMatch._stMatchInfo.iRound));
                break;
            case Defines.E_GAMESTYPE.PROLG :
                AMisc.SetTextDynamic("Center/MatchBar/font", string.Format("{0}{1}-{2}R", AMiscGame.GetLeagueName(SMatch._stMatchInfo.eGamesType), SMatch._stMatchInfo.iGamesLevel, SMatch._stMatchInfo.iRound));
                break;
            case Defines.E_GAMESTYPE.FRIENDLYRANKING:
                AMisc.SetTextDynamic("Center/MatchBar/font", string.Format("{0}", AMiscGame.GetLeagueName(SMatch._stMatchInfo.eGamesType)));
                break;
            default :
                AMisc.SetTextDynamic("Center/MatchBar/font", string.Format("{0}", AMiscGame.GetLeagueName(SMatch._stMatchInfo.eGamesType)));
                break;
        }


        int nFund = 0;
        if (stLeagueMatch.stTeam1.strTeamName.CompareTo(SharedData.stTeamInfo.strTeamName) == 0)
        {
            nFund = stLeagueMatch.iReward1;
        }
        else if (stLeagueMatch.stTeam2.strTeamName.CompareTo(SharedData.stTeamInfo.strTeamName) == 0)
        {
            nFund = stLeagueMatch.iReward2;
        }

        InitReward();
        _bReward = false;
        if (nFund == 0)
        {
            if (bRewardButton)
            {
                _bReward = true;
            }
            _goReplay.SetActive(bReplayButton);
        }
        else
        {
            if (SMatch._stMatchInfo.eMatchType == Defines.E_MATCHTYPE.REPLAY)
            {
                _goReplay.SetActive(bReplayButton);
            }
        }
    }

    private GameObject EffectPlay(string strPath)
    {
        GameObject goEffectPrefab = (GameObject)Instantiate(Resources.Load(strPath));
        goEffectPrefab.name = goEffectPrefab.name.Replace("(Clone)", string.Empty);
        Vector3 vec3TempLocalPos = goEffectPrefab.transform.localPosition;
        SetParent(goEffectPrefab, _goResult, vec3TempLocalPos);
        StartCoroutine(EffectCoroutine(goEffectPrefab));
        return goEffectPrefab;
    }

    private IEnumerator EffectCoroutine(GameObject go)
    {
        yield return new WaitForSeconds(0.2f);
        AMisc.PlayAni(go);
    }

    public void ShowAdvice()
    {

    }

    void SelectAdvice()
    {
        if (_stLeagueMatch.stTeam1.strTeamName.CompareTo(SharedData.stTeamInfo.strTeamName) == 0)
        {
            _stMyResult = _stLeagueMatch.stTeam1;
            _listMyPlayer = _stLeagueMatch.listMatchPlayer1;
        }
        else
        {
            _stMyResult = _stLeagueMatch.stTeam2;
            _listMyPlayer = _stLeagueMatch.listMatchPlayer2;
        }

        int nAdvice = 0;
        Defines.STAdvice stAdvice = null;
        for (int i = 0; i < SharedData.listAdvice.Count; i++)
        {
            stAdvice = SharedData.listAdvice[i];
            switch (stAdvice._iIndex)
            {
                case 1:
                    nAdvice = IsUseTeamColor();
                    break;
                case 4:
                    nAdvice = IsReplacePlayerInLineUp();
                    break;
                case 5:
                    nAdvice = IsPlayerEmptyInDesignation();
                    break;
                case 6:
                    //건강
                    nAdvice = GetPlayerHealtyMinLimit(90);
                    break;
                case 7:
                    //선수 가치
                    nAdvice = GetPlayerCostMinLimit(3);
                    break;
                case 8:
                    //포지션적정
                    nAdvice = GetPlayerMinPosValue(80);
                    break;
                case 9:
                    //골결정력
                    nAdvice = GetShotAndGoalGap(10);
                    break;
                case 10:
                    //슛시도
                    nAdvice = GetShotCountMin(1);
                    break;

                case 11:
                    //점유율
                    nAdvice = GetBollPossession(40);
                    break;

                case 12:
                    //실점
                    nAdvice = GetEnemyScore(5);
                    break;
            }
            if (0 < nAdvice)
            {
                break;
            }
        }
        if (0 < nAdvice && null != stAdvice)
        {
            string strTemp = null;
            if (_eGameType != Defines.E_GAMESTYPE.PROLG &&
                _eGameType != Defines.E_GAMESTYPE.ROOKIELG &&
                _eGameType != Defines.E_GAMESTYPE.AMALG)
            {
                strTemp = AMiscGame.GetGameText(214);
            }
            else
            {
                strTemp = AMiscGame.GetGameText(213);
            }
            string strText = string.Format(stAdvice.GetAdviceText(), strTemp);

            if (null != ScheduleResultAdvice._this)
            {
                GameObject.Destroy(ScheduleResultAdvice._this.gameObject);
            }
            ScheduleResultAdvice.InstantiatePrefab(gameObject, strText);
        }
    }

    /// <summary>
    /// 팀 컬러 사용 여부
    /// </summary>
    int IsUseTeamColor()
    {
        int nResult = 0;
        for (int i = 0; i < _listMyPlayer.Count; i++)
        {
            int v = 0;
            for (int j = 0; j < 24; j++)
            {
                v += _listMyPlayer[i].stPlayer.aiAbValuesEnchant[j];
            }
            if (v == 0)
            {
                nResult = 1;
                break;
            }
        }
        return nResult;
    }
    /// <summary>
    /// 라인업 중 곧 방출되는 선수가 있는지
    /// </summary>
    int IsReplacePlayerInLineUp()
    {
        int nResult = 0;
        for (int i = 0; i < _listMyPlayer.Count; i++)
        {
            if (_listMyPlayer[i].stPlayer.iLicenseNumber == 100001 ||
                _listMyPlayer[i].stPlayer.iLicenseNumber == 100002)
            {
                nResult = 1;
                break;
            }
        }
        return nResult;
    }
    /// <summary>
    /// 전술 구간 중 라인업 선수가 비어 있는 구간이 있는지
    /// </summary>
    int IsPlayerEmptyInDesignation()
    {
        int nResult = 0;
        for (int i = 0; i < 14; i++)
        {
            if (_stMyResult.stFmtFormation.iKeyPlayerUniqueIndex[i] == 255 ||
                (int)_stMyResult.stFmtFormation.iKeyPlayerUniqueIndex[i] == -1)
            {
                nResult = 1;
                break;
            }
        }
        return nResult;
    }
    /// <summary>
    /// 선수 건강도가 낮으면
    /// </summary>
    int GetPlayerHealtyMinLimit(int healty)
    {
        if (_eGameType != Defines.E_GAMESTYPE.PROLG &&
            _eGameType != Defines.E_GAMESTYPE.ROOKIELG &&
            _eGameType != Defines.E_GAMESTYPE.AMALG)
        {
            return 0;
        }

        int nResult = 0;
        for (int i = 0; i < _listMyPlayer.Count; i++)
        {
            if (_listMyPlayer[i].stPlayer.iHealth < healty)
            {
                nResult = 1;
                break;
            }
        }
        return nResult;
    }
    /// <summary>
    /// 선수 가치가 낮으면
    /// </summary>
    int GetPlayerCostMinLimit(int cost)
    {
        int nResult = 0;
        for (int i = 0; i < _listMyPlayer.Count; i++)
        {
            if (_listMyPlayer[i].stPlayer.iCostLevel <= cost)
            {
                nResult = 1;
                break;
            }
        }
        return nResult;
    }
    /// <summary>
    /// 선수 포지션 능력이 낮으면
    /// </summary>
    int GetPlayerMinPosValue(int value)
    {
        int nResult = 0;
        for (int i = 0; i < _listMyPlayer.Count; i++)
        {
            Defines.STPlayer p = _listMyPlayer[i].stPlayer;
            int locIdx = p.GetTeamFormationIdx(Defines.E_LINEUP.FIRST);
            if (_stMyResult.stFmtFormation.loc_normal.Length <= locIdx)
            {
                continue;
            }

            int formationLine = (int)_stMyResult.stFmtFormation.loc_normal[locIdx].line;
            int formationSeq = (int)_stMyResult.stFmtFormation.loc_normal[locIdx].seq;
            int formationIndex = formationLine * 5 + formationSeq;
            int aTempPosValue = _listMyPlayer[i].stPlayer.afPosAbValues[AMiscGame.ConvertPosIndexToPosition(formationIndex)];

            if (aTempPosValue < value)
            {
                nResult = 1;
                break;
            }
        }
        return nResult;
    }
    /// <summary>
    /// 유효슛 엄청 없다
    /// </summary>
    int GetShotAndGoalGap(int gap)
    {
        if (gap > _stMyResult.bySHOOT - _stMyResult.byGOAL)
        {
            return 0;
        }
        return 1;
    }   
    /// <summary>
    /// 슛 시도
    /// </summary>
    int GetShotCountMin(int count)
    {
        if (count > _stMyResult.bySHOOT)
        {
            return 1;
        }
        return 0;
    }
    /// <summary>
    /// 점유율이 낮음
    /// </summary>
    int GetBollPossession(int posse)
    {
        if (posse <= _stMyResult.sPOSS)
        {
            return 0;
        }
        return 1;
    }
    /// <summary>
    /// 상대팀 골
    /// </summary>
    int GetEnemyScore(int score)
    {
        if (score > _stMyResult.byCONC)
        {
            return 0;
        }
        return 1;
    }

    #region Custom Adapter Class
    public class STGoalPlayer
    {
        public string _strTime;
        public string _strGoal;
        public string _strAssist;

        public STGoalPlayer() { }
        public STGoalPlayer(string strTime, string strGoal, string strAssist)
        {
            _strTime = strTime;
            _strGoal = strGoal;
            _strAssist = strAssist;
        }
    }

    public class EfficientAdapter : T3BaseShuttleAdapter
    {
        private List<STGoalPlayer> _listData;
        private string _strName;

        public EfficientAdapter() { }

        public void SetName(string strName)
        {
            _strName = strName;
        }

        public void SetData(List<STGoalPlayer> listData)
        {
            _listData = listData;
        }

        public List<STGoalPlayer> GetData()
        {
            return _listData;
        }

        public override int getCount()
        {
            return _listData.Count;
        }

        public override int getShuttleCount()
        {
            return 8;
        }

        public override int getShuttleSeekJump()
        {
            return 1;
        }

        public override int getShuttleWidth()
        {
            return 90;
        }

        public override void Complete()
        {
        }

        public override GameObject getShuttleView(ref GameObject goProto, int iShuttleIdx)
        {
            if (null == goProto)
                goProto = (GameObject)Resources.Load("prefab/Schedule/ScheduleResultGoalPlayer");

            GameObject go = Instantiate(goProto) as GameObject;
            go.name = _strName + "Line" + iShuttleIdx;

            return go;
        }

        public override IEnumerator getShuttleIn(exSprite spriteParent, int iShuttleIdx, int iPosition)
        {
            STGoalPlayer stData = _listData[iPosition];
            SetCell(spriteParent, stData);
            yield return null;
        }

        public override IEnumerator getShuttleOut(exSprite spriteParent, int iShuttleIdx, int iPosition)
        {
            yield return null;
        }

        private void SetCell(exSpriteBase spriteCell, STGoalPlayer stData)
        {
            AMisc.SetTextDynamic(spriteCell.name + "/Goal/sprTimeBox/fontTime", stData._strTime);
            AMisc.SetTextDynamic(spriteCell.name + "/Goal/fontName", stData._strGoal);
            AMisc.SetTextDynamic(spriteCell.name + "/Assist/fontName", stData._strAssist);
        }
    }
    #endregion
}
