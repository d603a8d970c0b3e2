using System.Linq;
using GameServerStub;
using UnityEngine;
using Xunit;

// The league: its hub and table, the schedule and results, the rankings, the cups and the season records.
public class LeagueTests
{
	/// <summary>
	/// Opens the league screen and closes the popup it shows on arrival, so that later taps reach
	/// the ListButtonManager tabs; tests append their own commands after it.
	/// </summary>
	const string HUB = "tap SRoot/SMainMenu/Bottom/btnLeague\nwait 2\ntap SRoot/SGlobalLeague/Popup/bg/btnClose\nwait 1\n";
	const string SCHEDULE = "tap SRoot/SMainMenu/Bottom/btnSchedule\nwait 2\n";
	/// <summary>
	/// The first row of the schedule list for the day shown; tests tap its result and line-up
	/// buttons after paging the day.
	/// </summary>
	const string CELL = "SRoot/SSchedule/_listView/Scroll/SL0";

	[Fact]
	public void LeagueHubListsTheCompetitionsAndTheLeagueRank()
	{
		using (GameSession game = new GameSession())
		{
			game.SignIn();
			// From the home's league panel (tag 321); the other jobs come in by the bottom menu (8604).
			string strHub = game.Run("tap SRoot/SGlobalHome/leagueManager/btnLeague\nwait 2\ntap SRoot/SGlobalLeague/Popup/bg/btnClose\nwait 1\nshow SRoot/SGlobalLeague\n");
			// The newline and six spaces match the show output's indentation, so the label must be
			// printed as the child directly under List0.
			Assert.Contains("List0\n      dfont \"League\"", strHub);
			Assert.Contains("List1\n      dfont \"Cup\"", strHub);
			// The rank comes from the server's own table, so the hub is checked against the seeded
			// data rather than a fixed number.
			int iRank = game.Server.State.league.listTable.Find(r => r.iTeamId == game.Team.iTeamId).iRank;
			Assert.Contains("dfontSelectRank \"" + iRank + "\"", strHub);
		}
	}

	[Fact]
	public void LeagueTableOpensAnotherTeamsLineUp()
	{
		using (GameSession game = new GameSession())
		{
			game.SignIn();
			string strTable = game.Run(HUB + "tap SRoot/SGlobalLeague/ListButtonManager/List0\nwait 2\nshow SRoot/SGlobalLeague/SRegular/_listView\n");
			// The three fields are matched as consecutive lines, so one row must carry the name,
			// the games count and the wins together.
			Assert.Contains("_dfontTeamName \"Harbor Athletic\"\n      _dfontGame \"3\"\n      _dfontWin \"3\"", strTable);
			Assert.True(strTable.IndexOf("Copper Valley") < strTable.IndexOf("Eastbrook United"));
			string strTeam = game.Run("tap SRoot/SGlobalLeague/SRegular/_listView/Scroll/RegularList0\nwait 2\nshow SRoot/SGlobalLeague/SRegular/MP2L\n");
			Assert.Contains("dfontName \"Harbor Athletic\"", strTeam);
			Assert.Contains("pf10", strTeam);
			// Opening a table row records that row's club as the other team of the versus record.
			Assert.Equal(1002, SharedData.stVersusRecordInfo.OtherTeamID);

			// A table team the seed gives no squad gets one, and its fixture starts at its time.
			string strClub = game.Run("key back\nwait 2\nkey back\nwait 2\ntap SRoot/SGlobalLeague/SRegular/_listView/Scroll/RegularList3\nwait 2\nshow SRoot/SGlobalLeague/SRegular/MP2L\n");
									// The two backs step out of the line-up and its screen to the
									// table before the fourth row is tapped.
									Assert.Contains("dfontName \"Old Mill Town\"", strClub);
			Assert.Contains("pf10", strClub);
			Match m = game.Server.State.league.listSchedule.Find(x => x.iAway == 1004);
			// The clock is set exactly to kick-off. The loop polls at most 20 times, half a second
			// each, then the assert reports whether PLAY was reached.
			game.Server.Clock = () => m.iTime;
			for (int i = 0; i < 20 && m.iResult != (int)Defines.E_RESULT.PLAY; ++i) game.Run("wait 0.5\n");
			Assert.Equal((int)Defines.E_RESULT.PLAY, m.iResult);
		}
	}

