using GameServerStub;
using UnityEngine;
using Xunit;

// The world: the world tour's stages against AI clubs, and the world challenge's continents, nations and their AI teams;
// a match costs a ticket and leads to the schedule, and the server counts the won ones.
public class TourTests
{
	const string HOME = "tap SRoot/SMainMenu/Bottom/btnHome\nwait 3\n";
	const string WORLD = "tap SRoot/SGlobalHome/tourLand/btnTour\nwait 3\n";
	const string TOUR = WORLD + "tap SRoot/SGlobalTour/btnWorldTour\nwait 3\n";
	const string STAGE = "SRoot/SGlobalTour/STour/Tour/btn/btnTour";
	const string ASIA = WORLD + "tap SRoot/SGlobalTour/btnChallenge\nwait 4\n";
	const string VIETNAM = ASIA + "tap SRoot/SGlobalTour/SChallenge/Asia/Vietnam/btnCountry\nwait 4\n";
	const string NATION = "SRoot/SGlobalTour/SChallenge/SChallengeVietnam/";

	// The club as the seed has it, with the world's tutorial already taken (GlobalTutorial's own job).
	static Team MyTeam(GameSession game)
	{
		Team team = game.Server.State.FindAccount("local1").team;
		team.listTutorialReward.Add((int)GlobalTutorial.TUTORIAL_INDEX.WORLD);
		return team;
	}

	[Fact]
	public void WorldTourMatchesTheNextClubForATicketAndGoesToTheSchedule()
	{
		using (GameSession game = new GameSession())
		{
			Team team = MyTeam(game);
			game.SignIn();
			string strWorld = game.Run(WORLD + "show SRoot/SGlobalTour/btnWorldTour\n");
			Assert.Contains("dfontWorldevel \"LV. 4\"\n  dfontNextWorldClub \"Iron Lions\"", strWorld);
			// Each button's club label stands right after its own name.
			foreach (string strName in new[] { "btnWorldTour/dfontNextWorldClub", "btnChallenge/dfontNextChallange" })
			{
				Transform tr = GameObject.Find("SRoot/SGlobalTour/" + strName).transform;
				Assert.Equal(tr.GetComponent<T3DynamicFont>().GetLastFontWorldPos().x + 10, tr.parent.Find("dfontClub").position.x);
			}

			string strPopup = game.Run(TOUR.Substring(WORLD.Length) + "tap " + STAGE + "4\nwait 2\nshow SRoot/SGlobalTour/STour/TourPopup\n");
			Assert.Contains("_dfontHomeTeamName \"Iron Lions\"", strPopup);
			Assert.Contains("_dfontStart \"" + AMiscGame.GetGameText(531) + "\"", strPopup);

			string strSchedule = game.Run("tap SRoot/SGlobalTour/STour/TourPopup/_btnStart\nwait 6\nshow SRoot/SSchedule/_listView/Scroll/SL0\n");
			Assert.Contains("_dfontLeague \"World Tour\"\n  _dfontTeamName \"Iron Lions\"", strSchedule);
			Assert.Equal(2, team.tickets.iCount);
			Match m = game.Server.State.league.listSchedule.Find(x => x.iGamesType == (int)Defines.E_GAMESTYPE.WORLDTOUR);
			Assert.Equal(new[] { 9004, team.iTeamId }, new[] { m.iHome, m.iAway });
			Assert.Contains(SharedData.listSchedule, s => s.iScheduleID == m.iScheduleId && s.strTeamName == "Iron Lions");
		}
	}

	[Fact]
	public void WorldChallengeMatchesANationsTeamAndGoesToTheSchedule()
	{
		using (GameSession game = new GameSession())
		{
			Team team = MyTeam(game);
			game.SignIn();
			string strMap = game.Run(ASIA + "show SRoot/SGlobalTour/SChallenge/Asia\n");
			Assert.Contains("Vietnam\n    btnCountry\n    Circle\n    sprBack\n    Process\n      dfontProcess \"33% complete\"\n  Indonesia", strMap);
			Assert.Contains("dfontProcess \"0% complete\"\n    sprLock", strMap);

			string strPopup = game.Run(VIETNAM.Substring(ASIA.Length) + "tap " + NATION + "Map/btn/Stage1\nwait 2\nshow " + NATION + "TourPopup\n");
			Assert.Contains("_dfontHomeTeamName \"Mekong Stars\"", strPopup);
			Assert.DoesNotContain("btnSquad", strPopup);

			string strSchedule = game.Run("tap " + NATION + "TourPopup/_btnStart\nwait 6\nshow SRoot/SSchedule/_listView/Scroll/SL0\n");
			Assert.Contains("_dfontLeague \"World Challenge\"\n  _dfontTeamName \"Mekong Stars\"", strSchedule);
			Assert.Equal(2, team.tickets.iCount);
			Assert.Contains(game.Server.State.league.listSchedule, x => x.iGamesType == (int)Defines.E_GAMESTYPE.WORLDCHALLENGE && x.iHome == 9102);
		}
	}

	// The stage popup's squad button closes the popup and opens the squad screen over the map; back returns to the map.
	[Fact]
	public void TheStagePopupsSquadButtonOpensTheSquadOverTheMap()
	{
		using (GameSession game = new GameSession())
		{
			MyTeam(game);
			game.SignIn();
			string strSquad = game.Run(TOUR + "tap " + STAGE + "4\nwait 2\ntap SRoot/SGlobalTour/STour/TourPopup/_goTourPopup/btnSquad\nwait 3\nshow SRoot/SGlobalTour/STour/SSquad/_scrSquadField/Player9\n");
			Assert.Contains("_dfontPlayerName \"Castro\"", strSquad);
			string strMap = game.Run("key back\nwait 2\nshow SRoot/SGlobalTour/STour\n");
			Assert.Contains("_dfontTeamName \"Riverside FC\"", strMap);
			Assert.DoesNotContain("SSquad", strMap);
		}
	}

