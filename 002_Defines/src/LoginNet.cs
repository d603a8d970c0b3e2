/*
 * Turns server replies into client state: each handler points the shared reader _cIn at its byte
 * buffer with SetBuffer and then reads fields in the fixed order the sender wrote them. The
 * results are either stored in SharedData (inventory, buff slots, achievement flags) or built into
 * lists and records. They are then handed to whichever screen is open, found either by a non-null
 * static _this or Instance, or by the current scene's name. Most forwarding sits in an empty
 * catch, so a failing screen never stops the handler from returning. Every shown handler returns
 * true, except the ranking handlers, which return false on an empty buffer.
 */
using Defines;
using System;
using System.Collections.Generic;
using UnityEngine;
public partial class LoginNet : BaseNet
{
	public override bool ResponseInven(int nLenInvenInfo, byte[] pchInvenInfo)
	{
		// The buff slots are cleared before parsing, so a buff survives only if this packet holds
		// an in-use qualifying item. With an empty buffer they stay 0, while listInven keeps its
		// old contents.
		SharedData.iBuffFP = 0;
		SharedData.iBuffDP = 0;
		if (nLenInvenInfo != 0)
		{
			this._cIn.SetBuffer(pchInvenInfo);
			// listInven is cleared only once data has arrived, and only after the reader has been
			// pointed at the new buffer.
			SharedData.listInven.Clear();
			int num = (int)this._cIn.ReadShort();
			for (int i = 0; i < num; i++)
			{
				// C# evaluates arguments left to right, so this sequence of reads is the wire
				// layout of one entry: short, int, short, short, int, byte, short, five ints, a
				// byte and two ints. The literal 0 is not read from the buffer.
				Defines.STInven sTInven = new Defines.STInven(this._cIn.ReadShort(), this._cIn.ReadInt(), this._cIn.ReadShort(), this._cIn.ReadShort(), this._cIn.ReadInt(), this._cIn.ReadByte(), this._cIn.ReadShort(), this._cIn.ReadInt(), this._cIn.ReadInt(), this._cIn.ReadInt(), this._cIn.ReadInt(), this._cIn.ReadInt(), 0, this._cIn.ReadByte(), this._cIn.ReadInt(), this._cIn.ReadInt());
				// A linear search of the item catalogue for each entry. It returns null when the
				// ID is unknown.
				Defines.STItems sTItems = SharedData.listItems.Find((Defines.STItems element) => element._iItemID == sTInven.iItemID);
				if (sTItems != null)
				{
					// Parameters 2 to 4 come from the catalogue entry and replace whatever the
					// constructor set.
					sTInven.iParam2Value = sTItems._iItemParam2;
					sTInven.iParam3Value = sTItems._iItemParam3;
					sTInven.iParam4Value = sTItems._iItemParam4;
				}
				// The entry is added even when the catalogue lookup failed, so the list count
				// always equals the count sent by the server.
				SharedData.listInven.Add(sTInven);
				if (sTItems == null)
				{
					Debug2.Log(string.Format("[LoginNet::ResponseInven][Item is failed.][Item Id:{0}]", sTInven.iItemID));
				}
				else if (sTItems != null && sTItems._iItemType == 32 && (int)sTInven.byIsuse == 1)
				{
					// Only in-use items of type 32 reach here. iParam1Value 1 fills the FP slot, 2
					// fills the DP slot, and other values are ignored. If several items qualify,
					// the last one in the packet wins.
					if (sTInven.iParam1Value == 1)
					{
						SharedData.iBuffFP = sTItems._iResImageID;
						// Remaining time is rounded up to whole days. With end = now+1 the result
						// is 0/86400+1 = 1; with end = now+86400 it is 86399/86400+1 = 1; with end
						// = now+86401 it is 2. Integer division truncates toward zero, so an end
						// equal to now still gives 1, and an end one day past gives 0.
						SharedData.iBuffFPLeftDay = (sTInven.iItemUseEndDate - SharedData.iServerTimeSec - 1) / 86400 + 1;
						// The cap is the catalogue's parameter 3 in seconds, floored to whole
						// days; for example 7*86400+100 gives 7.
						SharedData.iBuffFPLeftDayMax = sTItems._iItemParam3 / 86400;
						// The clamp keeps the shown remaining days from exceeding the item's full
						// length.
						if (SharedData.iBuffFPLeftDayMax < SharedData.iBuffFPLeftDay)
						{
							SharedData.iBuffFPLeftDay = SharedData.iBuffFPLeftDayMax;
						}
					}
					else if (sTInven.iParam1Value == 2)
					{
						SharedData.iBuffDP = sTItems._iResImageID;
						// Same rounding and clamp as the FP slot, applied to the DP slot.
						SharedData.iBuffDPLeftDay = (sTInven.iItemUseEndDate - SharedData.iServerTimeSec - 1) / 86400 + 1;
						SharedData.iBuffDPLeftDayMax = sTItems._iItemParam3 / 86400;
						if (SharedData.iBuffDPLeftDayMax < SharedData.iBuffDPLeftDay)
						{
							SharedData.iBuffDPLeftDay = SharedData.iBuffDPLeftDayMax;
						}
					}
				}
			}
		}
		// Only the first open screen in this order is told about the change. Any exception it
		// raises is swallowed, and the stored inventory stands either way.
		try
		{
			if (null != STour._this)
			{
				STour._this.ResponseInven();
			}
			else if (null != SRank._this)
			{
				SRank._this.ResponseInven();
			}
			else if (null != SDailyRank._this)
			{
				SDailyRank._this.ResponseInven();
			}
			else if (SChallengeNation._this != null)
			{
				SChallengeNation._this.ResponseInven();
			}
		}
		catch
		{
		}
		Debug2.Log(">>>> ResponseInven >> " + SharedData.listInven.Count);
		return true;
	}

