/*
 * Decodes server replies and notifications about platform friends, auto-substitution options, the
 * team letter box, ranked and world-tour matching, league results, ticket inventory, tutorial
 * quests, in-app billing and attendance, then pushes the results into SharedData and whichever
 * screen is live. Most payload handlers first point the shared reader _cIn at the received buffer
 * and then pull fields in a fixed order, so each read sequence must match the server's byte layout
 * exactly. Routing goes either through a screen's static _this instance, tried in a fixed priority
 * order, or through the active scene's name, with scene dispatch wrapped in a try/catch that
 * swallows errors. Several handlers also update global state before dispatching: point totals, the
 * schedule list, ticket timing, tutorial flags and PlayerPrefs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

using Defines;

public partial class LoginNet : BaseNet
{
    /// <summary>
    /// Reads a uint count of friend records, then for each one a fixed field sequence; strings are
    /// length-prefixed by an int read just before them. The page-count byte after the records is
    /// read last, so every record must be fully consumed first.
    /// </summary>
    public override bool ResponseAddPlatformFriend(int nLenResultPlatformFriendInfo, byte[] pszResultPlatformFriendInfo)
    {

        // _cIn is shared by every handler in this class, so it is re-pointed at this buffer before
        // any read.
        _cIn.SetBuffer(pszResultPlatformFriendInfo);

        var Friendlist = new List<Defines.STFriend>();

        // The count is read as a uint and cast to int.
        int nNumPlatformFriend = (int)_cIn.ReadUint();

        for (int i = 0; i < nNumPlatformFriend; i++)
        {
            // The read order below is the wire order; adding or reordering one read shifts every
            // later field and record.
            Defines.STFriend PlatformFriend = new Defines.STFriend();
            PlatformFriend._iFriendTeamID = _cIn.ReadInt();                 //팀 ID
            PlatformFriend._iFriendUserNumber = _cIn.ReadInt();             //팀 유저 넘버
            PlatformFriend._strFriendLoginID = _cIn.ReadString(_cIn.ReadInt());      //로그인 ID
            PlatformFriend._strFriendTeamName = _cIn.ReadString(_cIn.ReadInt());      //팀 이름
            PlatformFriend._sFriendEmblemID = _cIn.ReadShort();             //엠블럼
            PlatformFriend._iLastConnectTime = _cIn.ReadInt();            //최종접속일시
            PlatformFriend._byFriendType = _cIn.ReadByte();             // 친구 타입

            PlatformFriend._byFriendAllow = _cIn.ReadByte();            //수락상태
            PlatformFriend._iFriendAllowDate = _cIn.ReadInt();           //수락 일시
            PlatformFriend._iFriendRegDate = _cIn.ReadInt();             //친구 등록 일시
            PlatformFriend._iSocialSendDate = _cIn.ReadInt();           //소셜포인트 요청 일시
            PlatformFriend._iFriendlyLeagueDate = _cIn.ReadInt();           //친선경기예약 요청 일시
            PlatformFriend._byFriendAllowType = _cIn.ReadByte();            // 플랫폼 친구 상태 값
            PlatformFriend._lInviteTime = _cIn.ReadInt();

            //플랫폼 타입 설정
            string[] strID = PlatformFriend._strFriendLoginID.Split('@');
            // Login IDs of the form "kakao@12345" split into platform type "kakao" and platform ID
            // "12345". IDs with no '@' or with more than one leave both fields unset.
            if (strID != null && strID.Length == 2)
            {
                PlatformFriend._strPlatformType = strID[0];
                PlatformFriend._strPlatformID = strID[1];
            }

            Friendlist.Add(PlatformFriend);
        }

        int nPageCount = _cIn.ReadByte();

        return true;
    }

    public override bool ResponseDelPlatformFriend(int nLenLoginId, byte[] pchLoginId)
    {
        return true;
    }

    /// <summary>
    /// Reads one global enable byte, then CHANGE_SET_MAX_IND change sets of five bytes each, and
    /// hands the decoded options to the squad screen if it exists.
    /// </summary>
    public override bool ResponseTacticAutoChangeOption(byte byLineUp, int nLenChangeInfo, byte[] pszChangeInfo)
    {
        _cIn.SetBuffer(pszChangeInfo);

        Defines.STTacticAutoChangeOptions stData = new Defines.STTacticAutoChangeOptions();
        stData._iIsAllOptionEnable = _cIn.ReadByte();   //자동선수 교체 활성화 여부

        stData._listChangeSet = new List<vsmMatchFormation.PLAYER_AUTO_CHANGE_SET>();
        // Each set is one enable byte followed by four condition bytes, read in the order Stamina,
        // FP, ClaimCard, Damage.
        for (int i = 0; i < (int)vsmMatchFormation.TACTIC_AUTO_CHANGE_CONST.CHANGE_SET_MAX_IND; ++i)
        {
            vsmMatchFormation.PLAYER_AUTO_CHANGE_SET stSet = new vsmMatchFormation.PLAYER_AUTO_CHANGE_SET();
            stSet.iChangeSetEnabled = _cIn.ReadByte();   //자동선수 교체 설정 활성화 여부

            // The array is sized by E_Scout_Type.Max but only four slots are filled from the
            // buffer, so any other slot keeps its default 0.
            stSet.iChangeOption = new int[(int)Defines.E_Scout_Type.Max];
            stSet.iChangeOption[(int)Defines.E_Scout_Type.Stamina] = (int)_cIn.ReadByte(); //스태미나 80%미만일시
            stSet.iChangeOption[(int)Defines.E_Scout_Type.FP] = (int)_cIn.ReadByte();      //FP 90%미만일시
            stSet.iChangeOption[(int)Defines.E_Scout_Type.ClaimCard] = (int)_cIn.ReadByte(); //경고누적/퇴장발생시
            stSet.iChangeOption[(int)Defines.E_Scout_Type.Damage] = (int)_cIn.ReadByte();   //부상발생시

            stData._listChangeSet.Add(stSet);
        }

        // Without a live squad screen the decoded options are not stored anywhere else.
        if (null != SSquad._this)
        {
            SSquad._this.ResponseTacticAutoChangeOption(stData);
        }
        return true;
    }


    /// <summary>
    /// Builds the team letter-box list from an int count and per-message records. A zero-length
    /// payload skips decoding but still delivers an empty list to GlobalHome, so the screen can
    /// clear itself.
    /// </summary>
    public override bool ResponseGetInfoTeamLetterBox(int _LenData, byte[] _pszData) {
        List<STMessage> listSTMessage = new List<STMessage>();
        if (_LenData != 0) {
            _cIn.SetBuffer(_pszData);

            int numTeamLetterBox = _cIn.ReadInt();

            for (int i = 0; i < numTeamLetterBox; i++) {
                STMessage sTMessage = new STMessage();

                sTMessage.iIndex = _cIn.ReadInt();
                sTMessage.iLetterBoxID = _cIn.ReadInt();
                sTMessage.iLetterBoxType = _cIn.ReadShort();
                string strLetterBoxMessage = _cIn.ReadString(_cIn.ReadInt());
                // The message text is underscore-separated, and the first token is skipped before
                // the rest is read as key/value pairs. For example "M_name_Kim_count_3" yields
                // {name: Kim, count: 3}.
                string[] localizingList = strLetterBoxMessage.Split('_');
                sTMessage.dicLetterBoxMessage = new Dictionary<string, string>();
                // 첫번째 빼고
                int _i = 1;
                // The loop needs two tokens remaining, so a trailing key without a value is
                // dropped. A repeated key makes Dictionary.Add throw.
                while (_i + 1 < localizingList.Length) {
                    string key = localizingList[_i++];
                    string values = localizingList[_i++];
                    sTMessage.dicLetterBoxMessage.Add(key, values);
                }
                sTMessage.iItemID = _cIn.ReadInt();
                sTMessage.iItemType = _cIn.ReadShort();
                sTMessage.iFPoint = _cIn.ReadInt();
                sTMessage.iDPoint = _cIn.ReadInt();
                // Each date arrives as a uint and is kept both raw and wrapped in T3Time, so code
                // can use either form.
                sTMessage.lRegDate = _cIn.ReadUint();
                sTMessage.timeRegDate = new T3Time(sTMessage.lRegDate);
                sTMessage.lUseDate = _cIn.ReadUint();
                sTMessage.timeUseDate = new T3Time(sTMessage.lUseDate);
                sTMessage.lExpireDate = _cIn.ReadUint();
                sTMessage.timeExpireDate = new T3Time(sTMessage.lExpireDate);
                sTMessage.byUse = _cIn.ReadByte();
                sTMessage.iSendTeamID = _cIn.ReadInt();
                sTMessage.iSendUserNum = _cIn.ReadInt();
                // The sender name uses the same int-length-prefixed string format as the message
                // text.
                sTMessage.strSendTeamName = _cIn.ReadString(_cIn.ReadInt());
                sTMessage.iSendEmblemID = _cIn.ReadShort();

                listSTMessage.Add(sTMessage);
            }
        }

        if (null != GlobalHome._this) {
            GlobalHome._this.ResponseGetInfoTeamLetterBox(listSTMessage);
        }
        return true;
    }
    //-----------------------------------------------------------------------------
    // PreCondition : -
    // Post Condition : -
    // Comment : 메시지 확인
    //-----------------------------------------------------------------------------
    public override bool ResponsePopLetterTeamLetterBox(int _LenData, byte[] _pszData)
    {
        // An empty payload returns false straight away, so the Progress call at the end is not
        // reached on this path.
        if (_LenData == 0) return false;

        _cIn.SetBuffer(_pszData);

        // Each record is five ints: index, error code, item ID, log index and state. A
        // length-prefixed binary blob follows only when the error is 0 and the item ID is
        // positive, so the optional read must stay conditional or later records misalign.
        int nCount = _cIn.ReadInt();

        for (int i = 0; i < nCount; ++i) {
            int iIndex = _cIn.ReadInt();
            int iError = _cIn.ReadInt();
            int iItemIndex = _cIn.ReadInt();
            int iLogIndex = _cIn.ReadInt();
            int iState = _cIn.ReadInt();

            int iLen = 0;
            byte[] pszBinBuffer = null;
            if (iError == 0) {
                if (0 < iItemIndex) {
                    iLen = _cIn.ReadInt();
                    pszBinBuffer = _cIn.ReadBytes(iLen);
                }
            }
            else {
                // A popup is created only when none is held in _goPopupError, so with several
                // failing records only the first one shown sets the error code.
                if (_goPopupError == null) {
                    _goPopupError = PopupError.InstantiatePrefab(SRoot._this.gameObject,T3Popup.E_TYPE.OK) as PopupError;
                    _goPopupError.SetError(iError);
                }
            }

            // The item ID is looked up in the local catalog. No match, or an error, means no point
            // total is changed locally.
            Defines.STItems item = SharedData.listItems.Find(element => element._iItemID == iItemIndex);
            if (iError == 0 && item != null) {
                // A point total is credited only for these exact shop-index and item-type pairs: 1
                // with SHOP_ONLY_GP adds to GPoint, 2 with SHOP_ONLY_FP adds to FPoint, 4 with
                // SCOUT_POINT adds to DPoint, and 6 with SHOP_ONLY_SP adds to SocialPoint. Each
                // adds _iItemParam1.
                if (item._iShopIndex == 1 && item._iItemType == (int)Defines.E_ITEMTYPE.SHOP_ONLY_GP)
                    SharedData.stTeamInfo.iGPoint += item._iItemParam1;
                if (item._iShopIndex == 2 && item._iItemType == (int)Defines.E_ITEMTYPE.SHOP_ONLY_FP)
                    SharedData.stTeamInfo.iFPoint += item._iItemParam1;
                if (item._iShopIndex == 4 && item._iItemType == (int)Defines.E_ITEMTYPE.SCOUT_POINT)
                    SharedData.stTeamInfo.iDPoint += item._iItemParam1;
                if (item._iShopIndex == 6 && item._iItemType == (int)Defines.E_ITEMTYPE.SHOP_ONLY_SP)
                    SharedData.stTeamInfo.iSocialPoint += item._iItemParam1;
            }

            // Every record is forwarded, errors included, so the home screen can react to each
            // one. Failed records carry iLen 0 and a null buffer.
            if (null != GlobalHome._this) {
                GlobalHome._this.ResponsePopLetterTeamLetterBox2(iError, iIndex, iItemIndex, iLogIndex, iState, iLen, pszBinBuffer);
            }
        }

        // Called once after all records, not per record.
        AMisc.Progress(false, true);

        return true;
    }

    //-----------------------------------------------------------------------------
    // PreCondition : -
    // Post Condition : -
    // Comment : 메시지 확인2 - 개수 모드용
    //-----------------------------------------------------------------------------
    public override bool ResponsePopLetterTeamLetterBox2(int _LenData, byte[] _pszData) {
        // The record layout, error popup, point crediting and GlobalHome forwarding are the same
        // as in ResponsePopLetterTeamLetterBox, record for record.
        if (_LenData == 0) return false;

        _cIn.SetBuffer(_pszData);

        int nCount = _cIn.ReadInt();

        for (int i = 0; i < nCount; ++i) {
            int iIndex = _cIn.ReadInt();
            int iError = _cIn.ReadInt();
            int iItemIndex = _cIn.ReadInt();
            int iLogIndex = _cIn.ReadInt();
            int iState = _cIn.ReadInt();

            int iLen = 0;
            byte[] pszBinBuffer = null;
            if (iError == 0) {
                if (0 < iItemIndex) {
                    iLen = _cIn.ReadInt();
                    pszBinBuffer = _cIn.ReadBytes(iLen);
                }
            }
            else {
                if (_goPopupError == null) {
                    _goPopupError = PopupError.InstantiatePrefab(SRoot._this.gameObject,T3Popup.E_TYPE.OK) as PopupError;
                    _goPopupError.SetError(iError);
                }
            }

            Defines.STItems item = SharedData.listItems.Find(element => element._iItemID == iItemIndex);
            if (iError == 0 && item != null) {
                if (item._iShopIndex == 1 && item._iItemType == (int)Defines.E_ITEMTYPE.SHOP_ONLY_GP)
                    SharedData.stTeamInfo.iGPoint += item._iItemParam1;
                if (item._iShopIndex == 2 && item._iItemType == (int)Defines.E_ITEMTYPE.SHOP_ONLY_FP)
                    SharedData.stTeamInfo.iFPoint += item._iItemParam1;
                if (item._iShopIndex == 4 && item._iItemType == (int)Defines.E_ITEMTYPE.SCOUT_POINT)
                    SharedData.stTeamInfo.iDPoint += item._iItemParam1;
                if (item._iShopIndex == 6 && item._iItemType == (int)Defines.E_ITEMTYPE.SHOP_ONLY_SP)
                    SharedData.stTeamInfo.iSocialPoint += item._iItemParam1;
            }

            if (null != GlobalHome._this) {
                GlobalHome._this.ResponsePopLetterTeamLetterBox2(iError, iIndex, iItemIndex, iLogIndex, iState, iLen, pszBinBuffer);
            }
        }

        AMisc.Progress(false, true);
        return true;
    }

    //-----------------------------------------------------------------------------
    // PreCondition : -
    // Post Condition : -
    // Comment : 랭킹전 예약 취소
    //-----------------------------------------------------------------------------
    public override bool ResponseCancelRkMatching()
    {
        // The reply carries no data, and it returns true without changing any state.
        return true;
    }

    //-----------------------------------------------------------------------------
    // PreCondition : -
    // Post Condition : -
    // Comment : 월드투어 정보 받기
    //-----------------------------------------------------------------------------
    public override bool ResponseWtInfo(int lResult
        , int nLenAiTeamList, byte[] pszAiTeamList
        , int nLenWtInfo, byte[] pszWtInfo
        , int nLenWtDailyInfo, byte[] pszWtDailyInfo)
    {
        // If any of the three buffers is empty, a toast is shown and the whole reply is rejected,
        // so a partial world-tour state is never built.
        if (0 == nLenAiTeamList || 0 == nLenWtInfo || 0 == nLenWtDailyInfo)
        {
            BaseScene.Toast("WorldTour Server Is Downed", 3.0f);
            return false;
        }

        if (0 != nLenAiTeamList)
        {
            _cIn.SetBuffer(pszAiTeamList);

            // Team records come first, with a length-prefixed name; the two short fields follow
            // the item ID.
            int nCount = _cIn.ReadInt();
            var listWT = new List<Defines.STWorldTour>();
            for (int i = 0; i < nCount; ++i)
            {
                var stWT = new Defines.STWorldTour();
                stWT._iTeamID = _cIn.ReadInt();         //팀ID
                stWT._iUserNumber = _cIn.ReadInt();      //UserNumber
                stWT._strTeamName = _cIn.ReadString(_cIn.ReadInt());    //팀이름
                stWT._iEmblem = _cIn.ReadShort();       //엠블럼ID
                stWT._iWorldTourLevel = _cIn.ReadInt();  //레벨(화이트,브론즈,실버,골드,플래티넘,다이아)
                stWT._iItemID = _cIn.ReadInt();         //ItemID 
                stWT._iFund = _cIn.ReadShort();       //기금(100%,200%,300%)
                stWT._iDPoint = _cIn.ReadShort();      //DPoint(100%,200%,300%)
                listWT.Add(stWT);
            }


            // Each byte of pszWtInfo is expanded by Byte2Ints, and its first eight values are
            // assigned to consecutive teams. With 20 teams, 3 bytes give 24 slots, and the last 4
            // are skipped by the bounds check.
            int i2 = 0;
            int nIndex = 0;
            for(; i2 < nLenWtInfo; ++i2)
            {
                var Info = Byte2Ints(pszWtInfo[i2]);
                for(int j=0;j<8;++j)
                {
                    if (nIndex < listWT.Count)
                    {
                        listWT[nIndex++].iWtInfo = Info[j];
                    }
                    
                }
            }

            // The daily-info buffer is spread across the same team list in the same eight-per-byte
            // way, starting again from team 0.
            var iWtDInfo = 0;
            var iWtIndex = 0;
            for(; iWtDInfo < nLenWtDailyInfo; ++iWtDInfo)
            {
                var Info = Byte2Ints(pszWtDailyInfo[iWtDInfo]);
                for(int j=0;j < 8; ++j)
                {
                    if (iWtIndex < listWT.Count)
                    {
                        listWT[iWtIndex++].iDailyInfo = Info[j];
                    }
                    
                }
            }

            // The list goes to the tour screen or the global home, depending on the active scene's
            // name. A failed cast or a null scene is swallowed by the empty catch.
            try
            {
                if (GetScene().name.CompareTo("STour") == 0)
                {
                    ((STour)GetScene()).ResponseWtInfo(listWT);
                }
                if (GetScene().name.CompareTo("SGlobalHome") == 0)
                {
                    ((GlobalHome)GetScene()).ResponseWtInfo(listWT);
                }
            }
            catch
            {
                // do nothing
            }
        }


        return true;
    }


    //-----------------------------------------------------------------------------
    // PreCondition : -
    // Post Condition : -
    // Comment : 월드투어 리그 매칭 완료 알림
    //-----------------------------------------------------------------------------
    public override bool ResponseWorldTourMatch(int nTeamId1, int nTeamId2, int nWorldTourLevel, int nGamesId, int nScheduleId, int nGamesType, int nTime) {
        // Only the STour scene receives the match notice; in any other scene it is dropped.
        try
        {
            if (GetScene().name.CompareTo("STour") == 0) ((STour)GetScene()).ResponseWorldTourMatch(nTeamId1, nTeamId2, nWorldTourLevel, nGamesId, nScheduleId, nGamesType, nTime);

        }
        catch
        {
            // do nothing
        }

        return true;
    }

    //-----------------------------------------------------------------------------
    // PreCondition : -
    // Post Condition : -
    // Comment : 랭킹전 매칭 리스폰스
    //-----------------------------------------------------------------------------
    public override bool ResponseRkMatching(byte byState, int tTime)
    {
        // SRank takes priority. SDailyRank is notified only when no SRank instance exists.
        if (null != SRank._this) {
            SRank._this.ResponseRkMatching(byState, tTime);
        }
        else if (null != SDailyRank._this) {
            SDailyRank._this.ResponseRkMatching(byState, tTime);
        }

        return true;
    }

    //-----------------------------------------------------------------------------
    // PreCondition : -
    // Post Condition : -
    // Comment : 랭킹전 매칭 알림
    //-----------------------------------------------------------------------------
    public override bool ResponseRkMatch(int nTeamId1, int nTeamId2, int nGamesId, int nScheduleId, int nGamesType, int nTime)
    {
        return true;
    }

    /// <summary>
    /// The opponent name is decoded as UTF-8 from the whole byte array. Ranked and daily-ranked
    /// results go to their screens only when the game type matches that screen and the screen
    /// exists.
    /// </summary>
    public override bool ResponseMatchingResult(byte byHomeAway, int nOtherTeamID, int nLenOtherTeamName, byte[] pchOtherTeamName, int nOtherUserNum, short iOtherNation, int nOtherPoint, int nOtherRank, short iEmblem, int nGamesType, int nGamesLevel, int nGamesID, int nScheduleID, int nMatchTime, int nOtherTeamType, byte byLineUp) {

        string szName = Encoding.UTF8.GetString(pchOtherTeamName);

        if (nGamesType == (int)E_GAMESTYPE.AMARK && null != SRank._this) {
            SRank._this.ResponseMatchingResult(byHomeAway, szName, nOtherTeamID, nOtherUserNum, iOtherNation, nOtherPoint, nOtherRank, iEmblem, nGamesType, nGamesLevel, nGamesID, nScheduleID, nMatchTime, nOtherTeamType, byLineUp);
        }

        if (nGamesType == (int)E_GAMESTYPE.AMADR && null != SDailyRank._this) {
            SDailyRank._this.ResponseMatchingResult(byHomeAway, szName, nOtherTeamID, nOtherUserNum, iOtherNation, nOtherPoint, nOtherRank, iEmblem, nGamesType, nGamesLevel, nGamesID, nScheduleID, nMatchTime, nOtherTeamType, byLineUp);
        }

        // Only friendly matches with byHomeAway 0 are turned into a local schedule entry; every
        // other type only notifies screens.
        if (nGamesType == (int)E_GAMESTYPE.FRIENDLY_AM && byHomeAway == 0) {
            STSchedule item = new STSchedule();
            item.iGameID = nGamesID;
            item.iScheduleID = nScheduleID;
            item.lTime = nMatchTime;
            item.time = new T3Time(item.lTime);
            item.eGameType = (E_GAMESTYPE)nGamesType;
            item.iGameLevel = nGamesLevel;
            item.iGameNode = 0;
            item.usRound = 0;
            item.eHomeAway = (E_HOMEAWAY)byHomeAway;
            item.strTeamName = szName;
            item.uiTeamID = (uint)nOtherTeamID;
            item.iBJ = 0;
            item.iUserNumber = nOtherUserNum;
            item.iEmblem = iEmblem;
            item.eResult = Defines.E_RESULT.READY;

            item.eReward = Defines.E_REWARD_ICON.HIDE;

            // The team's friendly lineup goes into the slot for its own side, and the other side's
            // slot is set to 0.
            if (item.eHomeAway == E_HOMEAWAY.HOME) {
                item.byLineUp1 = SharedData.stTeamInfo.byFriendLineUp;
                item.byLineUp2 = 0; //Away는 없음
            } else {
                item.byLineUp1 = 0; //Home은 없음
                item.byLineUp2 = SharedData.stTeamInfo.byFriendLineUp;
            }

            // Adding and then sorting keeps listSchedule in ascending match-time order. List.Sort
            // is not stable, so entries with equal times may swap places.
            SharedData.listSchedule.Add(item);

            // 오름 차순 정렬
            SharedData.listSchedule.Sort(delegate(STSchedule a, STSchedule b) {
                return a.lTime.CompareTo(b.lTime);
            });
        }

        return true;
    }

    //-----------------------------------------------------------------------------
    // PreCondition : -
    // Post Condition : -
    // Comment : 리그 개시일 알림
    //-----------------------------------------------------------------------------
    public override bool NotifyGamesType(int lSize, byte[] pcBuffers) {
        // Reads a single int game type, triggers a schedule refresh, and shows a toast made of the
        // league name followed by a localized suffix.
        Debug2.Log("NotifyGamesType   " + lSize);
        // An empty buffer returns false without requesting a schedule or hiding progress.
        if (lSize == 0) {
            return false;
        }

        _cIn.SetBuffer(pcBuffers);

        E_GAMESTYPE notifyGamesType = (Defines.E_GAMESTYPE)_cIn.ReadInt();
        // 리그 스케줄 받기
        BaseScene._loginNet._kProxyCache.RequestLeagueSchedule2(Defines.E_SERVICE.CACHE);

        string toatString = string.Empty;
        // Rookie, amateur and pro regular leagues use suffix entry 1 of GAMETYPE_POSTPOSITION, and
        // every other game type uses entry 2.
        switch (notifyGamesType) {
            case E_GAMESTYPE.ROOKIELG:
            case E_GAMESTYPE.AMALG:
            case E_GAMESTYPE.PROLG:
                toatString = StringData.GetStringFromGameText(T3Lua.GetString("GAMETYPE_POSTPOSITION", 1));
                break;
            default:
                toatString = StringData.GetStringFromGameText(T3Lua.GetString("GAMETYPE_POSTPOSITION", 2));
                break;
        }

        string title = AMiscGame.GetLeagueName(notifyGamesType);
        BaseScene.Toast(string.Format("{0}{1}", title, toatString), 3.0f);
        AMisc.Progress(false, true);
        return true;
    }

    //-----------------------------------------------------------------------------
    // PreCondition : -
    // Post Condition : -
    // Comment : 매치시작 알림
    //-----------------------------------------------------------------------------
    public override bool NotifyMatchStart(int nTeamId1, int nTeamId2, int nGamesId, int nScheduleId, int nGamesType, int nTime)
    {
        // The schedule entry is matched on both schedule ID and game ID. If none matches, no local
        // state changes, but the scenes are still notified.
        STSchedule stSchedule = SharedData.listSchedule.Find(element => element.iScheduleID == nScheduleId && element.iGameID == nGamesId);

        if (null != stSchedule)
        {
            stSchedule.eResult = Defines.E_RESULT.PLAY;
            stSchedule.iGameID = nGamesId;
            stSchedule.iScheduleID = nScheduleId;
            stSchedule.eGameType = (Defines.E_GAMESTYPE)nGamesType;
            stSchedule.timeReal = new T3Time(nTime);
            // The opponent is whichever of the two team IDs is not this team: if iTeamID equals
            // nTeamId1 the opponent is nTeamId2, otherwise nTeamId1.
            stSchedule.uiTeamID = (SharedData.stTeamInfo.iTeamID == nTeamId1) ? (uint)nTeamId2 : (uint)nTeamId1;
        }

        try
        {
            // SMatch is tested on its own line. The remaining scenes form an else-if chain, so at
            // most one of them is notified.
            if (GetScene().name.CompareTo("SMatch") == 0) (GetScene() as SMatch).NotifyMatchStart(nTeamId1, nTeamId2, nGamesId, nScheduleId, nGamesType, nTime);
            if (GetScene().name.CompareTo("SRank") == 0) (GetScene() as SRank).NotifyMatchStart(nTeamId1, nTeamId2, nGamesId, nScheduleId, nGamesType, nTime);
            else if (GetScene().name.CompareTo("SDailyRank") == 0) (GetScene() as SDailyRank).NotifyMatchStart(nTeamId1, nTeamId2, nGamesId, nScheduleId, nGamesType, nTime);
            else if (GetScene().name.CompareTo("STour") == 0) (GetScene() as STour).NotifyMatchStart(nTeamId1, nTeamId2, nGamesId, nScheduleId, nGamesType, nTime);
            else if (GetScene().name.CompareTo("SSchedule") == 0) (GetScene() as SSchedule).NotifyMatchStart(nTeamId1, nTeamId2, nGamesId, nScheduleId, nGamesType, nTime);
        }
        catch
        {
            // do nothing
        }

        return true;
    }

    /// <summary>
    /// Reads the game ID and schedule ID. The two goal bytes are read only when the matching
    /// schedule entry is found, since nothing after them is read.
    /// </summary>
    public override bool NotifyLeagueResult(int lSize, byte[] pcBuffers) {
        _cIn.SetBuffer(pcBuffers);

        int iGameID = _cIn.ReadInt();
        int iScheduleID = _cIn.ReadInt();

        STSchedule stSchedule = SharedData.listSchedule.Find(element => element.iScheduleID == iScheduleID && element.iGameID == iGameID);

        if (null != stSchedule) {
            stSchedule.byGoal1 = _cIn.ReadByte();
            stSchedule.byGoal2 = _cIn.ReadByte();
            stSchedule.eResult = Defines.E_RESULT.RESULT;
            stSchedule.eReward = Defines.E_REWARD_ICON.SHOW;
            // Finished league and league-cup games trigger a player-info refresh; other game types
            // do not.
            switch (stSchedule.eGameType)
            {
                case E_GAMESTYPE.AMA3LGCUP:
                case E_GAMESTYPE.AMA2LGCUP:
                case E_GAMESTYPE.AMA1LGCUP:
                case E_GAMESTYPE.ROOKIELG:
                case E_GAMESTYPE.AMALG:
                case E_GAMESTYPE.PROLG:
                case E_GAMESTYPE.PROLGCUP:
                    // 선수 정보 갱신받기.
                    BaseScene._loginNet._kProxyCache.RequestPlayersInfo(Defines.E_SERVICE.CACHE, (int)vsmPlayer.DBAGENT_PLAYERS_INFO.PLAYER_INFO_REFRESH, 0, 0);
                    break;
            }
        }

        // The schedule screen is notified even when no matching entry was found.
        if (null != SSchedule._this) SSchedule._this.NotifyLeagueResult();
        return true;
    }

    //-----------------------------------------------------------------------------
    // PreCondition : -
    // Post Condition : -
    // Comment : 경기 구입권 정보 받기
    //-----------------------------------------------------------------------------
    public override bool ResponseInvenTicketInfo(
        int nCliTime,
        int nServerTime,
        int nSvrLastUpdateTime,
        int nLenInvenTicketInfo, byte[] pchInvenTicketInfo)
    {
        // Records the local receive time and the server time before anything else, so the timing
        // update happens even when the payload is empty.
        SRoot._fTimeLast = Time.realtimeSinceStartup;
        SharedData.PredictedServerTimeInSec = nServerTime;
        int ticketChargeTimeMin = T3Lua.GetInt("TICKET_CHARGE_TIME_MIN");
        // TICKET_CHARGE_TIME_MIN is clamped to 5–60 minutes, and values outside that range fall
        // back to 10.
        if (ticketChargeTimeMin < 5 || ticketChargeTimeMin > 60) ticketChargeTimeMin = 10;
        int ticketChargeTimeSec = ticketChargeTimeMin * 60;
        // The next ticket charge is the time left in the current period. With a 600 s period,
        // iServerTimeSec 10000 and a last update at 9100: 900 % 600 = 300 elapsed, 600 - 300 = 300
        // left, so the result is 10300.
        SharedData.iTicketUpdateTimeSec = SharedData.iServerTimeSec + (ticketChargeTimeSec - ((SharedData.iServerTimeSec - nSvrLastUpdateTime) % ticketChargeTimeSec));

        // An empty ticket payload returns false before the old tickets are removed, so the
        // existing tickets stay in listInven.
        if (nLenInvenTicketInfo == 0) return false;

        _cIn.SetBuffer(pchInvenTicketInfo);

        // The ticket rows are first copied into a separate list, because removing them while
        // enumerating listInven would throw. This makes the read below a full replacement of all
        // ticket rows.
        List<STInven> rowTicket = (from row in SharedData.listInven where row.sItemType == (int)E_ITEMTYPE.TICKET select row).ToList<STInven>();
        for (int i = 0; i < rowTicket.Count; ++i)
        {
            SharedData.listInven.Remove(rowTicket[i]);
        }

        // The ticket count is a short. The constructor arguments are evaluated left to right, so
        // their order is the wire order of each record.
        int nNum = _cIn.ReadShort();

        for (int i = 0; i < nNum; ++i)
        {
            STInven stInven = new STInven(
                _cIn.ReadShort(),
                _cIn.ReadInt(),
                _cIn.ReadShort(),
                _cIn.ReadShort(),
                _cIn.ReadInt(),
                _cIn.ReadByte(),
                _cIn.ReadShort(),
                _cIn.ReadInt(),
                _cIn.ReadInt(),
                _cIn.ReadInt(),
                _cIn.ReadInt(),
                _cIn.ReadInt(),
                0, // iParam1Value
                _cIn.ReadByte(),
                _cIn.ReadInt(),
                _cIn.ReadInt());
            //추가적 아이템 정보.
            Defines.STItems stItem = SharedData.listItems.Find(element => element._iItemID == stInven.iItemID);
            // Params 2–4 come from the item catalog. Param 1 is passed as 0, and if the catalog
            // has no such item these stay as the constructor left them.
            if (stItem != null) {
                stInven.iParam2Value = stItem._iItemParam2;
                stInven.iParam3Value = stItem._iItemParam3;
                stInven.iParam4Value = stItem._iItemParam4;
            }
            SharedData.listInven.Add(stInven);
        }

        // Recounts tickets for the title bar from the rebuilt inventory. This line assumes
        // GlobalHome._this exists.
        GlobalHome._this.titleBarManager.CalcTicketCount();

        AMisc.Progress(false, true);

        return true;
    }

    //-----------------------------------------------------------------------------
    // PreCondition : -
    // Post Condition : -
    // Comment : 경기 구입권 정보 받기2 - 개수 모드
    //-----------------------------------------------------------------------------
    public override bool ResponseInvenTicketInfo2(
        int nCliTime,
        int nServerTime,
        int nSvrLastUpdateTime,
        int nLenInvenTicketInfo, byte[] pchInvenTicketInfo) {
        // Same timing update, ticket replacement and catalog lookup as ResponseInvenTicketInfo.
        SRoot._fTimeLast = Time.realtimeSinceStartup;
        SharedData.PredictedServerTimeInSec = nServerTime;
        int ticketChargeTimeMin = T3Lua.GetInt("TICKET_CHARGE_TIME_MIN");
        if (ticketChargeTimeMin < 5 || ticketChargeTimeMin > 60) ticketChargeTimeMin = 10;
        int ticketChargeTimeSec = ticketChargeTimeMin * 60;
        SharedData.iTicketUpdateTimeSec = SharedData.iServerTimeSec + (ticketChargeTimeSec - ((SharedData.iServerTimeSec - nSvrLastUpdateTime) % ticketChargeTimeSec));

        if (nLenInvenTicketInfo == 0) return false;

        _cIn.SetBuffer(pchInvenTicketInfo);

        List<STInven> rowTicket = (from row in SharedData.listInven where row.sItemType == (int)E_ITEMTYPE.TICKET select row).ToList<STInven>();
        for (int i = 0; i < rowTicket.Count; ++i) {
            SharedData.listInven.Remove(rowTicket[i]);
        }

        int nNum = _cIn.ReadShort();

        for (int i = 0; i < nNum; ++i) {
            STInven stInven = new STInven(
                _cIn.ReadShort(),
                _cIn.ReadInt(),
                _cIn.ReadShort(),
                _cIn.ReadShort(),
                _cIn.ReadInt(),
                _cIn.ReadByte(),
                _cIn.ReadShort(),
                _cIn.ReadInt(),
                _cIn.ReadInt(),
                _cIn.ReadInt(),
                _cIn.ReadInt(),
                _cIn.ReadInt(),
                0, // iParam1Value
                _cIn.ReadByte(),
                _cIn.ReadInt(),
                _cIn.ReadInt());
            //추가적 아이템 정보.
            Defines.STItems stItem = SharedData.listItems.Find(element => element._iItemID == stInven.iItemID);
            if (stItem != null) {
                stInven.iParam2Value = stItem._iItemParam2;
                stInven.iParam3Value = stItem._iItemParam3;
                stInven.iParam4Value = stItem._iItemParam4;
            }
            SharedData.listInven.Add(stInven);
        }

        GlobalHome._this.titleBarManager.CalcTicketCount();

        AMisc.Progress(false, true);

        return true;
    }

    //-----------------------------------------------------------------------------
    // PreCondition : -
    // Post Condition : -
    // Comment : 튜토리얼 퀘스트 보상 받기
    //-----------------------------------------------------------------------------
    public override bool ResponseTutorialReward(int nIdx, int nTotalFund, int nTotalDPoint, uint lLenItems, byte[] pcItemsBuffer)
    {
        try
        {
            if (null != SRoot._this)
            {
                // Maps the quest index to a reward slot: the index TUTORIAL_START + 1 becomes slot
                // 0. Indices outside the array leave the flags unchanged.
                int iIdx = nIdx - (int)E_MISSIONS_INDEX.TUTORIAL_START - 1;
                if (0 <= iIdx && SharedData.abitTutorialReward.Length > iIdx)
                {
                    SharedData.abitTutorialReward[iIdx] = true;

                    AMisc.Progress(false, true);
                }

                // If the missions screen is open it handles the reward; otherwise the letter-box
                // count is requested again.
                if (null != HomeMissions._this)
                {
                    HomeMissions._this.ResponseTutorialReward(nIdx);
                }
                else
                {
                    BaseScene._loginNet._kProxyMessage.RequestLetterBoxCount(Defines.E_SERVICE.MESSAGE);
                }
            }
        }
        catch (Exception ex)
        {
            Debug.Log(ex.ToString());
        }

        return true;
    }

    //-----------------------------------------------------------------------------
    // PreCondition : -
    // Post Condition : -
    // Comment : 빌링 서버 Essential 체크
    //-----------------------------------------------------------------------------
    public override bool ResponseBillingCheck(int nStoreItemID, int nAppStoreItemID, int nLenOrderNum, byte[] pszOrderNum)
    {
        // Decodes only the first nLenOrderNum bytes of the order number as UTF-8.
        string strOrderNum = Encoding.UTF8.GetString(pszOrderNum, 0, nLenOrderNum);

        // Routed to the first existing screen in the order shop, card, global home.
        if (null != SShop._this)
        {
            SShop._this.ResponseBillingCheck(nStoreItemID, nAppStoreItemID, strOrderNum);
        }
        else if (null != SCard._this)
        {
            SCard._this.ResponseBillingCheck(nStoreItemID, nAppStoreItemID, strOrderNum);
        }
        else if (null != GlobalHome._this)
        {
            GlobalHome._this.ResponseBillingCheck(nStoreItemID, nAppStoreItemID, strOrderNum);
        }

        return true;
    }

    //-----------------------------------------------------------------------------
    // PreCondition : -
    // Post Condition : -
    // Comment : 빌링 서버 구입 확정
    //-----------------------------------------------------------------------------
    public override bool ResponseBillingCharge(int nStoreItemID,
        int nAppStoreItemID,
        int nLenOrderNum,
        byte[] pszOrderNum,
        int nLenAcptNo,
        byte[] pszAcptNo,
        int nLenAcptEncrypt,
        byte[] pszAcptEncrypt,
        int nChargeGoldenBall,
        int nTotalGoldenBall,
        int nBonusFund,
        int nTotalFund,
        int nBonusDPoint,
        int nTotalDPoint,
        int nBonusItemID,
        int nLenBonusItemInfo,
        byte[] pchBonusItemInfo)
    {
        // Progress is updated first, so it happens even if the tracking or dispatch below throws.
        AMisc.Progress(false, true);



        try {
            string shopItemId = nAppStoreItemID.ToString();

            var data = InappBilling.Instance.GetProductData(shopItemId);
            if(data != null)
            {
                Dictionary<string, string> eventValue = new Dictionary<string, string>();
                // Thousands separators are removed from the displayed price before it is sent as
                // revenue, e.g. "1,200" becomes "1200".
                string moneyFilter = data.price.Replace(",", string.Empty);
                string eventName = "af_purchase";
                eventValue.Add("af_revenue", moneyFilter);
                eventValue.Add("af_currency", data.currencyCode);
                eventValue.Add("af_quantity", "1");

                AppsFlyer.trackRichEvent(eventName, eventValue);
            }
            else
            {
                Debug.Log("AppsFlyer send error " + shopItemId);
            }


            // Unlike the billing check, the charge result is routed by the active scene's name
            // rather than by static instances.
            if (GetScene().name.CompareTo("SShop") == 0) 
            {
                ((SShop)GetScene()).ResponseBillingCharge(nStoreItemID, nTotalGoldenBall);
            }
            else if (GetScene().name.CompareTo("SCard") == 0) 
            {
                ((SCard)GetScene()).ResponseBillingCharge(nStoreItemID, nTotalGoldenBall);
            }
            else if(GetScene().name.CompareTo("SGlobalHome") == 0)
            {
                ((GlobalHome)GetScene()).ResponseBillingCharge(nStoreItemID, nTotalGoldenBall);
            }
        }
        catch (Exception e)
        {
            Debug2.Log(e.ToString());
        }
        // This sits outside the try, so the store purchase is consumed even when tracking or the
        // scene dispatch failed.
        InappBilling.Instance.ConsumeProduct(nAppStoreItemID.ToString());
        
        return true;
    }

    //-----------------------------------------------------------------------------
    // PreCondition : -
    // Post Condition : -
    // Comment : 빌링 서버 에러
    //-----------------------------------------------------------------------------
    public override bool ResponseBillingChargeError(int enumResult,
        int nStoreItemID,
        int nAppStoreItemID)
    {
        // Only the four server-side storage or confirmation errors consume the store purchase.
        // Every other result code leaves it unconsumed.
        switch ((E_BILLINGRESULT_TYPE)enumResult) {
            case E_BILLINGRESULT_TYPE.BILLING_REGIST_EXIST:
                // do nothing
                break;
            case E_BILLINGRESULT_TYPE.BILLING_SHOPITEMID_EXIST:
                // do nothing
                break;
            case E_BILLINGRESULT_TYPE.BILLING_ERR_EXIST_BILLING:
            case E_BILLINGRESULT_TYPE.BILLING_ERR_CREATE_RESTORE_RESERVE_FILE:
            case E_BILLINGRESULT_TYPE.BILLING_ERR_CONFIRM_FILE:
            case E_BILLINGRESULT_TYPE.BILLING_ERR_CONFIRM_WRITE:
                InappBilling.Instance.ConsumeProduct(nAppStoreItemID.ToString());
                break;
            case E_BILLINGRESULT_TYPE.BILLING_ERR_UNLOADED_CUSTCARD_INFO:
                // do nothing
                break;
            case E_BILLINGRESULT_TYPE.BILLING_ERR_ZERO_PRODUCT_INFO:
                break;
            default:
                break;
        }

        // Every error code, consumed or not, is then passed to the first existing screen in the
        // order shop, card, global home.
        if (null != SShop._this) {
            SShop._this.ResponseBillingChargeError(nStoreItemID, enumResult);
        }
        else if (null != SCard._this) {
            SCard._this.ResponseBillingChargeError(nStoreItemID, enumResult);
        }
        else if (null != GlobalHome._this) {
            GlobalHome._this.ResponseBillingChargeError(nStoreItemID, enumResult);
        }

        return true;
    }

    //-----------------------------------------------------------------------------
    // PreCondition : -
    // Post Condition : -
    // Comment : 튜토리얼 퀘스트 예약 완료
    //-----------------------------------------------------------------------------
    public override bool ResponseReserveTutorialQuest(int nIdx)
    {
        // With no missions screen open, the reservation reply has no effect.
        if (null != HomeMissions._this)
        {
            HomeMissions._this.ResponseReserveTutorialQuest(nIdx);
        }

        return true;
    }

    //-----------------------------------------------------------------------------
    // PreCondition : -
    // Post Condition : -
    // Comment : 튜토리얼 퀘스트 완료 정보 알림
    //-----------------------------------------------------------------------------
    public override bool NotifyTutorialQuestCompletionInfo(uint lLen, byte[] pcBuffers)
    {
        // Reads a short count, then an int quest index per entry, and marks each in-range index as
        // completed. Out-of-range indices are skipped.
        _cIn.SetBuffer(pcBuffers);

        int nNumQuest = _cIn.ReadShort();
        for (int i = 0; i < nNumQuest; ++i)
        {
            int nIndex = _cIn.ReadInt();

            if (0 <= nIndex && nIndex < SharedData.abitTutorial.Length)
            {
                SharedData.abitTutorial[nIndex] = true;
            }
        }

        return true;
    }

    //-----------------------------------------------------------------------------
    // PreCondition : -
    // Post Condition : -
    // Comment : 정규리그 시작시 리그 정보 받기
    //-----------------------------------------------------------------------------
    public override bool NotifyNewRegularLeagueInfo(int nGamesType, int nGamesLevel, int nLenPrevSeasionInfo, byte[] pszPrevSeasionInfo)
    {
        // Requests a fresh league table and schedule from the cache service.
        BaseScene._loginNet._kProxyCache.RequestLeagueTable2(Defines.E_SERVICE.CACHE);
        BaseScene._loginNet._kProxyCache.RequestLeagueSchedule2(Defines.E_SERVICE.CACHE);
        // 팀 레터박스 카운트 갱신 받기.
        BaseScene._loginNet._kProxyMessage.RequestLetterBoxCount(Defines.E_SERVICE.MESSAGE);
        return true;
    }

    /// <summary>
    /// The attendance count is kept both in SRoot for this session and in PlayerPrefs under
    /// "EventAttendDay", so it survives restarts.
    /// </summary>
    public override bool NotifyEventAttendanceInfo(int lAttendanceCount) {
        SRoot._iEventAttend = lAttendanceCount;

        PlayerPrefs.SetInt("EventAttendDay", lAttendanceCount);

        return true;
    }

    public override bool ResponseAttendceCount(int lAttendanceCount) {

        // A zero count returns false without saving or showing the attendance popup.
        if (lAttendanceCount == 0)
            return false;

        PlayerPrefs.SetInt("EventAttendDay", lAttendanceCount);

        // The popup is attached to GlobalHome, so this reply assumes the home screen exists.
        EventAttend.InstantiatePrefab(GlobalHome._this.gameObject, lAttendanceCount);

        return true;
    }
}