	[Fact]
	public void APlayedMatchShowsGoalsAndManOfTheMatchAndPaysItsRewardOnce()
	{
		using (GameSession game = new GameSession())
		{
			game.SignIn();
			Team team = game.Team;
			// Funds are taken after sign-in and before the buff, so every later expectation counts
			// from this value.
			int iFP = team.iFP;
			// The attack buff (+10% funds) used first from the club page.
			const string C = "SRoot/SClubInfo/";
			// The buff is used from the club page, then back returns to the menus before the
			// schedule is opened.
			game.Run("tap SRoot/SMainMenu/Bottom/btnClubInfo\nwait 3\ntap " + C + "_scrClubInfoInfo2/btnBuffFP\nwait 2\ntap " + C + "ChangeBuffs/_goList/Buff0/btnUse\nwait 1\ntap " + C + "ChangeBuffs/Popup/bg/btnOK\nwait 1\nkey back\nwait 2\n");
			// One btnPrev pages the schedule back a day, to a round already played, so the first
			// row has a result to open.
			string strResult = game.Run(SCHEDULE + "tap SRoot/SSchedule/Group/Day/btnPrev\nwait 2\nshow " + CELL + "\ntap " + CELL + "/_btnResult\nwait 4\nshow SRoot/SSchedule/ScheduleResult/Result\n");
			Assert.Contains("_btnResultFont \"Result\"", strResult);
			Assert.Contains("fontTime \"12:40'\"\n              fontName \"Castro\"\n            Assist\n              fontName \"Novak\"", strResult);
			Assert.Contains("fontName \"Lakeside Wanderers\"\n      fontScore \"2\"", strResult);
			Assert.Contains("MomL(Clone)\n    _sprPhoto\n    _sprPos [squad_player_position_st]\n    _sprPoten\n    _sprFlag\n    _fontName \"Castro\"", strResult);
			// The reward popup counts the buff's 100 up (digit textures, units first) and the status bar ends at the reward plus the bonus.
			ScheduleResultBonus bonus = GameObject.Find("SRoot/SSchedule/ScheduleResult/ScheduleResultBonus").GetComponent<ScheduleResultBonus>();
			// The buff's 100 is drawn as digit sprites, units first: 100 gives 0, 0, 1, which is
			// why only the first three sprites are read.
			Assert.Equal(new[] { "card_level00", "card_level00", "card_level01" }, bonus._listFPBuffNumber.Take(3).Select(spr => spr.renderer.material.mainTexture.name));
			Assert.Contains("_dfontFP \"49,600\"", game.Run("show SRoot/SMainMenu/_scrStatusBar\n"));
			// 1100 is the match reward and the buff's 100 together, paid to the server's team and
			// mirrored in the client's team info.
			Assert.Equal(iFP + 1100, team.iFP);
			Assert.Equal(team.iFP, SharedData.stTeamInfo.iFPoint);

			// Seen again, the result asks for no reward, and the server pays none.
			game.Run("key back\nwait 2\nkey back\nwait 2\ntap " + CELL + "/_btnResult\nwait 4\n");
			Assert.Equal(iFP + 1100, team.iFP);
			// A reward list holding only this club's id shows that the second viewing paid nothing
			// more and recorded nothing twice.
			Assert.Equal(new[] { team.iTeamId }, game.Server.State.league.listSchedule.Find(m => m.iScheduleId == 3).listRewarded);

			// The round before, against a club the seed gives no squad.
			string strDraw = game.Run("key back\nwait 2\ntap SRoot/SSchedule/Group/Day/btnPrev\nwait 2\ntap " + CELL + "/_btnResult\nwait 4\nshow SRoot/SSchedule/ScheduleResult/Result\n");
						// A second btnPrev moves one more day back, to the earlier round.
						Assert.Contains("fontTime \"20:08'\"", strDraw);

			// Its line-up lists the eleven, a scorer with his goal, and a player opens his card.
			const string MP2R = "SRoot/SSchedule/ScheduleResult/MP2R/";
			// One run shows the line-up, opens the card of field slot pf5 and shows the card, so
			// strLineUp holds both outputs.
			string strLineUp = game.Run("tap SRoot/SSchedule/ScheduleResult/Result/RightTeam/btnLineUp\nwait 3\nshow " + MP2R + "Lineup/Player\n"
				+ "tap " + MP2R + "Lineup/Filed/pf5/btn\nwait 2\nshow " + MP2R + "_scrCardPlayerRotation\n");
						Assert.Contains("pl10", strLineUp);
			Assert.Contains("Goal\n      _fontGoal \"x1\"", strLineUp);
			Assert.Contains("_dfontPlayerName \"Novak\"", strLineUp);
			// The card closes on its frame's button; the line-up stays.
			string strClosed = game.Run("tap " + MP2R + "_goCardFrame/btnClose\nwait 1\nshow SRoot/SSchedule/ScheduleResult/MP2R\n");
			// Closing the card removes its frame, while the line-up players are still shown.
			Assert.DoesNotContain("_goCardFrame", strClosed);
			Assert.Contains("pl10", strClosed);
		}
	}

