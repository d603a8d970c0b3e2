// Stand-in for the game server's league requests: other teams' pages, match results and rewards, rankings, cups and season records, answered from State as the game's stubs and LoginNet read them.
using System;
using System.Collections.Generic;
using __OCF_PROXY__;
using __OCF_STUB__;

namespace GameServerStub
{
	public partial class GameServer
	{
		// The server's type number of a daily ranking in its results (DailyRankPopChild.setResultData).
		const int DAILY_RANKING_TYPE = 407;
		// Matching found nobody to meet: the stand-in's own code, as the code names none (PopupError shows "Error Code [n]").
		public const int ERROR_NO_OPPONENT = 330;

		private void InitLeagueHandlers()
		{
			_dicHandler[CCli2Cache.__ENUM_FUNCTION_TYPE_RequestOtherTeamInfo__] = RequestOtherTeamInfo;
			_dicHandler[CCli2Cache.__ENUM_FUNCTION_TYPE_RequestLeagueMatchResult2__] = RequestLeagueMatchResult2;
			_dicHandler[CCli2Cache.__ENUM_FUNCTION_TYPE_RequestChangeLineUp__] = RequestChangeLineUp;
			_dicHandler[CCli2Cache.__ENUM_FUNCTION_TYPE_RequestLeagueRankingInfo__] = RequestLeagueRankingInfo;
			_dicHandler[CCli2Cache.__ENUM_FUNCTION_TYPE_RequestRkMatching__] = RequestRkMatching;
			_dicHandler[CCli2Cache.__ENUM_FUNCTION_TYPE_RequestDailyRankInfo__] = RequestDailyRankInfo;
			_dicHandler[CCli2Cache.__ENUM_FUNCTION_TYPE_RequestLeagueDailyRankingInfo__] = RequestLeagueDailyRankingInfo;
			_dicHandler[CCli2Cache.__ENUM_FUNCTION_TYPE_RequestDailyRkMatching__] = RequestDailyRkMatching;
			_dicHandler[CCli2Cache.__ENUM_FUNCTION_TYPE_RequestCupInfo__] = RequestCupInfo;
			_dicHandler[CCli2Cache.__ENUM_FUNCTION_TYPE_RequestParticipationInCup__] = RequestParticipationInCup;
			_dicHandler[CCli2Cache.__ENUM_FUNCTION_TYPE_RequestCupMatchInfo__] = RequestCupMatchInfo;
			_dicHandler[CCli2Cache.__ENUM_FUNCTION_TYPE_RequestCupRoundInfo2__] = RequestCupRoundInfo2;
			_dicHandler[CCli2Cache.__ENUM_FUNCTION_TYPE_RequestCupSeasonTopRecord__] = RequestCupSeasonTopRecord;
			_dicHandler[CCli2Cache.__ENUM_FUNCTION_TYPE_RequestRankingSeasonTopRecord__] = RequestRankingSeasonTopRecord;
			_dicHandler[CCli2Cache.__ENUM_FUNCTION_TYPE_RequestBest11__] = RequestBest11;
			_dicHandler[CCli2Cache.__ENUM_FUNCTION_TYPE_RequestPlayersRank2__] = RequestPlayersRank2;
		}

		// A team by id: an account's, or a league club no account plays (a table team without a seeded squad gets one).
		private Team FindTeam(int iTeamId)
		{
			Account account = _state.FindAccountByTeam(iTeamId);
			if (account != null) return account.team;
			Team club = _state.league.listClub.Find(t => t.iTeamId == iTeamId);
			TableRow row = _state.league.listTable.Find(r => r.iTeamId == iTeamId);
			return club != null || row == null ? club : NewClub(row);
		}

		// A table team's squad, made once: copies of the card pool's players in the eighteen slots, their positions and ids
		// (team id * 1000 + 900 + slot, as the seed's results name them).
		private Team NewClub(TableRow row)
		{
			Team club = new Team { iTeamId = row.iTeamId, strName = row.strName, iEmblem = row.iEmblem, aaiFormation = _state.teamCreate.aaiFormation };
			foreach (Player slot in MatchSquad(club, 0))
			{
				Player p = CopyPlayer(_state.listCardPool[(slot.iSlot + row.iTeamId) % _state.listCardPool.Count]);
				p.ui64Id = slot.ui64Id;
				p.iSlot = slot.iSlot;
				p.strPos = slot.strPos;
				club.listPlayer.Add(p);
			}
			_state.league.listClub.Add(club);
			return club;
		}

