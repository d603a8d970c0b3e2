using GameServerStub;
using Xunit;

public class ShopTests
{
	const string S = "SRoot/SShop/";
	const string L = S + "_scrShopList/";
	// The shop from the home's shop button.
	const string SHOP = "tap SRoot/SGlobalHome/etcManager/btnShop\nwait 3\n";

	// A tab, then an item of it (the list's cell n) bought with the list's buy button.
	static string Buy(int iTab, int iCell)
	{
		return "tap " + S + "ShopMain/btnTab" + iTab + "\nwait 1\ntap " + L + "_listView/Scroll/si" + iCell + "\ntap " + L + "btnBuy\nwait 3\n";
	}


	//---------------------------------------------------------------- the jobs

	[Fact]
	public void EachTabListsItsItemsAndBuyingSpendsTheCurrency()
	{
		using (GameSession game = new GameSession())
		{
			game.SignIn();
			string strTabs = game.Run(SHOP + "tap " + S + "ShopMain/btnTab1\nwait 1\nshow " + L + "_listView\ntap " + S + "ShopMain/btnTab3\nwait 1\nshow "
				+ L + "_listView\ntap " + S + "ShopMain/btnTab4\nwait 1\nshow " + L + "_listView\ntap " + S + "ShopMain/btnTab5\nwait 1\nshow " + L + "_dfontSubTitle\nshow " + L + "_listView\nshow " + S + "ShopMain\n");
			Assert.Contains("btnTab1\n    font \"Golden balls\"\n  btnTab2\n    font \"Funds\"", strTabs);
			Assert.Contains("_dfontItemName \"Golden ball pack\"", strTabs);
			Assert.Contains("_dfontItemName \"Giant player card\"", strTabs);
			Assert.Contains("_dfontItemName \"Lucky ball\"", strTabs);
			Assert.Contains("_dfontItemName \"Tickets\"", strTabs);
			Assert.Contains("_dfontSubTitle \"Development points\"", strTabs);
			Assert.Contains("_dfontItemName \"Development points\"", strTabs);

			string strBuy = game.Run(Buy(2, 0) + "show SRoot/ShopPopup\nshow SRoot/SMainMenu/_scrStatusBar\n");
			Assert.Contains("_dfontTitle \"You got Club funds\"", strBuy);
			Assert.Contains("_dfontGP \"5\"", strBuy);
			Assert.Contains("_dfontFP \"58,500\"", strBuy);
			Assert.Equal(5, game.Team.iGP);
			Assert.Equal(58500, game.Team.iFP);
			Assert.Equal(58500, SharedData.stTeamInfo.iFPoint);
		}
	}

	[Fact]
	public void ABoughtCardPackOpensWithTheServersPlayer()
	{
		using (GameSession game = new GameSession())
		{
			game.SignIn();
			string strCard = game.Run(SHOP + Buy(3, 0) + "wait 9\nshow " + S + "ShopUseItemPlayerCard/_goInvenCards\ntap " + S + "ShopUseItemPlayerCard/_goButtonRemove\nwait 1\nshow SRoot/Popup\ntap SRoot/Popup/bg/btnClose\nwait 1\ntap " + S + "ShopUseItemPlayerCard/_goButtonConfirm\nwait 2\nshow " + S + "ShopUseItemPlayerCard\n");
			Assert.Contains("dfontName \"Lindqvist\"", strCard);
			Assert.Contains("fontBody \"Some selected cards have potential 6 or more. Remove them?\"", strCard);
			Assert.Contains("no object at " + S + "ShopUseItemPlayerCard", strCard);
			Player p = game.Team.listPlayer.Find(k => k.iLicense == 300021);
			Assert.NotNull(p);
			Assert.Equal(45500, game.Team.iFP);
			Assert.Contains(SharedData.stTeamInfo.listPlayer, k => k.ui64PlayerID == p.ui64Id);
		}
	}

	[Fact]
	public void AGiantPackShowsItsOneCard()
	{
		using (GameSession game = new GameSession())
		{
			game.SignIn();
			string strCard = game.Run(SHOP + Buy(3, 1) + "wait 1\nshow " + S + "ShopUseItemPlayerCardGiant/CardGiant\ntap " + S + "ShopUseItemPlayerCardGiant/_goBG\nwait 1\nshow " + L + "_dfontDescript\n");
			Assert.Contains("dfontName \"Lindqvist\"", strCard);
			Assert.Contains("_dfontDescript \"The card joins your squad.\"", strCard);
			Assert.Equal(22, game.Team.listPlayer.Count);
			Assert.Equal(5, game.Team.iGP);
		}
	}

