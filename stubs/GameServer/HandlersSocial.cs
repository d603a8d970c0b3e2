// Stand-in for the game server's friends, letter box, achievements and chat: answers from State, as the game's stubs and LoginNet read the replies.
using System;
using System.Collections.Generic;
using __OCF_PROXY__;
using __OCF_STUB__;

namespace GameServerStub
{
	public partial class GameServer
	{
		private void InitSocialHandlers()
		{
			_dicHandler[CCli2Cache.__ENUM_FUNCTION_TYPE_RequestListFriend__] = RequestListFriend;
			_dicHandler[CCli2Cache.__ENUM_FUNCTION_TYPE_RequestListRFriend__] = RequestListRFriend;
			_dicHandler[CCli2Cache.__ENUM_FUNCTION_TYPE_RequestSearchFriend__] = RequestSearchFriend;
			_dicHandler[CCli2Cache.__ENUM_FUNCTION_TYPE_RequestAddFriend__] = RequestAddFriend;
			_dicHandler[CCli2Cache.__ENUM_FUNCTION_TYPE_RequestAllowFriend__] = RequestAllowFriend;
			_dicHandler[CCli2Cache.__ENUM_FUNCTION_TYPE_RequestDelFriend__] = RequestDelFriend;
			_dicHandler[CCli2Cache.__ENUM_FUNCTION_TYPE_RequestFriendMatch__] = RequestFriendMatch;
			_dicHandler[CCli2Message.__ENUM_FUNCTION_TYPE_RequestPopLetterTeamLetterBox__] = RequestPopLetterTeamLetterBox;
			_dicHandler[CCli2Message.__ENUM_FUNCTION_TYPE_RequestPopLetterTeamLetterBox2__] = RequestPopLetterTeamLetterBox2;
			_dicHandler[CCli2Cache.__ENUM_FUNCTION_TYPE_RequestListMissionPreceed__] = RequestListMissionPreceed;
			_dicHandler[CCli2Cache.__ENUM_FUNCTION_TYPE_RequestRewardMission__] = RequestRewardMission;
			_dicHandler[CCli2Chat.__ENUM_FUNCTION_TYPE_RequestChannelList__] = RequestChannelList;
			_dicHandler[CCli2Chat.__ENUM_FUNCTION_TYPE_RequestEnterChannel__] = RequestEnterChannel;
			_dicHandler[CCli2Chat.__ENUM_FUNCTION_TYPE_RequestChatMsg__] = RequestChatMsg;
		}

		// Another club as the friend replies show it: a signed-up team or a team of the league.
		private class Club
		{
			public int iTeamId;
			public int iUserNumber;
			public string strLoginId = string.Empty;
			public string strName;
			public int iEmblem;
			public int iNation;
			public Team team;
		}

		private Club FindClub(int iTeamId)
		{
			Account a = _state.FindAccountByTeam(iTeamId);
			if (a != null)
				return new Club { iTeamId = iTeamId, iUserNumber = a.iUserNumber, strLoginId = a.strId, strName = a.team.strName, iEmblem = a.team.iEmblem, iNation = a.team.iNation, team = a.team };
			TableRow r = _state.league.listTable.Find(row => row.iTeamId == iTeamId);
			if (r != null)
				return new Club { iTeamId = iTeamId, iUserNumber = r.iUserNumber, strName = r.strName, iEmblem = r.iEmblem };
			return null;
		}

		private List<Club> AllClubs()
		{
			List<Club> list = new List<Club>();
			foreach (Account a in _state.listAccount)
				if (a.team != null) list.Add(FindClub(a.team.iTeamId));
			foreach (TableRow r in _state.league.listTable)
				if (list.Find(c => c.iTeamId == r.iTeamId) == null) list.Add(FindClub(r.iTeamId));
			return list;
		}

		private static bool Related(Team team, int iTeamId)
		{
			return team.listFriend.Contains(iTeamId) || team.listFriendAsking.Contains(iTeamId) || team.listFriendAsked.Contains(iTeamId);
		}

		private static COut PushClubHead(COut b, Club club)
		{
			return b.Push(club.iTeamId).Push(club.iUserNumber).Push(club.strLoginId).Push(club.strName).Push((short)club.iEmblem).Push(0);
		}

		private COut PushClubLeague(COut b, Club club)
		{
			return b.Push(_state.league.iGamesType).Push(_state.league.iGameLevel).Push((short)club.iNation);
		}