	/// <summary>
	/// Parses exactly as ResponseInven and updates the same shared state. The only difference is
	/// that GlobalHome is added as the last screen in the dispatch chain.
	/// </summary>
	public override bool ResponseInven2(int nLenInvenInfo, byte[] pchInvenInfo)
	{
		SharedData.iBuffFP = 0;
		SharedData.iBuffDP = 0;
		// As in ResponseInven, a zero length leaves listInven untouched but still clears both buff
		// slots.
		if (nLenInvenInfo != 0)
		{
			this._cIn.SetBuffer(pchInvenInfo);
			SharedData.listInven.Clear();
			int num = (int)this._cIn.ReadShort();
			for (int i = 0; i < num; i++)
			{
				// The same wire layout as ResponseInven, so a layout change must be made in both
				// handlers.
				Defines.STInven sTInven = new Defines.STInven(this._cIn.ReadShort(), this._cIn.ReadInt(), this._cIn.ReadShort(), this._cIn.ReadShort(), this._cIn.ReadInt(), this._cIn.ReadByte(), this._cIn.ReadShort(), this._cIn.ReadInt(), this._cIn.ReadInt(), this._cIn.ReadInt(), this._cIn.ReadInt(), this._cIn.ReadInt(), 0, this._cIn.ReadByte(), this._cIn.ReadInt(), this._cIn.ReadInt());
				Defines.STItems sTItems = SharedData.listItems.Find((Defines.STItems element) => element._iItemID == sTInven.iItemID);
				if (sTItems != null)
				{
					sTInven.iParam2Value = sTItems._iItemParam2;
					sTInven.iParam3Value = sTItems._iItemParam3;
					sTInven.iParam4Value = sTItems._iItemParam4;
				}
				SharedData.listInven.Add(sTInven);
				if (sTItems == null)
				{
					Debug2.Log(string.Format("[LoginNet::ResponseInven][Item is failed.][Item Id:{0}]", sTInven.iItemID));
				}
				else if (sTItems != null && sTItems._iItemType == 32 && (int)sTInven.byIsuse == 1)
				{
					// Same slot choice as ResponseInven: 1 means FP, 2 means DP, and the last
					// qualifying item wins.
					if (sTInven.iParam1Value == 1)
					{
						SharedData.iBuffFP = sTItems._iResImageID;
						// Rounded-up remaining days, then clamped to the catalogue length in whole
						// days just below.
						SharedData.iBuffFPLeftDay = (sTInven.iItemUseEndDate - SharedData.iServerTimeSec - 1) / 86400 + 1;
						SharedData.iBuffFPLeftDayMax = sTItems._iItemParam3 / 86400;
						if (SharedData.iBuffFPLeftDayMax < SharedData.iBuffFPLeftDay)
						{
							SharedData.iBuffFPLeftDay = SharedData.iBuffFPLeftDayMax;
						}
					}
					else if (sTInven.iParam1Value == 2)
					{
						SharedData.iBuffDP = sTItems._iResImageID;
						SharedData.iBuffDPLeftDay = (sTInven.iItemUseEndDate - SharedData.iServerTimeSec - 1) / 86400 + 1;
						SharedData.iBuffDPLeftDayMax = sTItems._iItemParam3 / 86400;
						if (SharedData.iBuffDPLeftDayMax < SharedData.iBuffDPLeftDay)
						{
							SharedData.iBuffDPLeftDay = SharedData.iBuffDPLeftDayMax;
						}
					}
				}
			}
		}
		try
		{
			if (null != STour._this)
			{
				STour._this.ResponseInven();
			}
			else if (null != SRank._this)
			{
				SRank._this.ResponseInven();
			}
			else if (null != SDailyRank._this)
			{
				SDailyRank._this.ResponseInven();
			}
			else if (SChallengeNation._this != null)
			{
				SChallengeNation._this.ResponseInven();
			}
			else if (null != GlobalHome._this)
			{
				GlobalHome._this.ResponseInven();
			}
		}
		catch
		{
		}
		Debug2.Log(">>>> ResponseInven >> " + SharedData.listInven.Count);
		return true;
	}

	/// <summary>
	/// Routes by the active scene's name. If the scene object is not of the matching type, the
	/// as-cast yields null, and the resulting exception is swallowed by the catch. In scenes not
	/// listed here, the reply is dropped.
	/// </summary>
	public override bool ResponseReleasePlayer(int lDpoint, long i64PlayerID)
	{
		try
		{
			if (base.GetScene().name.CompareTo("SCard") == 0)
			{
				(base.GetScene() as SCard).ResponseReleasePlayer(lDpoint, i64PlayerID);
			}
			else if (base.GetScene().name.CompareTo("SSquad") == 0)
			{
				(base.GetScene() as SSquad).ResponseReleasePlayer(lDpoint, i64PlayerID);
			}
			else if (base.GetScene().name.CompareTo("SShop") == 0)
			{
				(base.GetScene() as SShop).ResponseReleasePlayer(lDpoint, i64PlayerID);
			}
			else if (base.GetScene().name.CompareTo("SGlobalHome") == 0)
			{
				(base.GetScene() as GlobalHome).ResponseReleasePlayer(lDpoint, i64PlayerID);
			}
		}
		catch
		{
		}
		return true;
	}