		//-------------------------------------------------------------------
		// Another team's page (LoginNet.ResponseOtherTeamInfo); an unknown team gets an empty page
		//-------------------------------------------------------------------
		private void RequestOtherTeamInfo(Connection c, byte byService, CIn kIn)
		{
			int iUserNumber, iTeamId;
			kIn.Pop(out iUserNumber).Pop(out iTeamId);
			Team team = FindTeam(iTeamId);
			COut b = new COut();
			if (team != null)
			{
				League league = _state.league;
				Account account = _state.FindAccountByTeam(iTeamId);
				TableRow row = league.listTable.Find(r => r.iTeamId == iTeamId);
				b.Push(team.iTeamId).Push(account == null ? 0 : account.iUserNumber);
				b.Push(team.strName);
				b.Push((short)team.iNation).Push((byte)team.iCity);
				b.Push(league.iGamesType).Push(league.iGameLevel).Push(league.iGameNode);
				b.Push(team.iFamePoint).Push(team.iFP).Push(0).Push(team.iDP);
				b.Push((short)team.iMaxPlayerCount).Push(team.iMaxInvenSlotCount);
				b.Push(row == null ? 0 : row.iBJ);
				PushBytes(b, EncodeFormations(team));
				b.Push((short)team.iUniform).Push((short)team.iEmblem);
				b.Push(team.aiTeamColor.Length);
				for (int i = 0; i < 3; ++i) b.Push(team.aiTeamColor[i]);
				b.Push((byte)team.listPlayer.Count);
				foreach (Player p in team.listPlayer) PushPlayer(b, p);
				Team me = TeamOf(c);
				b.Push((byte)(me != null && me.listFriend.Contains(iTeamId) ? 1 : 0));
				// Home, away and third kit colours: six kit parts of four bytes each.
				for (int i = 0; i < 3 * 6 * 4; ++i) b.Push((byte)0);
				b.Push((byte)team.aiMatchLineUp[2]).Push((byte)team.aiMatchLineUp[3]);
			}
			byte[] ab = b.ToArray();
			Send(c, byService, CCache2Cli.__ENUM_FUNCTION_TYPE_ResponseOtherTeamInfo__, new COut().Push(iUserNumber).Push(iTeamId).Push((uint)ab.Length, ab));
			if (team != null) SendRankingRecordInfo(c, byService, iTeamId);
		}

		//-------------------------------------------------------------------
		// Schedule: a played match's result, the line-up for a match still to come
		//-------------------------------------------------------------------
		private Match LeagueMatch(int iGameId, int iScheduleId)
		{
			return iGameId == _state.league.iGameId ? _state.league.listSchedule.Find(m => m.iScheduleId == iScheduleId) : null;
		}

		// The played match: as the server played it, or, for one played before the server started, its record in the seed.
		private MatchPlay PlayedMatch(int iGameId, int iScheduleId)
		{
			MatchPlay mp = FindMatchPlay(iGameId, iScheduleId);
			Match m = LeagueMatch(iGameId, iScheduleId);
			if (mp != null || m == null || m.iResult != (int)Defines.E_RESULT.RESULT) return mp;
			Team home = FindTeam(m.iHome), away = FindTeam(m.iAway);
			if (home == null || away == null) return null;
			mp = new MatchPlay { iGameId = iGameId, iScheduleId = iScheduleId, iGamesType = m.iGamesType != 0 ? m.iGamesType : _state.league.iGamesType,
				iGamesLevel = _state.league.iGameLevel, iStart = m.iTime, match = m, listRewarded = m.listRewarded, bEnded = true };
			mp.aTeam[0] = home;
			mp.aTeam[1] = away;
			mp.aiLineUp[0] = m.iHomeLineUp;
			mp.aiLineUp[1] = m.iAwayLineUp;
			for (int t = 0; t < 2; ++t) mp.alistSquad[t] = MatchSquad(mp.aTeam[t], mp.aiLineUp[t]);
			mp.aiGoals[0] = m.iHomeGoals;
			mp.aiGoals[1] = m.iAwayGoals;
			foreach (Goal g in m.listGoal)
			{
				int t = g.iTeamId == home.iTeamId ? 0 : 1;
				int iScorer = mp.alistSquad[t].FindIndex(p => p.ui64Id == g.ui64Scorer);
				int iAssist = mp.alistSquad[t].FindIndex(p => p.ui64Id == g.ui64Assist);
				if (iScorer < 0) continue;
				mp.listGoal.Add(new[] { t, iScorer, Math.Max(0, iAssist), g.iMin, g.iSec });
				PlayerStat(mp, mp.alistSquad[t][iScorer])[0]++;
				if (iAssist > 0) PlayerStat(mp, mp.alistSquad[t][iAssist])[1]++;
			}
			_listMatchPlay.Add(mp);
			return mp;
		}

		private bool Rewarded(Match m, Team team)
		{
			MatchPlay mp = FindMatchPlay(_state.league.iGameId, m.iScheduleId);
			return (mp != null ? mp.listRewarded : m.listRewarded).Contains(team.iTeamId);
		}