		// The start of the latest friendly match this team has asked of the friend.
		private int FriendlyDate(Team team, int iFriendTeamId)
		{
			int iTime = 0;
			foreach (Match m in _state.league.listSchedule)
				if (m.iGamesType == (int)Defines.E_GAMESTYPE.USERFRIENDLY && m.iHome == team.iTeamId && m.iAway == iFriendTeamId) iTime = Math.Max(iTime, m.iTime);
			return iTime;
		}

		//-------------------------------------------------------------------
		// Friends: accepted (allow 1), asking this team (allow 0, type 1), asked by it (allow 0, type 0)
		//-------------------------------------------------------------------
		private void RequestListFriend(Connection c, byte byService, CIn kIn)
		{
			Team team = TeamOf(c);
			if (team == null) return;
			List<(int, byte, byte)> list = new List<(int, byte, byte)>();
			foreach (int i in team.listFriend) list.Add((i, 1, 0));
			foreach (int i in team.listFriendAsking) list.Add((i, 0, 1));
			foreach (int i in team.listFriendAsked) list.Add((i, 0, 0));
			list.RemoveAll(f => FindClub(f.Item1) == null);
			COut b = new COut().Push((uint)list.Count);
			foreach ((int iTeamId, byte byAllow, byte byAllowType) in list)
			{
				PushClubHead(b, FindClub(iTeamId)).Push((byte)0).Push(byAllow).Push(0).Push(0).Push(0).Push(FriendlyDate(team, iTeamId)).Push(byAllowType);
			}
			b.Push((byte)0);
			byte[] ab = b.ToArray();
			Send(c, byService, CCache2Cli.__ENUM_FUNCTION_TYPE_ResponseListFriend__, new COut().Push(ab.Length, ab));
		}

		// Suggestions: the clubs this team has no tie with yet.
		private void RequestListRFriend(Connection c, byte byService, CIn kIn)
		{
			Team team = TeamOf(c);
			if (team == null) return;
			List<Club> list = AllClubs().FindAll(club => club.iTeamId != team.iTeamId && !Related(team, club.iTeamId));
			COut b = new COut().Push((uint)0).Push((uint)list.Count);
			foreach (Club club in list) PushClubLeague(PushClubHead(b, club), club);
			byte[] ab = b.ToArray();
			Send(c, byService, CCache2Cli.__ENUM_FUNCTION_TYPE_ResponseListRFriend__, new COut().Push(ab.Length, ab));
		}

		// Another club whose team name starts with the text (the search box keeps 10 letters): found (1) with its
		// tie (0 none, 1 friend, 2 asked), or not (0); an empty text finds nothing.
		private void RequestSearchFriend(Connection c, byte byService, CIn kIn)
		{
			string strName = PopString(kIn);
			Team team = TeamOf(c);
			if (team == null) return;
			Club club = strName.Length == 0 ? null : AllClubs().Find(k => k.iTeamId != team.iTeamId && k.strName.StartsWith(strName, StringComparison.OrdinalIgnoreCase));
			COut b = new COut();
			if (club == null)
				b.Push((byte)0);
			else
			{
				byte byIsFriend = (byte)(team.listFriend.Contains(club.iTeamId) ? 1 : Related(team, club.iTeamId) ? 2 : 0);
				PushClubLeague(PushClubHead(b.Push((byte)1), club), club).Push(byIsFriend);
			}
			byte[] ab = b.ToArray();
			COut o = new COut();
			PushBytes(o, strName);
			Send(c, byService, CCache2Cli.__ENUM_FUNCTION_TYPE_ResponseSearchFriend__, o.Push(ab.Length, ab));
		}

		private void RequestAddFriend(Connection c, byte byService, CIn kIn)
		{
			int iFriendTeamId;
			kIn.Pop(out iFriendTeamId);
			Team team = TeamOf(c);
			if (team == null) return;
			Club club = FindClub(iFriendTeamId);
			if (club == null || iFriendTeamId == team.iTeamId) return;
			if (!Related(team, iFriendTeamId))
			{
				team.listFriendAsked.Add(iFriendTeamId);
				if (club.team != null) club.team.listFriendAsking.Add(team.iTeamId);
			}
			Send(c, byService, CCache2Cli.__ENUM_FUNCTION_TYPE_ResponseAddFriend__, new COut().Push(iFriendTeamId));
		}

