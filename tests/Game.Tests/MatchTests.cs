using System;
using System.Linq;
using GameServerStub;
using Xunit;

public class MatchTests
{
	const string SCHEDULE = "tap SRoot/SMainMenu/Bottom/btnSchedule\nwait 3\n";
	const string NEXT_MATCH = "tap SRoot/SSchedule/_listView/Scroll/SL0/_btnResult\nwait 3\n";
	const string MPGAME = "SRoot/SMatch/MPGame";

	// Runs the game half a second at a time until the condition holds (the server answers in real time).
	static void WaitFor(GameSession game, Func<bool> condition, float fMaxSeconds)
	{
		for (float f = 0; f < fMaxSeconds && !condition(); f += 0.5f)
			game.Run("wait 0.5\n");
		Assert.True(condition());
	}

	// The server's clock reaches the match's kick-off.
	static Match KickOff(GameSession game, int iScheduleId)
	{
		Match m = game.Server.State.league.listSchedule.Find(x => x.iScheduleId == iScheduleId);
		int iKickOff = m.iTime;
		game.Server.Clock = () => iKickOff;
		return m;
	}

	// Signed in, on the next match's pre-match screen when it kicks off: the match view, a little into the first half.
	static GameServer.MatchPlay IntoTheMatch(GameSession game)
	{
		game.SignIn();
		game.Run(SCHEDULE + NEXT_MATCH);
		KickOff(game, 4);
		WaitFor(game, () => MPGame._this != null && FcmCallback.GetMin() >= 1, 30);
		return game.Server.MatchPlays.Find(x => x.iScheduleId == 4);
	}

	// The next league match from the schedule: the pre-match screen with both teams, the kick-off at its time, the broadcast
	// of the server's play-by-play (score, clock, commentary), then the result with its scorers and man of the match; the
	// server records the result in its league when its match is over.
	[Fact]
	public void TheNextLeagueMatchPlaysFromTheScheduleToItsResult()
	{
		using (GameSession game = new GameSession())
		{
			game.SignIn();
			string strPre = game.Run(SCHEDULE + NEXT_MATCH + "show SRoot/SMatch/_MP1/_top\n");
			Assert.Contains("_fontTeamNameL \"Harbor Athletic\"", strPre);
			Assert.Contains("_fontTeamNameR \"Riverside FC\"", strPre);

			Match m = KickOff(game, 4);
			WaitFor(game, () => MPGame._this != null, 30);
			WaitFor(game, () => ScheduleResult._this != null, 120);
			GameServer.MatchPlay mp = game.Server.MatchPlays.Find(x => x.iScheduleId == 4);
			string strScore = mp.aiGoals[0] + " : " + mp.aiGoals[1];
			int iAdded = mp.listNoti.Find(n => n[2] == (int)Defines.eGSIM_NOTI.TEAM_RECORD_INJURY_SECOND)[5] / 6;
			string strShow = game.Run("show SRoot/SMatch\n");
			Assert.Contains("_dfontScore \"" + strScore + "\"", strShow);
			Assert.Contains("_dfontAddTime \"+" + iAdded + "\"", strShow);
			Assert.Contains("LeftScore\n          fontShots \"" + mp.aiShots[0] + "\"\n          fontOnTarget \"" + mp.aiOnTarget[0] + "\"", strShow);
			Assert.Contains("fontFouls \"" + mp.aiFouls[1] + "\"", strShow);
			Assert.Matches("_broadcast\\n +_font \"[^\"]+\"", strShow);
			Assert.Contains("Mom", strShow);
			Assert.Equal(mp.listGoal.Count, SMatch._stMatchResult._stLeagueMatch.listGoal.Count);

			int iKickOff = m.iTime;
			game.Server.Clock = () => iKickOff + 3600;
			WaitFor(game, () => m.iResult == (int)Defines.E_RESULT.RESULT, 10);
			Assert.Equal(mp.aiGoals[1], m.iAwayGoals);
			Assert.Equal(4, game.Server.State.league.listTable.Find(r => r.iTeamId == 1001).iGames);
		}
	}

	// A tactics change in the match: the server answers at once and sets the frame it applies from; there the change is
	// applied (our formation's attack option; the formation sent keeps its automatic substitutions) and told.
	[Fact]
	public void ALiveTacticsChangeIsAnsweredAndAppliedAtTheFrameTheServerSets()
	{
		using (GameSession game = new GameSession())
		{
			GameServer.MatchPlay mp = IntoTheMatch(game);
			SMatch._this._stFmtR.stAutoChange.astAutoChangeSet[5].iChangeOption[5] = 3;
			string strToast = game.Run("tap " + MPGAME + "/_btnTactics/Attack/btn2\nwait 0.5\nshow SRoot/Toast\n");
			Assert.Contains("\"Tactics changed.\"", strToast);
			object[] aoChange = Assert.Single(mp.listTactics);
			Assert.Equal((byte)1, aoChange[0]);
			vsmMatchFormation.FmtFormation fmtSent = AMiscGame.FmtDecodeFormation((byte[])aoChange[2]);
			Assert.Equal(2, fmtSent.iAtkSimpleStrategyOption);
			Assert.Equal(3, fmtSent.stAutoChange.astAutoChangeSet[5].iChangeOption[5]);
			Assert.NotEqual(2, SMatch._this._stFmtR.iAtkSimpleStrategyOption);

			WaitFor(game, () => FcmCallback.GetCurrentFrameCount() > (int)aoChange[1], 10);
			Assert.Equal(2, SMatch._this._stFmtR.iAtkSimpleStrategyOption);
			Assert.Contains("\"Live tactics are on.\"", game.Run("show SRoot/Toast\n"));
		}
	}

