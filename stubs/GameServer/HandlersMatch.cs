// Stand-in for the game server's match side: starts each scheduled match at its time and plays it out plainly from the two teams'
// players (a seeded random run of shots, fouls and goals), sends the match data with that play-by-play for the engine, the play
// status, tactics changes, the skip of a tour match, the end of the match with its result, the score prediction and the reward,
// and records the result in the league.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using __OCF_PROXY__;
using __OCF_STUB__;

namespace GameServerStub
{
	public partial class GameServer
	{
		// Engine frames: 48 a second (LoginNet.ResponseMatchPlayStatus), MATCH_FPM a match minute.
		const int MATCH_FPS = 48;
		const int MATCH_FPM = 8;
		const int MATCH_SQUAD = vsmDetailTactics.FMT_MAX_NUM_PLAYER;
		// Fund and DP for a win, a draw, a loss.
		static readonly int[][] _aaiMatchReward = { new[] { 1000, 30 }, new[] { 500, 20 }, new[] { 300, 10 } };

		// A match being played or played: both squads (formation slot order), the play-by-play and the figures of the result.
		public class MatchPlay
		{
			public int iGameId, iScheduleId, iGamesType, iGamesLevel, iStart, iEndFrame, iSecondHalfFrame;
			public Match match;
			public Team[] aTeam = new Team[2];
			public int[] aiLineUp = new int[2];
			public List<Player>[] alistSquad = new List<Player>[2];
			public int[] aiGoals = new int[2], aiShots = new int[2], aiOnTarget = new int[2], aiFouls = new int[2], aiPoss = new int[2];
			// Engine notifications: frame, play mode, kind, team, player, value 1, value 2.
			public List<int[]> listNoti = new List<int[]>();
			// Goals: team, scorer slot, assist slot, minute, second.
			public List<int[]> listGoal = new List<int[]>();
			// Per player (by id): goals, assists, shots, shots on target.
			public Dictionary<ulong, int[]> dicStat = new Dictionary<ulong, int[]>();
			// Tactics changes: side, applying frame, formation, line-up.
			public List<object[]> listTactics = new List<object[]>();
			public Dictionary<int, byte> dicPredict = new Dictionary<int, byte>();
			public List<int> listRewarded = new List<int>();
			public bool bEnded;
		}

		private List<MatchPlay> _listMatchPlay = new List<MatchPlay>();
		public List<MatchPlay> MatchPlays { get { return _listMatchPlay; } }
		private Timer _timerMatch;

		private void InitMatchHandlers()
		{
			_dicHandler[CCli2Cache.__ENUM_FUNCTION_TYPE_RequestMatchInfo2__] = RequestMatchInfo2;
			_dicHandler[CCli2Cache.__ENUM_FUNCTION_TYPE_RequestSimpleToTo__] = RequestSimpleToTo;
			_dicHandler[CCli2Cache.__ENUM_FUNCTION_TYPE_RequestMatchReward__] = RequestMatchReward;
			_dicHandler[CCli2Match.__ENUM_FUNCTION_TYPE_RequestMatchPlayStatus__] = RequestMatchPlayStatus;
			_dicHandler[CCli2Match.__ENUM_FUNCTION_TYPE_RequestChangeTactics__] = RequestChangeTactics;
			_dicHandler[CCli2Match.__ENUM_FUNCTION_TYPE_RequestSkipWtMatch__] = RequestSkipWtMatch;
			// Five times a second: matches whose time has come start, matches whose time is over end.
			_timerMatch = new Timer(_ => { lock (_lock) TickMatches(); }, null, 200, 200);
		}

		private void TickMatches()
		{
			if (_state == null) return;
			if (_listener == null)
			{
				_timerMatch.Dispose();
				return;
			}
			int iNow = Clock();
			foreach (Match m in _state.league.listSchedule)
			{
				if ((m.iResult == (int)Defines.E_RESULT.NONE || m.iResult == (int)Defines.E_RESULT.READY) && m.iTime <= iNow)
				{
					Team home = FindTeam(m.iHome), away = FindTeam(m.iAway);
					if (home == null || away == null) continue;
					int iGamesType = m.iGamesType != 0 ? m.iGamesType : _state.league.iGamesType;
					StartMatch(_state.league.iGameId, m.iScheduleId, iGamesType, _state.league.iGameLevel, home, away, m.iTime, m);
				}
			}
			foreach (MatchPlay mp in _listMatchPlay)
				if (!mp.bEnded && mp.iStart + mp.iEndFrame / MATCH_FPS <= iNow)
					EndMatch(mp);
		}

