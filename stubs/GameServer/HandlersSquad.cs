// Stand-in for the game server's squad and trade requests: keeps each line-up's formation, players, key players and automatic substitutions as the squad screen (SSquad) sends them, and sends them back in the team and player replies; trades cards for a new one by the trade tables (State.TradeInfo).
using System;
using System.Collections.Generic;
using System.Linq;
using __OCF_PROXY__;
using __OCF_STUB__;

namespace GameServerStub
{
	public partial class GameServer
	{
		const int KEY_PLAYER_COUNT = 23;
		const int AUTO_CHANGE_SETS = 6;
		const int AUTO_CHANGE_OPTIONS = 6;
		// The options the squad screen sends a set: stamina, FP, cards, injury (Defines.E_Scout_Type).
		const int AUTO_CHANGE_OPTIONS_SENT = 4;
		const int ITEM_TRADE = 29;
		const int TRADE_OFFER_PLAYERS = 10;
		private Random _randomTrade = new Random(1);

		private void InitSquadHandlers()
		{
			_dicHandler[CCli2Cache.__ENUM_FUNCTION_TYPE_RequestTeamTacticAndPositionAndTeamColor__] = RequestTeamTacticAndPositionAndTeamColor;
			_dicHandler[CCli2Cache.__ENUM_FUNCTION_TYPE_RequestFixKeyPlayer__] = RequestFixKeyPlayer;
			_dicHandler[CCli2Cache.__ENUM_FUNCTION_TYPE_RequestTacticAutoChangeOption__] = RequestTacticAutoChangeOption;
			_dicHandler[CCli2Cache.__ENUM_FUNCTION_TYPE_RequestTrade__] = RequestTrade;
			_dicUseItem[ITEM_TRADE] = UseTradeItem;
		}

		// Bit widths of the formation text's fields up to the key players, in AMiscGame.FmtEncodeFormation's order.
		private static List<int> FormationWidths()
		{
			int n = vsmMatchFormation.FmtFormation.MAX_NUM_OF_FIELD_PLAYERS;
			List<int> list = new List<int>();
			for (int i = 0; i < n; ++i)
				list.AddRange(new[] { BitStreamTextEncoding.FMT_ENC_EFmtLocVertical, BitStreamTextEncoding.FMT_ENC_EFmtLocHorizontal });
			for (int i = 0; i < n; ++i)
				list.AddRange(new[] { BitStreamTextEncoding.FMT_ENC_EFmtLocVertical, BitStreamTextEncoding.FMT_ENC_EFmtLocHorizontal, BitStreamTextEncoding.FMT_ENC_EFmtOverlapType });
			list.AddRange(new[] { BitStreamTextEncoding.FMT_ENC_EFmtAttDefLine, BitStreamTextEncoding.FMT_ENC_EFmtAttDefLine, BitStreamTextEncoding.FMT_ENC_VirticalDist,
				BitStreamTextEncoding.FMT_ENC_HundredFloat, BitStreamTextEncoding.FMT_ENC_HundredFloat });
			list.AddRange(Enumerable.Repeat(BitStreamTextEncoding.FMT_ENC_DetailTacticOption, 2 + 40 + n * 40 + 6 + n * 6));
			list.AddRange(Enumerable.Repeat(BitStreamTextEncoding.FMT_ENC_KeyPlayerIndex, KEY_PLAYER_COUNT));
			return list;
		}

		public static int SlotOf(Player p, int iLineUp)
		{
			return p.aiLineUpSlot == null ? p.iSlot : p.aiLineUpSlot[iLineUp];
		}

		// The saved formation of a line-up, or the seed's one (its field places, default key players, the rest zero, both rates 50).
		private static Formation FormationOf(Team team, int iLineUp)
		{
			if (team.aFormation[iLineUp] != null)
				return team.aFormation[iLineUp];
			int n = vsmMatchFormation.FmtFormation.MAX_NUM_OF_FIELD_PLAYERS;
			Formation f = new Formation { aiField = new int[FormationWidths().Count], aiAutoChange = new int[1 + AUTO_CHANGE_SETS * (1 + AUTO_CHANGE_OPTIONS)] };
			for (int s = 0; s < n && s < team.aaiFormation.Length; ++s)
			{
				f.aiField[s * 2] = team.aaiFormation[s][0];
				f.aiField[s * 2 + 1] = team.aaiFormation[s][1];
			}
			f.aiField[n * 5 + 3] = 50;
			f.aiField[n * 5 + 4] = 50;
			for (int k = 0; k < KEY_PLAYER_COUNT; ++k)
				f.aiField[f.aiField.Length - KEY_PLAYER_COUNT + k] = DefaultKeyPlayer(k);
			return team.aFormation[iLineUp] = f;
		}