	[Fact]
	public void TheNextMatchIsPlayedWithTheChosenLineUp()
	{
		using (GameSession game = new GameSession())
		{
			game.SignIn();
			// The row's line-up buttons are shown before the taps, so strCell holds their labels;
			// the second then the third line-up is tapped.
			string strCell = game.Run(SCHEDULE + "show " + CELL + "/_scrLineup\ntap " + CELL + "/_scrLineup/btnLineUp1\nwait 2\ntap " + CELL + "/_scrLineup/btnLineUp2\nwait 2\n");
			Assert.Contains("btnLineUp1\n    font \"Second lineup\"", strCell);
			// Line-up 3 is locked: its button takes no touch.
			Match next = game.Server.State.league.listSchedule.Find(m => m.iScheduleId == 4);
			// Index 1 is the second line-up, as the label above shows. It stays chosen on both
			// server and client because the tap on the locked third button changed nothing.
			Assert.Equal(1, next.iAwayLineUp);
			Assert.Equal(1, SharedData.listSchedule.Find(s => s.iScheduleID == 4).byLineUp2);
		}
	}

	[Fact]
	public void ARankedMatchIsMadeForATicketAndStartsAtItsTime()
	{
		using (GameSession game = new GameSession())
		{
			game.SignIn();
			Team team = game.Team;
			// The ticket count before matchmaking, so the cost is checked as exactly one ticket.
			int iTickets = team.tickets.iCount;
			string strRank = game.Run(HUB + "tap SRoot/SGlobalLeague/ListButtonManager/List2\nwait 2\nshow SRoot/SGlobalLeague/SRank/_listView\n");
			Assert.Contains("_dfontRank \"3\"\n      _sprEmblem\n      _dfontTeamName \"Riverside FC\"\n      _dfontPoint \"120\"", strRank);
			// The long wait gives matchmaking time to answer before the popup is shown.
			string strPopup = game.Run("tap SRoot/SGlobalLeague/SRank/_btnInfoSub2Action\nwait 8\nshow SRoot/SGlobalLeague/SRank/RankPopup\n");
			Assert.Contains("_dfontRightTeamName \"Northgate Rovers\"", strPopup);
			Assert.Equal(iTickets - 1, team.tickets.iCount);
			// A newly made match is appended, so it is the last entry of the server's schedule.
			Match ranked = game.Server.State.league.listSchedule.Last();
			Assert.Equal((int)Defines.E_GAMESTYPE.FRIENDLYRANKING, ranked.iGamesType);
			Assert.Equal(Defines.E_RESULT.READY, SharedData.listSchedule.Find(s => s.iScheduleID == ranked.iScheduleId).eResult);

			// At its time the server starts it (NotifyMatchStart): here the match would begin.
			int iNow = game.Server.Clock();
			// One second past the ranking's match delay, counted from the current clock, is the
			// first time the server starts the match.
			game.Server.Clock = () => iNow + game.Server.State.ranking.iMatchDelay + 1;
			// The long wait lets the client receive the start, so its local schedule entry can
			// move from READY to PLAY.
			game.Run("wait 60\n");
			Assert.Equal(Defines.E_RESULT.PLAY, SharedData.listSchedule.Find(s => s.iScheduleID == ranked.iScheduleId).eResult);

			// The popup's ranking-schedule button opens the schedule on the ranked matches.
			string strSchedule = game.Run("tap SRoot/SGlobalLeague/SRank/RankPopup/_btnSchedule\nwait 4\nshow SRoot/SGlobalLeague/SRank/SSchedule\n");
						Assert.Contains("btnSort3\n        font \"Ranking\"", strSchedule);
		}
	}