		// Starts a match: plays it out, marks its schedule entry as playing and tells the two teams' players it has begun.
		public MatchPlay StartMatch(int iGameId, int iScheduleId, int iGamesType, int iGamesLevel, Team home, Team away, int iStart, Match match)
		{
			MatchPlay mp = new MatchPlay { iGameId = iGameId, iScheduleId = iScheduleId, iGamesType = iGamesType, iGamesLevel = iGamesLevel, iStart = iStart, match = match };
			mp.aTeam[0] = home;
			mp.aTeam[1] = away;
			for (int t = 0; t < 2; ++t)
			{
				mp.aiLineUp[t] = match == null ? 0 : t == 0 ? match.iHomeLineUp : match.iAwayLineUp;
				if (mp.aiLineUp[t] == 0) mp.aiLineUp[t] = MatchLineUp(mp.aTeam[t], iGamesType);
				mp.alistSquad[t] = MatchSquad(mp.aTeam[t], mp.aiLineUp[t]);
			}
			if (match != null) mp.listRewarded = match.listRewarded;
			PlayOut(mp);
			_listMatchPlay.Add(mp);
			if (match != null) match.iResult = (int)Defines.E_RESULT.PLAY;
			Log("   match " + iScheduleId + " started: " + home.strName + " - " + away.strName);
			COut o = new COut().Push(home.iTeamId).Push(away.iTeamId).Push(iGameId).Push(iScheduleId).Push(iGamesType).Push(iStart);
			foreach (Connection c in MatchConnections(mp))
				Send(c, Defines.E_SERVICE.CACHE, CCache2Cli.__ENUM_FUNCTION_TYPE_NotifyMatchStart__, o);
			return mp;
		}

		// The match is over on the server: the result goes into the league and to the two teams' players (NotifyLeagueResult).
		private void EndMatch(MatchPlay mp)
		{
			mp.bEnded = true;
			byte[] ab = new COut().Push(mp.iGameId).Push(mp.iScheduleId).Push((byte)mp.aiGoals[0]).Push((byte)mp.aiGoals[1]).ToArray();
			foreach (Connection c in MatchConnections(mp))
				Send(c, Defines.E_SERVICE.CACHE, CCache2Cli.__ENUM_FUNCTION_TYPE_NotifyLeagueResult__, new COut().Push(ab.Length, ab));
			if (mp.match == null) return;
			mp.match.iResult = (int)Defines.E_RESULT.RESULT;
			mp.match.iHomeGoals = mp.aiGoals[0];
			mp.match.iAwayGoals = mp.aiGoals[1];
			foreach (int[] g in mp.listGoal)
				mp.match.listGoal.Add(new Goal { iTeamId = mp.aTeam[g[0]].iTeamId, iMin = g[3], iSec = g[4], ui64Scorer = mp.alistSquad[g[0]][g[1]].ui64Id,
					ui64Assist = g[2] == 0 ? 0 : mp.alistSquad[g[0]][g[2]].ui64Id });
			MatchPlayed(mp);
			// Only the league's own matches count in its table (not ranked or friendly ones).
			if (mp.match.iGamesType != 0) return;
			List<TableRow> listTable = _state.league.listTable;
			for (int t = 0; t < 2; ++t)
			{
				TableRow row = listTable.Find(r => r.iTeamId == mp.aTeam[t].iTeamId);
				if (row == null) continue;
				int iFor = mp.aiGoals[t], iAgainst = mp.aiGoals[1 - t];
				row.iGames++;
				row.iGoals += iFor;
				row.iConceded += iAgainst;
				if (iFor > iAgainst) row.iWin++;
				else if (iFor < iAgainst) row.iLose++;
			}
			Func<TableRow, int> points = r => r.iWin * 3 + (r.iGames - r.iWin - r.iLose);
			List<TableRow> listRank = listTable.OrderByDescending(points).ThenByDescending(r => r.iGoals - r.iConceded).ThenByDescending(r => r.iGoals).ToList();
			for (int i = 0; i < listRank.Count; ++i) listRank[i].iRank = i + 1;
			Log("   match " + mp.iScheduleId + " ended " + mp.aiGoals[0] + ":" + mp.aiGoals[1]);
		}

		private List<Connection> MatchConnections(MatchPlay mp)
		{
			return _listConnection.FindAll(c => c.account != null && c.account.team != null && (c.account.team == mp.aTeam[0] || c.account.team == mp.aTeam[1]));
		}

		private MatchPlay FindMatchPlay(int iGameId, int iScheduleId)
		{
			return _listMatchPlay.Find(mp => mp.iGameId == iGameId && mp.iScheduleId == iScheduleId);
		}

		// The line-up a team plays a kind of match with: tour, challenge, ranked and friendly ones are chosen per kind.
		private static int MatchLineUp(Team team, int iGamesType)
		{
			switch ((Defines.E_GAMESTYPE)iGamesType)
			{
			case Defines.E_GAMESTYPE.WORLDTOUR: return team.aiMatchLineUp[0];
			case Defines.E_GAMESTYPE.WORLDCHALLENGE: return team.aiMatchLineUp[1];
			case Defines.E_GAMESTYPE.FRIENDLYRANKING:
			case Defines.E_GAMESTYPE.DAILYRANKING: return team.aiMatchLineUp[2];
			case Defines.E_GAMESTYPE.USERFRIENDLY: return team.aiMatchLineUp[3];
			default: return 0;
			}
		}

