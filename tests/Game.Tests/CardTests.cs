using GameServerStub;
using UnityEngine;
using Xunit;

public class CardTests
{
	const string S = "SRoot/SCard/";
	// The card screen from the bottom menu, its first-visit guide put off, the list sorted by name Z-A:
	// G. Weiss (no line-up, condition 40) is first and selected.
	const string CARDS = "tap SRoot/SMainMenu/Bottom/btnCard\nwait 3\ntap " + S + "Popup/bg/btnClose\nwait 1\n";
	const string WEISS = CARDS + "tap " + S + "_scrMemberSorts/btnSort\nwait 1\ntap " + S + "_scrMemberSorts/_goSortPanel/btnSort3110\nwait 2\n";
	const string FUSION = WEISS + "tap " + S + "_goCardBottom/btnFusion\nwait 1\ntap " + S + "MenuPop/Fusion/_btnFusionUse\nwait 1\ntap " + S + "Popup/bg/btnOK\nwait 2\n";

	static Player PlayerOf(GameSession game, ulong ui64Id) { return game.Team.listPlayer.Find(p => p.ui64Id == ui64Id); }
	static Defines.STPlayer CardOf(ulong ui64Id) { return SharedData.stTeamInfo.listPlayer.Find(p => p.ui64PlayerID == ui64Id); }

	[Fact]
	public void TheListShowsTheTeamsCardsInTheChosenOrder()
	{
		using (GameSession game = new GameSession())
		{
			game.SignIn();
			string strList = game.Run(CARDS + "show " + S + "_dfontPlayerCount\ntap " + S + "_scrMemberSorts/btnSort\nwait 1\ntap "
				+ S + "_scrMemberSorts/_goSortPanel/btnSort3109\nwait 2\nshow " + S + "_scrMemberSorts\nshow " + S + "_listView/Scroll/Line0\n");
			Assert.Contains("_dfontPlayerCount \"21\"", strList);
			Assert.Contains("_dfontSort \"Name A-Z\"", strList);
			Assert.Contains("_dfontName \"Brandt\"", strList);
			Assert.Equal("K. Brandt", SCard._this._stSelectPlayer.strPlayerName);
			// The level the shown card's stats give is the server's.
			Assert.Equal(3, SCard._this._stSelectPlayer.iCostLevel);
		}
	}

	// The list dragged up by a finger moves; moved to a lower card (as a release or a closed card menu moves it) it still
	// shows its rows.
	[Fact]
	public void TheListMovedToALowerCardShowsItsRows()
	{
		using (GameSession game = new GameSession())
		{
			game.SignIn();
			game.Run(WEISS);
			Transform trScroll = GameObject.Find(S + "_listView/Scroll").transform;
			Loop.TouchDown(trScroll.GetChild(1).gameObject);
			for (int i = 1; i <= 10; ++i)
				Loop.TouchMove(Loop.ScreenCentre + new Vector2(0, 30 * i));
			Loop.TouchUp();
			game.Run("wait 1\n");
			Assert.True(trScroll.localPosition.y > 0);
			SCard._this._adapter.MoveToCell(100020);
			string strList = game.Run("wait 1\nshow " + S + "_listView\n");
			Assert.Contains("_dfontName \"Quinn\"", strList);
		}
	}

	[Fact]
	public void ReleasingACardPaysItsDP()
	{
		using (GameSession game = new GameSession())
		{
			game.SignIn();
			string strShow = game.Run(WEISS + "tap " + S + "_goCardBottom/btnRight\nwait 1\nshow " + S + "_goCard2/PlayerRear\ntap "
				+ S + "_goCard2/PlayerRear/Bottom/btnRemove\nwait 1\ntap " + S + "Popup/bg/btnOK\nwait 2\nshow " + S + "_dfontDP\nshow " + S + "_dfontPlayerCount\n");
			Assert.Contains("dfontValue \"+70\"", strShow);
			Assert.Contains("<c:888888ff>Born: </c>", strShow);
			Assert.Contains("<c:888888ff>Club: </c><c:ffffffff>Riverside FC</c>\\n<c:888888ff>Age: </c>", strShow);
			Assert.Contains("dfont1 \"Slot 4\"", strShow);
			Assert.Contains("_dfontDP \"390\"", strShow);
			Assert.Contains("_dfontPlayerCount \"20\"", strShow);
			Assert.Null(PlayerOf(game, 100019));
			Assert.Equal(390, game.Team.iDP);
			Assert.Null(CardOf(100019));
		}
	}