	// Without a ticket the server refuses the match and the game shows its not-enough-tickets message.
	[Fact]
	public void WithoutATicketTheMatchIsRefused()
	{
		using (GameSession game = new GameSession())
		{
			Team team = MyTeam(game);
			team.tickets.iCount = 0;
			team.tickets.iLastUpdate = game.Server.Clock();
			game.SignIn();
			string strError = game.Run(TOUR + "tap " + STAGE + "4\nwait 2\ntap SRoot/SGlobalTour/STour/TourPopup/_btnStart\nwait 4\nshow SRoot/NotifyError\n");
			Assert.Contains(StringData.dicPopupMsg[400005].GetDesc(), strError);
			Assert.DoesNotContain(game.Server.State.league.listSchedule, x => x.iGamesType == (int)Defines.E_GAMESTYPE.WORLDTOUR);
		}
	}

	// Once a tour or challenge match has its result, a win counts: it pays the stage's fund, DP and item, the next tour stage
	// opens (the won one rests for the day), and the nation's progress moves on.
	[Fact]
	public void WonMatchesMoveTheTourAndTheChallengeOn()
	{
		using (GameSession game = new GameSession())
		{
			Team team = MyTeam(game);
			game.SignIn();
			game.Run(TOUR + "tap " + STAGE + "4\nwait 2\ntap SRoot/SGlobalTour/STour/TourPopup/_btnStart\nwait 6\n");
			Match m = game.Server.State.league.listSchedule.Find(x => x.iGamesType == (int)Defines.E_GAMESTYPE.WORLDTOUR);
			m.iResult = (int)Defines.E_RESULT.RESULT;
			m.iAwayGoals = 2;
			Assert.Contains("dfontWorldevel \"LV. 5\"\n  dfontNextWorldClub \"Delta Kings\"", game.Run(HOME + WORLD + "show SRoot/SGlobalTour/btnWorldTour\n"));
			Assert.Contains(3, team.listWorldTourCleared);
			Assert.Equal(new[] { 3 }, team.listWorldTourDaily);
			Assert.Equal(new[] { 48600, 420, 7 }, new[] { team.iFP, team.iDP, team.tickets.iCount });

			game.Run(HOME + VIETNAM + "tap " + NATION + "Map/btn/Stage1\nwait 2\ntap " + NATION + "TourPopup/_btnStart\nwait 6\n");
			m = game.Server.State.league.listSchedule.Find(x => x.iGamesType == (int)Defines.E_GAMESTYPE.WORLDCHALLENGE);
			m.iResult = (int)Defines.E_RESULT.RESULT;
			m.iAwayGoals = 1;
			Assert.Contains("dfontProcess \"66% complete\"", game.Run(HOME + ASIA + "show SRoot/SGlobalTour/SChallenge/Asia/Vietnam\n"));
			Assert.Equal(new[] { 0, 1 }, team.listChallengeCleared);
			Assert.Equal(new[] { 58800, 620 }, new[] { team.iFP, team.iDP });
			Assert.Empty(team.listTourMatch);
		}
	}

	// A won stage's pay comes with the match's reward (asked from the schedule once the server's match is over): the reward
	// lists the stage's item and its totals count the stage's fund and DP.
	[Fact]
	public void AWonStagesPayComesWithTheMatchReward()
	{
		using (GameSession game = new GameSession())
		{
			Team team = MyTeam(game);
			game.SignIn();
			game.Run(TOUR + "tap " + STAGE + "4\nwait 2\ntap SRoot/SGlobalTour/STour/TourPopup/_btnStart\nwait 6\n");
			Match m = game.Server.State.league.listSchedule.Find(x => x.iGamesType == (int)Defines.E_GAMESTYPE.WORLDTOUR);
			int iKickOff = m.iTime, iFP = team.iFP, iDP = team.iDP;
			game.Server.Clock = () => iKickOff;
			for (int i = 0; i < 20 && m.iResult != (int)Defines.E_RESULT.PLAY; ++i) game.Run("wait 0.5\n");
			GameServer.MatchPlay mp = game.Server.MatchPlays.Find(x => x.match == m);
			mp.aiGoals[1] = mp.aiGoals[0] + 1;
			game.Server.Clock = () => iKickOff + 3600;
			for (int i = 0; i < 20 && !mp.bEnded; ++i) game.Run("wait 0.5\n");
			string strReward = game.Run("wait 2\ntap SRoot/SSchedule/_listView/Scroll/SL0/_btnResult\nwait 6\n"
				+ "show SRoot/SSchedule/ScheduleResult/ScheduleResultBonus/Item\nshow SRoot/SMainMenu/_scrStatusBar\n");
			Assert.Contains("Item0\n    ItemIcon\n      Emblem\n      Uniform1\n      Uniform2\n      dfontItemName \"Ticket pack\"", strReward);
			Assert.Contains("_dfontFP \"" + (iFP + 1000 + 100).ToString("n0") + "\"\n  _dfontDP \"" + (iDP + 30 + 100) + "\"", strReward);
		}
	}
}