		// Accepting a request makes both friends; a full friend list refuses.
		private void RequestAllowFriend(Connection c, byte byService, CIn kIn)
		{
			int iFriendTeamId;
			kIn.Pop(out iFriendTeamId);
			Team team = TeamOf(c);
			if (team == null || !team.listFriendAsking.Contains(iFriendTeamId)) return;
			if (team.listFriend.Count >= team.iSocialTeamCount)
			{
				NotifyError(c, (int)Defines.E_GAME_ERROR_T._FCMM_GAME_ERROR_LIMITEDPERTEAM);
				return;
			}
			team.listFriendAsking.Remove(iFriendTeamId);
			team.listFriend.Add(iFriendTeamId);
			Club club = FindClub(iFriendTeamId);
			if (club != null && club.team != null)
			{
				club.team.listFriendAsked.Remove(team.iTeamId);
				if (!club.team.listFriend.Contains(team.iTeamId)) club.team.listFriend.Add(team.iTeamId);
			}
			Send(c, byService, CCache2Cli.__ENUM_FUNCTION_TYPE_ResponseAllowFriend__, new COut().Push(iFriendTeamId));
		}

		// Deleting ends any tie: a friend, a request asked or one received.
		private void RequestDelFriend(Connection c, byte byService, CIn kIn)
		{
			int iFriendTeamId;
			kIn.Pop(out iFriendTeamId);
			Team team = TeamOf(c);
			if (team == null) return;
			team.listFriend.Remove(iFriendTeamId);
			team.listFriendAsking.Remove(iFriendTeamId);
			team.listFriendAsked.Remove(iFriendTeamId);
			Club club = FindClub(iFriendTeamId);
			if (club != null && club.team != null)
			{
				club.team.listFriend.Remove(team.iTeamId);
				club.team.listFriendAsking.Remove(team.iTeamId);
				club.team.listFriendAsked.Remove(team.iTeamId);
			}
			Send(c, byService, CCache2Cli.__ENUM_FUNCTION_TYPE_ResponseDelFriend__, new COut().Push(iFriendTeamId));
		}

		// A friendly match against a friend: a ready USERFRIENDLY match in the schedule, from now.
		private void RequestFriendMatch(Connection c, byte byService, CIn kIn)
		{
			int iFriendTeamId;
			byte byLineUp;
			kIn.Pop(out iFriendTeamId).Pop(out byLineUp);
			Team team = TeamOf(c);
			if (team == null || !team.listFriend.Contains(iFriendTeamId)) return;
			League league = _state.league;
			Match m = new Match();
			foreach (Match other in league.listSchedule) m.iScheduleId = Math.Max(m.iScheduleId, other.iScheduleId);
			m.iScheduleId++;
			m.iTime = Clock();
			m.iHome = team.iTeamId;
			m.iAway = iFriendTeamId;
			m.iResult = (int)Defines.E_RESULT.READY;
			m.iGamesType = (int)Defines.E_GAMESTYPE.USERFRIENDLY;
			league.listSchedule.Add(m);
			COut o = new COut().Push(team.iTeamId).Push(iFriendTeamId).Push(league.iGameId).Push(m.iScheduleId).Push(m.iGamesType).Push(m.iTime);
			Send(c, byService, CCache2Cli.__ENUM_FUNCTION_TYPE_ResponseFriendMatch__, o);
		}

		//-------------------------------------------------------------------
		// Letter box: taking letters moves their funds, points and item into the team and removes them
		//-------------------------------------------------------------------
		private void RequestPopLetterTeamLetterBox(Connection c, byte byService, CIn kIn)
		{
			PopLetters(c, byService, kIn, CMessage2Cli.__ENUM_FUNCTION_TYPE_ResponsePopLetterTeamLetterBox__);
		}

		private void RequestPopLetterTeamLetterBox2(Connection c, byte byService, CIn kIn)
		{
			PopLetters(c, byService, kIn, CMessage2Cli.__ENUM_FUNCTION_TYPE_ResponsePopLetterTeamLetterBox2__);
		}