		private void RequestLeagueMatchResult2(Connection c, byte byService, CIn kIn)
		{
			int iGameId, iScheduleId, iGamesType, iPrevSeasonRecord;
			kIn.Pop(out iGameId).Pop(out iScheduleId).Pop(out iGamesType).Pop(out iPrevSeasonRecord);
			MatchPlay mp = PlayedMatch(iGameId, iScheduleId);
			byte[] ab = mp == null || !mp.bEnded ? new byte[0] : EncodeMatchResult(mp);
			COut o = new COut().Push(iGameId).Push(iScheduleId).Push(iGamesType).Push(iPrevSeasonRecord).Push((uint)ab.Length, ab);
			Send(c, byService, CCache2Cli.__ENUM_FUNCTION_TYPE_ResponseLeagueMatchResult2__, o);
		}

		// The line-up of the asking team's side; a match already under way or played keeps its line-up (result 1).
		private void RequestChangeLineUp(Connection c, byte byService, CIn kIn)
		{
			int iGamesType, iGameId, iScheduleId, iTeamId;
			byte byLineUp;
			kIn.Pop(out iGamesType).Pop(out iGameId).Pop(out iScheduleId).Pop(out iTeamId).Pop(out byLineUp);
			Team team = TeamOf(c);
			Match m = LeagueMatch(iGameId, iScheduleId);
			if (team == null || m == null || (m.iHome != team.iTeamId && m.iAway != team.iTeamId)) return;
			bool bHome = m.iHome == team.iTeamId;
			int iResult = 1;
			if ((m.iResult == (int)Defines.E_RESULT.NONE || m.iResult == (int)Defines.E_RESULT.READY) && byLineUp < (byte)Defines.E_LINEUP.MAX)
			{
				if (bHome) m.iHomeLineUp = byLineUp;
				else m.iAwayLineUp = byLineUp;
				iResult = 0;
			}
			Send(c, byService, CCache2Cli.__ENUM_FUNCTION_TYPE_ResponseChangeLineUp__, new COut().Push(iResult).Push((byte)(bHome ? m.iHomeLineUp : m.iAwayLineUp)));
		}

		//-------------------------------------------------------------------
		// Rankings: the weekly league ranking and the daily ones, ranked matchmaking (one ticket a match)
		//-------------------------------------------------------------------
		// A ranking row as SRank.STRankTable reads it; names and emblems from the league table.
		private void PushRankRow(COut b, RankRow r, int iRank, int iGamesType, int iGamesLevel)
		{
			TableRow row = r == null ? null : _state.league.listTable.Find(t => t.iTeamId == r.iTeamId);
			Team team = r == null ? null : FindTeam(r.iTeamId);
			b.Push(r == null ? 0 : r.iPoint).Push(r == null ? 0 : r.iWin).Push(r == null ? 0 : r.iLose).Push(r == null ? 0 : r.iDraw).Push(iRank);
			b.Push((uint)(row == null ? 0 : row.iUserNumber)).Push((uint)(r == null ? 0 : r.iTeamId)).Push(row == null ? string.Empty : row.strName);
			b.Push(iGamesType).Push(iGamesLevel).Push((short)(team == null ? 0 : team.iNation)).Push((short)(row == null ? 0 : row.iEmblem));
		}

		// The team's state in a ranking (SRank/SDailyRank _iRankType): 2 with a ranked match to come, else 0 (ready to be matched).
		private Match RankedMatch(Team team, int iGamesType)
		{
			return _state.league.listSchedule.Find(m => m.iGamesType == iGamesType && (m.iHome == team.iTeamId || m.iAway == team.iTeamId)
				&& (m.iResult == (int)Defines.E_RESULT.NONE || m.iResult == (int)Defines.E_RESULT.READY || m.iResult == (int)Defines.E_RESULT.PLAY));
		}

		// Type, the own row and the table, best first.
		private byte[] EncodeRanking(Team team, List<RankRow> listRow, int iGamesType, int iGamesLevel)
		{
			List<RankRow> list = new List<RankRow>(listRow);
			list.Sort((a, b) => b.iPoint.CompareTo(a.iPoint));
			Match next = RankedMatch(team, iGamesType);
			COut b = new COut();
			b.Push((byte)(next == null ? 0 : 2));
			if (next != null) b.Push((uint)next.iTime);
			int iMe = list.FindIndex(r => r.iTeamId == team.iTeamId);
			PushRankRow(b, iMe < 0 ? null : list[iMe], iMe + 1, iGamesType, iGamesLevel);
			b.Push(list.Count);
			for (int i = 0; i < list.Count; ++i) PushRankRow(b, list[i], i + 1, iGamesType, iGamesLevel);
			return b.ToArray();
		}

		private void RequestLeagueRankingInfo(Connection c, byte byService, CIn kIn)
		{
			Team team = TeamOf(c);
			if (team == null) return;
			byte[] ab = EncodeRanking(team, _state.ranking.listWeekly, (int)Defines.E_GAMESTYPE.FRIENDLYRANKING, _state.league.iGameLevel);
			Send(c, byService, CCache2Cli.__ENUM_FUNCTION_TYPE_ResponseLeagueRankingInfo__, new COut().Push((uint)ab.Length, ab));
		}

