/*
 * Drives the game through start-up, sign-in and team creation with scripted commands (wait, tap,
 * text, show, key), then checks both the screens dumped by show and the stub server's state and
 * PlayerPrefs. Some tests change the server's accounts before the game signs in, to choose a path
 * such as a refused token, a missing team or a season result. Others drop the server's clients or
 * open a raw TcpClient that speaks the login frames. This lets a second client hold the same
 * account.
 */
using System;
using System.Net.Sockets;
using GameServerStub;
using UnityEngine;
using Xunit;

// Start-up, sign-in, guest login, the session, reconnect and team creation, as the Player runs them.
public class SignInTests
{
	/// <summary>
	/// Taps the guest button, accepts the guest warning and waits for the server to register the
	/// guest.
	/// </summary>
	const string GUEST = "wait 3\ntap SIntroDefault/btnGuest\nwait 1\ntap SIntroDefault/Popup/bg/btnOK\nwait 5\n";
	/// <summary>
	/// {0} is the team name typed into the name box, filled in by string.Format.
	/// </summary>
	const string TEAM_NAME = "tap SRoot/STeamCreate/_btnName\ntext {0}\nwait 1\ntap SRoot/STeamCreate/_btnNext\nwait 2\n";

	[Fact]
	public void StartUpShowsTheLoginScreen()
	{
		using (GameSession game = new GameSession())
		{
			string strIntro = game.Run("wait 3\nshow SIntroDefault\n");
			Assert.Contains("fontVer \"Ver 1.0.0(0)\"", strIntro);
			Assert.Contains("btnLogin", strIntro);
			Assert.Contains("btnGuest", strIntro);
			Assert.Equal(SIntro.E_STATE.S50_LOGIN, SIntro._this.GetState());
		}
	}

	[Fact]
	public void SavedTokenSignsInAgainOnTheNextStart()
	{
		using (GameSession game = new GameSession())
		{
			game.SignIn();
			// The restart keeps PlayerPrefs, so the token saved by the first sign-in is what the
			// normal login button sends.
			game.Restart();
			string strHome = game.Run("wait 3\ntap SIntroDefault/btnNormal\nwait 5\nshow SRoot/SGlobalHome/clubManager\n");
			Assert.Contains("_dfontClubName \"Riverside FC\"", strHome);
			Assert.Equal("localtoken1", PlayerPrefs.GetString("TOKEN"));
		}
	}

	[Fact]
	public void GuestWarningGoesBackOrRegistersAGuest()
	{
		using (GameSession game = new GameSession())
		{
			string strBack = game.Run("wait 3\ntap SIntroDefault/btnGuest\nwait 1\nshow SIntroDefault/Popup/bg\ntap SIntroDefault/Popup/bg/btnClose\nwait 1\nshow SIntroDefault\n");
			Assert.Contains("fontHead \"Guest play\"", strBack);
			// The text after the last SIntroDefault is only the second dump, taken after the
			// close; the first dump still holds the popup.
			Assert.DoesNotContain("Popup", strBack.Substring(strBack.LastIndexOf("SIntroDefault")));
			Assert.Equal(SIntro.E_STATE.S50_LOGIN, SIntro._this.GetState());

			game.Run(GUEST);
			// The guest id stored in PlayerPrefs finds the account the server made, and its token
			// must match the stored guest token.
			Account guest = game.Server.State.FindAccount(PlayerPrefs.GetString("ID_GUEST"));
			Assert.NotNull(guest);
			Assert.Equal(guest.strToken, PlayerPrefs.GetString("TOKEN_GUEST"));
			Assert.NotNull(STeamCreate._this);
		}
	}

	[Fact]
	public void SessionPingsAndReportsTheScene()
	{
		using (GameSession game = new GameSession())
		{
			game.SignIn();
			Account account = game.Server.State.FindAccount("local1");
			Assert.Equal(1, account.iScenePriority);
			// No ping has been recorded right after sign-in; 91 seconds of game time must bring at
			// least one.
			Assert.Equal(0, account.iLastPing);
			game.Run("wait 91\n");
			Assert.NotEqual(0, account.iLastPing);
		}
	}

	// The Player runs in real time, as on a phone: the game's clock keeps with the server's.
	[Fact]
	public void ThePlayersClockKeepsWithTheServers()
	{
		using (GameSession game = new GameSession())
		{
			game.SignIn();
			// iAhead is the offset between the game's server time and the server's clock at
			// sign-in. After three real seconds the offset may drift by at most one second either
			// way.
			int iAhead = SharedData.iServerTimeSec - game.Server.Clock();
			Loop.RealTime = true;
			game.Run("wait 3\n");
			Assert.InRange(SharedData.iServerTimeSec - game.Server.Clock() - iAhead, -1, 1);
		}
	}

