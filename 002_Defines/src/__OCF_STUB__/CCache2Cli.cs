/*
 * Turns a received byte buffer into one call on a BaseNet object. SetStubInfo loads the bytes into
 * a single shared CIn reader. StubDispatch then pops a 16-bit protocol id from that reader and
 * finds the id in a table that the constructor fills once through InitFunction. Each table entry
 * is a handler that pops its fields from the same reader in a fixed order, returns false if the
 * reader reports invalid, and otherwise returns the bool from the BaseNet method it forwards to.
 * The reader, the table and the last id read belong to the instance, so calls on one instance must
 * not interleave, and SetStubInfo must come before each StubDispatch.
 */
using System;
using System.Collections.Generic;

namespace __OCF_STUB__
{
	/// <summary>
	/// Decodes cache-server replies and notifications (ids 1100 to 1242): every BaseNet handler
	/// that the other stubs do not dispatch, with the same dispatch contract as theirs (-2
	/// unreadable id, -3 id at or past __END__, -4 no handler, 1 or -1 from the handler). The second
	/// overload of a handler name has its own id and the suffix _2 here.
	/// </summary>
	public class CCache2Cli
	{	
		//.... Static value
		public static ushort __ENUM_FUNCTION_TYPE_NotifyError__ = 1100;
		/// <summary>
		/// Ids here rise one at a time from 1100, and each is the key under which InitFunction
		/// registers its handler. They are static fields, not constants: InitFunction copies their
		/// values into the table when an instance is built. Changing one afterwards affects only
		/// instances built later. StubDispatch reads __END__ on every call, so changing it takes
		/// effect at once.
		/// </summary>
		public static ushort __ENUM_FUNCTION_TYPE_ResponseGameLogin__ = 1101;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseReserveTeamName__ = 1102;
		public static ushort __ENUM_FUNCTION_TYPE_ResponsePreCreateTeam__ = 1103;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseCreateTeam__ = 1104;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseSimpleCreateTeam__ = 1105;
		public static ushort __ENUM_FUNCTION_TYPE_ResponsePlayersInfo__ = 1106;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseTeamBaseInfo__ = 1107;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseLeagueSchedule__ = 1108;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseLeagueTable__ = 1109;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseReleasePlayer__ = 1110;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseUpgradeStat__ = 1111;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseUpgradePos__ = 1112;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseTeamTactic__ = 1113;
		public static ushort __ENUM_FUNCTION_TYPE_ResponsePersonalTactic__ = 1114;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseChangePosition__ = 1115;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseLeagueMatchResult__ = 1116;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseMatchInfo__ = 1117;
		public static ushort __ENUM_FUNCTION_TYPE_NotifyLeagueResult__ = 1118;
		public static ushort __ENUM_FUNCTION_TYPE_NotifyGamesType__ = 1119;
		public static ushort __ENUM_FUNCTION_TYPE_NotifyMatchStatus__ = 1120;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseMatchReward__ = 1121;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseOtherTeamInfo__ = 1122;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseCurrentMatchInfo__ = 1123;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseTeamTacticAndPositionAndTeamColor__ = 1124;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseTotalRecordInfo__ = 1125;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseOtherLeagueSchedule__ = 1126;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseOtherLeagueTable__ = 1127;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseOtherTotalRecordInfo__ = 1128;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseTeamHistory__ = 1129;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseOtherTeamHistory__ = 1130;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseMatching__ = 1131;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseMatchingResult__ = 1132;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseLeagueRankingInfo__ = 1133;
		public static ushort __ENUM_FUNCTION_TYPE_NotifyMissionCompletionInfo__ = 1134;
		public static ushort __ENUM_FUNCTION_TYPE_NotifyQuestCompletionInfo__ = 1135;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseReserveQuest__ = 1136;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseRewardQuest__ = 1137;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseRewardMission__ = 1138;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseCupInfo__ = 1139;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseParticipationInCup__ = 1140;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseCupMatchInfo__ = 1141;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseCupRoundInfo__ = 1142;
		public static ushort __ENUM_FUNCTION_TYPE_ResponsePowerUp__ = 1143;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseInven__ = 1144;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseBuyItem__ = 1145;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseUseItem__ = 1146;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseAddFriend__ = 1147;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseAddPlatformFriend__ = 1148;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseAllowFriend__ = 1149;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseDelFriend__ = 1150;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseListFriend__ = 1151;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseListRFriend__ = 1152;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseSendFriendPoint__ = 1153;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseFriendMatch__ = 1154;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseSearchFriend__ = 1155;
		/// <summary>
		/// Id 1156 reaches BaseNet.ResponseCreateTeam, the same BaseNet method name as id 1104. The
		/// two calls are told apart only by argument count: 1104 passes one int and 1156 passes
		/// three.
		/// </summary>
		public static ushort __ENUM_FUNCTION_TYPE_ResponseCreateTeam_2__ = 1156;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseTacticAutoChangeOption__ = 1157;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseWtInfo__ = 1158;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseWorldTourMatch__ = 1159;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseRkMatching__ = 1160;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseCancelRkMatching__ = 1161;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseRkMatch__ = 1162;
		public static ushort __ENUM_FUNCTION_TYPE_NotifyMatchStart__ = 1163;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseInvenTicketInfo__ = 1164;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseTutorialReward__ = 1165;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseBillingCheck__ = 1166;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseBillingCharge__ = 1167;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseBillingChargeError__ = 1168;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseReserveTutorialQuest__ = 1169;
		public static ushort __ENUM_FUNCTION_TYPE_NotifyTutorialQuestCompletionInfo__ = 1170;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseNotice__ = 1171;
		public static ushort __ENUM_FUNCTION_TYPE_NotifyNewRegularLeagueInfo__ = 1172;
		public static ushort __ENUM_FUNCTION_TYPE_NotifyEventAttendanceInfo__ = 1173;
		public static ushort __ENUM_FUNCTION_TYPE_NotifyGoldenBallBonus__ = 1174;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseGoogleLogin__ = 1175;
		public static ushort __ENUM_FUNCTION_TYPE_NotifyRankInfo__ = 1176;
		public static ushort __ENUM_FUNCTION_TYPE_NotifyEventCompletionInfo__ = 1177;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseFixKeyPlayer__ = 1178;
		/// <summary>
		/// ResponsePowerUp2 (1179) is a separate id with its own BaseNet method, not a _2 overload
		/// of 1143. Its handler reads a leading result int and a trailing bonus int that
		/// ResponsePowerUp does not read.
		/// </summary>
		public static ushort __ENUM_FUNCTION_TYPE_ResponsePowerUp2__ = 1179;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseBest11__ = 1180;
		/// <summary>
		/// ResponseBest11_2 calls a BaseNet method that is itself named ResponseBest11_2, unlike
		/// ResponseCreateTeam_2, ResponseInviteToFriend_2 and ResponseProperty_2, which call
		/// overloads of the unsuffixed BaseNet name.
		/// </summary>
		public static ushort __ENUM_FUNCTION_TYPE_ResponseBest11_2__ = 1181;
		public static ushort __ENUM_FUNCTION_TYPE_ResponsePlayersRank__ = 1182;
		public static ushort __ENUM_FUNCTION_TYPE_ResponsePlayersRank2__ = 1183;
		public static ushort __ENUM_FUNCTION_TYPE_ResponsePlayersInfo2__ = 1184;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseLeagueMatchResult2__ = 1185;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseOtherTeamInfo2__ = 1186;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseBillingCharge2__ = 1187;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseBillingChargeError2__ = 1188;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseBuyItem2__ = 1189;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseSimpleToTo__ = 1190;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseAfricaLogin__ = 1191;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseBuyGachaItem__ = 1192;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseProperty__ = 1193;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseBuyGachaItem2__ = 1194;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseSendPresendToFriend__ = 1195;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseInviteToFriend__ = 1196;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseInviteToFriend_2__ = 1197;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseListFriend2__ = 1198;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseBillingCheck_2__ = 1199;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseBillingCharge_2__ = 1200;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseBillingChargeError_2__ = 1201;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseBillingCharge2_2__ = 1202;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseBillingChargeError2_2__ = 1203;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseDelPlatformFriend__ = 1204;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseTeamBaseInfo2__ = 1205;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseLeagueSchedule2__ = 1206;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseLeagueTable2__ = 1207;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseOtherLeagueSchedule2__ = 1208;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseMatchInfo2__ = 1209;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseOtherLeagueTable2__ = 1210;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseCupRoundInfo2__ = 1211;
		public static ushort __ENUM_FUNCTION_TYPE_NotifyPromotionInfo__ = 1212;
		public static ushort __ENUM_FUNCTION_TYPE_NotifyAppQuit__ = 1213;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseSkipWtMatch__ = 1214;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseListMissionPreceed__ = 1215;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseUpdateTeamName__ = 1216;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseCupSeasonTopRecord__ = 1217;
		/// <summary>
		/// Id 1218 forwards to BaseNet.ResponseProperty with seven arguments, while 1193 forwards
		/// to the six-argument form. Renumbering either id changes which overload a given packet
		/// reaches.
		/// </summary>
		public static ushort __ENUM_FUNCTION_TYPE_ResponseProperty_2__ = 1218;
		public static ushort __ENUM_FUNCTION_TYPE_NotifyMenuDisplayInfo__ = 1219;
		public static ushort __ENUM_FUNCTION_TYPE_ResponsePlayerEvaluation__ = 1220;
		public static ushort __ENUM_FUNCTION_TYPE_ResponsePlayerEvaluationCheck__ = 1221;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseDailyRankInfo__ = 1222;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseDailyRkMatch__ = 1223;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseLeagueDailyRankingInfo__ = 1224;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseRankingSeasonTopRecord__ = 1225;
		public static ushort __ENUM_FUNCTION_TYPE_NotifyDailyRankingResult__ = 1226;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseEventInfo__ = 1227;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseWcTeamInfo__ = 1228;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseWcMatch__ = 1229;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseWcNationInfo__ = 1230;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseWcContinentInfo__ = 1231;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseListQuestPreceed__ = 1232;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseListTutorialPreceed__ = 1233;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseWtPreceedInfo__ = 1234;
		public static ushort __ENUM_FUNCTION_TYPE_NotifyPlayersAbCondition__ = 1235;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseInven2__ = 1236;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseInvenTicketInfo2__ = 1237;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseTrade__ = 1238;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseRankingRecordInfo__ = 1239;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseChangeLineUp__ = 1240;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseLineUpCheck__ = 1241;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseAttendceCount__ = 1242;
		/// <summary>
		/// This is one past the last id, and StubDispatch compares against it before the table
		/// lookup. An id added after 1242 needs __END__ raised as well. For example, a handler
		/// registered under 1243 while __END__ stays 1243 would still get -3.
		/// </summary>
		public static ushort __END__ = 1243;

		//.... Member value
		private BaseNet _kIf;
		/// <summary>
		/// The Pop at the start of StubDispatch writes this field before any other check. As a
		/// result, Protocol reports the id of the latest packet even when dispatch ends with -3 or
		/// -4.
		/// </summary>
		private ushort _ushProtocol;
		/// <summary>
		/// The keys are uint, but the ids are ushort. The ushort values widen implicitly both when
		/// added and when looked up, so id 1101 finds the same entry either way. Only InitFunction
		/// adds to this table.
		/// </summary>
		private Dictionary<uint, Func<CIn,bool>> _dicFunction = new Dictionary<uint, Func<CIn,bool>>();
		/// <summary>
		/// StubDispatch and every handler share this one reader. StubDispatch pops the id first,
		/// and the handler then continues from the next field of the same buffer.
		/// </summary>
		private CIn _kIn = new CIn();


		//.... Implementation
		public CCache2Cli (BaseNet kNet)
		{
			// The handlers reach BaseNet only through this field, at dispatch time. Whatever is
			// passed here receives every decoded call from this instance.
			_kIf = kNet;
			// The table must be filled here because StubDispatch never fills it. Without this
			// call, every id below __END__ would return -4.
			InitFunction();
		}

		/// <summary>
		/// Lets the caller see which id a non-1 result from StubDispatch belongs to, for example to
		/// log the id that produced -4.
		/// </summary>
		public ushort Protocol { get { return _ushProtocol; } }

		/// <summary>
		/// The result comes from checks made in a fixed order: read the id, check the range, look
		/// up the table, then run the handler. Example: id 1243 returns -3 with no lookup. Id 1050
		/// passes the range check, has no entry and returns -4. Id 1100 runs NotifyError, and the
		/// result is -1 if that handler's read leaves the reader invalid.
		/// </summary>
		public int StubDispatch()
		{
			// The id is the first value popped from the buffer. If the reader is invalid after
			// this Pop, the method returns before the range check.
			if(!_kIn.Pop(out _ushProtocol).IsValid())
			{
				return -2; // Invalid packet
			}
			
			// Only an upper bound is checked here. Ids below 1100 are not rejected at this step
			// and fall through to the table check.
			if(_ushProtocol >= __END__)
			{
				return -3;
			}
			
			// ContainsKey and then the indexer look the id up twice. Both see the same entries
			// because the table does not change after construction.
			if(!_dicFunction.ContainsKey(_ushProtocol))
			{
				return -4;
			}
			
			// The handler gets _kIn itself, already past the id, not a new reader. A handler's
			// false maps to -1 whether the fields were unreadable or BaseNet returned false, so
			// the two cases share one result code.
			return _dicFunction[_ushProtocol](_kIn)?1:-1;
		}
		
		/// <summary>
		/// Only hands the array to the shared reader. It does not dispatch, so StubDispatch must
		/// follow for each received buffer, and this class keeps no reference of its own to the
		/// array.
		/// </summary>
		public void SetStubInfo(byte[] abRcvBuff)
		{
			_kIn.SetBuffer(abRcvBuff);
		}
		