		// The eighteen of a line-up by formation slot; free slots get the club's reserves.
		private static List<Player> MatchSquad(Team team, int iLineUp)
		{
			Player[] a = new Player[MATCH_SQUAD];
			foreach (Player p in team.listPlayer)
			{
				int iSlot = SlotOf(p, iLineUp);
				if (0 <= iSlot && iSlot < MATCH_SQUAD && a[iSlot] == null) a[iSlot] = p;
			}
			string[] astrPos = { "GK", "LB", "CB", "CB", "RB", "LM", "CM", "CM", "RM", "ST", "ST", "GK", "CB", "LB", "CM", "CM", "RM", "ST" };
			Random rnd = new Random(team.iTeamId);
			for (int s = 0; s < MATCH_SQUAD; ++s)
			{
				if (a[s] != null) continue;
				Player p = new Player { ui64Id = (ulong)team.iTeamId * 1000 + 900 + (ulong)s, iLicense = 400001 + s, iOriginId = 400001 + s, strPos = astrPos[s],
					iAge = 20 + rnd.Next(12), iHeight = 172 + rnd.Next(20), iWeight = 68 + rnd.Next(16), iNation = team.iNation, iCostLevel = 3, iMaxCostLevel = 8, iResId = 1, iSlot = s, iPosValue = 70 };
				for (int i = 0; i < p.aiStat.Length; ++i) p.aiStat[i] = 5 + rnd.Next(3);
				a[s] = p;
			}
			return a.ToList();
		}

		private static int Strength(List<Player> listSquad)
		{
			return (int)listSquad.Take(11).Average(p => p.aiStat.Average());
		}

		//-------------------------------------------------------------------
		// The play-by-play: chances (a shot, on target or not, sometimes a goal), fouls and cards, possession and shot counts,
		// added time, half time and the final whistle, from a random sequence seeded by the match and weighed by the teams' strength.
		//-------------------------------------------------------------------
		private void PlayOut(MatchPlay mp)
		{
			Random rnd = new Random(mp.iGameId * 7919 + mp.iScheduleId);
			int[] aiStrength = { Strength(mp.alistSquad[0]), Strength(mp.alistSquad[1]) };
			double fShare = Math.Clamp((double)(aiStrength[0] + 1) / (aiStrength[0] + aiStrength[1] + 2), 0.3, 0.7);
			int iAdded1 = 1 + rnd.Next(3), iAdded2 = 2 + rnd.Next(4);
			int iHalfEnd = (45 + iAdded1) * MATCH_FPM;
			mp.iSecondHalfFrame = iHalfEnd + 3 * MATCH_FPM;
			mp.iEndFrame = mp.iSecondHalfFrame + (45 + iAdded2) * MATCH_FPM;
			Func<int, int> frame = m => m < 45 ? m * MATCH_FPM : mp.iSecondHalfFrame + (m - 45) * MATCH_FPM;
			int PLAYON = (int)Defines.EFmtPlayMode.PlayOn;
			Action<int, int, Defines.eGSIM_NOTI, int, int, int, int> noti = (f, mode, kind, team, player, v1, v2) =>
				mp.listNoti.Add(new[] { f, mode, (int)kind, team, player, v1, v2 });
			Action<int, Defines.EFmtPlayMode> playMode = (f, mode) => noti(f, (int)mode, Defines.eGSIM_NOTI.PLAYMODE, 0, 0, 0, 0);

			playMode(1, Defines.EFmtPlayMode.BeforeKickOff);
			playMode(MATCH_FPM / 4, Defines.EFmtPlayMode.PlayOn);
			noti(40 * MATCH_FPM, PLAYON, Defines.eGSIM_NOTI.TEAM_RECORD_INJURY_FIRST, 0, 0, iAdded1 * 6, 0);
			playMode(iHalfEnd, Defines.EFmtPlayMode.HalfTime_Disp);
			playMode(iHalfEnd + 1, Defines.EFmtPlayMode.HalfTime);
			playMode(mp.iSecondHalfFrame, Defines.EFmtPlayMode.BeforeKickOff);
			playMode(mp.iSecondHalfFrame + MATCH_FPM / 4, Defines.EFmtPlayMode.PlayOn);
			noti(frame(85), PLAYON, Defines.eGSIM_NOTI.TEAM_RECORD_INJURY_SECOND, 0, 0, iAdded2 * 6, 0);
			playMode(mp.iEndFrame, Defines.EFmtPlayMode.GameOver);

			// Possession, reported before minutes 22, 44, 67 and 88.
			foreach (int m in new[] { 20, 42, 65, 86 })
			{
				int iHome = (int)(fShare * 100) + rnd.Next(11) - 5;
				mp.aiPoss[0] += iHome;
				mp.aiPoss[1] += 100 - iHome;
				noti(frame(m), PLAYON, Defines.eGSIM_NOTI.POSS_BALL, 0, 0, mp.aiPoss[0], mp.aiPoss[1]);
			}

			// Chances and fouls at random minutes of play, in time order.
			List<int[]> listEvent = new List<int[]>();
			int iChances = 14 + rnd.Next(9), iFouls = 6 + rnd.Next(7);
			for (int i = 0; i < iChances + iFouls; ++i)
			{
				int m = 1 + rnd.Next(88);
				if (m == 45) m = 46;
				listEvent.Add(new[] { m, i < iChances ? 0 : 1, rnd.Next(60) });
			}
			foreach (int[] e in listEvent.OrderBy(e => e[0] * 60 + e[2]))
			{
				int m = e[0], f = frame(m) + e[2] * MATCH_FPM / 60;
				if (e[1] == 0)
				{
					int t = rnd.NextDouble() < fShare ? 0 : 1;
					int iShooter = 5 + rnd.Next(6), iAssist = 1 + rnd.Next(10);
					if (iAssist == iShooter) iAssist = 0;
					bool bOnTarget = rnd.Next(100) < 45;
					bool bGoal = bOnTarget && rnd.Next(100) < Math.Clamp(25 + aiStrength[t] - aiStrength[1 - t], 10, 50);
					Player shooter = mp.alistSquad[t][iShooter];
					int[] aiStat = PlayerStat(mp, shooter);
					aiStat[2]++;
					mp.aiShots[t]++;
					noti(f, PLAYON, Defines.eGSIM_NOTI.KICK_INTENTION, t, iShooter, 0, 0);
					noti(f + 1, PLAYON, Defines.eGSIM_NOTI.TEAM_RECORD_SHOOT, 0, 0, mp.aiShots[0], mp.aiShots[1]);
					if (bOnTarget)
					{
						aiStat[3]++;
						mp.aiOnTarget[t]++;
						noti(f + 1, PLAYON, Defines.eGSIM_NOTI.TEAM_RECORD_SHOOT_ON_TARGET, 0, 0, mp.aiOnTarget[0], mp.aiOnTarget[1]);
					}
					if (bGoal)
					{
						aiStat[0]++;
						mp.aiGoals[t]++;
						if (iAssist != 0) PlayerStat(mp, mp.alistSquad[t][iAssist])[1]++;
						mp.listGoal.Add(new[] { t, iShooter, iAssist, m, e[2] });
						playMode(f + 2, Defines.EFmtPlayMode.Goal);
						noti(f + 2, (int)Defines.EFmtPlayMode.Goal, Defines.eGSIM_NOTI.TEAM_2_SCORE, t, iShooter, mp.aiGoals[0], mp.aiGoals[1]);
						if (iAssist != 0) noti(f + 2, (int)Defines.EFmtPlayMode.Goal, Defines.eGSIM_NOTI.ASSIST, t, iAssist, 0, 0);
					}
					else
						playMode(f + 2, bOnTarget ? Defines.EFmtPlayMode.GK_Catch : Defines.EFmtPlayMode.GoalKick);
					playMode(f + 4, Defines.EFmtPlayMode.PlayOn);
				}
				else
				{
					int t = rnd.Next(2), iPlayer = 1 + rnd.Next(10), iFouled = 1 + rnd.Next(10);
					mp.aiFouls[t]++;
					noti(f, PLAYON, Defines.eGSIM_NOTI.FOUL, t, iPlayer, iFouled, (int)Defines.eFOULKIND_TYPE.TACKLE);
					if (rnd.Next(4) == 0)
					{
						// A yellow card: card values start at 0 for yellow, as MPGame.Noti_Kick reads them.
						noti(f + 1, PLAYON, Defines.eGSIM_NOTI.CARD, t, iPlayer, (int)MPGame.E_FOUL_TYPE.YELLOW, 0);
						playMode(f + 1, Defines.EFmtPlayMode.Card_Yellow);
					}
					playMode(f + 2, Defines.EFmtPlayMode.FreeKick);
					playMode(f + 4, Defines.EFmtPlayMode.PlayOn);
				}
			}
			mp.listNoti = mp.listNoti.OrderBy(n => n[0]).ToList();
		}