		// A key player kind's starter before any save, as the squad screen's rule allows (SquadDesignation): no goalkeeper
		// (slot 0) from targeter to throw-ins, nine different penalty takers (kinds 3 and 10-17), none for the reserved kinds.
		private static int DefaultKeyPlayer(int k)
		{
			return k == 3 ? 10 : k < 10 ? Math.Max(k, 1) : k < 18 ? k - 9 : (int)vsmDetailTactics.KeyPlayerIndex.eKeyPlayerIndex_None;
		}

		// Called by EncodeFormations: a saved line-up's formation goes out as it was saved.
		private static bool WriteSavedFormation(BitStreamTextEncoding.BITSTREAM_T bst, Team team, int iLineUp)
		{
			Formation f = team.aFormation[iLineUp];
			if (f == null)
				return false;
			List<int> listWidth = FormationWidths();
			for (int i = 0; i < listWidth.Count; ++i)
				BitStreamTextEncoding.BitStream_AddToStream(bst, f.aiField[i], listWidth[i]);
			for (int i = 0; i < f.aiAutoChange.Length; ++i)
				BitStreamTextEncoding.BitStream_AddToStream(bst, f.aiAutoChange[i],
					i % (1 + AUTO_CHANGE_OPTIONS) == 0 ? BitStreamTextEncoding.FMT_ENC_AutoChangeEnabled : BitStreamTextEncoding.FMT_ENC_AutoChangeOption);
			return true;
		}

		//-------------------------------------------------------------------
		// Formation, line-up and team colour of one line-up. A line-up naming a player the team does
		// not have (a card that left it elsewhere), a player twice, or fewer than eleven is refused
		// with the game's line-up script error (SSquad.ErrorTeamColor) and a line-up check.
		//-------------------------------------------------------------------
		private void RequestTeamTacticAndPositionAndTeamColor(Connection c, byte byService, CIn kIn)
		{
			byte byLineUp;
			int nLenFormation, nLenLineUp, nTeamColor;
			byte[] abyFormation, abyLineUp;
			kIn.Pop(out byLineUp).Pop(out nLenFormation, out abyFormation).Pop(out nLenLineUp, out abyLineUp).Pop(out nTeamColor);
			Team team = TeamOf(c);
			if (team == null || byLineUp >= (int)Defines.E_LINEUP.MAX) return;

			List<ulong> listId = new List<ulong>();
			CIn kLineUp = new CIn(abyLineUp ?? new byte[0]);
			for (int i = 0; i + 8 <= nLenLineUp; i += 8)
			{
				ulong ui64Id;
				kLineUp.Pop(out ui64Id);
				listId.Add(ui64Id);
			}
			bool bValid = 11 <= listId.Count && listId.Count <= SquadField.FIELD_PLAYER_MAX && listId.Distinct().Count() == listId.Count
				&& listId.All(id => team.listPlayer.Exists(p => p.ui64Id == id));
			if (!bValid)
			{
				NotifyError(c, (int)Defines.E_GAME_ERROR_T._FCMM_GAME_ERROR_SCRIPTCHECKTEAMCOLOR);
				Send(c, byService, CCache2Cli.__ENUM_FUNCTION_TYPE_ResponseLineUpCheck__, new COut().Push(byLineUp));
				return;
			}

			// The text ends at its first zero byte.
			int iTextLen = Array.IndexOf(abyFormation, (byte)0, 0, nLenFormation);
			byte[] abyText = new byte[iTextLen < 0 ? nLenFormation : iTextLen];
			Array.Copy(abyFormation, abyText, abyText.Length);
			BitStreamTextEncoding.BITSTREAM_T bst = BitStreamTextEncoding.BitStream_CreateBitStreamFromText(abyText);
			List<int> listWidth = FormationWidths();
			Formation f = FormationOf(team, byLineUp);
			for (int i = 0; i < listWidth.Count; ++i)
			{
				int v = 0;
				BitStreamTextEncoding.BitStream_ExtractFromStream(bst, ref v, listWidth[i]);
				f.aiField[i] = v;
			}

			foreach (Player p in team.listPlayer)
			{
				if (p.aiLineUpSlot == null) p.aiLineUpSlot = new int[] { p.iSlot, p.iSlot, p.iSlot };
				int iSlot = listId.IndexOf(p.ui64Id);
				p.aiLineUpSlot[byLineUp] = iSlot < 0 ? 100 : iSlot;
			}
			team.aiTeamColor[byLineUp] = nTeamColor;
			Log("   line-up " + byLineUp + " saved: " + listId.Count + " players");
			Send(c, byService, CCache2Cli.__ENUM_FUNCTION_TYPE_ResponseTeamTacticAndPositionAndTeamColor__, new COut().Push(byLineUp));
		}