		// Matchmaking: a ticket for a match against the nearest team in points that has a squad, kicking off after the delay.
		// Without a ticket: NOTENOUGHTICKET; with nobody to meet: ERROR_NO_OPPONENT; with a ranked match still to come, that one is answered again.
		private void RankMatching(Connection c, byte byService, List<RankRow> listRow, int iGamesType, int iGamesLevel, byte byLineUp, int iGamesId = 0)
		{
			Team team = TeamOf(c);
			if (team == null) return;
			Match m = RankedMatch(team, iGamesType);
			if (m == null)
			{
				RefillTickets(team);
				if (team.tickets.iCount <= 0)
				{
					NotifyError(c, (int)Defines.E_GAME_ERROR_T._FCMM_GAME_ERROR_NOTENOUGHTICKET);
					return;
				}
				RankRow me = listRow.Find(r => r.iTeamId == team.iTeamId);
				int iPoint = me == null ? 0 : me.iPoint;
				RankRow other = null;
				foreach (RankRow r in listRow)
					if (r.iTeamId != team.iTeamId && FindTeam(r.iTeamId) != null && (other == null || Math.Abs(r.iPoint - iPoint) < Math.Abs(other.iPoint - iPoint)))
						other = r;
				if (other == null)
				{
					NotifyError(c, ERROR_NO_OPPONENT);
					return;
				}
				team.tickets.iCount--;
				team.aiMatchLineUp[2] = byLineUp;
				int iScheduleId = 1;
				foreach (Match s in _state.league.listSchedule) iScheduleId = Math.Max(iScheduleId, s.iScheduleId + 1);
				m = new Match { iScheduleId = iScheduleId, iTime = Clock() + _state.ranking.iMatchDelay, iHome = team.iTeamId, iAway = other.iTeamId,
					iResult = (int)Defines.E_RESULT.READY, iGamesType = iGamesType, iHomeLineUp = byLineUp, iGamesId = iGamesId };
				_state.league.listSchedule.Add(m);
			}
			bool bHome = m.iHome == team.iTeamId;
			int iOther = bHome ? m.iAway : m.iHome;
			List<RankRow> list = new List<RankRow>(listRow);
			list.Sort((a, b) => b.iPoint.CompareTo(a.iPoint));
			int iOtherRank = list.FindIndex(r => r.iTeamId == iOther);
			TableRow row = _state.league.listTable.Find(t => t.iTeamId == iOther);
			Team otherTeam = FindTeam(iOther);
			Send(c, byService, CCache2Cli.__ENUM_FUNCTION_TYPE_ResponseRkMatching__, new COut().Push((byte)2).Push(m.iTime));
			COut o = new COut().Push((byte)(bHome ? Defines.E_HOMEAWAY.HOME : Defines.E_HOMEAWAY.AWAY)).Push(iOther);
			PushBytes(o, otherTeam.strName);
			o.Push(row == null ? 0 : row.iUserNumber).Push((short)otherTeam.iNation).Push(iOtherRank < 0 ? 0 : list[iOtherRank].iPoint).Push(iOtherRank + 1).Push((short)otherTeam.iEmblem);
			o.Push(iGamesType).Push(iGamesLevel).Push(_state.league.iGameId).Push(m.iScheduleId).Push(m.iTime).Push(row == null ? 0 : row.iBJ).Push(byLineUp);
			Send(c, byService, CCache2Cli.__ENUM_FUNCTION_TYPE_ResponseMatchingResult__, o);
		}

		private void RequestRkMatching(Connection c, byte byService, CIn kIn)
		{
			byte byLineUp;
			kIn.Pop(out byLineUp);
			RankMatching(c, byService, _state.ranking.listWeekly, (int)Defines.E_GAMESTYPE.FRIENDLYRANKING, _state.league.iGameLevel, byLineUp);
		}

		// The daily rankings; a result of the last one still to be told follows (SDailyRank shows it once it is on screen).
		private void RequestDailyRankInfo(Connection c, byte byService, CIn kIn)
		{
			Team team = TeamOf(c);
			if (team == null) return;
			COut b = new COut().Push(_state.ranking.listDaily.Count);
			foreach (DailyRank d in _state.ranking.listDaily)
			{
				b.Push(d.iGamesId).Push((int)Defines.E_GAMESTYPE.DAILYRANKING).Push(d.iGamesLevel).Push(d.strTitle);
				b.Push(d.listRow.Exists(r => r.iTeamId == team.iTeamId));
			}
			byte[] ab = b.ToArray();
			Send(c, byService, CCache2Cli.__ENUM_FUNCTION_TYPE_ResponseDailyRankInfo__, new COut().Push(ab.Length, ab));
			List<DailyResult> listResult = _state.ranking.listDailyResult.FindAll(r => r.iTeamId == team.iTeamId);
			if (listResult.Count == 0) return;
			_state.ranking.listDailyResult.RemoveAll(r => r.iTeamId == team.iTeamId);
			COut n = new COut().Push(listResult.Count);
			// Fields as STDailyRankingResult takes them: the server's daily ranking type (the popup shows 407 only), the games id
			// (not used), the level, the rank, points, wins, draws, losses, funds and DP earned, which the team is given now.
			foreach (DailyResult r in listResult)
			{
				n.Push(DAILY_RANKING_TYPE).Push(r.iGamesId).Push(r.iGamesLevel).Push(r.iRank);
				n.Push((short)r.iPoint).Push((short)r.iWin).Push((short)r.iDraw).Push((short)r.iLose).Push(r.iFP).Push(r.iDP);
				team.iFP += r.iFP;
				team.iDP += r.iDP;
			}
			byte[] abResult = n.ToArray();
			Send(c, byService, CCache2Cli.__ENUM_FUNCTION_TYPE_NotifyDailyRankingResult__, new COut().Push(abResult.Length, abResult));
		}