		private static int[] PlayerStat(MatchPlay mp, Player p)
		{
			int[] ai;
			if (!mp.dicStat.TryGetValue(p.ui64Id, out ai)) mp.dicStat[p.ui64Id] = ai = new int[4];
			return ai;
		}

		//-------------------------------------------------------------------
		// The match data (MP1.ResponseMatchInfo): both teams' formations and players, then the play-by-play for the engine.
		//-------------------------------------------------------------------
		private void RequestMatchInfo2(Connection c, byte byService, CIn kIn)
		{
			int iGameId, iScheduleId, iGamesType;
			kIn.Pop(out iGameId).Pop(out iScheduleId).Pop(out iGamesType);
			MatchPlay mp = FindMatchPlay(iGameId, iScheduleId);
			Team team = TeamOf(c);
			byte[] ab = mp == null ? new byte[0] : EncodeMatchInfo(mp);
			byte byPredict = 0;
			if (mp != null && team != null) mp.dicPredict.TryGetValue(team.iTeamId, out byPredict);
			COut o = new COut().Push(iGameId).Push(iScheduleId).Push(iGamesType).Push(ab.Length, ab);
			o.Push((short)(mp == null ? 0 : mp.aTeam[0].iUniform)).Push((short)(mp == null ? 0 : mp.aTeam[1].iUniform)).Push(byPredict);
			o.Push(0).Push(0).Push(0, new byte[0]);
			Send(c, byService, CCache2Cli.__ENUM_FUNCTION_TYPE_ResponseMatchInfo2__, o);
		}

