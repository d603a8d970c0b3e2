// Stand-in for the game server's shop: purchases with the game's currencies (items, player cards, lucky balls, roulette), the store's billing check and coupons, answered from State as the game's stubs and LoginNet read them.
using System;
using System.Collections.Generic;
using System.Text.Json;
using __OCF_PROXY__;
using __OCF_STUB__;

namespace GameServerStub
{
	public partial class GameServer
	{
		// Results PopupCoupon knows: 0 done, 325 no such code, 326 already used.
		public const int COUPON_OK = 0;
		public const int COUPON_UNKNOWN = 325;
		public const int COUPON_USED = 326;

		// The wrappers of a buy reply (LoginNet.ResponseBuyItem) and of a gacha reply (E_ITEM_RESPONSE_TYPE.BUYITEMLOG).
		const int TAB_LUCKY = 82;
		const int TAB_ROULETTE = 83;
		const int TAB_STORE = 81;
		const int TAB_FLAT = 96;
		const int TAB_NOTICE = 95;

		private void InitShopHandlers()
		{
			_dicHandler[CCli2Cache.__ENUM_FUNCTION_TYPE_RequestBuyItem__] = RequestBuyItem;
			_dicHandler[CCli2Cache.__ENUM_FUNCTION_TYPE_RequestBuyGachaItem__] = RequestBuyGachaItem;
			_dicHandler[CCli2Cache.__ENUM_FUNCTION_TYPE_RequestBuyGachaItem2__] = RequestBuyGachaItem2;
			_dicHandler[CCli2Cache.__ENUM_FUNCTION_TYPE_RequestBillingCheck__] = RequestBillingCheck;
			_dicHandler[CCli2Message.__ENUM_FUNCTION_TYPE_RequestCoupon__] = RequestCoupon;
		}

		//-------------------------------------------------------------------
		// Buying with FP or GP
		//-------------------------------------------------------------------
		private void RequestBuyItem(Connection c, byte byService, CIn kIn)
		{
			int iStoreItemId;
			kIn.Pop(out iStoreItemId);
			Team team = TeamOf(c);
			if (team == null) return;
			ShopItem item = _state.listShop.Find(s => s.iItemId == iStoreItemId);
			if (item == null)
			{
				SendBuyReply(c, byService, CCache2Cli.__ENUM_FUNCTION_TYPE_ResponseBuyItem__, team, iStoreItemId, null);
				return;
			}
			if (item.iItemType == TAB_NOTICE)
			{
				BuyNotice(c, byService, team, item, kIn);
				return;
			}
			int iError = item.iItemType == TAB_STORE || item.iItemType == TAB_FLAT ? (int)Defines.E_GAME_ERROR_T._FCMM_GAME_ERROR_BILLINGEXCEPTIONERROR : Pay(team, item);
			COut b = new COut();
			if (iError == 0 && (iError = Deliver(team, item, b)) != 0) Refund(team, item);
			if (iError != 0)
			{
				NotifyError(c, iError);
				return;
			}
			SendBuyReply(c, byService, CCache2Cli.__ENUM_FUNCTION_TYPE_ResponseBuyItem__, team, iStoreItemId, b);
		}

		// The chat's paid notice (ChatBox, the megaphone): its price, then the data (the team name and the text) on the chat
		// board of everyone in a channel; the reply sets the totals only.
		private void BuyNotice(Connection c, byte byService, Team team, ShopItem item, CIn kIn)
		{
			int iLen;
			byte[] abData;
			kIn.Pop(out iLen, out abData);
			int iError = Pay(team, item);
			if (iError != 0)
			{
				NotifyError(c, iError);
				return;
			}
			CIn kData = new CIn(abData);
			string strUser = kData.ReadString(kData.ReadInt());
			PostBoardMsg(strUser, kData.ReadString(kData.ReadInt()));
			SendBuyReply(c, byService, CCache2Cli.__ENUM_FUNCTION_TYPE_ResponseBuyItem__, team, item.iItemId, null);
		}

		private void RequestBuyGachaItem(Connection c, byte byService, CIn kIn)
		{
			RequestBuyGacha(c, byService, CCache2Cli.__ENUM_FUNCTION_TYPE_ResponseBuyGachaItem__);
		}

		private void RequestBuyGachaItem2(Connection c, byte byService, CIn kIn)
		{
			RequestBuyGacha(c, byService, CCache2Cli.__ENUM_FUNCTION_TYPE_ResponseBuyGachaItem2__);
		}