	// Weiss takes F. Quinn (no line-up, the same potential) as material at the shown 0% and the earlier failures' shown
	// +100% bonus: the draw succeeds and clears the bonus.
	[Fact]
	public void APowerUpChargesUsesTheMaterialAndRaisesTheCard()
	{
		using (GameSession game = new GameSession())
		{
			game.Server.State.cards.aiPotenRate[8] = 0;
			PlayerOf(game, 100019).iBonusEnchant = 10000;
			PlayerOf(game, 100020).iCardGrade = (int)Defines.E_CARDGRADE.E_CARDGRADE_STARPLAYER;
			game.SignIn();
			string strShow = game.Run(WEISS + "tap " + S + "_goCardBottom/btnFusion\nwait 1\nshow " + S + "MenuPop/Fusion\ntap "
				+ S + "MenuPop/Fusion/_btnFusionUse\nwait 1\ntap " + S + "Popup/bg/btnOK\nwait 2\nshow " + S + "_dfontFP\n");
			Assert.Equal("Images/Card/card_front_bstar", GameObject.Find(S + "MenuPop/Fusion").GetComponent<CardMenuFusion>()._btnCardMenuFusion._strImageNormal);
			Assert.Contains("_dfontFusionRateCard \"0%\"", strShow);
			Assert.Contains("_dfontPowerupEnchantBonusBonus \"+100%\"", strShow);
			Assert.Contains("_dfontFP \"47,500\"", strShow);
			Assert.Equal(1, PlayerOf(game, 100019).iEnchantLevel);
			Assert.Equal(0, PlayerOf(game, 100019).iBonusEnchant);
			Assert.Null(PlayerOf(game, 100020));
			Assert.Equal(310, game.Team.iDP);
			Assert.Equal(1, CardOf(100019).iEnchantLevel);
			Assert.Equal(0, CardOf(100019).iBonusEnchant);
			Assert.Null(CardOf(100020));
		}
	}

	// The seeded draw fails when the chance is nil: the charge and the material are gone, the card stays and gets the
	// fail bonus (5%) the next try shows.
	[Fact]
	public void AFailedPowerUpStillChargesAndUsesTheMaterial()
	{
		using (GameSession game = new GameSession())
		{
			game.Server.State.cards.aiPotenRate[8] = 0;
			game.SignIn();
			string strShow = game.Run(FUSION + "show " + S + "CardEffectPowerUpFail\nwait 4\nshow " + S + "MenuPop/Fusion/_dfontPowerupEnchantBonusBonus\n");
			Assert.DoesNotContain("no object", strShow);
			Assert.Contains("\"+5%\"", strShow);
			Assert.Equal(0, PlayerOf(game, 100019).iEnchantLevel);
			Assert.Equal(500, PlayerOf(game, 100019).iBonusEnchant);
			Assert.Null(PlayerOf(game, 100020));
			Assert.Equal(47500, game.Team.iFP);
			Assert.Equal(0, CardOf(100019).iEnchantLevel);
		}
	}

	// With the power-up item picked the request goes as an item use; its 20% brings the 80% chance to certain.
	[Fact]
	public void APowerUpItemRaisesTheChanceAndIsUsedUp()
	{
		using (GameSession game = new GameSession())
		{
			game.Server.State.cards.aiPotenRate[8] = 8000;
			game.SignIn();
			string F = S + "MenuPop/Fusion/";
			string strShow = game.Run(WEISS + "tap " + S + "_goCardBottom/btnFusion\nwait 1\ntap " + F + "_btnBottom\nwait 1\ntap " + F
				+ "_scrCardMenuFusionItem/_listView/Scroll/PowerUpItemList0\nwait 1\nshow " + F + "_dfontFusionRateItem\ntap " + F
				+ "_btnFusionUse\nwait 1\ntap " + S + "Popup/bg/btnOK\nwait 2\n");
			Assert.Contains("\"+20%\"", strShow);
			Assert.Equal(1, PlayerOf(game, 100019).iEnchantLevel);
			Assert.Null(game.Team.listInven.Find(i => i.iSlot == 5));
			Assert.Null(SharedData.listInven.Find(i => i.sInvenSlotID == 5));
			Assert.Equal(1, CardOf(100019).iEnchantLevel);
		}
	}

