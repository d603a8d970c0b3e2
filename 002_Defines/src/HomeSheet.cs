/*
 * Builds and caches lists of achievement and quest rows read from the T3Lua tables and joins them
 * with text from StringData, all behind a singleton that is created on first use. Init builds the
 * achievement strings and achievement sheets first. It then builds the quest sheet for the current
 * team and appends the tutorial quests to that same list, so the order of these three calls
 * matters. The list properties rebuild a missing list on demand, and Clear drops every cache.
 * SharedData.stTeamInfo is read only while the quest list is null, so a team change appears only
 * after Clear.
 */
using UnityEngine;
using System.Collections.Generic;

public class HomeSheet
{
	/// <summary>
	/// Created on the first read of Instance; the private constructor makes Instance the only way
	/// to get an object.
	/// </summary>
	private static HomeSheet _instance = null;

	/// <summary>
	/// Achievement title and description keyed by achievement id, filled from
	/// StringData.dicMissionMsg.
	/// </summary>
	private Dictionary<int, Defines.STAchievementStringSheet> _dicAchievementStringSheet = null;
	/// <summary>
	/// 업적 시트 목록
	/// </summary>
	private List<Defines.STAchievementSheet> _listAchievementSheet = null;
	/// <summary>
	/// 퀘스트 시트 목록
	/// </summary>
	private List<Defines.STMissionSheet> _listMissionSheet = null;

	/// <summary>
	/// Only stops Init from running the builders twice; the properties ignore it.
	/// </summary>
	private bool _bInit;

	private HomeSheet()
	{

	}

