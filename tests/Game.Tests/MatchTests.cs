using System;
using System.Linq;
using GameServerStub;
using Xunit;

public class MatchTests
{
	const string SCHEDULE = "tap SRoot/SMainMenu/Bottom/btnSchedule\nwait 3\n";
	const string NEXT_MATCH = "tap SRoot/SSchedule/_listView/Scroll/SL0/_btnResult\nwait 3\n";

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
			string strShow = game.Run("show SRoot/SMatch\n");
			Assert.Contains("_dfontScore \"" + strScore + "\"", strShow);
			Assert.Contains("Mom", strShow);
			Assert.Equal(mp.listGoal.Count, SMatch._stMatchResult._stLeagueMatch.listGoal.Count);

			int iKickOff = m.iTime;
			game.Server.Clock = () => iKickOff + 3600;
			WaitFor(game, () => m.iResult == (int)Defines.E_RESULT.RESULT, 10);
			Assert.Equal(mp.aiGoals[1], m.iAwayGoals);
			Assert.Equal(4, game.Server.State.league.listTable.Find(r => r.iTeamId == 1001).iGames);
		}
	}
}
