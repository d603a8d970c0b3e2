using GameServerStub;
using Xunit;

public class ClubTests
{
	const string C = "SRoot/SClubInfo/";
	const string CLUB = "tap SRoot/SMainMenu/Bottom/btnClubInfo\nwait 3\n";
	const string P = C + "ChangeTeamNamePopup/";
	// The team name button, OK on the ticket question, the name typed, OK.
	static string Rename(string strName)
	{
		return "tap " + C + "_scrClubInfoInfo1/_btnTeamName\nwait 1\ntap " + P + "_btnOK\nwait 1\ntext " + strName + "\ntap " + P + "_btnOK\nwait 2\n";
	}

	static Team TeamOf(GameSession game) { return game.Server.State.FindAccount("local1").team; }

	//---------------------------------------------------------------- the jobs

	// From the home's club button: the page, then the Lion emblem bought (3,000 FP) and worn; then the away uniform the same way.
	[Fact]
	public void TheClubPageBuysAndWearsAnEmblemAndAUniform()
	{
		const string E = C + "ChangeEmblems/";
		const string U = C + "ChangeUniforms/";
		using (GameSession game = new GameSession())
		{
			game.SignIn();
			string strShow = game.Run("tap SRoot/SGlobalHome/clubManager/btnClubInfo\nwait 3\nshow " + C + "_scrClubInfoAsset\nshow " + C + "_scrClubInfoInfo1/_dfontEmblemNameName\n"
				+ "tap " + C + "_scrClubInfoInfo1/_btnEmblem\nwait 2\ntap " + E + "_listView/Scroll/cice0/Emblem2/btnAction\nwait 1\ntap " + E + "ShopPopupBuy/_goPopup/btnBuy\nwait 2\n"
				+ "tap " + E + "_listView/Scroll/cice0/Emblem2/btnAction\nwait 2\nshow " + E + "_listView/Scroll/cice0/Emblem1\nkey back\nwait 2\nshow " + C + "_scrClubInfoInfo1/_dfontEmblemNameName\n"
				+ "tap " + C + "_scrClubInfoInfo2/_btnUniform\nwait 2\ntap " + U + "_listView/Scroll/cice0/Uniform2/btnAction\nwait 1\ntap " + U + "ShopPopupBuy/_goPopup/btnBuy\nwait 2\n"
				+ "tap " + U + "_listView/Scroll/cice0/Uniform2/btnAction\nwait 2\nkey back\nwait 2\nshow " + C + "_scrClubInfoInfo2/_dfontUniformItemName\n");
			Assert.Contains("_dfontFP \"48,500\"", strShow);
			Assert.Contains("_dfontEmblemNameName \"Club emblem\"", strShow);
			Assert.Contains("dfontAction \"In use\"", strShow);
			Assert.Contains("dfontName \"Lion emblem\"", strShow);
			Assert.Contains("_dfontEmblemNameName \"Lion emblem\"", strShow);
			Assert.Contains("_dfontUniformItemName \"Away uniform\"", strShow);
			Team team = TeamOf(game);
			Assert.Equal(5, team.iEmblem);
			Assert.Equal(3402, team.iUniform);
			Assert.Equal(48500 - 6000, team.iFP);
			Assert.Equal(5, SharedData.stTeamInfo.iEmblem);
			Assert.Equal(3402, SharedData.stTeamInfo.iUniform);
		}
	}

	// The name waits as the team's next name and the ticket is used up; a name another club has is refused and keeps the ticket.
	[Fact]
	public void RenamingUsesTheTicketAndATakenNameIsRefused()
	{
		using (GameSession game = new GameSession())
		{
			game.Server.State.league.listTable[1].strName = "Harbor AC";
			game.SignIn();
			string strShow = game.Run(CLUB + Rename("Harbor AC") + "show SRoot/ResponseChangeTeamNameError\ntap SRoot/ResponseChangeTeamNameError/bg/btnOK\nwait 1\n"
				+ Rename("Lions") + "show " + C + "_scrClubInfoInfo1\nshow " + P + "_dfontDescription\n");
			Assert.Contains("fontHead \"Team name [312]\"", strShow);
			Assert.Contains("_dfontChange \"New name : <c:ff0000ff>Lions</c>\"", strShow);
			Assert.Contains("_dfontTeamNameName \"Team name change ticket <c:ff0000ff>x0</c>\"", strShow);
			Assert.Contains("_dfontDescription \"Your new team name is set.", strShow);
			Team team = TeamOf(game);
			Assert.Equal("Lions", team.strNameChange);
			Assert.Equal("Riverside FC", team.strName);
			Assert.DoesNotContain(team.listInven, i => i.iItemType == 35);
			Assert.DoesNotContain(SharedData.listInven, i => i.sItemType == 35);
		}
	}

	// The attack buff is used from the buff screen: the server's bonus is told and the item is gone.
	[Fact]
	public void ABuffIsUsedUp()
	{
		const string B = C + "ChangeBuffs/";
		using (GameSession game = new GameSession())
		{
			game.SignIn();
			string strShow = game.Run(CLUB + "tap " + C + "_scrClubInfoInfo2/btnBuffFP\nwait 2\nshow " + B + "_goList\ntap " + B + "_goList/Buff0/btnUse\nwait 1\ntap " + B
				+ "Popup/bg/btnOK\nwait 0.5\nshow SRoot/Toast\n");
			Assert.Contains("dfontName \"Attack buff\"", strShow);
			Assert.Contains("_dfontMessage \"Buff on +10\"", strShow);
			Assert.DoesNotContain(TeamOf(game).listInven, i => i.iItemType == 32);
			Assert.DoesNotContain(SharedData.listInven, i => i.sItemType == 32);
		}
	}

	// History lists the server's past seasons, newest first; records total them by competition with the titles won.
	[Fact]
	public void HistoryAndRecordsShowTheServersSeasons()
	{
		using (GameSession game = new GameSession())
		{
			game.SignIn();
			string strShow = game.Run(CLUB + "tap " + C + "_btnHistory\nwait 3\nshow " + C + "SResultInfo/_dfontTSeason\nshow " + C + "SResultInfo/_listView/Scroll/RI2\nkey back\nwait 2\n"
				+ "tap " + C + "_btnRecord\nwait 3\nshow " + C + "SRecordInfo\n");
			Assert.Contains("_dfontTSeason \"23-4 SEASON\"", strShow);
			Assert.Contains("dfontSeason \"23-3\"", strShow);
			Assert.Contains("dfontRank \"5\"", strShow);
			Assert.Contains("Rookie League  28G 16W 5D 7L  57%  51:31  53P", strShow);
			Assert.Contains("Free Cup  1st x0  2nd x1", strShow);
		}
	}
}
