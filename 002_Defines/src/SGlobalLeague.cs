/*
 * Runs the league hub screen. A list picks which sub-screen to open: regular league, cup, league
 * rank, daily rank or FA cup. The header shows the player's rank for the current choice. Awake
 * caches child controls and sets the static Instance, which Start needs. Rank data comes from
 * cache-server requests. Each Request method either sends a query or, if its RankInfo is flagged
 * as requested, shows the stored rank. The matching Response methods, called with the server data,
 * fill the RankInfo fields and update the rank text. A first-visit tutorial popup uses button tags
 * 5527 and 5528, which OnTouchUp handles.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Free Agent Champions League 씬, Tournament씬을 관리한다.
/// </summary>
public class SGlobalLeague : GameScene {
	/// <summary>
	/// Set in Awake and cleared by DeDestroy, so other code can reach the live scene, for example
	/// to deliver server responses.
	/// </summary>
	public static SGlobalLeague Instance;
	//현재 보여지는 텍스트를 관리
	private LeagueTextManager leagueTextManager;
	//리스트로 되어 있는 대회종류
	private ListButtonManager listButtonManager;
	//Reward아이콘 및 목표 등 의 정보들
	private LeagueIndicator leagueIndicator;

	public exSprite rewardSprite;
	public exSprite rewardEventSprite;
	public RankInfo regularRankInfo;
	public RankInfo dailyRankInfo;
	public RankInfo weeklyRankInfo;
	private Texture2D RewardTexture;
	public override void Start()
	{
		base.Start();
		SMainMenu._this._scrStatusBar.SetVisibleHelp(false);
		// All three rank caches start unrequested on each Start, so the first Request call on each
		// goes to the server.
		dailyRankInfo = new RankInfo(false);
		weeklyRankInfo = new RankInfo(false);
		regularRankInfo = new RankInfo(false);
		//처음 화면에 진입했을 때는 리그를 선택하고있는 상태이므로 "리그" 표시
		leagueTextManager.SetTextSelectedLeague(StringData.dicGameText[10013].GetDesc());

		// The season is shown as week-day. For example, week 3, day 5 reads "3-5".
		leagueTextManager.SetTextSeasonDate(SharedData.stTeamInfo.iSeasonWeek + "-" + SharedData.stTeamInfo.iDayOfSeason);
		
		if(listButtonManager)
		{
			listBoxLableSetting(); //리스트박스 이름 설정
		}

		SMainMenu._this._scrStatusBar.Up();

		// Index 0 is selected at entry, to match the league title set above.
		listButtonManager.SelectListBoxIndex(0);

		// 배경 변경
		SRoot._this.SetBG("bg_dark");
	}
	protected override void PreStart(object[] aoParam)
	{
	    // The popup appears only while the league tutorial reward flag is false. Both of its
	    // buttons, 5527 and 5528, set the flag.
	    if (SharedData.abitTutorialReward[(int)GlobalTutorial.TUTORIAL_INDEX.LEAGUE] == false)
	    {
	        T3Popup popup = T3Popup.InstantiatePrefab(base.gameObject, T3Popup.E_TYPE.OK_CLOSE,
	                                                  typeof (T3Popup).Name);
	        popup.SetText(StringData.dicTutorial[200001].GetDesc(), StringData.dicTutorial[200030].GetDesc());
	        // 일단 리그 해금이 없으니 
	        popup.SetButtonTag(5527, 5528);
	    }
	}
	public void ShowMyRankSelectedListBox(string rankText)
	{
		leagueTextManager.SetTextMyRank(rankText);
	}
	//리스트에 등록된 대회 선택의 NumberIndex에 따라 서브 씬 호출
	public void CreatedSubLeagueScene(int number)
	{
		// The progress indicator is turned on before the sub-scene is built. The sub-scene or a
		// later response turns it off.
		AMisc.Progress(true, true, -1);
		switch(number)
		{
		// 정규리그 표시
		case (int)SLeague.E_SCENE_TYPE.REGULAR:
			SRegular.InstantiatePrefab(gameObject);
			break;

		// 유한 참가 대회 표시(시즌중인지 판단해서 뿌려줘야 함)
		case (int)SLeague.E_SCENE_TYPE.FA_CHAMP:
			SCup.InstantiatePrefab(base.gameObject, Defines.E_CUP_TYPE.SYSTEM);
			break;

		// 리그 CP 순위
		case (int)SLeague.E_SCENE_TYPE.LEAGUE_RANK:
			SRank.InstantiatePrefab(gameObject);
			break;

		// 일일 CP 순위
		case (int)SLeague.E_SCENE_TYPE.DAILY_RANK:
			SDailyRank.InstantiatePrefab(gameObject);
			break;

		// 4강 기반의 고정 처럼되는 시스템 대회 표시
		case (int)SLeague.E_SCENE_TYPE.FA_SYSTEM:
			SFACup.InstantiatePrefab(gameObject, Defines.E_CUP_TYPE.FA);
			break;
		}
	}

	// 일일 랭킹 정보 요청
	public void RequestDailyRankInfo()
	{

		// If the flag is unset, a cache request goes out and the answer arrives through
		// ResponseDailyRankInfo. Otherwise the stored rank is shown, with rank 0 shown as "-".
		if (false == dailyRankInfo.isRequest)
		{
			BaseScene._loginNet._kProxyCache.RequestDailyRankInfo(Defines.E_SERVICE.CACHE);
		}
		else
		{
			if (dailyRankInfo.stRankMe._iRank == 0)
				leagueTextManager.SetTextMyRank("-");
			else
				leagueTextManager.SetTextMyRank(dailyRankInfo.stRankMe._iRank.ToString());
		}
	}

	// 일일 랭킹 정보 응답
	public void ResponseDailyRankInfo(Dictionary<int, Defines.STDailyRankInfo> dicRankInfo)
	{
		// This is the first step of two. The TOTAL entry's iGamesId drives a second request, whose
		// answer comes back in ResponseDailyLeagueRankInfo. The dictionary indexer throws
		// KeyNotFoundException if there is no TOTAL entry.
		BaseScene._loginNet._kProxyCache.RequestLeagueDailyRankingInfo(Defines.E_SERVICE.CACHE, dicRankInfo[(int)Defines.E_RANK_TYPE.TOTAL].iGamesId);		
	}

	// 일일 리그 상세 응답
	public void ResponseDailyLeagueRankInfo(int type, T3Time time, SRank.STRankTable myTable, List<SRank.STRankTable> tableList)
	{
		dailyRankInfo.Ranktype = type;
		dailyRankInfo.time = time;
		dailyRankInfo.stRankMe = myTable;		// 내 순위 정보
		dailyRankInfo.listRankTable = tableList;
		if (myTable._iRank == 0)
			leagueTextManager.SetTextMyRank("-");
		else
			leagueTextManager.SetTextMyRank(myTable._iRank.ToString());

		// The daily chain ends here, so the progress indicator is turned off.
		AMisc.Progress(false, true, -1);
	}

	// 리그 순위 정보 리스트 요청
	public void RequestRegularRankInfo()
	{
		if (false == regularRankInfo.isRequest)
		{
			BaseScene._loginNet._kProxyCache.RequestLeagueTable2(Defines.E_SERVICE.CACHE);
		}
		else
		{
			leagueTextManager.SetTextMyRank(calculateLeagueRank());
		}
		// The progress indicator is turned off in both branches, including right after the request
		// is sent.
		AMisc.Progress(false, true, -1);
	}

	// 리그 순위 정보 리스트 응답
	public void ResponseRegularRankInfo()
	{
		// calculateLeagueRank is run again on the shared league table, once the cache response has
		// arrived.
		leagueTextManager.SetTextMyRank(calculateLeagueRank());
	}

	// 주간 순위 정보 요청 
	public void RequestWeeklyRankInfo()
	{
		if (false == weeklyRankInfo.isRequest)
		{
			BaseScene._loginNet._kProxyCache.RequestLeagueRankingInfo(Defines.E_SERVICE.CACHE);
		}
		else
		{
			if (weeklyRankInfo.stRankMe._iRank == 0)
				leagueTextManager.SetTextMyRank("-");
			else
				leagueTextManager.SetTextMyRank(weeklyRankInfo.stRankMe._iRank.ToString());
		}
	}

	// 주간 순위 정보 응답
	public void ResponseWeeklyRankInfo(int type, T3Time time, SRank.STRankTable myTable, List<SRank.STRankTable> tableList)
	{
		weeklyRankInfo.Ranktype = type;
		weeklyRankInfo.time = time;
		weeklyRankInfo.stRankMe = myTable;		// 내 순위 정보
		weeklyRankInfo.listRankTable = tableList;

		// A weekly rank of zero or less shows "-". The daily path tests only for zero.
		if (myTable._iRank <= 0)
			leagueTextManager.SetTextMyRank("-");
		else
			leagueTextManager.SetTextMyRank(myTable._iRank.ToString());
	}
	public override void OnTouchDown(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
		if (button.iTag == (int)E_BTN_TAG.LIST_BOX)
		{
			// ListTouchDown returns the touched list index, and the header title follows it. An
			// index with no matching case leaves the title unchanged.
			int iListNumber = listButtonManager.ListTouchDown(button, vec2Hit);
			switch(iListNumber)
			{
				case (int)SLeague.E_SCENE_TYPE.REGULAR:
					leagueTextManager.SetTextSelectedLeague(StringData.dicGameText[10013].GetDesc());
					break;
				case (int)SLeague.E_SCENE_TYPE.FA_CHAMP:
					leagueTextManager.SetTextSelectedLeague(StringData.dicGameText[10014].GetDesc());
					break;
				case (int)SLeague.E_SCENE_TYPE.LEAGUE_RANK:
					leagueTextManager.SetTextSelectedLeague(StringData.dicGameText[10015].GetDesc());
					break;
				case (int)SLeague.E_SCENE_TYPE.DAILY_RANK:
					leagueTextManager.SetTextSelectedLeague(StringData.dicGameText[10016].GetDesc());
					break;
				case (int)SLeague.E_SCENE_TYPE.FA_SYSTEM:
					leagueTextManager.SetTextSelectedLeague(StringData.dicGameText[191].GetDesc());
					break;
			}
		}
	}
	//클릭이 벤 후
	public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
		Debug2.Log("Global League button.iTag " + button.iTag);
		switch(button.iTag)
		{
			//리그 리스트 버튼 중 하나를 선택했을 때
			case (int)E_BTN_TAG.LIST_BUTTON:
				// CheckListNumber gives the current list index, which CreatedSubLeagueScene maps
				// to a sub-scene.
				CreatedSubLeagueScene(listButtonManager.CheckListNumber);
				break;
			//명예의 전당 버튼을 눌렀을 때
			case (int)E_BTN_TAG.FAME_BUTTON: 
			AMisc.Progress(true, true, -1);
			SFame.InstantiatePrefab(gameObject);
				break;
		// This is the OK tag from the tutorial popup in PreStart. It opens the tutorial, requests
		// the reward, and sets the flag so the popup is not shown again.
		case 5527:
		    SMainMenu._this.BackScene();
		    GlobalTutorial.InstantiatePrefab(gameObject, GlobalTutorial.TUTORIAL_INDEX.LEAGUE);
		    GlobalHome._this.Request((int)GlobalHome.E_Type.REQ_SET_TUTORIAL_REWARD, (int)E_WORLD_RANK_ITEM.LEAGUE);
		    SharedData.abitTutorialReward[(int) GlobalTutorial.TUTORIAL_INDEX.LEAGUE] = true;
				break;
		// This is the close tag from the same popup. It sends a skip request instead of opening
		// the tutorial, and still sets the flag.
		case 5528:
		    SMainMenu._this.BackScene();
		    GlobalHome._this.Request((int)GlobalHome.E_Type.REQ_SKIP_TUTORIAL_REWARD, (int)E_WORLD_RANK_ITEM.LEAGUE);
		    SharedData.abitTutorialReward[(int) GlobalTutorial.TUTORIAL_INDEX.LEAGUE] = true;
				break;
		}
	}
	/// <summary>
	/// 상금 사진을 교환
	/// </summary>
	public void SetRewordTexture(Texture2D texture)
	{
		rewardSprite.renderer.material.mainTexture = texture;
		// Commit is needed after changing the texture for the sprite to show it.
		rewardSprite.Commit();
	}
	/// <param name="index">0:League, 1:CUP, 2:IndividualRanking</param>
	public void SetRewordTexture(int index)
	{
		// An index outside 0-2 leaves RewardTexture as it was, which is null before any load.
		switch(index)
		{
			case 0:
				RewardTexture = Resources.Load("Images/League/LeagueReward") as Texture2D;
				break;
			case 1:
				RewardTexture = Resources.Load("Images/League/SysCupReward") as Texture2D;
				break;
			case 2:
				RewardTexture = Resources.Load("Images/League/RankingReward") as Texture2D;
				break;
		}
		rewardSprite.renderer.material.mainTexture = RewardTexture;
		rewardSprite.Commit();
	}
	public override void Awake()
	{
		base.Awake();
		// Instance and the child references are set here, which runs before Start and PreStart use
		// them.
		Instance = this;
		GetChildControlComponents();
	}
	public static void DeDestroy()
	{
		Instance = null;
	}
	private void GetChildControlComponents()
	{
		// These child paths are fixed. A missing child makes Find return null, and GetComponent on
		// it then throws.
		leagueTextManager = transform.Find("TextManager").GetComponent<LeagueTextManager>();
		listButtonManager = transform.Find("ListButtonManager").GetComponent<ListButtonManager>();
		leagueIndicator = transform.Find("LeagueLevelIndicator").GetComponent<LeagueIndicator>();
		rewardSprite = transform.Find("SelectLeague/SelectLeagueReward").GetComponent<exSprite>();
	}
	private void listBoxLableSetting()
	{
		// 리스트박스 값 쓰기
		listButtonManager.SetListLabelText(0, StringData.dicGameText[496].GetDesc());
		listButtonManager.SetListLabelText(1, StringData.dicGameText[515].GetDesc());
		listButtonManager.SetListLabelText(2, StringData.dicGameText[5043].GetDesc());
	}

	// 리그 순위 텍스트 생성
	private string calculateLeagueRank()
	{
		List<Defines.STLeagueTable> list = SharedData.listLeagueTable;
		if (null != list)
		{
			// Finds the player's row by comparing team names with CompareTo.
			Defines.STLeagueTable myTable = list.Find(element => 0 == element.strTeamName.CompareTo(SharedData.stTeamInfo.strTeamName));
			if (null != myTable)
			{
				// A rank of exactly 100 is shown as "-", as is a missing list or a missing row.
				if (100 == myTable.iRank)
				{
					return "-";
				}
				else
				{
					return myTable.iRank.ToString();
				}
			}
			else
			{
				return "-";
			}
		}
		else
		{
			return "-";
		}
	}
	/// <summary>
	/// Because this is a struct, the scene's three RankInfo fields are updated in place through
	/// direct field access. A copy in a local variable would not carry changes back.
	/// </summary>
	public struct RankInfo
	{
		public int Ranktype;
		public T3Time time;
		public SRank.STRankTable stRankMe;
		public List<SRank.STRankTable> listRankTable;
		public bool isRequest;

		public RankInfo(bool receive)
		{
			Ranktype = 0;
			time = null;
			stRankMe = null;
			listRankTable = null;
			// isRequest picks, in the Request methods, between sending a query and showing the
			// stored rank.
			isRequest = receive;
		}
	}
}