		// The data: a count, then the letters' indices; a letter no longer there is refused. Each letter gets a reply
		// of its own: the game reads an item's buy info with the same reader as the reply, so no letter may follow one.
		private void PopLetters(Connection c, byte byService, CIn kIn, ushort usReply)
		{
			int iLen;
			byte[] abData;
			kIn.Pop(out iLen, out abData);
			Team team = TeamOf(c);
			if (team == null) return;
			CIn kData = new CIn(abData);
			int iCount = kData.ReadInt();
			for (int i = 0; i < iCount; ++i)
			{
				int iIndex = kData.ReadInt();
				COut b = new COut().Push(1).Push(iIndex);
				Mail m = team.listMail.Find(mail => mail.iIndex == iIndex);
				if (m == null)
					b.Push(ERROR_ALREADY_REWARDED).Push(0).Push(0).Push(0);
				else
				{
					team.listMail.Remove(m);
					team.iFP += m.iFP;
					team.iDP += m.iDP;
					byte[] abItem = GiveItem(team, m.iItemId);
					b.Push(0).Push(abItem == null ? 0 : m.iItemId).Push(m.iFP).Push(m.iDP);
					if (abItem != null) b.Push(abItem.Length).Push(abItem);
				}
				byte[] ab = b.ToArray();
				Send(c, byService, usReply, new COut().Push(ab.Length, ab));
			}
		}

		// An item of the shop list delivered into the team as the shop delivers it (no item, or a refused one: null); its buy info as the shop's reply carries it.
		private byte[] GiveItem(Team team, int iItemId)
		{
			ShopItem item = _state.listShop.Find(s => s.iItemId == iItemId);
			COut b = new COut();
			if (iItemId == 0 || item == null || Deliver(team, item, b) != 0) return null;
			b.Push((byte)Defines.E_CURRENCY.GOLDENBALL).Push(team.iGP);
			byte[] ab = b.ToArray();
			return new COut().Push(ab.Length).Push(ab).ToArray();
		}

		//-------------------------------------------------------------------
		// Achievements: bit i of the team's achievement bits is row i of the game's sheet
		//-------------------------------------------------------------------
		private void RequestListMissionPreceed(Connection c, byte byService, CIn kIn)
		{
			Team team = TeamOf(c);
			if (team == null) return;
			COut b = new COut().Push(team.listAchievementProgress.Count);
			foreach (Progress p in team.listAchievementProgress) b.Push(p.iId).Push(p.iCurrent).Push(p.iGoal);
			byte[] ab = b.ToArray();
			Send(c, byService, CCache2Cli.__ENUM_FUNCTION_TYPE_ResponseListMissionPreceed__, new COut().Push((uint)ab.Length, ab));
		}

		// The client sends (index in its sheet, achievement id); a reward is given once, for an achievement done.
		private void RequestRewardMission(Connection c, byte byService, CIn kIn)
		{
			int iIndex, iAchievementId;
			kIn.Pop(out iIndex).Pop(out iAchievementId);
			Team team = TeamOf(c);
			if (team == null) return;
			if (team.listAchievementReward.Contains(iIndex))
			{
				NotifyError(c, ERROR_ALREADY_REWARDED);
				return;
			}
			if (!team.listAchievement.Contains(iIndex))
			{
				NotifyError(c, ERROR_QUEST_NOT_DONE);
				return;
			}
			Give(team, _state.listAchievementSheet.Find(r => r.iId == iAchievementId));
			team.listAchievementReward.Add(iIndex);
			Send(c, byService, CCache2Cli.__ENUM_FUNCTION_TYPE_ResponseRewardMission__, new COut().Push(iIndex).Push(team.iFP).Push(team.iDP));
		}

		// An achievement done (by the server's own rules elsewhere, or a test): set its bit and tell the team if it is on.
		public void CompleteAchievement(Team team, int iIndex)
		{
			lock (_lock)
			{
				if (!team.listAchievement.Contains(iIndex)) team.listAchievement.Add(iIndex);
				Connection c = _listConnection.Find(k => k.account != null && k.account.team == team);
				if (c == null) return;
				byte[] ab = new COut().Push((short)1).Push(iIndex).ToArray();
				Send(c, Defines.E_SERVICE.CACHE, CCache2Cli.__ENUM_FUNCTION_TYPE_NotifyMissionCompletionInfo__, new COut().Push((uint)ab.Length, ab));
			}
		}

		//-------------------------------------------------------------------
		// Chat service: channels, messages relayed to the channel, board notices; the front board's ticker
		//-------------------------------------------------------------------
		// The chat channel each connection has entered.
		private Dictionary<Connection, int> _dicChatChannel = new Dictionary<Connection, int>();