	public override bool ResponseUpgradeStat(long i64PlayerID, byte byStat, byte byStatValue, int lDpoint)
	{
		try
		{
			// Only the SCard scene handles stat upgrades; in any other scene the reply is ignored.
			if (base.GetScene().name.CompareTo("SCard") == 0)
			{
				(base.GetScene() as SCard).ResponseUpgradeStat(i64PlayerID, byStat, byStatValue, lDpoint);
			}
		}
		catch
		{
		}
		return true;
	}

	public override bool ResponseUpgradePos(long i64PlayerID, byte byPos, float byPosValue, int lDpoint)
	{
		try
		{
			// Only SCard handles position upgrades, and the float value is passed through
			// unchanged.
			if (base.GetScene().name.CompareTo("SCard") == 0)
			{
				(base.GetScene() as SCard).ResponseUpgradePos(i64PlayerID, byPos, byPosValue, lDpoint);
			}
		}
		catch
		{
		}
		return true;
	}

	public override bool ResponseTeamTactic()
	{
		return true;
	}

	public override bool ResponsePersonalTactic()
	{
		return true;
	}

	public override bool ResponseChangePosition()
	{
		return true;
	}

	public override bool ResponseMatchInfo(int nGamesId, int nScheduleId, int nGamesType, int lSizeMatchInfo, byte[] pcMatchInfoBuffers, short iUniform1, short iUniform2, byte byPredictedResult, int lSizeMatchTactics, byte[] pcMatchTacticsBuffers)
	{
		return true;
	}

	/// <summary>
	/// MP1 receives the match data only when the game ID, schedule ID and buffer size are all
	/// non-zero. The AMisc.Progress call still runs whenever MP1 exists. nGamesType is not passed
	/// on.
	/// </summary>
	public override bool ResponseMatchInfo2(int nGamesId, int nScheduleId, int nGamesType, int lSizeMatchInfo, byte[] pcMatchInfoBuffers, short iUniform1, short iUniform2, byte byPredictedResult, int nTeamType1, int nTeamType2, int lSizeMatchTactics, byte[] pcMatchTacticsBuffers)
	{
		try
		{
			if (null != MP1._this)
			{
				if (nGamesId != 0 && nScheduleId != 0 && lSizeMatchInfo != 0)
				{
					MP1._this.ResponseMatchInfo(nGamesId, nScheduleId, lSizeMatchInfo, pcMatchInfoBuffers, iUniform1, iUniform2, byPredictedResult, nTeamType1, nTeamType2, lSizeMatchTactics, pcMatchTacticsBuffers);
				}
				AMisc.Progress(false, true, -1);
			}
		}
		catch
		{
		}
		return true;
	}

	/// <summary>
	/// Merges the item IDs of two reward buffers into one list of catalogue entries. Each buffer
	/// starts with a one-byte count, so it holds at most 255 IDs. IDs missing from the catalogue
	/// are dropped, which means the list can be shorter than the counts, while duplicate IDs are
	/// kept.
	/// </summary>
	public override bool ResponseMatchReward(int nGamesId, int nScheduleId, int nGamesType, byte byRet, int nFund, int nDPoint, int nTotalFund, int nTotalDPoint, uint lLenItems, byte[] pcItemsBuffer, uint lLenItemsToto, byte[] pcItemsBufferToto, int nFundBuff, int nDPointBuff)
	{
		List<Defines.STItems> list = new List<Defines.STItems>();
		if (lLenItems != 0u)
		{
			this._cIn.SetBuffer(pcItemsBuffer);
			int num = (int)this._cIn.ReadByte();
			for (int i = 0; i < num; i++)
			{
				int iItemID = this._cIn.ReadInt();
				// iItemID is declared inside the loop, so each lambda captures that iteration's
				// value.
				Defines.STItems sTItems = SharedData.listItems.Find((Defines.STItems element) => element._iItemID == iItemID);
				if (sTItems != null)
				{
					list.Add(sTItems);
				}
			}
		}
		if (lLenItemsToto != 0u)
		{
			// The second SetBuffer moves the reader to the other buffer; no state from the first
			// pass carries over.
			this._cIn.SetBuffer(pcItemsBufferToto);
			int num2 = (int)this._cIn.ReadByte();
			for (int j = 0; j < num2; j++)
			{
				int iItemID = this._cIn.ReadInt();
				Defines.STItems sTItems = SharedData.listItems.Find((Defines.STItems element) => element._iItemID == iItemID);
				if (sTItems != null)
				{
					list.Add(sTItems);
				}
			}
		}
		try
		{
			// SSchedule takes priority over SMatch. When neither exists, the built list is
			// discarded.
			if (null != SSchedule._this)
			{
				SSchedule._this.ResponseMatchReward(nGamesId, nScheduleId, byRet, nFund, nDPoint, nTotalFund, nTotalDPoint, list, nFundBuff, nDPointBuff);
			}
			else if (null != SMatch._this)
			{
				SMatch._this.ResponseMatchReward(nGamesId, nScheduleId, byRet, nFund, nDPoint, nTotalFund, nTotalDPoint, list, nFundBuff, nDPointBuff);
			}
		}
		catch
		{
		}
		return true;
	}

	public override bool ResponseTeamTacticAndPositionAndTeamColor(byte byLineUp)
	{
		try
		{
			// byLineUp is not passed on; SSquad only gets the notification.
			if (base.GetScene().name.CompareTo("SSquad") == 0)
			{
				(base.GetScene() as SSquad).ResponseTeamTacticAndPositionAndTeamColor();
			}
		}
		catch
		{
		}
		return true;
	}

