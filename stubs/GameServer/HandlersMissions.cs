// Stand-in for the game server's daily quests, what a played match counts for them and for achievements, and tutorial rewards (the shop is in HandlersShop.cs): answers from State and changes the team's currencies, as the game's stubs and LoginNet read the replies.
using System;
using __OCF_PROXY__;
using __OCF_STUB__;

namespace GameServerStub
{
	public partial class GameServer
	{
		// The code names no value for these two refusals; they are the stand-in's own (PopupError shows "Error Code [n]").
		public const int ERROR_QUEST_NOT_DONE = 320;
		public const int ERROR_ALREADY_REWARDED = 321;

		private void InitMissionHandlers()
		{
			_dicHandler[CCli2Cache.__ENUM_FUNCTION_TYPE_RequestReserveQuest__] = RequestReserveQuest;
			_dicHandler[CCli2Cache.__ENUM_FUNCTION_TYPE_RequestRewardQuest__] = RequestRewardQuest;
			_dicHandler[CCli2Cache.__ENUM_FUNCTION_TYPE_RequestReserveTutorialQuest__] = RequestReserveTutorialQuest;
			_dicHandler[CCli2Cache.__ENUM_FUNCTION_TYPE_RequestTutorialReward__] = RequestTutorialReward;
			_dicHandler[CCli2Cache.__ENUM_FUNCTION_TYPE_RequestTutorialSkip__] = RequestTutorialSkip;
		}

		private void NotifyError(Connection c, int iError)
		{
			Log("   error " + iError);
			Send(c, Defines.E_SERVICE.CACHE, CCache2Cli.__ENUM_FUNCTION_TYPE_NotifyError__, new COut().Push(iError));
		}

		private static void Give(Team team, Reward reward)
		{
			if (reward == null) return;
			if (reward.iType == 0) team.iFP += reward.iValue;
			else if (reward.iType == 1) team.iDP += reward.iValue;
			else if (reward.iType == 2) team.iGP += reward.iValue;
		}

		//-------------------------------------------------------------------
		// Daily quests: the client sends (index in its sheet, mission id)
		//-------------------------------------------------------------------
		private void RequestReserveQuest(Connection c, byte byService, CIn kIn)
		{
			int iIndex, iMissionId;
			kIn.Pop(out iIndex).Pop(out iMissionId);
			Team team = TeamOf(c);
			if (team == null) return;
			if (!team.listMissionReserve.Contains(iIndex)) team.listMissionReserve.Add(iIndex);
			Send(c, byService, CCache2Cli.__ENUM_FUNCTION_TYPE_ResponseReserveQuest__, new COut().Push(iIndex));
		}

		private void RequestRewardQuest(Connection c, byte byService, CIn kIn)
		{
			int iIndex, iMissionId;
			kIn.Pop(out iIndex).Pop(out iMissionId);
			Team team = TeamOf(c);
			if (team == null) return;
			if (team.listMissionReward.Contains(iIndex))
			{
				NotifyError(c, ERROR_ALREADY_REWARDED);
				return;
			}
			if (!team.listMission.Contains(iIndex))
			{
				NotifyError(c, ERROR_QUEST_NOT_DONE);
				return;
			}
			Give(team, _state.listQuest.Find(r => r.iId == iMissionId));
			team.listMissionReward.Add(iIndex);
			Send(c, byService, CCache2Cli.__ENUM_FUNCTION_TYPE_ResponseRewardQuest__, new COut().Push(iIndex).Push(team.iFP).Push(team.iDP));
		}

		//-------------------------------------------------------------------
		// A played match: the tour or challenge stage it won is paid; a league match moves its teams' quests of the day
		// and achievements of its kind (Reward.iKind). A quest tried (reserved) is done by one, an achievement when its
		// count reaches its goal; the team is told of the ones done.
		//-------------------------------------------------------------------
		private void MatchPlayed(MatchPlay mp)
		{
			for (int t = 0; t < 2; ++t)
			{
				SettleTourMatches(mp.aTeam[t]);
				if (mp.match.iGamesType == 0) CountMissions(mp.aTeam[t], mp.aiGoals[t], mp.aiGoals[1 - t]);
			}
		}

