/*
 * Every request follows the same path: rewind the shared writer _kOut, push the arguments in a
 * fixed order, check the writer with IsValid, then hand the service byte, the request id and the
 * writer's bytes to the BaseNet given to the constructor. The push order in each method is the
 * payload layout, so the receiver has to read the fields back in that same order. If IsValid
 * fails, the method returns false and Send is not called; otherwise it returns whatever Send
 * returns. All methods share one writer, so one call must finish before the next begins.
 */
namespace __OCF_PROXY__
{
	/// <summary>
	/// Encodes cache requests (ids 1000 to 1077) into one reused writer, rewound at the start of
	/// every call; each request goes out on the service its caller passes.
	/// </summary>
	public class CCli2Cache
	{	
		//.... Static value
		public static ushort __ENUM_FUNCTION_TYPE_Ping__ = 1000;
		/// <summary>
		/// The ids count up by one from Ping's 1000, in the order the constants are listed, so
		/// RequestGameLogin is 1001 and RequestCheckScene 1002.
		/// </summary>
		public static ushort __ENUM_FUNCTION_TYPE_RequestGameLogin__ = 1001;
		public static ushort __ENUM_FUNCTION_TYPE_RequestCheckScene__ = 1002;
		public static ushort __ENUM_FUNCTION_TYPE_RequestPushTokenInfo__ = 1003;
		/// <summary>
		/// A trailing 2 marks a separate request with its own id, not an overload of another
		/// method.
		/// </summary>
		public static ushort __ENUM_FUNCTION_TYPE_RequestTeamBaseInfo2__ = 1004;
		public static ushort __ENUM_FUNCTION_TYPE_RequestPlayersInfo__ = 1005;
		public static ushort __ENUM_FUNCTION_TYPE_RequestInven2__ = 1006;
		public static ushort __ENUM_FUNCTION_TYPE_RequestInvenTicketInfo2__ = 1007;
		public static ushort __ENUM_FUNCTION_TYPE_RequestLeagueSchedule2__ = 1008;
		public static ushort __ENUM_FUNCTION_TYPE_RequestLeagueTable2__ = 1009;
		public static ushort __ENUM_FUNCTION_TYPE_RequestLeagueMatchResult2__ = 1010;
		public static ushort __ENUM_FUNCTION_TYPE_RequestLeagueRankingInfo__ = 1011;
		public static ushort __ENUM_FUNCTION_TYPE_RequestLeagueDailyRankingInfo__ = 1012;
		public static ushort __ENUM_FUNCTION_TYPE_RequestDailyRankInfo__ = 1013;
		/// <summary>
		/// The Rk ids 1014 and 1015 pair up below: the daily one sends a games id before the lineup
		/// byte, and the other sends the lineup byte alone.
		/// </summary>
		public static ushort __ENUM_FUNCTION_TYPE_RequestDailyRkMatching__ = 1014;
		public static ushort __ENUM_FUNCTION_TYPE_RequestRkMatching__ = 1015;
		public static ushort __ENUM_FUNCTION_TYPE_RequestEventInfo__ = 1016;
		public static ushort __ENUM_FUNCTION_TYPE_RequestWtInfo__ = 1017;
		public static ushort __ENUM_FUNCTION_TYPE_RequestWtMatching__ = 1018;
		public static ushort __ENUM_FUNCTION_TYPE_RequestWcContinentInfo__ = 1019;
		public static ushort __ENUM_FUNCTION_TYPE_RequestWcNationInfo__ = 1020;
		public static ushort __ENUM_FUNCTION_TYPE_RequestWcTeamInfo__ = 1021;
		public static ushort __ENUM_FUNCTION_TYPE_RequestWcMatching__ = 1022;
		public static ushort __ENUM_FUNCTION_TYPE_RequestCupInfo__ = 1023;
		public static ushort __ENUM_FUNCTION_TYPE_RequestCupMatchInfo__ = 1024;
		public static ushort __ENUM_FUNCTION_TYPE_RequestCupRoundInfo2__ = 1025;
		public static ushort __ENUM_FUNCTION_TYPE_RequestParticipationInCup__ = 1026;
		public static ushort __ENUM_FUNCTION_TYPE_RequestCupSeasonTopRecord__ = 1027;
		public static ushort __ENUM_FUNCTION_TYPE_RequestRankingSeasonTopRecord__ = 1028;
		public static ushort __ENUM_FUNCTION_TYPE_RequestBest11__ = 1029;
		public static ushort __ENUM_FUNCTION_TYPE_RequestPlayersRank2__ = 1030;
		public static ushort __ENUM_FUNCTION_TYPE_RequestOtherTeamInfo__ = 1031;
		public static ushort __ENUM_FUNCTION_TYPE_RequestOtherTeamHistory__ = 1032;
		public static ushort __ENUM_FUNCTION_TYPE_RequestMatchInfo2__ = 1033;
		public static ushort __ENUM_FUNCTION_TYPE_RequestMatchReward__ = 1034;
		public static ushort __ENUM_FUNCTION_TYPE_RequestChangeLineUp__ = 1035;
		public static ushort __ENUM_FUNCTION_TYPE_RequestSimpleToTo__ = 1036;
		public static ushort __ENUM_FUNCTION_TYPE_RequestBuyItem__ = 1037;
		public static ushort __ENUM_FUNCTION_TYPE_RequestBuyGachaItem__ = 1038;
		/// <summary>
		/// 1038 and 1039 both carry an empty payload, so only the id tells these two gacha requests
		/// apart.
		/// </summary>
		public static ushort __ENUM_FUNCTION_TYPE_RequestBuyGachaItem2__ = 1039;
		public static ushort __ENUM_FUNCTION_TYPE_RequestUseItem__ = 1040;
		public static ushort __ENUM_FUNCTION_TYPE_RequestTabjoyBonus__ = 1041;
		public static ushort __ENUM_FUNCTION_TYPE_RequestBillingCheck__ = 1042;
		public static ushort __ENUM_FUNCTION_TYPE_RequestReleasePlayer__ = 1043;
		public static ushort __ENUM_FUNCTION_TYPE_RequestPowerUp__ = 1044;
		public static ushort __ENUM_FUNCTION_TYPE_RequestPowerUp2__ = 1045;
		public static ushort __ENUM_FUNCTION_TYPE_RequestUpgradeStat__ = 1046;
		public static ushort __ENUM_FUNCTION_TYPE_RequestUpgradePos__ = 1047;
		public static ushort __ENUM_FUNCTION_TYPE_RequestTrade__ = 1048;
		public static ushort __ENUM_FUNCTION_TYPE_RequestListFriend__ = 1049;
		public static ushort __ENUM_FUNCTION_TYPE_RequestListFriend2__ = 1050;
		public static ushort __ENUM_FUNCTION_TYPE_RequestListRFriend__ = 1051;
		public static ushort __ENUM_FUNCTION_TYPE_RequestAddFriend__ = 1052;
		public static ushort __ENUM_FUNCTION_TYPE_RequestAllowFriend__ = 1053;
		public static ushort __ENUM_FUNCTION_TYPE_RequestDelFriend__ = 1054;
		public static ushort __ENUM_FUNCTION_TYPE_RequestSearchFriend__ = 1055;
		public static ushort __ENUM_FUNCTION_TYPE_RequestSendFriendPoint__ = 1056;
		public static ushort __ENUM_FUNCTION_TYPE_RequestFriendMatch__ = 1057;
		public static ushort __ENUM_FUNCTION_TYPE_RequestFriendMatch2__ = 1058;
		public static ushort __ENUM_FUNCTION_TYPE_RequestAddPlatformFriend__ = 1059;
		public static ushort __ENUM_FUNCTION_TYPE_RequestDelPlatformFriend__ = 1060;
		public static ushort __ENUM_FUNCTION_TYPE_RequestInviteToFriend__ = 1061;
		public static ushort __ENUM_FUNCTION_TYPE_RequestSendPresentToFriend__ = 1062;
		public static ushort __ENUM_FUNCTION_TYPE_RequestListMissionPreceed__ = 1063;
		public static ushort __ENUM_FUNCTION_TYPE_RequestReserveQuest__ = 1064;
		public static ushort __ENUM_FUNCTION_TYPE_RequestRewardQuest__ = 1065;
		public static ushort __ENUM_FUNCTION_TYPE_RequestRewardMission__ = 1066;
		public static ushort __ENUM_FUNCTION_TYPE_RequestReserveTutorialQuest__ = 1067;
		public static ushort __ENUM_FUNCTION_TYPE_RequestTutorialReward__ = 1068;
		public static ushort __ENUM_FUNCTION_TYPE_RequestTutorialSkip__ = 1069;
		public static ushort __ENUM_FUNCTION_TYPE_RequestTotalRecordInfo__ = 1070;
		public static ushort __ENUM_FUNCTION_TYPE_RequestOtherLeagueSchedule2__ = 1071;
		public static ushort __ENUM_FUNCTION_TYPE_RequestTeamTacticAndPositionAndTeamColor__ = 1072;
		public static ushort __ENUM_FUNCTION_TYPE_RequestFixKeyPlayer__ = 1073;
		public static ushort __ENUM_FUNCTION_TYPE_RequestTacticAutoChangeOption__ = 1074;
		public static ushort __ENUM_FUNCTION_TYPE_RequestReserveTeamName__ = 1075;
		public static ushort __ENUM_FUNCTION_TYPE_RequestPreCreateTeam__ = 1076;
		/// <summary>
		/// The list ends here at 1077. These fields are static and not readonly, so each method
		/// sends whatever value the field holds when it is called.
		/// </summary>
		public static ushort __ENUM_FUNCTION_TYPE_RequestCreateTeam__ = 1077;