	[Fact]
	public void WithoutATicketRankedMatchmakingIsRefusedAndLeadsToTheShop()
	{
		using (GameSession game = new GameSession())
		{
			// Set before sign-in, so the client loads this squad limit; the ticket pack bought
			// below relies on a free squad slot.
			game.Team.iMaxPlayerCount = 22;
			game.SignIn();
			Team team = game.Team;
			team.tickets.iCount = 0;
			// With no tickets and the last update set to now, no refill on the server's clock can
			// add one before the tap.
			team.tickets.iLastUpdate = game.Server.Clock();
			int iMatches = game.Server.State.league.listSchedule.Count;
			string strError = game.Run(HUB + "tap SRoot/SGlobalLeague/ListButtonManager/List2\nwait 2\ntap SRoot/SGlobalLeague/SRank/_btnInfoSub2Action\nwait 2\nshow SRoot/NotifyError\n");
			Assert.Contains("\"Not enough tickets [303]\"", strError);
			// The refusal creates no match: the schedule count is unchanged.
			Assert.Equal(iMatches, game.Server.State.league.listSchedule.Count);
			// OK opens the shop's ticket tab; its ticket pack is bought with one squad slot free.
			string strShop = game.Run("tap SRoot/NotifyError/bg/btnOK\nwait 3\nshow SRoot/SShop/_scrShopList/_listView\n"
				+ "tap SRoot/SShop/_scrShopList/_listView/Scroll/si6\ntap SRoot/SShop/_scrShopList/btnBuy\nwait 3\nshow SRoot/ShopPopup\n");
			Assert.NotNull(SShop._this);
			Assert.Contains("_dfontItemName \"Tickets\"", strShop);
			Assert.Contains("_dfontTitle \"You got Ticket pack\"", strShop);
			// Five tickets after buying from zero, so the pack adds five.
			Assert.Equal(5, team.tickets.iCount);
		}
	}

	[Fact]
	public void DailyRankTellsTheLastResultAndMatchesForATicket()
	{
		using (GameSession game = new GameSession())
		{
			game.SignIn();
			Team team = game.Team;
			int iFP = team.iFP, iTickets = team.tickets.iCount;
			// Entering the daily ranking reports the last result and pays its reward.
			string strDaily = game.Run(HUB + "tap SRoot/SGlobalLeague/ListButtonManager/List3\nwait 8\nshow SRoot/SGlobalLeague/SDailyRank\n");
			Assert.Contains("_dfontGradeRank \"Rank 2\"", strDaily);
			Assert.Contains("_btnAll\n    dfont \"All\"\n  _btnAma\n    dfont \"Amateur\"", strDaily);
			Assert.Contains("_dfontRewardFp \"500\"", strDaily);
			Assert.Contains("_scrRankMe\n    _sprListBG\n    _sprSelect\n    _dfontRank \"2\"", strDaily);
			Assert.Equal(iFP + 500, team.iFP);
			// The server empties its daily results once they are told, so the 500 is paid only
			// once.
			Assert.Empty(game.Server.State.ranking.listDailyResult);

			string strTeam = game.Run("key back\nwait 2\ntap SRoot/SGlobalLeague/SDailyRank/_listView/Scroll/RankList0\nwait 3\nshow SRoot/SGlobalLeague/SDailyRank/MP2L\n");
			Assert.Contains("fontEnemyName \"Harbor Athletic\"", strTeam);

			// Back leaves the team line-up before matchmaking, which costs a ticket like the
			// ranked match.
			string strPopup = game.Run("key back\nwait 2\ntap SRoot/SGlobalLeague/SDailyRank/_btnInfoSub2Action\nwait 8\nshow SRoot/SGlobalLeague/SDailyRank/RankPopup\n");
			Assert.Contains("_dfontRightTeamName \"Lakeside Wanderers\"", strPopup);
			Assert.Equal(iTickets - 1, team.tickets.iCount);
			Assert.Equal((int)Defines.E_GAMESTYPE.DAILYRANKING, game.Server.State.league.listSchedule.Last().iGamesType);
		}
	}