	// The score prediction: the popup's choice goes to the server, which keeps it, and the match shows it.
	[Fact]
	public void AScorePredictionIsKeptByTheServerAndShownOnTheMatch()
	{
		using (GameSession game = new GameSession())
		{
			GameServer.MatchPlay mp = IntoTheMatch(game);
			string strPopup = game.Run("tap " + MPGAME + "/_btnPredict\nwait 1\nshow " + MPGAME + "/GamePredict\n");
			Assert.Contains("_fontTitle \"Your prediction\"", strPopup);
			string strButton = game.Run("tap " + MPGAME + "/GamePredict/_btnDraw\ntap " + MPGAME + "/GamePredict/_btnOK\nwait 1\nshow " + MPGAME + "/_btnPredict\n");
			Assert.Contains("font2 \"Draw\"", strButton);
			Assert.Equal((byte)Defines.E_MATCH_RESULT.DRAW, mp.dicPredict[1001]);
			Assert.Equal(Defines.E_MATCH_RESULT.DRAW, SharedData.listSchedule.Find(x => x.iScheduleID == 4).ePredict);
		}
	}

	// Signed in, in a world tour match entered from the schedule once it has begun.
	static Match IntoATourMatch(GameSession game)
	{
		game.Server.State.FindAccount("local1").team.listTutorialReward.Add((int)GlobalTutorial.TUTORIAL_INDEX.WORLD);
		game.SignIn();
		game.Run("tap SRoot/SGlobalHome/tourLand/btnTour\nwait 3\ntap SRoot/SGlobalTour/btnWorldTour\nwait 3\n"
			+ "tap SRoot/SGlobalTour/STour/Tour/btn/btnTour4\nwait 2\ntap SRoot/SGlobalTour/STour/TourPopup/_btnStart\nwait 6\n");
		Match m = game.Server.State.league.listSchedule.Find(x => x.iGamesType == (int)Defines.E_GAMESTYPE.WORLDTOUR);
		int iKickOff = m.iTime;
		game.Server.Clock = () => iKickOff;
		WaitFor(game, () => SharedData.listSchedule.Find(x => x.iScheduleID == m.iScheduleId).eResult == Defines.E_RESULT.PLAY, 10);
		game.Run(NEXT_MATCH);
		// The tour club has no uniform (0): the match still runs its clock.
		WaitFor(game, () => MPGame._this != null && FcmCallback.GetMin() >= 1, 30);
		return m;
	}

	// A world tour match, entered from the schedule once it has begun, is skipped: the server answers and the result shows.
	[Fact]
	public void AWorldTourMatchIsSkippedToItsResult()
	{
		using (GameSession game = new GameSession())
		{
			IntoATourMatch(game);
			string strResult = game.Run("tap " + MPGAME + "/_btnSkip\nwait 3\nshow SRoot/SMatch/ScheduleResult/Result/Center/MatchBar\n");
			Assert.Contains("font \"World Tour\"", strResult);
			Assert.True(MPGame._this._eState >= MPGame.eSTATE.WALK_OUT);
			Assert.True(FcmCallback.GetMin() < 90);
		}
	}

	// Skip tapped after the final whistle: the match is over on the server and is not skipped, so no loading screen comes
	// over the result and back leaves it.
	[Fact]
	public void SkipAfterTheFinalWhistleLeavesTheResultClosable()
	{
		using (GameSession game = new GameSession())
		{
			Match m = IntoATourMatch(game);
			WaitFor(game, () => ScheduleResult._this != null, 120);
			int iKickOff = m.iTime;
			game.Server.Clock = () => iKickOff + 3600;
			WaitFor(game, () => m.iResult == (int)Defines.E_RESULT.RESULT, 10);
			string strBack = game.Run("tap " + MPGAME + "/_btnSkip\nwait 3\nshow PlayLoading\nkey back\nwait 3\nshow SRoot/SSchedule/_listView/Scroll/SL0\n");
			Assert.Contains("no object at PlayLoading", strBack);
			Assert.Contains("_dfontLeague \"World Tour\"", strBack);
		}
	}

	// The played match's result, replayed twice in one session: each result after the match switches off its own clip panels.
	[Fact]
	public void EachResultAfterAMatchSwitchesOffItsClipPanels()
	{
		using (GameSession game = new GameSession())
		{
			game.SignIn();
			Match m = KickOff(game, 4);
			int iEnd = m.iTime + 3600;
			game.Server.Clock = () => iEnd;
			WaitFor(game, () => m.iResult == (int)Defines.E_RESULT.RESULT, 10);
			for (int i = 0; i < 2; ++i)
			{
				string strResult = game.Run(SCHEDULE + NEXT_MATCH + "tap SRoot/SSchedule/ScheduleResult/Result/Center/btnReplay\nwait 60\nshow SRoot/SMatch/ScheduleResult\n");
				Assert.Contains("MatchBar", strResult);
				Assert.DoesNotContain("Clip", strResult);
			}
		}
	}

