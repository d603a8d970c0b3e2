// Stand-in for the game server's team creation: the name is reserved, the players of the chosen pack and stars are
// put together, and the team is made from them (payloads as STeamCreate writes them and LoginNet parses the replies).
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.Json;
using __OCF_PROXY__;
using __OCF_STUB__;

namespace GameServerStub
{
	public partial class GameServer
	{
		// A team name already in use; PopupError shows its ErrorInfo row.
		public const int RESULT_NAME_TAKEN = 312;

		private void InitTeamCreateHandlers()
		{
			_dicHandler[CCli2Cache.__ENUM_FUNCTION_TYPE_RequestReserveTeamName__] = RequestReserveTeamName;
			_dicHandler[CCli2Cache.__ENUM_FUNCTION_TYPE_RequestPreCreateTeam__] = RequestPreCreateTeam;
			_dicHandler[CCli2Cache.__ENUM_FUNCTION_TYPE_RequestCreateTeam__] = RequestCreateTeam;
		}

		// Taken by a team (an account's or the league's) or reserved by another account.
		private bool IsNameTaken(Account self, string strName)
		{
			Func<string, bool> same = s => string.Equals(s, strName, StringComparison.OrdinalIgnoreCase);
			foreach (Account a in _state.listAccount)
			{
				if (a.team != null && same(a.team.strName)) return true;
				if (a != self && same(a.strReservedName)) return true;
			}
			return _state.league.listTable.Exists(r => same(r.strName));
		}

		// One player as AMiscGame.TeamCreatePlayer reads it; iSlot >= 0 adds the formation slot.
		private static void PushTeamCreatePlayer(COut b, Player p, int iSlot)
		{
			b.Push(p.strShort).Push(p.strName);
			b.Push((byte)p.iAge).Push((byte)p.iHeight).Push((byte)p.iWeight);
			b.Push((ushort)p.iNation).Push(p.iLicense).Push(p.iOriginId);
			b.Push((byte)p.iCostLevel).Push((byte)p.iMaxCostLevel).Push(p.iResId);
			b.Push((byte)Enum.Parse<Defines.E_PLAYER_POS_AB>(p.strPos)).Push((byte)p.iPosValue).Push((byte)0).Push((byte)0);
			b.Push(0);
			for (int i = 0; i < 16; ++i) b.Push((byte)p.aiPosValue[i]);
			for (int i = 0; i < 20; ++i) b.Push((byte)p.aiStat[i]);
			b.Push((byte)p.iCardGrade);
			if (iSlot >= 0) b.Push((byte)iSlot);
		}

		private static Player CopyPlayer(Player p)
		{
			JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
			return JsonSerializer.Deserialize<Player>(JsonSerializer.Serialize(p, options), options);
		}

		// The chosen pack's players in their slots and the chosen stars in the slots the pack leaves free.
		private List<Player> PackPlayers(byte[] abInfo)
		{
			CIn kIn = new CIn(abInfo);
			int iPack, iStars;
			kIn.Pop(out iPack).Pop(out iStars);
			TeamCreate tc = _state.teamCreate;
			if (iPack < 0 || iPack >= tc.listPack.Count) return null;
			List<Player> list = new List<Player>();
			foreach (Player p in tc.listPack[iPack].listPlayer) list.Add(p);
			int iSlot = 0;
			for (int i = 0; i < iStars; ++i)
			{
				int iLicense;
				kIn.Pop(out iLicense);
				Player star = tc.listStar.Find(s => s.iLicense == iLicense);
				if (star == null) return null;
				while (list.Exists(p => p.iSlot == iSlot)) ++iSlot;
				Player copy = CopyPlayer(star);
				copy.iSlot = iSlot;
				list.Add(copy);
			}
			return list;
		}

		private void RequestReserveTeamName(Connection c, byte byService, CIn kIn)
		{
			string strName = PopString(kIn);
			int iResult = c.account == null ? RESULT_NO_USER : IsNameTaken(c.account, strName) ? RESULT_NAME_TAKEN : RESULT_OK;
			COut b = new COut();
			if (iResult == RESULT_OK)
			{
				c.account.strReservedName = strName;
				TeamCreate tc = _state.teamCreate;
				b.Push(tc.listStar.Count);
				foreach (Player p in tc.listStar) PushTeamCreatePlayer(b, p, -1);
				b.Push((short)tc.listPack.Count);
				foreach (PlayerPack pack in tc.listPack) b.Push((short)pack.iNation).Push((short)pack.iEmblem);
			}
			Log("   reserve \"" + strName + "\" -> " + iResult);
			byte[] abName = Encoding.UTF8.GetBytes(strName);
			byte[] ab = b.ToArray();
			Send(c, byService, CCache2Cli.__ENUM_FUNCTION_TYPE_ResponseReserveTeamName__, new COut().Push(iResult).Push(abName.Length, abName).Push(ab.Length, ab));
		}

		private void RequestPreCreateTeam(Connection c, byte byService, CIn kIn)
		{
			int iLen;
			byte[] abInfo;
			kIn.Pop(out iLen, out abInfo);
			List<Player> list = PackPlayers(abInfo);
			COut b = new COut();
			if (list != null)
				foreach (Player p in list) PushTeamCreatePlayer(b, p, p.iSlot);
			byte[] ab = b.ToArray();
			Send(c, byService, CCache2Cli.__ENUM_FUNCTION_TYPE_ResponsePreCreateTeam__, new COut().Push(list == null ? RESULT_NO_TEAM : RESULT_OK).Push(ab.Length, ab));
		}

		private void RequestCreateTeam(Connection c, byte byService, CIn kIn)
		{
			string strName = PopString(kIn);
			int iLen;
			byte[] abInfo;
			kIn.Pop(out iLen, out abInfo);
			List<Player> list = PackPlayers(abInfo);
			int iResult = RESULT_OK;
			if (c.account == null) iResult = RESULT_NO_USER;
			else if (IsNameTaken(c.account, strName)) iResult = RESULT_NAME_TAKEN;
			else if (list == null) iResult = RESULT_NO_TEAM;
			TeamCreate tc = _state.teamCreate;
			if (iResult == RESULT_OK)
			{
				CIn kInfo = new CIn(abInfo);
				int iPack;
				kInfo.Pop(out iPack);
				Team team = new Team();
				team.iTeamId = _state.iNextTeamId++;
				team.strName = strName;
				team.iNation = tc.listPack[iPack].iNation;
				team.iEmblem = tc.listPack[iPack].iEmblem;
				team.iFP = tc.iFP;
				team.iDP = tc.iDP;
				team.iGP = tc.iGP;
				team.aaiFormation = tc.aaiFormation;
				foreach (Player p in list)
				{
					Player copy = CopyPlayer(p);
					copy.ui64Id = _state.ui64NextPlayerId++;
					team.listPlayer.Add(copy);
				}
				team.tickets.iCount = team.tickets.iMax;
				team.tickets.iLastUpdate = Clock();
				c.account.team = team;
				c.account.strReservedName = null;
			}
			Log("   create \"" + strName + "\" -> " + iResult);
			Send(c, byService, CCache2Cli.__ENUM_FUNCTION_TYPE_ResponseCreateTeam_2__, new COut().Push(iResult).Push(tc.iFP).Push(tc.iDP));
		}
	}
}