	public static HomeSheet Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new HomeSheet();
			}

			return _instance;
		}
	}

	/// <summary>
	/// 시트만들기
	/// </summary>
	public void Init()
	{
		if (!_bInit)
		{
			_bInit = true;

			MakeAchievementSheet();
			MakeMissionSheet();
			// Must run after MakeMissionSheet because it only appends to an existing quest list.
			// When the team has no game type or level, there is no list, and the tutorial quests
			// are skipped.
			MakeTutorialSheet();
		}
	}

	/// <summary>
	/// 지우기
	/// </summary>
	public void Clear()
	{
		// Resetting the flag lets a later Init rebuild everything, including the tutorial rows,
		// which the lazy properties alone never add.
		_bInit = false;

		_dicAchievementStringSheet = null;
		_listAchievementSheet = null;
		_listMissionSheet = null;
	}

	/// <summary>
	/// There is no lazy build here, so this returns null until Init or listAchievementSheet has run
	/// MakeAchievementSheet.
	/// </summary>
	public Dictionary<int, Defines.STAchievementStringSheet> dicAchievementStringSheet { get { return _dicAchievementStringSheet; } }
	/// <summary>
	/// 업적 시트 목록
	/// </summary>
	public List<Defines.STAchievementSheet> listAchievementSheet
	{
		get
		{
			if (_listAchievementSheet == null)
			{
				MakeAchievementSheet();
			}

			return _listAchievementSheet;
		}
	}
	/// <summary>
	/// 퀘스트 시트 목록
	/// </summary>
	public List<Defines.STMissionSheet> listMissionSheet
	{
		get
		{
			// If the team has game type NONE or level 0, MakeMissionSheet leaves the field null,
			// so this getter can return null and tries again on every read.
			if (_listMissionSheet == null)
			{
				MakeMissionSheet();
			}

			return _listMissionSheet;
		}
	}
	
	/// <summary>
	/// 업적 시트
	/// </summary>
	private void MakeAchievementSheet()
	{
		//업적문자열 목록 세팅
		if (_dicAchievementStringSheet == null)
		{
			_dicAchievementStringSheet = new Dictionary<int, Defines.STAchievementStringSheet>();
			foreach (var item in StringData.dicMissionMsg)
			{
				Defines.STMissionMsg stMissionMsg = item.Value;
				
				Defines.STAchievementStringSheet stAchievementStringSheet = new Defines.STAchievementStringSheet();
				
				stAchievementStringSheet.iAchievementID = stMissionMsg.GetIndex();
				stAchievementStringSheet.strAchievementTitle = stMissionMsg.GetMissionName();
				stAchievementStringSheet.strAchievementDescription = stMissionMsg.GetMissionDescription();
				
				// Add throws if two messages report the same index, so the indices in
				// dicMissionMsg must be unique.
				_dicAchievementStringSheet.Add(stAchievementStringSheet.iAchievementID, stAchievementStringSheet);
			}
		}
		
		//업적시트 목록 세팅
		if (_listAchievementSheet == null)
		{
			//테이블에서 한줄씩 읽어서 업적시트를 만든다.
			_listAchievementSheet = new List<Defines.STAchievementSheet>();
			
			int iRowCount = T3Lua.GetInt("Mission_count");
			// The loop runs from row 0 through iRowCount inclusive, and each kept row stores i - 1
			// as iIndex, so row 1 becomes index 0.
			for (int i = 0; i <= iRowCount; i++)
			{
				int iUseType = T3Lua.GetInt("Mission", i, 6);
				// A row is kept only if column 6 equals 1 and its id has text in the string
				// dictionary; other rows are dropped silently.
				if (iUseType == 1)
				{
					int iAchievementID = T3Lua.GetInt("Mission", i, 0);
					if (_dicAchievementStringSheet.ContainsKey(iAchievementID))
					{
						//Dictionary<int, Defines.STAchievementStringSheet>들어가 있을때 업적시트에 값을 넣는다.
						Defines.STAchievementSheet stSheet = new Defines.STAchievementSheet();
						
						stSheet.iIndex = i - 1;
						stSheet.iAchievementID = iAchievementID;
						stSheet.stAchievementStringSheet = _dicAchievementStringSheet[iAchievementID];
						stSheet.iAchievementIcon = T3Lua.GetInt("Mission", i, 1);
						stSheet.iCategory = T3Lua.GetInt("Mission", i, 2);
						stSheet.iCurrencyType = T3Lua.GetInt("Mission", i, 3);
						stSheet.iCurrencyValue = T3Lua.GetInt("Mission", i, 4);
						stSheet.iItemID = T3Lua.GetInt("Mission", i, 5);
						stSheet.iUseType = iUseType;
						stSheet.strGooglePlayID = T3Lua.GetString("Mission", i, 8);
						stSheet.strGameCenterID = T3Lua.GetString("Mission", i, 9);
						
						// The ten-thousands digit of the id picks the league: 20015 / 10000 is 2,
						// which gives AMALG, while 45000 gives 4 and falls to NONE.
						switch (stSheet.iAchievementID / 10000)
						{
						case 1:
							stSheet.eGameType = Defines.E_GAMESTYPE.ROOKIELG;
							break;
						case 2:
							stSheet.eGameType = Defines.E_GAMESTYPE.AMALG;
							break;
						case 3:
							stSheet.eGameType = Defines.E_GAMESTYPE.PROLG;
							break;
						default:
							stSheet.eGameType = Defines.E_GAMESTYPE.NONE;
							break;
						}
						
						_listAchievementSheet.Add(stSheet);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Builds quest rows only for the team stored in SharedData.stTeamInfo at call time. With game
	/// type NONE or level 0, nothing is built and the field stays null.
	/// </summary>
	private void MakeMissionSheet()
	{
		//현재 진행중인 팀의 레벨과 순간을 확인해서 진행중인것만 Mission 시트를 만들어 준다.
		if (SharedData.stTeamInfo.eGameType != Defines.E_GAMESTYPE.NONE && SharedData.stTeamInfo.iGameLevel != 0)
		{
			//퀘스트시트 목록 세팅
			if (_listMissionSheet == null)
			{
				//테이블에서 한줄씩 읽어서 퀘스트시트를 만든다.
				_listMissionSheet = new List<Defines.STMissionSheet>();
				
				int iRowCount = T3Lua.GetInt("Quest_count");
				// Rows are read at i + 1, so table rows start at 1, while iIndex keeps the
				// zero-based i.
				for (int i = 0; i < iRowCount; i++)
				{
					int iUseType = T3Lua.GetInt("Quest", i + 1, 10);
					if (iUseType == 1)
					{
						Defines.E_GAMESTYPE eGameType = (Defines.E_GAMESTYPE)T3Lua.GetInt("Quest", i + 1, 5);
						// Because && binds tighter than ||, a row passes if it matches both the
						// team's game type and level, or if it is an ALLGAME row with level 9999.
						int iGameLevel = T3Lua.GetInt("Quest", i + 1, 6);
						
						//현재 팀의 레벨과 단계만 추가해줌.
						if (SharedData.stTeamInfo.eGameType == eGameType && SharedData.stTeamInfo.iGameLevel == iGameLevel
						    || eGameType == Defines.E_GAMESTYPE.ALLGAME && iGameLevel == 9999)
						{
							Defines.STMissionSheet stSheet = new Defines.STMissionSheet();
							
							//퀘스트 시트에 맞게 초기화
							stSheet.iIndex = i;
							stSheet.iMissionID = T3Lua.GetInt("Quest", i + 1, 0);
							stSheet.iMissionDay = T3Lua.GetInt("Quest", i + 1, 1);
							stSheet.iMissionLevel = T3Lua.GetInt("Quest", i + 1, 2);
							stSheet.iMissionLevelStep = T3Lua.GetInt("Quest", i + 1, 3);
							stSheet.iDemandQuest = T3Lua.GetInt("Quest", i + 1, 11);
							stSheet.iQuestType = T3Lua.GetInt("Quest", i + 1, 12);
							stSheet.eGameType = eGameType;
							stSheet.iGameLevel = iGameLevel;
							
							// Quest type 0 formats the level's HOMEMISSION text with the day as
							// {0} and the step as {1}; any other type uses one fixed game text.
							if(stSheet.iQuestType == 0)
							{
								stSheet.strTitle = string.Format(StringData.GetStringFromGameText(T3Lua.GetString("HOMEMISSION", stSheet.iMissionLevel)), stSheet.iMissionDay, stSheet.iMissionLevelStep);
							}
							else
							{
								stSheet.strTitle = AMiscGame.GetGameText(1507);
							}
							
							// strDesc is set only when both the quest-to-message lookup and the
							// message-to-text lookup succeed; otherwise it keeps its default.
							if (StringData.dicFcmmQuest.ContainsKey(stSheet.iMissionID))
							{
								int iMessageID = StringData.dicFcmmQuest[stSheet.iMissionID].GetQuestMsgId();
								if (StringData.dicQuestString.ContainsKey(iMessageID))
								{
									stSheet.strDesc = StringData.dicQuestString[iMessageID].GetQuestMsg();
								}
							}
							
							stSheet.eRewardType = (Defines.E_QUEST_REWARD)T3Lua.GetInt("Quest", i + 1, 7);
							stSheet.iReward = T3Lua.GetInt("Quest", i + 1, 8);
							
							//상자 이미지 아이디.
							stSheet.iResImageID = stSheet.iReward;
							
							
							// Fund and point rewards insert the amount into the reward text,
							// letter box rewards take their text from item info, and other reward
							// types leave strDesc2 unset.
							string strDesc2 = StringData.GetStringFromGameText(T3Lua.GetString("QUEST_REWARD", (int)stSheet.eRewardType));
							
							switch (stSheet.eRewardType)
							{
							case Defines.E_QUEST_REWARD.FUND:
							case Defines.E_QUEST_REWARD.POINT:
								stSheet.strDesc2 = string.Format(strDesc2, stSheet.iReward);
								break;
							case Defines.E_QUEST_REWARD.LETTER_BOX_GROUP_ID:
								// Column 9 replaces iReward with the item id. iResImageID was
								// already copied from column 8, so it keeps that value unless the
								// item is found in SharedData.listItems.
								stSheet.iReward = T3Lua.GetInt("Quest", i + 1, 9);
								
								if (StringData.dicItemInfo.ContainsKey(stSheet.iReward))
								{
									stSheet.strDesc2 = StringData.dicItemInfo[stSheet.iReward].GetDesc();
									
									Defines.STItems stItems = SharedData.listItems.Find(element => element._iItemID == stSheet.iReward);
									if (stItems != null)
									{
										stSheet.iResImageID = stItems._iResImageID;
									}
								}
								
								break;
							}
							
							_listMissionSheet.Add(stSheet);
						}
					}
				}
			}
		}
	}
	
	//튜토리얼 중에 보이는 퀘스트 목록
	private void MakeTutorialSheet()
	{
		// Appends to the list built by MakeMissionSheet and does nothing when that list is null.
		// Init's flag keeps the tutorial rows from being added twice.
		if (_listMissionSheet != null)
		{
			int iRowCount = T3Lua.GetInt("Tutorial_Quest_count");
			for (int i = 0; i < iRowCount; i++)
			{
				int iUseType = T3Lua.GetInt("Tutorial_Quest", i + 1, 7);
				if (iUseType == 1)
				{
					Defines.STMissionSheet stSheet = new Defines.STMissionSheet();
					
					//퀘스트 시트에 맞게 초기화
					stSheet.iIndex = i;
					stSheet.iMissionID = T3Lua.GetInt("Tutorial_Quest", i + 1, 0);
					stSheet.iMissionDay = 0;
					stSheet.iMissionLevel = 0;
					stSheet.iMissionLevelStep = T3Lua.GetInt("Tutorial_Quest", i + 1, 1);
					// Every tutorial row is tagged as rookie league level 1, with day and level 0,
					// whatever the current team.
					stSheet.eGameType = Defines.E_GAMESTYPE.ROOKIELG;
					stSheet.iGameLevel = 1;
					
					if (StringData.dicFcmmQuest.ContainsKey(stSheet.iMissionID))
					{
						int iMessageID = StringData.dicFcmmQuest[stSheet.iMissionID].GetQuestMsgId();
						if (StringData.dicQuestString.ContainsKey(iMessageID))
						{
							stSheet.strDesc = StringData.dicQuestString[iMessageID].GetQuestMsg();
						}
					}
					
					// Every tutorial row uses the HOMEMISSION text at index 0, passed through
					// string.Format with no arguments, so a placeholder such as {0} in that text
					// would throw a FormatException.
					stSheet.strTitle = string.Format(StringData.GetStringFromGameText(T3Lua.GetString("HOMEMISSION", 0)));
					
					stSheet.eRewardType = (Defines.E_QUEST_REWARD)T3Lua.GetInt("Tutorial_Quest", i + 1, 5);
					stSheet.iReward = T3Lua.GetInt("Tutorial_Quest", i + 1, 6);
					
					//상자 이미지 아이디.
					stSheet.iResImageID = stSheet.iReward;
					
					
					string strDesc2 = StringData.GetStringFromGameText(T3Lua.GetString("QUEST_REWARD", (int)stSheet.eRewardType));
					
					switch (stSheet.eRewardType)
					{
					case Defines.E_QUEST_REWARD.FUND:
					case Defines.E_QUEST_REWARD.POINT:
						stSheet.strDesc2 = string.Format(strDesc2, stSheet.iReward);
						break;
					case Defines.E_QUEST_REWARD.LETTER_BOX_GROUP_ID:
						// Here the reward value itself is the item id, so the image id falls back
						// to that same value when the item is not in SharedData.listItems.
						if (StringData.dicItemInfo.ContainsKey(stSheet.iReward))
						{
							stSheet.strDesc2 = StringData.dicItemInfo[stSheet.iReward].GetDesc();
							
							Defines.STItems stItems = SharedData.listItems.Find(element => element._iItemID == stSheet.iReward);
							if (stItems != null)
							{
								stSheet.iResImageID = stItems._iResImageID;
							}
						}
						
						break;
					}
					
					_listMissionSheet.Add(stSheet);
				}
			}
		}
	}
}
