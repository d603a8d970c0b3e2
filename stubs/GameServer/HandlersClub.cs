// Stand-in for the game server's club page: emblem, uniform, buff and team-name items used from the inventory, a team's season history and its total record, answered from State as the game's stubs and LoginNet read them.
using System;
using System.Collections.Generic;
using System.Text;
using __OCF_PROXY__;
using __OCF_STUB__;

namespace GameServerStub
{
	public partial class GameServer
	{
		private void InitClubHandlers()
		{
			_dicHandler[CCli2Cache.__ENUM_FUNCTION_TYPE_RequestOtherTeamHistory__] = RequestOtherTeamHistory;
			_dicHandler[CCli2Cache.__ENUM_FUNCTION_TYPE_RequestTotalRecordInfo__] = RequestTotalRecordInfo;
			_dicUseItem[32] = UseBuffItem;
			_dicUseItem[33] = UseEmblemOrUniform;
			_dicUseItem[34] = UseEmblemOrUniform;
			_dicUseItem[35] = UseTeamNameTicket;
		}

		//-------------------------------------------------------------------
		// Items used from the club page (RequestUseItem by item type)
		//-------------------------------------------------------------------
		// Type 32, a buff: one used, in use for its seconds (kept in the inventory until then); the reply names the buff and its bonus.
		private COut UseBuffItem(Connection c, InvenItem item, CIn kInfo)
		{
			--item.iCount;
			item.iUseEnd = Clock() + item.iParam3;
			return new COut().Push((short)32).Push((short)item.iSlot).Push((short)item.iCount).Push(item.iItemId).Push(item.iParam2);
		}

		// Types 33/34: the slot is the emblem (uniform) worn now, the use info the slot of the one to wear; the reply
		// gives both slots (use kinds 33/34).
		private COut UseEmblemOrUniform(Connection c, InvenItem item, CIn kInfo)
		{
			int iNextSlot;
			kInfo.Pop(out iNextSlot);
			Team team = TeamOf(c);
			InvenItem next = team.listInven.Find(i => i.iSlot == iNextSlot && i.iItemType == item.iItemType);
			if (next == null) return null;
			if (item.iItemType == 33) team.iEmblem = next.iParam1;
			else team.iUniform = next.iParam1;
			return new COut().Push((short)item.iItemType).Push((short)item.iSlot).Push((short)next.iSlot);
		}

		// Type 35, a team name ticket: the use info is the new name; a name another team has is refused with the
		// code's own result, else the ticket is used up and the name waits as the team's next name.
		private COut UseTeamNameTicket(Connection c, InvenItem item, CIn kInfo)
		{
			string strName = PopString(kInfo);
			Team team = TeamOf(c);
			COut o;
			if (IsNameTaken(c.account, strName))
				o = new COut().Push(RESULT_NAME_TAKEN).Push(0, (byte[])null);
			else
			{
				UseUp(team, item);
				team.strNameChange = strName;
				byte[] abName = Encoding.UTF8.GetBytes(strName);
				byte[] ab = new COut().Push((short)Defines.E_ITEM.Change_Team_Name).Push((short)item.iSlot).Push((short)item.iCount).Push(abName.Length, abName).ToArray();
				o = new COut().Push(RESULT_OK).Push(ab.Length, ab);
			}
			Log("   team name \"" + strName + "\"");
			Send(c, Defines.E_SERVICE.CACHE, CCache2Cli.__ENUM_FUNCTION_TYPE_ResponseUpdateTeamName__, o);
			return null;
		}

		//-------------------------------------------------------------------
		// Records
		//-------------------------------------------------------------------
		private static Team TeamById(State state, int iTeamId)
		{
			Account a = state.FindAccountByTeam(iTeamId);
			return a != null ? a.team : state.league.listClub.Find(t => t.iTeamId == iTeamId);
		}

		// A team's past seasons, one Defines.STTeamHistory a competition.
		private void RequestOtherTeamHistory(Connection c, byte byService, CIn kIn)
		{
			int iUserNum, iTeamId;
			kIn.Pop(out iUserNum).Pop(out iTeamId);
			Team team = TeamById(_state, iTeamId);
			List<SeasonRecord> list = team == null ? new List<SeasonRecord>() : team.listHistory;
			COut b = new COut().Push(list.Count);
			foreach (SeasonRecord r in list)
			{
				b.Push((short)r.iSeasonYear).Push((short)r.iSeasonWeek).Push(r.iGamesType).Push(team.iNation).Push((byte)team.iCity);
				b.Push(r.iGameLevel).Push(0).Push(r.iRank).Push((short)r.iWin).Push((short)r.iDraw).Push((short)r.iLose);
				b.Push((float)r.iPoint).Push((short)r.iGoals).Push((short)r.iConceded);
			}
			byte[] ab = b.ToArray();
			Send(c, byService, CCache2Cli.__ENUM_FUNCTION_TYPE_ResponseOtherTeamHistory__, new COut().Push(iUserNum).Push(iTeamId).Push(ab.Length, ab));
		}

		// The own team's totals by competition and level: titles (first and second places), then games, wins,
		// draws, goals, conceded, points and seasons played.
		private void RequestTotalRecordInfo(Connection c, byte byService, CIn kIn)
		{
			Team team = TeamOf(c);
			if (team == null) return;
			List<SeasonRecord> listTotal = new List<SeasonRecord>();
			Dictionary<SeasonRecord, int[]> dicCount = new Dictionary<SeasonRecord, int[]>();
			foreach (SeasonRecord r in team.listHistory)
			{
				SeasonRecord t = listTotal.Find(k => k.iGamesType == r.iGamesType && k.iGameLevel == r.iGameLevel);
				if (t == null)
				{
					t = new SeasonRecord { iGamesType = r.iGamesType, iGameLevel = r.iGameLevel };
					listTotal.Add(t);
					dicCount[t] = new int[3];
				}
				t.iWin += r.iWin;
				t.iDraw += r.iDraw;
				t.iLose += r.iLose;
				t.iGoals += r.iGoals;
				t.iConceded += r.iConceded;
				t.iPoint += r.iPoint;
				int[] ai = dicCount[t];
				if (r.iRank == 1) ai[0]++;
				if (r.iRank == 2) ai[1]++;
				ai[2]++;
			}
			List<SeasonRecord> listTitle = listTotal.FindAll(t => dicCount[t][0] + dicCount[t][1] > 0);
			COut b = new COut().Push(listTitle.Count);
			foreach (SeasonRecord t in listTitle)
				b.Push(t.iGamesType).Push(t.iGameLevel).Push((short)dicCount[t][0]).Push((short)dicCount[t][1]);
			b.Push(listTotal.Count);
			foreach (SeasonRecord t in listTotal)
			{
				b.Push(t.iGamesType).Push(t.iGameLevel).Push((short)(t.iWin + t.iDraw + t.iLose)).Push((short)t.iWin).Push((short)t.iDraw);
				b.Push((short)t.iGoals).Push((short)t.iConceded).Push((short)t.iPoint).Push((short)dicCount[t][2]);
			}
			byte[] ab = b.ToArray();
			Send(c, byService, CCache2Cli.__ENUM_FUNCTION_TYPE_ResponseTotalRecordInfo__, new COut().Push(ab.Length, ab));
		}
	}
}