		private void CountMissions(Team team, int iFor, int iAgainst)
		{
			int[] aiCount = { 0, 1, iFor > iAgainst ? 1 : 0, iFor };
			COut b = new COut();
			short sDone = 0;
			for (int i = 0; i < _state.listQuest.Count; ++i)
			{
				int iRow = (_state.league.iSeasonDay - 1) * _state.listQuest.Count + i;
				if (aiCount[_state.listQuest[i].iKind] == 0 || !team.listMissionReserve.Contains(iRow) || team.listMission.Contains(iRow)) continue;
				team.listMission.Add(iRow);
				b.Push(iRow);
				sDone++;
			}
			Connection c = _listConnection.Find(k => k.account != null && k.account.team == team);
			byte[] ab = new COut().Push(sDone).Push(b.ToArray()).ToArray();
			if (c != null && sDone > 0) Send(c, Defines.E_SERVICE.CACHE, CCache2Cli.__ENUM_FUNCTION_TYPE_NotifyQuestCompletionInfo__, new COut().Push((uint)ab.Length, ab));
			foreach (Progress p in team.listAchievementProgress)
			{
				Reward r = _state.listAchievementSheet.Find(x => x.iId == p.iId);
				if (r == null || p.iCurrent >= p.iGoal || aiCount[r.iKind] == 0) continue;
				p.iCurrent = Math.Min(p.iGoal, p.iCurrent + aiCount[r.iKind]);
				if (p.iCurrent >= p.iGoal) CompleteAchievement(team, _state.listAchievementSheet.IndexOf(r));
			}
		}

		//-------------------------------------------------------------------
		// Tutorial: quest indices from 101001, slot 0 the home tutorial; its reward arrives as a letter
		//-------------------------------------------------------------------
		private void RequestReserveTutorialQuest(Connection c, byte byService, CIn kIn)
		{
			int iMissionType;
			kIn.Pop(out iMissionType);
			Team team = TeamOf(c);
			if (team == null) return;
			if (!team.listTutorialReserve.Contains(iMissionType)) team.listTutorialReserve.Add(iMissionType);
			Send(c, byService, CCache2Cli.__ENUM_FUNCTION_TYPE_ResponseReserveTutorialQuest__, new COut().Push(iMissionType));
		}

		private void RequestTutorialReward(Connection c, byte byService, CIn kIn)
		{
			int iIdx;
			kIn.Pop(out iIdx);
			Team team = TeamOf(c);
			if (team == null) return;
			int iSlot = iIdx - (int)E_MISSIONS_INDEX.TUTORIAL_START - 1;
			if (team.listTutorialReward.Contains(iSlot))
			{
				NotifyError(c, ERROR_ALREADY_REWARDED);
				return;
			}
			if (!team.listTutorial.Contains(iSlot)) team.listTutorial.Add(iSlot);
			team.listTutorialReward.Add(iSlot);
			Reward reward = _state.listTutorialQuest.Find(r => r.iId == iIdx);
			if (reward != null)
			{
				Mail mail = new Mail();
				mail.iIndex = team.listMail.Count == 0 ? 1 : team.listMail[team.listMail.Count - 1].iIndex + 1;
				mail.iType = 1;
				mail.strMessage = "TUTORIAL_10_Tutorial reward";
				mail.iFP = reward.iType == 0 ? reward.iValue : 0;
				mail.iDP = reward.iType == 1 ? reward.iValue : 0;
				mail.iRegDate = Clock();
				mail.iExpireDate = mail.iRegDate + 30 * 86400;
				team.listMail.Add(mail);
			}
			TutorialDone(c, byService, team, iIdx);
		}

		// The reward reply (the reward itself goes by mail), then the completion notice.
		private void TutorialDone(Connection c, byte byService, Team team, int iIdx)
		{
			COut o = new COut().Push(iIdx).Push(team.iFP).Push(team.iDP).Push((uint)0, (byte[])null);
			Send(c, byService, CCache2Cli.__ENUM_FUNCTION_TYPE_ResponseTutorialReward__, o);
			NotifyTutorialDone(c, team);
		}

		// Skipping marks the tutorial done with no reward; it is answered as a reward with nothing in it,
		// the reply the client waits on to close its loading.
		private void RequestTutorialSkip(Connection c, byte byService, CIn kIn)
		{
			int iIdx;
			kIn.Pop(out iIdx);
			Team team = TeamOf(c);
			if (team == null) return;
			int iSlot = iIdx - (int)E_MISSIONS_INDEX.TUTORIAL_START - 1;
			if (!team.listTutorial.Contains(iSlot)) team.listTutorial.Add(iSlot);
			if (!team.listTutorialReward.Contains(iSlot)) team.listTutorialReward.Add(iSlot);
			TutorialDone(c, byService, team, iIdx);
		}
	}
}
