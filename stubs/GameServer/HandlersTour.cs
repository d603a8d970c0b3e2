// Stand-in for the game server's world tour and world challenge: the tour's fifteen AI teams with the levels won (once a
// server day each), the challenge's continents, nations and AI teams with the teams beaten, and matchmaking against them
// for a ticket; a won match counts once its result is in.
using System;
using System.Collections.Generic;
using __OCF_PROXY__;
using __OCF_STUB__;

namespace GameServerStub
{
	public partial class GameServer
	{
		private void InitTourHandlers()
		{
			_dicHandler[CCli2Cache.__ENUM_FUNCTION_TYPE_RequestWtInfo__] = RequestWtInfo;
			_dicHandler[CCli2Cache.__ENUM_FUNCTION_TYPE_RequestWtMatching__] = RequestWtMatching;
			_dicHandler[CCli2Cache.__ENUM_FUNCTION_TYPE_RequestWcContinentInfo__] = RequestWcContinentInfo;
			_dicHandler[CCli2Cache.__ENUM_FUNCTION_TYPE_RequestWcNationInfo__] = RequestWcNationInfo;
			_dicHandler[CCli2Cache.__ENUM_FUNCTION_TYPE_RequestWcTeamInfo__] = RequestWcTeamInfo;
			_dicHandler[CCli2Cache.__ENUM_FUNCTION_TYPE_RequestWcMatching__] = RequestWcMatching;
		}

		// Counts the tour and challenge matches whose result is in: a win pays the stage and clears the level (and marks it won
		// today) or the challenge team, and a continent whose nations are all cleared.
		private void SettleTourMatches(Team team)
		{
			int iDay = Clock() / 86400;
			if (team.iWorldTourDay != iDay)
			{
				team.iWorldTourDay = iDay;
				team.listWorldTourDaily.Clear();
			}
			foreach (TourMatch tm in team.listTourMatch.ToArray())
			{
				Match m = _state.league.listSchedule.Find(x => x.iScheduleId == tm.iScheduleId);
				if (m != null && m.iResult != (int)Defines.E_RESULT.RESULT) continue;
				team.listTourMatch.Remove(tm);
				if (m == null) continue;
				bool bHome = m.iHome == team.iTeamId;
				if ((bHome ? m.iHomeGoals - m.iAwayGoals : m.iAwayGoals - m.iHomeGoals) <= 0) continue;
				if (tm.iGamesType == (int)Defines.E_GAMESTYPE.WORLDTOUR)
				{
					TourTeam tt = _state.listWorldTour.Find(t => t.iLevel == tm.iIndex);
					if (tt != null) PayStage(team, m, tt.iFund, tt.iDP, tt.iItemId);
					if (!team.listWorldTourCleared.Contains(tm.iIndex)) team.listWorldTourCleared.Add(tm.iIndex);
					team.listWorldTourDaily.Add(tm.iIndex);
					continue;
				}
				if (!team.listChallengeCleared.Contains(tm.iIndex)) team.listChallengeCleared.Add(tm.iIndex);
				WcTeam wc = _state.listChallengeTeam.Find(t => t.iChallengeIndex == tm.iIndex);
				if (wc != null) PayStage(team, m, wc.iFund, wc.iDP, wc.iItemId);
				if (wc == null || team.listContinentCleared.Contains(wc.iContinent)) continue;
				if (_state.listChallengeTeam.TrueForAll(t => t.iContinent != wc.iContinent || team.listChallengeCleared.Contains(t.iChallengeIndex)))
					team.listContinentCleared.Add(wc.iContinent);
			}
		}

		// A won stage pays what its popup shows: fund, DP and its item (the match's reward shows them).
		private void PayStage(Team team, Match m, int iFund, int iDP, int iItemId)
		{
			m.aiStagePay = new[] { iFund, iDP, iItemId };
			team.iFP += iFund;
			team.iDP += iDP;
			GiveItem(team, iItemId);
		}

		// The opponent of a tour or challenge match plays as a club of the league (a squad of the match's reserves).
		private void AddTourClub(int iTeamId, string strName, int iEmblem, int iUniform, int iNation)
		{
			if (FindTeam(iTeamId) == null)
				_state.league.listClub.Add(new Team { iTeamId = iTeamId, strName = strName, iEmblem = iEmblem, iUniform = iUniform, iNation = iNation });
		}