	/// <summary>
	/// Reads two count-prefixed sections one after the other: rank counts per game type and level,
	/// then win, draw and loss totals. Both lists are handed to SRecordInfo. With an empty buffer,
	/// both arrive empty.
	/// </summary>
	public override bool ResponseTotalRecordInfo(uint lLen, byte[] pcBuffers)
	{
		List<Defines.STTotalRecordRank> list = new List<Defines.STTotalRecordRank>();
		List<Defines.STTotalRecordInfo> list2 = new List<Defines.STTotalRecordInfo>();
		if (lLen != 0u)
		{
			this._cIn.SetBuffer(pcBuffers);
			int num = this._cIn.ReadInt();
			for (int i = 0; i < num; i++)
			{
				Defines.STTotalRecordRank sTTotalRecordRank = new Defines.STTotalRecordRank();
				sTTotalRecordRank.iGameType = this._cIn.ReadInt();
				sTTotalRecordRank.iGameLevel = this._cIn.ReadInt();
				sTTotalRecordRank.iRank1Count = (int)this._cIn.ReadShort();
				sTTotalRecordRank.iRank2Count = (int)this._cIn.ReadShort();
				list.Add(sTTotalRecordRank);
			}
			int num2 = this._cIn.ReadInt();
			for (int j = 0; j < num2; j++)
			{
				Defines.STTotalRecordInfo sTTotalRecordInfo = new Defines.STTotalRecordInfo();
				sTTotalRecordInfo.eGameType = (Defines.E_GAMESTYPE)this._cIn.ReadInt();
				sTTotalRecordInfo.iGameLevel = this._cIn.ReadInt();
				sTTotalRecordInfo.iTotalGames = (int)this._cIn.ReadShort();
				sTTotalRecordInfo.iTotalWin = (int)this._cIn.ReadShort();
				sTTotalRecordInfo.iTotalDraw = (int)this._cIn.ReadShort();
				// Losses are not sent but derived: with 10 games, 6 wins and 1 draw, losses are
				// 10-6-1 = 3.
				sTTotalRecordInfo.iTotalLose = sTTotalRecordInfo.iTotalGames - sTTotalRecordInfo.iTotalWin - sTTotalRecordInfo.iTotalDraw;
				// The zero-games guard keeps the rate at 0 instead of dividing by zero.
				if (sTTotalRecordInfo.iTotalGames != 0)
				{
					// The win rate is a percentage truncated toward zero: 2 wins in 3 games give
					// 66.66, which becomes 66.
					sTTotalRecordInfo.iTotalRate = (int)((float)sTTotalRecordInfo.iTotalWin * 100f / (float)sTTotalRecordInfo.iTotalGames);
				}
				else
				{
					sTTotalRecordInfo.iTotalRate = 0;
				}
				// These four shorts follow the draw count on the wire; the loss and rate fields
				// above are computed, not read.
				sTTotalRecordInfo.iTotalGoal = (int)this._cIn.ReadShort();
				sTTotalRecordInfo.iTotalConc = (int)this._cIn.ReadShort();
				sTTotalRecordInfo.iTotalPoint = (int)this._cIn.ReadShort();
				sTTotalRecordInfo.iTotalSeasonCount = (int)this._cIn.ReadShort();
				list2.Add(sTTotalRecordInfo);
			}
		}
		try
		{
			if (base.GetScene().name.CompareTo("SRecordInfo") == 0)
			{
				(base.GetScene() as SRecordInfo).ResponseTotalRecordInfo(list, list2);
			}
		}
		catch
		{
		}
		return true;
	}

	/// <summary>
	/// Builds one schedule object holding a day byte and a ushort-counted list of games, then hands
	/// it to SScheduleOther when that scene is active. With an empty buffer, an object with no list
	/// assigned by this code is forwarded.
	/// </summary>
	public override bool ResponseOtherLeagueSchedule2(int nUserNum, int nTeamID, short iNation, int nGamesType, uint lLen, byte[] pcBuffers)
	{
		Defines.STOtherLeagueSchedule sTOtherLeagueSchedule = new Defines.STOtherLeagueSchedule();
		if (lLen != 0u)
		{
			this._cIn.SetBuffer(pcBuffers);
			sTOtherLeagueSchedule.byDay = this._cIn.ReadByte();
			sTOtherLeagueSchedule.iGames = this._cIn.ReadUshort();
			sTOtherLeagueSchedule.listSchedule = new List<Defines.STSchedule>();
			for (int i = 0; i < (int)sTOtherLeagueSchedule.iGames; i++)
			{
				Defines.STSchedule sTSchedule = new Defines.STSchedule();
				sTSchedule.iGameID = this._cIn.ReadInt();
				sTSchedule.iScheduleID = this._cIn.ReadInt();
				sTSchedule.lTime = this._cIn.ReadUint();
				// time wraps the same raw uint that was just stored in lTime.
				sTSchedule.time = new T3Time(sTSchedule.lTime);
				sTSchedule.eGameType = (Defines.E_GAMESTYPE)this._cIn.ReadInt();
				sTSchedule.iGameLevel = this._cIn.ReadInt();
				sTSchedule.iGameNode = this._cIn.ReadInt();
				sTSchedule.usRound = this._cIn.ReadUshort();
				sTSchedule.eHomeAway = (Defines.E_HOMEAWAY)this._cIn.ReadByte();
				// Team names carry an int length prefix that is read first.
				int iLen = this._cIn.ReadInt();
				sTSchedule.strTeamName = this._cIn.ReadString(iLen);
				sTSchedule.uiTeamID = this._cIn.ReadUint();
				sTSchedule.iBJ = this._cIn.ReadInt();
				sTSchedule.iUserNumber = this._cIn.ReadInt();
				sTSchedule.iEmblem = (int)this._cIn.ReadShort();
				sTSchedule.eResult = (Defines.E_RESULT)this._cIn.ReadByte();
				Defines.E_RESULT eResult = sTSchedule.eResult;
				// Entries are variable length. The two goal bytes and the reward byte exist only
				// when the result is RESULT; otherwise nothing more is read and the reward icon is
				// HIDE. The read must branch exactly as the server wrote it, or every later entry
				// is misaligned.
				if (eResult != Defines.E_RESULT.RESULT)
				{
					sTSchedule.eReward = Defines.E_REWARD_ICON.HIDE;
				}
				else
				{
					sTSchedule.byGoal1 = this._cIn.ReadByte();
					sTSchedule.byGoal2 = this._cIn.ReadByte();
					sTSchedule.eReward = (Defines.E_REWARD_ICON)this._cIn.ReadByte();
				}
				sTOtherLeagueSchedule.listSchedule.Add(sTSchedule);
			}
		}
		try
		{
			if (base.GetScene().name.CompareTo("SScheduleOther") == 0)
			{
				(base.GetScene() as SScheduleOther).ResponseOtherLeagueSchedule(sTOtherLeagueSchedule);
			}
		}
		catch
		{
		}
		return true;
	}

