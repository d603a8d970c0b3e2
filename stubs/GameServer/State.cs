// Stand-in for the game server's database: plain in-memory state (accounts, teams, league, tour, events) seeded from seed.json.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace GameServerStub
{
	public class State
	{
		// Times in the seed file are seconds from the moment it is loaded; Load turns them into server times.
		public int iLoadTime;
		public int iTicketChargeSeconds = 600;
		public int iNextUserNumber = 2000;
		public int iNextTeamId = 2000;
		public List<Account> listAccount = new List<Account>();
		public League league = new League();
		public List<TourTeam> listWorldTour = new List<TourTeam>();
		public List<Continent> listContinent = new List<Continent>();
		public List<Nation> listNation = new List<Nation>();
		public EventInfo events = new EventInfo();
		public List<Reward> listQuest = new List<Reward>();
		public List<Reward> listTutorialQuest = new List<Reward>();
		public List<ShopItem> listShop = new List<ShopItem>();

		static readonly JsonSerializerOptions _options = new JsonSerializerOptions
		{
			IncludeFields = true,
			ReadCommentHandling = JsonCommentHandling.Skip,
			AllowTrailingCommas = true,
			PropertyNameCaseInsensitive = true,
		};

		public static State Load(string strPath, int iNow)
		{
			State state = JsonSerializer.Deserialize<State>(File.ReadAllText(strPath), _options);
			state.iLoadTime = iNow;
			foreach (Account account in state.listAccount)
			{
				if (account.team == null) continue;
				account.team.tickets.iLastUpdate += iNow;
				foreach (Mail mail in account.team.listMail)
				{
					mail.iRegDate += iNow;
					mail.iExpireDate += iNow;
				}
			}
			foreach (Match match in state.league.listSchedule) match.iTime += iNow;
			foreach (Banner banner in state.events.listBanner)
			{
				banner.iStart += iNow;
				banner.iEnd += iNow;
			}
			return state;
		}

		public Account FindAccount(string strId)
		{
			return listAccount.Find(a => a.strId == strId);
		}

		public Account FindAccountByTeam(int iTeamId)
		{
			return listAccount.Find(a => a.team != null && a.team.iTeamId == iTeamId);
		}

		// A new account without a team; a guest gets a made-up id.
		public Account AddAccount(string strId, byte byUserType)
		{
			Account account = new Account();
			account.strId = strId;
			account.strToken = Guid.NewGuid().ToString("N");
			account.iUserType = byUserType;
			account.iUserNumber = iNextUserNumber++;
			listAccount.Add(account);
			return account;
		}
	}

	public class Account
	{
		public string strId;
		public string strToken;
		public int iUserType;
		public int iUserNumber;
		public string strPushToken = string.Empty;
		public Team team;
	}

	public class Team
	{
		public int iTeamId;
		public string strName;
		public string strNameChange = string.Empty;
		public int iNation;
		public int iCity;
		public int iEmblem;
		public int iUniform;
		public int iFamePoint;
		// Currencies: GP golden balls, FP funds, DP development points, SP social points.
		public int iGP;
		public int iFP;
		public int iDP;
		public int iSP;
		public int iMaxPlayerCount = 30;
		public int iMaxInvenSlotCount = 50;
		public int iSocialTeamCount = 3;
		public int[] aiTeamColor = new int[] { 3, 3, 3 };
		// Line-up FIRST..THIRD in use.
		public List<int> listLineUp = new List<int> { 0 };
		// Field location (line, column) of formation slots 0..10, slot 0 the goalkeeper.
		public int[][] aaiFormation = new int[0][];
		// Line-ups chosen for world tour, world challenge, ranked and friend matches.
		public int[] aiMatchLineUp = new int[] { 0, 0, 0, 0 };
		public List<int> listChallengeNation = new List<int>();
		// Indices set in the bit arrays of missions, achievements and tutorials.
		public List<int> listMission = new List<int>();
		public List<int> listMissionReward = new List<int>();
		public List<int> listMissionReserve = new List<int>();
		public List<int> listAchievement = new List<int>();
		public List<int> listAchievementReward = new List<int>();
		public List<int> listTutorialReserve = new List<int>();
		public List<int> listTutorial = new List<int>();
		public List<int> listTutorialReward = new List<int>();
		public List<int> listWorldTourCleared = new List<int>();
		public List<int> listContinentCleared = new List<int>();
		public List<Player> listPlayer = new List<Player>();
		public List<InvenItem> listInven = new List<InvenItem>();
		public Tickets tickets = new Tickets();
		public List<int> listFriend = new List<int>();
		public List<Mail> listMail = new List<Mail>();
	}

	public class Player
	{
		public ulong ui64Id;
		public string strShort;
		public string strName;
		public int iAge;
		public int iHeight;
		public int iWeight;
		public int iNation;
		public int iLicense;
		public int iCostLevel;
		public int iMaxCostLevel;
		public int iExperience;
		public int iResId;
		public string strPos;
		public int iPosValue;
		public int iHealth = 100;
		// Formation slot in every line-up: 0..10 starting, 11..17 bench, 100 none.
		public int iSlot = 100;
		public int iOriginId;
		public int iCardGrade = 1;
		public int iEnchantLevel;
		public int iNationality;
		public int iHairStyle;
		public int iHairColor;
		public int[] aiPosValue = new int[16];
		// 20 abilities: a field player's 0..19, a goalkeeper's 0..3 and 8..23.
		public int[] aiStat = new int[20];
	}

	public class InvenItem
	{
		public int iSlot;
		public int iItemId;
		public int iItemType;
		public int iCount;
	}

	public class Tickets
	{
		public int iSlot = 1;
		public int iItemId = 1001;
		public int iCount;
		public int iMax = 5;
		public int iLastUpdate;
	}

	public class Mail
	{
		public int iIndex;
		public int iType;
		public string strMessage = string.Empty;
		public int iItemId;
		public int iItemType;
		public int iFP;
		public int iDP;
		public int iRegDate;
		public int iExpireDate;
		public int iSendTeamId = -1;
		public int iSendUserNumber = -1;
		public string strSendTeamName = string.Empty;
		public int iSendEmblem;
	}

	public class League
	{
		public int iGameId;
		public int iGamesType;
		public int iGameLevel;
		public int iGameNode;
		public int iSeasonYear;
		public int iSeasonWeek;
		public int iSeasonId;
		public int iSeasonDay = 1;
		public List<TableRow> listTable = new List<TableRow>();
		public List<Match> listSchedule = new List<Match>();
	}

	public class TableRow
	{
		public int iTeamId;
		public int iUserNumber;
		public int iBJ;
		public string strName;
		public int iEmblem;
		public int iGames;
		public int iWin;
		public int iLose;
		public int iGoals;
		public int iConceded;
		public int iRank;
	}

	public class Match
	{
		public int iScheduleId;
		public int iTime;
		public int iRound;
		public int iHome;
		public int iAway;
		// Defines.E_RESULT: 0 none, 1 result (goals are then sent).
		public int iResult;
		public int iHomeGoals;
		public int iAwayGoals;
	}

	public class TourTeam
	{
		public int iTeamId;
		public int iUserNumber;
		public string strName;
		public int iEmblem;
		public int iLevel;
		public int iItemId;
		public int iFund;
		public int iDP;
	}

	public class Continent
	{
		public int iNum;
		public int iRewardItemId;
	}

	public class Nation
	{
		public int iContinent;
		public int iNation;
		public int iRewardItemId;
		public int iClearCount;
		public int iTotalCount;
	}

	// The reward of a daily quest (by mission id) or a tutorial quest (by its index, 101001 on): iType 0 FP, 1 DP, 2 GP.
	public class Reward
	{
		public int iId;
		public int iType;
		public int iValue;
	}

	// A shop item sold for FP or GP; iItemType 91 GP, 92 FP, 93 tickets (the three the server sells here).
	public class ShopItem
	{
		public int iItemId;
		public int iItemType;
		public int iCount;
		public int iPriceFP;
		public int iPriceGP;
	}

	public class EventInfo
	{
		public List<Banner> listBanner = new List<Banner>();
		public List<Attendance> listAttendance = new List<Attendance>();
	}

	public class Banner
	{
		public int iType;
		public int iDelay;
		// "a/b/imagetype/imagename"
		public string strPath;
		public int iStart;
		public int iEnd;
	}

	public class Attendance
	{
		public int iItemId;
		// "type,value|type,value"
		public string strFirst = string.Empty;
		public string strDaily = string.Empty;
	}
}