		private byte[] EncodeMatchInfo(MatchPlay mp)
		{
			COut b = new COut();
			b.Push(mp.iGameId).Push(mp.iGamesType).Push(mp.iGamesLevel).Push(mp.match == null ? 0 : mp.match.iRound);
			b.Push(mp.aTeam[0].iTeamId).Push(mp.aTeam[1].iTeamId).Push((int)Defines.E_HOMEAWAY.HOME);
			for (int t = 0; t < 2; ++t)
			{
				b.Push(0).Push(0);
				PushRawFormation(b, FormationOf(mp.aTeam[t], mp.aiLineUp[t]));
				b.Push((byte)0).Push(0).Push(0f).Push(0f).Push(0f);
				for (int i = 0; i < 11; ++i) b.Push(0);
			}
			for (int t = 0; t < 2; ++t)
			{
				b.Push(mp.alistSquad[t].Count);
				for (int s = 0; s < mp.alistSquad[t].Count; ++s)
				{
					Player p = mp.alistSquad[t][s];
					byte[] abName = System.Text.Encoding.Unicode.GetBytes(p.strName ?? string.Empty);
					b.Push((ulong)p.ui64Id).Push((byte)0).Push((byte)s).Push(abName.Length).Push(abName);
					for (int i = 0; i < 7; ++i) b.Push(0);
					b.Push(p.iResId).Push(p.iCostLevel).Push((byte)PosOf(p));
					b.Push(Abilities(p));
					b.Push((byte)p.iHealth).Push((byte)0).Push(0);
					for (int i = 0; i < 16; ++i) b.Push((byte)p.aiPosValue[i]);
					b.Push(0).Push(p.iNation).Push(0).Push(p.iCardGrade).Push(p.iMaxCostLevel).Push(p.iLicense).Push((byte)p.iAge).Push(p.iHeight);
				}
			}
			b.Push(0);
			// The engine's part: frames per match minute, the second half's first frame, the notifications, then this part's byte count.
			COut e = new COut().Push(MATCH_FPM).Push(mp.iSecondHalfFrame).Push(mp.listNoti.Count);
			foreach (int[] n in mp.listNoti)
				foreach (int v in n) e.Push(v);
			byte[] abEngine = e.ToArray();
			b.Push(abEngine).Push(abEngine.Length);
			return b.ToArray();
		}

		private static Defines.E_PLAYER_POS_AB PosOf(Player p)
		{
			return Enum.Parse<Defines.E_PLAYER_POS_AB>(p.strPos);
		}

		// The 24 abilities: a field player's 20 then four zero, a goalkeeper's first four, four zero, then his other sixteen.
		private static byte[] Abilities(Player p)
		{
			byte[] ab = new byte[24];
			bool bGK = PosOf(p) == Defines.E_PLAYER_POS_AB.GK;
			for (int i = 0; i < 20; ++i) ab[bGK && i >= 4 ? i + 4 : i] = (byte)p.aiStat[i];
			return ab;
		}

		// A formation field by field as MP1.FillFormationInfo reads it.
		private static void PushRawFormation(COut b, Formation f)
		{
			int n = vsmMatchFormation.FmtFormation.MAX_NUM_OF_FIELD_PLAYERS;
			int i = 0;
			for (; i < n * 5 + 3; ++i) b.Push(f.aiField[i]);
			b.Push(f.aiField[i++] / 100f).Push(f.aiField[i++] / 100f);
			for (int k = 0; k < 2 + 40 + n * 40 + 6 + n * 6; ++k) b.Push((byte)f.aiField[i++]);
			for (int k = 0; k < KEY_PLAYER_COUNT; ++k) b.Push((ulong)f.aiField[i++]);
			foreach (int v in f.aiAutoChange) b.Push(v);
		}

		//-------------------------------------------------------------------
		// Play status (LoginNet.ResponseMatchPlayStatus): the server's frame and the tactics changes so far; the end of the match
		// with its result follows for the client to show when its broadcast is over.
		//-------------------------------------------------------------------
		private void RequestMatchPlayStatus(Connection c, byte byService, CIn kIn)
		{
			int iServerId, iGameId, iScheduleId, iClientTime;
			kIn.Pop(out iServerId).Pop(out iGameId).Pop(out iScheduleId).Pop(out iClientTime);
			MatchPlay mp = FindMatchPlay(iGameId, iScheduleId);
			if (mp == null) return;
			COut t = new COut().Push((short)mp.listTactics.Count);
			foreach (object[] a in mp.listTactics)
			{
				byte[] abFormation = (byte[])a[2], abLineUp = (byte[])a[3];
				t.Push((byte)a[0]).Push((int)a[1]).Push(abFormation.Length, abFormation).Push(abLineUp.Length, abLineUp);
			}
			byte[] abTactics = mp.listTactics.Count == 0 ? new byte[0] : t.ToArray();
			COut o = new COut().Push(iServerId).Push(iGameId).Push(iScheduleId).Push(iClientTime).Push(ServerFrame(mp));
			o.Push(abTactics.Length, abTactics).Push((byte)mp.aiLineUp[0]).Push((byte)mp.aiLineUp[1]);
			Send(c, byService, CMatch2Cli.__ENUM_FUNCTION_TYPE_ResponseMatchPlayStatus__, o);
			byte[] abResult = EncodeMatchResult(mp);
			Send(c, byService, CMatch2Cli.__ENUM_FUNCTION_TYPE_NotifyEndMatch2__, new COut().Push(iGameId).Push(iScheduleId).Push(abResult.Length, abResult));
		}

