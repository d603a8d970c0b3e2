using GameServerStub;
using Xunit;

public class SocialTests
{
	const string F = "SRoot/SGlobalHome/HomeFriends/";
	const string FRIENDS = "tap SRoot/SGlobalHome/etcManager/btnFriends\nwait 3\n";
	const string SEARCH = FRIENDS + "tap " + F + "btnSearch\nwait 1\n";
	const string M = "SRoot/SGlobalHome/HomeMessages/";
	const string LETTERS = "tap SRoot/SGlobalHome/etcManager/btnLetter\nwait 3\n";
	const string A = "SRoot/SGlobalHome/HomeAchievements/";
	const string C = "SRoot/Chatting/";

	static string Cell(int i) { return F + "_listView/Scroll/homefriend" + i + "/Fcmm/"; }

	//-------------------------------------------------------------------
	// Friends
	//-------------------------------------------------------------------
	// Old Mill Town (1004) has asked to be friends: accepted on the Received tab, then challenged to a friendly match.
	[Fact]
	public void FriendsAcceptARequestAndAskAFriendlyMatch()
	{
		using (GameSession game = new GameSession())
		{
			game.SignIn();
			string strShow = game.Run(FRIENDS + "show " + F + "_grpCheck/tab1\ntap " + F + "_grpCheck/tab2\nwait 1\nshow " + Cell(0) + "_dfontTeamName\ntap "
				+ Cell(0) + "_btnAction\nwait 1\ntap " + F + "_grpCheck/tab1\nwait 1\nshow " + F + "_grpCheck/tab1\ntap " + Cell(0) + "_btnAction\nwait 1\nshow SRoot/Toast\n");
			Assert.Contains("Friends\\n<c:ffff00ff>2</c>/3", strShow);
			Assert.Contains("\"Old Mill Town\"", strShow);
			Assert.Contains("Friends\\n<c:ffff00ff>3</c>/3", strShow);
			Assert.Contains("\"A friendly match request was sent.\"", strShow);
			Team team = game.Team;
			Assert.Contains(1004, team.listFriend);
			Assert.Empty(team.listFriendAsking);
			Match m = game.Server.State.league.listSchedule.Find(s => s.iGamesType == (int)Defines.E_GAMESTYPE.USERFRIENDLY);
			Assert.Equal(team.iTeamId, m.iHome);
			Assert.Contains(SharedData.listSchedule, s => s.eGameType == Defines.E_GAMESTYPE.USERFRIENDLY && s.iScheduleID == m.iScheduleId);
			Assert.Contains("fontBody \"Record      Win      Draw      Loss\\n\\nTotal      00      00      00", game.Run("tap " + Cell(0) + "_btnRecord\nwait 1\nshow " + F + "PopupFriendRecord\n"));
		}
	}

	// The search box keeps 10 letters and the server matches the start of a name; an empty field is sent as it is and finds nothing.
	[Fact]
	public void SearchFindsAClubToAskAndAnEmptyFieldFindsNothing()
	{
		using (GameSession game = new GameSession())
		{
			game.SignIn();
			string P = F + "PopupFSearch/bg/";
			string strShow = game.Run(SEARCH + "tap " + P + "btnOK\nwait 1\nshow " + P + "fontBody\ntap " + P + "btnOK\nwait 1\ntap " + F + "btnSearch\nwait 1\ntap "
				+ P + "box\ntext Granite City FC\nwait 0.5\ntap " + P + "btnOK\nwait 1\nshow " + P + "fontTeamName\ntap " + P + "btnOK\nwait 1\ntap "
				+ F + "_grpCheck/tab3\nwait 1\nshow " + Cell(0) + "_dfontTeamName\n");
			Assert.Contains("fontBody \"No club was found.\"", strShow);
			Assert.Contains("fontTeamName \"Granite City\"", strShow);
			Assert.Contains("_dfontTeamName \"Granite City\"", strShow);
			Assert.Equal(new System.Collections.Generic.List<int> { 1006 }, game.Team.listFriendAsked);
		}
	}

	[Fact]
	public void DeletingAFriendEndsTheTieAndAFullListRefusesARequest()
	{
		using (GameSession game = new GameSession())
		{
			game.Team.iSocialTeamCount = 1;
			game.SignIn();
			string strShow = game.Run(FRIENDS + "tap " + Cell(0) + "_btnDelete\nwait 1\ntap " + F + "PopupFriendDelete/bg/btnOK\nwait 1\ntap "
				+ F + "_grpCheck/tab2\nwait 1\ntap " + Cell(0) + "_btnAction\nwait 1\nshow SRoot/NotifyError\n");
			Team team = game.Team;
			Assert.Single(team.listFriend);
			Assert.Contains("[309]", strShow);
			Assert.Contains(1004, team.listFriendAsking);
		}
	}