		private void RequestLeagueDailyRankingInfo(Connection c, byte byService, CIn kIn)
		{
			int iGamesId;
			kIn.Pop(out iGamesId);
			Team team = TeamOf(c);
			DailyRank d = _state.ranking.listDaily.Find(x => x.iGamesId == iGamesId);
			if (team == null || d == null) return;
			byte[] ab = new COut().Push(iGamesId).Push(EncodeRanking(team, d.listRow, (int)Defines.E_GAMESTYPE.DAILYRANKING, d.iGamesLevel)).ToArray();
			Send(c, byService, CCache2Cli.__ENUM_FUNCTION_TYPE_ResponseLeagueDailyRankingInfo__, new COut().Push((uint)ab.Length, ab));
		}

		private void RequestDailyRkMatching(Connection c, byte byService, CIn kIn)
		{
			int iGamesId;
			byte byLineUp;
			kIn.Pop(out iGamesId).Pop(out byLineUp);
			DailyRank d = _state.ranking.listDaily.Find(x => x.iGamesId == iGamesId);
			if (d == null) return;
			RankMatching(c, byService, d.listRow, (int)Defines.E_GAMESTYPE.DAILYRANKING, d.iGamesLevel, byLineUp, iGamesId);
		}

		//-------------------------------------------------------------------
		// Cups: the list of a kind (system or FA), entering an FA cup for its fee, the team's cup records, a round's bracket
		//-------------------------------------------------------------------
		// The cup rewards as LoginNet.ResponseCupInfo reads them: match funds, rank funds, top scorer/assist/best 11, the same
		// for DP and for fame (none here).
		private static void PushCupRewards(COut b, Cup cup)
		{
			b.Push(0).Push(0).Push(0);
			foreach (int i in cup.aiRankFund) b.Push(i);
			b.Push(0).Push(0).Push(0);
			b.Push(0).Push(0).Push(0);
			foreach (int i in cup.aiRankDP) b.Push(i);
			b.Push(0).Push(0).Push(0);
			b.Push(0).Push(0).Push(0);
			for (int i = 0; i < 8; ++i) b.Push(0);
			b.Push(0).Push(0).Push(0);
		}

		private void RequestCupInfo(Connection c, byte byService, CIn kIn)
		{
			byte byReqType;
			kIn.Pop(out byReqType);
			Team team = TeamOf(c);
			if (team == null) return;
			List<Cup> list = _state.listCup.FindAll(x => x.iCupType == byReqType);
			COut b = new COut().Push((short)list.Count);
			foreach (Cup cup in list)
			{
				if (byReqType == 0)
				{
					b.Push((byte)cup.iState).Push(cup.iRound).Push(cup.iGamesId).Push(cup.iGamesType).Push(0).Push(0).Push(cup.strTitle);
					b.Push(cup.iRounds).Push(cup.iStart).Push(cup.iFinish).Push(cup.iMinTeams).Push(cup.iMaxTeams).Push(cup.iMinGamesType).Push(cup.iMaxGamesType);
					b.Push(cup.iFee).Push(cup.listTeam.Count);
				}
				else
				{
					b.Push((byte)cup.iState).Push((byte)cup.iState).Push(cup.iRound).Push(cup.listTeam.Count).Push(cup.iDayOfSeason);
					b.Push(cup.iGamesId).Push(cup.iGamesType).Push(0).Push(0).Push(cup.strTitle);
					b.Push(cup.iRounds).Push(cup.iStart).Push(cup.iFinish).Push(cup.iStart).Push(cup.iFinish).Push(cup.iMinTeams).Push(cup.iMaxTeams);
					b.Push(cup.iMinGamesType).Push(cup.iMinGamesLevel).Push(cup.iMaxGamesType).Push(cup.iMaxGamesLevel).Push(cup.iFee).Push((short)cup.iGroup);
				}
				PushCupRewards(b, cup);
				if (byReqType != 0) b.Push(cup.listTeam.Contains(team.iTeamId));
			}
			byte[] ab = b.ToArray();
			Send(c, byService, CCache2Cli.__ENUM_FUNCTION_TYPE_ResponseCupInfo__, new COut().Push(byReqType).Push(ab.Length, ab));
		}

