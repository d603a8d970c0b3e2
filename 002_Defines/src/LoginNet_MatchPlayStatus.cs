/*
 * Decodes the server's in-match and challenge-mode messages and hands the results to whichever
 * scene singletons currently exist: SMatch, SChallengeNation, SGlobalTour, GlobalHome and
 * SChallenge. The handlers that parse a payload point the shared reader _cIn at it with SetBuffer
 * and read fields one after another, so the read order must match the server's layout exactly.
 * Tactics entries whose applying frame count is -1 are dropped before they reach SMatch. The
 * end-of-match handler builds the full result: scores, scorers, per-player stats and the
 * man-of-the-match flag. When no receiving scene exists, most handlers just return true, and two
 * of them ask the cache service for the league schedule instead.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public partial class LoginNet : BaseNet
{
   	////////////////////////////////////////////////////////////////////////////
	#region [경기중 알림 메시지 처리 - PROTOCOL_MATCH_PLAY_STATUS]
	
	public override bool ResponseMatchPlayStatus(int nServerId, int nGamesID, int nScheduleID, int nClientTime, int nServerCurrFrameCount, 
	int nLenBuff, byte [] pszBuff, byte byLineUp1, byte byLineUp2)
	{
		///////////////////////////////////////////////////////////
		// 인터넷 상태 체크 관련...
		MP1._bReceive = true;
		
		// 매칭이 시작해서 MatchPlayStatus가 처음 도착하면, 
		// STRealTimeTacticsInfo 리스트를 만든 후 SMatch의 이벤트 발생

		//B일정에 대한 시뮬레이션 응답 정보
		int iServerId = nServerId;
		// These locals copy the parameters unchanged, and the same values are written into every
		// tactics entry built below.
		int iGamesId  = nGamesID;
		int iScheduleId = nScheduleID;
		int iClientTime = nClientTime;
		int iServerCurrFrameCount = nServerCurrFrameCount;

		// 라인업 설정
		SMatch._stMatchInfo.eLineUp1 = (Defines.E_LINEUP)byLineUp1;
		// The lineups are written to the static match info before the SMatch instance is checked,
		// so they are stored even when no match scene is open.
		SMatch._stMatchInfo.eLineUp2 = (Defines.E_LINEUP)byLineUp2;

		Debug2.Log (string.Format("[MatchPlayStatus#2][ResponseMatchPlayStatus][ServerFrameCount:{0}]", iServerCurrFrameCount));

		// The list starts empty, so a status message with no buffer still reaches SMatch, with an
		// empty tactics list.
		List<Defines.STRealTimeTacticsInfo> listRealTimeTacticsInfo = new List<Defines.STRealTimeTacticsInfo>();
		if(0 < nLenBuff)
		{
			// This reuses the class-wide reader, which other handlers also point at their own
			// buffers.
			CIn cIn = _cIn;
			cIn.SetBuffer(pszBuff);
			
			// Each entry is laid out as: side byte, applying frame int, formation length int plus
			// bytes, lineup length int plus bytes.
			short nCntCId = cIn.ReadShort();
			for(int i=0; i < nCntCId; i++)
			{
				byte bySide = cIn.ReadByte();
				
				int nSendServerFrameCount = cIn.ReadInt();
				
				// The inner ReadInt runs first and supplies the byte count, so each array is read
				// as length-then-data.
				byte[] abyFormation = cIn.ReadBytes(cIn.ReadInt());
				byte[] abyLineup = cIn.ReadBytes(cIn.ReadInt());

				Defines.STRealTimeTacticsInfo RTTInfo = new Defines.STRealTimeTacticsInfo();

				RTTInfo.iServerId				= iServerId;
				RTTInfo.iGameId					= iGamesId;
				RTTInfo.iScheduleId				= iScheduleId;
				RTTInfo.imsReqClientTime		= iClientTime;
				// A status message carries no client frame, so this field is left at zero here,
				// unlike in the tactics handlers.
				RTTInfo.iReqClientFrameCount	= 0;
				RTTInfo.iServerCurrFrameCount	= iServerCurrFrameCount;
				RTTInfo.iServerApplyingFrameCount= nSendServerFrameCount;
				RTTInfo.bySide					= bySide;
				RTTInfo.abyFormation			= abyFormation;
				RTTInfo.abyLineup				= abyLineup;

				// The entry's bytes are read before this check, so skipping a -1 entry keeps the
				// reader aligned for the entries after it.
				if(RTTInfo.iServerApplyingFrameCount == -1)
				{
					continue;
				}

				listRealTimeTacticsInfo.Add(RTTInfo);
			}
		}

		// 클라이언트에서 경기 시작 시간을 보정해서(서버와 시간 차이) 정해진 시간에 경기 시작 하도록 조정
		// 경기 시작 보정 시간(초) = (서버가 경기를 시작한 프레임 / 경기 초당 프레임) * -1 : (ex.144 / 48 * -1 = -3초)
		// 의도 : 이미 경기 시작된 경우 과거로 향하도록 보정 함.
		float correctionTime = (float)iServerCurrFrameCount / 48f * -1f;
		
		// Unity's unscaled real time since startup, in seconds; the start time is computed on the
		// same clock. Example: a current time of 100 s and a server frame of 144 give a start time
		// of 100 + (-3) = 97 s.
		float currTime = Time.realtimeSinceStartup;
		
		// With no match scene, the method returns before the start time and network gap are
		// recorded.
		if(!SMatch._this)
		{
			return true;
		}
		SMatch._this._fMatchStartTime = currTime + correctionTime;
		Debug2.Log (string.Format("[MatchPlayStatus][CurrTime:{0}][Set StartTime:{1}][WaitTime:{2}][ServerCurrFrameCount:{3}]", currTime , SMatch._this._fMatchStartTime, correctionTime, iServerCurrFrameCount));
		
		
		// < 네트워크 상태 체크 관련...>
		SMatch._this._fResClientTimeMatchPlayStatus = Time.realtimeSinceStartup;
		
		float fReqClientTimeSeconds = nClientTime * 0.001f;		// ms -> Seconds로 변환 
		
		// The network gap is the response time minus the echoed request time, both in seconds.
		// Example: a response at 12.5 s with nClientTime 12000 ms gives a gap of 0.5 s.
		SMatch._this._fGapTimeNetwork = (SMatch._this._fResClientTimeMatchPlayStatus - (fReqClientTimeSeconds));
		
		// SMatch 이벤트 발생
		if(SMatch._this)
		{
			// Both the tactics list, possibly empty, and the server's current frame reach SMatch,
			// which uses them after the start time has been set above.
			SMatch._this.ResponseMatchPlayStatus(listRealTimeTacticsInfo, iServerCurrFrameCount);			
		}
		
		return true;
	}
	#endregion  // NETWORK 받기
	
		
	//////////////////////////////////////////////////////////////////////////
	#region [경기 작전 관련 메시지 처리 - PROTOCOL_CHANGE_TACTICS ]
	//unsigned_int	nServerId,
	//unsigned_int	nGamesID,
	//unsigned_int	nScheduleID,
	//unsigned_int	iClientTime,
	//unsigned_int	nClientFrameCount,
	//unsigned_int	nServerCurrFrameCount,
	//unsigned_int	nServerApplyingFrameCount,
	//byte			byinSide,
	//unsigned_short	nLenBuff,		// Content.size()
	//Content			pBuffer, 		// MyTacticsInfo::ConvertToString() Content <=> byte배열사용
	//unsigned_short	nLenSqBox, 		// SqBox.size()
	//Content			pSqBox,			// SqBox
	//int				nResult 		// 0:성공, -1:이미 같은 작전입니다.
	public override bool ResponseChangeTactics(int nServerId, int nGamesID, int nScheduleID, int nClientTime, int nClientFrameCount, 
	int nServerCurrFrameCount, int nServerApplyingFrameCount, byte byinSide, int nLenBuff, byte [] pszBuff, int nLenSqBox, byte [] pszSqBox, int nResult)
	{		
		// Answers this client's own tactics change; the formation and lineup arrive as separate
		// buffers instead of being parsed from one payload.
		Debug2.Log (string.Format("[ChangeTactics#2][ResponseChangeTactics]"));

		int iServerId = nServerId;
		int iGamesId  = nGamesID;
		int iScheduleId = nScheduleID;
		int iClientTime = nClientTime;
		int iClientFrameCount = nClientFrameCount;
		int iServerCurrFrameCount = nServerCurrFrameCount;
		int iServerApplyingFrameCount = nServerApplyingFrameCount;

		byte bySide = byinSide;
		byte [] abyFormation = pszBuff;
		byte [] abyLineup = pszSqBox;
		int iResult = nResult;

		// A nonzero result (per the header, -1 means the tactics are already the same) only shows
		// a three-second toast; processing continues, and the entry is still forwarded below.
		if(iResult != 0)	// 변경 불가
		{	
			// Game text 5074 is used when it is loaded; otherwise a fallback string is shown.
			if(StringData.dicGameText.ContainsKey(5074))
			{
				BaseScene.Toast(StringData.dicGameText[5074].GetDesc(), 3);
			}
			else
			{
				BaseScene.Toast(string.Format("GameText[{0}]", "?붿껌 ?ㅽ뙣"), 3);
			}
		}
		
		
		// 전술 정보 구조체(Map에 add)
		Defines.STRealTimeTacticsInfo RTTInfo = new Defines.STRealTimeTacticsInfo();

		RTTInfo.iServerId 				= iServerId;
		RTTInfo.iGameId					= iGamesId;
		RTTInfo.iScheduleId				= iScheduleId;
		RTTInfo.imsReqClientTime		= iClientTime;
		RTTInfo.iReqClientFrameCount	= iClientFrameCount;
		RTTInfo.iServerCurrFrameCount	= iServerCurrFrameCount;
		RTTInfo.iServerApplyingFrameCount= iServerApplyingFrameCount;
		RTTInfo.bySide					= bySide;
		RTTInfo.abyFormation			= abyFormation;
		RTTInfo.abyLineup				= abyLineup;

		// A -1 applying frame ends the handler without notifying SMatch, the same rule as in the
		// status handler.
		if(RTTInfo.iServerApplyingFrameCount == -1)
		{
			return true;
		}

		if(SMatch._this)
		{
			// SMatch receives the whole entry, including the request client time and frame echoed
			// back by the server.
			SMatch._this.ResponseChangeTactics(RTTInfo);
		}
		
		return true;
	}
	
	//unsigned_int	iServerId,
	//unsigned_int	nGamesID,
	//unsigned_int	nScheduleID,
	//unsigned_int	iClientTime,
	//unsigned_int	iClientFrameCount,
	//unsigned_int	iServerCurrFrameCount,
	//unsigned_int	iServerApplyingFrameCount,
	//byte			byinSide,
	//unsigned_short	iLenBuff,		// Content.size()
	//Content			pBuffer, 		// MyTacticsInfo::ConvertToString() Content <=> byte배열사용
	//unsigned_short	iLenSqBox, 		// SqBox.size()
	//Content			pSqBox			// SqBox

	//-- 상대편의 변경된 전술 -
	//Notify_ChangeTactics		//--- 서브에서 클라로...< 상대편의 변경된 전술 >
	public override bool NotifyChangeTactics(int nServerId, int nGamesID, int nScheduleID, int nClientTime, int nClientFrameCount, 
		int nServerCurrFrameCount, int nServerApplyingFrameCount, byte byinSide, int nLenBuff, byte [] pszBuff, int nLenSqBox, byte [] pszSqBox)
	{		
		// Receives the opponent's tactics change; it builds the same entry as
		// ResponseChangeTactics but carries no result code.
		Debug2.Log (string.Format("[NotifyChangeTactics]"));
		int iServerId = nServerId;
		int iGamesId  = nGamesID;
		int iScheduleId = nScheduleID;
		int iClientTime = nClientTime;
		int iClientFrameCount = nClientFrameCount;
		int iServerCurrFrameCount = nServerCurrFrameCount;
		int iServerApplyingFrameCount = nServerApplyingFrameCount;

		byte bySide = byinSide;
		byte [] abyFormation = pszBuff;
		byte [] abyLineup = pszSqBox;
		
		
		Defines.STRealTimeTacticsInfo RTTInfo = new Defines.STRealTimeTacticsInfo();
		
		RTTInfo.iServerId				= iServerId;
		RTTInfo.iGameId					= iGamesId;
		RTTInfo.iScheduleId				= iScheduleId;
		RTTInfo.imsReqClientTime		= iClientTime;
		RTTInfo.iReqClientFrameCount	= iClientFrameCount;
		RTTInfo.iServerCurrFrameCount	= iServerCurrFrameCount;
		RTTInfo.iServerApplyingFrameCount= iServerApplyingFrameCount;
		RTTInfo.bySide					= bySide;
		RTTInfo.abyFormation			= abyFormation;
		RTTInfo.abyLineup				= abyLineup;


		// Entries with a -1 applying frame are dropped here too.
		if(RTTInfo.iServerApplyingFrameCount == -1)
		{
			return true;
		}

		if(SMatch._this)
		{
			// Unlike ResponseChangeTactics, the game and schedule IDs are also passed as separate
			// arguments.
			SMatch._this.NotifyChangeTactics(nGamesID, nScheduleID, RTTInfo);
		}
		
		return true;
	}
	#endregion
	
	
	
	////////////////////////////////////////////////////////////////////////
	#region [경기 스킵하기- ResponseSkipWtMatch]
	//unsigned_int   nServerId,
	//unsigned_int	 nGamesId,
	//unsigned_int	 nScheduleId,
	public override bool ResponseSkipWtMatch(int nServerId, int nGamesId, int nScheduleId)
	{
		// Only forwards the skip confirmation; nothing is decoded.
		if(SMatch._this)
		{
			SMatch._this.ResponseSkipWtMatch(nServerId, nGamesId, nScheduleId);
		}
		return true;
	}
	#endregion
	
	////////////////////////////////////////////////////////////////////////
	#region [경기 끝났다는 메시지 - PROTOCOL_END_MATCH]
	public override bool NotifyEndMatch(int nGamesId, int nScheduleId, int nLenBuff, byte [] pszBuff)
	{
		// An empty payload shows an error toast with the length and returns false before the
		// reader is touched.
		if(nLenBuff == 0)
		{
			BaseScene.Toast("ERROR : NotifyEndMatch Length = "+nLenBuff, 3);
			return false;
		}

		Defines.STLeagueMatch eMatchPlay = new Defines.STLeagueMatch ();
		CIn cIn = _cIn;
		cIn.SetBuffer(pszBuff);
		
		// Both teams' base fields come first, then both teams' colours, then both Set2 blocks; the
		// sections are interleaved per team, so this order must match the server.
		eMatchPlay.stTeam1.Set(ref cIn);
		eMatchPlay.stTeam2.Set(ref cIn);
		eMatchPlay.stTeam1.SetTeamColor(ref cIn);
		eMatchPlay.stTeam2.SetTeamColor(ref cIn);
		eMatchPlay.stTeam1.Set2(ref cIn);
		eMatchPlay.stTeam2.Set2(ref cIn);
		
		// 득점자 
		byte byGoalCnt = cIn.ReadByte();
		// A byte-sized count prefixes the regular-time scorer records.
		for( int i=0; i < byGoalCnt; i++ )
		{
			eMatchPlay.listGoal.Add(new Defines.STLeagueMatch.STLeagueMatchGoal (ref cIn));
		}
		
		byte byExtraCnt = cIn.ReadByte();
		for( int i=0; i < byExtraCnt; i++ )
		{
			// 연장, 승부차기 득점자
			eMatchPlay.listExtraGoal.Add(new Defines.STLeagueMatch.STLeagueMatchExtraGoal (ref cIn));
			
			// Only extra-time and shoot-out records with byISGOAL == 1 add to iGoalPK. The goal
			// goes to team 1 when the team ID matches, and to team 2 otherwise.
			if (1 == eMatchPlay.listExtraGoal[i].byISGOAL)
			{
				if(eMatchPlay.stTeam1.iTeamID == eMatchPlay.listExtraGoal[i].iTEAMID)
				{
					eMatchPlay.stTeam1.iGoalPK += 1;
				}
				else
				{
					eMatchPlay.stTeam2.iGoalPK += 1;
				}
			}
		}
		
		// Maps each player ID to its license number so the goal records can be named once the
		// player list is read. Player IDs must be unique in the message, because Dictionary.Add
		// throws on a repeated key.
		Dictionary<ulong, int> _dicPlayerID = new Dictionary<ulong, int>();
		Defines.STLeagueMatch.STMatchPlayer MatchPlayer;
		Defines.STLeagueMatch.STMatchPlayer MomPlayer = null;
		Defines.STLeagueMatch.STMatchPlayer MomPlayer2 = null;
		// 선수파싱 - 결과창 선수 최신 정보를 포함해서 보낸다.
		int playercount = cIn.ReadByte();
		for(int i=0; i<playercount; i++)
		{
			Defines.STPlayer Player = new Defines.STPlayer();

			Player.iTeamID = cIn.ReadInt();
			Player.iLicenseNumber = cIn.ReadInt();
			Player.ui64PlayerID = cIn.ReadUint64();
			// One formation value is read and stored for all three lineups.
			int nteamformation = cIn.ReadShort();
			Player.SetTeamFormation(Defines.E_LINEUP.FIRST, nteamformation);
			Player.SetTeamFormation(Defines.E_LINEUP.SECOND, nteamformation);
			Player.SetTeamFormation(Defines.E_LINEUP.THIRD	, nteamformation);
			Player.eBestPosAbType = (Defines.E_PLAYER_POS_AB)(cIn.ReadByte());
			Player.iCostLevel	= cIn.ReadByte();
			Player.iMaxCostLevel= cIn.ReadByte();
			Player.iAge	= cIn.ReadByte();
			Player.iHeight = cIn.ReadByte();
			Player.iWeight = cIn.ReadByte();
			Player.ePlayerNationID = (Defines.E_NATION)(cIn.ReadShort());
			Player.byPlayingClubID = cIn.ReadByte();
			Player.ePlayerCardGrade = (Defines.E_CARDGRADE)(cIn.ReadByte());
			Player.iNationality = cIn.ReadShort();
			Player.iResID = cIn.ReadInt();
			
			// 선수 이름 별도로 구하도록
			_dicPlayerID.Add(Player.ui64PlayerID, Player.iLicenseNumber);
			
			int[] afAbilitys = new int[24];
			
			// The stat blocks are read in this order: abilities, position values, enchant values.
			AMiscGame.SetPlayerStat(Player.eBestPosAbType, ref Player.aiAbValues, ref cIn);
			AMiscGame.SetPlayerPosition(ref Player.afPosAbValues, ref cIn);
			AMiscGame.SetPlayerStat(Player.eBestPosAbType, ref Player.aiAbValuesEnchant, ref cIn);
			// The enchant level is the sum of the first four enchant values, taken before the
			// awakening stats are added below. Example: 1, 2, 0 and 3 give a level of 6.
			Player.iEnchantLevel = Player.aiAbValuesEnchant[0] + Player.aiAbValuesEnchant[1] + Player.aiAbValuesEnchant[2] + Player.aiAbValuesEnchant[3] ;

			// 각성 스탯
			cIn.ReadBytes(20);				// Dummy
			
			cIn.ReadBytes(20);				// Dummy
			
			// A third stat block is read into a temporary 24-slot array and added element by
			// element onto the enchant values, so aiAbValuesEnchant needs at least 24 entries.
			AMiscGame.SetPlayerStat(Player.eBestPosAbType, ref afAbilitys, ref cIn);
			
			for (int idx = 0; idx < 24; idx++)
			{
				Player.aiAbValuesEnchant[idx] += afAbilitys[idx];
			}

			//인게임 코칭스태프
			int nSize = cIn.ReadInt();
			for (int j = 0; j < nSize; j++)
			{
				Player.aiEvaluation[j] = cIn.ReadByte();
			}
			
			MatchPlayer = new Defines.STLeagueMatch.STMatchPlayer();
			// The match record's own fields follow the evaluation bytes in the buffer; its
			// condition then becomes the player's health.
			MatchPlayer.Parser(ref cIn);
			MatchPlayer.stPlayer = Player;
			MatchPlayer.iTeamID = Player.iTeamID;
			MatchPlayer.uiPlayerID = Player.ui64PlayerID;
			Player.iHealth = MatchPlayer.sCondition;

			// Mom 설정
			if (eMatchPlay.stTeam1.iTeamID == MatchPlayer.iTeamID)
			{
				if (null == MomPlayer)
					MomPlayer = MatchPlayer;
				
				if (MomPlayer.fPoint <= MatchPlayer.fPoint)
					MomPlayer = MatchPlayer;
				
				eMatchPlay.listMatchPlayer1.Add(MatchPlayer);
			}
			else
			{
				if (null == MomPlayer2)
					MomPlayer2 = MatchPlayer;
				
				if (MomPlayer2.fPoint <= MatchPlayer.fPoint)
					MomPlayer2 = MatchPlayer;
				
				eMatchPlay.listMatchPlayer2.Add(MatchPlayer);
			}	
		}
		
		// Mom 정보 설정
		if (null != MomPlayer && null != MomPlayer2)
		{
			if (eMatchPlay.stTeam1.byGOAL > eMatchPlay.stTeam2.byGOAL)
			{
				MomPlayer.bMom = true;
			}
			else if (eMatchPlay.stTeam1.byGOAL < eMatchPlay.stTeam2.byGOAL)
			{
				MomPlayer2.bMom = true;
			}
			else
			{
				if (MomPlayer.fPoint > MomPlayer2.fPoint)
				{
					MomPlayer.bMom = true;
				}
				else
				{
					MomPlayer2.bMom = true;
				}
			}	
		}
		
		// 득점 이벤트 정보에 이름 설정
		for(int j=0;j<eMatchPlay.listGoal.Count;j++)
		{
			eMatchPlay.listGoal[j].SetName(_dicPlayerID);
		}
		for(int j=0;j<eMatchPlay.listExtraGoal.Count;j++)
		{
			eMatchPlay.listExtraGoal[j].SetName(_dicPlayerID);
		}

		// reward index
		eMatchPlay.iReward1 = cIn.ReadByte();
		eMatchPlay.iReward2 = cIn.ReadByte();
				
		eMatchPlay.stTeam1.iUserNumber = cIn.ReadInt();
		eMatchPlay.stTeam2.iUserNumber = cIn.ReadInt();
		eMatchPlay.stTeam1.iEmblem = cIn.ReadShort();
		eMatchPlay.stTeam2.iEmblem = cIn.ReadShort();


		cIn.ReadInt ();
		cIn.ReadInt ();
		                            
		
		// 리그 경기일정 요청 시점 체크
		Defines.STSchedule pScheduleInfo = SharedData.listSchedule.Find( element => element.iGameID == nGamesId && element.iScheduleID == nScheduleId );
		if(null == pScheduleInfo)
		{
			// 캐시로 리그스케줄 다시 요청
			BaseScene._loginNet._kProxyCache.RequestLeagueSchedule2(Defines.E_SERVICE.CACHE);
		}

		// Any exception thrown by SMatch.NotifyEndMatch is swallowed, and the handler returns true
		// either way.
		try
		{
			if(null != SMatch._this)
			{
				SMatch._this.NotifyEndMatch(nGamesId, nScheduleId, eMatchPlay);
			}
		}
		catch
		{
		}
		
		return true;
	}
	#endregion

	////////////////////////////////////////////////////////////////////////
	#region [매치진행중에 컨디션 발생하면 알려주는 메시지 - PROTOCOL_PLAYERS_ABCONDITION]
	//unsigned_short	m_OneTeam_PlayerCount;
	//ArrayDeclare(PlayerCondition, _STMatchPlayer_, m_OneTeam_PlayerCount)
	//{
	//	unsigned_int64	PlayerUID;
	//char		sCondition;
	//}
	public override bool NotifyPlayersAbCondition(uint lLen, byte[] pcBuffers)
	{
		// An empty buffer returns false without reading.
		if(lLen == 0) return false;

		CIn cIn = _cIn;
		cIn.SetBuffer(pcBuffers);
		
		// The count is a short, and each entry is a 64-bit player ID followed by a condition byte.
		int nCount = cIn.ReadShort();
		for (int i = 0; i < nCount; i++)
		{
			ulong nPlayerID = cIn.ReadUint64();
			byte nCondition = cIn.ReadByte();
			
			// Only the user's own team list is searched. An unknown ID is logged and skipped, and
			// since both fields are already read, the entries after it still parse correctly.
			List<Defines.STPlayer> listPlayer = SharedData.stTeamInfo.listPlayer.Where(row => row.ui64PlayerID == nPlayerID).ToList();
			if (0 >= listPlayer.Count)
			{
				Debug2.Log("[NotifyPlayersAbCondition][Player is not.][PlayerId:"+nPlayerID+"]");
				continue;
			}
			
			// Only the first match is updated.
			Defines.STPlayer pPlayer = listPlayer[0];
			pPlayer.iHealth = nCondition;
		}
		
		return true;
	}
	#endregion
	
	#region [4대륙컵 - 다음대륙 조건체크 - PROTOCOL_WC_MATCH]
	public override bool ResponseWcMatch(int nTeamId1, int nTeamId2, int nChallengeIndex
								, int nChallengeContinent, int nChallengeNation, int nChallengeLevel
								, int nGamesId, int nScheduleId, int nGamesType, int nTime)
	{
		// With no challenge-nation scene, a league schedule refresh is requested from the cache
		// service instead.
		if(SChallengeNation._this != null)
		{
			SChallengeNation._this.ResponseWcMatch(nTeamId1, nTeamId2, nChallengeIndex, nChallengeContinent, nChallengeNation
												, nChallengeLevel, nGamesId, nScheduleId, nGamesType, nTime);
		}
		else
		{
			BaseScene._loginNet._kProxyCache.RequestLeagueSchedule2(Defines.E_SERVICE.CACHE);
		}
		
		return true;
	}
	#endregion

	//////////////////////////////////////////////////////////////////////////
	#region [4대륙컵 대륙별 국가 정보 리스트 - PROTOCOL_WC_NATION_INFO_RES]
	//unsigned_int	lResult,				// 0:success, -:error number
	//unsigned_int	nContinent,				// NULL == error
	//unsigned_int	nLenNationList,			// STWCNation Size * nNationCount
	//Content		pszNationList,			// array of STWCNation
	//unsigned_int	nLenWcInfo, 			// bit array
	//Content		pszWcInfo				// bit array
	public override bool ResponseWcNationInfo(int lResult, int nContinent, int nLenNationList, byte[] pszNationList, int nLenWcInfo, byte[] pszWcInfo)
	{
		// Any nonzero result returns false and notifies no screen.
		if( lResult != 0 )
		{	return false;	}

		Dictionary<int, Defines.STWCNation> dicNation = new Dictionary<int, Defines.STWCNation>();
		int iClearCountTotal;
		int iNationCount;
		iClearCountTotal = 0 ;
		iNationCount = 0 ;
		// An empty nation list leaves both totals at zero and the dictionary empty, but every
		// receiver is still notified.
		if(nLenNationList != 0)
		{
			_cIn.SetBuffer(pszNationList);
			CIn cIn = _cIn;
			
			// The payload starts with the total clear count and the nation count; each nation then
			// has four ints: index, reward item, clear count and total count.
			iClearCountTotal = cIn.ReadInt();
			iNationCount = cIn.ReadInt();
			for(int i=0; i < iNationCount; i++)
			{
				int iNationIndex	= cIn.ReadInt();
				int iRewardItemID	= cIn.ReadInt();
				int iClearCount		= cIn.ReadInt();
				int iTotalCount		= cIn.ReadInt();
				Defines.STWCNation stNation = new Defines.STWCNation();
				stNation.iNationIndex 	= iNationIndex;
				stNation.iRewardItemID	= iRewardItemID;
				stNation.iClearCount	= iClearCount;
				stNation.iTotalCount	= iTotalCount;
				// If a nation index repeats, the first entry is kept.
				if(!dicNation.ContainsKey(iNationIndex))
				{
					dicNation.Add(iNationIndex, stNation);
				}
			}
		}
		// BitArray numbers bits from the low bit of byte 0 upward. The bit array is passed only to
		// SChallenge.
		System.Collections.BitArray bitNation = new System.Collections.BitArray(pszWcInfo);

		// Each receiver that exists is notified in turn; none of them excludes the others.
		if(SGlobalTour.Instance != null)
		{
			SGlobalTour.Instance.ResponseWcNationInfo(dicNation);
			
		}
		if(GlobalHome._this != null)
		{
			GlobalHome._this.NextNationUIShow(dicNation);
		}
		if(SChallenge._this != null)
		{
			SChallenge._this.ResponseWcNationInfo(nContinent, iClearCountTotal, iNationCount, dicNation, bitNation);
		}
		return true;

	}
	#endregion
	
	////////////////////////////////////////////////////////////////////////
	#region [4대륙컵 대륙 정보 리스트 - PROTOCOL_WC_CONTINENT_INFO_RES]
	//unsigned_int	lResult,				// 0:success, 1:fail
	//unsigned_int	nLenContinentList,		// STWCContinent Size * nCount
	//Content		pszContinentList,		// array of STWCContinent
	//unsigned_int	nLenWcInfo, 			// bit array
	//Content		pszWcInfo				// bit array
	public override bool ResponseWcContinentInfo(int lResult, int nLenContinentList, byte[] pszContinentList, int nLenWcInfo, byte[] pszWcInfo)
	{
		// A nonzero result returns false before anything is parsed.
		if( lResult != 0 )
		{	return false;	}

		List<Defines.STWCContinent> listContinent = new  List<Defines.STWCContinent> ();
		// It stays -1 when the continent list is empty.
		int iIsVictory = -1;
		if(nLenContinentList != 0)
		{
			_cIn.SetBuffer(pszContinentList);
			CIn cIn = _cIn;
			
			iIsVictory = cIn.ReadInt();
			int nCount = cIn.ReadInt();
			for(int i=0; i < nCount; i++)
			{
				int iContinentNum	= cIn.ReadInt();
				int iRewardItemID	= cIn.ReadInt();
				Defines.STWCContinent stContinent = new Defines.STWCContinent();
				stContinent.iContinentNum	= iContinentNum;
				stContinent.iRewardItemID	= iRewardItemID;

				listContinent.Add(stContinent);
			}
		}
		// Each continent's clear flag is the bit at its continent number. Example: continent 3
		// reads bit 3 of byte 0 (value 8), and continent 9 reads bit 1 of byte 1.
		System.Collections.BitArray bitContinent = new System.Collections.BitArray(pszWcInfo);
		for(int i=0; i<listContinent.Count ; i++)
		{
			listContinent[i].bClear = bitContinent[(int)listContinent[i].iContinentNum];
		}
		

		if(SGlobalTour.Instance != null)
		{
			SGlobalTour.Instance.ResponseWcContinentInfo(listContinent);
		}
		if(GlobalHome._this != null)
		{
			GlobalHome._this.NextChallengeNationUIShow(listContinent);
		}
		if(SChallenge._this != null)
		{
			SChallenge._this.ResponseWcContinentInfo(iIsVictory, listContinent, bitContinent);
		}
		
		return true;	
	}
	#endregion
}