	// The finished season's results the server holds for the team show at its first game login, once.
	[Fact]
	public void SeasonResultsShowOnceAtTheFirstLogin()
	{
		using (GameSession game = new GameSession())
		{
			// Set before sign-in so that this login carries the result; seasonEnd is null
			// afterwards, so a later login would show nothing.
			game.Team.seasonEnd.iUpDown = -1;	// relegated
			game.SignIn();
			string strPopup = game.Run("wait 2\nshow SRoot/SeasonResults\n");
			Assert.Contains("_dfontLeagueNextResult \"Relegated next season\"", strPopup);
			Assert.Contains("_dfontLeagueFP \"5,000\"\n  _dfontLeagueDP \"50\"", strPopup);
			Assert.Contains("_dfontCupFPoint \"2,000\"\n  _dfontCupDPoint \"20\"", strPopup);
			Assert.Null(game.Team.seasonEnd);
			Assert.Contains("no object", game.Run("tap SRoot/SeasonResults/_btnBack\nwait 1\nshow SRoot/SeasonResults\n"));
		}
	}

	// Another client signs in with the web portal's account, in frames as the game sends them.
	static void OtherLogin(NetworkStream stream)
	{
		byte[] abId = System.Text.Encoding.UTF8.GetBytes(SpotGamer.WebView.LOCAL_ID), abToken = System.Text.Encoding.UTF8.GetBytes(SpotGamer.WebView.LOCAL_TOKEN);
		// The body is the request id, then the id and the token, each pushed with its length.
		byte[] abBody = new COut().Push(__OCF_PROXY__.CCli2Login.__ENUM_FUNCTION_TYPE_RequestLoginEx__).Push(abId.Length, abId).Push(abToken.Length, abToken).ToArray();
		// The header carries the login service in the top byte and the body length in the low 24
		// bits.
		byte[] abFrame = new COut().Push((Defines.E_SERVICE.LOGIN << 24) | abBody.Length).Push(abBody).ToArray();
		stream.Write(abFrame, 0, abFrame.Length);
	}

	// Reads that client's replies up to the one of the id.
	static void ReadUntil(NetworkStream stream, ushort usId)
	{
		byte[] ab = new byte[1 << 16];
		// Starting at 0, the loop reads whole replies and stops after the first one whose id
		// matches. Replies before it, such as the login's other messages, are read and dropped.
		for (ushort usRead = 0; usRead != usId; usRead = BitConverter.ToUInt16(ab, 0))
		{
			stream.ReadExactly(ab, 0, 4);
			// The mask removes the service byte, leaving the body length; the body's first two
			// bytes are then the id the loop compares.
			stream.ReadExactly(ab, 0, BitConverter.ToInt32(ab, 0) & 0xFFFFFF);
		}
	}

	// Signing in while another client holds the account: the new client is told so, the old one gets the drop notice.
	[Fact]
	public void SigningInTwiceAtOnceDropsTheOldClient()
	{
		using (GameSession game = new GameSession())
		using (TcpClient other = new TcpClient("127.0.0.1", game.Server.Port))
		{
			NetworkStream stream = other.GetStream();
			stream.ReadTimeout = 5000;
			OtherLogin(stream);
			// The other client's login must be answered before the game signs in, so that the
			// account is already held.
			ReadUntil(stream, __OCF_STUB__.CLogin2Cli.__ENUM_FUNCTION_TYPE_ResponseLogin__);
			game.SignIn();
			Assert.StartsWith("DormantReward", game.Run("wait 2\nshow SRoot/DormantReward\n"));
			ReadUntil(stream, __OCF_STUB__.CLogin2Cli.__ENUM_FUNCTION_TYPE_DropNotiByLoginServer__);
			Assert.Contains("no object", game.Run("tap SRoot/DormantReward/btnExit\nwait 1\nshow SRoot/DormantReward\n"));

			// A second login by the other client drops the game in turn, which shows network
			// message 34 in its drop popup.
			OtherLogin(stream);
			Assert.Contains("fontBody \"" + StringData.dicNetworkMsg[34].GetDesc() + "\"", game.Run("wait 1\nshow SRoot/PopupDropNoti/bg\n"));
		}
	}

	// A wrong token (22) and an unknown id (24) take the same way in the game: this is the first.
	[Fact]
	public void RefusedLoginShowsItsMessageAndReturnsToTheLoginScreen()
	{
		using (GameSession game = new GameSession())
		{
			Account account = game.Server.State.FindAccount("local1");
			// The server no longer accepts the token the game will send, so the saved token is
			// refused. After that the game must have cleared TOKEN.
			account.strToken = "changed";
			string strIntro = game.Run("wait 3\ntap SIntroDefault/btnLogin\nwait 2\nshow SRoot/Toast\n");
			Assert.Contains("\"Sign-in failed. Please sign in again.\"", strIntro);
			Assert.Equal(SIntro.E_STATE.S50_LOGIN, SIntro._this.GetState());
			Assert.Equal(string.Empty, PlayerPrefs.GetString("TOKEN"));
		}
	}

