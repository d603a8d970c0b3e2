// Stand-in for the game server's request handling: decodes each request as the game's proxies write it and answers from State with the reply ids of the game's stubs and the payloads LoginNet parses.
using System;
using System.Collections.Generic;
using System.Text;
using __OCF_PROXY__;
using __OCF_STUB__;

namespace GameServerStub
{
	public partial class GameServer
	{
		// Result values the game's login code knows (SRoot.ResponseLogin, SRoot.ResponseGameLogin).
		public const int RESULT_OK = 0;
		public const int RESULT_NO_TEAM = 16;
		public const int RESULT_WRONG_TOKEN = 22;
		public const int RESULT_NO_USER = 24;

		private Dictionary<ushort, Action<Connection, byte, CIn>> _dicHandler = new Dictionary<ushort, Action<Connection, byte, CIn>>();

		private void InitHandlers()
		{
			_dicHandler[CCli2Login.__ENUM_FUNCTION_TYPE_RequestLoginEx__] = RequestLoginEx;
			_dicHandler[CCli2Login.__ENUM_FUNCTION_TYPE_RequestRegisterGuest__] = RequestRegisterGuest;
			_dicHandler[CCli2Login.__ENUM_FUNCTION_TYPE_RequestRegisterGoogle__] = RequestRegisterGoogle;
			_dicHandler[CCli2Login.__ENUM_FUNCTION_TYPE_RequestRegisterFaceBook__] = RequestRegisterFaceBook;

			_dicHandler[CCli2Cache.__ENUM_FUNCTION_TYPE_Ping__] = Ping;
			_dicHandler[CCli2Cache.__ENUM_FUNCTION_TYPE_RequestGameLogin__] = RequestGameLogin;
			_dicHandler[CCli2Cache.__ENUM_FUNCTION_TYPE_RequestCheckScene__] = RequestCheckScene;
			_dicHandler[CCli2Cache.__ENUM_FUNCTION_TYPE_RequestPushTokenInfo__] = RequestPushTokenInfo;
			_dicHandler[CCli2Cache.__ENUM_FUNCTION_TYPE_RequestTeamBaseInfo2__] = RequestTeamBaseInfo2;
			_dicHandler[CCli2Cache.__ENUM_FUNCTION_TYPE_RequestPlayersInfo__] = RequestPlayersInfo;
			_dicHandler[CCli2Cache.__ENUM_FUNCTION_TYPE_RequestInven2__] = RequestInven2;
			_dicHandler[CCli2Cache.__ENUM_FUNCTION_TYPE_RequestInvenTicketInfo2__] = RequestInvenTicketInfo2;
			_dicHandler[CCli2Cache.__ENUM_FUNCTION_TYPE_RequestLeagueSchedule2__] = RequestLeagueSchedule2;
			_dicHandler[CCli2Cache.__ENUM_FUNCTION_TYPE_RequestLeagueTable2__] = RequestLeagueTable2;
			_dicHandler[CCli2Cache.__ENUM_FUNCTION_TYPE_RequestEventInfo__] = RequestEventInfo;

			_dicHandler[CCli2Message.__ENUM_FUNCTION_TYPE_RequestLetterBoxCount__] = RequestLetterBoxCount;
			_dicHandler[CCli2Message.__ENUM_FUNCTION_TYPE_RequestGetInfoTeamLetterBox__] = RequestGetInfoTeamLetterBox;
			InitMissionHandlers();
			InitSocialHandlers();
			InitShopHandlers();
			InitSquadHandlers();
			InitCardHandlers();
			InitLeagueHandlers();
			InitMatchHandlers();
			InitTeamCreateHandlers();
			InitClubHandlers();
			InitTourHandlers();
		}

		private void Dispatch(Connection c, byte byService, ushort usProtocol, CIn kIn)
		{
			Action<Connection, byte, CIn> handler;
			if (!_dicHandler.TryGetValue(usProtocol, out handler))
			{
				Log("no handler for request " + usProtocol + " (service " + byService + ")");
				return;
			}
			Log("<- " + handler.Method.Name);
			handler(c, byService, kIn);
		}