		// A schedule row for a club outside the league table (a tour or challenge opponent): its name and emblem.
		private TableRow ClubRow(int iTeamId)
		{
			Team club = _state.league.listClub.Find(t => t.iTeamId == iTeamId);
			return new TableRow { iTeamId = iTeamId, strName = club == null ? string.Empty : club.strName, iEmblem = club == null ? 0 : club.iEmblem };
		}

		// A match against an AI team for a ticket, the AI team at home, kicking off after the delay; without a ticket: NOTENOUGHTICKET.
		private Match MakeTourMatch(Connection c, Team team, int iOther, int iGamesType, int iIndex)
		{
			RefillTickets(team);
			if (team.tickets.iCount <= 0)
			{
				NotifyError(c, (int)Defines.E_GAME_ERROR_T._FCMM_GAME_ERROR_NOTENOUGHTICKET);
				return null;
			}
			team.tickets.iCount--;
			int iScheduleId = 1;
			foreach (Match s in _state.league.listSchedule) iScheduleId = Math.Max(iScheduleId, s.iScheduleId + 1);
			Match m = new Match { iScheduleId = iScheduleId, iTime = Clock() + _state.iTourMatchDelay, iHome = iOther, iAway = team.iTeamId,
				iResult = (int)Defines.E_RESULT.READY, iGamesType = iGamesType };
			_state.league.listSchedule.Add(m);
			team.listTourMatch.Add(new TourMatch { iScheduleId = iScheduleId, iGamesType = iGamesType, iIndex = iIndex });
			return m;
		}

		//-------------------------------------------------------------------
		// World tour
		//-------------------------------------------------------------------
		private void RequestWtInfo(Connection c, byte byService, CIn kIn)
		{
			Team team = TeamOf(c);
			if (team == null) return;
			SettleTourMatches(team);
			List<TourTeam> list = _state.listWorldTour;
			COut b = new COut().Push(list.Count);
			foreach (TourTeam t in list)
				b.Push(t.iTeamId).Push(t.iUserNumber).Push(t.strName).Push((short)t.iEmblem).Push(t.iLevel).Push(t.iItemId).Push((short)t.iFund).Push((short)t.iDP);
			byte[] ab = b.ToArray();
			int iBytes = Math.Max(1, (list.Count + 7) / 8);
			byte[] abCleared = Bits(team.listWorldTourCleared, iBytes);
			byte[] abDaily = Bits(team.listWorldTourDaily, iBytes);
			Send(c, byService, CCache2Cli.__ENUM_FUNCTION_TYPE_ResponseWtInfo__, new COut().Push(0).Push(ab.Length, ab).Push(abCleared.Length, abCleared).Push(abDaily.Length, abDaily));
		}

		private void RequestWtMatching(Connection c, byte byService, CIn kIn)
		{
			int iLevel;
			byte byLineUp;
			kIn.Pop(out iLevel).Pop(out byLineUp);
			Team team = TeamOf(c);
			TourTeam other = _state.listWorldTour.Find(t => t.iLevel == iLevel);
			if (team == null || other == null) return;
			AddTourClub(other.iTeamId, other.strName, other.iEmblem, 0, 0);
			Match m = MakeTourMatch(c, team, other.iTeamId, (int)Defines.E_GAMESTYPE.WORLDTOUR, iLevel);
			if (m == null) return;
			team.aiMatchLineUp[0] = byLineUp;
			COut o = new COut().Push(m.iHome).Push(m.iAway).Push(iLevel).Push(_state.league.iGameId).Push(m.iScheduleId).Push(m.iGamesType).Push(m.iTime);
			Send(c, byService, CCache2Cli.__ENUM_FUNCTION_TYPE_ResponseWorldTourMatch__, o);
		}

		//-------------------------------------------------------------------
		// World challenge
		//-------------------------------------------------------------------
		// The continents with the cleared ones (by number).
		private void RequestWcContinentInfo(Connection c, byte byService, CIn kIn)
		{
			Team team = TeamOf(c);
			if (team == null) return;
			SettleTourMatches(team);
			COut b = new COut().Push(0).Push(_state.listContinent.Count);
			foreach (Continent ct in _state.listContinent) b.Push(ct.iNum).Push(ct.iRewardItemId);
			byte[] ab = b.ToArray();
			byte[] abCleared = Bits(team.listContinentCleared, 2);
			Send(c, byService, CCache2Cli.__ENUM_FUNCTION_TYPE_ResponseWcContinentInfo__, new COut().Push(0).Push(ab.Length, ab).Push(abCleared.Length, abCleared));
		}