		// The lucky ball's second draw: the price of the first prize left in the balls, then the next prize.
		private void RequestBuyGacha(Connection c, byte byService, ushort usReply)
		{
			Team team = TeamOf(c);
			if (team == null) return;
			ShopItem ball = _state.listShop.Find(s => s.iItemId == team.iGachaItemId);
			if (ball == null || team.listGachaPrize.Count == 0)
			{
				SendBuyReply(c, byService, usReply, team, 0, null);
				return;
			}
			ShopItem price = _state.listShop.Find(s => s.iItemId == team.listGachaPrize[0]);
			int iError = price == null ? 0 : Pay(team, price);
			ShopItem prize = _state.listShop.Find(s => s.iItemId == team.listGachaPrize[ball.iNextPrize++ % team.listGachaPrize.Count]);
			COut kPrize = new COut();
			if (iError == 0 && (iError = Deliver(team, prize, kPrize)) != 0 && price != null) Refund(team, price);
			if (iError != 0)
			{
				NotifyError(c, iError);
				return;
			}
			team.iGachaItemId = 0;
			team.listGachaPrize.Clear();
			COut b = new COut().Push((byte)Defines.E_ITEM_RESPONSE_TYPE.BUYITEMLOG).Push((byte)1);
			PushRecord(b, prize.iItemId, kPrize);
			SendBuyReply(c, byService, usReply, team, ball.iItemId, b);
		}

		private static int Pay(Team team, ShopItem item)
		{
			if (team.iFP < item.iPriceFP) return (int)Defines.E_GAME_ERROR_T._FCMM_GAME_ERROR_NOTENOUGHFUND;
			if (team.iGP < item.iPriceGP) return (int)Defines.E_GAME_ERROR_T._FCMM_GAME_ERROR_BILLINGINSUFFICIENTGOLDENBALL;
			team.iFP -= item.iPriceFP;
			team.iGP -= item.iPriceGP;
			return 0;
		}

		private static void Refund(Team team, ShopItem item)
		{
			team.iFP += item.iPriceFP;
			team.iGP += item.iPriceGP;
		}

		// Adds what the item holds and writes its record as LoginNet.SetResponseBuyItem reads it (item type first);
		// a refusal (a full squad) comes back as the error, with nothing added.
		private int Deliver(Team team, ShopItem item, COut b)
		{
			b.Push((byte)item.iItemType);
			switch (item.iItemType)
			{
			case 11:
			case 12:
				if (team.listPlayer.Count + item.iCount > team.iMaxPlayerCount)
					return (int)Defines.E_GAME_ERROR_T._FCMM_GAME_ERROR_INSUFFICIENTPLAYERSLOT;
				b.Push(item.iCount);
				for (int i = 0; i < item.iCount; ++i)
				{
					Player p = NewCard();
					team.listPlayer.Add(p);
					PushPlayer(b, p);
				}
				break;
			case 31:
				team.iDP += item.iCount;
				b.Push(team.iDP);
				break;
			case 33:
			case 34:
				InvenItem inven = AddInven(team, item);
				PushInven(b, inven.iSlot, inven.iItemId, inven.iItemType, inven.iCount, inven.iParam1);
				break;
			case 37:
				team.iMaxPlayerCount += item.iCount;
				b.Push((short)team.iMaxPlayerCount);
				break;
			case TAB_LUCKY:
			case TAB_ROULETTE:
				int iPrize = item.listPrize[item.iNextPrize++ % item.listPrize.Count];
				ShopItem prize = _state.listShop.Find(s => s.iItemId == iPrize);
				b.Push((byte)item.listPrize.Count);
				foreach (int iId in item.listPrize) b.Push(iId);
				if (item.iItemType == TAB_ROULETTE) b.Push(0);
				COut kPrize = new COut();
				int iError = Deliver(team, prize, kPrize);
				if (iError != 0) return iError;
				PushRecord(b, iPrize, kPrize);
				if (item.iItemType == TAB_LUCKY)
				{
					team.iGachaItemId = item.iItemId;
					team.listGachaPrize = new List<int>(item.listPrize);
					team.listGachaPrize.Remove(iPrize);
				}
				break;
			case (int)Defines.E_ITEMTYPE.GOLDENBALL:
				team.iGP += item.iCount;
				b.Push(team.iGP);
				break;
			case (int)Defines.E_ITEMTYPE.GAMEMONEY:
				team.iFP += item.iCount;
				b.Push(team.iFP);
				break;
			case (int)Defines.E_ITEMTYPE.TICKET:
				RefillTickets(team);
				team.tickets.iCount += item.iCount;
				b.Push(1);
				PushInven(b, team.tickets.iSlot, item.iItemId, (int)Defines.E_ITEMTYPE.TICKET, team.tickets.iCount);
				break;
			}
			return 0;
		}