	// The first ball gives the server's first prize (club funds); the second draw costs the next prize's price (5 GP)
	// and gives the next prize left (a ticket pack).
	[Fact]
	public void ALuckyBallGivesItsPrizeThenASecondDraw()
	{
		const string LUCKY = L + "ShopUseItemLucky/";
		using (GameSession game = new GameSession())
		{
			game.SignIn();
			string strFirst = game.Run(SHOP + Buy(4, 3) + "wait 3\ntap " + LUCKY + "Ball/Ball1/btnBall\nwait 5\nshow SRoot/ShopPopup\n");
			Assert.Contains("_dfontTitle \"You got Club funds\"", strFirst);
			string strSecond = game.Run("tap SRoot/ShopPopup/btnOK\nwait 5\nshow " + LUCKY + "_dfontGold\ntap " + LUCKY + "_goPopup/btnBuy\nwait 5\ntap "
				+ LUCKY + "Ball/Ball2/btnBall\nwait 6\nshow SRoot/ShopPopup\n");
			Assert.Contains("_dfontGold \"5\"", strSecond);
			Assert.Contains("_dfontTitle \"You got Ticket pack\"", strSecond);
			Team team = game.Team;
			Assert.Equal(15, team.iGP);
			Assert.Equal(58500, team.iFP);
			Assert.Equal(8, team.tickets.iCount);
			Assert.Equal(15, SharedData.stTeamInfo.iGPoint);
		}
	}

	// The second draw is refused by the code: with a player pack (1004) next in a full squad, and with the golden balls
	// spent on the first when the next is a DP pack (3101, 5 GP).
	[Fact]
	public void ALuckyBallsSecondDrawNeedsRoomAndItsPrice()
	{
		const string LUCKY = L + "ShopUseItemLucky/";
		const string DRAW = "tap " + LUCKY + "Ball/Ball1/btnBall\nwait 5\ntap SRoot/ShopPopup/btnOK\nwait 5\ntap " + LUCKY + "_goPopup/btnBuy\nwait 2\nshow " + LUCKY + "PopupError\n";
		using (GameSession game = new GameSession())
		{
			GameServerStub.ShopItem ball = game.Server.State.listShop.Find(s => s.iItemId == 8201);
			ball.listPrize = new System.Collections.Generic.List<int> { 1002, 1004, 3101, 1001, 1003 };
			game.Team.iGP = 10;
			game.Team.iMaxPlayerCount = 21;
			game.SignIn();
			string strFull = game.Run(SHOP + Buy(4, 3) + DRAW + "tap " + LUCKY + "PopupError/bg/btnOK\nwait 2\n");
			Assert.Contains("fontBody \"There is no room in your squad for these players.\"", strFull);
			ball.listPrize = new System.Collections.Generic.List<int> { 1002, 3101, 1001, 1003, 1004 };
			ball.iNextPrize = 0;
			string strPoor = game.Run(Buy(4, 3) + DRAW);
			Assert.Contains("fontBody \"You do not have enough to pay for this draw.\"", strPoor);
			Assert.Equal(0, game.Team.iGP);
			Assert.Equal(21, game.Team.listPlayer.Count);
		}
	}

	[Fact]
	public void TheDpBallAndTheRouletteShowTheirPrize()
	{
		using (GameSession game = new GameSession())
		{
			game.SignIn();
			string strDP = game.Run(SHOP + Buy(4, 4) + "show " + L + "ShopUseItemDP/_dfontItemDescription\ntap " + L + "ShopUseItemDP/_goBG\nwait 1\n");
			Assert.Contains("\"You received Development points.\"", strDP);
			Assert.Equal(420, game.Team.iDP);
			Assert.Equal(420, SharedData.stTeamInfo.iDPoint);
			// A listed prize the shop does not sell (9999) is not drawn; the roulette still stops on the prize won.
			GameServerStub.ShopItem roulette = game.Server.State.listShop.Find(s => s.iItemId == 8301);
			roulette.listPrize = new System.Collections.Generic.List<int> { 9999, 3101, 1001, 1003, 1004, 1002 };
			roulette.iNextPrize = 5;
			string strRoulette = game.Run("tap " + L + "_listView/Scroll/si5\ntap " + L + "btnBuy\nwait 3\ntap " + S + "ShopUseItemRoulette/_sprTouch\nwait 8\nshow SRoot/ShopPopup\n");
			Assert.Contains("_dfontTitle \"You got Club funds\"", strRoulette);
			Assert.Equal(20, game.Team.iGP);
			Assert.Equal(57500, game.Team.iFP);
		}
	}

