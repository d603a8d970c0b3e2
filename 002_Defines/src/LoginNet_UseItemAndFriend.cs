/*
 * Decodes server reply payloads for store purchases, item use and friend-list operations. It
 * writes the results into SharedData, or passes them to whichever UI screen or singleton is open.
 * Every method reads fields with a cursor in a fixed order that must match the server's layout,
 * because each read advances the cursor. SetResponseBuyItem reads from a caller-supplied cIn by
 * reference, while the other payload handlers first rebind the shared _cIn with SetBuffer.
 * Inventory changes are keyed by sInvenSlotID. The friend-list replies share
 * HomeFriends._iLoadDoneCount to decide when to hide the progress indicator.
 */
using UnityEngine;
using System;
using System.Timers;
using System.Collections.Generic;

public partial class LoginNet : BaseNet
{
	/// <summary>
	/// Reads the type-specific rest of a purchase reply from cIn at its current position, choosing
	/// the layout by iItemType. Every handled branch reads a fixed sequence of fields and ends by
	/// appending one STResponseBuyItems, carrying ResponseBuyItem, a response type and
	/// nStoreItemID, to _listResponseBuyItem. An iItemType with no case reads nothing more and
	/// queues nothing.
	/// </summary>
	void SetResponseBuyItem(int nStoreItemID, int iItemType, ref CIn cIn)
	{
		switch (iItemType)
		{
			// #F01 : 플레이어 카드
		case 11:
			{
				// The payload is a count followed by that many player records.
				// AMiscGame.CreatePlayer advances cIn past each record, and the list travels with
				// the queued response rather than being stored in SharedData.
				List<Defines.STPlayer> listPlayer = new List<Defines.STPlayer>();

				// A count of zero or less skips the loop, so an empty player list is queued.
				int iCount = cIn.ReadInt();
				for (int i = 0; i < iCount; i++)
				{
					listPlayer.Add(AMiscGame.CreatePlayer(ref cIn));
				}

				_listResponseBuyItem.Add(new STResponseBuyItems(ResponseBuyItem, Defines.E_ITEM_RESPONSE_TYPE.BUYITEMPLAYERCARD, nStoreItemID, listPlayer));
			}
			break;

			// #F01 : 매머드 사이즈 플레이어 카드
		case 12:
			{
				// Same layout and handling as case 11; only the queued response type differs.
				List<Defines.STPlayer> listPlayer = new List<Defines.STPlayer>();

				int iCount = cIn.ReadInt();
				for (int i = 0; i < iCount; i++)
				{
					listPlayer.Add(AMiscGame.CreatePlayer(ref cIn));
				}

				_listResponseBuyItem.Add(new STResponseBuyItems(ResponseBuyItem, Defines.E_ITEM_RESPONSE_TYPE.BUYITEMPLAYERCARDGIANT, nStoreItemID, listPlayer));
			}
			break;

			// #F10 : 아이템(팩들)
		case 21:
		case 22:
		case 23:
		case 25:
		case 26:
		case 28:
			{
				// For types 21 to 28 the payload is a count of inventory records. The STInven
				// constructor arguments are evaluated left to right, so the order of the Read
				// calls is the wire order of one record. The thirteenth argument is a literal 0,
				// not a read.
				int iCount = cIn.ReadInt();
				for (int i = 0; i < iCount; i++)
				{
					Defines.STInven stInven = new Defines.STInven(
					cIn.ReadShort(), cIn.ReadInt(), cIn.ReadShort(), cIn.ReadShort(), cIn.ReadInt(),
					cIn.ReadByte(), cIn.ReadShort(), cIn.ReadInt(), cIn.ReadInt(), cIn.ReadInt(),
					cIn.ReadInt(), cIn.ReadInt(), 0, cIn.ReadByte(), cIn.ReadInt(), cIn.ReadInt());
					// Param2 to Param4 come from the item table in SharedData.listItems, matched
					// on item ID, not from the packet. If the ID is missing, those fields keep
					// whatever the constructor set.
					Defines.STItems stItem = SharedData.listItems.Find(
						delegate(Defines.STItems element)
						{ return element._iItemID == stInven.iItemID; });
					if (stItem != null)
					{
						stInven.iParam2Value = stItem._iItemParam2;
						stInven.iParam3Value = stItem._iItemParam3;
						stInven.iParam4Value = stItem._iItemParam4;
					}
					// Replace by slot: the first entry with the same sInvenSlotID is removed and
					// the new record is appended, so the updated slot moves to the end of
					// listInven.
					Defines.STInven stInvenOld = SharedData.listInven.Find(
						delegate(Defines.STInven element)
						{ return element.sInvenSlotID == stInven.sInvenSlotID; });
					if (stInvenOld != null) SharedData.listInven.Remove(stInvenOld);
					SharedData.listInven.Add(stInven);
				}
				// Only the store item ID is queued; the new records are already in
				// SharedData.listInven.
				_listResponseBuyItem.Add(new STResponseBuyItems(ResponseBuyItem, Defines.E_ITEM_RESPONSE_TYPE.BUYITEMPLAYERITEM, nStoreItemID));
			}
			break;

			// #F10 : 아이템 팩들
		case 29:
			{
				// Case 29 repeats the 21–28 layout and slot replacement exactly and queues the
				// same BUYITEMPLAYERITEM type.
				int iCount = cIn.ReadInt();
				for (int i = 0; i < iCount; i++)
				{
					Defines.STInven stInven = new Defines.STInven(
					cIn.ReadShort(), cIn.ReadInt(), cIn.ReadShort(), cIn.ReadShort(), cIn.ReadInt(),
					cIn.ReadByte(), cIn.ReadShort(), cIn.ReadInt(), cIn.ReadInt(), cIn.ReadInt(),
					cIn.ReadInt(), cIn.ReadInt(), 0, cIn.ReadByte(), cIn.ReadInt(), cIn.ReadInt());
					Defines.STItems stItem = SharedData.listItems.Find(
						delegate(Defines.STItems element)
						{ return element._iItemID == stInven.iItemID; });
					if (stItem != null)
					{
						stInven.iParam2Value = stItem._iItemParam2;
						stInven.iParam3Value = stItem._iItemParam3;
						stInven.iParam4Value = stItem._iItemParam4;
					}
					Defines.STInven stInvenOld = SharedData.listInven.Find(
						delegate(Defines.STInven element)
						{ return element.sInvenSlotID == stInven.sInvenSlotID; });
					if (stInvenOld != null) SharedData.listInven.Remove(stInvenOld);
					SharedData.listInven.Add(stInven);
				}
				_listResponseBuyItem.Add(new STResponseBuyItems(ResponseBuyItem, Defines.E_ITEM_RESPONSE_TYPE.BUYITEMPLAYERITEM, nStoreItemID));
			}
			break;

			// #F12 : 아이템
		case 30:
			// Case 30 reads nothing further from cIn.
			_listResponseBuyItem.Add(new STResponseBuyItems(ResponseBuyItem, Defines.E_ITEM_RESPONSE_TYPE.BUYITEM, nStoreItemID));
			break;

			// #F13 : D-Point
		case 31:
			{
				// The server sends the resulting balance, not the amount bought, so iDPoint is
				// overwritten rather than added to.
				int iCash = cIn.ReadInt();
				SharedData.stTeamInfo.iDPoint = iCash;
				_listResponseBuyItem.Add(new STResponseBuyItems(ResponseBuyItem, Defines.E_ITEM_RESPONSE_TYPE.BUYITEMDPOINT, nStoreItemID));
			}
			break;

			// #F14 : 엠블럼
		case 32:
			{
				// Cases 32, 33 and 34 carry exactly one inventory record with no leading count. It
				// replaces any entry in the same slot and is also handed to the queued response.
				Defines.STInven stInvenNew = new Defines.STInven(
					cIn.ReadShort(), cIn.ReadInt(), cIn.ReadShort(), cIn.ReadShort(), cIn.ReadInt(),
					cIn.ReadByte(), cIn.ReadShort(), cIn.ReadInt(), cIn.ReadInt(), cIn.ReadInt(),
					cIn.ReadInt(), cIn.ReadInt(), 0, cIn.ReadByte(), cIn.ReadInt(), cIn.ReadInt());
				Defines.STItems stItem = SharedData.listItems.Find(
					delegate(Defines.STItems element)
					{ return element._iItemID == stInvenNew.iItemID; });
				if (stItem != null)
				{
					stInvenNew.iParam2Value = stItem._iItemParam2;
					stInvenNew.iParam3Value = stItem._iItemParam3;
					stInvenNew.iParam4Value = stItem._iItemParam4;
				}
				Defines.STInven stInven = SharedData.listInven.Find(
					delegate(Defines.STInven element)
					{ return element.sInvenSlotID == stInvenNew.sInvenSlotID; });
				if (stInven != null)
				{
					SharedData.listInven.Remove(stInven);
				}
				SharedData.listInven.Add(stInvenNew);
				_listResponseBuyItem.Add(new STResponseBuyItems(ResponseBuyItem, Defines.E_ITEM_RESPONSE_TYPE.BUYITEMEMBLEMUNIFORM, nStoreItemID, stInvenNew));
			}
			break;

			// #F14 : 유니폼
		case 33:
		case 34:
			{
				// Same single-record handling as case 32, including the BUYITEMEMBLEMUNIFORM
				// response type.
				Defines.STInven stInvenNew = new Defines.STInven(
					cIn.ReadShort(), cIn.ReadInt(), cIn.ReadShort(), cIn.ReadShort(), cIn.ReadInt(),
					cIn.ReadByte(), cIn.ReadShort(), cIn.ReadInt(), cIn.ReadInt(), cIn.ReadInt(),
					cIn.ReadInt(), cIn.ReadInt(), 0, cIn.ReadByte(), cIn.ReadInt(), cIn.ReadInt());
				Defines.STItems stItem = SharedData.listItems.Find(
					delegate(Defines.STItems element)
					{ return element._iItemID == stInvenNew.iItemID; });
				if (stItem != null)
				{
					stInvenNew.iParam2Value = stItem._iItemParam2;
					stInvenNew.iParam3Value = stItem._iItemParam3;
					stInvenNew.iParam4Value = stItem._iItemParam4;
				}
				Defines.STInven stInven = SharedData.listInven.Find(
					delegate(Defines.STInven element)
					{ return element.sInvenSlotID == stInvenNew.sInvenSlotID; });
				if (stInven != null)
				{
					SharedData.listInven.Remove(stInven);
				}
				SharedData.listInven.Add(stInvenNew);
				_listResponseBuyItem.Add(new STResponseBuyItems(ResponseBuyItem, Defines.E_ITEM_RESPONSE_TYPE.BUYITEMEMBLEMUNIFORM, nStoreItemID, stInvenNew));
			}
			break;

			// #F14 : 이름 변경
		case 35:
			{
				// A counted list of records, each replacing its slot as in case 21. The response
				// is queued without the records.
				int iCount = cIn.ReadInt();
				for (int i = 0; i < iCount; i++)
				{
					Defines.STInven stInvenNew = new Defines.STInven(
					cIn.ReadShort(), cIn.ReadInt(), cIn.ReadShort(), cIn.ReadShort(), cIn.ReadInt(),
					cIn.ReadByte(), cIn.ReadShort(), cIn.ReadInt(), cIn.ReadInt(), cIn.ReadInt(),
					cIn.ReadInt(), cIn.ReadInt(), 0, cIn.ReadByte(), cIn.ReadInt(), cIn.ReadInt());
					Defines.STItems stItem = SharedData.listItems.Find(
						delegate(Defines.STItems element)
						{ return element._iItemID == stInvenNew.iItemID; });
					if (stItem != null)
					{
						stInvenNew.iParam2Value = stItem._iItemParam2;
						stInvenNew.iParam3Value = stItem._iItemParam3;
						stInvenNew.iParam4Value = stItem._iItemParam4;
					}
					Defines.STInven stInven = SharedData.listInven.Find(
						delegate(Defines.STInven element)
						{ return element.sInvenSlotID == stInvenNew.sInvenSlotID; });
					if (stInven != null)
					{
						SharedData.listInven.Remove(stInven);
					}
					SharedData.listInven.Add(stInvenNew);
				}
				_listResponseBuyItem.Add(new STResponseBuyItems(ResponseBuyItem, Defines.E_ITEM_RESPONSE_TYPE.BUYITEMCHANGENAME, nStoreItemID));
			}
			break;

			// #F15 : 선수 슬롯
		case 37:
			{
				// Unlike the point branches this field is a short (two bytes), widened to int for
				// iMaxPlayerCount; reading an int here would consume two extra bytes.
				int iCash = cIn.ReadShort();
				SharedData.stTeamInfo.iMaxPlayerCount = iCash;
				_listResponseBuyItem.Add(new STResponseBuyItems(ResponseBuyItem, Defines.E_ITEM_RESPONSE_TYPE.BUYITEMPLAYERCARDSLOT, nStoreItemID));
			}
			break;

			// G-Point
		case (int)Defines.E_ITEMTYPE.GOLDENBALL:
			{
				// GOLDENBALL sends the new balance, which overwrites iGPoint.
				int iCash = cIn.ReadInt();
				SharedData.stTeamInfo.iGPoint = iCash;
				_listResponseBuyItem.Add(new STResponseBuyItems(ResponseBuyItem, Defines.E_ITEM_RESPONSE_TYPE.BUYITEMGPOINT, nStoreItemID));
			}
			break;
		// F-Point 구매
		case (int)Defines.E_ITEMTYPE.GAMEMONEY:
			{
				// GAMEMONEY sends the new balance, which overwrites iFPoint.
				int iCash = cIn.ReadInt();
				SharedData.stTeamInfo.iFPoint = iCash;
				_listResponseBuyItem.Add(new STResponseBuyItems(ResponseBuyItem, Defines.E_ITEM_RESPONSE_TYPE.BUYITEMFUND, nStoreItemID));
			}
			break;
		// ticket 구매
		case (int)Defines.E_ITEMTYPE.TICKET:
			{
				// Tickets merge instead of replacing. A new slot is added with the packet count
				// plus any bonus, while an existing slot only gains catalog counts and the freshly
				// read record is dropped.
				int iCount = cIn.ReadInt();
				for (int i = 0; i < iCount; i++)
				{
					Defines.STInven stInvenNew = new Defines.STInven(
					cIn.ReadShort(), cIn.ReadInt(), cIn.ReadShort(), cIn.ReadShort(), cIn.ReadInt(),
					cIn.ReadByte(), cIn.ReadShort(), cIn.ReadInt(), cIn.ReadInt(), cIn.ReadInt(),
					cIn.ReadInt(), cIn.ReadInt(), 0, cIn.ReadByte(), cIn.ReadInt(), cIn.ReadInt());

					Defines.STItems stItem = SharedData.listItems.Find(
						delegate(Defines.STItems element)
						{ return element._iItemID == stInvenNew.iItemID; });
					// Stays null unless the main item is in the catalog and its _iBonusItemID also
					// matches a catalog entry.
					Defines.STItems stItemBonus = null;
					if (stItem != null)
					{
						stInvenNew.iParam2Value = stItem._iItemParam2;
						stInvenNew.iParam3Value = stItem._iItemParam3;
						stInvenNew.iParam4Value = stItem._iItemParam4;

						stItemBonus = SharedData.listItems.Find(
						delegate(Defines.STItems element)
						{ return element._iItemID == stItem._iBonusItemID; });
						if (stItemBonus != null)
						{
							// For a new slot the bonus count is added to the packet's count.
							// Example: packet count 10 plus bonus _iItemCount 2 gives 12; each
							// count is cast to short before adding.
							stInvenNew.sItemCount += (short)stItemBonus._iItemCount;
						}
					}

					// For an existing slot the catalog count and then the bonus count are added.
					// Example: existing 5, item _iItemCount 10, bonus 2 gives 17.
					Defines.STInven stInven = SharedData.listInven.Find(
						delegate(Defines.STInven element)
						{ return element.sInvenSlotID == stInvenNew.sInvenSlotID; });
					if (stInven != null)
					{
						// A slot that already exists for an item missing from listItems gets no
						// item count added.
						if (stItem != null) stInven.sItemCount += (short)stItem._iItemCount;

						if (stItemBonus != null)
						{
							stInven.sItemCount += (short)stItemBonus._iItemCount;
						}
					}
					else
					{
						SharedData.listInven.Add(stInvenNew);
					}
				}

				// Recalculated once after every record in the reply is merged, so the ticket total
				// reflects all updated slots.
				HomeTopTicket.CalcTicketCount();

				_listResponseBuyItem.Add(new STResponseBuyItems(ResponseBuyItem, Defines.E_ITEM_RESPONSE_TYPE.BUYITEMTICKET, nStoreItemID));
			}
			break;
		// 정액 아이템 구매
		case 96:
			{
				// Case 96 takes a counted list of records. Only Param4 is copied from the catalog,
				// and byIsuse is forced to 1 before the slot is replaced.
				int iCount = cIn.ReadInt();
				for (int i = 0; i < iCount; i++)
				{
					Defines.STInven stInvenNew = new Defines.STInven(
					cIn.ReadShort(), cIn.ReadInt(), cIn.ReadShort(), cIn.ReadShort(), cIn.ReadInt(),
					cIn.ReadByte(), cIn.ReadShort(), cIn.ReadInt(), cIn.ReadInt(), cIn.ReadInt(),
					cIn.ReadInt(), cIn.ReadInt(), 0, cIn.ReadByte(), cIn.ReadInt(), cIn.ReadInt());

					Defines.STItems stItem = SharedData.listItems.Find(
						delegate(Defines.STItems element)
						{ return element._iItemID == stInvenNew.iItemID; });
					if (stItem != null)
					{
						stInvenNew.iParam4Value = stItem._iItemParam4;
					}
					stInvenNew.byIsuse = 1;	// 사용 처리된 아이템으로 설정

					Defines.STInven stInvenOld = SharedData.listInven.Find(
						delegate(Defines.STInven element)
						{ return element.sInvenSlotID == stInvenNew.sInvenSlotID; });
					if (stInvenOld != null) SharedData.listInven.Remove(stInvenOld);
					SharedData.listInven.Add(stInvenNew);
				}

				_listResponseBuyItem.Add(new STResponseBuyItems(ResponseBuyItem, Defines.E_ITEM_RESPONSE_TYPE.BUYITEMFLATITEM, nStoreItemID));
			}
			break;
		}
	}