		private static string PopString(CIn kIn)
		{
			int iLen;
			byte[] ab;
			kIn.Pop(out iLen, out ab);
			return Encoding.UTF8.GetString(ab, 0, iLen);
		}

		private static COut PushBytes(COut o, byte[] ab)
		{
			return o.Push(ab.Length, ab);
		}

		private static COut PushBytes(COut o, string str)
		{
			return PushBytes(o, Encoding.UTF8.GetBytes(str));
		}

		// A bit array as System.Collections.BitArray reads it: bit i is byte i / 8, bit i % 8.
		private static byte[] Bits(IEnumerable<int> set, int iBytes)
		{
			byte[] ab = new byte[iBytes];
			foreach (int i in set)
				if (0 <= i && i < iBytes * 8) ab[i / 8] |= (byte)(1 << (i % 8));
			return ab;
		}

		private static Team TeamOf(Connection c)
		{
			return c.account == null ? null : c.account.team;
		}

		//-------------------------------------------------------------------
		// Login service
		//-------------------------------------------------------------------
		private void RequestLoginEx(Connection c, byte byService, CIn kIn)
		{
			string strId = PopString(kIn);
			string strToken = PopString(kIn);
			Account account = _state.FindAccount(strId);
			int iResult = RESULT_OK;
			if (account == null) iResult = RESULT_NO_USER;
			else if (account.strToken != strToken) iResult = RESULT_WRONG_TOKEN;
			if (iResult == RESULT_OK)
			{
				// Another connection holding the account loses it and is told; this one's game login answers OTHER_LOGIN.
				foreach (Connection other in _listConnection.FindAll(o => o != c && o.account == account))
				{
					other.account = null;
					Send(other, Defines.E_SERVICE.LOGIN, CLogin2Cli.__ENUM_FUNCTION_TYPE_DropNotiByLoginServer__, new COut());
					account.iAbnormalState = (int)Defines.E_ABNORMAL_STATE.E_ABNORMAL_STATE_OTHER_LOGIN;
				}
				c.account = account;
			}
			Log("   login " + strId + " -> " + iResult);
			COut o = new COut().Push(iResult);
			PushBytes(o, iResult == RESULT_OK ? account.strToken : string.Empty);
			Send(c, byService, CLogin2Cli.__ENUM_FUNCTION_TYPE_ResponseLogin__, o);
		}

		private void ReplyRegister(Connection c, byte byService, Account account)
		{
			COut o = new COut().Push(RESULT_OK);
			PushBytes(o, account.strId);
			PushBytes(o, account.strToken);
			Send(c, byService, CLogin2Cli.__ENUM_FUNCTION_TYPE_ResponseRegister__, o);
		}

		private void RequestRegisterGuest(Connection c, byte byService, CIn kIn)
		{
			PopString(kIn);
			byte byUserType;
			kIn.Pop(out byUserType);
			ReplyRegister(c, byService, _state.AddAccount("guest" + _state.iNextUserNumber, byUserType));
		}

		private void RequestRegisterGoogle(Connection c, byte byService, CIn kIn)
		{
			PopString(kIn);
			string strEmail = PopString(kIn);
			byte byUserType;
			kIn.Pop(out byUserType);
			Account account = _state.FindAccount(strEmail);
			if (account == null) account = _state.AddAccount(strEmail, byUserType);
			ReplyRegister(c, byService, account);
		}

		private void RequestRegisterFaceBook(Connection c, byte byService, CIn kIn)
		{
			PopString(kIn);
			string strId = "fb" + PopString(kIn);
			Account account = _state.FindAccount(strId);
			if (account == null) account = _state.AddAccount(strId, 0);
			ReplyRegister(c, byService, account);
		}

		//-------------------------------------------------------------------
		// Session
		//-------------------------------------------------------------------
		private void Ping(Connection c, byte byService, CIn kIn)
		{
			if (c.account != null) c.account.iLastPing = Clock();
		}

		private void RequestCheckScene(Connection c, byte byService, CIn kIn)
		{
			int iPriority;
			kIn.Pop(out iPriority);
			if (c.account != null) c.account.iScenePriority = iPriority;
		}