		// Entering takes the fee; a cup not taking entries or full, or one of its group already entered, is not entered.
		private void RequestParticipationInCup(Connection c, byte byService, CIn kIn)
		{
			int iGamesId, iGamesType;
			kIn.Pop(out iGamesId).Pop(out iGamesType);
			Team team = TeamOf(c);
			Cup cup = _state.listCup.Find(x => x.iGamesId == iGamesId);
			if (team == null || cup == null) return;
			if (team.iFP < cup.iFee)
			{
				NotifyError(c, (int)Defines.E_GAME_ERROR_T._FCMM_GAME_ERROR_NOTENOUGHFUND);
				return;
			}
			bool bGroup = cup.iGroup != 0 && _state.listCup.Exists(x => x.iGroup == cup.iGroup && x.listTeam.Contains(team.iTeamId));
			int iFee = 0;
			if (cup.iState == (int)Defines.E_CUP_STATE.REGISTRATION && cup.listTeam.Count < cup.iMaxTeams && !bGroup)
			{
				cup.listTeam.Add(team.iTeamId);
				team.iFP -= cup.iFee;
				iFee = cup.iFee;
			}
			Send(c, byService, CCache2Cli.__ENUM_FUNCTION_TYPE_ResponseParticipationInCup__, new COut().Push(iGamesId).Push(iGamesType).Push(cup.listTeam.Count).Push(iFee));
		}

		// The team's record in each cup it is in, from the bracket's played matches.
		private void RequestCupMatchInfo(Connection c, byte byService, CIn kIn)
		{
			byte byReqType;
			kIn.Pop(out byReqType);
			Team team = TeamOf(c);
			if (team == null) return;
			List<Cup> list = _state.listCup.FindAll(x => x.iCupType == byReqType && x.listTeam.Contains(team.iTeamId));
			COut b = new COut().Push(list.Count);
			foreach (Cup cup in list)
			{
				int iWin = 0, iLose = 0, iDraw = 0, iFor = 0, iAgainst = 0;
				foreach (CupMatch m in cup.listMatch)
				{
					if (m.iResult != (int)Defines.E_RESULT.RESULT || (m.iHome != team.iTeamId && m.iAway != team.iTeamId)) continue;
					int f = m.iHome == team.iTeamId ? m.iHomeGoals : m.iAwayGoals, a = m.iHome == team.iTeamId ? m.iAwayGoals : m.iHomeGoals;
					iFor += f;
					iAgainst += a;
					if (f > a) iWin++;
					else if (f < a) iLose++;
					else iDraw++;
				}
				b.Push(cup.iDayOfSeason).Push(cup.iGamesId).Push((short)(iWin + iLose + iDraw)).Push((short)iWin).Push((short)iLose).Push((short)iDraw);
				b.Push((short)iFor).Push((short)iAgainst).Push((short)0).Push((short)0).Push((short)0).Push((short)(iWin * 3 + iDraw)).Push((short)0);
			}
			byte[] ab = b.ToArray();
			Send(c, byService, CCache2Cli.__ENUM_FUNCTION_TYPE_ResponseCupMatchInfo__, new COut().Push(byReqType).Push(ab.Length, ab));
		}

		// A round's matches; first the round the team went out in (negative), or the cup's number of rounds.
		private void RequestCupRoundInfo2(Connection c, byte byService, CIn kIn)
		{
			int iGamesId, iGamesType, iRound;
			kIn.Pop(out iGamesId).Pop(out iGamesType).Pop(out iRound);
			Team team = TeamOf(c);
			Cup cup = _state.listCup.Find(x => x.iGamesId == iGamesId);
			if (team == null || cup == null) return;
			CupMatch lost = cup.listMatch.Find(m => m.iResult == (int)Defines.E_RESULT.RESULT
				&& ((m.iHome == team.iTeamId && m.iHomeGoals < m.iAwayGoals) || (m.iAway == team.iTeamId && m.iAwayGoals < m.iHomeGoals)));
			List<CupMatch> list = cup.listMatch.FindAll(m => m.iRound == iRound);
			COut b = new COut().Push((short)(lost != null ? -lost.iRound : cup.iRounds)).Push(list.Count);
			foreach (CupMatch m in list)
			{
				b.Push(cup.iGamesId).Push(m.iScheduleId).Push(m.iTime).Push(cup.iGamesType).Push(0).Push(0).Push((short)m.iRound);
				foreach (int iTeamId in new[] { m.iHome, m.iAway })
				{
					TableRow row = _state.league.listTable.Find(r => r.iTeamId == iTeamId);
					Team t = FindTeam(iTeamId);
					b.Push(row == null ? 0 : row.iUserNumber).Push((short)(t == null ? 0 : t.iNation)).Push(iTeamId).Push(row == null ? 0 : row.iBJ);
					b.Push(row == null ? string.Empty : row.strName).Push((short)(row == null ? 0 : row.iEmblem));
				}
				b.Push((byte)m.iResult);
				if (m.iResult == (int)Defines.E_RESULT.RESULT || m.iResult == (int)Defines.E_RESULT.PLAY)
					b.Push(m.iTime).Push((byte)m.iHomeGoals).Push((byte)m.iAwayGoals).Push((byte)0).Push((byte)0).Push((byte)0);
			}
			byte[] ab = b.ToArray();
			Send(c, byService, CCache2Cli.__ENUM_FUNCTION_TYPE_ResponseCupRoundInfo2__, new COut().Push(iGamesId).Push(iGamesType).Push(iRound).Push(ab.Length, ab));
		}