	/// <summary>
	/// Rebinds the shared _cIn to pchUseInfo and reads a leading short item kind that picks the
	/// payload layout. Unknown kinds read nothing more, and the method returns true in every case.
	/// </summary>
	public override bool ResponseUseItem(short iInvenSlotID, int nLenUseInfo, byte[] pchUseInfo)
	{
		_cIn.SetBuffer(pchUseInfo);

		// #eb Item Kind
		short sItemKindID = _cIn.ReadShort();

		switch (sItemKindID)
		{
			// #eb 카드에 경험치를 준다.
		case 21:
			{
				// All four fields are read before the scene check, so the payload is consumed even
				// when neither SCard nor SSquad is the current scene and the result is dropped.
				ulong ullCardPlayerID = _cIn.ReadUint64();
				byte byCardPosID = _cIn.ReadByte();
				short sLeft1ExpCardCount = _cIn.ReadShort();
				short sLeft2ExpCardCount = _cIn.ReadShort();

				try
				{
					// Scene dispatch compares GetScene().name with a fixed string and casts on a
					// match. Any exception from the lookup, cast or handler is caught and logged,
					// so it does not leave this method.
					if (GetScene().name.CompareTo("SCard") == 0)
					{
						((SCard)GetScene()).ResponseUseItemPlayerItem21(ullCardPlayerID, byCardPosID, sLeft1ExpCardCount, sLeft2ExpCardCount);
					}
					else if (GetScene().name.CompareTo("SSquad") == 0)
					{
						((SSquad)GetScene()).ResponseUseItemPlayerItem21(ullCardPlayerID, byCardPosID, sLeft1ExpCardCount, sLeft2ExpCardCount);
					}
				}
				catch (Exception e) { Debug.LogError("error : " + e.ToString()); }
			}
			break;

			// #eb Card Number를 바꾸는 아이템
		case 22:
			{
				// Case 22 is forwarded only to SCard.
				ulong ullCardPlayerID = _cIn.ReadUint64();
				int iAfterPosition = _cIn.ReadInt();
				int ibeforePosition = _cIn.ReadInt();
				short sNewPosi = _cIn.ReadShort();
				short sCeckChange = _cIn.ReadShort();

				try
				{
					if (GetScene().name.CompareTo("SCard") == 0)
					{
						((SCard)GetScene()).ResponseUseItemPlayerItem22(ullCardPlayerID, iAfterPosition, ibeforePosition, sNewPosi, sCeckChange);
					}
				}
				catch (Exception e) { Debug.LogError("error : " + e.ToString()); }
			}
			break;

			// #eb 카드에 보너스 스탯을 준다.
		case 23:
		case 26:
			{
				// Cases 23 and 26 share a layout: card ID, bonus stat type, then 16 single-byte
				// values into iSaveStat and 24 into iAllStat, each widened to int. The handler
				// takes iAllStat before iSaveStat, the reverse of the read order.
				ulong ullCardPlayerID = _cIn.ReadUint64();
				byte byBonusStatType = _cIn.ReadByte();

				int[] iSaveStat = new int[16];
				for (int i = 0; i < iSaveStat.Length; i++)
				{
					iSaveStat[i] = _cIn.ReadByte();
				}
				int[] iAllStat = new int[24];
				for (int i = 0; i < iAllStat.Length; i++)
				{
					iAllStat[i] = _cIn.ReadByte();
				}

				short sIncLimitCount = _cIn.ReadShort();
				short sInvenItemCount = _cIn.ReadShort();

				try
				{
					if (GetScene().name.CompareTo("SCard") == 0)
					{
						((SCard)GetScene()).ResponseUseItemPlayerItem2326(ullCardPlayerID, byBonusStatType, iAllStat, iSaveStat, sIncLimitCount, sInvenItemCount);
					}
				}
				catch (Exception e) { Debug.LogError("error : " + e.ToString()); }
			}
			break;

			// #eb 카드를 강화한다.
		case 25:
			{
				// The slot ID here comes from the payload. pchResult is a byte block prefixed by
				// its length iLenResult, and the fields after it are only aligned if that length
				// is read exactly.
				short sInvenSlotID = _cIn.ReadShort();
				short sCount = _cIn.ReadShort();
				int iNextCardID = _cIn.ReadInt();
				int iPrevCardID = _cIn.ReadInt();
				int iPowerUpCount = _cIn.ReadInt();
				long lNewCardPlayerID = (long)_cIn.ReadUint64();
				long lPrevCardPlayerID = (long)_cIn.ReadUint64();
				byte byResult = _cIn.ReadByte();
				int iLenResult = _cIn.ReadInt();
				byte[] pchResult = _cIn.ReadBytes(iLenResult);
				byte byLevel = _cIn.ReadByte();
				byte byType = _cIn.ReadByte();
				int iExp = _cIn.ReadInt();

				try
				{
					Defines.STInven stInven = SharedData.listInven.Find(
						delegate(Defines.STInven element)
						{ return element.sInvenSlotID == sInvenSlotID; });
					// The inventory update runs before the scene check, so it applies even when
					// SCard is not open. A positive remaining count overwrites the slot's count,
					// zero or below removes the slot, and a missing slot changes nothing.
					if (stInven != null)
					{
						if (0 < sCount) stInven.sItemCount = sCount;
						else SharedData.listInven.Remove(stInven);
					}

					if (GetScene().name.CompareTo("SCard") == 0)
					{
						((SCard)GetScene()).ResponsePowerUp2(iNextCardID, iPrevCardID, iPowerUpCount, lNewCardPlayerID, lPrevCardPlayerID, byResult, iLenResult, pchResult, byLevel, byType, iExp);
					}
				}
				catch (Exception e) { Debug.LogError("error : " + e.ToString()); }
			}
			break;

		case 28:	// 낡은 카드로 교체
			{
				// Same remaining-count rule as case 25, but outside any try block. Afterwards, if
				// a CardMenuEvaluation instance exists, it gets SetEvaluation(false).
				short sInvenSlotID = _cIn.ReadShort();
				short sCount = _cIn.ReadShort();

				Defines.STInven stInven = SharedData.listInven.Find(
					delegate(Defines.STInven element)
					{ return element.sInvenSlotID == sInvenSlotID; });
				if (stInven != null)
				{
					if (0 < sCount) stInven.sItemCount = sCount;
					else SharedData.listInven.Remove(stInven);
				}

				if (CardMenuEvaluation._this)
				{
					CardMenuEvaluation._this.SetEvaluation(false);
				}
			}
			break;
		case 29: // 선수카드 교환 (양도/양수)
			{
				// The inventory list is not changed here; the slot and count go to InTrade. After
				// the received player record, two ints are read only to keep the cursor aligned.
				short sInvenSlotID = _cIn.ReadShort();
				short sCount = _cIn.ReadShort();

				// 양수받은 선수 정보
				Defines.STPlayer stAddPlayer = AMiscGame.CreatePlayer(ref _cIn);
				_cIn.ReadInt();
				_cIn.ReadInt();
				// The F-point and D-point balances are overwritten even when no InTrade instance
				// is open.
				SharedData.stTeamInfo.iFPoint = _cIn.ReadInt();
				SharedData.stTeamInfo.iDPoint = _cIn.ReadInt();

				if (InTrade._this)
				{
					InTrade._this.ResponseTradeCard(stAddPlayer, sInvenSlotID, sCount);
				}
			}
			break;

			//#F16 : 버프
		case 32:
			{
				// Case 32 is forwarded only to the ChangeBuffs scene.
				short sInvenSlotID = _cIn.ReadShort();
				short sCount = _cIn.ReadShort();
				int iBuffID = _cIn.ReadInt();
				int iBuffValue = _cIn.ReadInt();

				try
				{
					if (GetScene().name.CompareTo("ChangeBuffs") == 0)
					{
						((ChangeBuffs)GetScene()).ResponseUseItemBuff(sInvenSlotID, sCount, iBuffID, iBuffValue);
					}
				}
				catch (Exception e) { Debug.LogError("error : " + e.ToString()); }
			}
			break;

			//#F16 : 엠블럼
		case 33:
			{
				// Case 33 is forwarded only to the ChangeEmblems scene.
				short sInvenSlotID = _cIn.ReadShort();
				short sCount = _cIn.ReadShort();

				try
				{
					if (GetScene().name.CompareTo("ChangeEmblems") == 0)
					{
						((ChangeEmblems)GetScene()).ResponseUseItemEmblem(sInvenSlotID, sCount);
					}
				}
				catch (Exception e) { Debug.LogError("error : " + e.ToString()); }
			}
			break;

		case 34:
			{
				// Same two-field layout as case 33, forwarded to ChangeUniforms through its
				// ResponseUseItemEmblem method.
				short sInvenSlotID = _cIn.ReadShort();
				short sCount = _cIn.ReadShort();

				try
				{
					if (GetScene().name.CompareTo("ChangeUniforms") == 0)
					{
						((ChangeUniforms)GetScene()).ResponseUseItemEmblem(sInvenSlotID, sCount);
					}
				}
				catch (Exception e) { Debug.LogError("error : " + e.ToString()); }
			}
			break;
		}

		return true;

	}