		private void RequestPushTokenInfo(Connection c, byte byService, CIn kIn)
		{
			string strPushToken = PopString(kIn);
			if (c.account != null) c.account.strPushToken = strPushToken;
		}

		private void RequestGameLogin(Connection c, byte byService, CIn kIn)
		{
			int iResult = RESULT_OK;
			if (c.account == null) iResult = RESULT_NO_USER;
			else if (c.account.team == null) iResult = RESULT_NO_TEAM;
			// The abnormal state is told once; the season's results once, at a login without one.
			byte byState = (byte)(c.account == null ? 0 : c.account.iAbnormalState);
			if (c.account != null) c.account.iAbnormalState = 0;
			SeasonEnd end = byState == 0 && iResult == RESULT_OK ? c.account.team.seasonEnd : null;
			byte[] abSeason = end == null ? new byte[0] : EncodeSeasonEnd(c.account.team, end);
			if (end != null) c.account.team.seasonEnd = null;
			COut o = new COut().Push(iResult).Push(Clock()).Push(byState).Push((byte)(end == null ? 0 : 1)).Push(abSeason.Length, abSeason);
			Send(c, byService, CCache2Cli.__ENUM_FUNCTION_TYPE_ResponseGameLogin__, o);
			NotifyLoginInfo(c, byService);
			NotifyConnectedServer(c);
		}

		// The results as LoginNet.ResponseGameLogin reads them (Defines.STSeasonResults each), then the league played next
		// (games type, level), up or stayed, and each result's golden balls.
		private byte[] EncodeSeasonEnd(Team team, SeasonEnd end)
		{
			COut b = new COut().Push(end.listResult.Count);
			foreach (SeasonResult r in end.listResult)
			{
				b.Push((short)r.iSeasonYear).Push((short)r.iSeasonWeek).Push(r.iGamesType).Push(team.iNation).Push((byte)team.iCity);
				b.Push(r.iGameLevel).Push(0).Push(r.iRank).Push((short)r.iWin).Push((short)r.iDraw).Push((short)r.iLose);
				b.Push((float)r.iPoint).Push((short)r.iGoals).Push((short)r.iConceded).Push(r.iFP).Push(r.iDP);
			}
			b.Push(_state.league.iGamesType).Push(_state.league.iGameLevel).Push((byte)end.iUpDown);
			foreach (SeasonResult r in end.listResult) b.Push(r.iGoldenBall);
			return b.ToArray();
		}

		//-------------------------------------------------------------------
		// Team, players, inventory, tickets
		//-------------------------------------------------------------------
		private void RequestTeamBaseInfo2(Connection c, byte byService, CIn kIn)
		{
			int iRevision;
			kIn.Pop(out iRevision);
			Team team = TeamOf(c);
			if (team == null) return;
			League league = _state.league;
			TableRow row = league.listTable.Find(r => r.iTeamId == team.iTeamId);

			COut b = new COut();
			b.Push(0);
			b.Push(league.iSeasonYear).Push(league.iSeasonWeek).Push(league.iSeasonId);
			b.Push(_state.iLoadTime - (league.iSeasonDay - 1) * 86400).Push(league.iSeasonDay);
			b.Push(team.iTeamId).Push(c.account.iUserNumber);
			b.Push(team.strName);
			b.Push((short)team.iNation).Push((byte)team.iCity);
			b.Push(league.iGamesType).Push(league.iGameLevel).Push(league.iGameNode);
			b.Push(team.iFamePoint).Push(team.iFP).Push(0).Push(team.iDP);
			b.Push((short)team.iMaxPlayerCount).Push(team.iMaxInvenSlotCount);
			PushBytes(b, EncodeFormations(team));
			PushBytes(b, Bits(team.listLineUp, 1));
			b.Push((short)team.iUniform).Push((short)team.iEmblem);
			PushBytes(b, Bits(team.listMission, 32));
			PushBytes(b, Bits(team.listAchievement, 32));
			b.Push(team.aiTeamColor.Length);
			for (int i = 0; i < 3; ++i) b.Push(team.aiTeamColor[i]);
			PushBytes(b, Bits(team.listMissionReward, 32));
			PushBytes(b, Bits(team.listAchievementReward, 32));
			PushBytes(b, Bits(team.listMissionReserve, 32));
			b.Push(team.iSP).Push((byte)team.iSocialTeamCount);
			PushBytes(b, Bits(team.listTutorialReserve, 8));
			PushBytes(b, Bits(team.listTutorial, 8));
			PushBytes(b, Bits(team.listTutorialReward, 8));
			b.Push(team.iGP);
			b.Push(team.strNameChange);
			if (row == null)
				b.Push(0);
			else
			{
				int iDraw = row.iGames - row.iWin - row.iLose;
				b.Push(1).Push(league.iGameId).Push(league.iGamesType).Push(league.iGameLevel);
				b.Push((short)row.iRank).Push((short)row.iGames).Push((short)row.iWin).Push((short)row.iLose).Push((short)iDraw);
				b.Push((short)row.iGoals).Push((short)row.iConceded).Push((short)(row.iWin * 3 + iDraw));
			}
			b.Push(team.listChallengeNation.Count);
			foreach (int iNation in team.listChallengeNation) b.Push(iNation);
			foreach (int iLineUp in team.aiMatchLineUp) b.Push((byte)iLineUp);

			byte[] ab = b.ToArray();
			Send(c, byService, CCache2Cli.__ENUM_FUNCTION_TYPE_ResponseTeamBaseInfo2__, new COut().Push(iRevision).Push(ab.Length, ab));
		}

