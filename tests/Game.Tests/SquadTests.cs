using System.Linq;
using GameServerStub;
using Xunit;

public class SquadTests
{
	const string SQUAD = "tap SRoot/SMainMenu/Bottom/btnSquad\nwait 3\n";
	const string SAVE = "tap SRoot/SSquad/_btnSave\nwait 1\ntap SRoot/SSquad/_btnSaveOK\nwait 1\n";

	static string Field(int i) { return "SRoot/SSquad/_scrSquadField/Player" + i; }

	// The striker (slot 9) swaps with the last substitute (slot 17) and the right back moves a line
	// up; the save reaches the server, and after home the squad shows what the server sends back.
	[Fact]
	public void SwapAndMoveAreSavedOnTheServerAndComeBack()
	{
		using (GameSession game = new GameSession())
		{
			game.SignIn();
			game.Run(SQUAD + "tap " + Field(9) + "/_button\ntap " + Field(17) + "/_button\n"
				+ "tap " + Field(4) + "/_button\ntap SRoot/SSquad/_scrSquadFieldMove/Move19\nwait 1\n" + SAVE);

			Team team = game.Server.State.FindAccount("local1").team;
			Assert.Equal(17, GameServer.SlotOf(team.listPlayer.Find(p => p.ui64Id == 100010), 0));
			Assert.Equal(9, GameServer.SlotOf(team.listPlayer.Find(p => p.ui64Id == 100018), 0));
			Assert.Equal(new[] { 3, 4 }, team.aFormation[0].aiField.Skip(4 * 2).Take(2));

			string strSquad = game.Run("tap SRoot/SMainMenu/Bottom/btnHome\nwait 3\n" + SQUAD + "show " + Field(9) + "\n");
			Assert.Contains("_dfontPlayerName \"Mbeki\"", strSquad);
			Assert.Contains("[squad_player_position_rwf]", strSquad);
			Assert.Equal(3, (int)SharedData.stTeamInfo.GetFmtFormation(Defines.E_LINEUP.FIRST).loc_normal[4].line);
			// Back on the item menu hands the key back to the squad, so the next back asks to save the change.
			Assert.Contains("_dfontTitle \"Save the changes", game.Run("tap " + Field(9) + "/_button\ntap " + Field(17) + "/_button\ntap SRoot/SSquad/_btnItem\nwait 2\n"
				+ "key back\nwait 2\nkey back\nwait 2\nshow SRoot/SSquad/_scrSquadPopupSave/_dfontTitle\n"));
		}
	}

	// From the bottom bar the squad screen shows the status bar's help button, and leaving it hides the button.
	[Fact]
	public void TheSquadScreenShowsTheHelpButtonUntilLeft()
	{
		using (GameSession game = new GameSession())
		{
			game.SignIn();
			Assert.Contains("_btnHelp", game.Run(SQUAD + "show SRoot/SMainMenu/_scrStatusBar\n"));
			Assert.DoesNotContain("_btnHelp", game.Run("tap SRoot/SMainMenu/Bottom/btnSchedule\nwait 3\nshow SRoot/SMainMenu/_scrStatusBar\n"));
		}
	}

	// A card that left the team elsewhere is still in the screen's line-up: the server refuses the
	// save (NotifyError, ResponseLineUpCheck), keeps its line-up, and the screen shows the stored one.
	[Fact]
	public void ALineUpWithAPlayerTheTeamNoLongerHasIsRefused()
	{
		using (GameSession game = new GameSession())
		{
			game.SignIn();
			game.Run(SQUAD);
			Team team = game.Server.State.FindAccount("local1").team;
			team.listPlayer.RemoveAll(p => p.ui64Id == 100012);
			string strShow = game.Run("tap " + Field(9) + "/_button\ntap " + Field(17) + "/_button\n" + SAVE
				+ "show SRoot/NotifyError\nshow SRoot/SSquad/_scrSquadPopupLineup\nshow " + Field(9) + "\n");

			Assert.Contains("[307]", strShow);
			Assert.Contains("_dfontTitle \"Lineup\"", strShow);
			Assert.Contains("_dfontPlayerName \"Castro\"", strShow);
			Assert.Equal(9, GameServer.SlotOf(team.listPlayer.Find(p => p.ui64Id == 100010), 0));
			Assert.Null(team.aFormation[0]);
		}
	}