		// After a game login the chat service reports itself connected; the game then asks for the channels.
		private void NotifyConnectedServer(Connection c)
		{
			if (TeamOf(c) == null) return;
			Send(c, Defines.E_SERVICE.CHAT, CChat2Cli.__ENUM_FUNCTION_TYPE_NotifyConnectedServer__, new COut());
		}

		private void RequestChannelList(Connection c, byte byService, CIn kIn)
		{
			COut b = new COut();
			foreach (ChatChannel ch in _state.listChatChannel) b.Push((byte)ch.iId).Push((byte)ch.iType).Push((byte)ch.iNum).Push(ch.strName);
			byte[] ab = b.ToArray();
			Send(c, byService, CChat2Cli.__ENUM_FUNCTION_TYPE_ResponseChannelList__, new COut().Push(_state.listChatChannel.Count).Push(ab.Length, ab));
		}

		// Entering a channel (result 0, or 1 for no such channel); on the first, the board's notices and the ticker notice.
		private void RequestEnterChannel(Connection c, byte byService, CIn kIn)
		{
			int iChannel;
			kIn.Pop(out iChannel);
			bool bFound = _state.listChatChannel.Exists(ch => ch.iId == iChannel);
			bool bFirst = !_dicChatChannel.ContainsKey(c);
			if (bFound) _dicChatChannel[c] = iChannel;
			Send(c, byService, CChat2Cli.__ENUM_FUNCTION_TYPE_ResponseEnterChannel__, new COut().Push(bFound ? 0 : 1).Push(iChannel));
			if (!bFound || !bFirst) return;
			foreach (BoardMsg m in _state.listBoardMsg) SendBoardMsg(c, m);
			if (_state.strFrontBoard.Length > 0) SendFrontBoard(c, Defines.ENUM_MESSENGERTYPE.ENUM_PERMANENT, _state.strFrontBoard);
		}

		// The data (the sender's team name and the text) goes as it came to everyone in the sender's channel.
		private void RequestChatMsg(Connection c, byte byService, CIn kIn)
		{
			int iLen;
			byte[] abChat;
			kIn.Pop(out iLen, out abChat);
			int iChannel;
			if (TeamOf(c) == null || !_dicChatChannel.TryGetValue(c, out iChannel)) return;
			foreach (Connection other in _listConnection)
			{
				int iOther;
				if (_dicChatChannel.TryGetValue(other, out iOther) && iOther == iChannel)
					Send(other, byService, CChat2Cli.__ENUM_FUNCTION_TYPE_NotifyChatMsg__, new COut().Push(abChat.Length, abChat));
			}
		}

		private void SendBoardMsg(Connection c, BoardMsg m)
		{
			COut b = new COut().Push((short)0).Push(0).Push(0);
			PushBytes(b, m.strUser);
			PushBytes(b, m.strMsg);
			byte[] ab = b.ToArray();
			Send(c, Defines.E_SERVICE.CHAT, CChat2Cli.__ENUM_FUNCTION_TYPE_NotifyBoardMsg__, new COut().Push(ab.Length, ab));
		}

		private void SendFrontBoard(Connection c, Defines.ENUM_MESSENGERTYPE eType, string strText)
		{
			COut b = new COut();
			if (eType != Defines.ENUM_MESSENGERTYPE.ENUM_PERMANENT_REMOVE) b.Push(strText);
			byte[] ab = b.ToArray();
			Send(c, Defines.E_SERVICE.MESSANGER, CMessenger2Cli.__ENUM_FUNCTION_TYPE_ResponseFrontBoard__, new COut().Push((int)eType).Push(ab.Length, ab));
		}

		// An operator's notice: on the chat board of everyone in a channel, or on everyone's front board ticker.
		public void PostBoardMsg(string strUser, string strMsg)
		{
			lock (_lock)
			{
				BoardMsg m = new BoardMsg { strUser = strUser, strMsg = strMsg };
				foreach (Connection c in _listConnection)
					if (_dicChatChannel.ContainsKey(c)) SendBoardMsg(c, m);
			}
		}

		public void PostFrontBoard(Defines.ENUM_MESSENGERTYPE eType, string strText)
		{
			lock (_lock)
			{
				foreach (Connection c in _listConnection)
					if (TeamOf(c) != null) SendFrontBoard(c, eType, strText);
			}
		}
	}
}