		// An inner record of a wrapper: its length, then the item id and the record.
		private static void PushRecord(COut b, int iItemId, COut kRecord)
		{
			byte[] ab = new COut().Push(iItemId).Push(kRecord.ToArray()).ToArray();
			b.Push(ab.Length).Push(ab);
		}

		private Player NewCard()
		{
			Player template = _state.listCardPool[_state.iNextCardPool++ % _state.listCardPool.Count];
			JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
			Player p = JsonSerializer.Deserialize<Player>(JsonSerializer.Serialize(template, options), options);
			p.ui64Id = _state.ui64NextPlayerId++;
			p.iSlot = 100;
			return p;
		}

		private static InvenItem AddInven(Team team, ShopItem item)
		{
			int iSlot = team.tickets.iSlot;
			foreach (InvenItem i in team.listInven) iSlot = Math.Max(iSlot, i.iSlot);
			InvenItem inven = new InvenItem { iSlot = iSlot + 1, iItemId = item.iItemId, iItemType = item.iItemType, iCount = item.iCount, iParam1 = item.iParam1 };
			team.listInven.Add(inven);
			return inven;
		}

		// A buy reply (ResponseBuyItem and the gacha replies share it): the record, then the golden-ball total as the
		// bonus currency, which the game applies as a total; no record (null) only sets the totals.
		private void SendBuyReply(Connection c, byte byService, ushort usReply, Team team, int iStoreItemId, COut kRecord)
		{
			COut o = new COut().Push(iStoreItemId);
			if (kRecord == null)
				o.Push(0, (byte[])null);
			else
			{
				kRecord.Push((byte)Defines.E_CURRENCY.GOLDENBALL).Push(team.iGP);
				byte[] abRecord = kRecord.ToArray();
				byte[] ab = new COut().Push(abRecord.Length).Push(abRecord).ToArray();
				o.Push(ab.Length, ab);
			}
			o.Push(0).Push(team.iFP).Push(0).Push(team.iDP).Push(0).Push(0, (byte[])null).Push(team.iGP);
			Send(c, byService, usReply, o);
		}

		//-------------------------------------------------------------------
		// The store (real money): the server issues an order number; only the store's charge would credit
		//-------------------------------------------------------------------
		private void RequestBillingCheck(Connection c, byte byService, CIn kIn)
		{
			int iStoreItemId;
			byte byAppStore;
			kIn.Pop(out iStoreItemId).Pop(out byAppStore);
			Team team = TeamOf(c);
			if (team == null) return;
			ShopItem item = _state.listShop.Find(s => s.iItemId == iStoreItemId);
			if (item == null || (item.iItemType != TAB_STORE && item.iItemType != TAB_FLAT))
			{
				NotifyError(c, (int)Defines.E_GAME_ERROR_T._FCMM_GAME_ERROR_BILLINGEXCEPTIONERROR);
				return;
			}
			string strOrder = string.Format("{0}-{1:D6}", c.account.iUserNumber, _state.iNextOrderNum++);
			COut o = new COut().Push(iStoreItemId).Push(iStoreItemId);
			PushBytes(o, strOrder);
			Send(c, byService, CCache2Cli.__ENUM_FUNCTION_TYPE_ResponseBillingCheck__, o);
		}

		//-------------------------------------------------------------------
		// Message service: coupons; the reward arrives as a letter
		//-------------------------------------------------------------------
		private void RequestCoupon(Connection c, byte byService, CIn kIn)
		{
			string strCode = PopString(kIn);
			Team team = TeamOf(c);
			if (team == null) return;
			Coupon coupon = _state.listCoupon.Find(k => k.strCode == strCode);
			int iResult = COUPON_OK;
			if (coupon == null) iResult = COUPON_UNKNOWN;
			else if (team.listCouponUsed.Contains(coupon.strCode)) iResult = COUPON_USED;
			else
			{
				team.listCouponUsed.Add(coupon.strCode);
				Mail mail = new Mail();
				mail.iIndex = team.listMail.Count == 0 ? 1 : team.listMail[team.listMail.Count - 1].iIndex + 1;
				mail.iType = 1;
				mail.strMessage = "COUPON_10_Coupon reward";
				mail.iFP = coupon.iType == 0 ? coupon.iValue : 0;
				mail.iDP = coupon.iType == 1 ? coupon.iValue : 0;
				mail.iRegDate = Clock();
				mail.iExpireDate = mail.iRegDate + 30 * 86400;
				team.listMail.Add(mail);
			}
			Log("   coupon " + strCode + " -> " + iResult);
			COut o = new COut();
			PushBytes(o, strCode);
			Send(c, byService, CMessage2Cli.__ENUM_FUNCTION_TYPE_ResponseCoupon__, o.Push(iResult));
		}
	}
}