	// #F30 : 친구 팀 리스트 응답
	public override bool ResponseListFriend(int nLenFriendInfo, byte[] pszFriendInfo)
	{
		// Unlike ResponseListRFriend, this payload has no leading error code. It starts with an
		// unsigned friend count; comparing the int index with the uint count promotes both to
		// long.
		_cIn.SetBuffer(pszFriendInfo);
		{
			// 친구로 설정된 객체 수
			List<Defines.STFriend> _listFriend = new List<Defines.STFriend>();

			uint uiFriendCnt = _cIn.ReadUint();
			for (int i = 0; i < uiFriendCnt; i++)
			{
				Defines.STFriend stFriend = new Defines.STFriend();
				stFriend._iFriendTeamID = _cIn.ReadInt();
				stFriend._iFriendUserNumber = _cIn.ReadInt();
				// Each string is preceded by its int length. The length is read first as the
				// argument, then the string itself.
				stFriend._strFriendLoginID = _cIn.ReadString(_cIn.ReadInt());
				stFriend._strFriendTeamName = _cIn.ReadString(_cIn.ReadInt());
				stFriend._sFriendEmblemID = _cIn.ReadShort();
				stFriend._iLastConnectTime = _cIn.ReadInt();
				stFriend._byFriendType = _cIn.ReadByte();
				stFriend._byFriendAllow = _cIn.ReadByte();
				stFriend._iFriendAllowDate = _cIn.ReadInt();
				stFriend._iFriendRegDate = _cIn.ReadInt();
				stFriend._iSocialSendDate = _cIn.ReadInt();
				stFriend._iFriendlyLeagueDate = _cIn.ReadInt();
				stFriend._byFriendAllowType = _cIn.ReadByte();

				// A login ID of the form "x@y" fills the platform type and ID. One with no '@' or
				// more than one leaves both unset.
				string[] strArray = stFriend._strFriendLoginID.Split('@');
				if (strArray != null && strArray.Length == 2)
				{
					stFriend._strPlatformType = strArray[0];
					stFriend._strPlatformID = strArray[1];
				}
				_listFriend.Add(stFriend);
			}

			// 강제로 친구 추가됨
			int iFriendStatus = _cIn.ReadByte();

			// 우호리그 콤보박스 친구 리스트가 하나씩 밀려서 출력 됨...
			if (null != HomeFriends._this)
			{
				// 하루 친구리그 카운트 수정(친구매치 대기중인 것만 클라이언트에서 셈함.)
				HomeFriends._this._dicLast24h.Clear();
				// Rebuilds _dicLast24h after clearing it. Every schedule entry that is
				// USERFRIENDLY and HOME adds one to its opponent team ID. Example: two such
				// entries against team 7 and one against team 9 give {7: 2, 9: 1}. Only game type
				// and home/away are checked here.
				for (int i = 0; i < SharedData.listSchedule.Count; i++)
				{
					Defines.STSchedule stSchedule = SharedData.listSchedule[i];
					if (stSchedule.eGameType == Defines.E_GAMESTYPE.USERFRIENDLY && stSchedule.eHomeAway == Defines.E_HOMEAWAY.HOME)
					{
						uint uiTeamID = stSchedule.uiTeamID;
						if (!HomeFriends._this._dicLast24h.ContainsKey(uiTeamID)) HomeFriends._this._dicLast24h.Add(uiTeamID, 1);
						else ++HomeFriends._this._dicLast24h[uiTeamID];
					}
				}

				// The counts are rebuilt before this call, so the screen sees current values when
				// it receives the list.
				HomeFriends._this.ResponseListFriend(_listFriend, iFriendStatus);

				// 로딩처리에서 서버 쪽 슬로우 문제로 준비가 안 된 경우가 있어서 강제로 UI 처리
				HomeFriends._this._iLoadDoneCount++;
				// _iLoadDoneCount is shared with ResponseListRFriend, and the progress indicator
				// is hidden only once it exceeds 1. If it starts at 0, whichever of the two
				// replies arrives second hides it, in either order.
				if (HomeFriends._this._iLoadDoneCount > 1) AMisc.Progress(false);
			}
		}
		return true;
	}