		// One byte a key-player kind: a starter's formation slot (0..10) or none (11).
		private void RequestFixKeyPlayer(Connection c, byte byService, CIn kIn)
		{
			byte byLineUp;
			int nLen;
			byte[] aby;
			kIn.Pop(out byLineUp).Pop(out nLen, out aby);
			Team team = TeamOf(c);
			if (team == null || byLineUp >= (int)Defines.E_LINEUP.MAX || aby == null) return;
			if (nLen > KEY_PLAYER_COUNT || aby.Take(nLen).Any(b => b > (int)vsmDetailTactics.KeyPlayerIndex.eKeyPlayerIndex_None))
			{
				NotifyError(c, (int)Defines.E_GAME_ERROR_T._FCMM_GAME_ERROR_INVALIDKEYPLAYERFORMATIONID);
				return;
			}
			Formation f = FormationOf(team, byLineUp);
			int iFirst = f.aiField.Length - KEY_PLAYER_COUNT;
			for (int i = 0; i < nLen; ++i)
				f.aiField[iFirst + i] = aby[i];
			Send(c, byService, CCache2Cli.__ENUM_FUNCTION_TYPE_ResponseFixKeyPlayer__, new COut().Push(byLineUp).Push(nLen, aby));
		}

		// The all-enable byte, then a set at a time its enable byte and four option bytes.
		private void RequestTacticAutoChangeOption(Connection c, byte byService, CIn kIn)
		{
			byte byLineUp;
			int nLen;
			byte[] aby;
			kIn.Pop(out byLineUp).Pop(out nLen, out aby);
			Team team = TeamOf(c);
			if (team == null || byLineUp >= (int)Defines.E_LINEUP.MAX || nLen < 1 + AUTO_CHANGE_SETS * (1 + AUTO_CHANGE_OPTIONS_SENT)) return;
			int[] ai = FormationOf(team, byLineUp).aiAutoChange;
			ai[0] = aby[0];
			for (int s = 0; s < AUTO_CHANGE_SETS; ++s)
				for (int j = 0; j <= AUTO_CHANGE_OPTIONS_SENT; ++j)
					ai[1 + s * (1 + AUTO_CHANGE_OPTIONS) + j] = aby[1 + s * (1 + AUTO_CHANGE_OPTIONS_SENT) + j];

			COut b = new COut().Push((byte)ai[0]);
			for (int s = 0; s < AUTO_CHANGE_SETS; ++s)
				for (int j = 0; j <= AUTO_CHANGE_OPTIONS_SENT; ++j)
					b.Push((byte)ai[1 + s * (1 + AUTO_CHANGE_OPTIONS) + j]);
			byte[] abyReply = b.ToArray();
			Send(c, byService, CCache2Cli.__ENUM_FUNCTION_TYPE_ResponseTacticAutoChangeOption__, new COut().Push(byLineUp).Push(abyReply.Length, abyReply));
		}

		//-------------------------------------------------------------------
		// Trade market
		//-------------------------------------------------------------------
		// The trade part of the event reply: the offers (ten players each, as AMiscGame.TradePlayerListCreate
		// reads them), then the price and probability rows.
		private void PushTradeTables(COut b)
		{
			TradeInfo trade = _state.trade;
			b.Push((short)trade.listOffer.Count);
			foreach (TradeOffer offer in trade.listOffer)
			{
				b.Push(offer.iPotential).Push(offer.iSelectMode);
				for (int i = 0; i < TRADE_OFFER_PLAYERS; ++i)
					PushTradePlayer(b, _state.listCardPool[offer.listCardPool[i % offer.listCardPool.Count]]);
			}
			b.Push((short)trade.listPrice.Count);
			foreach (TradePrice r in trade.listPrice) b.Push(r.iPotential).Push(r.iFund).Push(r.iDP);
			b.Push((short)trade.listProbability.Count);
			foreach (TradeProbability r in trade.listProbability) b.Push(r.iIndex).Push(r.iMaterialType).Push(r.iAttribute).Push(r.iProbability);
		}

		private static void PushTradePlayer(COut b, Player p)
		{
			b.Push(p.strShort).Push(p.strName);
			b.Push((byte)p.iAge).Push((byte)p.iHeight).Push((byte)p.iWeight);
			b.Push((ushort)p.iNation).Push(p.iLicense).Push(p.iOriginId);
			b.Push((byte)p.iCostLevel).Push((byte)p.iMaxCostLevel).Push(p.iResId);
			b.Push((byte)Enum.Parse<Defines.E_PLAYER_POS_AB>(p.strPos)).Push((byte)p.iPosValue).Push((byte)0).Push((byte)0).Push(0);
			for (int i = 0; i < 16; ++i) b.Push((byte)p.aiPosValue[i]);
			for (int i = 0; i < 20; ++i) b.Push((byte)p.aiStat[i]);
			b.Push((byte)p.iCardGrade).Push((short)p.iNationality);
		}

