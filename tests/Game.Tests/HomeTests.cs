using System;
using GameServerStub;
using UnityEngine;
using Xunit;

public class HomeTests
{
	// Home: the assets (SP on the main menu's bar), league rank, next match and the marks; the bottom menu and a home button move to their screens.
	[Fact]
	public void HomeShowsTheClubAndItsMenusMoveToTheirScreens()
	{
		using (GameSession game = new GameSession())
		{
			string strHome = game.SignIn();
			Assert.Contains("_dfontClubName \"" + game.Team.strName + "\"", strHome);
			Assert.Contains("_dfontGP \"25\"", strHome);
			Assert.Contains("_dfontDP \"320\"", strHome);
			Assert.Contains("_dfontRank \"2\"", strHome);
			Assert.Contains("_dfontTeamName \"Harbor Athletic\"", strHome);
			Assert.Contains("_sprEventTag [tag_new]", strHome);
			Assert.Contains("NewLETTER", strHome);
			Assert.DoesNotContain("NewSHOP", strHome);
			Assert.Contains("_dfontSP \"40\"", game.Run("show SRoot/SMainMenu/_scrStatusBar\n"));

			game.Run("tap SMainMenu/Bottom/btnCard\nwait 3\n");
			Assert.NotNull(Loop.FindExisting("SRoot/SCard"));
			game.Run("tap SMainMenu/Bottom/btnHome\nwait 3\ntap SGlobalHome/leagueManager/btnLeague\nwait 3\n");
			Assert.NotNull(Loop.FindExisting("SRoot/SGlobalLeague"));
		}
	}

	// Tickets: back in the game, home asks for its tickets; the server has refilled one on its clock and the next refill counts from its time.
	[Fact]
	public void TicketsRefillOnTheServersClock()
	{
		using (GameSession game = new GameSession())
		{
			game.SignIn();
			Assert.Equal(3, SharedData.iTicket);
			int iNow = game.Server.Clock();
			game.Server.Clock = () => iNow + 600;
			GameObject.Find("SRoot/SGlobalHome").SendMessage("OnApplicationPause", false);
			string strBar = game.Run("wait 1\nshow SRoot/SGlobalHome/titleBarManager\n");
			Assert.Contains("_dfontTicket \"4\"", strBar);
			Assert.Equal(4, game.Server.State.FindAccount("local1").team.tickets.iCount);
			Assert.InRange(SharedData.iTicketUpdateTimeSec - SharedData.iServerTimeSec, 1, 600);
		}
	}

	// Tutorial: a club that has not done it is offered it; starting it shows its pages and asks for its reward, a letter; the server announces it done.
	[Fact]
	public void TutorialStartShowsItsPagesAndRewardsByLetter()
	{
		using (GameSession game = new GameSession())
		{
			Team team = game.Server.State.FindAccount("local1").team;
			team.listTutorial.Clear();
			int iMails = team.listMail.Count;
			string strHome = game.SignIn();
			Assert.Contains(StringData.dicTutorial[200010].GetDesc(), strHome);

			game.Run("tap SGlobalHome/Popup/bg/btnClose\nwait 2\n");
			Assert.NotNull(Loop.FindExisting("SRoot/SGlobalHome/NewTutorial"));
			game.Run("tap SGlobalHome/NewTutorial\nwait 2\ntap SGlobalHome/NewTutorial\nwait 2\n");
			Assert.Null(Loop.FindExisting("SRoot/SGlobalHome/NewTutorial"));
			Assert.Contains(0, team.listTutorialReward);
			Assert.Equal(iMails + 1, team.listMail.Count);
			Assert.True(SharedData.abitTutorial[0]);
			Assert.Contains("dfont1 \"Tutorial reward\"", game.Run("tap SGlobalHome/etcManager/btnLetter\nwait 3\nshow SRoot/SGlobalHome/HomeMessages/_listView\n"));
			// Home, pressed over the mailbox, closes it.
			game.Run("tap SMainMenu/Bottom/btnHome\nwait 3\n");
			Assert.Null(Loop.FindExisting("SRoot/SGlobalHome/HomeMessages"));
		}
	}

	// Missions: the day's quests; reserving one, and taking a finished one's reward, which raises the funds.
	[Fact]
	public void MissionsReserveAQuestAndTakeARewardForFunds()
	{
		using (GameSession game = new GameSession())
		{
			Team team = game.Server.State.FindAccount("local1").team;
			game.SignIn();
			string strList = game.Run("tap SGlobalHome/etcManager/btnMissions\nwait 2\nshow SRoot/SGlobalHome/HomeMissions\n");
			Assert.Contains("_dfontTopPer \"1 of 2 (50%)\"", strList);

			string strHome = game.Run("tap homemission1/btnAction\nwait 1\ntap homemission0/btnAction\nwait 2\nshow SRoot/SGlobalHome\n");
			Assert.Contains(7, team.listMissionReserve);
			Assert.Contains(6, team.listMissionReward);
			Assert.Equal(49000, team.iFP);
			Assert.Contains("_dfontFP \"49,000\"", strHome);
		}
	}