	// #F35 : 래더 팀 리스트 응답
	public override bool ResponseListRFriend(int nLenRFriendInfo, byte[] pszRFriendInfo)
	{
		// A non-zero leading error code shows a three-second toast and returns false before any
		// record is read. HomeFriends then gets no list and its load counter is not incremented.
		_cIn.SetBuffer(pszRFriendInfo);
		int iErrCode = (int)_cIn.ReadUint();
		if (0 != iErrCode)
		{
			BaseScene.Toast("ResponseListRFriend Error " + iErrCode, 3.0f);
			return false;
		}

		// 친구로 설정된 객체 수
		List<Defines.STFriend> _listRFriend = new List<Defines.STFriend>();
		// The record layout differs from the friend list: after the last-connect time come game
		// type, level and nation instead of the relation and date fields.
		uint uiRFriendCnt = _cIn.ReadUint();
		for (int i=0;i<uiRFriendCnt;i++)
		{
			Defines.STFriend stFriend = new Defines.STFriend();
			stFriend._iFriendTeamID = _cIn.ReadInt();
			stFriend._iFriendUserNumber = _cIn.ReadInt();
			stFriend._strFriendLoginID = _cIn.ReadString(_cIn.ReadInt());
			stFriend._strFriendTeamName = _cIn.ReadString(_cIn.ReadInt());
			stFriend._sFriendEmblemID	= _cIn.ReadShort();
			stFriend._iLastConnectTime	= _cIn.ReadInt();
			stFriend._iGameType			= _cIn.ReadInt();
			stFriend._iGamesLevel		= _cIn.ReadInt();
			stFriend._sNation			= _cIn.ReadShort();

			string []strArray = stFriend._strFriendLoginID.Split('@');
			if ( strArray != null && strArray.Length == 2)
			{
				stFriend._strPlatformType	= strArray[0];
				stFriend._strPlatformID		= strArray[1];
			}
			_listRFriend.Add(stFriend);
		}

		if (null != HomeFriends._this)
		{
			HomeFriends._this.ResponseListRFriend(_listRFriend);

			// 로딩처리에서 서버 쪽 슬로우 문제로 준비가 안 된 경우가 있어서 강제로 UI 처리
			HomeFriends._this._iLoadDoneCount++;
			// Same load-counter rule as ResponseListFriend.
			if (HomeFriends._this._iLoadDoneCount > 1) AMisc.Progress(false);
		}
		return true;
	}