	[Fact]
	public void DroppedConnectionReconnectsFromThePopup()
	{
		using (GameSession game = new GameSession())
		{
			game.SignIn();
			// Closing every client connection on the server side is what brings the game's
			// reconnect popup.
			game.Server.DropClients();
			string strPopup = game.Run("wait 2\nshow SRoot/PopupReconnect/bg\n");
			Assert.Contains("fontHead \"Reconnect\"", strPopup);
			string strAfter = game.Run("tap SRoot/PopupReconnect/bg/btnOK\nwait 3\nshow SRoot/PopupReconnect\n");
			Assert.Contains("no object at SRoot/PopupReconnect", strAfter);
			Assert.True(BaseScene._loginNet._socket.IsConnected());
			Assert.NotNull(GlobalHome._this);
		}
	}

	// The loading indicator is there from the start: a connection lost on team creation's first page after web sign-in
	// brings the reconnect popup.
	[Fact]
	public void ConnectionLostOnTeamCreationBringsTheReconnectPopup()
	{
		using (GameSession game = new GameSession())
		{
			// Without a team, the web login goes to team creation, on its first page.
			game.Server.State.FindAccount("local1").team = null;
			game.Run("wait 3\ntap SIntroDefault/btnLogin\nwait 5\n");
			Assert.Equal(1, STeamCreate._this._iPage);
			game.Server.DropClients();
			Assert.Contains("fontHead \"Reconnect\"", game.Run("wait 2\nshow SRoot/PopupReconnect/bg\n"));
		}
	}

	[Fact]
	public void NewGuestCreatesATeamAndGoesHome()
	{
		using (GameSession game = new GameSession())
		{
			game.Run(GUEST + string.Format(TEAM_NAME, "Blue Harbour")
				+ "tap SRoot/PopupGirl/dark\nwait 2\n"
				+ "tap SRoot/STeamCreate/Pages/P2/List/Scroll/Line0\nwait 1\ntap SRoot/STeamCreate/Pages/P2/List/Scroll/Line5\nwait 2\n"
				+ "tap SRoot/STeamCreate/_btnNext\nwait 1\ntap SRoot/PopupGirl/dark\nwait 2\n"
				+ "tap SRoot/STeamCreate/Pages/P3/List/Scroll/Line1\nwait 1\ntap SRoot/STeamCreate/_btnNext\nwait 2\n"
				+ "tap SRoot/PopupGirl/dark\nwait 2\n");
			// Page 4's new player button asks the server for the pack again and shows what it deals.
			TeamCreate tc = game.Server.State.teamCreate;
			// Pack 1's first player is made the same as pack 0's, so slot 0 is expected to show
			// that player after the new deal.
			tc.listPack[1].listPlayer[0] = tc.listPack[0].listPlayer[0];
			Assert.Contains("dfontName \"Ames\"", game.Run("tap SRoot/STeamCreate/Pages/P4/btnNewPlayer\nwait 2\nshow SRoot/STeamCreate/Pages/P4/Field/P4Player0\n"));
			game.Run("tap SRoot/STeamCreate/_btnNext\nwait 2\n"
				+ "tap SRoot/PopupGirl/dark\nwait 2\ntap SRoot/STeamCreate/_btnCreate\nwait 2\n"
				+ "tap SRoot/PopupGirl/dark\nwait 2\ntap SRoot/STeamCreate/Pages/P5/Popup/bg/btnOK\nwait 5\n");
			string strHome = game.Run("show SRoot/SGlobalHome/clubManager\nshow SRoot/SGlobalHome/playerManager\n");
			Team team = game.Server.State.FindAccount(PlayerPrefs.GetString("ID_GUEST")).team;
			Assert.Equal("Blue Harbour", team.strName);
			Assert.Equal(18, team.listPlayer.Count);
			// Licences from 320000 to 320999 give 320 when divided by 1000; exactly two such
			// players are expected.
			Assert.Equal(2, team.listPlayer.FindAll(p => p.iLicense / 1000 == 320).Count);
			Assert.Contains("_dfontClubName \"Blue Harbour\"", strHome);
			Assert.Contains("_dfontHasCard \"18/30\"", strHome);
		}
	}

	[Fact]
	public void TakenTeamNameGetsTheServersErrorAndStaysOnTheNamePage()
	{
		using (GameSession game = new GameSession())
		{
			// This name is already the name of the signed-in test account's club, so the server
			// refuses it with error 312.
			string strPopup = game.Run(GUEST + string.Format(TEAM_NAME, "Riverside FC") + "show SRoot/Popup/bg\n");
			Assert.Contains("fontHead \"Team name [312]\"", strPopup);
			Assert.Contains("fontBody \"This team name is already taken.\"", strPopup);
			Assert.Equal(1, STeamCreate._this._iPage);
			// A refused name leaves no name reserved on the guest account.
			Assert.Null(game.Server.State.FindAccount(PlayerPrefs.GetString("ID_GUEST")).strReservedName);
		}
	}
}