		// The three line-ups' formations as one text bit stream, in the field order AMiscGame.FmtDecodeFormation2 reads.
		private static byte[] EncodeFormations(Team team)
		{
			BitStreamTextEncoding.BITSTREAM_T bst = BitStreamTextEncoding.BitStream_Create(3 * 4096);
			for (int l = 0; l < (int)Defines.E_LINEUP.MAX; ++l)
			{
				if (WriteSavedFormation(bst, team, l)) continue;
				int s;
				for (s = 0; s < vsmMatchFormation.FmtFormation.MAX_NUM_OF_FIELD_PLAYERS; ++s)
				{
					int[] aiLoc = s < team.aaiFormation.Length ? team.aaiFormation[s] : new int[] { 0, 0 };
					BitStreamTextEncoding.BitStream_AddToStream(bst, aiLoc[0], BitStreamTextEncoding.FMT_ENC_EFmtLocVertical);
					BitStreamTextEncoding.BitStream_AddToStream(bst, aiLoc[1], BitStreamTextEncoding.FMT_ENC_EFmtLocHorizontal);
				}
				for (s = 0; s < vsmMatchFormation.FmtFormation.MAX_NUM_OF_FIELD_PLAYERS; ++s)
				{
					BitStreamTextEncoding.BitStream_AddToStream(bst, 0, BitStreamTextEncoding.FMT_ENC_EFmtLocVertical);
					BitStreamTextEncoding.BitStream_AddToStream(bst, 0, BitStreamTextEncoding.FMT_ENC_EFmtLocHorizontal);
					BitStreamTextEncoding.BitStream_AddToStream(bst, 0, BitStreamTextEncoding.FMT_ENC_EFmtOverlapType);
				}
				BitStreamTextEncoding.BitStream_AddToStream(bst, 0, BitStreamTextEncoding.FMT_ENC_EFmtAttDefLine);
				BitStreamTextEncoding.BitStream_AddToStream(bst, 0, BitStreamTextEncoding.FMT_ENC_EFmtAttDefLine);
				BitStreamTextEncoding.BitStream_AddToStream(bst, 0, BitStreamTextEncoding.FMT_ENC_VirticalDist);
				BitStreamTextEncoding.BitStream_AddToStream(bst, 50, BitStreamTextEncoding.FMT_ENC_HundredFloat);
				BitStreamTextEncoding.BitStream_AddToStream(bst, 50, BitStreamTextEncoding.FMT_ENC_HundredFloat);
				int iOptions = 2 + 40 + vsmMatchFormation.FmtFormation.MAX_NUM_OF_FIELD_PLAYERS * 40 + 6 + vsmMatchFormation.FmtFormation.MAX_NUM_OF_FIELD_PLAYERS * 6;
				for (s = 0; s < iOptions; ++s)
					BitStreamTextEncoding.BitStream_AddToStream(bst, 0, BitStreamTextEncoding.FMT_ENC_DetailTacticOption);
				for (s = 0; s < 23; ++s)
					BitStreamTextEncoding.BitStream_AddToStream(bst, DefaultKeyPlayer(s), BitStreamTextEncoding.FMT_ENC_KeyPlayerIndex);
				// Automatic substitutions: off, six sets of an enabled flag and six options.
				BitStreamTextEncoding.BitStream_AddToStream(bst, 0, BitStreamTextEncoding.FMT_ENC_AutoChangeEnabled);
				for (s = 0; s < 6; ++s)
				{
					BitStreamTextEncoding.BitStream_AddToStream(bst, 0, BitStreamTextEncoding.FMT_ENC_AutoChangeEnabled);
					for (int j = 0; j < 6; ++j)
						BitStreamTextEncoding.BitStream_AddToStream(bst, 0, BitStreamTextEncoding.FMT_ENC_AutoChangeOption);
				}
			}
			byte[] abText = BitStreamTextEncoding.BitStream_MakeEncodedStringFromBitStream(bst);
			// The encoder ends the text with a zero byte, which is no part of the text.
			Array.Resize(ref abText, abText.Length - 1);
			return abText;
		}