	// On line-up 2 (never saved: default key players) the strategy menu sets the attack and defence plans, the next team colour, Castro as captain and the
	// first substitution (from minute 55); switching to line-up 1 asks to save first, and the save
	// sends formation, key players and substitutions. The next visit shows them again.
	[Fact]
	public void StrategyMenuChangesAreSavedOnTheServerAndComeBack()
	{
		using (GameSession game = new GameSession())
		{
			game.SignIn();
			const string MENU = "tap SRoot/SSquad/_btnStrategy\nwait 3\n";
			const string PAGE = "SRoot/SSquad/SquadStrategy/Menu/";
			const string SUB = "SRoot/SSquad/_scrSquadMenuSub/_scrSquadMenuSub1";
			string strSave = game.Run(SQUAD + "tap SRoot/SSquad/_scrSelectLineUp/btnLineUp2\nwait 2\nshow SRoot/SSquad/_scrSelectLineUp/btnLineUp2\n" + MENU
				+ "show SRoot/SSquad/SquadStrategy/Menu\ntap " + PAGE + "btnTeam\nwait 2\nshow SRoot/SSquad/_scrSquadMenuStrategy/_goAttack/btnAttack3\ntap SRoot/SSquad/_scrSquadMenuStrategy/_goAttack/btnAttack3\n"
				+ "tap SRoot/SSquad/_scrSquadMenuStrategy/_goDefence/btnDefence4\nwait 1\ntap SRoot/SSquad/SquadStrategy/_scrSquadTeamColor/_btnTeamColor\n"
				+ "tap " + PAGE + "btnDesignation\nwait 2\nshow SRoot/SSquad/_scrSquadDesignation/_goPlayer\n"
				+ "tap " + Field(9) + "/_button\ntap SRoot/SSquad/_scrSquadDesignation/_goPlayer/Designation0/_button\n"
				+ "tap " + PAGE + "btnSub\nwait 2\ntap " + SUB + "/_btnUse\ntap " + SUB + "/_goSquadMenuSubItem/Time3\nwait 1\n"
				+ "key back\nwait 2\nkey back\nwait 2\ntap SRoot/SSquad/_scrSelectLineUp/btnLineUp1\nwait 1\n"
				+ "show SRoot/SSquad/_scrSquadPopupSave\ntap SRoot/SSquad/_btnSaveOK\nwait 2\n");
			Assert.Contains("btnLineUp2\n  font \"Second lineup\"", strSave);
			Assert.Contains("btnDesignation\n    font \"Key players\"\n  btnSub\n    font \"Substitutes\"", strSave);
			Assert.Contains("btnAttack3\n  font \"Long balls\"", strSave);
			Assert.Contains("_dfontStrategyAttack \"Long balls\"", strSave);
			Assert.Contains("_dfontSub1 \"On\"", strSave);
			// Before any save the key players are ones the screen's rule allows: never the goalkeeper.
			Assert.Contains("Designation9", strSave);
			Assert.DoesNotContain("\"Moreau\"", strSave);

			Formation f = game.Server.State.FindAccount("local1").team.aFormation[1];
			int n = vsmMatchFormation.FmtFormation.MAX_NUM_OF_FIELD_PLAYERS;
			Assert.Equal(new[] { 3, 4 }, f.aiField.Skip(n * 5 + 5).Take(2));
			Assert.Equal(9, f.aiField[f.aiField.Length - 23]);
			Assert.Equal(new[] { 1, 3 }, f.aiAutoChange.Skip(1).Take(2));
			Assert.Equal(0, game.Server.State.FindAccount("local1").team.aiTeamColor[1]);
			Assert.Equal(Defines.E_LINEUP.FIRST, SSquad._this._eLineUp);

			string strShow = game.Run("tap SRoot/SMainMenu/Bottom/btnHome\nwait 3\n" + SQUAD + "tap SRoot/SSquad/_scrSelectLineUp/btnLineUp2\nwait 2\n"
				+ MENU + "show SRoot/SSquad/SquadStrategy/_scrSquadTeamColor\ntap " + PAGE + "btnDesignation\nwait 2\nshow SRoot/SSquad/_scrSquadDesignation/_goPlayer/Designation0\n"
				+ "tap " + PAGE + "btnSub\nwait 2\nshow " + SUB + "\n");
			Assert.Contains("_dfontPlayerName \"Castro\"", strShow);
			Assert.Contains("_dfontMent \"55,", strShow);
			Assert.Contains("_dfontTeamColor \"" + SquadTeamColor.GetTeamColorName(0) + "\"", strShow);
			Assert.Equal(3, SharedData.stTeamInfo.GetFmtFormation(Defines.E_LINEUP.SECOND).iAtkSimpleStrategyOption);
		}
	}

