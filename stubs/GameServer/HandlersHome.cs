// Stand-in for the game server's home notices: the day's attendance, promotions and menu marks after the game login, event rewards after the event info, tutorial completion and golden-ball bonuses, encoded as the game's stubs and LoginNet read them.
using System;
using System.Collections.Generic;
using __OCF_STUB__;

namespace GameServerStub
{
	public partial class GameServer
	{
		const int ATTEND_DAYS = 28;

		// After a game login: a new attendance stamp on the first login of a server day, the promotions and the menu marks.
		private void NotifyLoginInfo(Connection c, byte byService)
		{
			Team team = TeamOf(c);
			if (team == null) return;
			int iDay = Clock() / 86400;
			if (team.iAttendDay != iDay)
			{
				team.iAttendDay = iDay;
				team.iAttendCount = team.iAttendCount % ATTEND_DAYS + 1;
				Send(c, byService, CCache2Cli.__ENUM_FUNCTION_TYPE_NotifyEventAttendanceInfo__, new COut().Push(team.iAttendCount));
			}
			EventInfo events = _state.events;
			if (events.listPromotion.Count > 0)
			{
				COut b = new COut().Push((short)events.listPromotion.Count);
				foreach (Promotion p in events.listPromotion)
					b.Push(p.iLanguage).Push((byte)p.iId).Push(p.strTitle).Push(p.strImage).Push(p.strUrl);
				byte[] ab = b.ToArray();
				Send(c, byService, CCache2Cli.__ENUM_FUNCTION_TYPE_NotifyPromotionInfo__, new COut().Push(ab.Length, ab));
			}
			if (events.listMenuMark.Count > 0)
			{
				COut b = new COut().Push((short)events.listMenuMark.Count);
				foreach (MenuMark m in events.listMenuMark)
					b.Push(m.iPos).Push((byte)m.iType).Push(m.iStart).Push(m.iEnd);
				byte[] ab = b.ToArray();
				Send(c, byService, CCache2Cli.__ENUM_FUNCTION_TYPE_NotifyMenuDisplayInfo__, new COut().Push(ab.Length, ab));
			}
		}

		// After the event info: the events whose rewards were given since, once.
		private void NotifyEventDone(Connection c, byte byService)
		{
			Team team = TeamOf(c);
			if (team == null || team.listEventDone.Count == 0) return;
			COut b = new COut().Push((short)team.listEventDone.Count);
			foreach (int iEvent in team.listEventDone) b.Push(iEvent);
			team.listEventDone.Clear();
			byte[] ab = b.ToArray();
			Send(c, byService, CCache2Cli.__ENUM_FUNCTION_TYPE_NotifyEventCompletionInfo__, new COut().Push((uint)ab.Length, ab));
		}

		// The tutorial slots done, after the game asks for a tutorial's reward or skips it.
		private void NotifyTutorialDone(Connection c, Team team)
		{
			COut b = new COut().Push((short)team.listTutorial.Count);
			foreach (int iSlot in team.listTutorial) b.Push(iSlot);
			byte[] ab = b.ToArray();
			Send(c, Defines.E_SERVICE.CACHE, CCache2Cli.__ENUM_FUNCTION_TYPE_NotifyTutorialQuestCompletionInfo__, new COut().Push((uint)ab.Length, ab));
		}

		// A golden-ball bonus (as after a purchase the billing service credits): the team's new totals go to its signed-in game.
		public void GiveGoldenBallBonus(string strAccountId, int iBonus)
		{
			lock (_lock)
			{
				Account account = _state.FindAccount(strAccountId);
				if (account == null || account.team == null) return;
				Team team = account.team;
				team.iGP += iBonus;
				COut o = new COut().Push(team.iGP).Push(iBonus).Push(team.iFP).Push(team.iDP);
				foreach (Connection c in _listConnection)
					if (c.account == account) Send(c, Defines.E_SERVICE.CACHE, CCache2Cli.__ENUM_FUNCTION_TYPE_NotifyGoldenBallBonus__, o);
			}
		}
	}
}