		private void RequestPlayersInfo(Connection c, byte byService, CIn kIn)
		{
			int iRevisionType, iRevisionA, iRevisionB;
			kIn.Pop(out iRevisionType).Pop(out iRevisionA).Pop(out iRevisionB);
			Team team = TeamOf(c);
			if (team == null) return;
			COut b = new COut();
			foreach (Player p in team.listPlayer) PushPlayer(b, p);
			byte[] ab = b.ToArray();
			COut o = new COut().Push((byte)iRevisionType).Push(iRevisionA).Push(iRevisionB).Push((short)team.listPlayer.Count).Push(ab.Length, ab);
			Send(c, byService, CCache2Cli.__ENUM_FUNCTION_TYPE_ResponsePlayersInfo2__, o);
		}

		// One player as AMiscGame.CreatePlayer reads it.
		private void PushPlayer(COut b, Player p)
		{
			League league = _state.league;
			b.Push((ulong)p.ui64Id);
			b.Push(p.strShort).Push(p.strName);
			b.Push((byte)p.iAge).Push((byte)p.iHeight).Push((byte)p.iWeight);
			b.Push((ushort)p.iNation).Push(p.iLicense);
			b.Push((byte)p.iCostLevel).Push((byte)p.iMaxCostLevel).Push((uint)0).Push(p.iExperience);
			b.Push(p.iResId);
			b.Push((byte)Enum.Parse<Defines.E_PLAYER_POS_AB>(p.strPos)).Push((byte)p.iPosValue).Push((byte)p.iHealth);
			byte[] abSlot = new byte[] { (byte)SlotOf(p, 0), (byte)SlotOf(p, 1), (byte)SlotOf(p, 2) };
			PushBytes(b, abSlot);
			b.Push((byte)0).Push(p.iOriginId).Push(league.iSeasonYear).Push(league.iSeasonWeek).Push(league.iSeasonId);
			for (int i = 0; i < 16; ++i) b.Push((byte)p.aiPosValue[i]);
			for (int i = 0; i < 20; ++i) b.Push((byte)p.aiStat[i]);
			b.Push((byte)p.iEnchantLevel);
			for (int i = 0; i < 20; ++i) b.Push((byte)p.iEnchantLevel);	// each enchant level adds 1 to every ability (CardRules)
			b.Push(p.iBonusEnchant).Push((byte)p.iCardGrade);
			PushBytes(b, new byte[12]);
			b.Push((short)p.iNationality).Push((byte)p.iHairStyle).Push((byte)p.iHairColor);
			b.Push(p.iBuffSeasonId);
			for (int i = 0; i < 20; ++i) b.Push((byte)p.iBuff);
		}