	// From home the trade market's entry page lists the three reserves of potential 6-8; with two
	// picked the trade button stays off (the code's own check), with the third the trade goes out
	// and the server takes the three and their price and gives a new player, shown as a giant card.
	[Fact]
	public void ThreeReservesAreTradedForANewPlayer()
	{
		using (GameSession game = new GameSession())
		{
			game.SignIn();
			const string T = "SRoot/STrade/InTrade/";
			const string R = T + "_listView/Scroll/TradeMenuSelectList1/_goSquadPlayer/";
			string strTwo = game.Run("tap SRoot/SGlobalHome/tradeManager/btnTrade\nwait 4\ntap SRoot/STrade/_stTradeList/btnTradeStart\nwait 3\n"
				+ "tap " + R + "Player0/_button\ntap " + R + "Player1/_button\nwait 1\ntap " + T + "_btnTrade\nwait 1\nshow " + T + "Popup\n");
			Assert.Contains("no object at " + T + "Popup", strTwo);
			// The trade refused (no FP) and its error closed: the slots are emptied and hidden.
			int iFP = game.Team.iFP;
			game.Team.iFP = 0;
			string strError = game.Run("tap " + R + "Player2/_button\nwait 1\ntap " + T + "_btnTrade\nwait 1\ntap " + T + "Popup/bg/btnOK\nwait 4\n"
				+ "tap SRoot/NotifyError/bg/btnClose\nwait 2\nshow " + T + "_goTrade\n");
			Assert.DoesNotContain("Slot0", strError);
			game.Team.iFP = iFP;
			game.Run("tap " + R + "Player0/_button\ntap " + R + "Player1/_button\n");

			string strTrade = game.Run("tap " + R + "Player2/_button\nwait 1\nshow " + T + "_dfontFP\ntap " + T + "_btnTrade\nwait 1\n"
				+ "tap " + T + "Popup/bg/btnOK\nwait 4\nshow " + T + "ShopUseItemPlayerCardGiant/CardGiant\n");
			Assert.Contains("_dfontFP \"27000\"", strTrade);
			Assert.Contains("dfontName \"Santos\"", strTrade);

			Team team = game.Server.State.FindAccount("local1").team;
			Assert.Equal(48500 - 27000, team.iFP);
			Assert.DoesNotContain(team.listPlayer, p => p.ui64Id == 100019 || p.ui64Id == 100020 || p.ui64Id == 100021);
			ulong ui64New = team.listPlayer.Single(p => p.strShort == "Santos").ui64Id;
			Assert.Contains(SharedData.stTeamInfo.listPlayer, p => p.ui64PlayerID == ui64New);
			Assert.DoesNotContain(SharedData.stTeamInfo.listPlayer, p => p.ui64PlayerID == 100019);
		}
	}
}