	/// <summary>
	/// Parses a league table, derives draws, goal difference and points for each team, sorts it
	/// with sortRank and assigns ranks. The ranked list is not forwarded anywhere in this method.
	/// </summary>
	public override bool ResponseOtherLeagueTable(int nUserNum, int nTeamID, short iNation, int nGamesType, uint lLen, byte[] pcBuffers)
	{
		List<Defines.STLeagueTable> list = new List<Defines.STLeagueTable>();
		if (lLen != 0u)
		{
			this._cIn.SetBuffer(pcBuffers);
			int num = (int)this._cIn.ReadUshort();
			for (int i = 0; i < num; i++)
			{
				Defines.STLeagueTable item = new Defines.STLeagueTable
				{
					uiTeamID = this._cIn.ReadUint(),
					iBJ = this._cIn.ReadInt(),
					iUserNumber = this._cIn.ReadInt()
				};
				int iLen = this._cIn.ReadInt();
				item.strTeamName = this._cIn.ReadString(iLen);
				item.eGamesType = (Defines.E_GAMESTYPE)this._cIn.ReadInt();
				item.sGames = this._cIn.ReadShort();
				item.sWin = this._cIn.ReadShort();
				item.sLose = this._cIn.ReadShort();
				item.sGoals = this._cIn.ReadShort();
				item.sConc = this._cIn.ReadShort();
				// Draws are computed, not read: with 10 games, 6 wins and 2 losses there are 2
				// draws. The cast to byte keeps only the low 8 bits.
				item.sDraw = (byte)(item.sGames - item.sWin - item.sLose);
				item.sGD = (short)(item.sGoals - item.sConc);
				// Points are 3 per win plus 1 per draw; 6 wins and 2 draws give 20.
				item.sPts = (short)((int)item.sWin * 3 + (int)item.sDraw);
				list.Add(item);
			}
			list.Sort(new LoginNet.sortRank());
			int num2 = 0;
			int num3 = 0;
			int num4 = 0;
			int num5 = 0;
			// Competition ranking: a row shares the previous row's rank only when its goal
			// difference, points and goals all match that row. Otherwise its rank is its position
			// plus 1, so points of 20, 18, 18 and 15 give ranks 1, 2, 2, 4. Ties share a rank only
			// when the sort puts them next to each other. Because the tracking values start at 0,
			// a first row with zero points, zero goal difference and zero goals gets rank 0.
			for (int j = 0; j < list.Count; j++)
			{
				Defines.STLeagueTable sTLeagueTable = list[j];
				if (num4 == (int)sTLeagueTable.sGD && num3 == (int)sTLeagueTable.sPts && num5 == (int)sTLeagueTable.sGoals)
				{
					sTLeagueTable.iRank = (byte)num2;
				}
				else
				{
					// Ranks are bytes, so positions past 255 wrap.
					sTLeagueTable.iRank = (byte)(j + 1);
				}
				num2 = (int)sTLeagueTable.iRank;
				num4 = (int)sTLeagueTable.sGD;
				num3 = (int)sTLeagueTable.sPts;
				num5 = (int)sTLeagueTable.sGoals;
			}
		}
		return true;
	}