		//-------------------------------------------------------------------
		// Function
		//-------------------------------------------------------------------
		public bool NotifyError(CIn kIn)
		{
			// Reads one int. Every handler below that reads fields follows the same pattern: one
			// local per field, Pops in wire order, a single IsValid check at the end of the chain,
			// return false before touching BaseNet if invalid, otherwise return BaseNet's result.
			int enumResult;

			if(!kIn.Pop(out enumResult).IsValid())
				return false;

			return _kIf.NotifyError(enumResult);
		}
		/// <summary>
		/// Reads two ints and two bytes, then one length-and-bytes pair. The pair comes from a
		/// single two-out Pop call, so the length and the array always arrive together and go to
		/// BaseNet as two adjacent arguments.
		/// </summary>
		public bool ResponseGameLogin(CIn kIn)
		{
			int lResult;
			int lTime;
			byte byAbnormalState;
			byte byNewSeasionFlag;
			int nLenPrevSeasionInfo;
			byte[] pszPrevSeasionInfo;

			// The order of the Pops is the wire order. Swapping the two byte Pops would still
			// compile but would give each value to the other argument, because both locals are
			// byte.
			if(!kIn.Pop(out lResult).Pop(out lTime).Pop(out byAbnormalState).Pop(out byNewSeasionFlag).Pop(out nLenPrevSeasionInfo, out pszPrevSeasionInfo).IsValid())
				return false;

			return _kIf.ResponseGameLogin(lResult, lTime, byAbnormalState, byNewSeasionFlag, nLenPrevSeasionInfo, pszPrevSeasionInfo);
		}
		/// <summary>
		/// Reads a result int followed by two length-and-bytes pairs in a row. The first pair
		/// becomes nLenTeamName and pszName, and the second becomes the player info pair, in that
		/// order.
		/// </summary>
		public bool ResponseReserveTeamName(CIn kIn)
		{
			int lResult;
			int nLenTeamName;
			byte[] pszName;
			int nLenPlayerPacInfo;
			byte[] pszPlayerPacInfo;

			if(!kIn.Pop(out lResult).Pop(out nLenTeamName, out pszName).Pop(out nLenPlayerPacInfo, out pszPlayerPacInfo).IsValid())
				return false;

			return _kIf.ResponseReserveTeamName(lResult, nLenTeamName, pszName, nLenPlayerPacInfo, pszPlayerPacInfo);
		}
		/// <summary>
		/// Reads a result int and one int-length pair. This is the same shape as the start of
		/// ResponseReserveTeamName, but without the name pair.
		/// </summary>
		public bool ResponsePreCreateTeam(CIn kIn)
		{
			int lResult;
			int nLenPlayerPacInfo;
			byte[] pszPlayerPacInfo;

			if(!kIn.Pop(out lResult).Pop(out nLenPlayerPacInfo, out pszPlayerPacInfo).IsValid())
				return false;

			return _kIf.ResponsePreCreateTeam(lResult, nLenPlayerPacInfo, pszPlayerPacInfo);
		}
		/// <summary>
		/// Reads a single result int. Compare ResponseCreateTeam_2, which reads two more ints and
		/// calls the three-argument BaseNet overload.
		/// </summary>
		public bool ResponseCreateTeam(CIn kIn)
		{
			int lResult;

			if(!kIn.Pop(out lResult).IsValid())
				return false;

			return _kIf.ResponseCreateTeam(lResult);
		}
		/// <summary>
		/// Reads a single result int and forwards it, with the same shape as ResponseCreateTeam.
		/// </summary>
		public bool ResponseSimpleCreateTeam(CIn kIn)
		{
			int lResult;

			if(!kIn.Pop(out lResult).IsValid())
				return false;

			return _kIf.ResponseSimpleCreateTeam(lResult);
		}
		/// <summary>
		/// Reads a byte, two ints, a short and an int-length pair. uiCnt is declared short, so that
		/// declaration picks the short overload of Pop. Changing its type would change both the
		/// read and the BaseNet argument type.
		/// </summary>
		public bool ResponsePlayersInfo(CIn kIn)
		{
			byte byRevisionType;
			int lRevisionA;
			int lRevisionB;
			short uiCnt;
			int lSize;
			byte[] pcBuffers;

			if(!kIn.Pop(out byRevisionType).Pop(out lRevisionA).Pop(out lRevisionB).Pop(out uiCnt).Pop(out lSize, out pcBuffers).IsValid())
				return false;

			return _kIf.ResponsePlayersInfo(byRevisionType, lRevisionA, lRevisionB, uiCnt, lSize, pcBuffers);
		}
		/// <summary>
		/// Reads a revision int and one int-length pair. ResponseTeamBaseInfo2 reads the same
		/// layout but calls a different BaseNet method.
		/// </summary>
		public bool ResponseTeamBaseInfo(CIn kIn)
		{
			int lRevision;
			int lSize;
			byte[] pcBuffers;

			if(!kIn.Pop(out lRevision).Pop(out lSize, out pcBuffers).IsValid())
				return false;

			return _kIf.ResponseTeamBaseInfo(lRevision, lSize, pcBuffers);
		}
		/// <summary>
		/// The length here is a uint, unlike the int lengths of handlers such as
		/// ResponsePreCreateTeam. Overload resolution on the out type decides which Pop reads it,
		/// so lLen's declared type must match both the Pop overload and the BaseNet parameter.
		/// </summary>
		public bool ResponseLeagueSchedule(CIn kIn)
		{
			uint lLen;
			byte[] pcBuffers;

			if(!kIn.Pop(out lLen, out pcBuffers).IsValid())
				return false;

			return _kIf.ResponseLeagueSchedule(lLen, pcBuffers);
		}
		/// <summary>
		/// Reads one uint-length pair and forwards it, the same layout as ResponseLeagueSchedule.
		/// </summary>
		public bool ResponseLeagueTable(CIn kIn)
		{
			uint lLen;
			byte[] pcBuffers;

			if(!kIn.Pop(out lLen, out pcBuffers).IsValid())
				return false;

			return _kIf.ResponseLeagueTable(lLen, pcBuffers);
		}
		/// <summary>
		/// Reads an int and then a long. The order is int first, the reverse of
		/// ResponseUpgradeStat, which starts with the long.
		/// </summary>
		public bool ResponseReleasePlayer(CIn kIn)
		{
			int lDpoint;
			long i64PlayerID;

			if(!kIn.Pop(out lDpoint).Pop(out i64PlayerID).IsValid())
				return false;

			return _kIf.ResponseReleasePlayer(lDpoint, i64PlayerID);
		}
		/// <summary>
		/// Reads a long player id, two bytes and an int. The two byte Pops sit next to each other,
		/// so their order alone decides which value becomes byStat and which byStatValue.
		/// </summary>
		public bool ResponseUpgradeStat(CIn kIn)
		{
			long i64PlayerID;
			byte byStat;
			byte byStatValue;
			int lDpoint;

			if(!kIn.Pop(out i64PlayerID).Pop(out byStat).Pop(out byStatValue).Pop(out lDpoint).IsValid())
				return false;

			return _kIf.ResponseUpgradeStat(i64PlayerID, byStat, byStatValue, lDpoint);
		}
		/// <summary>
		/// byPosValue is declared float, so the float overload of Pop reads it. The layout
		/// otherwise matches ResponseUpgradeStat except that it has one byte where that handler has
		/// two.
		/// </summary>
		public bool ResponseUpgradePos(CIn kIn)
		{
			long i64PlayerID;
			byte byPos;
			float byPosValue;
			int lDpoint;

			if(!kIn.Pop(out i64PlayerID).Pop(out byPos).Pop(out byPosValue).Pop(out lDpoint).IsValid())
				return false;

			return _kIf.ResponseUpgradePos(i64PlayerID, byPos, byPosValue, lDpoint);
		}
		/// <summary>
		/// kIn is not read. Any bytes after the id are left unread, and the result is whatever
		/// BaseNet returns, so this handler never fails because of its payload.
		/// </summary>
		public bool ResponseTeamTactic(CIn kIn)
		{

			return _kIf.ResponseTeamTactic();
		}
		/// <summary>
		/// Like ResponseTeamTactic, this ignores kIn and returns BaseNet's result directly.
		/// </summary>
		public bool ResponsePersonalTactic(CIn kIn)
		{

			return _kIf.ResponsePersonalTactic();
		}
		/// <summary>
		/// This also ignores kIn. A payload sent with this id is never read.
		/// </summary>
		public bool ResponseChangePosition(CIn kIn)
		{

			return _kIf.ResponseChangePosition();
		}
		/// <summary>
		/// Reads four ints and then a uint-length pair. ResponseLeagueMatchResult2 reads the same
		/// layout and forwards it to its own BaseNet method.
		/// </summary>
		public bool ResponseLeagueMatchResult(CIn kIn)
		{
			int nGamesId;
			int nScheduleId;
			int nGamesType;
			int nPrevSeasonRecord;
			uint lLen;
			byte[] pcBuffers;

			if(!kIn.Pop(out nGamesId).Pop(out nScheduleId).Pop(out nGamesType).Pop(out nPrevSeasonRecord).Pop(out lLen, out pcBuffers).IsValid())
				return false;

			return _kIf.ResponseLeagueMatchResult(nGamesId, nScheduleId, nGamesType, nPrevSeasonRecord, lLen, pcBuffers);
		}
		/// <summary>
		/// Reads two pairs with fixed fields between them: three ints, an int-length pair, two
		/// shorts, a byte, then a second int-length pair. Each pair's length stays beside its array
		/// in the BaseNet call.
		/// </summary>
		public bool ResponseMatchInfo(CIn kIn)
		{
			int nGamesId;
			int nScheduleId;
			int nGamesType;
			int lSizeMatchInfo;
			byte[] pcMatchInfoBuffers;
			short iUniform1;
			short iUniform2;
			byte byPredictedResult;
			int lSizeMatchTactics;
			byte[] pcMatchTacticsBuffers;

			// The two shorts are read between the pairs, not after them. Moving them would shift
			// every later field, including the second pair.
			if(!kIn.Pop(out nGamesId).Pop(out nScheduleId).Pop(out nGamesType).Pop(out lSizeMatchInfo, out pcMatchInfoBuffers).Pop(out iUniform1).Pop(out iUniform2).Pop(out byPredictedResult).Pop(out lSizeMatchTactics, out pcMatchTacticsBuffers).IsValid())
				return false;

			return _kIf.ResponseMatchInfo(nGamesId, nScheduleId, nGamesType, lSizeMatchInfo, pcMatchInfoBuffers, iUniform1, iUniform2, byPredictedResult, lSizeMatchTactics, pcMatchTacticsBuffers);
		}
		/// <summary>
		/// Reads a single int-length pair. NotifyGamesType reads the same shape into a different
		/// BaseNet method.
		/// </summary>
		public bool NotifyLeagueResult(CIn kIn)
		{
			int lSize;
			byte[] pcBuffers;

			if(!kIn.Pop(out lSize, out pcBuffers).IsValid())
				return false;

			return _kIf.NotifyLeagueResult(lSize, pcBuffers);
		}
		/// <summary>
		/// Reads one int-length pair and forwards it, the same layout as NotifyLeagueResult.
		/// </summary>
		public bool NotifyGamesType(CIn kIn)
		{
			int lSize;
			byte[] pcBuffers;

			if(!kIn.Pop(out lSize, out pcBuffers).IsValid())
				return false;

			return _kIf.NotifyGamesType(lSize, pcBuffers);
		}
		/// <summary>
		/// Reads two ints and then a byte. Without the trailing byte, these are the two leading
		/// ints that several match handlers also read first.
		/// </summary>
		public bool NotifyMatchStatus(CIn kIn)
		{
			int nGamesId;
			int nScheduleId;
			byte byStatus;

			if(!kIn.Pop(out nGamesId).Pop(out nScheduleId).Pop(out byStatus).IsValid())
				return false;

			return _kIf.NotifyMatchStatus(nGamesId, nScheduleId, byStatus);
		}
		/// <summary>
		/// This is the longest fixed layout with two pairs. It reads eight values (three ints, one
		/// byte, four ints), then two uint-length pairs back to back, then two more ints.
		/// </summary>
		public bool ResponseMatchReward(CIn kIn)
		{
			int nGamesId;
			int nScheduleId;
			int nGamesType;
			byte byRet;
			int nFund;
			int nDPoint;
			int nTotalFund;
			int nTotalDPoint;
			uint lLenItems;
			byte[] pcItemsBuffer;
			uint lLenItemsToto;
			byte[] pcItemsBufferToto;
			int nFundBuff;
			int nDPointBuff;

			// The two pairs are adjacent, so if the first length is read wrongly, the second pair
			// and the last two ints are read from the wrong place.
			if(!kIn.Pop(out nGamesId).Pop(out nScheduleId).Pop(out nGamesType).Pop(out byRet).Pop(out nFund).Pop(out nDPoint).Pop(out nTotalFund).Pop(out nTotalDPoint).Pop(out lLenItems, out pcItemsBuffer).Pop(out lLenItemsToto, out pcItemsBufferToto).Pop(out nFundBuff).Pop(out nDPointBuff).IsValid())
				return false;

			return _kIf.ResponseMatchReward(nGamesId, nScheduleId, nGamesType, byRet, nFund, nDPoint, nTotalFund, nTotalDPoint, lLenItems, pcItemsBuffer, lLenItemsToto, pcItemsBufferToto, nFundBuff, nDPointBuff);
		}
		/// <summary>
		/// Reads two ints and a uint-length pair. ResponseOtherTotalRecordInfo,
		/// ResponseOtherTeamHistory and ResponseOtherTeamInfo2 share this layout.
		/// </summary>
		public bool ResponseOtherTeamInfo(CIn kIn)
		{
			int nUserNum;
			int nTeamID;
			uint lLen;
			byte[] pcBuffers;

			if(!kIn.Pop(out nUserNum).Pop(out nTeamID).Pop(out lLen, out pcBuffers).IsValid())
				return false;

			return _kIf.ResponseOtherTeamInfo(nUserNum, nTeamID, lLen, pcBuffers);
		}
		/// <summary>
		/// Reads one int-length pair into the extended match info arguments.
		/// </summary>
		public bool ResponseCurrentMatchInfo(CIn kIn)
		{
			int lSizeMatchInfoExt;
			byte[] pcMatchInfoExtBuffers;

			if(!kIn.Pop(out lSizeMatchInfoExt, out pcMatchInfoExtBuffers).IsValid())
				return false;

			return _kIf.ResponseCurrentMatchInfo(lSizeMatchInfoExt, pcMatchInfoExtBuffers);
		}
		/// <summary>
		/// Reads a single byte, byLineUp, and forwards only that. The same single-byte read appears
		/// in ResponseLineUpCheck.
		/// </summary>
		public bool ResponseTeamTacticAndPositionAndTeamColor(CIn kIn)
		{
			byte byLineUp;

			if(!kIn.Pop(out byLineUp).IsValid())
				return false;

			return _kIf.ResponseTeamTacticAndPositionAndTeamColor(byLineUp);
		}
		/// <summary>
		/// Reads one uint-length pair, the same shape as ResponseTeamHistory.
		/// </summary>
		public bool ResponseTotalRecordInfo(CIn kIn)
		{
			uint lLen;
			byte[] pcBuffers;

			if(!kIn.Pop(out lLen, out pcBuffers).IsValid())
				return false;

			return _kIf.ResponseTotalRecordInfo(lLen, pcBuffers);
		}
		/// <summary>
		/// Reads two ints, a short, an int, then a uint-length pair. iNation is a short placed
		/// between ints, so it must be popped with its own width at that position.
		/// </summary>
		public bool ResponseOtherLeagueSchedule(CIn kIn)
		{
			int nUserNum;
			int nTeamID;
			short iNation;
			int nGamesType;
			uint lLen;
			byte[] pcBuffers;

			if(!kIn.Pop(out nUserNum).Pop(out nTeamID).Pop(out iNation).Pop(out nGamesType).Pop(out lLen, out pcBuffers).IsValid())
				return false;

			return _kIf.ResponseOtherLeagueSchedule(nUserNum, nTeamID, iNation, nGamesType, lLen, pcBuffers);
		}
		/// <summary>
		/// Same layout as ResponseOtherLeagueSchedule: two ints, a short, an int and a uint-length
		/// pair.
		/// </summary>
		public bool ResponseOtherLeagueTable(CIn kIn)
		{
			int nUserNum;
			int nTeamID;
			short iNation;
			int nGamesType;
			uint lLen;
			byte[] pcBuffers;

			if(!kIn.Pop(out nUserNum).Pop(out nTeamID).Pop(out iNation).Pop(out nGamesType).Pop(out lLen, out pcBuffers).IsValid())
				return false;

			return _kIf.ResponseOtherLeagueTable(nUserNum, nTeamID, iNation, nGamesType, lLen, pcBuffers);
		}
		/// <summary>
		/// Reads two ints and a uint-length pair, the same layout as ResponseOtherTeamInfo.
		/// </summary>
		public bool ResponseOtherTotalRecordInfo(CIn kIn)
		{
			int nUserNum;
			int nTeamID;
			uint lLen;
			byte[] pcBuffers;

			if(!kIn.Pop(out nUserNum).Pop(out nTeamID).Pop(out lLen, out pcBuffers).IsValid())
				return false;

			return _kIf.ResponseOtherTotalRecordInfo(nUserNum, nTeamID, lLen, pcBuffers);
		}
		/// <summary>
		/// Reads a single uint-length pair.
		/// </summary>
		public bool ResponseTeamHistory(CIn kIn)
		{
			uint lLen;
			byte[] pcBuffers;

			if(!kIn.Pop(out lLen, out pcBuffers).IsValid())
				return false;

			return _kIf.ResponseTeamHistory(lLen, pcBuffers);
		}
		/// <summary>
		/// Reads two ints and a uint-length pair, the same layout as ResponseOtherTeamInfo.
		/// </summary>
		public bool ResponseOtherTeamHistory(CIn kIn)
		{
			int nUserNum;
			int nTeamID;
			uint lLen;
			byte[] pcBuffers;

			if(!kIn.Pop(out nUserNum).Pop(out nTeamID).Pop(out lLen, out pcBuffers).IsValid())
				return false;

			return _kIf.ResponseOtherTeamHistory(nUserNum, nTeamID, lLen, pcBuffers);
		}
		/// <summary>
		/// Reads a byte and then an int. ResponseRkMatching reads the same two fields in the same
		/// order.
		/// </summary>
		public bool ResponseMatching(CIn kIn)
		{
			byte byState;
			int tTime;

			if(!kIn.Pop(out byState).Pop(out tTime).IsValid())
				return false;

			return _kIf.ResponseMatching(byState, tTime);
		}
		/// <summary>
		/// Reads sixteen values. The team name pair is the third read, right after the byte and the
		/// first int, and a short follows immediately after the pair.
		/// </summary>
		public bool ResponseMatchingResult(CIn kIn)
		{
			byte byHomeAway;
			int nOtherTeamID;
			int nLenOtherTeamName;
			byte[] pchOtherTeamName;
			int nOtherUserNum;
			short iOtherNation;
			int nOtherPoint;
			int nOtherRank;
			short iEmblem;
			int nGamesType;
			int nGamesLevel;
			int nGamesID;
			int nScheduleID;
			int nMatchTime;
			int nOtherTeamType;
			byte byLineUp;

			// The shorts iOtherNation and iEmblem sit among ints, and the chain ends with a byte.
			// Any change to one type here moves every field after it.
			if(!kIn.Pop(out byHomeAway).Pop(out nOtherTeamID).Pop(out nLenOtherTeamName, out pchOtherTeamName).Pop(out nOtherUserNum).Pop(out iOtherNation).Pop(out nOtherPoint).Pop(out nOtherRank).Pop(out iEmblem).Pop(out nGamesType).Pop(out nGamesLevel).Pop(out nGamesID).Pop(out nScheduleID).Pop(out nMatchTime).Pop(out nOtherTeamType).Pop(out byLineUp).IsValid())
				return false;

			return _kIf.ResponseMatchingResult(byHomeAway, nOtherTeamID, nLenOtherTeamName, pchOtherTeamName, nOtherUserNum, iOtherNation, nOtherPoint, nOtherRank, iEmblem, nGamesType, nGamesLevel, nGamesID, nScheduleID, nMatchTime, nOtherTeamType, byLineUp);
		}
		/// <summary>
		/// Reads one uint-length pair.
		/// </summary>
		public bool ResponseLeagueRankingInfo(CIn kIn)
		{
			uint lLen;
			byte[] pcBuffers;

			if(!kIn.Pop(out lLen, out pcBuffers).IsValid())
				return false;

			return _kIf.ResponseLeagueRankingInfo(lLen, pcBuffers);
		}
		/// <summary>
		/// Reads one uint-length pair, the same shape as NotifyQuestCompletionInfo.
		/// </summary>
		public bool NotifyMissionCompletionInfo(CIn kIn)
		{
			uint lLen;
			byte[] pcBuffers;

			if(!kIn.Pop(out lLen, out pcBuffers).IsValid())
				return false;

			return _kIf.NotifyMissionCompletionInfo(lLen, pcBuffers);
		}
		/// <summary>
		/// Reads one uint-length pair and forwards it.
		/// </summary>
		public bool NotifyQuestCompletionInfo(CIn kIn)
		{
			uint lLen;
			byte[] pcBuffers;

			if(!kIn.Pop(out lLen, out pcBuffers).IsValid())
				return false;

			return _kIf.NotifyQuestCompletionInfo(lLen, pcBuffers);
		}
		/// <summary>
		/// Reads a single int index, the same shape as ResponseReserveTutorialQuest.
		/// </summary>
		public bool ResponseReserveQuest(CIn kIn)
		{
			int nIdx;

			if(!kIn.Pop(out nIdx).IsValid())
				return false;

			return _kIf.ResponseReserveQuest(nIdx);
		}
		/// <summary>
		/// Reads three ints: an index and two totals. ResponseRewardMission reads the identical
		/// layout for its own BaseNet method.
		/// </summary>
		public bool ResponseRewardQuest(CIn kIn)
		{
			int nIdx;
			int nTotalFund;
			int nTotalDPoint;

			if(!kIn.Pop(out nIdx).Pop(out nTotalFund).Pop(out nTotalDPoint).IsValid())
				return false;

			return _kIf.ResponseRewardQuest(nIdx, nTotalFund, nTotalDPoint);
		}
		/// <summary>
		/// Reads three ints, the same layout as ResponseRewardQuest.
		/// </summary>
		public bool ResponseRewardMission(CIn kIn)
		{
			int nIdx;
			int nTotalFund;
			int nTotalDPoint;

			if(!kIn.Pop(out nIdx).Pop(out nTotalFund).Pop(out nTotalDPoint).IsValid())
				return false;

			return _kIf.ResponseRewardMission(nIdx, nTotalFund, nTotalDPoint);
		}
		/// <summary>
		/// Reads a leading byte and then one int-length pair. ResponseCupMatchInfo uses the same
		/// shape.
		/// </summary>
		public bool ResponseCupInfo(CIn kIn)
		{
			byte byReqType;
			int nLenCupLeagueInfo;
			byte[] pcCupLeagueInfo;

			if(!kIn.Pop(out byReqType).Pop(out nLenCupLeagueInfo, out pcCupLeagueInfo).IsValid())
				return false;

			return _kIf.ResponseCupInfo(byReqType, nLenCupLeagueInfo, pcCupLeagueInfo);
		}
		/// <summary>
		/// Reads four ints in a row with no pair.
		/// </summary>
		public bool ResponseParticipationInCup(CIn kIn)
		{
			int nGamesId;
			int nGamesType;
			int nCurrentTeamCount;
			int nFee;

			if(!kIn.Pop(out nGamesId).Pop(out nGamesType).Pop(out nCurrentTeamCount).Pop(out nFee).IsValid())
				return false;

			return _kIf.ResponseParticipationInCup(nGamesId, nGamesType, nCurrentTeamCount, nFee);
		}
		/// <summary>
		/// Reads a byte and then an int-length pair, the same layout as ResponseCupInfo.
		/// </summary>
		public bool ResponseCupMatchInfo(CIn kIn)
		{
			byte byReqType;
			int nLenCupMatchInfo;
			byte[] pcCupMatchInfo;

			if(!kIn.Pop(out byReqType).Pop(out nLenCupMatchInfo, out pcCupMatchInfo).IsValid())
				return false;

			return _kIf.ResponseCupMatchInfo(byReqType, nLenCupMatchInfo, pcCupMatchInfo);
		}
		/// <summary>
		/// Reads three ints and then an int-length pair. ResponseCupRoundInfo2 reads the identical
		/// layout.
		/// </summary>
		public bool ResponseCupRoundInfo(CIn kIn)
		{
			int nGamesId;
			int nGamesType;
			int nRound;
			int nLenCupMatchInfo;
			byte[] pcCupMatchInfo;

			if(!kIn.Pop(out nGamesId).Pop(out nGamesType).Pop(out nRound).Pop(out nLenCupMatchInfo, out pcCupMatchInfo).IsValid())
				return false;

			return _kIf.ResponseCupRoundInfo(nGamesId, nGamesType, nRound, nLenCupMatchInfo, pcCupMatchInfo);
		}
		/// <summary>
		/// Reads two ints, two longs, a byte, an int-length pair and two trailing bytes.
		/// ResponsePowerUp2 reads this same sequence between its own leading result int and
		/// trailing int.
		/// </summary>
		public bool ResponsePowerUp(CIn kIn)
		{
			int lLeftFund;
			int lLeftDPoint;
			long i64PlayerID;
			long i64PlayerIDConsumed;
			byte byEnchantLevel;
			int nLenEnchantInfo;
			byte[] pcEnchantInfo;
			byte byPlayerCardGrade;
			byte byMaxCostLevel;

			if(!kIn.Pop(out lLeftFund).Pop(out lLeftDPoint).Pop(out i64PlayerID).Pop(out i64PlayerIDConsumed).Pop(out byEnchantLevel).Pop(out nLenEnchantInfo, out pcEnchantInfo).Pop(out byPlayerCardGrade).Pop(out byMaxCostLevel).IsValid())
				return false;

			return _kIf.ResponsePowerUp(lLeftFund, lLeftDPoint, i64PlayerID, i64PlayerIDConsumed, byEnchantLevel, nLenEnchantInfo, pcEnchantInfo, byPlayerCardGrade, byMaxCostLevel);
		}
		/// <summary>
		/// Reads one int-length pair. ResponseInven2 reads the same layout.
		/// </summary>
		public bool ResponseInven(CIn kIn)
		{
			int nLenInvenInfo;
			byte[] pchInvenInfo;

			if(!kIn.Pop(out nLenInvenInfo, out pchInvenInfo).IsValid())
				return false;

			return _kIf.ResponseInven(nLenInvenInfo, pchInvenInfo);
		}
		/// <summary>
		/// Reads an int, an int-length pair, five ints, a second int-length pair and a final int.
		/// ResponseBuyItem2, ResponseBuyGachaItem and ResponseBuyGachaItem2 read exactly this
		/// layout.
		/// </summary>
		public bool ResponseBuyItem(CIn kIn)
		{
			int nStoreItemID;
			int nLenBuyInfo;
			byte[] pchBuyInfo;
			int nBonusFund;
			int nTotalFund;
			int nBonusDPoint;
			int nTotalDPoint;
			int nBonusItemID;
			int nLenBonusItemInfo;
			byte[] pchBonusItemInfo;
			int nTotalGoldenBall;

			if(!kIn.Pop(out nStoreItemID).Pop(out nLenBuyInfo, out pchBuyInfo).Pop(out nBonusFund).Pop(out nTotalFund).Pop(out nBonusDPoint).Pop(out nTotalDPoint).Pop(out nBonusItemID).Pop(out nLenBonusItemInfo, out pchBonusItemInfo).Pop(out nTotalGoldenBall).IsValid())
				return false;

			return _kIf.ResponseBuyItem(nStoreItemID, nLenBuyInfo, pchBuyInfo, nBonusFund, nTotalFund, nBonusDPoint, nTotalDPoint, nBonusItemID, nLenBonusItemInfo, pchBonusItemInfo, nTotalGoldenBall);
		}
		/// <summary>
		/// iInvenSlotID is read as a short before the int-length pair, so the slot id uses the
		/// short overload of Pop.
		/// </summary>
		public bool ResponseUseItem(CIn kIn)
		{
			short iInvenSlotID;
			int nLenUseInfo;
			byte[] pchUseInfo;

			if(!kIn.Pop(out iInvenSlotID).Pop(out nLenUseInfo, out pchUseInfo).IsValid())
				return false;

			return _kIf.ResponseUseItem(iInvenSlotID, nLenUseInfo, pchUseInfo);
		}
		/// <summary>
		/// Reads a single int team id. ResponseAllowFriend, ResponseDelFriend,
		/// ResponseSendFriendPoint and ResponseSendPresendToFriend share this shape.
		/// </summary>
		public bool ResponseAddFriend(CIn kIn)
		{
			int nFriendTeamId;

			if(!kIn.Pop(out nFriendTeamId).IsValid())
				return false;

			return _kIf.ResponseAddFriend(nFriendTeamId);
		}
		/// <summary>
		/// Reads one int-length pair and forwards it.
		/// </summary>
		public bool ResponseAddPlatformFriend(CIn kIn)
		{
			int nLenResultPlatformFriendInfo;
			byte[] pszResultPlatformFriendInfo;

			if(!kIn.Pop(out nLenResultPlatformFriendInfo, out pszResultPlatformFriendInfo).IsValid())
				return false;

			return _kIf.ResponseAddPlatformFriend(nLenResultPlatformFriendInfo, pszResultPlatformFriendInfo);
		}
		/// <summary>
		/// Reads one int, the same layout as ResponseAddFriend.
		/// </summary>
		public bool ResponseAllowFriend(CIn kIn)
		{
			int nFriendTeamId;

			if(!kIn.Pop(out nFriendTeamId).IsValid())
				return false;

			return _kIf.ResponseAllowFriend(nFriendTeamId);
		}
		/// <summary>
		/// Reads one int, the same layout as ResponseAddFriend.
		/// </summary>
		public bool ResponseDelFriend(CIn kIn)
		{
			int nFriendTeamId;

			if(!kIn.Pop(out nFriendTeamId).IsValid())
				return false;

			return _kIf.ResponseDelFriend(nFriendTeamId);
		}
		/// <summary>
		/// Reads one int-length pair. ResponseListFriend2 reads the same layout into its own
		/// BaseNet method.
		/// </summary>
		public bool ResponseListFriend(CIn kIn)
		{
			int nLenFriendInfo;
			byte[] pszFriendInfo;

			if(!kIn.Pop(out nLenFriendInfo, out pszFriendInfo).IsValid())
				return false;

			return _kIf.ResponseListFriend(nLenFriendInfo, pszFriendInfo);
		}
		/// <summary>
		/// Reads one int-length pair.
		/// </summary>
		public bool ResponseListRFriend(CIn kIn)
		{
			int nLenRFriendInfo;
			byte[] pszRFriendInfo;

			if(!kIn.Pop(out nLenRFriendInfo, out pszRFriendInfo).IsValid())
				return false;

			return _kIf.ResponseListRFriend(nLenRFriendInfo, pszRFriendInfo);
		}
		/// <summary>
		/// Reads one int team id.
		/// </summary>
		public bool ResponseSendFriendPoint(CIn kIn)
		{
			int nFriendTeamId;

			if(!kIn.Pop(out nFriendTeamId).IsValid())
				return false;

			return _kIf.ResponseSendFriendPoint(nFriendTeamId);
		}
		/// <summary>
		/// Reads six ints. ResponseRkMatch, NotifyMatchStart and ResponseDailyRkMatch read the same
		/// six-int sequence.
		/// </summary>
		public bool ResponseFriendMatch(CIn kIn)
		{
			int nTeamId1;
			int TeamId2;
			int nGamesId;
			int nScheduleId;
			int nGamesType;
			int nTime;

			if(!kIn.Pop(out nTeamId1).Pop(out TeamId2).Pop(out nGamesId).Pop(out nScheduleId).Pop(out nGamesType).Pop(out nTime).IsValid())
				return false;

			return _kIf.ResponseFriendMatch(nTeamId1, TeamId2, nGamesId, nScheduleId, nGamesType, nTime);
		}
		/// <summary>
		/// Reads two int-length pairs back to back: the first becomes the name arguments, the
		/// second the info arguments.
		/// </summary>
		public bool ResponseSearchFriend(CIn kIn)
		{
			int nLenFriendName;
			byte[] pszFriendName;
			int nLenFriendInfo;
			byte[] pszFriendInfo;

			if(!kIn.Pop(out nLenFriendName, out pszFriendName).Pop(out nLenFriendInfo, out pszFriendInfo).IsValid())
				return false;

			return _kIf.ResponseSearchFriend(nLenFriendName, pszFriendName, nLenFriendInfo, pszFriendInfo);
		}
		/// <summary>
		/// Registered under id 1156. It reads three ints and calls the three-argument
		/// BaseNet.ResponseCreateTeam overload, not a method named with _2.
		/// </summary>
		public bool ResponseCreateTeam_2(CIn kIn)
		{
			int lResult;
			int nFund;
			int nDpoint;

			if(!kIn.Pop(out lResult).Pop(out nFund).Pop(out nDpoint).IsValid())
				return false;

			return _kIf.ResponseCreateTeam(lResult, nFund, nDpoint);
		}
		/// <summary>
		/// Reads a byte and then an int-length pair, the same shape as ResponseFixKeyPlayer.
		/// </summary>
		public bool ResponseTacticAutoChangeOption(CIn kIn)
		{
			byte byLineUp;
			int nLenChangeInfo;
			byte[] pszChangeInfo;

			if(!kIn.Pop(out byLineUp).Pop(out nLenChangeInfo, out pszChangeInfo).IsValid())
				return false;

			return _kIf.ResponseTacticAutoChangeOption(byLineUp, nLenChangeInfo, pszChangeInfo);
		}
		/// <summary>
		/// Reads a result int followed by three int-length pairs in a row. The pairs go to BaseNet
		/// in read order.
		/// </summary>
		public bool ResponseWtInfo(CIn kIn)
		{
			int lResult;
			int nLenAiTeamList;
			byte[] pszAiTeamList;
			int nLenWtInfo;
			byte[] pszWtInfo;
			int nLenWtDailyInfo;
			byte[] pszWtDailyInfo;

			if(!kIn.Pop(out lResult).Pop(out nLenAiTeamList, out pszAiTeamList).Pop(out nLenWtInfo, out pszWtInfo).Pop(out nLenWtDailyInfo, out pszWtDailyInfo).IsValid())
				return false;

			return _kIf.ResponseWtInfo(lResult, nLenAiTeamList, pszAiTeamList, nLenWtInfo, pszWtInfo, nLenWtDailyInfo, pszWtDailyInfo);
		}
		/// <summary>
		/// Reads seven ints. This is the six-int match layout with nWorldTourLevel inserted third,
		/// so the ints from nGamesId onward sit one place later than in ResponseRkMatch.
		/// </summary>
		public bool ResponseWorldTourMatch(CIn kIn)
		{
			int nTeamId1;
			int nTeamId2;
			int nWorldTourLevel;
			int nGamesId;
			int nScheduleId;
			int nGamesType;
			int nTime;

			if(!kIn.Pop(out nTeamId1).Pop(out nTeamId2).Pop(out nWorldTourLevel).Pop(out nGamesId).Pop(out nScheduleId).Pop(out nGamesType).Pop(out nTime).IsValid())
				return false;

			return _kIf.ResponseWorldTourMatch(nTeamId1, nTeamId2, nWorldTourLevel, nGamesId, nScheduleId, nGamesType, nTime);
		}
		/// <summary>
		/// Reads a byte and an int, the same layout as ResponseMatching.
		/// </summary>
		public bool ResponseRkMatching(CIn kIn)
		{
			byte byState;
			int tTime;

			if(!kIn.Pop(out byState).Pop(out tTime).IsValid())
				return false;

			return _kIf.ResponseRkMatching(byState, tTime);
		}
		/// <summary>
		/// kIn is not read. The result is BaseNet's return value alone.
		/// </summary>
		public bool ResponseCancelRkMatching(CIn kIn)
		{

			return _kIf.ResponseCancelRkMatching();
		}
		/// <summary>
		/// Reads six ints in the shared match order: two team ids, games id, schedule id, games
		/// type, time.
		/// </summary>
		public bool ResponseRkMatch(CIn kIn)
		{
			int nTeamId1;
			int nTeamId2;
			int nGamesId;
			int nScheduleId;
			int nGamesType;
			int nTime;

			if(!kIn.Pop(out nTeamId1).Pop(out nTeamId2).Pop(out nGamesId).Pop(out nScheduleId).Pop(out nGamesType).Pop(out nTime).IsValid())
				return false;

			return _kIf.ResponseRkMatch(nTeamId1, nTeamId2, nGamesId, nScheduleId, nGamesType, nTime);
		}
		/// <summary>
		/// Reads the same six ints as ResponseRkMatch.
		/// </summary>
		public bool NotifyMatchStart(CIn kIn)
		{
			int nTeamId1;
			int nTeamId2;
			int nGamesId;
			int nScheduleId;
			int nGamesType;
			int nTime;

			if(!kIn.Pop(out nTeamId1).Pop(out nTeamId2).Pop(out nGamesId).Pop(out nScheduleId).Pop(out nGamesType).Pop(out nTime).IsValid())
				return false;

			return _kIf.NotifyMatchStart(nTeamId1, nTeamId2, nGamesId, nScheduleId, nGamesType, nTime);
		}
		/// <summary>
		/// Reads three ints and then an int-length pair. ResponseInvenTicketInfo2 reads the
		/// identical layout.
		/// </summary>
		public bool ResponseInvenTicketInfo(CIn kIn)
		{
			int nCliTime;
			int nServerTime;
			int nSvrLastUpdateTime;
			int nLenInvenTicketInfo;
			byte[] pchInvenTicketInfo;

			if(!kIn.Pop(out nCliTime).Pop(out nServerTime).Pop(out nSvrLastUpdateTime).Pop(out nLenInvenTicketInfo, out pchInvenTicketInfo).IsValid())
				return false;

			return _kIf.ResponseInvenTicketInfo(nCliTime, nServerTime, nSvrLastUpdateTime, nLenInvenTicketInfo, pchInvenTicketInfo);
		}
		/// <summary>
		/// Reads three ints and then a uint-length pair. These are the ResponseRewardQuest fields
		/// followed by an item buffer.
		/// </summary>
		public bool ResponseTutorialReward(CIn kIn)
		{
			int nIdx;
			int nTotalFund;
			int nTotalDPoint;
			uint lLenItems;
			byte[] pcItemsBuffer;

			if(!kIn.Pop(out nIdx).Pop(out nTotalFund).Pop(out nTotalDPoint).Pop(out lLenItems, out pcItemsBuffer).IsValid())
				return false;

			return _kIf.ResponseTutorialReward(nIdx, nTotalFund, nTotalDPoint, lLenItems, pcItemsBuffer);
		}
		/// <summary>
		/// Reads two ints and an int-length pair. ResponseBillingCheck_2 replaces the second int
		/// with a second pair.
		/// </summary>
		public bool ResponseBillingCheck(CIn kIn)
		{
			int nStoreItemID;
			int nAppStoreItemID;
			int nLenOrderNum;
			byte[] pszOrderNum;

			if(!kIn.Pop(out nStoreItemID).Pop(out nAppStoreItemID).Pop(out nLenOrderNum, out pszOrderNum).IsValid())
				return false;

			return _kIf.ResponseBillingCheck(nStoreItemID, nAppStoreItemID, nLenOrderNum, pszOrderNum);
		}
		/// <summary>
		/// Reads two ints, three int-length pairs, seven ints and a final int-length pair.
		/// ResponseBillingCharge2 has the same layout, while the _2 forms replace nAppStoreItemID
		/// with a pair.
		/// </summary>
		public bool ResponseBillingCharge(CIn kIn)
		{
			int nStoreItemID;
			int nAppStoreItemID;
			int nLenOrderNum;
			byte[] pszOrderNum;
			int nLenAcptNo;
			byte[] pszAcptNo;
			int nLenAcptEncrypt;
			byte[] pszAcptEncrypt;
			int nChargeGoldenBall;
			int nTotalGoldenBall;
			int nBonusFund;
			int nTotalFund;
			int nBonusDPoint;
			int nTotalDPoint;
			int nBonusItemID;
			int nLenBonusItemInfo;
			byte[] pchBonusItemInfo;

			// The three adjacent pairs are each read as length then bytes. A wrong length in one
			// of them displaces every later pair and count.
			if(!kIn.Pop(out nStoreItemID).Pop(out nAppStoreItemID).Pop(out nLenOrderNum, out pszOrderNum).Pop(out nLenAcptNo, out pszAcptNo).Pop(out nLenAcptEncrypt, out pszAcptEncrypt).Pop(out nChargeGoldenBall).Pop(out nTotalGoldenBall).Pop(out nBonusFund).Pop(out nTotalFund).Pop(out nBonusDPoint).Pop(out nTotalDPoint).Pop(out nBonusItemID).Pop(out nLenBonusItemInfo, out pchBonusItemInfo).IsValid())
				return false;

			return _kIf.ResponseBillingCharge(nStoreItemID, nAppStoreItemID, nLenOrderNum, pszOrderNum, nLenAcptNo, pszAcptNo, nLenAcptEncrypt, pszAcptEncrypt, nChargeGoldenBall, nTotalGoldenBall, nBonusFund, nTotalFund, nBonusDPoint, nTotalDPoint, nBonusItemID, nLenBonusItemInfo, pchBonusItemInfo);
		}
		/// <summary>
		/// Reads three ints. ResponseBillingChargeError2 has the same layout, while the _2 forms
		/// end with a pair instead of the last int.
		/// </summary>
		public bool ResponseBillingChargeError(CIn kIn)
		{
			int enumResult;
			int nStoreItemID;
			int nAppStoreItemID;

			if(!kIn.Pop(out enumResult).Pop(out nStoreItemID).Pop(out nAppStoreItemID).IsValid())
				return false;

			return _kIf.ResponseBillingChargeError(enumResult, nStoreItemID, nAppStoreItemID);
		}
		/// <summary>
		/// Reads a single int index.
		/// </summary>
		public bool ResponseReserveTutorialQuest(CIn kIn)
		{
			int nIdx;

			if(!kIn.Pop(out nIdx).IsValid())
				return false;

			return _kIf.ResponseReserveTutorialQuest(nIdx);
		}
		/// <summary>
		/// Reads one uint-length pair.
		/// </summary>
		public bool NotifyTutorialQuestCompletionInfo(CIn kIn)
		{
			uint lLen;
			byte[] pcBuffers;

			if(!kIn.Pop(out lLen, out pcBuffers).IsValid())
				return false;

			return _kIf.NotifyTutorialQuestCompletionInfo(lLen, pcBuffers);
		}
		/// <summary>
		/// Reads an int index and then an int-length pair.
		/// </summary>
		public bool ResponseNotice(CIn kIn)
		{
			int nNoticeIndex;
			int nLenBuff;
			byte[] pszBuff;

			if(!kIn.Pop(out nNoticeIndex).Pop(out nLenBuff, out pszBuff).IsValid())
				return false;

			return _kIf.ResponseNotice(nNoticeIndex, nLenBuff, pszBuff);
		}
		/// <summary>
		/// Reads two ints and then an int-length pair, the same shape as the tail of
		/// ResponseGameLogin's fields.
		/// </summary>
		public bool NotifyNewRegularLeagueInfo(CIn kIn)
		{
			int nGamesType;
			int nGamesLevel;
			int nLenPrevSeasionInfo;
			byte[] pszPrevSeasionInfo;

			if(!kIn.Pop(out nGamesType).Pop(out nGamesLevel).Pop(out nLenPrevSeasionInfo, out pszPrevSeasionInfo).IsValid())
				return false;

			return _kIf.NotifyNewRegularLeagueInfo(nGamesType, nGamesLevel, nLenPrevSeasionInfo, pszPrevSeasionInfo);
		}
		/// <summary>
		/// Reads one int. ResponseAttendceCount reads the same single int under its own id and
		/// BaseNet method.
		/// </summary>
		public bool NotifyEventAttendanceInfo(CIn kIn)
		{
			int lAttendanceCount;

			if(!kIn.Pop(out lAttendanceCount).IsValid())
				return false;

			return _kIf.NotifyEventAttendanceInfo(lAttendanceCount);
		}
		/// <summary>
		/// Reads four ints in a row with no pair.
		/// </summary>
		public bool NotifyGoldenBallBonus(CIn kIn)
		{
			int nTotalGoldenBall;
			int nBonusGoldenBall;
			int nFund;
			int nDpoint;

			if(!kIn.Pop(out nTotalGoldenBall).Pop(out nBonusGoldenBall).Pop(out nFund).Pop(out nDpoint).IsValid())
				return false;

			return _kIf.NotifyGoldenBallBonus(nTotalGoldenBall, nBonusGoldenBall, nFund, nDpoint);
		}
		/// <summary>
		/// Reads a result int and two int-length pairs. ResponseAfricaLogin reads the identical
		/// layout into its own BaseNet method.
		/// </summary>
		public bool ResponseGoogleLogin(CIn kIn)
		{
			int enumResult;
			int _lenLoginID;
			byte[] _pLoginID;
			int _LenToken;
			byte[] _pLoginToken;

			if(!kIn.Pop(out enumResult).Pop(out _lenLoginID, out _pLoginID).Pop(out _LenToken, out _pLoginToken).IsValid())
				return false;

			return _kIf.ResponseGoogleLogin(enumResult, _lenLoginID, _pLoginID, _LenToken, _pLoginToken);
		}
		/// <summary>
		/// Reads one uint-length pair.
		/// </summary>
		public bool NotifyRankInfo(CIn kIn)
		{
			uint lLen;
			byte[] pcBuffers;

			if(!kIn.Pop(out lLen, out pcBuffers).IsValid())
				return false;

			return _kIf.NotifyRankInfo(lLen, pcBuffers);
		}
		/// <summary>
		/// Reads one uint-length pair.
		/// </summary>
		public bool NotifyEventCompletionInfo(CIn kIn)
		{
			uint lLen;
			byte[] pcBuffers;

			if(!kIn.Pop(out lLen, out pcBuffers).IsValid())
				return false;

			return _kIf.NotifyEventCompletionInfo(lLen, pcBuffers);
		}
		/// <summary>
		/// Reads a byte and then an int-length pair.
		/// </summary>
		public bool ResponseFixKeyPlayer(CIn kIn)
		{
			byte byLineUp;
			int nLenKeyPlayerFormations;
			byte[] pchKeyPlayerFormations;

			if(!kIn.Pop(out byLineUp).Pop(out nLenKeyPlayerFormations, out pchKeyPlayerFormations).IsValid())
				return false;

			return _kIf.ResponseFixKeyPlayer(byLineUp, nLenKeyPlayerFormations, pchKeyPlayerFormations);
		}
		/// <summary>
		/// Reads the ResponsePowerUp sequence with a result int read first and an extra int read
		/// last. The middle fields keep the same order and types.
		/// </summary>
		public bool ResponsePowerUp2(CIn kIn)
		{
			int nResult;
			int lLeftFund;
			int lLeftDPoint;
			long i64PlayerID;
			long i64PlayerIDConsumed;
			byte byEnchantLevel;
			int nLenEnchantInfo;
			byte[] pcEnchantInfo;
			byte byPlayerCardGrade;
			byte byMaxCostLevel;
			int nBonusEnchant;

			if(!kIn.Pop(out nResult).Pop(out lLeftFund).Pop(out lLeftDPoint).Pop(out i64PlayerID).Pop(out i64PlayerIDConsumed).Pop(out byEnchantLevel).Pop(out nLenEnchantInfo, out pcEnchantInfo).Pop(out byPlayerCardGrade).Pop(out byMaxCostLevel).Pop(out nBonusEnchant).IsValid())
				return false;

			return _kIf.ResponsePowerUp2(nResult, lLeftFund, lLeftDPoint, i64PlayerID, i64PlayerIDConsumed, byEnchantLevel, nLenEnchantInfo, pcEnchantInfo, byPlayerCardGrade, byMaxCostLevel, nBonusEnchant);
		}
		/// <summary>
		/// Reads two ints and an int-length pair, in the order games id then games type.
		/// </summary>
		public bool ResponseBest11(CIn kIn)
		{
			int nGamesId;
			int nGamesType;
			int nLenStatInfo;
			byte[] pszStatInfo;

			if(!kIn.Pop(out nGamesId).Pop(out nGamesType).Pop(out nLenStatInfo, out pszStatInfo).IsValid())
				return false;

			return _kIf.ResponseBest11(nGamesId, nGamesType, nLenStatInfo, pszStatInfo);
		}
		/// <summary>
		/// Also reads two ints and a pair, but the first int here is nGamesType and the second is
		/// nParam. The leading ints are not interchangeable with ResponseBest11.
		/// </summary>
		public bool ResponseBest11_2(CIn kIn)
		{
			int nGamesType;
			int nParam;
			int nLenStatInfo;
			byte[] pszStatInfo;

			if(!kIn.Pop(out nGamesType).Pop(out nParam).Pop(out nLenStatInfo, out pszStatInfo).IsValid())
				return false;

			return _kIf.ResponseBest11_2(nGamesType, nParam, nLenStatInfo, pszStatInfo);
		}
		/// <summary>
		/// Reads two ints and an int-length pair, the same order as ResponseBest11: games id, then
		/// games type.
		/// </summary>
		public bool ResponsePlayersRank(CIn kIn)
		{
			int nGamesId;
			int nGamesType;
			int nLenStatInfo;
			byte[] pszStatInfo;

			if(!kIn.Pop(out nGamesId).Pop(out nGamesType).Pop(out nLenStatInfo, out pszStatInfo).IsValid())
				return false;

			return _kIf.ResponsePlayersRank(nGamesId, nGamesType, nLenStatInfo, pszStatInfo);
		}
		/// <summary>
		/// Reads two ints and an int-length pair: games type, then games level.
		/// </summary>
		public bool ResponsePlayersRank2(CIn kIn)
		{
			int nGamesType;
			int nGamesLevel;
			int nLenStatInfo;
			byte[] pszStatInfo;

			if(!kIn.Pop(out nGamesType).Pop(out nGamesLevel).Pop(out nLenStatInfo, out pszStatInfo).IsValid())
				return false;

			return _kIf.ResponsePlayersRank2(nGamesType, nGamesLevel, nLenStatInfo, pszStatInfo);
		}
		/// <summary>
		/// Same layout as ResponsePlayersInfo, including the short count, but it forwards to
		/// BaseNet.ResponsePlayersInfo2.
		/// </summary>
		public bool ResponsePlayersInfo2(CIn kIn)
		{
			byte byRevisionType;
			int lRevisionA;
			int lRevisionB;
			short uiCnt;
			int lSize;
			byte[] pcBuffers;

			if(!kIn.Pop(out byRevisionType).Pop(out lRevisionA).Pop(out lRevisionB).Pop(out uiCnt).Pop(out lSize, out pcBuffers).IsValid())
				return false;

			return _kIf.ResponsePlayersInfo2(byRevisionType, lRevisionA, lRevisionB, uiCnt, lSize, pcBuffers);
		}
		/// <summary>
		/// Same layout as ResponseLeagueMatchResult: four ints and a uint-length pair.
		/// </summary>
		public bool ResponseLeagueMatchResult2(CIn kIn)
		{
			int nGamesId;
			int nScheduleId;
			int nGamesType;
			int nPrevSeasonRecord;
			uint lLen;
			byte[] pcBuffers;

			if(!kIn.Pop(out nGamesId).Pop(out nScheduleId).Pop(out nGamesType).Pop(out nPrevSeasonRecord).Pop(out lLen, out pcBuffers).IsValid())
				return false;

			return _kIf.ResponseLeagueMatchResult2(nGamesId, nScheduleId, nGamesType, nPrevSeasonRecord, lLen, pcBuffers);
		}
		/// <summary>
		/// Same layout as ResponseOtherTeamInfo: two ints and a uint-length pair.
		/// </summary>
		public bool ResponseOtherTeamInfo2(CIn kIn)
		{
			int nUserNum;
			int nTeamID;
			uint lLen;
			byte[] pcBuffers;

			if(!kIn.Pop(out nUserNum).Pop(out nTeamID).Pop(out lLen, out pcBuffers).IsValid())
				return false;

			return _kIf.ResponseOtherTeamInfo2(nUserNum, nTeamID, lLen, pcBuffers);
		}
		/// <summary>
		/// Field for field the same as ResponseBillingCharge. Only the id and the BaseNet method
		/// differ.
		/// </summary>
		public bool ResponseBillingCharge2(CIn kIn)
		{
			int nStoreItemID;
			int nAppStoreItemID;
			int nLenOrderNum;
			byte[] pszOrderNum;
			int nLenAcptNo;
			byte[] pszAcptNo;
			int nLenAcptEncrypt;
			byte[] pszAcptEncrypt;
			int nChargeGoldenBall;
			int nTotalGoldenBall;
			int nBonusFund;
			int nTotalFund;
			int nBonusDPoint;
			int nTotalDPoint;
			int nBonusItemID;
			int nLenBonusItemInfo;
			byte[] pchBonusItemInfo;

			if(!kIn.Pop(out nStoreItemID).Pop(out nAppStoreItemID).Pop(out nLenOrderNum, out pszOrderNum).Pop(out nLenAcptNo, out pszAcptNo).Pop(out nLenAcptEncrypt, out pszAcptEncrypt).Pop(out nChargeGoldenBall).Pop(out nTotalGoldenBall).Pop(out nBonusFund).Pop(out nTotalFund).Pop(out nBonusDPoint).Pop(out nTotalDPoint).Pop(out nBonusItemID).Pop(out nLenBonusItemInfo, out pchBonusItemInfo).IsValid())
				return false;

			return _kIf.ResponseBillingCharge2(nStoreItemID, nAppStoreItemID, nLenOrderNum, pszOrderNum, nLenAcptNo, pszAcptNo, nLenAcptEncrypt, pszAcptEncrypt, nChargeGoldenBall, nTotalGoldenBall, nBonusFund, nTotalFund, nBonusDPoint, nTotalDPoint, nBonusItemID, nLenBonusItemInfo, pchBonusItemInfo);
		}
		/// <summary>
		/// Same three ints as ResponseBillingChargeError, forwarded to a separate BaseNet method.
		/// </summary>
		public bool ResponseBillingChargeError2(CIn kIn)
		{
			int enumResult;
			int nStoreItemID;
			int nAppStoreItemID;

			if(!kIn.Pop(out enumResult).Pop(out nStoreItemID).Pop(out nAppStoreItemID).IsValid())
				return false;

			return _kIf.ResponseBillingChargeError2(enumResult, nStoreItemID, nAppStoreItemID);
		}
		/// <summary>
		/// Same layout as ResponseBuyItem, forwarded to BaseNet.ResponseBuyItem2.
		/// </summary>
		public bool ResponseBuyItem2(CIn kIn)
		{
			int nStoreItemID;
			int nLenBuyInfo;
			byte[] pchBuyInfo;
			int nBonusFund;
			int nTotalFund;
			int nBonusDPoint;
			int nTotalDPoint;
			int nBonusItemID;
			int nLenBonusItemInfo;
			byte[] pchBonusItemInfo;
			int nTotalGoldenBall;

			if(!kIn.Pop(out nStoreItemID).Pop(out nLenBuyInfo, out pchBuyInfo).Pop(out nBonusFund).Pop(out nTotalFund).Pop(out nBonusDPoint).Pop(out nTotalDPoint).Pop(out nBonusItemID).Pop(out nLenBonusItemInfo, out pchBonusItemInfo).Pop(out nTotalGoldenBall).IsValid())
				return false;

			return _kIf.ResponseBuyItem2(nStoreItemID, nLenBuyInfo, pchBuyInfo, nBonusFund, nTotalFund, nBonusDPoint, nTotalDPoint, nBonusItemID, nLenBonusItemInfo, pchBonusItemInfo, nTotalGoldenBall);
		}
		/// <summary>
		/// Reads three ints and then a byte.
		/// </summary>
		public bool ResponseSimpleToTo(CIn kIn)
		{
			int nGamesId;
			int nScheduleId;
			int nGamesType;
			byte byPredictedResult;

			if(!kIn.Pop(out nGamesId).Pop(out nScheduleId).Pop(out nGamesType).Pop(out byPredictedResult).IsValid())
				return false;

			return _kIf.ResponseSimpleToTo(nGamesId, nScheduleId, nGamesType, byPredictedResult);
		}
		/// <summary>
		/// Same layout as the handler for id 1175: a result int and two int-length pairs.
		/// </summary>
		public bool ResponseAfricaLogin(CIn kIn)
		{
			int enumResult;
			int _lenLoginID;
			byte[] _pLoginID;
			int _LenToken;
			byte[] _pLoginToken;

			if(!kIn.Pop(out enumResult).Pop(out _lenLoginID, out _pLoginID).Pop(out _LenToken, out _pLoginToken).IsValid())
				return false;

			return _kIf.ResponseAfricaLogin(enumResult, _lenLoginID, _pLoginID, _LenToken, _pLoginToken);
		}
		/// <summary>
		/// Same layout as ResponseBuyItem.
		/// </summary>
		public bool ResponseBuyGachaItem(CIn kIn)
		{
			int nStoreItemID;
			int nLenBuyInfo;
			byte[] pchBuyInfo;
			int nBonusFund;
			int nTotalFund;
			int nBonusDPoint;
			int nTotalDPoint;
			int nBonusItemID;
			int nLenBonusItemInfo;
			byte[] pchBonusItemInfo;
			int nTotalGoldenBall;

			if(!kIn.Pop(out nStoreItemID).Pop(out nLenBuyInfo, out pchBuyInfo).Pop(out nBonusFund).Pop(out nTotalFund).Pop(out nBonusDPoint).Pop(out nTotalDPoint).Pop(out nBonusItemID).Pop(out nLenBonusItemInfo, out pchBonusItemInfo).Pop(out nTotalGoldenBall).IsValid())
				return false;

			return _kIf.ResponseBuyGachaItem(nStoreItemID, nLenBuyInfo, pchBuyInfo, nBonusFund, nTotalFund, nBonusDPoint, nTotalDPoint, nBonusItemID, nLenBonusItemInfo, pchBonusItemInfo, nTotalGoldenBall);
		}
		/// <summary>
		/// Reads six ints. ResponseProperty_2 reads the same six followed by a seventh.
		/// </summary>
		public bool ResponseProperty(CIn kIn)
		{
			int nGoldenBall;
			int nRealGoldenBall;
			int nFund;
			int nRealFund;
			int nDPoint;
			int nSocialPoint;

			if(!kIn.Pop(out nGoldenBall).Pop(out nRealGoldenBall).Pop(out nFund).Pop(out nRealFund).Pop(out nDPoint).Pop(out nSocialPoint).IsValid())
				return false;

			return _kIf.ResponseProperty(nGoldenBall, nRealGoldenBall, nFund, nRealFund, nDPoint, nSocialPoint);
		}
		/// <summary>
		/// Same layout as ResponseBuyItem, forwarded to BaseNet.ResponseBuyGachaItem2.
		/// </summary>
		public bool ResponseBuyGachaItem2(CIn kIn)
		{
			int nStoreItemID;
			int nLenBuyInfo;
			byte[] pchBuyInfo;
			int nBonusFund;
			int nTotalFund;
			int nBonusDPoint;
			int nTotalDPoint;
			int nBonusItemID;
			int nLenBonusItemInfo;
			byte[] pchBonusItemInfo;
			int nTotalGoldenBall;

			if(!kIn.Pop(out nStoreItemID).Pop(out nLenBuyInfo, out pchBuyInfo).Pop(out nBonusFund).Pop(out nTotalFund).Pop(out nBonusDPoint).Pop(out nTotalDPoint).Pop(out nBonusItemID).Pop(out nLenBonusItemInfo, out pchBonusItemInfo).Pop(out nTotalGoldenBall).IsValid())
				return false;

			return _kIf.ResponseBuyGachaItem2(nStoreItemID, nLenBuyInfo, pchBuyInfo, nBonusFund, nTotalFund, nBonusDPoint, nTotalDPoint, nBonusItemID, nLenBonusItemInfo, pchBonusItemInfo, nTotalGoldenBall);
		}
		/// <summary>
		/// Reads one int team id.
		/// </summary>
		public bool ResponseSendPresendToFriend(CIn kIn)
		{
			int nFriendTeamId;

			if(!kIn.Pop(out nFriendTeamId).IsValid())
				return false;

			return _kIf.ResponseSendPresendToFriend(nFriendTeamId);
		}
		/// <summary>
		/// Reads one int. The _2 handler for id 1197 reads a pair and an int instead, and calls the
		/// three-argument BaseNet overload of the same name.
		/// </summary>
		public bool ResponseInviteToFriend(CIn kIn)
		{
			int nFriendLoginId;

			if(!kIn.Pop(out nFriendLoginId).IsValid())
				return false;

			return _kIf.ResponseInviteToFriend(nFriendLoginId);
		}
		/// <summary>
		/// Reads an int-length pair and then an int. It calls BaseNet.ResponseInviteToFriend with
		/// three arguments, the overload distinct from the one-int call above.
		/// </summary>
		public bool ResponseInviteToFriend_2(CIn kIn)
		{
			int nLenLoginId;
			byte[] pchLoginId;
			int nTotalInviteCount;

			if(!kIn.Pop(out nLenLoginId, out pchLoginId).Pop(out nTotalInviteCount).IsValid())
				return false;

			return _kIf.ResponseInviteToFriend(nLenLoginId, pchLoginId, nTotalInviteCount);
		}
		/// <summary>
		/// Reads one int-length pair, the same layout as ResponseListFriend.
		/// </summary>
		public bool ResponseListFriend2(CIn kIn)
		{
			int nLenFriendInfo;
			byte[] pszFriendInfo;

			if(!kIn.Pop(out nLenFriendInfo, out pszFriendInfo).IsValid())
				return false;

			return _kIf.ResponseListFriend2(nLenFriendInfo, pszFriendInfo);
		}
		/// <summary>
		/// Reads an int followed by two int-length pairs. Here the second field is a pair rather
		/// than the single int that ResponseBillingCheck reads.
		/// </summary>
		public bool ResponseBillingCheck_2(CIn kIn)
		{
			int nStoreItemID;
			int nLenAppStoreItemID;
			byte[] pszAppStoreItemID;
			int nLenOrderNum;
			byte[] pszOrderNum;

			if(!kIn.Pop(out nStoreItemID).Pop(out nLenAppStoreItemID, out pszAppStoreItemID).Pop(out nLenOrderNum, out pszOrderNum).IsValid())
				return false;

			return _kIf.ResponseBillingCheck_2(nStoreItemID, nLenAppStoreItemID, pszAppStoreItemID, nLenOrderNum, pszOrderNum);
		}
		/// <summary>
		/// Same as ResponseBillingCharge, except that the second field is an int-length pair
		/// instead of an int. The chain therefore has four pairs before the seven ints and the
		/// final pair.
		/// </summary>
		public bool ResponseBillingCharge_2(CIn kIn)
		{
			int nStoreItemID;
			int nLenAppStoreItemID;
			byte[] pszAppStoreItemID;
			int nLenOrderNum;
			byte[] pszOrderNum;
			int nLenAcptNo;
			byte[] pszAcptNo;
			int nLenAcptEncrypt;
			byte[] pszAcptEncrypt;
			int nChargeGoldenBall;
			int nTotalGoldenBall;
			int nBonusFund;
			int nTotalFund;
			int nBonusDPoint;
			int nTotalDPoint;
			int nBonusItemID;
			int nLenBonusItemInfo;
			byte[] pchBonusItemInfo;

			if(!kIn.Pop(out nStoreItemID).Pop(out nLenAppStoreItemID, out pszAppStoreItemID).Pop(out nLenOrderNum, out pszOrderNum).Pop(out nLenAcptNo, out pszAcptNo).Pop(out nLenAcptEncrypt, out pszAcptEncrypt).Pop(out nChargeGoldenBall).Pop(out nTotalGoldenBall).Pop(out nBonusFund).Pop(out nTotalFund).Pop(out nBonusDPoint).Pop(out nTotalDPoint).Pop(out nBonusItemID).Pop(out nLenBonusItemInfo, out pchBonusItemInfo).IsValid())
				return false;

			return _kIf.ResponseBillingCharge_2(nStoreItemID, nLenAppStoreItemID, pszAppStoreItemID, nLenOrderNum, pszOrderNum, nLenAcptNo, pszAcptNo, nLenAcptEncrypt, pszAcptEncrypt, nChargeGoldenBall, nTotalGoldenBall, nBonusFund, nTotalFund, nBonusDPoint, nTotalDPoint, nBonusItemID, nLenBonusItemInfo, pchBonusItemInfo);
		}
		/// <summary>
		/// Reads two ints and then an int-length pair. The pair takes the place of the last int in
		/// ResponseBillingChargeError.
		/// </summary>
		public bool ResponseBillingChargeError_2(CIn kIn)
		{
			int enumResult;
			int nStoreItemID;
			int nLenAppStoreItemID;
			byte[] pszAppStoreItemID;

			if(!kIn.Pop(out enumResult).Pop(out nStoreItemID).Pop(out nLenAppStoreItemID, out pszAppStoreItemID).IsValid())
				return false;

			return _kIf.ResponseBillingChargeError_2(enumResult, nStoreItemID, nLenAppStoreItemID, pszAppStoreItemID);
		}
		/// <summary>
		/// Same layout as ResponseBillingCharge_2, forwarded to BaseNet.ResponseBillingCharge2_2.
		/// </summary>
		public bool ResponseBillingCharge2_2(CIn kIn)
		{
			int nStoreItemID;
			int nLenAppStoreItemID;
			byte[] pszAppStoreItemID;
			int nLenOrderNum;
			byte[] pszOrderNum;
			int nLenAcptNo;
			byte[] pszAcptNo;
			int nLenAcptEncrypt;
			byte[] pszAcptEncrypt;
			int nChargeGoldenBall;
			int nTotalGoldenBall;
			int nBonusFund;
			int nTotalFund;
			int nBonusDPoint;
			int nTotalDPoint;
			int nBonusItemID;
			int nLenBonusItemInfo;
			byte[] pchBonusItemInfo;

			if(!kIn.Pop(out nStoreItemID).Pop(out nLenAppStoreItemID, out pszAppStoreItemID).Pop(out nLenOrderNum, out pszOrderNum).Pop(out nLenAcptNo, out pszAcptNo).Pop(out nLenAcptEncrypt, out pszAcptEncrypt).Pop(out nChargeGoldenBall).Pop(out nTotalGoldenBall).Pop(out nBonusFund).Pop(out nTotalFund).Pop(out nBonusDPoint).Pop(out nTotalDPoint).Pop(out nBonusItemID).Pop(out nLenBonusItemInfo, out pchBonusItemInfo).IsValid())
				return false;

			return _kIf.ResponseBillingCharge2_2(nStoreItemID, nLenAppStoreItemID, pszAppStoreItemID, nLenOrderNum, pszOrderNum, nLenAcptNo, pszAcptNo, nLenAcptEncrypt, pszAcptEncrypt, nChargeGoldenBall, nTotalGoldenBall, nBonusFund, nTotalFund, nBonusDPoint, nTotalDPoint, nBonusItemID, nLenBonusItemInfo, pchBonusItemInfo);
		}
		/// <summary>
		/// Same layout as ResponseBillingChargeError_2, forwarded to
		/// BaseNet.ResponseBillingChargeError2_2.
		/// </summary>
		public bool ResponseBillingChargeError2_2(CIn kIn)
		{
			int enumResult;
			int nStoreItemID;
			int nLenAppStoreItemID;
			byte[] pszAppStoreItemID;

			if(!kIn.Pop(out enumResult).Pop(out nStoreItemID).Pop(out nLenAppStoreItemID, out pszAppStoreItemID).IsValid())
				return false;

			return _kIf.ResponseBillingChargeError2_2(enumResult, nStoreItemID, nLenAppStoreItemID, pszAppStoreItemID);
		}
		/// <summary>
		/// Reads one int-length pair.
		/// </summary>
		public bool ResponseDelPlatformFriend(CIn kIn)
		{
			int nLenLoginId;
			byte[] pchLoginId;

			if(!kIn.Pop(out nLenLoginId, out pchLoginId).IsValid())
				return false;

			return _kIf.ResponseDelPlatformFriend(nLenLoginId, pchLoginId);
		}
		/// <summary>
		/// Same layout as ResponseTeamBaseInfo: an int and an int-length pair.
		/// </summary>
		public bool ResponseTeamBaseInfo2(CIn kIn)
		{
			int lRevision;
			int lSize;
			byte[] pcBuffers;

			if(!kIn.Pop(out lRevision).Pop(out lSize, out pcBuffers).IsValid())
				return false;

			return _kIf.ResponseTeamBaseInfo2(lRevision, lSize, pcBuffers);
		}
		/// <summary>
		/// Reads one uint-length pair, the same as ResponseLeagueSchedule.
		/// </summary>
		public bool ResponseLeagueSchedule2(CIn kIn)
		{
			uint lLen;
			byte[] pcBuffers;

			if(!kIn.Pop(out lLen, out pcBuffers).IsValid())
				return false;

			return _kIf.ResponseLeagueSchedule2(lLen, pcBuffers);
		}
		/// <summary>
		/// Reads one uint-length pair, the same as ResponseLeagueTable.
		/// </summary>
		public bool ResponseLeagueTable2(CIn kIn)
		{
			uint lLen;
			byte[] pcBuffers;

			if(!kIn.Pop(out lLen, out pcBuffers).IsValid())
				return false;

			return _kIf.ResponseLeagueTable2(lLen, pcBuffers);
		}
		/// <summary>
		/// Same layout as ResponseOtherLeagueSchedule, with the short iNation in third place.
		/// </summary>
		public bool ResponseOtherLeagueSchedule2(CIn kIn)
		{
			int nUserNum;
			int nTeamID;
			short iNation;
			int nGamesType;
			uint lLen;
			byte[] pcBuffers;

			if(!kIn.Pop(out nUserNum).Pop(out nTeamID).Pop(out iNation).Pop(out nGamesType).Pop(out lLen, out pcBuffers).IsValid())
				return false;

			return _kIf.ResponseOtherLeagueSchedule2(nUserNum, nTeamID, iNation, nGamesType, lLen, pcBuffers);
		}
		/// <summary>
		/// Reads the ResponseMatchInfo layout with two extra ints, nTeamType1 and nTeamType2,
		/// between byPredictedResult and the tactics pair. Everything before them stays in place.
		/// </summary>
		public bool ResponseMatchInfo2(CIn kIn)
		{
			int nGamesId;
			int nScheduleId;
			int nGamesType;
			int lSizeMatchInfo;
			byte[] pcMatchInfoBuffers;
			short iUniform1;
			short iUniform2;
			byte byPredictedResult;
			int nTeamType1;
			int nTeamType2;
			int lSizeMatchTactics;
			byte[] pcMatchTacticsBuffers;

			if(!kIn.Pop(out nGamesId).Pop(out nScheduleId).Pop(out nGamesType).Pop(out lSizeMatchInfo, out pcMatchInfoBuffers).Pop(out iUniform1).Pop(out iUniform2).Pop(out byPredictedResult).Pop(out nTeamType1).Pop(out nTeamType2).Pop(out lSizeMatchTactics, out pcMatchTacticsBuffers).IsValid())
				return false;

			return _kIf.ResponseMatchInfo2(nGamesId, nScheduleId, nGamesType, lSizeMatchInfo, pcMatchInfoBuffers, iUniform1, iUniform2, byPredictedResult, nTeamType1, nTeamType2, lSizeMatchTactics, pcMatchTacticsBuffers);
		}
		/// <summary>
		/// Same layout as ResponseOtherLeagueTable.
		/// </summary>
		public bool ResponseOtherLeagueTable2(CIn kIn)
		{
			int nUserNum;
			int nTeamID;
			short iNation;
			int nGamesType;
			uint lLen;
			byte[] pcBuffers;

			if(!kIn.Pop(out nUserNum).Pop(out nTeamID).Pop(out iNation).Pop(out nGamesType).Pop(out lLen, out pcBuffers).IsValid())
				return false;

			return _kIf.ResponseOtherLeagueTable2(nUserNum, nTeamID, iNation, nGamesType, lLen, pcBuffers);
		}
		/// <summary>
		/// Same layout as ResponseCupRoundInfo: three ints and an int-length pair.
		/// </summary>
		public bool ResponseCupRoundInfo2(CIn kIn)
		{
			int nGamesId;
			int nGamesType;
			int nRound;
			int nLenCupMatchInfo;
			byte[] pcCupMatchInfo;

			if(!kIn.Pop(out nGamesId).Pop(out nGamesType).Pop(out nRound).Pop(out nLenCupMatchInfo, out pcCupMatchInfo).IsValid())
				return false;

			return _kIf.ResponseCupRoundInfo2(nGamesId, nGamesType, nRound, nLenCupMatchInfo, pcCupMatchInfo);
		}
		/// <summary>
		/// Reads one int-length pair. NotifyAppQuit and NotifyMenuDisplayInfo share this shape.
		/// </summary>
		public bool NotifyPromotionInfo(CIn kIn)
		{
			int nLenBuff;
			byte[] pszBuff;

			if(!kIn.Pop(out nLenBuff, out pszBuff).IsValid())
				return false;

			return _kIf.NotifyPromotionInfo(nLenBuff, pszBuff);
		}
		/// <summary>
		/// Reads one int-length pair.
		/// </summary>
		public bool NotifyAppQuit(CIn kIn)
		{
			int nLenBuff;
			byte[] pszBuff;

			if(!kIn.Pop(out nLenBuff, out pszBuff).IsValid())
				return false;

			return _kIf.NotifyAppQuit(nLenBuff, pszBuff);
		}
		/// <summary>
		/// Reads two ints and nothing else.
		/// </summary>
		public bool ResponseSkipWtMatch(CIn kIn)
		{
			int nGamesId;
			int nScheduleId;

			if(!kIn.Pop(out nGamesId).Pop(out nScheduleId).IsValid())
				return false;

			return _kIf.ResponseSkipWtMatch(nGamesId, nScheduleId);
		}
		/// <summary>
		/// Reads one uint-length pair.
		/// </summary>
		public bool ResponseListMissionPreceed(CIn kIn)
		{
			uint lLen;
			byte[] pcBuffers;

			if(!kIn.Pop(out lLen, out pcBuffers).IsValid())
				return false;

			return _kIf.ResponseListMissionPreceed(lLen, pcBuffers);
		}
		/// <summary>
		/// Reads an int result followed by a uint-length pair.
		/// </summary>
		public bool ResponseUpdateTeamName(CIn kIn)
		{
			int lResult;
			uint lLen;
			byte[] pcBuffers;

			if(!kIn.Pop(out lResult).Pop(out lLen, out pcBuffers).IsValid())
				return false;

			return _kIf.ResponseUpdateTeamName(lResult, lLen, pcBuffers);
		}
		/// <summary>
		/// Reads one uint-length pair.
		/// </summary>
		public bool ResponseCupSeasonTopRecord(CIn kIn)
		{
			uint lLen;
			byte[] pcBuffers;

			if(!kIn.Pop(out lLen, out pcBuffers).IsValid())
				return false;

			return _kIf.ResponseCupSeasonTopRecord(lLen, pcBuffers);
		}
		/// <summary>
		/// Reads the six ResponseProperty ints plus nRealDPoint last. It calls the seven-argument
		/// BaseNet.ResponseProperty overload.
		/// </summary>
		public bool ResponseProperty_2(CIn kIn)
		{
			int nGoldenBall;
			int nRealGoldenBall;
			int nFund;
			int nRealFund;
			int nDPoint;
			int nSocialPoint;
			int nRealDPoint;

			if(!kIn.Pop(out nGoldenBall).Pop(out nRealGoldenBall).Pop(out nFund).Pop(out nRealFund).Pop(out nDPoint).Pop(out nSocialPoint).Pop(out nRealDPoint).IsValid())
				return false;

			return _kIf.ResponseProperty(nGoldenBall, nRealGoldenBall, nFund, nRealFund, nDPoint, nSocialPoint, nRealDPoint);
		}
		/// <summary>
		/// Reads one int-length pair.
		/// </summary>
		public bool NotifyMenuDisplayInfo(CIn kIn)
		{
			int nLenBuff;
			byte[] pszBuff;

			if(!kIn.Pop(out nLenBuff, out pszBuff).IsValid())
				return false;

			return _kIf.NotifyMenuDisplayInfo(nLenBuff, pszBuff);
		}
		/// <summary>
		/// Reads a long, three ints, then an int-length pair. ResponsePlayerEvaluationCheck reads
		/// the same fields with the pair second instead of last.
		/// </summary>
		public bool ResponsePlayerEvaluation(CIn kIn)
		{
			long i64PlayerID;
			int nTotalGoldenBall;
			int nTotalFund;
			int nTotalDPoint;
			int nLenBuff;
			byte[] pszBuff;

			if(!kIn.Pop(out i64PlayerID).Pop(out nTotalGoldenBall).Pop(out nTotalFund).Pop(out nTotalDPoint).Pop(out nLenBuff, out pszBuff).IsValid())
				return false;

			return _kIf.ResponsePlayerEvaluation(i64PlayerID, nTotalGoldenBall, nTotalFund, nTotalDPoint, nLenBuff, pszBuff);
		}
		/// <summary>
		/// The pair comes right after the long and before the three totals. This is the reverse
		/// placement of ResponsePlayerEvaluation, so the two handlers cannot share a reader
		/// routine.
		/// </summary>
		public bool ResponsePlayerEvaluationCheck(CIn kIn)
		{
			long i64PlayerID;
			int nLenBuff;
			byte[] pszBuff;
			int nTotalGoldenBall;
			int nTotalFund;
			int nTotalDPoint;

			if(!kIn.Pop(out i64PlayerID).Pop(out nLenBuff, out pszBuff).Pop(out nTotalGoldenBall).Pop(out nTotalFund).Pop(out nTotalDPoint).IsValid())
				return false;

			return _kIf.ResponsePlayerEvaluationCheck(i64PlayerID, nLenBuff, pszBuff, nTotalGoldenBall, nTotalFund, nTotalDPoint);
		}
		/// <summary>
		/// Reads one int-length pair.
		/// </summary>
		public bool ResponseDailyRankInfo(CIn kIn)
		{
			int nLenRankLeagueInfo;
			byte[] pcRankLeagueInfo;

			if(!kIn.Pop(out nLenRankLeagueInfo, out pcRankLeagueInfo).IsValid())
				return false;

			return _kIf.ResponseDailyRankInfo(nLenRankLeagueInfo, pcRankLeagueInfo);
		}
		/// <summary>
		/// Reads the shared six-int match order, the same as ResponseRkMatch.
		/// </summary>
		public bool ResponseDailyRkMatch(CIn kIn)
		{
			int nTeamId1;
			int nTeamId2;
			int nGamesId;
			int nScheduleId;
			int nGamesType;
			int nTime;

			if(!kIn.Pop(out nTeamId1).Pop(out nTeamId2).Pop(out nGamesId).Pop(out nScheduleId).Pop(out nGamesType).Pop(out nTime).IsValid())
				return false;

			return _kIf.ResponseDailyRkMatch(nTeamId1, nTeamId2, nGamesId, nScheduleId, nGamesType, nTime);
		}
		/// <summary>
		/// Reads one uint-length pair.
		/// </summary>
		public bool ResponseLeagueDailyRankingInfo(CIn kIn)
		{
			uint lLen;
			byte[] pcBuffers;

			if(!kIn.Pop(out lLen, out pcBuffers).IsValid())
				return false;

			return _kIf.ResponseLeagueDailyRankingInfo(lLen, pcBuffers);
		}
		/// <summary>
		/// Reads one uint-length pair.
		/// </summary>
		public bool ResponseRankingSeasonTopRecord(CIn kIn)
		{
			uint lLen;
			byte[] pcBuffers;

			if(!kIn.Pop(out lLen, out pcBuffers).IsValid())
				return false;

			return _kIf.ResponseRankingSeasonTopRecord(lLen, pcBuffers);
		}
		/// <summary>
		/// Reads one pair whose length is declared int, so the int overload of the two-out Pop is
		/// used.
		/// </summary>
		public bool NotifyDailyRankingResult(CIn kIn)
		{
			int lLenResultInfo;
			byte[] pcResultInfo;

			if(!kIn.Pop(out lLenResultInfo, out pcResultInfo).IsValid())
				return false;

			return _kIf.NotifyDailyRankingResult(lLenResultInfo, pcResultInfo);
		}
		/// <summary>
		/// Reads one uint-length pair.
		/// </summary>
		public bool ResponseEventInfo(CIn kIn)
		{
			uint lLen;
			byte[] pcBuffers;

			if(!kIn.Pop(out lLen, out pcBuffers).IsValid())
				return false;

			return _kIf.ResponseEventInfo(lLen, pcBuffers);
		}
		/// <summary>
		/// Reads two ints and then two int-length pairs back to back.
		/// </summary>
		public bool ResponseWcTeamInfo(CIn kIn)
		{
			int lResult;
			int nNation;
			int nLenAiTeamList;
			byte[] pszAiTeamList;
			int nLenWcInfo;
			byte[] pszWcInfo;

			if(!kIn.Pop(out lResult).Pop(out nNation).Pop(out nLenAiTeamList, out pszAiTeamList).Pop(out nLenWcInfo, out pszWcInfo).IsValid())
				return false;

			return _kIf.ResponseWcTeamInfo(lResult, nNation, nLenAiTeamList, pszAiTeamList, nLenWcInfo, pszWcInfo);
		}
		/// <summary>
		/// Reads ten ints. These are two team ids and four challenge values, followed by the games
		/// id, schedule id, games type and time order used by the six-int match handlers.
		/// </summary>
		public bool ResponseWcMatch(CIn kIn)
		{
			int nTeamId1;
			int nTeamId2;
			int nChallengeIndex;
			int nChallengeContinent;
			int nChallengeNation;
			int nChallengeLevel;
			int nGamesId;
			int nScheduleId;
			int nGamesType;
			int nTime;

			if(!kIn.Pop(out nTeamId1).Pop(out nTeamId2).Pop(out nChallengeIndex).Pop(out nChallengeContinent).Pop(out nChallengeNation).Pop(out nChallengeLevel).Pop(out nGamesId).Pop(out nScheduleId).Pop(out nGamesType).Pop(out nTime).IsValid())
				return false;

			return _kIf.ResponseWcMatch(nTeamId1, nTeamId2, nChallengeIndex, nChallengeContinent, nChallengeNation, nChallengeLevel, nGamesId, nScheduleId, nGamesType, nTime);
		}
		/// <summary>
		/// Reads two ints and two int-length pairs, the same shape as ResponseWcTeamInfo.
		/// </summary>
		public bool ResponseWcNationInfo(CIn kIn)
		{
			int lResult;
			int nContinent;
			int nLenNationList;
			byte[] pszNationList;
			int nLenWcInfo;
			byte[] pszWcInfo;

			if(!kIn.Pop(out lResult).Pop(out nContinent).Pop(out nLenNationList, out pszNationList).Pop(out nLenWcInfo, out pszWcInfo).IsValid())
				return false;

			return _kIf.ResponseWcNationInfo(lResult, nContinent, nLenNationList, pszNationList, nLenWcInfo, pszWcInfo);
		}
		/// <summary>
		/// Reads one int and then two int-length pairs.
		/// </summary>
		public bool ResponseWcContinentInfo(CIn kIn)
		{
			int lResult;
			int nLenContinentList;
			byte[] pszContinentList;
			int nLenWcInfo;
			byte[] pszWcInfo;

			if(!kIn.Pop(out lResult).Pop(out nLenContinentList, out pszContinentList).Pop(out nLenWcInfo, out pszWcInfo).IsValid())
				return false;

			return _kIf.ResponseWcContinentInfo(lResult, nLenContinentList, pszContinentList, nLenWcInfo, pszWcInfo);
		}
		/// <summary>
		/// Reads one uint-length pair.
		/// </summary>
		public bool ResponseListQuestPreceed(CIn kIn)
		{
			uint lLen;
			byte[] pcBuffers;

			if(!kIn.Pop(out lLen, out pcBuffers).IsValid())
				return false;

			return _kIf.ResponseListQuestPreceed(lLen, pcBuffers);
		}
		/// <summary>
		/// Reads one uint-length pair.
		/// </summary>
		public bool ResponseListTutorialPreceed(CIn kIn)
		{
			uint lLen;
			byte[] pcBuffers;

			if(!kIn.Pop(out lLen, out pcBuffers).IsValid())
				return false;

			return _kIf.ResponseListTutorialPreceed(lLen, pcBuffers);
		}
		/// <summary>
		/// Reads five ints in a row with no pair.
		/// </summary>
		public bool ResponseWtPreceedInfo(CIn kIn)
		{
			int lResult;
			int nGamesType;
			int nMaxTeamCount;
			int nCurIndex;
			int nNextIndex;

			if(!kIn.Pop(out lResult).Pop(out nGamesType).Pop(out nMaxTeamCount).Pop(out nCurIndex).Pop(out nNextIndex).IsValid())
				return false;

			return _kIf.ResponseWtPreceedInfo(lResult, nGamesType, nMaxTeamCount, nCurIndex, nNextIndex);
		}
		/// <summary>
		/// Reads one uint-length pair.
		/// </summary>
		public bool NotifyPlayersAbCondition(CIn kIn)
		{
			uint lLen;
			byte[] pcBuffers;

			if(!kIn.Pop(out lLen, out pcBuffers).IsValid())
				return false;

			return _kIf.NotifyPlayersAbCondition(lLen, pcBuffers);
		}
		/// <summary>
		/// Same layout as ResponseInven: one int-length pair.
		/// </summary>
		public bool ResponseInven2(CIn kIn)
		{
			int nLenInvenInfo;
			byte[] pchInvenInfo;

			if(!kIn.Pop(out nLenInvenInfo, out pchInvenInfo).IsValid())
				return false;

			return _kIf.ResponseInven2(nLenInvenInfo, pchInvenInfo);
		}
		/// <summary>
		/// Same layout as ResponseInvenTicketInfo: three ints and an int-length pair.
		/// </summary>
		public bool ResponseInvenTicketInfo2(CIn kIn)
		{
			int nCliTime;
			int nServerTime;
			int nSvrLastUpdateTime;
			int nLenInvenTicketInfo;
			byte[] pchInvenTicketInfo;

			if(!kIn.Pop(out nCliTime).Pop(out nServerTime).Pop(out nSvrLastUpdateTime).Pop(out nLenInvenTicketInfo, out pchInvenTicketInfo).IsValid())
				return false;

			return _kIf.ResponseInvenTicketInfo2(nCliTime, nServerTime, nSvrLastUpdateTime, nLenInvenTicketInfo, pchInvenTicketInfo);
		}
		/// <summary>
		/// Reads one int-length pair.
		/// </summary>
		public bool ResponseTrade(CIn kIn)
		{
			int lSize;
			byte[] pcBuffers;

			if(!kIn.Pop(out lSize, out pcBuffers).IsValid())
				return false;

			return _kIf.ResponseTrade(lSize, pcBuffers);
		}
		/// <summary>
		/// Reads one int-length pair.
		/// </summary>
		public bool ResponseRankingRecordInfo(CIn kIn)
		{
			int lSize;
			byte[] pcBuffers;

			if(!kIn.Pop(out lSize, out pcBuffers).IsValid())
				return false;

			return _kIf.ResponseRankingRecordInfo(lSize, pcBuffers);
		}
		/// <summary>
		/// Reads an int result and then a byte, in that order.
		/// </summary>
		public bool ResponseChangeLineUp(CIn kIn)
		{
			int nResult;
			byte byLineUp;

			if(!kIn.Pop(out nResult).Pop(out byLineUp).IsValid())
				return false;

			return _kIf.ResponseChangeLineUp(nResult, byLineUp);
		}
		/// <summary>
		/// Reads a single byte, the same as ResponseTeamTacticAndPositionAndTeamColor.
		/// </summary>
		public bool ResponseLineUpCheck(CIn kIn)
		{
			byte byLineUp;

			if(!kIn.Pop(out byLineUp).IsValid())
				return false;

			return _kIf.ResponseLineUpCheck(byLineUp);
		}
		/// <summary>
		/// Reads one int, the same shape as NotifyEventAttendanceInfo.
		/// </summary>
		public bool ResponseAttendceCount(CIn kIn)
		{
			int lAttendanceCount;

			if(!kIn.Pop(out lAttendanceCount).IsValid())
				return false;

			return _kIf.ResponseAttendceCount(lAttendanceCount);
		}
		/// <summary>
		/// Dictionary.Add throws ArgumentException on a repeated key, so giving two ids the same
		/// value makes the constructor throw. A handler that is defined above but not added here
		/// can never be reached, and its id returns -4. Each method group converts to
		/// Func&lt;CIn,bool&gt; because every handler takes one CIn and returns bool.
		/// </summary>
		private void InitFunction()
		{
			// The Add calls follow id order, but their order has no effect on lookup. Only the id
			// passed with each handler matters.
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_NotifyError__, NotifyError);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseGameLogin__, ResponseGameLogin);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseReserveTeamName__, ResponseReserveTeamName);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponsePreCreateTeam__, ResponsePreCreateTeam);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseCreateTeam__, ResponseCreateTeam);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseSimpleCreateTeam__, ResponseSimpleCreateTeam);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponsePlayersInfo__, ResponsePlayersInfo);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseTeamBaseInfo__, ResponseTeamBaseInfo);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseLeagueSchedule__, ResponseLeagueSchedule);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseLeagueTable__, ResponseLeagueTable);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseReleasePlayer__, ResponseReleasePlayer);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseUpgradeStat__, ResponseUpgradeStat);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseUpgradePos__, ResponseUpgradePos);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseTeamTactic__, ResponseTeamTactic);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponsePersonalTactic__, ResponsePersonalTactic);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseChangePosition__, ResponseChangePosition);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseLeagueMatchResult__, ResponseLeagueMatchResult);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseMatchInfo__, ResponseMatchInfo);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_NotifyLeagueResult__, NotifyLeagueResult);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_NotifyGamesType__, NotifyGamesType);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_NotifyMatchStatus__, NotifyMatchStatus);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseMatchReward__, ResponseMatchReward);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseOtherTeamInfo__, ResponseOtherTeamInfo);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseCurrentMatchInfo__, ResponseCurrentMatchInfo);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseTeamTacticAndPositionAndTeamColor__, ResponseTeamTacticAndPositionAndTeamColor);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseTotalRecordInfo__, ResponseTotalRecordInfo);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseOtherLeagueSchedule__, ResponseOtherLeagueSchedule);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseOtherLeagueTable__, ResponseOtherLeagueTable);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseOtherTotalRecordInfo__, ResponseOtherTotalRecordInfo);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseTeamHistory__, ResponseTeamHistory);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseOtherTeamHistory__, ResponseOtherTeamHistory);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseMatching__, ResponseMatching);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseMatchingResult__, ResponseMatchingResult);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseLeagueRankingInfo__, ResponseLeagueRankingInfo);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_NotifyMissionCompletionInfo__, NotifyMissionCompletionInfo);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_NotifyQuestCompletionInfo__, NotifyQuestCompletionInfo);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseReserveQuest__, ResponseReserveQuest);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseRewardQuest__, ResponseRewardQuest);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseRewardMission__, ResponseRewardMission);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseCupInfo__, ResponseCupInfo);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseParticipationInCup__, ResponseParticipationInCup);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseCupMatchInfo__, ResponseCupMatchInfo);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseCupRoundInfo__, ResponseCupRoundInfo);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponsePowerUp__, ResponsePowerUp);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseInven__, ResponseInven);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseBuyItem__, ResponseBuyItem);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseUseItem__, ResponseUseItem);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseAddFriend__, ResponseAddFriend);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseAddPlatformFriend__, ResponseAddPlatformFriend);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseAllowFriend__, ResponseAllowFriend);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseDelFriend__, ResponseDelFriend);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseListFriend__, ResponseListFriend);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseListRFriend__, ResponseListRFriend);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseSendFriendPoint__, ResponseSendFriendPoint);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseFriendMatch__, ResponseFriendMatch);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseSearchFriend__, ResponseSearchFriend);
			// The _2 handler is keyed by 1156, not 1104. Keying it by 1104 would throw on the
			// duplicate key.
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseCreateTeam_2__, ResponseCreateTeam_2);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseTacticAutoChangeOption__, ResponseTacticAutoChangeOption);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseWtInfo__, ResponseWtInfo);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseWorldTourMatch__, ResponseWorldTourMatch);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseRkMatching__, ResponseRkMatching);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseCancelRkMatching__, ResponseCancelRkMatching);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseRkMatch__, ResponseRkMatch);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_NotifyMatchStart__, NotifyMatchStart);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseInvenTicketInfo__, ResponseInvenTicketInfo);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseTutorialReward__, ResponseTutorialReward);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseBillingCheck__, ResponseBillingCheck);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseBillingCharge__, ResponseBillingCharge);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseBillingChargeError__, ResponseBillingChargeError);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseReserveTutorialQuest__, ResponseReserveTutorialQuest);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_NotifyTutorialQuestCompletionInfo__, NotifyTutorialQuestCompletionInfo);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseNotice__, ResponseNotice);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_NotifyNewRegularLeagueInfo__, NotifyNewRegularLeagueInfo);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_NotifyEventAttendanceInfo__, NotifyEventAttendanceInfo);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_NotifyGoldenBallBonus__, NotifyGoldenBallBonus);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseGoogleLogin__, ResponseGoogleLogin);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_NotifyRankInfo__, NotifyRankInfo);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_NotifyEventCompletionInfo__, NotifyEventCompletionInfo);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseFixKeyPlayer__, ResponseFixKeyPlayer);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponsePowerUp2__, ResponsePowerUp2);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseBest11__, ResponseBest11);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseBest11_2__, ResponseBest11_2);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponsePlayersRank__, ResponsePlayersRank);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponsePlayersRank2__, ResponsePlayersRank2);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponsePlayersInfo2__, ResponsePlayersInfo2);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseLeagueMatchResult2__, ResponseLeagueMatchResult2);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseOtherTeamInfo2__, ResponseOtherTeamInfo2);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseBillingCharge2__, ResponseBillingCharge2);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseBillingChargeError2__, ResponseBillingChargeError2);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseBuyItem2__, ResponseBuyItem2);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseSimpleToTo__, ResponseSimpleToTo);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseAfricaLogin__, ResponseAfricaLogin);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseBuyGachaItem__, ResponseBuyGachaItem);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseProperty__, ResponseProperty);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseBuyGachaItem2__, ResponseBuyGachaItem2);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseSendPresendToFriend__, ResponseSendPresendToFriend);
			// Ids 1196 and 1197 map to different handlers that end in the same BaseNet method name
			// with different argument counts.
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseInviteToFriend__, ResponseInviteToFriend);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseInviteToFriend_2__, ResponseInviteToFriend_2);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseListFriend2__, ResponseListFriend2);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseBillingCheck_2__, ResponseBillingCheck_2);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseBillingCharge_2__, ResponseBillingCharge_2);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseBillingChargeError_2__, ResponseBillingChargeError_2);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseBillingCharge2_2__, ResponseBillingCharge2_2);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseBillingChargeError2_2__, ResponseBillingChargeError2_2);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseDelPlatformFriend__, ResponseDelPlatformFriend);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseTeamBaseInfo2__, ResponseTeamBaseInfo2);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseLeagueSchedule2__, ResponseLeagueSchedule2);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseLeagueTable2__, ResponseLeagueTable2);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseOtherLeagueSchedule2__, ResponseOtherLeagueSchedule2);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseMatchInfo2__, ResponseMatchInfo2);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseOtherLeagueTable2__, ResponseOtherLeagueTable2);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseCupRoundInfo2__, ResponseCupRoundInfo2);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_NotifyPromotionInfo__, NotifyPromotionInfo);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_NotifyAppQuit__, NotifyAppQuit);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseSkipWtMatch__, ResponseSkipWtMatch);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseListMissionPreceed__, ResponseListMissionPreceed);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseUpdateTeamName__, ResponseUpdateTeamName);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseCupSeasonTopRecord__, ResponseCupSeasonTopRecord);
			// Ids 1193 and 1218 both end in BaseNet.ResponseProperty. The handler registered here
			// decides which overload a packet reaches.
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseProperty_2__, ResponseProperty_2);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_NotifyMenuDisplayInfo__, NotifyMenuDisplayInfo);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponsePlayerEvaluation__, ResponsePlayerEvaluation);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponsePlayerEvaluationCheck__, ResponsePlayerEvaluationCheck);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseDailyRankInfo__, ResponseDailyRankInfo);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseDailyRkMatch__, ResponseDailyRkMatch);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseLeagueDailyRankingInfo__, ResponseLeagueDailyRankingInfo);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseRankingSeasonTopRecord__, ResponseRankingSeasonTopRecord);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_NotifyDailyRankingResult__, NotifyDailyRankingResult);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseEventInfo__, ResponseEventInfo);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseWcTeamInfo__, ResponseWcTeamInfo);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseWcMatch__, ResponseWcMatch);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseWcNationInfo__, ResponseWcNationInfo);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseWcContinentInfo__, ResponseWcContinentInfo);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseListQuestPreceed__, ResponseListQuestPreceed);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseListTutorialPreceed__, ResponseListTutorialPreceed);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseWtPreceedInfo__, ResponseWtPreceedInfo);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_NotifyPlayersAbCondition__, NotifyPlayersAbCondition);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseInven2__, ResponseInven2);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseInvenTicketInfo2__, ResponseInvenTicketInfo2);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseTrade__, ResponseTrade);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseRankingRecordInfo__, ResponseRankingRecordInfo);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseChangeLineUp__, ResponseChangeLineUp);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseLineUpCheck__, ResponseLineUpCheck);
			// The highest registered id is 1242, just below __END__ (1243), so every registered id
			// passes the range check in StubDispatch.
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseAttendceCount__, ResponseAttendceCount);
		}
	}
}