		private int TradeProbabilityOf(int iAttribute)
		{
			TradeProbability r = _state.trade.listProbability.Find(row => row.iAttribute == iAttribute);
			return r == null ? 0 : r.iProbability;
		}

		// Takes the cards (a count byte, then their ids) and their price, and gives the new card; null after a refusal.
		private Player Trade(Connection c, Team team, CIn kInfo, int iItemAttribute)
		{
			byte byCount;
			kInfo.Pop(out byCount);
			List<Player> listCard = new List<Player>();
			for (int i = 0; i < byCount; ++i)
			{
				ulong ui64Id;
				kInfo.Pop(out ui64Id);
				Player p = team.listPlayer.Find(row => row.ui64Id == ui64Id);
				if (p == null || p.iMaxCostLevel < 6 || 8 < p.iMaxCostLevel || Enumerable.Range(0, 3).Any(l => SlotOf(p, l) != 100) || listCard.Contains(p))
				{
					Log("   trade refused: card " + ui64Id);
					return null;
				}
				listCard.Add(p);
			}
			int iFund = 0, iDP = 0, iChance = TradeProbabilityOf(iItemAttribute);
			foreach (Player p in listCard)
			{
				TradePrice price = _state.trade.listPrice.Find(row => row.iPotential == p.iMaxCostLevel);
				iFund += price == null ? 0 : price.iFund;
				iDP += price == null ? 0 : price.iDP;
				iChance += TradeProbabilityOf(200 + p.iMaxCostLevel) + TradeProbabilityOf(300 + p.iEnchantLevel);
			}
			int iLowest = listCard.Count == 0 ? 6 : listCard.Min(p => p.iMaxCostLevel);
			if (listCard.Count == 5) iChance += TradeProbabilityOf(100 + iLowest);
			if (team.iFP < iFund)
			{
				NotifyError(c, (int)Defines.E_GAME_ERROR_T._FCMM_GAME_ERROR_NOTENOUGHFUND);
				return null;
			}
			if (team.iDP < iDP)
			{
				NotifyError(c, (int)Defines.E_GAME_ERROR_T._FCMM_GAME_ERROR_NOTENOUGHDPOINT);
				return null;
			}

			int iPotential = _randomTrade.Next(10000) < iChance ? iLowest + 1 : iLowest;
			TradeOffer offer = _state.trade.listOffer.Where(o => o.iPotential <= iPotential).OrderByDescending(o => o.iPotential).FirstOrDefault()
				?? _state.trade.listOffer[0];
			Player card = CopyPlayer(_state.listCardPool[offer.listCardPool[_randomTrade.Next(offer.listCardPool.Count)]]);
			card.ui64Id = _state.ui64NextPlayerId++;
			card.iSlot = 100;
			card.aiLineUpSlot = null;
			team.iFP -= iFund;
			team.iDP -= iDP;
			team.listPlayer.RemoveAll(listCard.Contains);
			team.listPlayer.Add(card);
			Log("   trade: " + listCard.Count + " cards, chance " + iChance + " -> potential " + iPotential + ", card " + card.ui64Id);
			return card;
		}

		// The new card, the trade's two times (none here) and the team's FP and DP, as LoginNet.ResponseTrade reads them.
		private COut PushTradeResult(COut b, Team team, Player card)
		{
			PushPlayer(b, card);
			return b.Push(0).Push(0).Push(team.iFP).Push(team.iDP);
		}

		private void RequestTrade(Connection c, byte byService, CIn kIn)
		{
			int iSize;
			byte[] ab;
			kIn.Pop(out iSize, out ab);
			Team team = TeamOf(c);
			if (team == null) return;
			Player card = Trade(c, team, new CIn(ab ?? new byte[0]), -1);
			if (card == null) return;
			byte[] abReply = PushTradeResult(new COut(), team, card).ToArray();
			Send(c, byService, CCache2Cli.__ENUM_FUNCTION_TYPE_ResponseTrade__, new COut().Push(abReply.Length, abReply));
		}

		// Type 29, a trade item: the same trade with the item's chance added.
		private COut UseTradeItem(Connection c, InvenItem item, CIn kInfo)
		{
			Team team = TeamOf(c);
			TradeItemAttribute attr = _state.trade.listItem.Find(row => row.iItemId == item.iItemId);
			Player card = Trade(c, team, kInfo, attr == null ? -1 : attr.iAttribute);
			if (card == null) return null;
			UseUp(team, item);
			return PushTradeResult(new COut().Push((short)ITEM_TRADE).Push((short)item.iSlot).Push((short)item.iCount), team, card);
		}
	}
}