	/// <summary>
	/// Same parsing, derivation and ranking as ResponseOtherLeagueTable; any change to the layout
	/// or ranking must be mirrored in both.
	/// </summary>
	public override bool ResponseOtherLeagueTable2(int nUserNum, int nTeamID, short iNation, int nGamesType, uint lLen, byte[] pcBuffers)
	{
		List<Defines.STLeagueTable> list = new List<Defines.STLeagueTable>();
		if (lLen != 0u)
		{
			this._cIn.SetBuffer(pcBuffers);
			int num = (int)this._cIn.ReadUshort();
			for (int i = 0; i < num; i++)
			{
				Defines.STLeagueTable item = new Defines.STLeagueTable
				{
					uiTeamID = this._cIn.ReadUint(),
					iBJ = this._cIn.ReadInt(),
					iUserNumber = this._cIn.ReadInt()
				};
				int iLen = this._cIn.ReadInt();
				item.strTeamName = this._cIn.ReadString(iLen);
				item.eGamesType = (Defines.E_GAMESTYPE)this._cIn.ReadInt();
				item.sGames = this._cIn.ReadShort();
				item.sWin = this._cIn.ReadShort();
				item.sLose = this._cIn.ReadShort();
				item.sGoals = this._cIn.ReadShort();
				item.sConc = this._cIn.ReadShort();
				// Draws are games minus wins minus losses, and points are 3 per win plus draws, as
				// in the first table handler.
				item.sDraw = (byte)(item.sGames - item.sWin - item.sLose);
				item.sGD = (short)(item.sGoals - item.sConc);
				item.sPts = (short)((int)item.sWin * 3 + (int)item.sDraw);
				list.Add(item);
			}
			list.Sort(new LoginNet.sortRank());
			int num2 = 0;
			int num3 = 0;
			int num4 = 0;
			int num5 = 0;
			// Shared-rank pass over the sorted list, with the same zero-start edge case as the
			// first table handler.
			for (int j = 0; j < list.Count; j++)
			{
				Defines.STLeagueTable sTLeagueTable = list[j];
				if (num4 == (int)sTLeagueTable.sGD && num3 == (int)sTLeagueTable.sPts && num5 == (int)sTLeagueTable.sGoals)
				{
					sTLeagueTable.iRank = (byte)num2;
				}
				else
				{
					sTLeagueTable.iRank = (byte)(j + 1);
				}
				num2 = (int)sTLeagueTable.iRank;
				num4 = (int)sTLeagueTable.sGD;
				num3 = (int)sTLeagueTable.sPts;
				num5 = (int)sTLeagueTable.sGoals;
			}
		}
		return true;
	}

	/// <summary>
	/// Reads two int-counted sections. The nested record constructors receive the reader by ref and
	/// consume their own fields, so each entry advances the shared reader by exactly its own size.
	/// </summary>
	public override bool ResponseOtherTotalRecordInfo(int nUserNum, int nTeamID, uint lLen, byte[] pcBuffers)
	{
		Defines.STOtherTotalRecord sTOtherTotalRecord = new Defines.STOtherTotalRecord();
		if (lLen != 0u)
		{
			this._cIn.SetBuffer(pcBuffers);
			sTOtherTotalRecord._listOtherTotalRecordVictory = new List<Defines.STOtherTotalRecord.STOtherTotalRecordVictory>();
			sTOtherTotalRecord._listOtherTotalRecordAccrueRecord = new List<Defines.STOtherTotalRecord.STOtherTotalRecordAccrueRecord>();
			int num = this._cIn.ReadInt();
			for (int i = 0; i < num; i++)
			{
				sTOtherTotalRecord._listOtherTotalRecordVictory.Add(new Defines.STOtherTotalRecord.STOtherTotalRecordVictory(ref this._cIn));
			}
			int num2 = this._cIn.ReadInt();
			for (int j = 0; j < num2; j++)
			{
				sTOtherTotalRecord._listOtherTotalRecordAccrueRecord.Add(new Defines.STOtherTotalRecord.STOtherTotalRecordAccrueRecord(ref this._cIn));
			}
		}
		return true;
	}

	/// <summary>
	/// Each STTeamHistory reads its own fields from the shared reader. The list is sorted with
	/// sortHistory and handed to SResultInfo if it is open. With an empty buffer, an empty list is
	/// forwarded.
	/// </summary>
	public override bool ResponseOtherTeamHistory(int nUserNum, int nTeamID, uint lLen, byte[] pcBuffers)
	{
		List<Defines.STTeamHistory> list = new List<Defines.STTeamHistory>();
		if (lLen != 0u)
		{
			this._cIn.SetBuffer(pcBuffers);
			int num = this._cIn.ReadInt();
			for (int i = 0; i < num; i++)
			{
				list.Add(new Defines.STTeamHistory(ref this._cIn));
			}
			list.Sort(new LoginNet.sortHistory());
		}
		try
		{
			if (null != SResultInfo._this)
			{
				SResultInfo._this.ResponseOtherTeamHistory(list);
			}
		}
		catch
		{
		}
		return true;
	}

	public override bool ResponseTeamHistory(uint lLen, byte[] pcBuffers)
	{
		if (lLen != 0u)
		{
			this._cIn.SetBuffer(pcBuffers);
		}
		return true;
	}