	[Fact]
	public void APowerUpWithoutEnoughDPIsRefused()
	{
		using (GameSession game = new GameSession())
		{
			game.Team.iDP = 5;
			game.SignIn();
			string strShow = game.Run(FUSION + "show SRoot/NotifyError\n");
			Assert.Contains("[302]", strShow);
			Assert.NotNull(PlayerOf(game, 100020));
			Assert.Equal(0, PlayerOf(game, 100019).iEnchantLevel);
			Assert.Equal(5, game.Team.iDP);
		}
	}

	// Attack (60) grows by its weakest ability for 61 DP, then position 3 (52) for 53 DP.
	[Fact]
	public void GrowthRaisesAStatCategoryAndAPositionForDP()
	{
		using (GameSession game = new GameSession())
		{
			game.SignIn();
			string strShow = game.Run(WEISS + "tap " + S + "_goCardBottom/btnGrowth\nwait 1\ntap " + S + "MenuPop/Growth/Stat0/_btn\nwait 2\nshow "
				+ S + "MenuPop/Growth/Stat0\ntap " + S + "MenuPop/Growth/_btnTab2\nwait 1\ntap " + S + "MenuPop/Growth/Pos3\nwait 1\ntap "
				+ S + "MenuPop/Growth/_btnCardMenuGrowthPositionUse\nwait 2\nshow " + S + "MenuPop/Growth/Pos3\nshow " + S + "_dfontDP\ntap "
				+ S + "MenuPop/Growth/_btnTab3\nwait 2\ntap " + S + "MenuPop/Growth/_goPenel3/btnScouter\nwait 1\nshow " + S + "Popup\n");
			Assert.Contains("_dfontValue \"61\"", strShow);
			Assert.Contains("_dfontValue \"53\"", strShow);
			Assert.Contains("_dfontDP \"206\"", strShow);
			Assert.Contains("fontBody \"You do not have enough scouter or coach tickets.\"", strShow);
			Player p = PlayerOf(game, 100019);
			Assert.Equal(15, p.aiStat[1]);
			Assert.Equal(53, p.aiPosValue[3]);
			Assert.Equal(206, game.Team.iDP);
			Assert.Equal(53, (int)CardOf(100019).afPosAbValues[3]);
		}
	}

	// Each item the item menu lists is used with its own values: the condition item's param1 (set to 30 here), the
	// season item's +2 to every ability, the training items' +1 to every ability and +2 to every position value.
	[Fact]
	public void EachCardItemIsUsedWithItsOwnEffect()
	{
		using (GameSession game = new GameSession())
		{
			game.Team.listInven.Find(i => i.iSlot == 4).iParam1 = 30;
			game.SignIn();
			string USE = "tap " + S + "MenuPop/Item/_btnItemUse\nwait 2\nshow " + S + "Popup\ntap " + S + "Popup/bg/btnOK\nwait 1\n";
			string NEXT = "tap " + S + "MenuPop/Item/_listView/Scroll/CardMenuItemList1\n" + USE;
			string strShow = game.Run(WEISS + "tap " + S + "_goCardBottom/btnItem\nwait 1\nshow " + S + "MenuPop/Item/_listView\n" + USE + NEXT + NEXT + NEXT
				+ "show " + S + "MenuPop/Item/_listView\n");
			Assert.Contains("dfontItemSeason \"1 seasons\"", strShow);
			Assert.Contains("fontBody \"Condition drink was used.\"", strShow);
			Assert.Equal(4, strShow.Split(" was used.\"").Length - 1);
			Assert.Contains("dfontItemCount \"x1\"", strShow);
			Player p = PlayerOf(game, 100019);
			Assert.Equal(70, p.iHealth);
			Assert.Equal(1, game.Team.listInven.Find(i => i.iSlot == 4).iCount);
			Assert.Null(game.Team.listInven.Find(i => i.iSlot >= 9));
			Defines.STPlayer stCard = CardOf(100019);
			Assert.Equal(70, stCard.iHealth);
			Assert.Equal(2, stCard.aiAbValuesBuff[0]);
			Assert.Equal(15, stCard.aiAbValues[1]);
			Assert.Equal(15, p.aiStat[1]);
			Assert.Equal(54, (int)stCard.afPosAbValues[3]);
			Assert.Equal(54, p.aiPosValue[3]);
		}
	}
}
