using Xunit;

public class HomeTests
{
	[Fact]
	public void WebSignInReachesHomeWithTheServersTeam()
	{
		using (GameSession game = new GameSession())
		{
			string strHome = game.SignIn();
			Defines.STTeamInfo team = SharedData.stTeamInfo;
			Assert.NotNull(team);
			Assert.Contains("\"" + team.strTeamName + "\"", strHome);
			Assert.Contains("_dfontFP \"48,500\"", strHome);
			Assert.Contains("_dfontTicket", strHome);
			Assert.Equal(game.Server.State.FindAccount("local1").team.strName, team.strTeamName);
		}
	}
}