	// A played league match moves the day's quests and the achievements of its kind: "Play one league match today", tried,
	// is done, told and rewarded; "Win one match today" by a win; "Goal getter" (9/10) by a goal.
	[Fact]
	public void APlayedMatchMovesItsQuestsAndAchievements()
	{
		using (GameSession game = new GameSession())
		{
			Team team = game.Team;
			team.listMission.Remove(6);
			team.listMissionReserve.Add(7);
			team.listAchievementProgress[1].iCurrent = 9;
			game.SignIn();
			Match m = game.Server.State.league.listSchedule.Find(x => x.iScheduleId == 4);
			game.Server.Clock = () => m.iTime + 3600;
			for (int i = 0; i < 20 && m.iResult != (int)Defines.E_RESULT.RESULT; ++i) game.Run("wait 0.5\n");
			game.Run("wait 1\n");
			Assert.Equal(new[] { true, m.iAwayGoals > m.iHomeGoals }, new[] { SharedData.abitMission[6], SharedData.abitMission[7] });
			Assert.Equal(m.iAwayGoals > 0, SharedData.abitAchievement[1]);
			Assert.Equal(Math.Min(10, 9 + m.iAwayGoals), team.listAchievementProgress[1].iCurrent);

			string strHome = game.Run("tap SGlobalHome/etcManager/btnMissions\nwait 2\ntap homemission0/btnAction\nwait 2\nshow SRoot/SGlobalHome\n");
			Assert.Contains(6, team.listMissionReward);
			Assert.Contains("_dfontFP \"49,000\"", strHome);
		}
	}

	// A reward already taken (here on another device) is refused by the server: the game shows the error and the funds stay.
	[Fact]
	public void ARewardAlreadyTakenIsRefused()
	{
		using (GameSession game = new GameSession())
		{
			Team team = game.Server.State.FindAccount("local1").team;
			game.SignIn();
			team.listMissionReward.Add(6);
			string strError = game.Run("tap SGlobalHome/etcManager/btnMissions\nwait 2\ntap homemission0/btnAction\nwait 2\nshow SRoot/NotifyError\n");
			Assert.Contains("Error Code [" + GameServer.ERROR_ALREADY_REWARDED + "]", strError);
			Assert.Equal(48500, team.iFP);
			Assert.Equal(48500, SharedData.stTeamInfo.iFPoint);
		}
	}

	// Events: the server's notices open their popups (promotion, the day's attendance, an event reward), the promotion's
	// "don't show again today" holds, the attendance OK closes its stamps and the button opens them again, and a golden-ball
	// bonus updates the asset bar.
	[Fact]
	public void ServerNoticesOpenTheEventPopups()
	{
		EventAttend.isShow = false;	// as in a new process
		using (GameSession game = new GameSession())
		{
			game.Server.State.FindAccount("local1").team.listEventDone.Add(1);
			game.SignIn();
			string strRoot = game.Run("show SRoot\n");
			Assert.Contains("EventImage", strRoot);
			Assert.Contains("stamp3", strRoot);
			Assert.Contains(StringData.dicPopupMsg[300006].GetDesc(), strRoot);
			Assert.Equal(3, PlayerPrefs.GetInt("EventAttendDay"));

			strRoot = game.Run("tap EventFriend2/bg/btnOK\nwait 1\ntap EventImage/_btnToday\ntap EventImage/btnClose\nwait 1\ntap EventAttend/btnOK\nwait 2\nshow SRoot\n");
			Assert.DoesNotContain("EventAttend", strRoot);
			Assert.Contains("stamp3", game.Run("tap SGlobalHome/etcManager/btnAttend\nwait 2\nshow SRoot/EventAttend\n"));

			game.Server.GiveGoldenBallBonus("local1", 5);
			Assert.Contains("_dfontGP \"30\"", game.Run("wait 1\nshow SRoot/SMainMenu/_scrStatusBar\n"));
			Assert.Equal(30, SharedData.stTeamInfo.iGPoint);

			// "Don't show again today", ticked, holds after signing in again.
			game.Restart();
			Assert.DoesNotContain("EventImage", game.SignIn() + game.Run("show SRoot\n"));
		}
	}
}