		private int ServerFrame(MatchPlay mp)
		{
			return Math.Min(mp.iEndFrame, Math.Max(0, Clock() - mp.iStart) * MATCH_FPS);
		}

		//-------------------------------------------------------------------
		// A tactics change: applied a second after the later of the server's and the client's frame, answered to the
		// team that asked and told to the other side's players.
		//-------------------------------------------------------------------
		private void RequestChangeTactics(Connection c, byte byService, CIn kIn)
		{
			int iServerId, iGameId, iScheduleId, iClientTime, iClientFrame, nLenFormation, nLenLineUp;
			byte[] abFormation, abLineUp;
			kIn.Pop(out iServerId).Pop(out iGameId).Pop(out iScheduleId).Pop(out iClientTime).Pop(out iClientFrame)
				.Pop(out nLenFormation, out abFormation).Pop(out nLenLineUp, out abLineUp);
			MatchPlay mp = FindMatchPlay(iGameId, iScheduleId);
			Team team = TeamOf(c);
			if (mp == null || team == null) return;
			byte bySide = (byte)(mp.aTeam[0] == team ? 0 : 1);
			int iServerFrame = ServerFrame(mp);
			int iApplyFrame = Math.Max(iServerFrame, iClientFrame) + MATCH_FPS;
			abFormation = abFormation ?? new byte[0];
			abLineUp = abLineUp ?? new byte[0];
			mp.listTactics.Add(new object[] { bySide, iApplyFrame, abFormation, abLineUp });
			Func<COut> reply = () => new COut().Push(iServerId).Push(iGameId).Push(iScheduleId).Push(iClientTime).Push(iClientFrame)
				.Push(iServerFrame).Push(iApplyFrame).Push(bySide).Push(abFormation.Length, abFormation).Push(abLineUp.Length, abLineUp);
			Send(c, byService, CMatch2Cli.__ENUM_FUNCTION_TYPE_ResponseChangeTactics__, reply().Push(RESULT_OK));
			foreach (Connection other in MatchConnections(mp))
				if (other != c) Send(other, byService, CMatch2Cli.__ENUM_FUNCTION_TYPE_NotifyChangeTactics__, reply());
		}

		// A tour or challenge match may be skipped to its result while it is being played.
		private void RequestSkipWtMatch(Connection c, byte byService, CIn kIn)
		{
			int iServerId, iGameId, iScheduleId;
			kIn.Pop(out iServerId).Pop(out iGameId).Pop(out iScheduleId);
			MatchPlay mp = FindMatchPlay(iGameId, iScheduleId);
			if (mp == null || mp.bEnded || (mp.iGamesType != (int)Defines.E_GAMESTYPE.WORLDTOUR && mp.iGamesType != (int)Defines.E_GAMESTYPE.WORLDCHALLENGE)) return;
			Send(c, byService, CMatch2Cli.__ENUM_FUNCTION_TYPE_ResponseSkipWtMatch__, new COut().Push(iServerId).Push(iGameId).Push(iScheduleId));
		}