		// One inventory row as LoginNet.ResponseInven2 and ResponseInvenTicketInfo2 read it.
		private static void PushInven(COut b, int iSlot, int iItemId, int iItemType, int iCount, int iParam1 = 0, int iUseEnd = 0)
		{
			b.Push((short)iSlot).Push(iItemId).Push((short)iItemType).Push((short)iCount).Push(0);
			b.Push((byte)(iUseEnd > 0 ? 1 : 0)).Push((short)0).Push(0).Push(iUseEnd);
			b.Push(iParam1).Push(0).Push(0);
			b.Push((byte)0).Push(0).Push(0);
		}

		private void RequestInven2(Connection c, byte byService, CIn kIn)
		{
			Team team = TeamOf(c);
			if (team == null) return;
			RefillTickets(team);
			int iNow = Clock();
			team.listInven.RemoveAll(i => i.iCount <= 0 && i.iUseEnd <= iNow);
			COut b = new COut().Push((short)(team.listInven.Count + 1));
			PushInven(b, team.tickets.iSlot, team.tickets.iItemId, (int)Defines.E_ITEMTYPE.TICKET, team.tickets.iCount);
			foreach (InvenItem item in team.listInven) PushInven(b, item.iSlot, item.iItemId, item.iItemType, item.iCount, item.iParam1, item.iUseEnd > iNow ? item.iUseEnd : 0);
			byte[] ab = b.ToArray();
			Send(c, byService, CCache2Cli.__ENUM_FUNCTION_TYPE_ResponseInven2__, new COut().Push(ab.Length, ab));
		}

		// Tickets come back one per charge interval up to the maximum, on the server's clock.
		private void RefillTickets(Team team)
		{
			Tickets t = team.tickets;
			int iNow = Clock();
			if (t.iCount >= t.iMax)
			{
				t.iLastUpdate = iNow;
				return;
			}
			int n = (iNow - t.iLastUpdate) / _state.iTicketChargeSeconds;
			if (n <= 0) return;
			t.iCount = Math.Min(t.iMax, t.iCount + n);
			t.iLastUpdate = t.iCount >= t.iMax ? iNow : t.iLastUpdate + n * _state.iTicketChargeSeconds;
		}

		private void RequestInvenTicketInfo2(Connection c, byte byService, CIn kIn)
		{
			int iCliTime;
			kIn.Pop(out iCliTime);
			Team team = TeamOf(c);
			if (team == null) return;
			RefillTickets(team);
			COut b = new COut().Push((short)1);
			PushInven(b, team.tickets.iSlot, team.tickets.iItemId, (int)Defines.E_ITEMTYPE.TICKET, team.tickets.iCount);
			byte[] ab = b.ToArray();
			COut o = new COut().Push(iCliTime).Push(Clock()).Push(team.tickets.iLastUpdate).Push(ab.Length, ab);
			Send(c, byService, CCache2Cli.__ENUM_FUNCTION_TYPE_ResponseInvenTicketInfo2__, o);
		}

		//-------------------------------------------------------------------
		// League
		//-------------------------------------------------------------------
		private void RequestLeagueSchedule2(Connection c, byte byService, CIn kIn)
		{
			Team team = TeamOf(c);
			if (team == null) return;
			League league = _state.league;
			List<Match> listMatch = league.listSchedule.FindAll(m => m.iHome == team.iTeamId || m.iAway == team.iTeamId);
			COut b = new COut().Push((byte)0).Push((ushort)listMatch.Count);
			foreach (Match m in listMatch)
			{
				bool bHome = m.iHome == team.iTeamId;
				int iOther = bHome ? m.iAway : m.iHome;
				TableRow other = league.listTable.Find(r => r.iTeamId == iOther) ?? ClubRow(iOther);
				b.Push(league.iGameId).Push(m.iScheduleId).Push((uint)m.iTime);
				b.Push(m.iGamesType != 0 ? m.iGamesType : league.iGamesType).Push(league.iGameLevel).Push(league.iGameNode);
				b.Push((ushort)m.iRound).Push((byte)(bHome ? Defines.E_HOMEAWAY.HOME : Defines.E_HOMEAWAY.AWAY));
				b.Push(other.strName).Push((uint)other.iTeamId).Push(other.iBJ).Push(other.iUserNumber).Push((short)other.iEmblem);
				b.Push((byte)m.iHomeLineUp).Push((byte)m.iAwayLineUp).Push((byte)0).Push((byte)m.iResult);
				if (m.iResult == (int)Defines.E_RESULT.RESULT)
					b.Push((byte)m.iHomeGoals).Push((byte)m.iAwayGoals).Push((byte)(Rewarded(m, team) ? Defines.E_REWARD_ICON.HIDE : Defines.E_REWARD_ICON.SHOW));
			}
			byte[] ab = b.ToArray();
			Send(c, byService, CCache2Cli.__ENUM_FUNCTION_TYPE_ResponseLeagueSchedule2__, new COut().Push((uint)ab.Length, ab));
		}

