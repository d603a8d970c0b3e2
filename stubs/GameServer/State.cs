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
		// The world challenge's AI teams, three or so a nation; a team's challenge index is its bit in the cleared flags.
		public List<WcTeam> listChallengeTeam = new List<WcTeam>();
		// Seconds from a world tour or world challenge matchmaking to kick-off.
		public int iTourMatchDelay = 60;
		public EventInfo events = new EventInfo();
		// The chat service's channels and the notices on its board, sent on entering a channel with the front board's
		// standing ticker notice ("x_10_text": the text by language, 10 English).
		public List<ChatChannel> listChatChannel = new List<ChatChannel>();
		public List<BoardMsg> listBoardMsg = new List<BoardMsg>();
		public string strFrontBoard = string.Empty;
		public Ranking ranking = new Ranking();
		public List<Cup> listCup = new List<Cup>();
		// Season records: finals of past cups and dailies (hall of fame).
		public List<SeasonTop> listSeasonTop = new List<SeasonTop>();
		public TradeInfo trade = new TradeInfo();
		public List<Reward> listQuest = new List<Reward>();
		public List<Reward> listTutorialQuest = new List<Reward>();
		// The reward of each achievement (by achievement id), as Mission in Tables.lua.
		public List<Reward> listAchievementSheet = new List<Reward>();
		public List<ShopItem> listShop = new List<ShopItem>();
		public CardRules cards = new CardRules();
		// Player cards the packs hand out, in turn; each copy gets the next player id.
		public List<Player> listCardPool = new List<Player>();
		public ulong ui64NextPlayerId = 200001;
		public int iNextCardPool;
		public int iNextOrderNum = 1;
		public List<Coupon> listCoupon = new List<Coupon>();
		public TeamCreate teamCreate = new TeamCreate();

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
			foreach (Cup cup in state.listCup)
			{
				cup.iStart += iNow;
				cup.iFinish += iNow;
				foreach (CupMatch match in cup.listMatch) match.iTime += iNow;
			}
			foreach (SeasonTop top in state.listSeasonTop) top.iTime += iNow;
			foreach (Banner banner in state.events.listBanner)
			{
				banner.iStart += iNow;
				banner.iEnd += iNow;
			}
			foreach (MenuMark mark in state.events.listMenuMark)
			{
				mark.iStart += iNow;
				mark.iEnd += iNow;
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
		// The last keep-alive (server time) and the priority of the scene the game last opened.
		public int iLastPing;
		public int iScenePriority;
		// The team name reserved before the team is created.
		public string strReservedName;
		// What the next game login answers as its abnormal state (Defines.E_ABNORMAL_STATE: 1 the team left a match it
		// was playing, 3 signed in again while another connection held the account); told once.
		public int iAbnormalState;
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
		// A line-up's formation as the squad screen last saved it (null: the one above).
		public Formation[] aFormation = new Formation[3];
		// Line-ups chosen for world tour, world challenge, ranked and friend matches.
		public int[] aiMatchLineUp = new int[] { 0, 0, 0, 0 };
		public List<int> listChallengeNation = new List<int>();
		// Indices set in the bit arrays of missions, achievements and tutorials.
		public List<int> listMission = new List<int>();
		public List<int> listMissionReward = new List<int>();
		public List<int> listMissionReserve = new List<int>();
		public List<int> listAchievement = new List<int>();
		public List<int> listAchievementReward = new List<int>();
		// Progress towards each achievement (by achievement id).
		public List<Progress> listAchievementProgress = new List<Progress>();
		public List<int> listTutorialReserve = new List<int>();
		public List<int> listTutorial = new List<int>();
		public List<int> listTutorialReward = new List<int>();
		public List<int> listWorldTourCleared = new List<int>();
		public List<int> listContinentCleared = new List<int>();
		// World tour levels won on the server day iWorldTourDay (played again the next day), world challenge teams beaten
		// (challenge index).
		public List<int> listWorldTourDaily = new List<int>();
		public int iWorldTourDay;
		public List<int> listChallengeCleared = new List<int>();
		// Tour and challenge matches made and not yet counted in the progress above.
		public List<TourMatch> listTourMatch = new List<TourMatch>();
		public List<Player> listPlayer = new List<Player>();
		public List<InvenItem> listInven = new List<InvenItem>();
		public Tickets tickets = new Tickets();
		public List<int> listFriend = new List<int>();
		// Friend requests not yet answered: from teams that asked this team, and to teams it asked.
		public List<int> listFriendAsking = new List<int>();
		public List<int> listFriendAsked = new List<int>();
		public List<Mail> listMail = new List<Mail>();
		// Attendance stamps (1..28, a new one on the first login of a server day, the day as seconds / 86400)
		// and the event ids whose rewards were given but not yet announced to the game.
		public int iAttendCount;
		public int iAttendDay;
		public List<int> listEventDone = new List<int>();
		public List<string> listCouponUsed = new List<string>();
		// The lucky ball whose second draw is open (0 none) and the prizes left in its balls.
		public int iGachaItemId;
		public List<int> listGachaPrize = new List<int>();
		// Past seasons, one competition a record (SResultInfo's history, SRecordInfo's totals).
		public List<SeasonRecord> listHistory = new List<SeasonRecord>();
		// The finished season's results not yet shown to the team (null: none).
		public SeasonEnd seasonEnd;
	}

	// A finished season's results, sent once at the team's game login (SeasonResults): each competition's record with its
	// rewards, and whether the team went up (1) or stayed (0); the league it plays next is the league's own.
	public class SeasonEnd
	{
		public List<SeasonResult> listResult = new List<SeasonResult>();
		public int iUpDown;
	}

	public class SeasonResult : SeasonRecord
	{
		public int iFP;
		public int iDP;
		public int iGoldenBall;
	}

	// One competition of a past season: the team's final rank and record in it (Defines.STTeamHistory).
	public class SeasonRecord
	{
		public int iSeasonYear;
		public int iSeasonWeek;
		public int iGamesType;
		public int iGameLevel;
		public int iRank;
		public int iWin;
		public int iDraw;
		public int iLose;
		public int iPoint;
		public int iGoals;
		public int iConceded;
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
		// Formation slot in each line-up once the squad screen saved one (null: iSlot in all).
		public int[] aiLineUpSlot;
		public int iOriginId;
		// Defines.E_CARDGRADE: 0 a normal card, 1 rare, 2 star player, 3 star player rare.
		public int iCardGrade;
		public int iEnchantLevel;
		// Failed power-ups' bonus to the next one's chance, in hundredths of a percent (CardRules.iFailBonus).
		public int iBonusEnchant;
		// A season item's bonus to every ability (iBuff), up to and including the season iBuffSeasonId.
		public int iBuffSeasonId;
		public int iBuff;
		public int iNationality;
		public int iHairStyle;
		public int iHairColor;
		public int[] aiPosValue = new int[16];
		// 20 abilities: a field player's 0..19, a goalkeeper's 0..3 and 8..23.
		public int[] aiStat = new int[20];
	}

	// The values of one formation in the order the game's formation text holds them: the fields up to the
	// key players (AMiscGame.FmtEncodeFormation), then the automatic substitutions (its all-enable flag,
	// six sets of an enable flag and six options).
	public class Formation
	{
		public int[] aiField;
		public int[] aiAutoChange;
	}

	public class InvenItem
	{
		public int iSlot;
		public int iItemId;
		public int iItemType;
		public int iCount;
		// The item's params (Tables.lua Item params 1-3): an emblem's or uniform's id; a buff's kind (1 FP, 2 DP), bonus and seconds;
		// a card item's effect (HandlersCards).
		public int iParam1;
		public int iParam2;
		public int iParam3;
		// A used buff: in use until this server time.
		public int iUseEnd;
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
		// The league's clubs that no account plays: their squads for another team's page.
		public List<Team> listClub = new List<Team>();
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
		// Defines.E_RESULT: 0 none, 1 result (goals are then sent), 3 ready (the next match).
		public int iResult;
		public int iHomeGoals;
		public int iAwayGoals;
		// Defines.E_GAMESTYPE; 0 the league's (a friendly match is USERFRIENDLY).
		public int iGamesType;
		// A daily ranking's match: that ranking's games id.
		public int iGamesId;
		// The line-up (Defines.E_LINEUP) each side plays it with.
		public int iHomeLineUp;
		public int iAwayLineUp;
		// A match played before the server started: its goals, and the teams that took its reward.
		public List<Goal> listGoal = new List<Goal>();
		public List<int> listRewarded = new List<int>();
		// A won tour or challenge stage: the fund, DP and item it paid.
		public int[] aiStagePay;
	}

	public class Goal
	{
		public int iTeamId;
		public int iMin;
		public int iSec;
		public ulong ui64Scorer;
		public ulong ui64Assist;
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
	}

	public class WcTeam
	{
		public int iTeamId;
		public string strName;
		public int iEmblem;
		public int iUniform;
		public int iChallengeIndex;
		public int iContinent;
		public int iNation;
		public int iLevel;
		public int iItemId;
		public int iFund;
		public int iDP;
	}

	// A world tour (level) or world challenge (challenge index) match by its schedule id.
	public class TourMatch
	{
		public int iScheduleId;
		public int iGamesType;
		public int iIndex;
	}

	// Progress towards an achievement: its count so far and the count it needs.
	public class Progress
	{
		public int iId;
		public int iCurrent;
		public int iGoal;
	}

	// The reward of a daily quest (by mission id), a tutorial quest (by its index, 101001 on) or an achievement (by its id): iType 0 FP, 1 DP, 2 GP;
	// iKind what a played league match counts for it: 1 the match, 2 a win, 3 its goals (0 nothing).
	public class Reward
	{
		public int iId;
		public int iType;
		public int iValue;
		public int iKind;
	}

	// A shop item sold for FP or GP, by its item type (SetResponseBuyItem): 11 player cards, 12 a giant card,
	// 31 DP, 33/34 emblem/uniform, 37 player slots, 82 lucky ball, 83 roulette, 91 GP, 92 FP, 93 tickets, 95 a chat notice;
	// 81 and 96 are sold by the store (real money) only. A ball or roulette holds listPrize and awards
	// them in turn.
	public class ShopItem
	{
		public int iItemId;
		public int iItemType;
		public int iCount;
		public int iPriceFP;
		public int iPriceGP;
		// An emblem's or uniform's id (InvenItem.iParam1 of what it adds).
		public int iParam1;
		public List<int> listPrize = new List<int>();
		public int iNextPrize;
	}

	// A coupon code and its reward (iType 0 FP, 1 DP), sent as a letter once per team.
	public class Coupon
	{
		public string strCode;
		public int iType;
		public int iValue;
	}

	// The trade market (STrade): its price and probability tables go out in the event reply; a trade costs each card's
	// price by its potential (max cost level), and its chance (hundredths of a percent) adds the rows of attribute
	// 200 + potential and 300 + enchant level of each card, 100 + the lowest potential for five cards, and the trade
	// item's attribute. The new card comes from the offer of the lowest potential, or of the one above it by that
	// chance; each offer lists card-pool players (listCardPool indices), sent ten to an offer.
	public class TradeInfo
	{
		public List<TradePrice> listPrice = new List<TradePrice>();
		public List<TradeProbability> listProbability = new List<TradeProbability>();
		public List<TradeItemAttribute> listItem = new List<TradeItemAttribute>();
		public List<TradeOffer> listOffer = new List<TradeOffer>();
	}

	public class TradePrice
	{
		public int iPotential;
		public int iFund;
		public int iDP;
	}

	public class TradeProbability
	{
		public int iIndex;
		public int iMaterialType;
		public int iAttribute;
		public int iProbability;
	}

	public class TradeItemAttribute
	{
		public int iItemId;
		public int iAttribute;
	}

	public class TradeOffer
	{
		public int iPotential;
		public int iSelectMode = 1;
		public List<int> listCardPool = new List<int>();
	}

	// A cup: a system cup (iCupType 0) or an FA cup (1, entered for a fee), its knock-out rounds numbered down to the final
	// (round r has 2^r teams), the round being played, the teams in it and the bracket's matches.
	public class Cup
	{
		public int iGamesId;
		public int iCupType;
		public int iGamesType;
		public string strTitle = string.Empty;
		// Defines.E_CUP_STATE: 0 wait, 1 registration, 2 in play, 3 ended.
		public int iState;
		public int iRounds;
		public int iRound;
		public int iStart;
		public int iFinish;
		public int iDayOfSeason;
		public int iGroup;
		public int iMinTeams;
		public int iMaxTeams;
		public int iMinGamesType;
		public int iMinGamesLevel;
		public int iMaxGamesType;
		public int iMaxGamesLevel;
		public int iFee;
		// Funds and DP for the winner, the runner-up and so on.
		public int[] aiRankFund = new int[8];
		public int[] aiRankDP = new int[8];
		public List<int> listTeam = new List<int>();
		public List<CupMatch> listMatch = new List<CupMatch>();
	}

	public class CupMatch
	{
		public int iRound;
		public int iScheduleId;
		public int iTime;
		public int iHome;
		public int iAway;
		// Defines.E_RESULT; goals are sent once played.
		public int iResult;
		public int iHomeGoals;
		public int iAwayGoals;
	}

	// The final of a past cup (or the top two of a daily ranking, iGamesType DAILYRANKING with its level): slot 1 first.
	public class SeasonTop
	{
		public int iGamesId;
		public int iGamesType;
		public int iGamesLevel;
		public int iTeam1;
		public int iTeam2;
		public int iTime;
		public int iGoal1;
		public int iGoal2;
	}

	// Ranked matches: the weekly league ranking and the daily rankings (one a level: 1 all, 2 amateur, 3 pro), by points.
	public class Ranking
	{
		// Seconds from matchmaking to kick-off.
		public int iMatchDelay = 60;
		public List<RankRow> listWeekly = new List<RankRow>();
		public List<DailyRank> listDaily = new List<DailyRank>();
		// Results of the last daily ranking not yet told to their teams.
		public List<DailyResult> listDailyResult = new List<DailyResult>();
	}

	public class RankRow
	{
		public int iTeamId;
		public int iPoint;
		public int iWin;
		public int iLose;
		public int iDraw;
	}

	// A daily ranking; a team with a row has entered it.
	public class DailyRank
	{
		public int iGamesId;
		public int iGamesLevel;
		public string strTitle = string.Empty;
		public List<RankRow> listRow = new List<RankRow>();
	}

	// A team's place in an ended daily ranking and the funds and DP it earned.
	public class DailyResult
	{
		public int iTeamId;
		public int iGamesId;
		public int iGamesLevel;
		public int iRank;
		public int iPoint;
		public int iWin;
		public int iDraw;
		public int iLose;
		public int iFP;
		public int iDP;
	}

	public class ChatChannel
	{
		public int iId;
		public int iType;
		public int iNum;
		public string strName = string.Empty;
	}

	public class BoardMsg
	{
		public string strUser;
		public string strMsg;
	}

	public class EventInfo
	{
		public List<Banner> listBanner = new List<Banner>();
		public List<Attendance> listAttendance = new List<Attendance>();
		public List<Promotion> listPromotion = new List<Promotion>();
		public List<MenuMark> listMenuMark = new List<MenuMark>();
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

	// What the server pays and charges for player cards, and its power-up draw; the game shows the same
	// amounts from Tables.lua (PlayerRelease, PlayerGrowth_Stat_idx and PlayerGrowth_Pos_idx, PlayerEnchant).
	public class CardRules
	{
		// A release pays (enchant level + 1) * cost level * iReleaseDP.
		public int iReleaseDP = 10;
		// Growing a value v (a stat category's total or a position value) costs (v + 1) * iGrowthDP.
		public int iGrowthDP = 1;
		// Power-up to enchant level e costs e * iPowerUpFP and e * iPowerUpDP; each level adds 1 to every ability.
		public int iPowerUpFP = 1000;
		public int iPowerUpDP = 10;
		// Power-up chance with material of another licence, in hundredths of a percent, as the event info tells the
		// game: by the card's potential (1-10), plus a step per enchant level reached above 1 and per enchant level of
		// the material (a rare material counts as 6). The same licence always succeeds. Drawn from iSeed.
		public int[] aiPotenRate = { 0, 9500, 9000, 8500, 8000, 7500, 7000, 6500, 6000, 5500, 5000 };
		public int iEnchantRateStep = -1000;
		public int iMaterialRateStep = 1000;
		// A power-up item (type 25) adds this many percent, as its param1 in Tables.lua shows.
		public int iPowerUpItemRate = 20;
		// A failed power-up adds this to the card's next chance, in hundredths of a percent (the fusion screen shows it as its bonus).
		public int iFailBonus = 500;
		// A card's cost level: one more for every iLevelStep of its five category totals, a total over 80 counting 0 (Tables.lua PlayerLevel_idx).
		public int iLevelStep = 48;
		public int iSeed = 1;

		public int PowerUpRate(int iPoten, int iEnchant, int iMaterialEnchant)
		{
			return aiPotenRate[Math.Clamp(iPoten, 0, aiPotenRate.Length - 1)] + (iEnchant - 1) * iEnchantRateStep + iMaterialEnchant * iMaterialRateStep;
		}

		public int CostLevel(Player p)
		{
			int iTotal = 0;
			for (int i = 0; i < p.aiStat.Length; i += 4)
			{
				int iCategory = p.aiStat[i] + p.aiStat[i + 1] + p.aiStat[i + 2] + p.aiStat[i + 3];
				if (iCategory <= 80) iTotal += iCategory;
			}
			return Math.Clamp(iTotal / iLevelStep + 1, 1, p.iMaxCostLevel);
		}
	}

	// What a new team starts with: the star players offered, the player packs (each a nation's players in
	// formation slots 0..17, two left free for the chosen stars), the formation and the money.
	public class TeamCreate
	{
		public int iFP;
		public int iDP;
		public int iGP;
		public int[][] aaiFormation = new int[0][];
		public List<Player> listStar = new List<Player>();
		public List<PlayerPack> listPack = new List<PlayerPack>();
	}

	public class PlayerPack
	{
		public int iNation;
		public int iEmblem;
		public List<Player> listPlayer = new List<Player>();
	}

	// A promotion picture the game shows at home (EventImage); iLanguage a SystemLanguage value (10 English).
	public class Promotion
	{
		public int iLanguage;
		public int iId;
		public string strTitle = string.Empty;
		public string strImage = string.Empty;
		public string strUrl = string.Empty;
	}

	// A new/hot/event/sale mark on a home menu (iPos Defines.E_EVENT_DISPLAY_POS, iType GlobalHome.EVENT_TEX), from iStart to iEnd.
	public class MenuMark
	{
		public int iPos;
		public int iType;
		public int iStart;
		public int iEnd;
	}
}