		// A continent's nations, each with its teams beaten and its team count.
		private void RequestWcNationInfo(Connection c, byte byService, CIn kIn)
		{
			int iContinent;
			kIn.Pop(out iContinent);
			Team team = TeamOf(c);
			if (team == null) return;
			SettleTourMatches(team);
			List<Nation> list = _state.listNation.FindAll(n => n.iContinent == iContinent);
			int iClearTotal = 0;
			List<int> listCleared = new List<int>();
			COut b = new COut();
			for (int i = 0; i < list.Count; ++i)
			{
				List<WcTeam> listTeam = _state.listChallengeTeam.FindAll(t => t.iNation == list[i].iNation);
				int iClear = listTeam.FindAll(t => team.listChallengeCleared.Contains(t.iChallengeIndex)).Count;
				iClearTotal += iClear;
				if (iClear >= listTeam.Count) listCleared.Add(i);
				b.Push(list[i].iNation).Push(list[i].iRewardItemId).Push(iClear).Push(listTeam.Count);
			}
			byte[] ab = new COut().Push(iClearTotal).Push(list.Count).Push(b.ToArray()).ToArray();
			byte[] abCleared = Bits(listCleared, 2);
			Send(c, byService, CCache2Cli.__ENUM_FUNCTION_TYPE_ResponseWcNationInfo__, new COut().Push(0).Push(iContinent).Push(ab.Length, ab).Push(abCleared.Length, abCleared));
		}

		// A nation's teams with the cleared ones (by challenge index); the nation's reward item leads the list.
		private void RequestWcTeamInfo(Connection c, byte byService, CIn kIn)
		{
			int iNation;
			kIn.Pop(out iNation);
			Team team = TeamOf(c);
			if (team == null) return;
			SettleTourMatches(team);
			Nation nation = _state.listNation.Find(n => n.iNation == iNation);
			List<WcTeam> list = _state.listChallengeTeam.FindAll(t => t.iNation == iNation);
			COut b = new COut().Push(nation == null ? 0 : nation.iRewardItemId).Push(list.Count);
			int iMaxIndex = 0;
			foreach (WcTeam t in list)
			{
				b.Push(t.iTeamId).Push(0).Push(t.strName).Push((short)t.iEmblem).Push((short)t.iUniform);
				b.Push(0).Push(t.iChallengeIndex).Push(t.iContinent).Push(t.iNation).Push(t.iLevel).Push(t.iItemId).Push((short)t.iFund).Push((short)t.iDP);
				iMaxIndex = Math.Max(iMaxIndex, t.iChallengeIndex);
			}
			b.Push((short)_state.league.iSeasonId).Push((short)team.listChallengeCleared.Count);
			byte[] ab = b.ToArray();
			byte[] abCleared = Bits(team.listChallengeCleared, iMaxIndex / 8 + 1);
			Send(c, byService, CCache2Cli.__ENUM_FUNCTION_TYPE_ResponseWcTeamInfo__, new COut().Push(0).Push(iNation).Push(ab.Length, ab).Push(abCleared.Length, abCleared));
		}

		private void RequestWcMatching(Connection c, byte byService, CIn kIn)
		{
			int iChallengeIndex;
			byte byLineUp;
			kIn.Pop(out iChallengeIndex).Pop(out byLineUp);
			Team team = TeamOf(c);
			WcTeam other = _state.listChallengeTeam.Find(t => t.iChallengeIndex == iChallengeIndex);
			if (team == null || other == null) return;
			AddTourClub(other.iTeamId, other.strName, other.iEmblem, other.iUniform, other.iNation);
			Match m = MakeTourMatch(c, team, other.iTeamId, (int)Defines.E_GAMESTYPE.WORLDCHALLENGE, iChallengeIndex);
			if (m == null) return;
			team.aiMatchLineUp[1] = byLineUp;
			COut o = new COut().Push(m.iHome).Push(m.iAway).Push(iChallengeIndex).Push(other.iContinent).Push(other.iNation).Push(other.iLevel);
			o.Push(_state.league.iGameId).Push(m.iScheduleId).Push(m.iGamesType).Push(m.iTime);
			Send(c, byService, CCache2Cli.__ENUM_FUNCTION_TYPE_ResponseWcMatch__, o);
		}
	}
}