	/// <summary>
	/// A leading type byte selects the header. Type 0 is followed directly by one rank row, types 1
	/// and 2 put a uint timestamp before that row, and any other type gets a zeroed placeholder row
	/// without consuming any bytes. An int count and that many rows follow. There is no catch here,
	/// and both SRank and SGlobalLeague receive the same objects if both exist.
	/// </summary>
	public override bool ResponseLeagueRankingInfo(uint lLen, byte[] pcBuffers)
	{
		if (lLen == 0u)
		{
			return false;
		}
		this._cIn.SetBuffer(pcBuffers);
		// For type 0 and unknown types, the timestamp stays at T3Time(0).
		T3Time timeLastRank = new T3Time(0L);
		int num = (int)this._cIn.ReadByte();
		SRank.STRankTable sTRankTable = null;
		switch (num)
		{
		case 0:
			// A rank row is five ints, two uints, an int-prefixed string, a game type int, one
			// more int and two shorts. The length read runs inside the argument list, just before
			// ReadString.
			sTRankTable = new SRank.STRankTable(this._cIn.ReadInt(), this._cIn.ReadInt(), this._cIn.ReadInt(), this._cIn.ReadInt(), this._cIn.ReadInt(), this._cIn.ReadUint(), this._cIn.ReadUint(), this._cIn.ReadString(this._cIn.ReadInt()), (Defines.E_GAMESTYPE)this._cIn.ReadInt(), this._cIn.ReadInt(), (int)this._cIn.ReadShort(), (int)this._cIn.ReadShort());
			break;
		case 1:
		case 2:
		{
			timeLastRank = new T3Time(this._cIn.ReadUint());
			sTRankTable = new SRank.STRankTable(this._cIn.ReadInt(), this._cIn.ReadInt(), this._cIn.ReadInt(), this._cIn.ReadInt(), this._cIn.ReadInt(), this._cIn.ReadUint(), this._cIn.ReadUint(), this._cIn.ReadString(this._cIn.ReadInt()), (Defines.E_GAMESTYPE)this._cIn.ReadInt(), this._cIn.ReadInt(), (int)this._cIn.ReadShort(), (int)this._cIn.ReadShort());
			break;
		}
		default:
			sTRankTable = new SRank.STRankTable(0, 0, 0, 0, 0, 0u, 0u, string.Empty, Defines.E_GAMESTYPE.NONE, 0, 0, 0);
			break;
		}
		List<SRank.STRankTable> list = new List<SRank.STRankTable>();
		// The count follows the header directly, so an unknown type byte must be followed by the
		// count with no header row.
		int num2 = this._cIn.ReadInt();
		for (int i = 0; i < num2; i++)
		{
			list.Add(new SRank.STRankTable(this._cIn.ReadInt(), this._cIn.ReadInt(), this._cIn.ReadInt(), this._cIn.ReadInt(), this._cIn.ReadInt(), this._cIn.ReadUint(), this._cIn.ReadUint(), this._cIn.ReadString(this._cIn.ReadInt()), (Defines.E_GAMESTYPE)this._cIn.ReadInt(), this._cIn.ReadInt(), (int)this._cIn.ReadShort(), (int)this._cIn.ReadShort()));
		}
		if (null != SRank._this)
		{
			SRank._this.ResponseLeagueRankingInfo(num, timeLastRank, sTRankTable, list);
		}
		if (null != SGlobalLeague.Instance)
		{
			SGlobalLeague.Instance.ResponseWeeklyRankInfo(num, timeLastRank, sTRankTable, list);
		}
		return true;
	}

	/// <summary>
	/// Each entry becomes a dictionary value keyed by game level. Dictionary.Add throws on a
	/// repeated level, and nothing here catches it, so neither receiver is called in that case.
	/// </summary>
	public override bool ResponseDailyRankInfo(int nLenRankLeagueInfo, byte[] pcRankLeagueInfo)
	{
		if (nLenRankLeagueInfo == 0)
		{
			return false;
		}
		this._cIn.SetBuffer(pcRankLeagueInfo);
		int num = this._cIn.ReadInt();
		Dictionary<int, Defines.STDailyRankInfo> dictionary = new Dictionary<int, Defines.STDailyRankInfo>();
		for (int i = 0; i < num; i++)
		{
			Defines.STDailyRankInfo sTDailyRankInfo = new Defines.STDailyRankInfo
			{
				iGamesId = this._cIn.ReadInt(),
				iGamesType = this._cIn.ReadInt(),
				iGamesLevel = this._cIn.ReadInt(),
				strGamesTitle = this._cIn.ReadString(this._cIn.ReadInt()),
				bEnter = this._cIn.ReadBool()
			};
			dictionary.Add(sTDailyRankInfo.iGamesLevel, sTDailyRankInfo);
		}
		if (null != SDailyRank._this)
		{
			SDailyRank._this.ResponseDailyRankInfo(dictionary);
		}
		if (null != SGlobalLeague.Instance)
		{
			SGlobalLeague.Instance.ResponseDailyRankInfo(dictionary);
		}
		return true;
	}