	// The pre-match line-ups of both teams (MP2), and another team's record against us (PopStatisticsRecord) over its
	// line-up, from the league table.
	[Fact]
	public void BothLineUpsAndTheRecordAgainstAnotherTeamAreShown()
	{
		using (GameSession game = new GameSession())
		{
			game.SignIn();
			string strLeft = game.Run(SCHEDULE + NEXT_MATCH + "tap SRoot/SMatch/_MP1/_goP1L/btnLineUpL\nwait 2\nshow SRoot/SMatch/MP2L/Lineup\n");
			Assert.Contains("dfontName \"Harbor Athletic\"", strLeft);
			Assert.Contains("dfontName \"Brook\"", strLeft);
			string strRight = game.Run("key back\nwait 1\ntap SRoot/SMatch/_MP1/_goP1R/btnLineUpR\nwait 2\nshow SRoot/SMatch/MP2R/Lineup\n");
			Assert.Contains("dfontName \"Riverside FC\"", strRight);
			Assert.Contains("dfontName \"Moreau\"", strRight);

			// As if the next match had been played and won 2:1 away.
			Match m = game.Server.State.league.listSchedule.Find(x => x.iScheduleId == 4);
			m.iResult = (int)Defines.E_RESULT.RESULT;
			m.iHomeGoals = 1;
			m.iAwayGoals = 2;
			string strRecord = game.Run("tap SRoot/SMainMenu/Bottom/btnLeague\nwait 2\ntap SRoot/SGlobalLeague/Popup/bg/btnClose\nwait 1\n"
				+ "tap SRoot/SGlobalLeague/ListButtonManager/List0\nwait 2\ntap SRoot/SGlobalLeague/SRegular/_listView/Scroll/RegularList0\nwait 2\n"
				+ "show SRoot/SGlobalLeague/SRegular/MP2L/StatisticsRecord\n");
			Assert.Contains("fontEnemyName \"Harbor Athletic\"", strRecord);
			Assert.Contains("fontTotal \"1\"\n    fontWin \"1\"\n    fontDraw \"0\"\n    fontLose \"0\"\n    fontRatioWin \"100\"\n    fontGetScore \"2\"\n    fontLoseScore \"1\"", strRecord);
		}
	}

	// A team that leaves the match it is playing has dropped out: its next game login (here the reconnect) is told so.
	[Fact]
	public void LeavingAMatchInPlayIsToldAtTheNextLogin()
	{
		using (GameSession game = new GameSession())
		{
			IntoTheMatch(game);
			game.Server.DropClients();
			string strPopup = game.Run("wait 2\ntap SRoot/PopupReconnect/bg/btnOK\nwait 3\nshow SRoot/DormantReward\n");
			Assert.StartsWith("DormantReward", strPopup);
			Assert.Contains("\"Your last session ended: a match in play was left", strPopup);
		}
	}

	// A right prediction earns a ticket, paid with the match's reward (fund by the result) when the played match's result
	// is opened from the schedule.
	[Fact]
	public void ARightPredictionEarnsATicketWithTheMatchReward()
	{
		using (GameSession game = new GameSession())
		{
			GameServer.MatchPlay mp = IntoTheMatch(game);
			int iFor = mp.aiGoals[1], iAgainst = mp.aiGoals[0];
			string strRight = iFor > iAgainst ? "_btnWin" : iFor < iAgainst ? "_btnLose" : "_btnDraw";
			game.Run("tap " + MPGAME + "/_btnPredict\nwait 1\ntap " + MPGAME + "/GamePredict/" + strRight + "\ntap " + MPGAME + "/GamePredict/_btnOK\nwait 1\n");
			Team team = game.Server.State.FindAccount("local1").team;
			WaitFor(game, () => ScheduleResult._this != null, 120);

			int iKickOff = mp.iStart;
			game.Server.Clock = () => iKickOff + 3600;
			WaitFor(game, () => mp.bEnded, 10);
			string strRow = game.Run(SCHEDULE + "show SRoot/SSchedule/_listView/Scroll/SL0\n");
			Assert.Contains("_dfontScore \"" + iFor + ":" + iAgainst + "\"", strRow);
			int iTickets = team.tickets.iCount, iFP = team.iFP;
			Assert.Contains("ScheduleResultBonus", game.Run(NEXT_MATCH + "wait 2\nshow SRoot/SSchedule/ScheduleResult\n"));
			Assert.Equal(iTickets + 1, team.tickets.iCount);
			Assert.Equal(iFP + (iFor > iAgainst ? 1000 : iFor == iAgainst ? 500 : 300), team.iFP);
			Assert.Equal(team.iFP, SharedData.stTeamInfo.iFPoint);
		}
	}
}