	// The last match made plays out on the server: its kick-off, then its end.
	static void PlayOut(GameSession game)
	{
		// The last match in the schedule is the one the preceding matchmaking tap created.
		Match m = game.Server.State.league.listSchedule.Last();
		int iKickOff = m.iTime;
		// Kick-off is copied first, so each clock lambda returns a fixed time: first the kick-off,
		// then an hour after it.
		game.Server.Clock = () => iKickOff;
		for (int i = 0; i < 20 && m.iResult != (int)Defines.E_RESULT.PLAY; ++i) game.Run("wait 0.5\n");
		game.Server.Clock = () => iKickOff + 3600;
		// Neither loop asserts; callers check the outcome through the screens they open
		// afterwards.
		for (int i = 0; i < 20 && m.iResult != (int)Defines.E_RESULT.RESULT; ++i) game.Run("wait 0.5\n");
	}

	// The best 11 and player ranking of a ranking screen (SRank, SDailyRank): its own played matches.
	static string Best11AndRanking(GameSession game, string strScreen)
	{
		// strScreen ends with a slash, so child names are appended directly. Each show is followed
		// by back, so the ranking screen is on top again for its next button.
		return game.Run("tap " + strScreen + "_btnBest11\nwait 4\nshow " + strScreen + "SBest11/_goField\nkey back\nwait 2\n"
			+ "tap " + strScreen + "_btnPlayerRank\nwait 4\nshow " + strScreen + "SPlayerRank/_goBodyL\nkey back\nwait 2\n");
	}

	// After a ranked and a daily match are played, the ranking's and the daily ranking's best 11 and player ranking list
	// the players of each.
	[Fact]
	public void RankedAndDailyBest11AndPlayerRankingListTheirMatchesPlayers()
	{
		using (GameSession game = new GameSession())
		{
			game.SignIn();
			const string RANK = "SRoot/SGlobalLeague/SRank/", DAILY = "SRoot/SGlobalLeague/SDailyRank/";
			// Ranked matchmaking, after which back closes the popup so the match can be played
			// out.
			game.Run(HUB + "tap SRoot/SGlobalLeague/ListButtonManager/List2\nwait 2\ntap " + RANK + "_btnInfoSub2Action\nwait 8\nkey back\nwait 2\n");
			PlayOut(game);
			string strRank = Best11AndRanking(game, RANK);
			// The daily tab shows the last result first, which back closes before matchmaking.
			game.Run(HUB + "tap SRoot/SGlobalLeague/ListButtonManager/List3\nwait 8\nkey back\nwait 2\ntap " + DAILY + "_btnInfoSub2Action\nwait 8\nkey back\nwait 2\n");
			PlayOut(game);
			string strDaily = Best11AndRanking(game, DAILY);
			Assert.Contains("_fontTeamName \"Northgate Rovers\"", strRank);
			Assert.Contains("_goBodyL\n  pg0\n    _fontTeamName \"Northgate Rovers\"\n    _fontGoal \"1\"", strRank);
			Assert.Contains("_fontTeamName \"Lakeside Wanderers\"", strDaily);
			Assert.Contains("_goBodyL\n  pg0\n    _fontTeamName \"Riverside FC\"\n    _fontGoal \"1\"", strDaily);
			// The daily screens list only the daily match's players, so the ranked opponent is
			// absent there.
			Assert.DoesNotContain("Northgate Rovers", strDaily);
		}
	}

