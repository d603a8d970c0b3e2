using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class LoginNet : BaseNet
{
    /* Transport */
    public __OCF_PROXY__.CCli2Login _kProxy;
    public __OCF_STUB__.CLogin2Cli _kStub;

    /* Cache */
    public __OCF_PROXY__.CCli2Cache _kProxyCache;
    public __OCF_STUB__.CCache2Cli _kStubCache;

    /* Message */
    public __OCF_PROXY__.CCli2Message _kProxyMessage;
    public __OCF_STUB__.CMessage2Cli _kStubMessage;
    public __OCF_STUB__.CMessenger2Cli _kStubMessanger;

    /* Chat */
    public __OCF_PROXY__.CCli2Chat _kProxyChat;
    public __OCF_STUB__.CChat2Cli _kStubChat;

    /* Match */
    public __OCF_PROXY__.CCli2Match _kProxyMatch;
    public __OCF_STUB__.CMatch2Cli _kStubMatch;

    public static LoginNet	_this;
    private PopupError _goPopupError;
    private CIn _cIn = new CIn();
    private List<STResponseBuyItems> _listResponseBuyItem = new List<STResponseBuyItems>();
    
    public LoginNet()
    {
        _this = this;
        _kProxy = new __OCF_PROXY__.CCli2Login(this);
        _kStub = new __OCF_STUB__.CLogin2Cli(this);

        _kProxyCache = new __OCF_PROXY__.CCli2Cache(this);
        _kStubCache = new __OCF_STUB__.CCache2Cli(this);

        _kProxyMessage = new __OCF_PROXY__.CCli2Message(this);
        _kStubMessage = new __OCF_STUB__.CMessage2Cli(this);
        _kStubMessanger = new __OCF_STUB__.CMessenger2Cli(this);

        _kProxyChat = new __OCF_PROXY__.CCli2Chat(this);
        _kStubChat = new __OCF_STUB__.CChat2Cli(this);

        _kProxyMatch = new __OCF_PROXY__.CCli2Match(this);
        _kStubMatch = new __OCF_STUB__.CMatch2Cli(this);
    }

    public static byte GetOS()
    {
    #if UNITY_EDITOR
            return 29;
    #elif UNITY_ANDROID
            return 29;
    #elif UNITY_IPHONE
            return 30;
    #else
            return 0;
    #endif
    }
    public static byte GetMarket()
    {
        byte _byMarket = 29;
    #if UNITY_EDITOR
        _byMarket = 29;
    #elif UNITY_ANDROID
        _byMarket = 29;
    #elif UNITY_IPHONE
        _byMarket = 29;
    #else
        _byMarket = 0;
    #endif
        return _byMarket;
    }

    // called from main
    public void Disconnect()
    {        
        if (_socket != null)
        {
            _socket.Disconnect();
            _socket = null;
        }
    }

    // called from network thread
    public void OnConnected(ClientSocket cs)
    {
        Debug2.Log(string.Format("[Login #2][OnConnected]"));
        _socket = cs;
        int nIntro = 0;
        if (null != SIntro._this) nIntro = 1;
        SRoot._this.OnConnected(nIntro);
    }

    // called from network thread
    public void OnDisconnected(ClientSocket cs)
    {
        Debug2.Log(string.Format("[Login #6][OnDisconnected]"));
        SRoot._this.OnDisconnected();
    }

    // called from network thread
    public void OnReceive(ClientSocket cs, byte[] abyData)
    {        
        int nLength = (BitConverter.ToInt32(abyData, 0) & 0xFFFFFF);
        if ((nLength + 4) != abyData.Length) return;
        byte[] abyRecvData = new byte[nLength];        
        System.Buffer.BlockCopy(abyData, 4, abyRecvData, 0, nLength);
        _kStub.SetStubInfo(abyRecvData);
        _kStub.StubDispatch();
        _kStubCache.SetStubInfo(abyRecvData);
        _kStubCache.StubDispatch();
        _kStubMessage.SetStubInfo(abyRecvData);
        _kStubMessage.StubDispatch();
        _kStubMessanger.SetStubInfo(abyRecvData);
        _kStubMessanger.StubDispatch();
        _kStubChat.SetStubInfo(abyRecvData);
        _kStubChat.StubDispatch();
        _kStubMatch.SetStubInfo(abyRecvData);
        _kStubMatch.StubDispatch();
    }

    public override bool ResponseLogin(int enumResult, int _LenToken, byte[] _pLoginToken)
    {
        SRoot._this.ResponseLogin(enumResult, _LenToken, _pLoginToken);
        return true;
    }
    public override bool ResponseRegister(int enumResult, int _lenLoginID, byte[] _pLoginID, int _LenToken, byte[] _pLoginToken)
    {
        if (enumResult != 0)
        {
            string strMsg = "ERROR ResponseRegister ";
            int nResult = 20000 + enumResult;
            if( StringData.dicErrorInfo.ContainsKey(nResult) )
            {
                strMsg += StringData.dicErrorInfo[nResult].GetDesc();
                BaseScene.Toast(strMsg, 3.0f);
            }
            else
            {
                strMsg += enumResult;
                BaseScene.Toast(strMsg, 3.0f);
            }
            return false;
        }

        Intro51LoginWeb.ResponseRegister(_lenLoginID, _pLoginID, _LenToken, _pLoginToken);        
		return true;
    }
    
    public override bool DropNotiByLoginServer()
    {
        Debug2.Log("DropNotiByLoginServer");
        PopupDropNoti.InstantiatePrefab(SRoot._this.gameObject, T3Popup.E_TYPE.OK);
        return true;
    }

    public override bool NotifyError(int iResult)
    {
        Debug2.Log("NotifyError " + iResult);
        if (null == _goPopupError)
        {
            _goPopupError = PopupError.InstantiatePrefab(SRoot._this.gameObject, T3Popup.E_TYPE.OK_CLOSE) as PopupError;
            _goPopupError.transform.name = "NotifyError";
            _goPopupError.SetError(iResult);
        }
        
        switch ((Defines.E_GAME_ERROR_T)iResult)
        {            
            case Defines.E_GAME_ERROR_T._FCMM_GAME_ERROR_NOTENOUGHDPOINT:
            {
                if (null != SCard._this) SCard._this.ErrorPowerUp(1);
                break;
            }
            case Defines.E_GAME_ERROR_T._FCMM_GAME_ERROR_NOTENOUGHFUND:
            {
                if (null != SCard._this) SCard._this.ErrorPowerUp(1);
                break;
            }
                
            case Defines.E_GAME_ERROR_T._FCMM_GAME_ERROR_SCRIPTCHECKTEAMCOLOR:
            {
                if (null != SSquad._this) SSquad._this.ErrorTeamColor();
                break;
            }            
            case Defines.E_GAME_ERROR_T._FCMM_GAME_ERROR_ISNOTSAMELICENSENUMBER:
            {
                if (null != SCard._this) SCard._this.ErrorPowerUp(1);
                break;
            }
            case Defines.E_GAME_ERROR_T._FCMM_GAME_ERROR_ISNOTNORMALCARD:
            {
                if (null != SCard._this)  SCard._this.ErrorPowerUp(2);
                break;
            }
                
            case Defines.E_GAME_ERROR_T._FCMM_GAME_ERROR_INVALIDKEYPLAYERFORMATIONID:
            {
                if( null != SSquad._this ) SSquad._this.ErrorDesignation();
                break;
            }

            case Defines.E_GAME_ERROR_T._FCMM_GAME_ERROR_LIMITEDPERTEAM:
            {
                GameObject goEventShop2 = GameObject.Find("SRoot/EventShop2");

                if (goEventShop2 != null)
                {
                    PlayerPrefs.SetInt("BOUGHT_EVENT_SHOP2", 1);
                }
                
                break;
            }
        }

        AMisc.Progress(false, true);
        return true;
    }
    
    public override bool ResponseGameLogin(int lResult, int lTime, byte byAbnormalState, byte byNewSeasionFlag, int nLenPrevSeasionInfo, byte[] pszPrevSeasionInfo)
    {
        Debug2.Log(string.Format("[Login #5][ResponseGameLogin][Result:{0}][Time:{1}][SeasonInfo Length:{2}]", lResult, lTime, nLenPrevSeasionInfo));
                
        int lDpoint = 0;
        int lFund = 0;
        byte byRestrictInfo = 0;
        List<Defines.STSeasonResults> listSeasonResult = new List<Defines.STSeasonResults>();
        
        if (nLenPrevSeasionInfo != 0)
        {
            _cIn.SetBuffer(pszPrevSeasionInfo);
            int listcount = _cIn.ReadInt();
            for (int i = 0; i < listcount; i++)
            {
                listSeasonResult.Add(new Defines.STSeasonResults(ref _cIn));
            }
            lDpoint = _cIn.ReadInt();
            lFund = _cIn.ReadInt();
            byRestrictInfo = _cIn.ReadByte();
            for (int i = 0; i < listcount; i++)
            {
                listSeasonResult[i].iGoldenBall = _cIn.ReadInt();
            }
        }
		
		SRoot._this.ResponseGameLogin(lResult, lTime, byAbnormalState, listSeasonResult, lDpoint, lFund, byRestrictInfo);
		return true;
    }

    public override bool ResponseReserveTeamName(int lResult, int nLenTeamName, byte[] pszName, int nLenPlayerPacInfo, byte[] pszPlayerPacInfo)
    {
        Debug2.Log(">>>> LoginNet.ResponseReserveTeamName - " + lResult + ", " + pszName);
        if (lResult != 0)
        {
            _goPopupError = PopupError.InstantiatePrefab(SRoot._this.gameObject, T3Popup.E_TYPE.OK) as PopupError;
            _goPopupError.SetError(lResult);
            return false;
        }
        _cIn.SetBuffer(pszPlayerPacInfo);

        List<Defines.STPlayer> listPlayer = new List<Defines.STPlayer>();
        List<Defines.STPlayerPack> listPlayerPack = new List<Defines.STPlayerPack>();
        
        int nLenPlayerInfo = _cIn.ReadInt();
        for (int i = 0; i < nLenPlayerInfo; ++i)
        {
            listPlayer.Add(AMiscGame.TeamCreatePlayer(ref _cIn, false));
        }
        short nLenPackInfo = _cIn.ReadShort();
        for (int i = 0; i < nLenPackInfo; ++i)
        {
            Defines.STPlayerPack kPack = new Defines.STPlayerPack();
            kPack._iIndex = i;
            kPack._sNation = _cIn.ReadShort();
            kPack._sEmblem = _cIn.ReadShort();
            listPlayerPack.Add(kPack);
        }
        try
        {
            ((STeamCreate)GetScene()).ResponseReserveTeamName(lResult, listPlayer, listPlayerPack);
        }
        catch (System.Exception e)
        {
            Debug.Log(e.ToString());
        }

        
        return true;
    }

    public override bool ResponsePreCreateTeam(int lResult, int nLenPlayerPacInfo, byte[] pszPlayerPacInfo)
    {
        Debug2.Log(">>>> LoginNet.ResponsePreCreateTeam - " + lResult + ", " + nLenPlayerPacInfo);
        if (lResult != 0)
        {
            BaseScene.Toast("Error" + lResult, 3.0f);
            AMisc.Progress(false, true);
            return false;
        }
        _cIn.SetBuffer(pszPlayerPacInfo);

        List<Defines.STPlayer> listPlayer = new List<Defines.STPlayer>();

        short nLenPlayerInfo = 18;
        for (int i = 0; i < nLenPlayerInfo; ++i)
        {
            listPlayer.Add(AMiscGame.TeamCreatePlayer(ref _cIn, true));
        }
        
        try
        {
            ((STeamCreate)GetScene()).ResponsePreCreateTeam(lResult, listPlayer);
        }
        catch (System.Exception e)
        {
            Debug.Log(e.ToString());
        }        

        return true;
    }

    public override bool ResponseCreateTeam(int lResult, int nFund, int nDpoint)
    {
        try
        {            
            ((STeamCreate)GetScene()).ResponseCreateTeam(lResult, nFund, nDpoint);
        }
        catch (System.Exception e)
        {
            Debug.Log(e.ToString());
        }

        return true;
    }
    public override bool ResponseSimpleCreateTeam(int lResult)
    {
        return true;
    }

    int[] Byte2Ints(byte bByte)
    {
        int[] result = new int[8];
        for (int i = 0; i < 8; i++)
        {
            result[i] = (bByte >> i) & 1;
        }
        return result;        
    }
    public override bool ResponseTeamBaseInfo(int lRevision, int lSize, byte[] pcBuffers)
    {
        Debug2.Log(">>>> ResponseTeamBaseInfo >> " + lRevision + ", " + lSize);
        _cIn.SetBuffer(pcBuffers);
        SharedData.stTeamInfo.iBeforeWeekCount = _cIn.ReadInt();            // 사용하지 않지만 꼬일수 있으니 일단 둠
        SharedData.stTeamInfo.iSeasonYear = _cIn.ReadInt();
        SharedData.stTeamInfo.iSeasonWeek = _cIn.ReadInt();
        SharedData.stTeamInfo.iSeasonID = _cIn.ReadInt();
        SharedData.stTeamInfo.iDayOfSeasonStart = _cIn.ReadInt();            //DayOfSeasonStart -> 시즌 시작시간과 mail 자주 받기 타이머
        SharedData.stTeamInfo.iDayOfSeason = _cIn.ReadInt();                //DayOfSeason -> 시즌 종료시간 (타이머)

        SharedData.stTeamInfo.iTeamID = _cIn.ReadInt();
        SharedData.stTeamInfo.iUserNumber = _cIn.ReadInt();

        SharedData.stTeamInfo.strTeamName = _cIn.ReadString(_cIn.ReadInt());
        SharedData.stTeamInfo.eNationID = (Defines.E_NATION)_cIn.ReadShort();
        SharedData.stTeamInfo.iCityID = _cIn.ReadByte();
        SharedData.stTeamInfo.eGameType = (Defines.E_GAMESTYPE)_cIn.ReadInt();
        SharedData.stTeamInfo.iGameLevel = _cIn.ReadInt();
        SharedData.stTeamInfo.iGameNode = _cIn.ReadInt();
        SharedData.stTeamInfo.iFamePoint = _cIn.ReadInt();
        SharedData.stTeamInfo.iFPoint = _cIn.ReadInt();              // 자금
        int nCash = _cIn.ReadInt();                   // 캐시
        SharedData.stTeamInfo.iDPoint = _cIn.ReadInt();

        SharedData.stTeamInfo.iMaxPlayerCount = _cIn.ReadShort();
        SharedData.stTeamInfo.iMaxInvenSlotCount = _cIn.ReadInt();


        //Formation
        int nFormationCount = _cIn.ReadInt();
        byte[] abyUnformation = _cIn.ReadBytes(nFormationCount);
        AMiscGame.AddTeamFormation(abyUnformation, SharedData.stTeamInfo.listFmtFormation);

        byte[] abyFomation = _cIn.ReadBytes(_cIn.ReadInt());

        SharedData.stTeamInfo.abitFomation = new System.Collections.BitArray(abyFomation);

        SharedData.stTeamInfo.iUniform = _cIn.ReadShort();
        SharedData.stTeamInfo.iEmblem = _cIn.ReadShort();
        if (0 > SharedData.stTeamInfo.iFamePoint) SharedData.stTeamInfo.iFamePoint = 0;
        if (0 > SharedData.stTeamInfo.iFPoint) SharedData.stTeamInfo.iFPoint = 0;
        if (0 > SharedData.stTeamInfo.iDPoint) SharedData.stTeamInfo.iDPoint = 0;

        //Mission
        byte[] abyMission = _cIn.ReadBytes(_cIn.ReadInt());
        SharedData.abitMission = new System.Collections.BitArray(abyMission);

        byte[] abyAchievement = _cIn.ReadBytes(_cIn.ReadInt());
        SharedData.abitAchievement = new System.Collections.BitArray(abyAchievement);

        SharedData.stTeamInfo.listTeamColor.Clear();
        int nTeamColorSize = _cIn.ReadInt();
        for (int i = 0; i < 3; ++i)
        {
            int nColor = _cIn.ReadInt();
            SharedData.stTeamInfo.listTeamColor.Add(nColor);
        }

        byte[] abyMissionReward = _cIn.ReadBytes(_cIn.ReadInt());
        SharedData.abitMissionReward = new System.Collections.BitArray(abyMissionReward);
        byte[] abyAchievementReward = _cIn.ReadBytes(_cIn.ReadInt());
        SharedData.abitAchievementReward = new System.Collections.BitArray(abyAchievementReward);
        byte[] abyMissionReserve = _cIn.ReadBytes(_cIn.ReadInt());
        SharedData.abitMissionReserve = new System.Collections.BitArray(abyMissionReserve);

        //---------------------------------------------------------
        // 명성포인트-소셜 네트워킹 포인트
        SharedData.stTeamInfo.iSocialPoint = _cIn.ReadInt();
        if (0 > SharedData.stTeamInfo.iSocialPoint)	SharedData.stTeamInfo.iSocialPoint = 0;

        // 참가 가능한 소셜 팀수
        SharedData.stTeamInfo.iSocialTeamCount = _cIn.ReadByte();

        // 임시팀 조건        
        byte[] abyTutorialReserve = _cIn.ReadBytes(_cIn.ReadInt());
        SharedData.abitTutorialReserve = new System.Collections.BitArray(abyTutorialReserve);
        // 튜토리얼 조건		
        abyTutorialReserve = _cIn.ReadBytes(_cIn.ReadInt());
        SharedData.abitTutorial = new System.Collections.BitArray(abyTutorialReserve);
        // 튜토리얼 보상
        abyTutorialReserve = _cIn.ReadBytes(_cIn.ReadInt());
        SharedData.abitTutorialReward = new System.Collections.BitArray(abyTutorialReserve);

        SharedData.stTeamInfo.iGPoint = _cIn.ReadInt();
        if (0 > SharedData.stTeamInfo.iGPoint)	SharedData.stTeamInfo.iGPoint = 0;      

        //리그 결과 넣기
        SharedData.listLeagueResult.Clear();

        int nLen = _cIn.ReadInt();
        
        for (int i = 0; i < nLen; i++)
        {
            Defines.STLeagueResult stLeagueResult = new Defines.STLeagueResult();
            stLeagueResult.iGameID = _cIn.ReadInt();
            stLeagueResult.eGameType = (Defines.E_GAMESTYPE)_cIn.ReadInt();
            stLeagueResult.iGameLevel = _cIn.ReadInt();
            stLeagueResult.sRank = _cIn.ReadShort();	
            stLeagueResult.sMatchCount = _cIn.ReadShort();
            stLeagueResult.sWinCount = _cIn.ReadShort();
            stLeagueResult.sLoseCount = _cIn.ReadShort();
            stLeagueResult.sDrawCount = _cIn.ReadShort();
            stLeagueResult.sGSCount = _cIn.ReadShort();		
            stLeagueResult.sGPCount = _cIn.ReadShort();	
            stLeagueResult.sPoint = _cIn.ReadShort();
            SharedData.listLeagueResult.Add(stLeagueResult);
        }
        
        try
        {
            if (null != GlobalHome._this)
                GlobalHome._this.ResponseTeamBaseInfo();
        }
        catch (System.Exception e)
        {
            Debug.Log(e.ToString());
        }
        
        return true;
    }

    public override bool ResponseTeamBaseInfo2(int lRevision, int lSize, byte[] pcBuffers)
    {
        _cIn.SetBuffer(pcBuffers);
        SharedData.stTeamInfo.iBeforeWeekCount = _cIn.ReadInt();			// 사용하지 않지만 꼬일수 있으니 일단 둠
        SharedData.stTeamInfo.iSeasonYear = _cIn.ReadInt();
        SharedData.stTeamInfo.iSeasonWeek = _cIn.ReadInt();
        SharedData.stTeamInfo.iSeasonID = _cIn.ReadInt();
        SharedData.stTeamInfo.iDayOfSeasonStart = _cIn.ReadInt();			//DayOfSeasonStart -> 시즌 시작시간과 mail 자주 받기 타이머
        SharedData.stTeamInfo.iDayOfSeason = _cIn.ReadInt();				//DayOfSeason -> 시즌 종료시간 (타이머)

        SharedData.stTeamInfo.iTeamID = _cIn.ReadInt();
        SharedData.stTeamInfo.iUserNumber = _cIn.ReadInt();

        SharedData.stTeamInfo.strTeamName = _cIn.ReadString(_cIn.ReadInt());
        SharedData.stTeamInfo.eNationID = (Defines.E_NATION)_cIn.ReadShort();
        SharedData.stTeamInfo.iCityID = _cIn.ReadByte();
        SharedData.stTeamInfo.eGameType = (Defines.E_GAMESTYPE)_cIn.ReadInt();
        SharedData.stTeamInfo.iGameLevel = _cIn.ReadInt();
        SharedData.stTeamInfo.iGameNode = _cIn.ReadInt();
        SharedData.stTeamInfo.iFamePoint = _cIn.ReadInt();
        SharedData.stTeamInfo.iFPoint = _cIn.ReadInt();              // 자금
        int nCash = _cIn.ReadInt();                   // 캐시
        SharedData.stTeamInfo.iDPoint = _cIn.ReadInt();

        SharedData.stTeamInfo.iMaxPlayerCount = _cIn.ReadShort();
        SharedData.stTeamInfo.iMaxInvenSlotCount = _cIn.ReadInt();


        //Formation
        int nFormationCount = _cIn.ReadInt();
        byte[] abyUnformation = _cIn.ReadBytes(nFormationCount);
        AMiscGame.AddTeamFormation(abyUnformation, SharedData.stTeamInfo.listFmtFormation);

        byte[] abyFomation = _cIn.ReadBytes(_cIn.ReadInt());

        SharedData.stTeamInfo.abitFomation = new System.Collections.BitArray(abyFomation);

        SharedData.stTeamInfo.iUniform = _cIn.ReadShort();
        SharedData.stTeamInfo.iEmblem = _cIn.ReadShort();
        if (0 > SharedData.stTeamInfo.iFamePoint) SharedData.stTeamInfo.iFamePoint = 0;
        if (0 > SharedData.stTeamInfo.iFPoint) SharedData.stTeamInfo.iFPoint = 0;
        if (0 > SharedData.stTeamInfo.iDPoint) SharedData.stTeamInfo.iDPoint = 0;

        //Mission
        byte[] abyMission = _cIn.ReadBytes(_cIn.ReadInt());
        SharedData.abitMission = new System.Collections.BitArray(abyMission);

        byte[] abyAchievement = _cIn.ReadBytes(_cIn.ReadInt());
        SharedData.abitAchievement = new System.Collections.BitArray(abyAchievement);

        SharedData.stTeamInfo.listTeamColor.Clear();
        int nTeamColorSize = _cIn.ReadInt();
        for (int i = 0; i < 3; ++i)
        {
            int nColor = _cIn.ReadInt();
            SharedData.stTeamInfo.listTeamColor.Add(nColor);
        }

        byte[] abyMissionReward = _cIn.ReadBytes(_cIn.ReadInt());
        SharedData.abitMissionReward = new System.Collections.BitArray(abyMissionReward);
        byte[] abyAchievementReward = _cIn.ReadBytes(_cIn.ReadInt());
        SharedData.abitAchievementReward = new System.Collections.BitArray(abyAchievementReward);
        byte[] abyMissionReserve = _cIn.ReadBytes(_cIn.ReadInt());
        SharedData.abitMissionReserve = new System.Collections.BitArray(abyMissionReserve);

        //---------------------------------------------------------
        // 명성포인트-소셜 네트워킹 포인트
        SharedData.stTeamInfo.iSocialPoint = _cIn.ReadInt();
        if (0 > SharedData.stTeamInfo.iSocialPoint)	SharedData.stTeamInfo.iSocialPoint = 0;

        // 참가 가능한 소셜 팀수
        SharedData.stTeamInfo.iSocialTeamCount = _cIn.ReadByte();

        // 임시팀 조건        
        byte[] abyTutorialReserve = _cIn.ReadBytes(_cIn.ReadInt());
        SharedData.abitTutorialReserve = new System.Collections.BitArray(abyTutorialReserve);
        // 튜토리얼 조건		
        abyTutorialReserve = _cIn.ReadBytes(_cIn.ReadInt());
        SharedData.abitTutorial = new System.Collections.BitArray(abyTutorialReserve);
        // 튜토리얼 보상
        abyTutorialReserve = _cIn.ReadBytes(_cIn.ReadInt());
        SharedData.abitTutorialReward = new System.Collections.BitArray(abyTutorialReserve);

        SharedData.stTeamInfo.iGPoint = _cIn.ReadInt();
        if (0 > SharedData.stTeamInfo.iGPoint)	SharedData.stTeamInfo.iGPoint = 0;

        SharedData.stTeamInfo.strTeamNameChange = _cIn.ReadString(_cIn.ReadInt());
        if (0 < SharedData.stTeamInfo.strTeamNameChange.Length)
            SharedData.stTeamInfo.bTeamNameChange = true;
        else
            SharedData.stTeamInfo.bTeamNameChange = false;
       

        //리그 결과 넣기
        SharedData.listLeagueResult.Clear();

        int nLen = _cIn.ReadInt();

        for (int i = 0; i < nLen; i++)
        {
            Defines.STLeagueResult stLeagueResult = new Defines.STLeagueResult();
            stLeagueResult.iGameID = _cIn.ReadInt();
            stLeagueResult.eGameType = (Defines.E_GAMESTYPE)_cIn.ReadInt();
            stLeagueResult.iGameLevel = _cIn.ReadInt();
            stLeagueResult.sRank = _cIn.ReadShort();
            stLeagueResult.sMatchCount = _cIn.ReadShort();
            stLeagueResult.sWinCount = _cIn.ReadShort();
            stLeagueResult.sLoseCount = _cIn.ReadShort();
            stLeagueResult.sDrawCount = _cIn.ReadShort();
            stLeagueResult.sGSCount = _cIn.ReadShort();
            stLeagueResult.sGPCount = _cIn.ReadShort();
            stLeagueResult.sPoint = _cIn.ReadShort();
            SharedData.listLeagueResult.Add(stLeagueResult);
        }
        

        int iUserChallengeCount = _cIn.ReadInt();
        int[] iUserChallengeList = new int[iUserChallengeCount];
        for (int i = 0; i < iUserChallengeList.Length; i++)
        {
            iUserChallengeList[i] = _cIn.ReadInt();
        }

        bool Check = false;
                

        for (int i = 0; i < SharedData.stNationOrder.ChallengeNationOrder.Count; i++)
        {
            if (iUserChallengeList.Length == 0)            
                Check = true;
            

            foreach (int item in iUserChallengeList)
            {
                if ((int)SharedData.stNationOrder.ChallengeNationOrder[i] == item)
                {
                    SharedData.stNextTourNationCode = item;
                    Check = true;
                    break;
                }
            }

            if (Check == true)
                break;
            
        }

        SharedData.stTeamInfo.byWTLineUp = _cIn.ReadByte();
        SharedData.stTeamInfo.byWCLineUp = _cIn.ReadByte();
        SharedData.stTeamInfo.byRankLineUp = _cIn.ReadByte();
        SharedData.stTeamInfo.byFriendLineUp = _cIn.ReadByte();

        try
        {
            if (null != GlobalHome._this)
                GlobalHome._this.ResponseTeamBaseInfo();
        }
        catch (System.Exception e)
        {
            Debug2.Log(e.ToString());
        }

        return true;
    }
    
    public override bool ResponseLeagueSchedule2(uint lLen, byte[] pcBuffers)
    {
        Debug2.Log(">>>> ResponseLeagueSchedule >> " + lLen);

        if (lLen != 0)
        {
            _cIn.SetBuffer(pcBuffers);

            _cIn.ReadByte();
            SharedData.listSchedule.Clear();
            int nLen = _cIn.ReadUshort();
            for (int i = 0; i < nLen; ++i)
            {
                Defines.STSchedule stSchedule = new Defines.STSchedule();
                stSchedule.iGameID = _cIn.ReadInt();
                stSchedule.iScheduleID = _cIn.ReadInt();
                stSchedule.lTime = _cIn.ReadUint();
                stSchedule.time = new T3Time(stSchedule.lTime);
                stSchedule.eGameType = (Defines.E_GAMESTYPE)_cIn.ReadInt();
                stSchedule.iGameLevel = _cIn.ReadInt();
                stSchedule.iGameNode = _cIn.ReadInt();
                stSchedule.usRound = _cIn.ReadUshort();
                stSchedule.eHomeAway = (Defines.E_HOMEAWAY)_cIn.ReadByte();
                stSchedule.strTeamName = _cIn.ReadString(_cIn.ReadInt());
                stSchedule.uiTeamID = _cIn.ReadUint();
                stSchedule.iBJ = _cIn.ReadInt();
                stSchedule.iUserNumber = _cIn.ReadInt(); //원본 Int

                stSchedule.iEmblem = _cIn.ReadShort(); // 원본 형 변환 x

                stSchedule.byLineUp1 = _cIn.ReadByte();
                stSchedule.byLineUp2 = _cIn.ReadByte();

                //승패무 판정
                byte nPredict = _cIn.ReadByte();
                stSchedule.ePredict = (Defines.E_MATCH_RESULT)nPredict;

                stSchedule.eResult = (Defines.E_RESULT)_cIn.ReadByte();
                switch (stSchedule.eResult)
                {
                    case Defines.E_RESULT.RESULT:
                        stSchedule.byGoal1 = _cIn.ReadByte();
                        stSchedule.byGoal2 = _cIn.ReadByte();
                        stSchedule.eReward = (Defines.E_REWARD_ICON)_cIn.ReadByte();
                        break;
                    default:
                        stSchedule.eReward = Defines.E_REWARD_ICON.HIDE;
                        break;
                }

                if (stSchedule.byLineUp1 < 0 || stSchedule.byLineUp1 >= 3)
                {
                    stSchedule.byLineUp1 = 0;
                }
                if (stSchedule.byLineUp2 < 0 || stSchedule.byLineUp2 >= 3)
                {
                    stSchedule.byLineUp2 = 0;
                }

                SharedData.listSchedule.Add(stSchedule);
            }
            SharedData.listSchedule.Sort(delegate(Defines.STSchedule a, Defines.STSchedule b) { return a.lTime.CompareTo(b.lTime); });
        }
        try
        {
            if (null != GlobalHome._this)
                GlobalHome._this.ResponseLeagueSchedule();
            else if (null != SSchedule._this)
                SSchedule._this.ResponseLeagueSchedule();
        }
        catch {}
        return true;
    }
    
    public override bool ResponseLeagueTable2(uint lLen, byte[] pcBuffers)
    {
        if (lLen != 0)
        {
            _cIn.SetBuffer(pcBuffers);

            SharedData.listLeagueTable.Clear();
            int nLen = _cIn.ReadUshort();

            for (int i = 0; i < nLen; ++i)
            {
                Defines.STLeagueTable stNode = new Defines.STLeagueTable();
                stNode.uiTeamID = _cIn.ReadUint();
                stNode.iBJ = _cIn.ReadInt();
                stNode.iUserNumber = _cIn.ReadInt();
                stNode.strTeamName = _cIn.ReadString(_cIn.ReadInt());
                stNode.eGamesType = (Defines.E_GAMESTYPE)_cIn.ReadInt(); //원본 Int
                stNode.sGames = _cIn.ReadShort(); //원본 형 변환 x
                stNode.sWin = _cIn.ReadShort(); 
                stNode.sLose = _cIn.ReadShort();
                stNode.sGoals= _cIn.ReadShort();
                stNode.sConc = _cIn.ReadShort();
                stNode.iEmblem = _cIn.ReadShort();

                stNode.sDraw = (byte)(stNode.sGames - stNode.sWin - stNode.sLose);
                stNode.sGD = (short)(stNode.sGoals - stNode.sConc);
                stNode.sPts = (short)(stNode.sWin * 3 + stNode.sDraw);
                SharedData.listLeagueTable.Add(stNode);
            }

            for (int i = 0; i < nLen; ++i)
            {
                SharedData.listLeagueTable[i].iRank = _cIn.ReadShort();
                if (SharedData.listLeagueTable[i].iRank <= 0) SharedData.listLeagueTable[i].iRank = 100;
            }
            SharedData.listLeagueTable.Sort(delegate(Defines.STLeagueTable a, Defines.STLeagueTable b) { return a.iRank.CompareTo(b.iRank); });
        }
        
        try
        {
            if (null != GlobalHome._this)
                GlobalHome._this.ResponseLeagueTable(true);
            else if (null != SRegular._this)
                SRegular._this.ResponseLeagueTable();
            else if (null != SGlobalLeague.Instance)
                SGlobalLeague.Instance.ResponseRegularRankInfo();
        }
        catch {}

        return true;
    }    
}