		//-------------------------------------------------------------------
		// Season records: the hall of fame (cup finals and daily tops), the best eleven, the scorer and assist ranking
		//-------------------------------------------------------------------
		private void PushTopSide(COut b, int iTeamId)
		{
			TableRow row = _state.league.listTable.Find(r => r.iTeamId == iTeamId);
			Team team = FindTeam(iTeamId);
			b.Push(row == null ? 0 : row.iUserNumber).Push((short)(team == null ? 0 : team.iNation)).Push(iTeamId).Push(row == null ? 0 : row.iBJ);
			b.Push(row == null ? string.Empty : row.strName).Push((short)(row == null ? 0 : row.iEmblem));
		}

		private byte[] EncodeSeasonTop(bool bRanking)
		{
			List<SeasonTop> list = _state.listSeasonTop.FindAll(t => (t.iGamesType == (int)Defines.E_GAMESTYPE.DAILYRANKING) == bRanking);
			COut b = new COut().Push((short)list.Count);
			foreach (SeasonTop t in list)
			{
				b.Push(t.iGamesId).Push(t.iGamesType);
				if (bRanking) b.Push(t.iGamesLevel);
				PushTopSide(b, t.iTeam1);
				PushTopSide(b, t.iTeam2);
				b.Push((byte)Defines.E_GAMESSTATE.END).Push(t.iTime).Push((byte)t.iGoal1).Push((byte)t.iGoal2).Push((byte)0).Push((byte)0);
			}
			return b.ToArray();
		}

		private void RequestCupSeasonTopRecord(Connection c, byte byService, CIn kIn)
		{
			byte[] ab = EncodeSeasonTop(false);
			Send(c, byService, CCache2Cli.__ENUM_FUNCTION_TYPE_ResponseCupSeasonTopRecord__, new COut().Push((uint)ab.Length, ab));
		}

		private void RequestRankingSeasonTopRecord(Connection c, byte byService, CIn kIn)
		{
			byte[] ab = EncodeSeasonTop(true);
			Send(c, byService, CCache2Cli.__ENUM_FUNCTION_TYPE_ResponseRankingSeasonTopRecord__, new COut().Push((uint)ab.Length, ab));
		}

		// A player as the best eleven and the player ranking read him: card, abilities, positions, enchant, team colour, no
		// evaluation, no buff.
		private void PushStatPlayer(COut b, int iTeamId, Player p)
		{
			TableRow row = _state.league.listTable.Find(r => r.iTeamId == iTeamId);
			b.Push(row == null ? string.Empty : row.strName).Push(iTeamId);
			b.Push((ulong)p.ui64Id).Push(p.iLicense).Push((byte)p.iCostLevel).Push((byte)p.iMaxCostLevel).Push((byte)PosOf(p));
			b.Push((byte)p.iAge).Push((byte)p.iHeight).Push((byte)p.iWeight).Push((short)p.iNation).Push((byte)0).Push((byte)p.iCardGrade);
			b.Push((short)p.iNationality).Push(p.iResId).Push(Abilities(p));
			for (int i = 0; i < 16; ++i) b.Push((byte)p.aiPosValue[i]);
			b.Push(new byte[24]).Push(new byte[24]).Push(0).Push(new byte[24]);
		}

		// Whether a played match counts in a best eleven or player ranking, asked as their screens ask: (0, 0) the ranked
		// matches, (407, games id) a daily ranking's, (cup games type, games id or 0) a cup's, (games type, level or 0) the league's.
		private static bool StatMatch(MatchPlay mp, int iGamesType, int iParam)
		{
			if (iGamesType == 0) return mp.iGamesType == (int)Defines.E_GAMESTYPE.FRIENDLYRANKING;
			if (iGamesType == DAILY_RANKING_TYPE) return mp.iGamesType == (int)Defines.E_GAMESTYPE.DAILYRANKING && mp.match.iGamesId == iParam;
			bool bCup = iGamesType >= (int)Defines.E_GAMESTYPE.FREECUP && iGamesType <= (int)Defines.E_GAMESTYPE.FACUP;
			return mp.iGamesType == iGamesType && (iParam == 0 || (bCup ? mp.iGameId : mp.iGamesLevel) == iParam);
		}