	// #F31 : 친구 경기 시작 응답(친구리그 친구와 시작할때)
	public override bool ResponseFriendMatch(int nTeamId1, int nTeamId2, int nGamesId, int nScheduleId, int nGamesType, int nTime)
	{
		// A schedule entry must match both the schedule and game IDs. Only when none exists is a
		// new READY entry built, so a repeated reply adds nothing.
		Defines.STSchedule stSchedule = SharedData.listSchedule.Find(
			delegate(Defines.STSchedule element) { return element.iScheduleID == nScheduleId && element.iGameID == nGamesId; });
		if (null == stSchedule)
		{
			stSchedule = new Defines.STSchedule();
			stSchedule.eResult = Defines.E_RESULT.READY;
			stSchedule.iGameID = nGamesId;
			stSchedule.iScheduleID = nScheduleId;
			stSchedule.eGameType = (Defines.E_GAMESTYPE)nGamesType;
			stSchedule.lTime = nTime;
			stSchedule.time = new T3Time(stSchedule.lTime);
			stSchedule.eHomeAway = Defines.E_HOMEAWAY.HOME;
			// The opponent details come from the friend currently selected on HomeFriends, when
			// that screen is open; the friend's team ID comes with the reply.
			stSchedule.uiTeamID = (uint)nTeamId2;
			// If HomeFriends is not open, the emblem, team name and user number keep their
			// defaults.
			if (null != HomeFriends._this)
			{
				stSchedule.iEmblem = HomeFriends._this._stFriendSelect._sFriendEmblemID;
				stSchedule.strTeamName = HomeFriends._this._stFriendSelect._strFriendTeamName;
				stSchedule.iUserNumber = HomeFriends._this._stFriendSelect._iFriendUserNumber;
			}
			stSchedule.eReward = Defines.E_REWARD_ICON.HIDE;

			// eHomeAway is set to HOME just above, so the friend lineup goes into byLineUp1.
			if (stSchedule.eHomeAway == Defines.E_HOMEAWAY.HOME)
			{
				stSchedule.byLineUp1 = SharedData.stTeamInfo.byFriendLineUp;
				stSchedule.byLineUp2 = 0;
			}
			else
			{
				stSchedule.byLineUp1 = 0;
				stSchedule.byLineUp2 = SharedData.stTeamInfo.byFriendLineUp;
			}

			SharedData.listSchedule.Add(stSchedule);
			// The list is re-sorted by ascending lTime so the new match sits in time order.
			// List.Sort is not stable, so entries with equal times may swap.
			SharedData.listSchedule.Sort(delegate(Defines.STSchedule a, Defines.STSchedule b) { return a.lTime.CompareTo(b.lTime); });
		}

		if (null != HomeFriends._this)
		{
			// HomeFriends is notified whether the entry was found or newly built, and the progress
			// indicator is hidden either way.
			HomeFriends._this.ResponseFriendMatch(nTeamId1, nTeamId2, nGamesId, nScheduleId, nGamesType, nTime);
		}
		AMisc.Progress(false);
		return true;
	}
	// #F32 : 친구 팀 삭제 응답
	public override bool ResponseDelFriend(int nFriendTeamId)
	{
		// Forwards to HomeFriends if it is open, then hides the progress indicator.
		if (null != HomeFriends._this)
		{
			HomeFriends._this.ResponseDelFriend(nFriendTeamId);
		}
		AMisc.Progress(false);
		return true;
	}
	// #F33 : 친구 팀 등록 응답
	public override bool ResponseAddFriend(int nFriendTeamId)
	{
		// Unlike the neighbouring handlers, this one does not touch the progress indicator.
		if (null != HomeFriends._this)
		{
			HomeFriends._this.ResponseAddFriend(nFriendTeamId);
		}
		return true;
	}
	// #F34 : 친구 수락 응답
	public override bool ResponseAllowFriend(int nFriendTeamId)
	{
		// Forwards to HomeFriends if it is open, then hides the progress indicator.
		if (null != HomeFriends._this)
		{
			HomeFriends._this.ResponseAllowFriend(nFriendTeamId);
		}

		AMisc.Progress(false);
		return true;
	}
	// 친구하트 보냄 응답
	public override bool ResponseSendFriendPoint(int nFriendTeamId)
	{
		// Forwards to HomeFriends if it is open, then hides the progress indicator.
		if (null != HomeFriends._this)
		{
			HomeFriends._this.ResponseSendFriendPoint(nFriendTeamId);
		}

		AMisc.Progress(false);
		return true;
	}
	// 팀명으로 친구 검색
	public override bool ResponseSearchFriend(int nLenFriendName, byte[] pszFriendName, int nLenFriendInfo, byte[] pszFriendInfo)
	{
		// Only pszFriendInfo is parsed.
		_cIn.SetBuffer(pszFriendInfo);
		{
			byte byFriendExist = _cIn.ReadByte();
			Defines.STFriend stFriend = null;
			// A leading byte of 1 means a record follows; any other value leaves stFriend null,
			// and that null is what HomeFriends receives. The record matches the
			// ResponseListRFriend layout plus a trailing _byIsFriend byte.
			if (byFriendExist == 1)
			{
				stFriend = new Defines.STFriend();
				stFriend._iFriendTeamID = _cIn.ReadInt();
				stFriend._iFriendUserNumber = _cIn.ReadInt();
				stFriend._strFriendLoginID = _cIn.ReadString(_cIn.ReadInt());
				stFriend._strFriendTeamName = _cIn.ReadString(_cIn.ReadInt());
				stFriend._sFriendEmblemID	= _cIn.ReadShort();
				stFriend._iLastConnectTime	= _cIn.ReadInt();
				stFriend._iGameType			= _cIn.ReadInt();
				stFriend._iGamesLevel		= _cIn.ReadInt();
				stFriend._sNation			= _cIn.ReadShort();
				stFriend._byIsFriend		= _cIn.ReadByte();

				string []strArray = stFriend._strFriendLoginID.Split('@');
				if ( strArray != null && strArray.Length == 2)
				{
					stFriend._strPlatformType	= strArray[0];
					stFriend._strPlatformID		= strArray[1];
				}
			}

			if (null != HomeFriends._this)
			{
				HomeFriends._this.ResponseSearchFriend(stFriend);
			}
		}
		// The progress indicator is hidden whether or not a match was found or HomeFriends is
		// open.
		AMisc.Progress(false);
		return true;
	}
}