	[Fact]
	public void DailyMatchingWithNobodyToMeetEndsWithAnError()
	{
		using (GameSession game = new GameSession())
		{
			game.SignIn();
			// Every other team is removed from each daily list, leaving only the player's club, so
			// matchmaking finds nobody.
			game.Server.State.ranking.listDaily.ForEach(d => d.listRow.RemoveAll(r => r.iTeamId != game.Team.iTeamId));
			string strError = game.Run(HUB + "tap SRoot/SGlobalLeague/ListButtonManager/List3\nwait 8\nkey back\nwait 2\ntap SRoot/SGlobalLeague/SDailyRank/_btnInfoSub2Action\nwait 4\nshow SRoot/NotifyError\n");
			Assert.Contains("[" + GameServer.ERROR_NO_OPPONENT + "]", strError);
			// After the error, the loading overlay is no longer running.
			Assert.False(T3Loading.IsRun());
		}
	}

	[Fact]
	public void CupsShowTheBracketAndAnFACupIsEnteredForItsFee()
	{
		using (GameSession game = new GameSession())
		{
			game.SignIn();
			Team team = game.Team;
			int iFP = team.iFP;
			// Join on the second cell of today's cups opens that cup's bracket.
			string strBracket = game.Run(HUB + "tap SRoot/SGlobalLeague/ListButtonManager/List1\nwait 4\ntap SRoot/SGlobalLeague/SCup/L/ListToday/Scroll/Cell1/Body/btnJoin\nwait 4\nshow SRoot/SGlobalLeague/SCup/SRound/R\n");
			Assert.Contains("TeamL\n            font \"Riverside FC\"\n            emb\n            fontScore\n            fontExScore\n            MyBorderL\n          TeamR\n            font \"Granite City\"", strBracket);
			Assert.Contains("fontR1 \"Round 3\"", strBracket);
			// Only the rounds drawn so far (3, the first) are tabs to tap: the final and a 4th round ask for nothing.
			string strTabs = game.Run("tap SRoot/SGlobalLeague/SCup/SRound/L/final/btn\nwait 4\ntap SRoot/SGlobalLeague/SCup/SRound/L/16r/btn\nwait 4\nshow SRoot/SGlobalLeague/SCup/SRound\n");
			Assert.Contains("fontR1 \"Round 3\"", strTabs);
			Assert.DoesNotContain("CupFinal", strTabs);
			// Back on the cups, the Today/Season tabs are there: Season lists the season's cups.
			string strSeason = game.Run("key back\nwait 2\ntap SRoot/SGlobalLeague/SCup/_grpCheck/btnSeason\nwait 4\nshow SRoot/SGlobalLeague/SCup/L/ListSeason\n");
			// Season lists the cups by day, as the label shows.
			Assert.Contains("2font \"4Day\"", strSeason);

			string strFA = game.Run("key back\nwait 2\ntap SRoot/SGlobalLeague/ListButtonManager/List4\nwait 4\n"
				+ "show SRoot/SGlobalLeague/SelectLeague/dfontSelectTitle\ntap SRoot/SGlobalLeague/SFACup/_today/Cell_1/Body/btnJoin\nwait 3\nshow SRoot/SMainMenu/_scrStatusBar\n");
			Assert.Contains("dfontSelectTitle \"FA Cup\"", strFA);
			// The fee is read from the server's cup, so the funds check follows whatever fee it
			// holds.
			Cup fa = game.Server.State.listCup.Find(x => x.iGamesId == 801);
			Assert.Contains(team.iTeamId, fa.listTeam);
			Assert.Equal(iFP - fa.iFee, team.iFP);
			// "n0" gives the grouped form the status bar prints, as in 49,000.
			Assert.Contains("_dfontFP \"" + team.iFP.ToString("n0") + "\"", strFA);
		}
	}