		private void RequestLeagueTable2(Connection c, byte byService, CIn kIn)
		{
			League league = _state.league;
			COut b = new COut().Push((ushort)league.listTable.Count);
			foreach (TableRow r in league.listTable)
			{
				b.Push((uint)r.iTeamId).Push(r.iBJ).Push(r.iUserNumber).Push(r.strName).Push(league.iGamesType);
				b.Push((short)r.iGames).Push((short)r.iWin).Push((short)r.iLose).Push((short)r.iGoals).Push((short)r.iConceded).Push((short)r.iEmblem);
			}
			foreach (TableRow r in league.listTable) b.Push((short)r.iRank);
			byte[] ab = b.ToArray();
			Send(c, byService, CCache2Cli.__ENUM_FUNCTION_TYPE_ResponseLeagueTable2__, new COut().Push((uint)ab.Length, ab));
		}

		//-------------------------------------------------------------------
		// Events
		//-------------------------------------------------------------------
		private void RequestEventInfo(Connection c, byte byService, CIn kIn)
		{
			EventInfo events = _state.events;
			COut b = new COut();
			b.Push(0);						// sale events
			b.Push(0);						// first sales
			PushPowerUpRates(b);			// potential rates, card rates (HandlersCards)
			for (int i = 0; i < 6; ++i) b.Push(0);	// potential plus
			b.Push((uint)0).Push((uint)0);
			PushTradeTables(b);
			b.Push((short)events.listBanner.Count);
			foreach (Banner banner in events.listBanner)
				b.Push((byte)banner.iType).Push(banner.iDelay).Push(banner.strPath).Push((uint)banner.iStart).Push((uint)banner.iEnd);
			b.Push(events.listAttendance.Count);
			foreach (Attendance a in events.listAttendance)
				b.Push(a.iItemId).Push(a.strFirst).Push(a.strDaily);
			b.Push((short)0);				// inventory slots removed
			byte[] ab = b.ToArray();
			Send(c, byService, CCache2Cli.__ENUM_FUNCTION_TYPE_ResponseEventInfo__, new COut().Push((uint)ab.Length, ab));
			NotifyEventDone(c, byService);
		}

		//-------------------------------------------------------------------
		// Message service: the letter box
		//-------------------------------------------------------------------
		private void RequestLetterBoxCount(Connection c, byte byService, CIn kIn)
		{
			Team team = TeamOf(c);
			if (team == null) return;
			Send(c, byService, CMessage2Cli.__ENUM_FUNCTION_TYPE_ResponseLetterBoxCount__, new COut().Push(team.listMail.Count));
		}

		private void RequestGetInfoTeamLetterBox(Connection c, byte byService, CIn kIn)
		{
			Team team = TeamOf(c);
			if (team == null) return;
			COut b = new COut().Push(team.listMail.Count);
			foreach (Mail m in team.listMail)
			{
				b.Push(m.iIndex).Push(m.iIndex).Push((short)m.iType).Push(m.strMessage);
				b.Push(m.iItemId).Push((short)m.iItemType).Push(m.iFP).Push(m.iDP);
				b.Push((uint)m.iRegDate).Push((uint)m.iExpireDate).Push((uint)m.iExpireDate).Push((byte)1);
				b.Push(m.iSendTeamId).Push(m.iSendUserNumber).Push(m.strSendTeamName).Push((short)m.iSendEmblem);
			}
			byte[] ab = b.ToArray();
			Send(c, byService, CMessage2Cli.__ENUM_FUNCTION_TYPE_ResponseGetInfoTeamLetterBox__, new COut().Push(ab.Length, ab));
		}
	}
}