	// The store stand-in does not complete the purchase: the code's not-completed popup, nothing credited (Tapjoy read a
	// balance of 0 at sign-in, so no bonus either). The flat item popups open from the home; this build's market
	// (LoginNet.GetMarket 0) asks no store.
	[Fact]
	public void AStorePurchaseIsNotCompletedAndCreditsNothing()
	{
		using (GameSession game = new GameSession())
		{
			game.SignIn();
			string strFlat = game.Run("tap SRoot/SGlobalHome/flatManager/Items/item1/btnInfo\nwait 1\nshow SRoot/SGlobalHome/FlatItemInfoPop/_fontItemName\n"
				+ "tap SRoot/SGlobalHome/FlatItemInfoPop/_btnOK\nwait 1\ntap SRoot/SGlobalHome/flatManager/Items/item1/btnBuy\nwait 1\n"
				+ "show SRoot/SGlobalHome/FlatItemBuyPop/_fontItemDesc\ntap SRoot/SGlobalHome/FlatItemBuyPop/_btnOK\nwait 2\nshow SRoot/SGlobalHome/FlatItemBuyPop\n");
			Assert.Contains("_fontItemName \"Monthly pass\"", strFlat);
			Assert.Contains("\"First: Gold 1,000. Daily: Gold 200.\"", strFlat);
			Assert.Contains("no object at SRoot/SGlobalHome/FlatItemBuyPop", strFlat);

			string strStore = game.Run(SHOP + Buy(1, 1) + "show SRoot/ShopPopup\nshow SRoot/SMainMenu/_scrStatusBar\n");
			Assert.Contains("_dfontTitle \"Not bought: Golden ball pack\"", strStore);
			Assert.Contains("_dfontGP \"25\"", strStore);
			Assert.Equal(25, game.Team.iGP);
			Assert.Equal(3, game.Server.State.iNextOrderNum);

			// A store purchase a test completes goes on to the charge, whose receipt the store SDK (absent) would send:
			// still nothing is credited.
			InappBilling.CompleteNextPurchase();
			string strPaid = game.Run("tap SRoot/ShopPopup/btnOK\nwait 1\ntap " + L + "btnBuy\nwait 3\nshow SRoot/SMainMenu/_scrStatusBar\n");
			Assert.Contains("_dfontGP \"25\"", strPaid);
			Assert.Equal(25, game.Team.iGP);
			Assert.Equal(4, game.Server.State.iNextOrderNum);
		}
	}

	[Fact]
	public void ACouponGivesItsRewardOnce()
	{
		const string C = "SRoot/SSetting/PopupCoupon/bg/";
		using (GameSession game = new GameSession())
		{
			game.SignIn();
			int iMail = game.Team.listMail.Count;
			string strShow = game.Run("tap SRoot/SMainMenu/Bottom/btnSetting\nwait 3\ntap SRoot/SSetting/_btnCoupon\nwait 1\ntap " + C + "fontTeamName\ntext SPRI\ntap "
				+ C + "fontTeamName2\ntext NG24\ntap " + C + "btnOK\nwait 1\nshow " + C + "fontResult\ntap " + C + "btnOK\nwait 1\nshow " + C + "fontResult\ntap "
				+ C + "fontTeamName2\ntext XXXX\ntap " + C + "btnOK\nwait 1\nshow " + C + "fontResult\n");
			Assert.Contains("fontResult \"The coupon was used. Your reward is in your messages.\"", strShow);
			Assert.Contains("fontResult \"This coupon was already used.\"", strShow);
			Assert.Contains("fontResult \"This coupon code does not exist.\"", strShow);
			Assert.Equal(iMail + 1, game.Team.listMail.Count);
			Assert.Equal(5000, game.Team.listMail[iMail].iFP);

			// An empty box: the code turns the send button off.
			game.Run("tap " + C + "fontTeamName2\ntext\n");
			Assert.False(PopupCoupon._this._btnAction.GetComponent<UnityEngine.Collider>().enabled);
			Assert.Contains("dfont1 \"Coupon reward\"", game.Run("tap SRoot/SMainMenu/Bottom/btnHome\nwait 3\ntap SRoot/SGlobalHome/etcManager/btnLetter\nwait 3\nshow SRoot/SGlobalHome/HomeMessages/_listView\n"));
		}
	}

	//---------------------------------------------------------------- refusals

	// Too few golden balls: the server's error and the code's popup (to the golden-ball shop); a full squad refuses a pack.
	[Fact]
	public void TheServerRefusesWhatCannotBePaidOrHeld()
	{
		using (GameSession game = new GameSession())
		{
			game.SignIn();
			string strPoor = game.Run(SHOP + Buy(2, 0) + "tap SRoot/ShopPopup/btnOK\nwait 1\ntap " + L + "btnBuy\nwait 2\nshow SRoot/NotifyError/bg\ntap SRoot/NotifyError/bg/btnClose\nwait 1\n");
			Assert.Contains("fontHead \"Not enough golden balls [311]\"", strPoor);
			Assert.Equal(5, game.Team.iGP);
			Assert.Equal(58500, game.Team.iFP);

			game.Team.iMaxPlayerCount = 21;
			string strFull = game.Run(Buy(3, 0) + "show SRoot/NotifyError/bg\n");
			Assert.Contains("fontHead \"Squad full [304]\"", strFull);
			Assert.Equal(21, game.Team.listPlayer.Count);
			Assert.Equal(58500, game.Team.iFP);
		}
	}
}