		// The best eleven of the played matches asked for (StatMatch): in each formation slot the starter with the best average
		// rating over its played matches.
		private void RequestBest11(Connection c, byte byService, CIn kIn)
		{
			int iGamesType, iParam;
			kIn.Pop(out iGamesType).Pop(out iParam);
			// Per player: slot, team, rating sum, rounds.
			Dictionary<Player, float[]> dic = new Dictionary<Player, float[]>();
			foreach (Match m in _state.league.listSchedule)
			{
				MatchPlay mp = m.iResult != (int)Defines.E_RESULT.RESULT ? null : PlayedMatch(_state.league.iGameId, m.iScheduleId);
				if (mp == null || !StatMatch(mp, iGamesType, iParam)) continue;
				float[][] aafRating = Ratings(mp);
				for (int t = 0; t < 2; ++t)
					for (int s = 0; s < vsmDetailTactics.FMT_MAX_NUM_STARTING; ++s)
					{
						Player p = mp.alistSquad[t][s];
						if (!dic.ContainsKey(p)) dic[p] = new float[] { s, mp.aTeam[t].iTeamId, 0, 0 };
						dic[p][2] += aafRating[t][s];
						dic[p][3]++;
					}
			}
			List<KeyValuePair<Player, float[]>> list = new List<KeyValuePair<Player, float[]>>();
			for (int s = 0; s < vsmDetailTactics.FMT_MAX_NUM_STARTING; ++s)
			{
				KeyValuePair<Player, float[]> best = default(KeyValuePair<Player, float[]>);
				foreach (KeyValuePair<Player, float[]> e in dic)
					if (e.Value[0] == s && (best.Key == null || e.Value[2] / e.Value[3] > best.Value[2] / best.Value[3])) best = e;
				if (best.Key != null) list.Add(best);
			}
			COut b = new COut().Push((byte)list.Count);
			foreach (KeyValuePair<Player, float[]> e in list)
			{
				b.Push(e.Value[2] / e.Value[3]).Push((int)e.Value[3]);
				PushStatPlayer(b, (int)e.Value[1], e.Key);
			}
			byte[] ab = list.Count == 0 ? new byte[0] : b.ToArray();
			Send(c, byService, CCache2Cli.__ENUM_FUNCTION_TYPE_ResponseBest11_2__, new COut().Push(iGamesType).Push(iParam).Push(ab.Length, ab));
		}

		// Top scorers and assists of the played matches asked for (StatMatch).
		private void RequestPlayersRank2(Connection c, byte byService, CIn kIn)
		{
			int iGamesType, iGamesLevel;
			kIn.Pop(out iGamesType).Pop(out iGamesLevel);
			Dictionary<Player, int[]> dic = new Dictionary<Player, int[]>();
			Dictionary<int, int> dicRounds = new Dictionary<int, int>();
			foreach (Match m in _state.league.listSchedule)
			{
				MatchPlay mp = m.iResult != (int)Defines.E_RESULT.RESULT ? null : PlayedMatch(_state.league.iGameId, m.iScheduleId);
				if (mp == null || !StatMatch(mp, iGamesType, iGamesLevel)) continue;
				foreach (int iTeamId in new[] { m.iHome, m.iAway }) dicRounds[iTeamId] = (dicRounds.ContainsKey(iTeamId) ? dicRounds[iTeamId] : 0) + 1;
				foreach (int[] g in mp.listGoal)
				{
					for (int k = 0; k < 2; ++k)
					{
						if (k == 1 && g[2] == 0) continue;
						Player p = mp.alistSquad[g[0]][g[1 + k]];
						if (!dic.ContainsKey(p)) dic[p] = new[] { 0, 0, mp.aTeam[g[0]].iTeamId };
						dic[p][k]++;
					}
				}
			}
			COut b = new COut();
			for (int k = 0; k < 2; ++k)
			{
				List<KeyValuePair<Player, int[]>> list = new List<KeyValuePair<Player, int[]>>(dic);
				list.RemoveAll(e => e.Value[k] == 0);
				list.Sort((x, y) => y.Value[k].CompareTo(x.Value[k]));
				if (list.Count > 10) list.RemoveRange(10, list.Count - 10);
				b.Push((byte)list.Count);
				foreach (KeyValuePair<Player, int[]> e in list)
				{
					b.Push(e.Value[k]).Push(dicRounds[e.Value[2]]);
					PushStatPlayer(b, e.Value[2], e.Key);
				}
			}
			byte[] ab = dic.Count == 0 ? new byte[0] : b.ToArray();
			Send(c, byService, CCache2Cli.__ENUM_FUNCTION_TYPE_ResponsePlayersRank2__, new COut().Push(iGamesType).Push(iGamesLevel).Push(ab.Length, ab));
		}
	}
}