	/// <summary>
	/// Same layout as ResponseLeagueRankingInfo, except that an int comes before the type byte.
	/// That int must be read for the type byte to line up, but it is passed to neither receiver.
	/// </summary>
	public override bool ResponseLeagueDailyRankingInfo(uint lLen, byte[] pcBuffers)
	{
		if (lLen == 0u)
		{
			return false;
		}
		this._cIn.SetBuffer(pcBuffers);
		int num = this._cIn.ReadInt();
		T3Time timeLastRank = new T3Time(0L);
		int num2 = (int)this._cIn.ReadByte();
		SRank.STRankTable sTRankTable = null;
		// Types 1 and 2 carry a timestamp before the row, type 0 does not, and other types get a
		// zeroed placeholder.
		switch (num2)
		{
		case 0:
			sTRankTable = new SRank.STRankTable(this._cIn.ReadInt(), this._cIn.ReadInt(), this._cIn.ReadInt(), this._cIn.ReadInt(), this._cIn.ReadInt(), this._cIn.ReadUint(), this._cIn.ReadUint(), this._cIn.ReadString(this._cIn.ReadInt()), (Defines.E_GAMESTYPE)this._cIn.ReadInt(), this._cIn.ReadInt(), (int)this._cIn.ReadShort(), (int)this._cIn.ReadShort());
			break;
		case 1:
		case 2:
		{
			timeLastRank = new T3Time(this._cIn.ReadUint());
			sTRankTable = new SRank.STRankTable(this._cIn.ReadInt(), this._cIn.ReadInt(), this._cIn.ReadInt(), this._cIn.ReadInt(), this._cIn.ReadInt(), this._cIn.ReadUint(), this._cIn.ReadUint(), this._cIn.ReadString(this._cIn.ReadInt()), (Defines.E_GAMESTYPE)this._cIn.ReadInt(), this._cIn.ReadInt(), (int)this._cIn.ReadShort(), (int)this._cIn.ReadShort());
			break;
		}
		default:
			sTRankTable = new SRank.STRankTable(0, 0, 0, 0, 0, 0u, 0u, string.Empty, Defines.E_GAMESTYPE.NONE, 0, 0, 0);
			break;
		}
		List<SRank.STRankTable> list = new List<SRank.STRankTable>();
		int num3 = this._cIn.ReadInt();
		for (int i = 0; i < num3; i++)
		{
			list.Add(new SRank.STRankTable(this._cIn.ReadInt(), this._cIn.ReadInt(), this._cIn.ReadInt(), this._cIn.ReadInt(), this._cIn.ReadInt(), this._cIn.ReadUint(), this._cIn.ReadUint(), this._cIn.ReadString(this._cIn.ReadInt()), (Defines.E_GAMESTYPE)this._cIn.ReadInt(), this._cIn.ReadInt(), (int)this._cIn.ReadShort(), (int)this._cIn.ReadShort()));
		}
		if (null != SDailyRank._this)
		{
			SDailyRank._this.ResponseLeagueDailyRankingInfo(num2, timeLastRank, sTRankTable, list);
		}
		if (null != SGlobalLeague.Instance)
		{
			SGlobalLeague.Instance.ResponseDailyLeagueRankInfo(num2, timeLastRank, sTRankTable, list);
		}
		return true;
	}

	public override bool ResponseDailyRkMatch(int nTeamId1, int nTeamId2, int nGamesId, int nScheduleId, int nGamesType, int nTime)
	{
		if (null != SDailyRank._this)
		{
			// Only the game type and time reach SDailyRank; the team, game and schedule IDs are
			// not used.
			SDailyRank._this.ResponseRkMatching(nGamesType, nTime);
		}
		return true;
	}

	public override bool NotifyDailyRankingResult(int lLenResultInfo, byte[] pcResultInfo)
	{
		if (lLenResultInfo == 0)
		{
			return false;
		}
		this._cIn.SetBuffer(pcResultInfo);
		// Each result entry is four ints, four shorts and two ints.
		int num = this._cIn.ReadInt();
		List<Defines.STDailyRankingResult> list = new List<Defines.STDailyRankingResult>();
		for (int i = 0; i < num; i++)
		{
			int iGamesId = this._cIn.ReadInt();
			// iGamesType has to be read to keep the later fields aligned, but the result
			// constructor takes no game type.
			int iGamesType = this._cIn.ReadInt();
			int iGamesLevel = this._cIn.ReadInt();
			int iGamesNode = this._cIn.ReadInt();
			short sUserLevel = this._cIn.ReadShort();
			short sMyPoint = this._cIn.ReadShort();
			short sMyWin = this._cIn.ReadShort();
			short sMyLose = this._cIn.ReadShort();
			int iBonus = this._cIn.ReadInt();
			int iRisingPoint = this._cIn.ReadInt();
			list.Add(new Defines.STDailyRankingResult(iGamesId, iGamesLevel, iGamesNode, sUserLevel, sMyPoint, sMyWin, sMyLose, iBonus, iRisingPoint));
		}
		if (null != SDailyRank._this)
		{
			SDailyRank._this.ShowRankingResult(list);
		}
		return true;
	}

	/// <summary>
	/// Marks each completed achievement index in SharedData.abitAchievement and, while Google Play
	/// is connected, unlocks the matching entry from the achievement sheet, then refreshes badges.
	/// If the flag store is null, it returns before reading anything. The length is not checked
	/// before reading.
	/// </summary>
	public override bool NotifyMissionCompletionInfo(uint lLen, byte[] pcBuffers)
	{
		if (SharedData.abitAchievement == null)
		{
			return true;
		}
		this._cIn.SetBuffer(pcBuffers);
		int num = (int)this._cIn.ReadShort();
		for (int i = 0; i < num; i++)
		{
			int index = this._cIn.ReadInt();
			// The index is used unchecked in both the flag store and HomeSheet's achievement list,
			// so the two must share one indexing. An out-of-range index would throw, and with no
			// catch here the later indices would not be applied.
			SharedData.abitAchievement[index] = true;
			if (GooglePlay.IsConnected())
			{
				string strGooglePlayID = HomeSheet.Instance.listAchievementSheet[index].strGooglePlayID;
				GooglePlay.UnlockAchievement(strGooglePlayID);
			}
		}
		// SMainMenu is refreshed independently. GlobalHome takes priority over HomeAchievements,
		// which re-initializes for the current team's game type.
		if (null != SMainMenu._this)
		{
			SMainMenu._this.SetNoticeBadge();
		}
		if (null != GlobalHome._this)
		{
			GlobalHome._this.SetNewBadge();
		}
		else if (null != HomeAchievements._this)
		{
			HomeAchievements._this.InitAchievement(SharedData.stTeamInfo.eGameType);
		}
		return true;
	}
}