	[Fact]
	public void AnFACupInPlayShowsItsBracket()
	{
		using (GameSession game = new GameSession())
		{
			game.SignIn();
			Cup fa = game.Server.State.listCup.Find(x => x.iGamesId == 801);
			// Before the FA Cup screen is opened, the cup is set up directly on the server. The
			// player's club is entered and the current round is 3, with a finished round-4 match
			// and an unplayed round-3 match.
			fa.iState = 2;
			fa.listTeam.Add(game.Team.iTeamId);
			fa.iRound = 3;
			fa.listMatch.Add(new GameServerStub.CupMatch { iRound = 4, iScheduleId = 9, iTime = -3600, iHome = game.Team.iTeamId, iAway = 1004, iResult = 1, iHomeGoals = 2 });
			fa.listMatch.Add(new GameServerStub.CupMatch { iRound = 3, iScheduleId = 10, iTime = 3600, iHome = game.Team.iTeamId, iAway = 1003 });
			string strRound = game.Run(HUB + "tap SRoot/SGlobalLeague/ListButtonManager/List4\nwait 4\ntap SRoot/SGlobalLeague/SFACup/_today/Cell_1/Body/btnJoin\nwait 4\nshow SRoot/SGlobalLeague/SFACup/SRound/R\n");
			Assert.Contains("font \"Northgate Rovers\"", strRound);
			// The first round's tab shows its played match; the final, not yet drawn, is no tab to tap.
			string strFirst = game.Run("tap SRoot/SGlobalLeague/SFACup/SRound/L/16r/btn\nwait 4\ntap SRoot/SGlobalLeague/SFACup/SRound/L/final/btn\nwait 4\nshow SRoot/SGlobalLeague/SFACup/SRound\n");
			// The 16r tab shows the finished round-4 match, and the undrawn final is not opened.
			Assert.Contains("fontR1 \"Round 4\"", strFirst);
			Assert.Contains("font \"Old Mill Town\"", strFirst);
			Assert.DoesNotContain("CupFinal", strFirst);
		}
	}

	[Fact]
	public void HallOfFameBest11AndPlayerRankingShowTheSeason()
	{
		using (GameSession game = new GameSession())
		{
			game.SignIn();
			// Cup_0 is chosen, then btnPrev pages to the previous season before the top teams are
			// shown.
			string strFame = game.Run(HUB + "tap SRoot/SGlobalLeague/SelectLeague/btnHallofFame\nwait 4\ntap SRoot/SGlobalLeague/SFame/_list/Scroll/Cup_0\nwait 2\n"
				+ "tap SRoot/SGlobalLeague/SFame/btnPrev\nwait 2\nshow SRoot/SGlobalLeague/SFame/_scrSeasonTop\n");
			Assert.Contains("_font1stName \"Harbor Athletic\"", strFame);
			Assert.Contains("_font2ndName \"Northgate Rovers\"", strFame);

			string strRank = game.Run("key back\nwait 2\ntap SRoot/SGlobalLeague/ListButtonManager/List0\nwait 2\ntap SRoot/SGlobalLeague/SRegular/_btnPlayerRank\nwait 4\n"
				+ "show SRoot/SGlobalLeague/SRegular/SPlayerRank/_goBodyL/pg0\n");
			// pg0 is the first row of the player ranking, with its goals and player name.
			Assert.Contains("_fontGoal \"2\"", strRank);
			Assert.Contains("dfontName \"Castro\"", strRank);

			string strBest = game.Run("key back\nwait 2\ntap SRoot/SGlobalLeague/SRegular/_btnBest11\nwait 4\nshow SRoot/SGlobalLeague/SRegular/SBest11/_goField\n");
			Assert.Contains("_fontTeamName \"Riverside FC\"", strBest);
			Assert.DoesNotContain("Harbor Athletic", strBest);

			// Computed from the played matches: one more played match changes it.
			Match m = game.Server.State.league.listSchedule.Find(x => x.iScheduleId == 4);
			// The result is set on the server without a played match. The best 11 changes on the
			// next opening because it is computed from played matches when it is asked for.
			m.iResult = (int)Defines.E_RESULT.RESULT;
			string strAfter = game.Run("key back\nwait 2\ntap SRoot/SGlobalLeague/SRegular/_btnBest11\nwait 4\nshow SRoot/SGlobalLeague/SRegular/SBest11/_goField\n");
			Assert.Contains("_fontTeamName \"Harbor Athletic\"", strAfter);
		}
	}
}