		//-------------------------------------------------------------------
		// The result (LoginNet.NotifyEndMatch2): both teams' figures, the goals, every player's line with his rating.
		//-------------------------------------------------------------------
		private byte[] EncodeMatchResult(MatchPlay mp)
		{
			COut b = new COut();
			float[][] aafRating = Ratings(mp);
			for (int t = 0; t < 2; ++t)
			{
				Team team = mp.aTeam[t];
				int iFor = mp.aiGoals[t], iAgainst = mp.aiGoals[1 - t];
				b.Push(team.iTeamId).Push(team.strName);
				PushBytes(b, EncodeFormations(team));
				b.Push((byte)iFor).Push((byte)iAgainst).Push((short)mp.aiPoss[t]).Push((short)0).Push((short)0).Push((short)0);
				b.Push((short)(mp.aiPoss[t] * 4)).Push((short)(mp.aiPoss[t] * 5)).Push((byte)mp.aiFouls[1 - t]).Push((short)(mp.aiPoss[t] / 4));
				b.Push((byte)mp.aiShots[t]).Push((byte)mp.aiOnTarget[t]).Push((byte)0).Push((byte)mp.aiFouls[1 - t]).Push((byte)0).Push((byte)mp.aiFouls[t]);
				b.Push((byte)(iFor > iAgainst ? Defines.E_MATCH_RESULT.WIN : iFor < iAgainst ? Defines.E_MATCH_RESULT.LOSE : Defines.E_MATCH_RESULT.DRAW)).Push((byte)0);
			}
			for (int t = 0; t < 2; ++t)
			{
				b.Push(3);
				for (int i = 0; i < 3; ++i) b.Push(mp.aTeam[t].aiTeamColor[i]);
			}
			for (int t = 0; t < 2; ++t)
			{
				int[] aiReward = MatchRewardOf(mp, t);
				b.Push(aiReward[1]).Push(aiReward[0]);
			}
			b.Push((byte)mp.listGoal.Count);
			foreach (int[] g in mp.listGoal)
			{
				Player scorer = mp.alistSquad[g[0]][g[1]];
				Player assist = g[2] == 0 ? null : mp.alistSquad[g[0]][g[2]];
				b.Push(mp.aTeam[g[0]].iTeamId).Push((byte)g[3]).Push((byte)g[4]).Push((ulong)scorer.ui64Id).Push(scorer.strName ?? string.Empty);
				b.Push(assist == null ? 0UL : (ulong)assist.ui64Id).Push(assist == null ? string.Empty : assist.strName ?? string.Empty).Push((byte)0);
			}
			b.Push((byte)0);
			b.Push((byte)(mp.alistSquad[0].Count + mp.alistSquad[1].Count));
			for (int t = 0; t < 2; ++t)
			{
				for (int s = 0; s < mp.alistSquad[t].Count; ++s)
				{
					Player p = mp.alistSquad[t][s];
					int[] aiStat;
					if (!mp.dicStat.TryGetValue(p.ui64Id, out aiStat)) aiStat = new int[4];
					b.Push(mp.aTeam[t].iTeamId).Push(p.iLicense).Push((ulong)p.ui64Id).Push((short)s).Push((byte)PosOf(p));
					b.Push((byte)p.iCostLevel).Push((byte)p.iMaxCostLevel).Push((byte)p.iAge).Push((byte)p.iHeight).Push((byte)p.iWeight);
					b.Push((short)p.iNation).Push((byte)0).Push((byte)p.iCardGrade).Push((short)p.iNationality).Push(p.iResId);
					b.Push(Abilities(p));
					for (int i = 0; i < 16; ++i) b.Push((byte)p.aiPosValue[i]);
					b.Push(new byte[24]).Push(new byte[20]).Push(new byte[20]).Push(new byte[24]).Push(0).Push(new byte[24]);
					float fPoint = aafRating[t][s];
					b.Push((short)aiStat[0]).Push((short)(s == 0 ? mp.aiGoals[1 - t] : 0)).Push((short)aiStat[1]).Push((short)0).Push((short)0);
					b.Push((short)0).Push((short)0).Push((short)aiStat[2]).Push((short)aiStat[3]).Push(fPoint);
					b.Push((short)0).Push((short)0).Push((short)p.iHealth);
				}
			}
			// A side that took its reward: the result screen asks for it no more.
			b.Push((byte)(mp.listRewarded.Contains(mp.aTeam[0].iTeamId) ? 1 : 0)).Push((byte)(mp.listRewarded.Contains(mp.aTeam[1].iTeamId) ? 1 : 0));
			b.Push(UserNumberOf(mp.aTeam[0])).Push(UserNumberOf(mp.aTeam[1]));
			b.Push((short)mp.aTeam[0].iEmblem).Push((short)mp.aTeam[1].iEmblem);
			b.Push(_state.league.iSeasonYear).Push(_state.league.iSeasonWeek);
			return b.ToArray();
		}

		// The starters' ratings of a match by side and slot (0 for the bench), as its result shows them.
		private static float[][] Ratings(MatchPlay mp)
		{
			Random rnd = new Random(mp.iGameId * 31 + mp.iScheduleId);
			float[][] aafRating = new float[2][];
			for (int t = 0; t < 2; ++t)
			{
				aafRating[t] = new float[mp.alistSquad[t].Count];
				for (int s = 0; s < vsmDetailTactics.FMT_MAX_NUM_STARTING && s < aafRating[t].Length; ++s)
				{
					int[] aiStat;
					if (!mp.dicStat.TryGetValue(mp.alistSquad[t][s].ui64Id, out aiStat)) aiStat = new int[4];
					aafRating[t][s] = 5.5f + aiStat[0] + aiStat[1] * 0.5f + aiStat[3] * 0.2f + rnd.Next(10) / 10f;
				}
			}
			return aafRating;
		}

		private int UserNumberOf(Team team)
		{
			Account account = _state.FindAccountByTeam(team.iTeamId);
			return account == null ? 0 : account.iUserNumber;
		}

		// Fund and DP a side earns by the result.
		private static int[] MatchRewardOf(MatchPlay mp, int t)
		{
			int iFor = mp.aiGoals[t], iAgainst = mp.aiGoals[1 - t];
			return _aaiMatchReward[iFor > iAgainst ? 0 : iFor == iAgainst ? 1 : 2];
		}

		//-------------------------------------------------------------------
		// Score prediction (MPGame.ResponseSimpleToTo): one a team a match, before its result is known.
		//-------------------------------------------------------------------
		private void RequestSimpleToTo(Connection c, byte byService, CIn kIn)
		{
			int iGameId, iScheduleId, iGamesType;
			byte byPredict;
			kIn.Pop(out iGameId).Pop(out iScheduleId).Pop(out iGamesType).Pop(out byPredict);
			MatchPlay mp = FindMatchPlay(iGameId, iScheduleId);
			Team team = TeamOf(c);
			if (mp == null || team == null || mp.bEnded) return;
			if (!mp.dicPredict.ContainsKey(team.iTeamId)) mp.dicPredict[team.iTeamId] = byPredict;
			Send(c, byService, CCache2Cli.__ENUM_FUNCTION_TYPE_ResponseSimpleToTo__, new COut().Push(iGameId).Push(iScheduleId).Push(iGamesType).Push(mp.dicPredict[team.iTeamId]));
		}

