using System.IO;
using GameServerStub;
using UnityEngine;
using Xunit;

// The club page (bottom 8606, home 2107), the settings (bottom 8607) and the help (bottom 8700), as the Player runs them.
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


	//---------------------------------------------------------------- the jobs

	// From the home's club button: the page, then the Lion emblem bought (3,000 FP; a first buy question is closed by the back
	// key) and worn; then the away uniform the same way.
	[Fact]
	public void TheClubPageBuysAndWearsAnEmblemAndAUniform()
	{
		const string E = C + "ChangeEmblems/";
		const string U = C + "ChangeUniforms/";
		using (GameSession game = new GameSession())
		{
			game.SignIn();
			string strShow = game.Run("tap SRoot/SGlobalHome/clubManager/btnClubInfo\nwait 3\nshow " + C + "_scrClubInfoAsset\nshow " + C + "_scrClubInfoInfo1/_dfontEmblemNameName\n"
				+ "tap " + C + "_scrClubInfoInfo1/_btnEmblem\nwait 2\ntap " + E + "_listView/Scroll/cice0/Emblem2/btnAction\nwait 1\nkey back\nwait 1\n"
				+ "tap " + E + "_listView/Scroll/cice0/Emblem2/btnAction\nwait 1\ntap " + E + "ShopPopupBuy/_goPopup/btnBuy\nwait 2\n"
				+ "tap " + E + "_listView/Scroll/cice0/Emblem2/btnAction\nwait 2\nshow " + E + "_listView/Scroll/cice0/Emblem1\nkey back\nwait 2\nshow " + C + "_scrClubInfoInfo1/_dfontEmblemNameName\n"
				+ "tap " + C + "_scrClubInfoInfo2/_btnUniform\nwait 2\ntap " + U + "_listView/Scroll/cice0/Uniform2/btnAction\nwait 1\ntap " + U + "ShopPopupBuy/_goPopup/btnBuy\nwait 2\n"
				+ "tap " + U + "_listView/Scroll/cice0/Uniform2/btnAction\nwait 2\nkey back\nwait 2\nshow " + C + "_scrClubInfoInfo2/_dfontUniformItemName\n");
			Assert.Contains("_dfontFP \"48,500\"", strShow);
			Assert.Contains("_dfontEmblemNameName \"Club emblem\"", strShow);
			Assert.Contains("dfontAction \"In use\"", strShow);
			Assert.Contains("dfontName \"Lion emblem\"", strShow);
			Assert.Contains("_dfontEmblemNameName \"Lion emblem\"", strShow);
			Assert.Contains("_dfontUniformItemName \"Away uniform\"", strShow);
			Team team = game.Team;
			Assert.Equal(5, team.iEmblem);
			Assert.Equal(3402, team.iUniform);
			Assert.Equal(48500 - 6000, team.iFP);
			Assert.Equal(5, SharedData.stTeamInfo.iEmblem);
			Assert.Equal(3402, SharedData.stTeamInfo.iUniform);
			// A worn kit missing from the inventory: an owned one can still be worn.
			team.iUniform = SharedData.stTeamInfo.iUniform = 3403;
			game.Run("tap " + C + "_scrClubInfoInfo2/_btnUniform\nwait 2\ntap " + U + "_listView/Scroll/cice0/Uniform1/btnAction\nwait 2\n");
			Assert.Equal(3401, team.iUniform);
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
			Team team = game.Team;
			Assert.Equal("Lions", team.strNameChange);
			Assert.Equal("Riverside FC", team.strName);
			Assert.DoesNotContain(team.listInven, i => i.iItemType == 35);
			Assert.DoesNotContain(SharedData.listInven, i => i.sItemType == 35);
		}
	}

	// The attack buff is used from the buff screen: the server's bonus is told, the list says it is empty, and back on the club page
	// the buff runs with its 7 days left.
	[Fact]
	public void ABuffIsUsedAndRuns()
	{
		const string B = C + "ChangeBuffs/";
		using (GameSession game = new GameSession())
		{
			game.SignIn();
			string strShow = game.Run(CLUB + "tap " + C + "_scrClubInfoInfo2/btnBuffFP\nwait 2\nshow " + B + "_goList\ntap " + B + "_goList/Buff0/btnUse\nwait 1\ntap " + B
				+ "Popup/bg/btnOK\nwait 0.5\nshow SRoot/Toast\nwait 0.5\nshow " + B + "_dfontNone\nkey back\nwait 2\nshow " + C + "_scrClubInfoInfo2/_dfontLeftDayFP\n");
			Assert.Contains("dfontName \"Attack buff\"", strShow);
			Assert.Contains("_dfontMessage \"Buff on +10\"", strShow);
			Assert.Contains("_dfontNone \"No items to use.\"", strShow);
			Assert.Contains("_dfontLeftDayFP \"7\"", strShow);
			Assert.Equal(0, game.Team.listInven.Find(i => i.iItemType == 32).iCount);
		}
	}

	// History lists the server's past seasons, newest first; records total them by competition with the titles won.
	[Fact]
	public void HistoryAndRecordsShowTheServersSeasons()
	{
		using (GameSession game = new GameSession())
		{
			game.SignIn();
			string strShow = game.Run(CLUB + "tap " + C + "_btnHistory\nwait 3\nshow " + C + "SResultInfo/_dfontTSeason\nshow " + C + "SResultInfo/_dfontBPTS\nshow " + C + "SResultInfo/_listView/Scroll/RI2\nkey back\nwait 2\n"
				+ "tap " + C + "_btnRecord\nwait 3\nshow " + C + "SRecordInfo\n");
			Assert.Contains("_dfontTSeason \"23-4 SEASON\"", strShow);
			Assert.Contains("dfontSeason \"23-3\"", strShow);
			Assert.Contains("dfontRank \"5\"", strShow);
			Assert.Contains("_dfontBPTS \"32\"", strShow);
			Assert.Contains("dfontPTS \"21\"", strShow);
			Assert.Contains("Rookie League  28G 16W 5D 7L  57%  51:31  53P", strShow);
			Assert.Contains("Free Cup  1st x0  2nd x1", strShow);
		}
	}

	//---------------------------------------------------------------- settings and help
	const string S = "SRoot/SSetting/";
	const string SETTINGS = "tap SRoot/SMainMenu/Bottom/btnSetting\nwait 3\n";

	// The four switches turn off and stay off when the screen opens again; logout goes back to the intro with no saved sign-in.
	// Push registers at sign-in and when switched on again: the server keeps the registration id.
	[Fact]
	public void SettingsSwitchesAreKeptAndLogoutClearsTheSignIn()
	{
		using (GameSession game = new GameSession())
		{
			Account account = game.Server.State.FindAccount("local1");
			game.SignIn();
			Assert.StartsWith("push", account.strPushToken);
			game.Run(SETTINGS + "tap " + S + "Options/btnPush\nwait 1\n");
			account.strPushToken = string.Empty;
			game.Run("tap " + S + "Options/btnPush\nwait 1\n");
			Assert.Equal(T3PushMessage.GetID(), account.strPushToken);
			string strShow = game.Run("tap " + S + "Options/btnBGM\ntap " + S + "Options/btnPush\ntap " + S + "Options/btnFX\ntap " + S + "Options/btnChat\n"
				+ "tap SRoot/SMainMenu/Bottom/btnHome\nwait 3\n" + SETTINGS + "show " + S + "Options\ntap " + S + "Options/btnLogout\nwait 5\nshow SIntroDefault\n");
			Assert.DoesNotContain("font \"ON\"", strShow);
			Assert.Contains("btnChat\n    font \"OFF\"", strShow.Replace("\r", ""));
			Assert.Contains("btnLogin", strShow);
			foreach (string strKey in new[] { "BGM", "PUSH", "FX", "CHAT" })
				Assert.Equal(0, PlayerPrefs.GetInt(strKey, 1));
			Assert.False(SoundSystem.EnableBGM);
			Assert.Equal(string.Empty, PlayerPrefs.GetString("ID"));
			Assert.Equal(string.Empty, PlayerPrefs.GetString("TOKEN"));
		}
	}

	// Cancel closes the language popup; then Korean is chosen: the game goes back to the intro and reads the Korean tables where there are any (one is put here),
	// the English ones elsewhere; the choice stays after a restart.
	[Fact]
	public void ALanguageSwitchesTheTextTables()
	{
		string strDir = Path.Combine(System.AppContext.BaseDirectory, "Resources", "Strings", "Korean");
		Directory.CreateDirectory(strDir);
		string strEnglish = File.ReadAllText(Path.Combine(System.AppContext.BaseDirectory, "Resources", "Strings", "GameText.txt"));
		File.WriteAllText(Path.Combine(strDir, "GameText.txt"), strEnglish.Replace("\n603\tLanguage", "\n603\tEonEo"));
		try
		{
			using (GameSession game = new GameSession())
			{
				const string L = S + "LanguagePopup/";
				game.SignIn();
				string strShow = game.Run(SETTINGS + "tap " + S + "_buttonLanguage\nwait 2\ntap " + L + "_buttonCancel\nwait 1\nshow " + S + "LanguagePopup\n"
					+ "show " + S + "_buttonLanguage\ntap " + S + "_buttonLanguage\nwait 2\ntap " + L + "_listView/Scroll/pi0/RightBtn\nwait 0.5\n"
					+ "show " + L + "_listView/Scroll/pi0\ntap " + L + "_buttonOK\nwait 5\nshow SIntroDefault\ntap SIntroDefault/btnLogin\nwait 5\n" + SETTINGS + "show " + S + "_buttonLanguage\n"
					+ "show " + S + "_buttonNotice\n");
				Assert.Contains("no object at " + S + "LanguagePopup", strShow);
				Assert.Contains("font \"Language\"", strShow);
				Assert.Contains("_font \"Korean\"\n    _goSelect", strShow.Replace("\r", ""));
				Assert.Contains("btnLogin", strShow);
				Assert.Contains("font \"EonEo\"", strShow);
				Assert.Contains("font \"Notice\"", strShow);
				Assert.Equal(Defines.LanguageType.KOR, SharedData.GetCurrLanguage());
				game.Restart();
				Assert.Equal(Defines.LanguageType.KOR, SharedData.GetCurrLanguage());
				Assert.Equal("EonEo", StringData.GetStringFromGameText(603));
			}
		}
		finally
		{
			Directory.Delete(strDir, true);
		}
	}

	// The notice opens the portal's forum page; a guest's transfer page hands its data to a portal account, and the game signs out
	// with the guest's sign-in cleared.
	[Fact]
	public void ForumAndGuestTransferGoThroughThePortal()
	{
		using (GameSession game = new GameSession())
		{
			game.Run("wait 3\ntap SIntroDefault/btnGuest\nwait 1\ntap SIntroDefault/Popup/bg/btnOK\nwait 5\n");
			game.Server.State.FindAccount(PlayerPrefs.GetString("ID_GUEST")).team = game.Team;
			game.Restart();
			string strShow = game.Run("wait 3\ntap SIntroDefault/btnNormal\nwait 5\n" + SETTINGS + "tap " + S + "_buttonNotice\nwait 1\n");
			Assert.Equal("FORUM", SpotGamer.WebView.instance._strPage);
			strShow += game.Run("show " + S + "_buttonTransfer\ntap " + S + "_buttonTransfer\nwait 5\nshow SIntroDefault\n");
			Assert.Contains("font \"Link guest account\"", strShow);
			Assert.Contains("btnGuest", strShow);
			Assert.Equal("DATATRANSFER", SpotGamer.WebView.instance._strPage);
			Assert.Equal(string.Empty, PlayerPrefs.GetString("ID_GUEST"));
			Assert.Equal(string.Empty, PlayerPrefs.GetString("TOKEN_GUEST"));
		}
	}

	// The status bar's help opens the page of the screen it is on: the regular league's, the cup's, the cards' and the squad's; next
	// shows the second page, back the first, the back key closes it.
	[Fact]
	public void HelpPagesOpenAndPageThrough()
	{
		const string HELP = "tap SRoot/SMainMenu/_scrStatusBar/_btnHelp\nwait 3\n";
		const string L = "SRoot/SGlobalLeague/";
		const string H = "SRoot/HelpSquad01/";
		using (GameSession game = new GameSession())
		{
			game.SignIn();
			string strLeague = game.Run("tap SRoot/SMainMenu/Bottom/btnLeague\nwait 2\ntap " + L + "Popup/bg/btnClose\nwait 1\ntap " + L + "ListButtonManager/List0\nwait 2\n" + HELP
				+ "show SRoot/HelpReagular\nkey back\nwait 2\nkey back\nwait 2\ntap " + L + "ListButtonManager/List1\nwait 3\n" + HELP + "show SRoot/HelpSystemCup\nkey back\nwait 2\n");
			string strCard = game.Run("tap SRoot/SMainMenu/Bottom/btnCard\nwait 3\n" + HELP + "tap SRoot/HelpPlayer01/_btn2\nwait 1\nshow SRoot/HelpPlayer01\nkey back\nwait 2\n");
			string strFirst = game.Run("tap SRoot/SMainMenu/Bottom/btnSquad\nwait 3\n" + HELP + "show SRoot/HelpSquad01\n");
			string strNext = game.Run("tap " + H + "_btn2\nwait 1\nshow SRoot/HelpSquad01\n");
			string strBack = game.Run("tap " + H + "_btn1\nwait 1\nshow SRoot/HelpSquad01\nkey back\nwait 2\nshow SRoot/HelpSquad01\n");
			Assert.Contains("font \"Check the schedule for your next match.\"", strLeague);
			Assert.Contains("font \"Prize funds and DP are paid by final place.\"", strLeague);
			Assert.Contains("font \"Release players you do not need.\"", strCard);
			Assert.Contains("font \"Set your starting eleven.\"", strFirst);
			Assert.Contains("font \"Choose your tactics before a match.\"", strNext);
			Assert.DoesNotContain("_goTweenObjects", strNext);
			Assert.Contains("font \"Set your starting eleven.\"", strBack);
			Assert.DoesNotContain("HelpSquad02(Clone)", strBack);
			Assert.Contains("no object at SRoot/HelpSquad01", strBack);
		}
	}
}