	//-------------------------------------------------------------------
	// Letter box
	//-------------------------------------------------------------------
	// The DP gift first, then the rest: the welcome letter's FP and its item, five tickets; the pack letter (left by "get all")
	// on its own, its player card.
	[Fact]
	public void TakingLettersMovesTheirRewardsIntoTheTeam()
	{
		using (GameSession game = new GameSession())
		{
			game.Team.listMail.Add(new Mail { iIndex = 3, iType = 1, strMessage = "PACK_10_A player pack", iItemId = 1004, iItemType = 11, iExpireDate = 2592000 });
			int iPlayers = game.Team.listPlayer.Count;
			game.SignIn();
			string strShow = game.Run(LETTERS + "show " + M + "_listView\ntap " + M + "_listView/Scroll/homemessage1/btnAction\nwait 2\nshow SRoot/SGlobalHome/titleBarManager\ntap "
				+ M + "btnGetAll\nwait 2\ntap " + M + "_listView/Scroll/homemessage0/btnAction\nwait 2\nshow " + M + "_dfontNotification\nshow SRoot/SGlobalHome\n");
			Assert.Contains("dfont1 \"A gift from Harbor Athletic\"", strShow);
			Assert.Contains("_dfontDP \"370\"", strShow);
			Assert.Contains("\"No messages.\"", strShow);
			Assert.Contains("_dfontFP \"49,500\"", strShow);
			Assert.Contains("_dfontTicket \"8\"", strShow);
			Assert.DoesNotContain("NewLETTER", strShow);
			Team team = game.Team;
			Assert.Empty(team.listMail);
			Assert.Equal(49500, team.iFP);
			Assert.Equal(370, team.iDP);
			Assert.Equal(iPlayers + 1, team.listPlayer.Count);
			Assert.Equal(iPlayers + 1, SharedData.stTeamInfo.listPlayer.Count);
			Assert.Contains("_dfontBuyCountCardSlot \"22/30\"", strShow);
		}
	}

	[Fact]
	public void ALetterNoLongerThereIsRefused()
	{
		using (GameSession game = new GameSession())
		{
			game.SignIn();
			game.Run(LETTERS);
			game.Team.listMail.RemoveAll(m => m.iIndex == 2);
			string strShow = game.Run("tap " + M + "_listView/Scroll/homemessage1/btnAction\nwait 2\nshow SRoot\n");
			Assert.Contains("[" + GameServer.ERROR_ALREADY_REWARDED + "]", strShow);
			Assert.Equal(320, SharedData.stTeamInfo.iDPoint);
		}
	}

	//-------------------------------------------------------------------
	// Achievements
	//-------------------------------------------------------------------
	// "First win" (index 0) is done: its 500 FP are paid once; "Goal getter" (index 1) done later is told by the server.
	[Fact]
	public void AnAchievementsRewardIsPaidAndANewOneIsTold()
	{
		using (GameSession game = new GameSession())
		{
			game.SignIn();
			string strShow = game.Run("tap SRoot/SGlobalHome/etcManager/btnAchievements\nwait 3\nshow " + A + "_dfontTopPer\ntap " + A + "_btnAction\nwait 2\nshow "
				+ A + "_scrRewardPopup\nshow SRoot/SGlobalHome/titleBarManager\n");
			Assert.Contains("\"1 of 2 (50%)\"", strShow);
			Assert.Contains("_dfontTitle \"First win\"", strShow);
			Assert.Contains("_dfontFP \"49,000\"", strShow);
			Team team = game.Team;
			Assert.Equal(49000, team.iFP);
			Assert.Contains(0, team.listAchievementReward);
			game.Server.CompleteAchievement(team, 1);
			game.Run("wait 1\n");
			Assert.True(SharedData.abitAchievement[1]);
		}
	}

	//-------------------------------------------------------------------
	// Chat and news ticker
	//-------------------------------------------------------------------
	// The chat enters channel 1 with home: the board's notice and the ticker (its text alone, in the chat too) arrive, a message
	// comes back from the server, and a paid notice is charged and posted on the board.
	[Fact]
	public void ChatRelaysAMessageAndShowsTheBoardAndTicker()
	{
		using (GameSession game = new GameSession())
		{
			game.SignIn();
			string strShow = game.Run("show SRoot/SGlobalHome/_noticeSysTembar\ntap " + C + "btnChat\nwait 1\ntap " + C + "ChatBox/btnEdit\ntext Hello everyone\nwait 1\nshow " + C + "ChatBox\n");
			Assert.Contains("_font1 \"The spring cup starts this week!\"", strShow);
			Assert.Contains("\"1 channel\"", strShow);
			Assert.Contains("GM : </c><c:00ff9cff>Welcome to the club chat.", strShow);
			Assert.Contains("Riverside FC : </c><c:bbbcbeff>Hello everyone", strShow);
			Assert.Contains("fontMsg \"The spring cup starts this week!\"", strShow);
			game.Server.PostBoardMsg("GM", "Maintenance at noon.");
			Assert.Contains("Maintenance at noon.", game.Run("wait 1\nshow " + C + "ChatBox\n"));

			// The paid notice (the megaphone): a golden ball, and the text on the board.
			strShow = game.Run("tap " + C + "ChatBox/MsgType/btnNormal\ntap " + C + "ChatBox/btnEdit\ntext Big news\nwait 1\nshow " + C + "ChatBox\n");
			Assert.Contains("Riverside FC : </c><c:00ff9cff>Big news", strShow);
			Assert.Equal(24, game.Team.iGP);
			Assert.Equal(24, SharedData.stTeamInfo.iGPoint);
		}
	}

	// A channel number is typed: one beyond the channels only shows the range; a known one is entered and kept.
	[Fact]
	public void ChangingTheChannelEntersAKnownOneOnly()
	{
		using (GameSession game = new GameSession())
		{
			game.SignIn();
			string strShow = game.Run("tap " + C + "btnChat\nwait 1\ntap " + C + "ChatBox/_btnChannel\ntext 9\nwait 0.5\nshow SRoot/Toast\ntap "
				+ C + "ChatBox/_btnChannel\ntext 2\nwait 1\nshow " + C + "ChatBox\n");
			Assert.Contains("\"Enter a channel from 1 to 50.\"", strShow);
			Assert.Contains("_fontChannel \"2 channel\"", strShow);
			Assert.Contains("fontMsg \"2 is your channel now.\"", strShow);
			Assert.Equal(2, UnityEngine.PlayerPrefs.GetInt("CHATTING_CHANNEL", 0));
		}
	}
}