		//-------------------------------------------------------------------
		// The reward of a played match (ScheduleResult.ResponseMatchReward): fund and DP by the result and a buff in use, a won tour or
		// challenge stage's pay, a ticket for a right prediction; once a team, and only when the match is over on the server.
		//-------------------------------------------------------------------
		private void RequestMatchReward(Connection c, byte byService, CIn kIn)
		{
			int iGameId, iScheduleId, iGamesType;
			kIn.Pop(out iGameId).Pop(out iScheduleId).Pop(out iGamesType);
			MatchPlay mp = FindMatchPlay(iGameId, iScheduleId);
			Team team = TeamOf(c);
			if (team == null) return;
			int t = mp == null ? -1 : mp.aTeam[0] == team ? 0 : mp.aTeam[1] == team ? 1 : -1;
			int iFund = 0, iDP = 0, iFundBuff = 0, iDPBuff = 0;
			byte byRet = 1;
			byte[] abToto = new byte[0], abItems = new byte[0];
			if (t >= 0 && mp.bEnded && !mp.listRewarded.Contains(team.iTeamId))
			{
				mp.listRewarded.Add(team.iTeamId);
				int[] aiReward = MatchRewardOf(mp, t);
				iFund = aiReward[0];
				iDP = aiReward[1];
				// A buff in use (type 32: iParam1 1 fund, 2 DP) adds its iParam2 percent.
				foreach (InvenItem buff in team.listInven.FindAll(i => i.iItemType == 32 && Clock() < i.iUseEnd))
					if (buff.iParam1 == 1) iFundBuff += iFund * buff.iParam2 / 100;
					else iDPBuff += iDP * buff.iParam2 / 100;
				team.iFP += iFund + iFundBuff;
				team.iDP += iDP + iDPBuff;
				int[] aiStage = mp.match == null ? null : mp.match.aiStagePay;
				if (aiStage != null)
				{
					iFund += aiStage[0];
					iDP += aiStage[1];
					abItems = new COut().Push((byte)1).Push(aiStage[2]).ToArray();
				}
				byRet = 0;
				byte byPredict;
				int iFor = mp.aiGoals[t], iAgainst = mp.aiGoals[1 - t];
				Defines.E_MATCH_RESULT eResult = iFor > iAgainst ? Defines.E_MATCH_RESULT.WIN : iFor < iAgainst ? Defines.E_MATCH_RESULT.LOSE : Defines.E_MATCH_RESULT.DRAW;
				if (mp.dicPredict.TryGetValue(team.iTeamId, out byPredict) && byPredict == (byte)eResult)
				{
					team.tickets.iCount++;
					abToto = new COut().Push((byte)1).Push(team.tickets.iItemId).ToArray();
				}
			}
			COut o = new COut().Push(iGameId).Push(iScheduleId).Push(iGamesType).Push(byRet).Push(iFund).Push(iDP).Push(team.iFP).Push(team.iDP);
			o.Push((uint)abItems.Length, abItems).Push((uint)abToto.Length, abToto).Push(iFundBuff).Push(iDPBuff);
			Send(c, byService, CCache2Cli.__ENUM_FUNCTION_TYPE_ResponseMatchReward__, o);
		}

		//-------------------------------------------------------------------
		// The record against another team (LoginNet.ResponseRankingRecordInfo), sent after its page: matches, wins, draws,
		// losses, the share won, goals for and against, and shots on target in the matches the server played.
		//-------------------------------------------------------------------
		private void SendRankingRecordInfo(Connection c, byte byService, int iOtherTeamId)
		{
			Team team = TeamOf(c);
			if (team == null || team.iTeamId == iOtherTeamId) return;
			int[] ai = new int[7];
			foreach (Match m in _state.league.listSchedule)
			{
				bool bHome = m.iHome == team.iTeamId && m.iAway == iOtherTeamId;
				if (m.iResult != (int)Defines.E_RESULT.RESULT || !(bHome || m.iAway == team.iTeamId && m.iHome == iOtherTeamId)) continue;
				int iFor = bHome ? m.iHomeGoals : m.iAwayGoals, iAgainst = bHome ? m.iAwayGoals : m.iHomeGoals;
				ai[0]++;
				ai[iFor > iAgainst ? 1 : iFor == iAgainst ? 2 : 3]++;
				ai[4] += iFor;
				ai[5] += iAgainst;
				MatchPlay mp = FindMatchPlay(_state.league.iGameId, m.iScheduleId);
				if (mp != null) ai[6] += mp.aiOnTarget[bHome ? 0 : 1];
			}
			COut b = new COut().Push(ai[0]).Push(ai[1]).Push(ai[2]).Push(ai[3]).Push((byte)(ai[0] == 0 ? 0 : ai[1] * 100 / ai[0]));
			b.Push((byte)ai[4]).Push((byte)ai[5]).Push((byte)ai[6]).Push((byte)0).Push((byte)0);
			byte[] ab = b.ToArray();
			Send(c, byService, CCache2Cli.__ENUM_FUNCTION_TYPE_ResponseRankingRecordInfo__, new COut().Push(ab.Length, ab));
		}
	}
}