		//.... Member value
		private BaseNet _kIf;
		/// <summary>
		/// One writer is created with the object and reused by every request method; no method
		/// creates another.
		/// </summary>
		private COut _kOut = new COut();

		//.... Implementation
		public CCli2Cache (BaseNet kNet)
		{
			// Every request goes out through this BaseNet. It is not checked for null here, so a
			// null would only fail at the first Send reached.
			_kIf = kNet;
		}

		//-------------------------------------------------------------------
		// Function
		//-------------------------------------------------------------------
		public bool Ping(byte _byServiceType_)
		{
			// The writer is rewound first so that this request's bytes do not follow on from the
			// previous request's.
			_kOut.ResetSeek();
			// Ping pushes nothing, so IsValid alone decides between returning false and sending an
			// empty payload with id 1000.
			if(!_kOut.IsValid())
				return false;

			// A false result can come from the IsValid check above or from Send itself; callers
			// cannot tell which.
			return _kIf.Send(_byServiceType_, __ENUM_FUNCTION_TYPE_Ping__, _kOut.ToArray());
		}
		public bool RequestGameLogin(byte _byServiceType_)
		{
			_kOut.ResetSeek();
			if(!_kOut.IsValid())
				return false;

			// Like Ping, this sends an empty payload; only the service byte and id 1001 go out.
			return _kIf.Send(_byServiceType_, __ENUM_FUNCTION_TYPE_RequestGameLogin__, _kOut.ToArray());
		}
		public bool RequestCheckScene(byte _byServiceType_, int nScenePriority)
		{
			_kOut.ResetSeek();
			// Push returns the writer, so pushes chain and end in a single IsValid check; here the
			// payload is just the int nScenePriority.
			if(!_kOut.Push(nScenePriority).IsValid())
				return false;

			return _kIf.Send(_byServiceType_, __ENUM_FUNCTION_TYPE_RequestCheckScene__, _kOut.ToArray());
		}
		public bool RequestPushTokenInfo(byte _byServiceType_, int nLenPushToken, byte[] pchPushToken, byte byLanguage)
		{
			_kOut.ResetSeek();
			// The token goes out as a length and array pair, followed by byLanguage. The caller
			// supplies nLenPushToken; it is not taken from the array here.
			if(!_kOut.Push(nLenPushToken, pchPushToken).Push(byLanguage).IsValid())
				return false;

			return _kIf.Send(_byServiceType_, __ENUM_FUNCTION_TYPE_RequestPushTokenInfo__, _kOut.ToArray());
		}
		public bool RequestTeamBaseInfo2(byte _byServiceType_, int lRevision = 0)
		{
			_kOut.ResetSeek();
			// lRevision defaults to 0 but is always pushed, so the payload holds one int even when
			// the caller leaves it out.
			if(!_kOut.Push(lRevision).IsValid())
				return false;

			return _kIf.Send(_byServiceType_, __ENUM_FUNCTION_TYPE_RequestTeamBaseInfo2__, _kOut.ToArray());
		}
		public bool RequestPlayersInfo(byte _byServiceType_, int nRevisionType, int lRevisionA, int lRevisionB)
		{
			_kOut.ResetSeek();
			// Three ints in the order nRevisionType, lRevisionA, lRevisionB. Two swapped arguments
			// would still pass IsValid, so the mistake would only show up at the receiver.
			if(!_kOut.Push(nRevisionType).Push(lRevisionA).Push(lRevisionB).IsValid())
				return false;

			return _kIf.Send(_byServiceType_, __ENUM_FUNCTION_TYPE_RequestPlayersInfo__, _kOut.ToArray());
		}
		public bool RequestInven2(byte _byServiceType_)
		{
			_kOut.ResetSeek();
			// Empty payload under id 1006.
			if(!_kOut.IsValid())
				return false;

			return _kIf.Send(_byServiceType_, __ENUM_FUNCTION_TYPE_RequestInven2__, _kOut.ToArray());
		}
		public bool RequestInvenTicketInfo2(byte _byServiceType_, int nCliTime)
		{
			_kOut.ResetSeek();
			// nCliTime is a plain int from the caller; nothing here reads a clock.
			if(!_kOut.Push(nCliTime).IsValid())
				return false;

			return _kIf.Send(_byServiceType_, __ENUM_FUNCTION_TYPE_RequestInvenTicketInfo2__, _kOut.ToArray());
		}
		public bool RequestLeagueSchedule2(byte _byServiceType_)
		{
			_kOut.ResetSeek();
			// RequestLeagueSchedule2 and RequestLeagueTable2 both send empty payloads, under ids
			// 1008 and 1009.
			if(!_kOut.IsValid())
				return false;

			return _kIf.Send(_byServiceType_, __ENUM_FUNCTION_TYPE_RequestLeagueSchedule2__, _kOut.ToArray());
		}
		public bool RequestLeagueTable2(byte _byServiceType_)
		{
			_kOut.ResetSeek();
			if(!_kOut.IsValid())
				return false;

			return _kIf.Send(_byServiceType_, __ENUM_FUNCTION_TYPE_RequestLeagueTable2__, _kOut.ToArray());
		}
		public bool RequestLeagueMatchResult2(byte _byServiceType_, int nGamesId, int nScheduleId, int nGamesType, int nPrevSeasonRecord)
		{
			_kOut.ResetSeek();
			// The layout is games id, schedule id, games type, then nPrevSeasonRecord.
			// RequestMatchInfo2 and RequestMatchReward push the same first three fields in the
			// same order.
			if(!_kOut.Push(nGamesId).Push(nScheduleId).Push(nGamesType).Push(nPrevSeasonRecord).IsValid())
				return false;

			return _kIf.Send(_byServiceType_, __ENUM_FUNCTION_TYPE_RequestLeagueMatchResult2__, _kOut.ToArray());
		}
		public bool RequestLeagueRankingInfo(byte _byServiceType_)
		{
			_kOut.ResetSeek();
			// Empty payload under id 1011.
			if(!_kOut.IsValid())
				return false;

			return _kIf.Send(_byServiceType_, __ENUM_FUNCTION_TYPE_RequestLeagueRankingInfo__, _kOut.ToArray());
		}
		public bool RequestLeagueDailyRankingInfo(byte _byServiceType_, int nGamesId)
		{
			_kOut.ResetSeek();
			// One int, nGamesId, under id 1012.
			if(!_kOut.Push(nGamesId).IsValid())
				return false;

			return _kIf.Send(_byServiceType_, __ENUM_FUNCTION_TYPE_RequestLeagueDailyRankingInfo__, _kOut.ToArray());
		}
		public bool RequestDailyRankInfo(byte _byServiceType_)
		{
			_kOut.ResetSeek();
			if(!_kOut.IsValid())
				return false;

			return _kIf.Send(_byServiceType_, __ENUM_FUNCTION_TYPE_RequestDailyRankInfo__, _kOut.ToArray());
		}
		public bool RequestDailyRkMatching(byte _byServiceType_, int nGamesId, byte byLineUp)
		{
			_kOut.ResetSeek();
			// nGamesId comes before the byLineUp byte. RequestRkMatching below sends the lineup
			// byte on its own.
			if(!_kOut.Push(nGamesId).Push(byLineUp).IsValid())
				return false;

			return _kIf.Send(_byServiceType_, __ENUM_FUNCTION_TYPE_RequestDailyRkMatching__, _kOut.ToArray());
		}
		public bool RequestRkMatching(byte _byServiceType_, byte byLineUp)
		{
			_kOut.ResetSeek();
			// The payload is the single byte byLineUp.
			if(!_kOut.Push(byLineUp).IsValid())
				return false;

			return _kIf.Send(_byServiceType_, __ENUM_FUNCTION_TYPE_RequestRkMatching__, _kOut.ToArray());
		}
		public bool RequestEventInfo(byte _byServiceType_)
		{
			_kOut.ResetSeek();
			if(!_kOut.IsValid())
				return false;

			return _kIf.Send(_byServiceType_, __ENUM_FUNCTION_TYPE_RequestEventInfo__, _kOut.ToArray());
		}
		public bool RequestWtInfo(byte _byServiceType_)
		{
			_kOut.ResetSeek();
			// Empty payload under id 1017. RequestWtMatching below carries the fields.
			if(!_kOut.IsValid())
				return false;

			return _kIf.Send(_byServiceType_, __ENUM_FUNCTION_TYPE_RequestWtInfo__, _kOut.ToArray());
		}
		public bool RequestWtMatching(byte _byServiceType_, int nWorldTourLevel, byte byLineUp)
		{
			_kOut.ResetSeek();
			// An int followed by a lineup byte, the same shape as RequestWcMatching, with
			// nWorldTourLevel as the int.
			if(!_kOut.Push(nWorldTourLevel).Push(byLineUp).IsValid())
				return false;

			return _kIf.Send(_byServiceType_, __ENUM_FUNCTION_TYPE_RequestWtMatching__, _kOut.ToArray());
		}
		public bool RequestWcContinentInfo(byte _byServiceType_)
		{
			_kOut.ResetSeek();
			// Empty payload under id 1019. The next two Wc requests each add one int.
			if(!_kOut.IsValid())
				return false;

			return _kIf.Send(_byServiceType_, __ENUM_FUNCTION_TYPE_RequestWcContinentInfo__, _kOut.ToArray());
		}
		public bool RequestWcNationInfo(byte _byServiceType_, int nContinent)
		{
			_kOut.ResetSeek();
			// One int, nContinent. RequestWcTeamInfo below has the same shape with nNation.
			if(!_kOut.Push(nContinent).IsValid())
				return false;

			return _kIf.Send(_byServiceType_, __ENUM_FUNCTION_TYPE_RequestWcNationInfo__, _kOut.ToArray());
		}
		public bool RequestWcTeamInfo(byte _byServiceType_, int nNation)
		{
			_kOut.ResetSeek();
			if(!_kOut.Push(nNation).IsValid())
				return false;

			return _kIf.Send(_byServiceType_, __ENUM_FUNCTION_TYPE_RequestWcTeamInfo__, _kOut.ToArray());
		}
		public bool RequestWcMatching(byte _byServiceType_, int nChallengeLevel, byte byLineUp)
		{
			_kOut.ResetSeek();
			// nChallengeLevel, then the byLineUp byte.
			if(!_kOut.Push(nChallengeLevel).Push(byLineUp).IsValid())
				return false;

			return _kIf.Send(_byServiceType_, __ENUM_FUNCTION_TYPE_RequestWcMatching__, _kOut.ToArray());
		}
		public bool RequestCupInfo(byte _byServiceType_, byte byReqType)
		{
			_kOut.ResetSeek();
			// RequestCupInfo and RequestCupMatchInfo both carry one byte, byReqType; only their
			// ids, 1023 and 1024, differ.
			if(!_kOut.Push(byReqType).IsValid())
				return false;

			return _kIf.Send(_byServiceType_, __ENUM_FUNCTION_TYPE_RequestCupInfo__, _kOut.ToArray());
		}
		public bool RequestCupMatchInfo(byte _byServiceType_, byte byReqType)
		{
			_kOut.ResetSeek();
			if(!_kOut.Push(byReqType).IsValid())
				return false;

			return _kIf.Send(_byServiceType_, __ENUM_FUNCTION_TYPE_RequestCupMatchInfo__, _kOut.ToArray());
		}
		public bool RequestCupRoundInfo2(byte _byServiceType_, int nGamesId, int nGamesType, int nRound)
		{
			_kOut.ResetSeek();
			// Games id, then games type, then round. Unlike RequestMatchInfo2 there is no schedule
			// id, and the type comes second rather than third.
			if(!_kOut.Push(nGamesId).Push(nGamesType).Push(nRound).IsValid())
				return false;

			return _kIf.Send(_byServiceType_, __ENUM_FUNCTION_TYPE_RequestCupRoundInfo2__, _kOut.ToArray());
		}
		public bool RequestParticipationInCup(byte _byServiceType_, int nGamesId, int nGamesType)
		{
			_kOut.ResetSeek();
			// The same first two fields as RequestCupRoundInfo2, without the round.
			if(!_kOut.Push(nGamesId).Push(nGamesType).IsValid())
				return false;

			return _kIf.Send(_byServiceType_, __ENUM_FUNCTION_TYPE_RequestParticipationInCup__, _kOut.ToArray());
		}
		public bool RequestCupSeasonTopRecord(byte _byServiceType_)
		{
			_kOut.ResetSeek();
			if(!_kOut.IsValid())
				return false;

			return _kIf.Send(_byServiceType_, __ENUM_FUNCTION_TYPE_RequestCupSeasonTopRecord__, _kOut.ToArray());
		}
		public bool RequestRankingSeasonTopRecord(byte _byServiceType_)
		{
			_kOut.ResetSeek();
			// RequestCupSeasonTopRecord and RequestRankingSeasonTopRecord both send empty
			// payloads, under ids 1027 and 1028.
			if(!_kOut.IsValid())
				return false;

			return _kIf.Send(_byServiceType_, __ENUM_FUNCTION_TYPE_RequestRankingSeasonTopRecord__, _kOut.ToArray());
		}
		public bool RequestBest11(byte _byServiceType_, int nGamesType, int nParam)
		{
			_kOut.ResetSeek();
			// Games type comes first, then nParam.
			if(!_kOut.Push(nGamesType).Push(nParam).IsValid())
				return false;

			return _kIf.Send(_byServiceType_, __ENUM_FUNCTION_TYPE_RequestBest11__, _kOut.ToArray());
		}
		public bool RequestPlayersRank2(byte _byServiceType_, int nGamesType, int nGamesLevel)
		{
			_kOut.ResetSeek();
			// Games type, then nGamesLevel. This is the same two-int shape as RequestBest11, under
			// id 1030.
			if(!_kOut.Push(nGamesType).Push(nGamesLevel).IsValid())
				return false;

			return _kIf.Send(_byServiceType_, __ENUM_FUNCTION_TYPE_RequestPlayersRank2__, _kOut.ToArray());
		}
		public bool RequestOtherTeamInfo(byte _byServiceType_, int nUserNum, int nTeamID)
		{
			_kOut.ResetSeek();
			// User number, then team id. RequestOtherTeamHistory and RequestOtherLeagueSchedule2
			// send the same two ints under their own ids.
			if(!_kOut.Push(nUserNum).Push(nTeamID).IsValid())
				return false;

			return _kIf.Send(_byServiceType_, __ENUM_FUNCTION_TYPE_RequestOtherTeamInfo__, _kOut.ToArray());
		}
		public bool RequestOtherTeamHistory(byte _byServiceType_, int nUserNum, int nTeamID)
		{
			_kOut.ResetSeek();
			if(!_kOut.Push(nUserNum).Push(nTeamID).IsValid())
				return false;

			return _kIf.Send(_byServiceType_, __ENUM_FUNCTION_TYPE_RequestOtherTeamHistory__, _kOut.ToArray());
		}
		public bool RequestMatchInfo2(byte _byServiceType_, int nGamesId, int nScheduleId, int nGamesType)
		{
			_kOut.ResetSeek();
			// The payload matches RequestMatchReward below: games id, schedule id, games type.
			if(!_kOut.Push(nGamesId).Push(nScheduleId).Push(nGamesType).IsValid())
				return false;

			return _kIf.Send(_byServiceType_, __ENUM_FUNCTION_TYPE_RequestMatchInfo2__, _kOut.ToArray());
		}
		public bool RequestMatchReward(byte _byServiceType_, int nGamesId, int nScheduleId, int nGamesType)
		{
			_kOut.ResetSeek();
			if(!_kOut.Push(nGamesId).Push(nScheduleId).Push(nGamesType).IsValid())
				return false;

			return _kIf.Send(_byServiceType_, __ENUM_FUNCTION_TYPE_RequestMatchReward__, _kOut.ToArray());
		}
		public bool RequestChangeLineUp(byte _byServiceType_, int nGamesType, int nGamesId, int nScheduleId, int nTeamId, byte byLineUp)
		{
			_kOut.ResetSeek();
			// Here games type is pushed first, then games id, schedule id, team id and the
			// byLineUp byte. Passing the arguments in the order used by the match requests above
			// would put the type where the receiver expects the games id.
			if(!_kOut.Push(nGamesType).Push(nGamesId).Push(nScheduleId).Push(nTeamId).Push(byLineUp).IsValid())
				return false;

			return _kIf.Send(_byServiceType_, __ENUM_FUNCTION_TYPE_RequestChangeLineUp__, _kOut.ToArray());
		}
		public bool RequestSimpleToTo(byte _byServiceType_, int nGamesId, int nScheduleId, int nGamesType, byte byPredictedResult)
		{
			_kOut.ResetSeek();
			// The three match fields in the usual id, schedule, type order, followed by the byte
			// byPredictedResult.
			if(!_kOut.Push(nGamesId).Push(nScheduleId).Push(nGamesType).Push(byPredictedResult).IsValid())
				return false;

			return _kIf.Send(_byServiceType_, __ENUM_FUNCTION_TYPE_RequestSimpleToTo__, _kOut.ToArray());
		}
		public bool RequestBuyItem(byte _byServiceType_, int nStoreItemID, int nLenBuyInfo, byte[] pchBuyInfo)
		{
			_kOut.ResetSeek();
			// The store item id comes before the length and array pair, so the receiver reads the
			// int before the sized buffer.
			if(!_kOut.Push(nStoreItemID).Push(nLenBuyInfo, pchBuyInfo).IsValid())
				return false;

			return _kIf.Send(_byServiceType_, __ENUM_FUNCTION_TYPE_RequestBuyItem__, _kOut.ToArray());
		}
		public bool RequestBuyGachaItem(byte _byServiceType_)
		{
			_kOut.ResetSeek();
			if(!_kOut.IsValid())
				return false;

			return _kIf.Send(_byServiceType_, __ENUM_FUNCTION_TYPE_RequestBuyGachaItem__, _kOut.ToArray());
		}
		public bool RequestBuyGachaItem2(byte _byServiceType_)
		{
			_kOut.ResetSeek();
			if(!_kOut.IsValid())
				return false;

			return _kIf.Send(_byServiceType_, __ENUM_FUNCTION_TYPE_RequestBuyGachaItem2__, _kOut.ToArray());
		}
		public bool RequestUseItem(byte _byServiceType_, short iInvenSlotID, int nLenUseInfo, byte[] pchUseInfo)
		{
			_kOut.ResetSeek();
			// The slot id comes first, then the sized use-info buffer.
			if(!_kOut.Push(iInvenSlotID).Push(nLenUseInfo, pchUseInfo).IsValid())
				return false;

			return _kIf.Send(_byServiceType_, __ENUM_FUNCTION_TYPE_RequestUseItem__, _kOut.ToArray());
		}
		public bool RequestTabjoyBonus(byte _byServiceType_, int nBonus)
		{
			_kOut.ResetSeek();
			// One int, nBonus, exactly as the caller passes it.
			if(!_kOut.Push(nBonus).IsValid())
				return false;

			return _kIf.Send(_byServiceType_, __ENUM_FUNCTION_TYPE_RequestTabjoyBonus__, _kOut.ToArray());
		}
		public bool RequestBillingCheck(byte _byServiceType_, int nStoreItemID, byte byAppStore)
		{
			_kOut.ResetSeek();
			// Store item id, then the byAppStore byte. RequestBuyItem also starts with the store
			// item id but follows it with a buffer instead.
			if(!_kOut.Push(nStoreItemID).Push(byAppStore).IsValid())
				return false;

			return _kIf.Send(_byServiceType_, __ENUM_FUNCTION_TYPE_RequestBillingCheck__, _kOut.ToArray());
		}
		public bool RequestReleasePlayer(byte _byServiceType_, long i64PlayerID)
		{
			_kOut.ResetSeek();
			// Player ids are long. RequestReleasePlayer, both PowerUp requests and both Upgrade
			// requests are the only ones that push 64-bit fields.
			if(!_kOut.Push(i64PlayerID).IsValid())
				return false;

			return _kIf.Send(_byServiceType_, __ENUM_FUNCTION_TYPE_RequestReleasePlayer__, _kOut.ToArray());
		}
		public bool RequestPowerUp(byte _byServiceType_, long i64PlayerID, long i64PlayerIDConsumed)
		{
			_kOut.ResetSeek();
			// The first player id is followed by the consumed one. RequestPowerUp2 sends the same
			// pair under id 1045.
			if(!_kOut.Push(i64PlayerID).Push(i64PlayerIDConsumed).IsValid())
				return false;

			return _kIf.Send(_byServiceType_, __ENUM_FUNCTION_TYPE_RequestPowerUp__, _kOut.ToArray());
		}
		public bool RequestPowerUp2(byte _byServiceType_, long i64PlayerID, long i64PlayerIDConsumed)
		{
			_kOut.ResetSeek();
			if(!_kOut.Push(i64PlayerID).Push(i64PlayerIDConsumed).IsValid())
				return false;

			return _kIf.Send(_byServiceType_, __ENUM_FUNCTION_TYPE_RequestPowerUp2__, _kOut.ToArray());
		}
		public bool RequestUpgradeStat(byte _byServiceType_, long i64PlayerID, byte byStat)
		{
			_kOut.ResetSeek();
			// Player id, then one byte, byStat. RequestUpgradePos below has the same layout with
			// byPos.
			if(!_kOut.Push(i64PlayerID).Push(byStat).IsValid())
				return false;

			return _kIf.Send(_byServiceType_, __ENUM_FUNCTION_TYPE_RequestUpgradeStat__, _kOut.ToArray());
		}
		public bool RequestUpgradePos(byte _byServiceType_, long i64PlayerID, byte byPos)
		{
			_kOut.ResetSeek();
			if(!_kOut.Push(i64PlayerID).Push(byPos).IsValid())
				return false;

			return _kIf.Send(_byServiceType_, __ENUM_FUNCTION_TYPE_RequestUpgradePos__, _kOut.ToArray());
		}
		public bool RequestTrade(byte _byServiceType_, int lSize, byte[] pcBuffers)
		{
			_kOut.ResetSeek();
			// The whole payload is one sized buffer, with the length lSize supplied by the caller.
			if(!_kOut.Push(lSize, pcBuffers).IsValid())
				return false;

			return _kIf.Send(_byServiceType_, __ENUM_FUNCTION_TYPE_RequestTrade__, _kOut.ToArray());
		}
		public bool RequestListFriend(byte _byServiceType_)
		{
			_kOut.ResetSeek();
			// RequestListFriend, RequestListFriend2 and RequestListRFriend all send empty payloads
			// and differ only by ids 1049 to 1051.
			if(!_kOut.IsValid())
				return false;

			return _kIf.Send(_byServiceType_, __ENUM_FUNCTION_TYPE_RequestListFriend__, _kOut.ToArray());
		}
		public bool RequestListFriend2(byte _byServiceType_)
		{
			_kOut.ResetSeek();
			if(!_kOut.IsValid())
				return false;

			return _kIf.Send(_byServiceType_, __ENUM_FUNCTION_TYPE_RequestListFriend2__, _kOut.ToArray());
		}
		public bool RequestListRFriend(byte _byServiceType_)
		{
			_kOut.ResetSeek();
			if(!_kOut.IsValid())
				return false;

			return _kIf.Send(_byServiceType_, __ENUM_FUNCTION_TYPE_RequestListRFriend__, _kOut.ToArray());
		}
		public bool RequestAddFriend(byte _byServiceType_, int nFriendTeamId)
		{
			_kOut.ResetSeek();
			// The add, allow, delete and send-point friend requests each send only nFriendTeamId.
			if(!_kOut.Push(nFriendTeamId).IsValid())
				return false;

			return _kIf.Send(_byServiceType_, __ENUM_FUNCTION_TYPE_RequestAddFriend__, _kOut.ToArray());
		}
		public bool RequestAllowFriend(byte _byServiceType_, int nFriendTeamId)
		{
			_kOut.ResetSeek();
			if(!_kOut.Push(nFriendTeamId).IsValid())
				return false;

			return _kIf.Send(_byServiceType_, __ENUM_FUNCTION_TYPE_RequestAllowFriend__, _kOut.ToArray());
		}
		public bool RequestDelFriend(byte _byServiceType_, int nFriendTeamId)
		{
			_kOut.ResetSeek();
			if(!_kOut.Push(nFriendTeamId).IsValid())
				return false;

			return _kIf.Send(_byServiceType_, __ENUM_FUNCTION_TYPE_RequestDelFriend__, _kOut.ToArray());
		}
		public bool RequestSearchFriend(byte _byServiceType_, int nLenFriendName, byte[] pszFriendName)
		{
			_kOut.ResetSeek();
			// The name arrives as bytes with its length, so any text encoding has to happen before
			// this call.
			if(!_kOut.Push(nLenFriendName, pszFriendName).IsValid())
				return false;

			return _kIf.Send(_byServiceType_, __ENUM_FUNCTION_TYPE_RequestSearchFriend__, _kOut.ToArray());
		}
		public bool RequestSendFriendPoint(byte _byServiceType_, int nFriendTeamId)
		{
			_kOut.ResetSeek();
			if(!_kOut.Push(nFriendTeamId).IsValid())
				return false;

			return _kIf.Send(_byServiceType_, __ENUM_FUNCTION_TYPE_RequestSendFriendPoint__, _kOut.ToArray());
		}
		public bool RequestFriendMatch(byte _byServiceType_, int nFriendTeamId, byte byLineUp)
		{
			_kOut.ResetSeek();
			// Team id, then lineup byte, the same shape as RequestDailyRkMatching.
			if(!_kOut.Push(nFriendTeamId).Push(byLineUp).IsValid())
				return false;

			return _kIf.Send(_byServiceType_, __ENUM_FUNCTION_TYPE_RequestFriendMatch__, _kOut.ToArray());
		}
		public bool RequestFriendMatch2(byte _byServiceType_, int nLenLoginId, byte[] pchLoginId)
		{
			_kOut.ResetSeek();
			// From here through RequestSendPresentToFriend, each request sends only a sized
			// login-id buffer, under ids 1058 to 1062.
			if(!_kOut.Push(nLenLoginId, pchLoginId).IsValid())
				return false;

			return _kIf.Send(_byServiceType_, __ENUM_FUNCTION_TYPE_RequestFriendMatch2__, _kOut.ToArray());
		}
		public bool RequestAddPlatformFriend(byte _byServiceType_, int nLenLoginId, byte[] pchLoginId)
		{
			_kOut.ResetSeek();
			if(!_kOut.Push(nLenLoginId, pchLoginId).IsValid())
				return false;

			return _kIf.Send(_byServiceType_, __ENUM_FUNCTION_TYPE_RequestAddPlatformFriend__, _kOut.ToArray());
		}
		public bool RequestDelPlatformFriend(byte _byServiceType_, int nLenLoginId, byte[] pchLoginId)
		{
			_kOut.ResetSeek();
			if(!_kOut.Push(nLenLoginId, pchLoginId).IsValid())
				return false;

			return _kIf.Send(_byServiceType_, __ENUM_FUNCTION_TYPE_RequestDelPlatformFriend__, _kOut.ToArray());
		}
		public bool RequestInviteToFriend(byte _byServiceType_, int nLenLoginId, byte[] pchLoginId)
		{
			_kOut.ResetSeek();
			if(!_kOut.Push(nLenLoginId, pchLoginId).IsValid())
				return false;

			return _kIf.Send(_byServiceType_, __ENUM_FUNCTION_TYPE_RequestInviteToFriend__, _kOut.ToArray());
		}
		public bool RequestSendPresentToFriend(byte _byServiceType_, int nLenLoginId, byte[] pchLoginId)
		{
			_kOut.ResetSeek();
			if(!_kOut.Push(nLenLoginId, pchLoginId).IsValid())
				return false;

			return _kIf.Send(_byServiceType_, __ENUM_FUNCTION_TYPE_RequestSendPresentToFriend__, _kOut.ToArray());
		}
		public bool RequestListMissionPreceed(byte _byServiceType_)
		{
			_kOut.ResetSeek();
			// Empty payload under id 1063.
			if(!_kOut.IsValid())
				return false;

			return _kIf.Send(_byServiceType_, __ENUM_FUNCTION_TYPE_RequestListMissionPreceed__, _kOut.ToArray());
		}
		public bool RequestReserveQuest(byte _byServiceType_, int nType, int nIdx)
		{
			_kOut.ResetSeek();
			// nType, then nIdx. The two reward requests below use the same two-int shape with
			// nCategory first.
			if(!_kOut.Push(nType).Push(nIdx).IsValid())
				return false;

			return _kIf.Send(_byServiceType_, __ENUM_FUNCTION_TYPE_RequestReserveQuest__, _kOut.ToArray());
		}
		public bool RequestRewardQuest(byte _byServiceType_, int nCategory, int nIdx)
		{
			_kOut.ResetSeek();
			if(!_kOut.Push(nCategory).Push(nIdx).IsValid())
				return false;

			return _kIf.Send(_byServiceType_, __ENUM_FUNCTION_TYPE_RequestRewardQuest__, _kOut.ToArray());
		}
		public bool RequestRewardMission(byte _byServiceType_, int nCategory, int nIdx)
		{
			_kOut.ResetSeek();
			if(!_kOut.Push(nCategory).Push(nIdx).IsValid())
				return false;

			return _kIf.Send(_byServiceType_, __ENUM_FUNCTION_TYPE_RequestRewardMission__, _kOut.ToArray());
		}
		public bool RequestReserveTutorialQuest(byte _byServiceType_, int nMissionType)
		{
			_kOut.ResetSeek();
			// One int, nMissionType, under id 1067.
			if(!_kOut.Push(nMissionType).IsValid())
				return false;

			return _kIf.Send(_byServiceType_, __ENUM_FUNCTION_TYPE_RequestReserveTutorialQuest__, _kOut.ToArray());
		}
		public bool RequestTutorialReward(byte _byServiceType_, int nIdx)
		{
			_kOut.ResetSeek();
			// RequestTutorialReward and RequestTutorialSkip both send one int, nIdx, under ids
			// 1068 and 1069.
			if(!_kOut.Push(nIdx).IsValid())
				return false;

			return _kIf.Send(_byServiceType_, __ENUM_FUNCTION_TYPE_RequestTutorialReward__, _kOut.ToArray());
		}
		public bool RequestTutorialSkip(byte _byServiceType_, int nIdx)
		{
			_kOut.ResetSeek();
			if(!_kOut.Push(nIdx).IsValid())
				return false;

			return _kIf.Send(_byServiceType_, __ENUM_FUNCTION_TYPE_RequestTutorialSkip__, _kOut.ToArray());
		}
		public bool RequestTotalRecordInfo(byte _byServiceType_)
		{
			_kOut.ResetSeek();
			// Empty payload under id 1070.
			if(!_kOut.IsValid())
				return false;

			return _kIf.Send(_byServiceType_, __ENUM_FUNCTION_TYPE_RequestTotalRecordInfo__, _kOut.ToArray());
		}
		public bool RequestOtherLeagueSchedule2(byte _byServiceType_, int nUserNum, int nTeamID)
		{
			_kOut.ResetSeek();
			// The same user number and team id pair as RequestOtherTeamInfo, under id 1071.
			if(!_kOut.Push(nUserNum).Push(nTeamID).IsValid())
				return false;

			return _kIf.Send(_byServiceType_, __ENUM_FUNCTION_TYPE_RequestOtherLeagueSchedule2__, _kOut.ToArray());
		}
		public bool RequestTeamTacticAndPositionAndTeamColor(byte _byServiceType_, byte byLineUp, int nLenFormation, byte[] abyFormation, int nLenLineUp, byte[] abyLineUp, int nTeamColor)
		{
			_kOut.ResetSeek();
			// Six arguments become four fields: byLineUp, the formation buffer, the lineup buffer,
			// then nTeamColor. Each buffer is pushed together with its own length.
			if(!_kOut.Push(byLineUp).Push(nLenFormation, abyFormation).Push(nLenLineUp, abyLineUp).Push(nTeamColor).IsValid())
				return false;

			return _kIf.Send(_byServiceType_, __ENUM_FUNCTION_TYPE_RequestTeamTacticAndPositionAndTeamColor__, _kOut.ToArray());
		}
		public bool RequestFixKeyPlayer(byte _byServiceType_, byte byLineUp, int nLenKeyPlayer, byte[] abyKeyPlayer)
		{
			_kOut.ResetSeek();
			// The lineup byte, then the sized key-player buffer. RequestTacticAutoChangeOption
			// below has the same shape.
			if(!_kOut.Push(byLineUp).Push(nLenKeyPlayer, abyKeyPlayer).IsValid())
				return false;

			return _kIf.Send(_byServiceType_, __ENUM_FUNCTION_TYPE_RequestFixKeyPlayer__, _kOut.ToArray());
		}
		public bool RequestTacticAutoChangeOption(byte _byServiceType_, byte byLineUp, int nLenChangeInfo, byte[] abyChangeInfo)
		{
			_kOut.ResetSeek();
			if(!_kOut.Push(byLineUp).Push(nLenChangeInfo, abyChangeInfo).IsValid())
				return false;

			return _kIf.Send(_byServiceType_, __ENUM_FUNCTION_TYPE_RequestTacticAutoChangeOption__, _kOut.ToArray());
		}
		public bool RequestReserveTeamName(byte _byServiceType_, int nLenTeamName, byte[] abyTeamName)
		{
			_kOut.ResetSeek();
			// One sized team-name buffer, under id 1075.
			if(!_kOut.Push(nLenTeamName, abyTeamName).IsValid())
				return false;

			return _kIf.Send(_byServiceType_, __ENUM_FUNCTION_TYPE_RequestReserveTeamName__, _kOut.ToArray());
		}
		public bool RequestPreCreateTeam(byte _byServiceType_, int nLenTeamInfo, byte[] abyTeamInfo)
		{
			_kOut.ResetSeek();
			// One sized team-info buffer. RequestCreateTeam below sends a name buffer ahead of the
			// same kind of buffer.
			if(!_kOut.Push(nLenTeamInfo, abyTeamInfo).IsValid())
				return false;

			return _kIf.Send(_byServiceType_, __ENUM_FUNCTION_TYPE_RequestPreCreateTeam__, _kOut.ToArray());
		}
		public bool RequestCreateTeam(byte _byServiceType_, int nLenTeamName, byte[] abyTeamName, int nLenTeamInfo, byte[] abyTeamInfo)
		{
			_kOut.ResetSeek();
			// The name goes first, then the team info, each as its own length and array pair. This
			// is the payload of RequestReserveTeamName followed by that of RequestPreCreateTeam.
			if(!_kOut.Push(nLenTeamName, abyTeamName).Push(nLenTeamInfo, abyTeamInfo).IsValid())
				return false;

			// Sent under id 1077, the last one in the list.
			return _kIf.Send(_byServiceType_, __ENUM_FUNCTION_TYPE_RequestCreateTeam__, _kOut.ToArray());
		}
	}
}
