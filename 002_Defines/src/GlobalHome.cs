using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GlobalHome : GameScene
{
	public static bool WannaInitHome = false;
	public static bool StartTutorial = false;
	public static List<Defines.STItems> ListItem;
	public MoneyTitleBar titleBarManager;
	public LeagueHome leagueManager;
	public NextMatch matchManager;
	public PlayerLand playerManager;
	public Squadland squadManager;
	public ClubLand clubManager;
	public TourLand tourLand;
	public EtcButtonCase etcManager;
	public TradeLand tradeManager;
	public FlatEvent flatManager;

	public enum EVENT_TEX
	{
		NONE = 0,
		NEW,
		HOT,
		EVENT,
		SALE,
	}
	public enum E_REQUEST
	{
		HOME = 1,				// Home 메뉴 진입시에 사용하는 리퀘스트 타입
		REWARDMISSION,
		RESERVEQUEST,
		REWARDQUEST,
		PLAYERINFO,				// selected players update를 위해 호출
		HOME2,					// 08. 11. 06 Home 메뉴 진입시에 사용하는 리퀘스트 타입 WC경기 진출 완료 시점까지 처리하기 위해 사용
		LISTFRIEND = 11,		// 이주 동안 경기했던 친구
		LISTFRIEND_ACCEPT = 12,
		LISTFRIEND_REQUEST = 13,
		LISTFRIEND_RECOMMAND = 14,
		LISTFRIEND_KAKAO = 15,
		LISTFRIEND_LINE = 16,
		MATCHFRIEND = 21,		// 친구 경기
		DELETEFRIEND = 22,		// 친구삭제
		ADDFRIEND = 23,			// 친구신청
		ACCEPTFRIEND = 24,		// 친구수락
		SEARCHFRIEND = 31,		// 친구를 찾기
		MESSAGE = 41,			// 쪽지관련
		MESSAGE_RECV = 42,
		RELEASEPLAYER = 43,		// 선수방출
		HOME_TICKET = 51,		// 홈 전용 소모템 조회
		INVEN2 = 52,			// SInven 소모템 조회에서 건별 효과 갱신
		TUTORIAL = 61,			// 튜토튠 미션 요청
		TUTORIAL_REWARD = 62,	// 튜토튠 보상 요청
		TUTORIAL_SKIP = 63,		// 튜토튠 스킵

		BILLINGCHARGE = 71,
		BILLINGCHECK = 72,

		LISTFRIEND2 = 81,		// 이주 동안 경기했던 친구 platformID포함
		ADDPLATFORMFRIEND = 82,
		DELPLATFORMFRIEND = 83,
		INVITETOFRIEND = 84,
		FRIENDMATCH2 = 85,
		SENDPRESENTTOFRIEND = 86,

		OTHER_TEAMINFO = 91,	// 친구 팀 정보 요청
	}
	// Request states for callers outside this class; E_REQ_TYPE is passed to Request(int) uncast.
	public static class E_REQ_TYPE
	{
		public const int RESERVE_QUEST = (int)E_REQUEST.RESERVEQUEST;
		public const int REWARD_QUEST = (int)E_REQUEST.REWARDQUEST;
	}
	public enum E_Type
	{
		REQ_SET_TUTORIAL_REWARD = (int)E_REQUEST.TUTORIAL_REWARD,
		REQ_SKIP_TUTORIAL_REWARD = (int)E_REQUEST.TUTORIAL_SKIP,
	}

	private bool doumiTouch;
	private string[] helpTextMessage;

	private T3Time HomeTime;

	public GameObject _noticeSysTembar;
	public T3SpriteButton _btnPlayCenter;
	public T3DynamicFont fontCardPack;
	
	T3Popup popupTutorial = null;

	public void HomeColliderOn()
	{
		Collider[] items = GetComponentsInChildren<Collider>();
		foreach( Collider item in items) {
			item.enabled = true;
		}
	}

	public void NextChallengeNationUIShow( List<Defines.STWCContinent> list )
	{
		// 현재 진출해 있는 국가를 확인하기 위해 대륙 정보를 순회합니다.
		for(int i = 0 ; i < list.Count ; i++ )
		{
			// 대륙중에 도전이 완료되지 않은 대륙을 찾았다면...
			if( list[i].bClear == false ) {
				// 대륙의 국가 정보를 요청합니다.
				BaseScene._loginNet._kProxyCache.RequestWcNationInfo( Defines.E_SERVICE.CACHE, i + 1 );
				break;
			}
		}
	}

	public void NextNationUIShow(Dictionary<int,Defines.STWCNation> dic)
	{
		// 현재 진출해 있는 국가를 확인하기 위해 서버의 국가 정보를 순회합니다.
		// 현재 도전중인 국가가 있다면 유저에게 보여줍니다.
		string displayString = null, nextNation = null;
		Dictionary<int, Defines.STChallengeNation.CHALLENGE_NATION_ORDER> challengeNation = SharedData.stNationOrder.ChallengeNationOrder;

		bool isExitCheckNation = false;
		bool isAlreadeyTourClear = false;
		
		for( int i = 0 ; i < challengeNation.Count ; ++i )
		{
			foreach( KeyValuePair<int,Defines.STWCNation> stkvp in dic )
			{
				// 세계 대회 국가 순서에 데이터를 가지고 국가의 인덱스를 체크하여
				// 현재 진행중인 국가가 있는지 체크합니다.
				if( (int)challengeNation[i] == stkvp.Value.iNationIndex )
				{
					if( stkvp.Value.iClearCount == stkvp.Value.iTotalCount )
					{
						if( (i+1) < challengeNation.Count )
							isAlreadeyTourClear = true;
						else
						{
							tourLand.SetNextChallengeStage( StringData.GetStringFromGameText( 615 ) );
							isExitCheckNation = true;
							break;
						}
					}
					else
					{
						if( isAlreadeyTourClear == false )
						{
							tourLand.SetNextChallengeStage( challengeNation[i].ToString() );
							isExitCheckNation = true;
							break;
						}
						
						if( stkvp.Value.iClearCount == stkvp.Value.iTotalCount )
						{
							continue;
						}
						
						tourLand.SetNextChallengeStage( challengeNation[i].ToString() );
						isExitCheckNation = true;
						break;
					}
				}
			}
			
			if( isExitCheckNation )
				break;
		}
		
		AMisc.Progress(false, true);
	}

	private float accTime = 0.0f; // 시간을 확인한 후 초단위 활용.
	private void showCurrentTimeClock( )
	{
		int clockType		= SharedData.iTicketUpdateTimeSec - SharedData.iServerTimeSec;
		accTime--;

		T3Time timeSys	= new T3Time( SharedData.iServerTimeSec );
		
		int iHourGap	= 23 - timeSys.HourUTC;
		int iMinuteGap	= 59 - timeSys.MinuteUTC;
		int iSecondGap	= 60 - timeSys.SecondUTC;
		if(iSecondGap == 60 )
			iSecondGap = 0;
		
		if(timeSys.MonthUTC >= 4 && timeSys.MonthUTC <= 10)
		{
			iHourGap--;
			if(iHourGap<0)
				iHourGap = 23;
		}
		
		if(iHourGap <= 0)
			iHourGap = 0;
		
		tourLand.SetTourTime(String.Format("{0:00}:{1:00}:{2:00}", iHourGap, iMinuteGap, iSecondGap));
	}

	public static GlobalHome _this = null; 
	public static void DeDestroy()
	{
		_this = null;
		WannaInitHome = false;
		StartTutorial = false;
		if (ListItem != null) ListItem.Clear();
		ListItem = null;
	}
	
	public override void Awake()
	{
		base.Awake();
		_this = this;
		
		helpTextMessage = new string[9];
		for( int i = 0 ; i < helpTextMessage.Length ; i++ )
		{
			helpTextMessage[i] = StringData.GetStringFromGameText( T3Lua.GetString( "SHOME_GIRLMESSAGE", i + 1 ) );
		}
		
		FindChildUIController();
	}
	
	public override void Start()
	{
		base.Start();
		
		SRoot._this.SetBG( "bg1" );
		
		if(!WannaInitHome)
			Request((int)E_REQUEST.HOME);
		else
		{
			AMisc.Progress( true, true );
			
			// 08.11.06
			// 세계대회국가 도착 정보를 다시수급
			Request((int)E_REQUEST.HOME2 );
			InitHome();
			SetFlatItemInit();
		}

		_btnPlayCenter.SetImage_ForAtlas( "bt_google", "bt_google_on", string.Empty, string.Empty );
		
		SMainMenu._this.BottomMenuUp(0.2f);
		
		Dictionary<string, string> purchaseParams = new Dictionary<string, string>();
		purchaseParams.Add("af_currency", "KRW");
		string revenue = "3,000";
		revenue = revenue.Replace(",", string.Empty);
		purchaseParams.Add("af_revenue", revenue);
		purchaseParams.Add("af_quantity", "1");
	}
    
	public override void OnApplicationPause(bool bPause)
	{
		base.OnApplicationPause(bPause);
		
		RequestInvenTicketInfo();
	}

	public override void Update()
	{
		if( AMiscGame._iCompleteAsyncLoad == 3 )
		{
			AMiscGame._iCompleteAsyncLoad = 0;
			AMisc.Progress(false, true);
		}
		
		accTime += Time.deltaTime; // 프레임에 시간 입력.
		if(1<=accTime)				// 1초가 지나면 계산.
			showCurrentTimeClock();		// 투어 시계 초단위 활용.
	}

	private void FindChildUIController()
	{
		AMisc.SetTextDynamic( fontCardPack, "CARDPACK" );
	}

	private void InitHome()
	{
		tourLand.SetNextTourVsTeam( SMainMenu._this.HomeTourLevel, SMainMenu._this.HomeTourNextStarge );
		
		showCurrentTimeClock();											// Home 최초 접속시에 1초를 기다리지 않고 시간표시한다.
		
		// Badge Group 처리
		SMainMenu._this.SetNoticeBadge();
		SetNewBadge();
		SettingEventDisplay();			// 이벤트 배너 관리
		
		titleBarManager.SetDPCountNumber(SharedData.stTeamInfo.iDPoint);
		titleBarManager.SetFPCountNumber(SharedData.stTeamInfo.iFPoint);
		titleBarManager.SetGPCountNumber(SharedData.stTeamInfo.iGPoint);
		clubManager.SetTeamPower(SharedData.stTeamInfo.listPlayer);
		clubManager.SetClubName(SharedData.stTeamInfo.strTeamName);
		clubManager.SetClubNameAndEmblem(SharedData.stTeamInfo);
		leagueManager.SetLeagueMyRank(SharedData.listLeagueResult);
		matchManager.SetNextMatch(SharedData.listSchedule);
		tourLand.SetNextChallengeStage(SharedData.stNextTourNationCode);
		
		SMainMenu._this._scrStatusBar.SetAsset(SharedData.stTeamInfo.iGPoint, SharedData.stTeamInfo.iFPoint, SharedData.stTeamInfo.iDPoint,
			SharedData.stTeamInfo.iSocialPoint);	// top status bar에 최신 자산값으로 갱신
		squadManager.GetLeaguePlayerSquadList();	 // 카드 강화에서 팀 정비로 돌아왔을 때 스쿼드 선수 이미지 최신화.
		playerManager.SetPlayerHasCard(SharedData.stTeamInfo.iMaxPlayerCount, SharedData.stTeamInfo.listPlayer.Count);
		
		CalcTicketCount();
		
		if(!WannaInitHome)
		{
			WannaInitHome = true;
			
			if (GlobalTutorial._this == null && SharedData.abitTutorial != null
				&& SharedData.abitTutorial[0])
			{
				EventImage._bTodayShow = true;
				EventImage.InstantiatePrefab(_goRoot);
				
				if(0 < SRoot._iEventAttend)
				{
					EventAttend.InstantiatePrefab(this.gameObject, SRoot._iEventAttend);
					SRoot._iEventAttend = 0;
				}
			}
			WebManager.Instance.EventBanner();

			ListItem = SharedData.listItems.Where(row => row._iItemType == (int)Defines.E_ITEMTYPE.POINT
				|| row._iItemType == (int)Defines.E_ITEMTYPE.RP_SHOP_GGOLD_11).ToList();
			
			List<string> googlePID = new List<string>();
			for (int i = 0; i < ListItem.Count; ++i)
			{
				// Google 아이템 장터 정보 PID 조회
				if ((LoginNet.E_OS)LoginNet.GetMarket() != LoginNet.E_OS.ANDROID) continue;

				if (ListItem[i]._strPurchaseID_android.CompareTo( "0" ) != 0)
					googlePID.Add(ListItem[i]._strPurchaseID_android);
			}
			
			InappBilling.Instance.GetProductList(googlePID.ToArray());
		}
		
		// 선수 카드 평가 능력치 텍스트 생성
		MakeEvaluationAbilityString();
		
		// Make PowerUp Sheet(강화 카드)
		MakePowerUpSheet();
		
		// End flash UI처리, 하나의 씬에서 처리중이라 씬로딩도 아니지만 Progress를 끝낸다.(씬만들기 리소스)
		AMisc.Progress(false, true);
	}
	

	private void MakeEvaluationAbilityString()
	{
		if (SharedData._dicEvaluationAbilityString == null)
		{
			int[] iOrderEvalType = new int[]{
				0, 1, 2, 3, 14, 12, 15, 13, 8, 9, 10, 11, 16, 17, 18, 19, 6, 5, 4, 7, 20, 22, 21, 23 };
			
			SharedData._dicEvaluationAbilityString = new Dictionary<int, string>();
			
			int count = T3Lua.GetInt("Evanluation_count");
			int luaIndex = 1;
			
			for (int i = 0; i < iOrderEvalType.Length; ++i )
			{
				for (; luaIndex < count; ++luaIndex)
				{
					int power = T3Lua.GetInt("Evanluation", luaIndex, 4);
					if (iOrderEvalType[i] == power)
					{
						SharedData._dicEvaluationAbilityString[power] = 
							AMiscGame.GetGameText(T3Lua.GetInt("Evanluation", luaIndex, 16));

						break;
					}
				}
			}
		}
	}
	
	private void MakePowerUpSheet()
	{
		if (SharedData._listPowerUpSheet == null)
		{
			SharedData._listPowerUpSheet = new List<Defines.STPowerUp>();
			
			int count = T3Lua.GetInt("PowerUP_count");
			int luaIndex = 1;
			for (int i = 0; i < count; ++i )
			{
				Defines.STPowerUp val = new Defines.STPowerUp();
				val.iIndex = luaIndex;
				val.iGroupId = T3Lua.GetInt("PowerUP", luaIndex, 1);
				val.iLevel = T3Lua.GetInt("PowerUP", luaIndex, 2);
				
				SharedData._listPowerUpSheet.Add(val);
				++luaIndex;
			}
		}
	}
	
	private void CalcTicketCount()
	{
		SharedData.iTicket = 0;
		List<Defines.STInven> findTickets = SharedData.listInven.Where(
			row => (int)Defines.E_ITEMTYPE.TICKET == row.sItemType).ToList();
		
		for (int i = 0; i < findTickets.Count; ++i)
			SharedData.iTicket += findTickets[i].sItemCount;

		if (null != HomeTopTicket._this)
		{
			int remainTime = SharedData.iTicketUpdateTimeSec - SharedData.iServerTimeSec;
		}
		
		titleBarManager.SetTicketCountNumber(SharedData.iTicket);
	}
	
	public void SetFlatItemInit()
	{
		flatManager.Init();
	}

	public void SetLeagueInfoSetting(List<Defines.STLeagueResult> leagueList)
	{
		leagueManager.SetLeagueMyRank(leagueList);
	}
	
	#region Player & Shop Event Info
	public void SetPlayerEventTexture(byte texID)
	{
		switch ((EVENT_TEX)texID)
		{
		case EVENT_TEX.NONE:	return;
		case EVENT_TEX.NEW:
			playerManager.SetEventTexture("tag_new");
			break;
		case EVENT_TEX.HOT:
			playerManager.SetEventTexture("tag_hot");
			break;
		case EVENT_TEX.EVENT:
			playerManager.SetEventTexture("tag_event");
			break;
		case EVENT_TEX.SALE:
			playerManager.SetEventTexture("tag_sale");
			break;
		}
	}
	
	public void SetShopEventTexture(byte texID)
	{
		switch ((EVENT_TEX)texID)
		{
		case EVENT_TEX.NONE:	return;
		case EVENT_TEX.NEW:
		case EVENT_TEX.HOT:
		case EVENT_TEX.EVENT:
		case EVENT_TEX.SALE:
			etcManager.AlarmNewHomeButton( EtcButtonCase.MAIN_NEW.SHOP );
			break;
		}
	}
	#endregion
	
	
	public bool ComeBackHome()
	{
		// Badge Group 처리
		SMainMenu._this.SetNoticeBadge();
		SetNewBadge();
		
		// 08.27.13, Top Bar Down Move action fixed - when home bgm stopped, Top bar down move
		SMainMenu._this._scrStatusBar.Down();

		SMainMenu._this.BottomMenuUp(0.2f);

		HomeSystemBar._this.transform.localPosition = new Vector3(HomeSystemBar._this.transform.localPosition.x, 244, HomeSystemBar._this.transform.localPosition.z);
		return true;
	}
	
	public void ClickHomeOption()
	{
		SMainMenu._this.BottomMenuDown();
	}

	public void SetNewBadge()
	{		
		if(SMainMenu._this.NoticeBadge[(int)AMischar.E_NOTICE_BADGE_TYPE.LETTER])
			etcManager.AlarmNewHomeButton(EtcButtonCase.MAIN_NEW.LETTER);
		else
			etcManager.OffNewHomeButton(EtcButtonCase.MAIN_NEW.LETTER);	
		
		if(SMainMenu._this.NoticeBadge[(int)AMischar.E_NOTICE_BADGE_TYPE.MISSION])
			etcManager.AlarmNewHomeButton(EtcButtonCase.MAIN_NEW.QUEST);
		else
			etcManager.OffNewHomeButton(EtcButtonCase.MAIN_NEW.QUEST);
		
		if(SMainMenu._this.NoticeBadge[(int)AMischar.E_NOTICE_BADGE_TYPE.ACHIEVEMENT])
			etcManager.AlarmNewHomeButton(EtcButtonCase.MAIN_NEW.MISSION);
		else
			etcManager.OffNewHomeButton(EtcButtonCase.MAIN_NEW.MISSION);
		
		if(SMainMenu._this.NoticeBadge[(int)AMischar.E_NOTICE_BADGE_TYPE.SCHEDULE])
			etcManager.AlarmNewHomeButton(EtcButtonCase.MAIN_NEW.SCHEDULE);
		else
			etcManager.OffNewHomeButton(EtcButtonCase.MAIN_NEW.SCHEDULE);
		
		CalcTicketCount();
	}
	
	public void HomeSetTopAsset(int FP, int DP, int GP, int SP)
	{
		titleBarManager.SetFPCountNumber(FP);
		titleBarManager.SetDPCountNumber(DP);
		titleBarManager.SetGPCountNumber(GP);
	}

	public override void OnTouchUp( T3BaseButton button, int iTouchIdx, Vector2 vec2Hit )
	{
		if( T3Loading.IsRun() )
			return;
		
		switch(button.iTag)
		{
		case 311:
			HomeFriends.InstantiatePrefab(this.gameObject);
			break;

		case 312:
			HomeMessages.InstantiatePrefab(this.gameObject);
			break;

		case 313:
			HomeAchievements.InstantiatePrefab(this.gameObject);
			break;

		case 314:
			HomeMissions.InstantiatePrefab(this.gameObject);
			break;

		case 315:
			SMainMenu._this.ChangeScene("SShop");
			break;
		case 8605:
			SMainMenu._this.ChangeScene("STrade");
			break;

		case 316:
			WebManager.Instance.OpenEvent();
			break;
		
		case 317:
			if (GooglePlay.IsConnected())
				GooglePlay.ShowAchievements();
			else
				SRoot.GooglePlayConnect();
			break;
		case 318:
			int attend = PlayerPrefs.GetInt("EventAttendDay", 0);
			if( attend != 0 )
				EventAttend.InstantiatePrefab(this.gameObject, attend);
			break;
		case 321:
		case 322:
			// 홈의 리그메뉴 클릭시 리그형태로 이동
			SMainMenu._this.ChangeScene("SGlobalLeague");
			break;
		case 8062:
			SMainMenu._this.ChangeScene("SSquad");
			break;
		case 8064:
			SMainMenu._this.ChangeScene("SCard");
			break;
		case 8065:
			SMainMenu._this.ChangeScene("STrade");
			break;
		case 323:
			SMainMenu._this.ChangeScene("SSchedule");
			SSchedule.SetDayOfSeason( SharedData.stTeamInfo.iDayOfSeason );
			Defines.STSchedule scheduleItem = matchManager.GetSchedule();			
			if(scheduleItem != null)
				SSchedule.SetSortType(0, scheduleItem.time.GetTotalDay);
			else
				SSchedule.SetSortType(0, -1);
			

			break;
		case 324:
			SMainMenu._this.ChangeScene("SSchedule");
			SSchedule.SetDayOfSeason( SharedData.stTeamInfo.iDayOfSeason );
			SSchedule.SetSortType(0, -1);
			
			
			break;
		
		case 2101:
			SMainMenu._this.ChangeScene("SShop");
			
			SShop.SetType(1);
			break;
		case 2102:
			SMainMenu._this.ChangeScene("SShop");
			
			SShop.SetType(2);
			break;
		case 2103:
			SMainMenu._this.ChangeScene("SShop");
			SShop.SetType(5);
			break;
		case 2885:
			SMainMenu._this.ChangeScene("SShop");
			SShop.SetType(3);
			break;
		case 2104:
			SMainMenu._this.ChangeScene("SShop");
			
			SShop.SetType(4);
			break;
		case 2105:
			SMainMenu._this.ChangeScene("SSquad");
			break;
		case 2106:
			SMainMenu._this.ChangeScene("SCard");
			break;
		case 2107:
			SMainMenu._this.ChangeScene("SClubInfo");
			break;

		case 8061:
			SMainMenu._this.ChangeScene("SGlobalTour");
			break;
			
		#region TUTORIAL EVENT
		case 5525: {
				Collider[] items = GetComponentsInChildren<Collider>();
				foreach( Collider item in items) {
					item.enabled = false;
				}
				
				SMainMenu._this.BackScene(true);
				
				// 30.07.2013 - add tutorial GirlMessager
				GlobalTutorial.InstantiatePrefab( this.gameObject, GlobalTutorial.TUTORIAL_INDEX.MAINHOME );
				Request((int)E_REQUEST.TUTORIAL_REWARD, 101001);
				SharedData.abitTutorialReward[0] = true;
			}break;
		case 5526: {
				SMainMenu._this.BackScene(true);
				Request((int)E_REQUEST.TUTORIAL_SKIP, 101001);
				SharedData.abitTutorialReward[0] = true;
				
				openEventAttendPopup();
			}break;
		#endregion
			
		#region FLAT SHOP
		case 501:
		case 502:
		case 503:
			if(flatManager != null) {
				flatManager.ShowBuyPoppup(button.iTag - 501);

			}
			break;
		case 511:
		case 512:
		case 513:
			if(flatManager != null) {
				flatManager.ShowInfoPopup(button.iTag - 511);
			}
			
			break;
		#endregion
		}
	}
	
	void openEventAttendPopup() {
		int attend = PlayerPrefs.GetInt("EventAttendDay", 0);
		if( attend != 0 )
			EventAttend.InstantiatePrefab(this.gameObject, attend);
	}
	
	public void SettingEventDisplay()
    {
    	if(SharedData._dicEventDisplay != null)
    	{
    		// EVENT_POS_NEWMARK_MAX의 개수와 이벤트 배너의 사이즈가 같으니 혹시 몰라 수정하면 그냥 사용해
    		for (int i = 0; i < etcManager._listNewMark.Count; ++i)
    		{
    			if(SharedData._dicEventDisplay.ContainsKey(i)
    				&& SharedData._dicEventDisplay[i].iStartDate <= SharedData.iServerTimeSec
    				&& SharedData.iServerTimeSec <= SharedData._dicEventDisplay[i].iFinishDate)
    				
    			{
	    			switch((Defines.E_EVENT_DISPLAY_POS)i)
	    			{
	    			case Defines.E_EVENT_DISPLAY_POS.EVENT_POS_NEWMARK_PLAYER: {
	    					SetPlayerEventTexture(SharedData._dicEventDisplay[i].byDisplayType);
	    				}break;
	    			case Defines.E_EVENT_DISPLAY_POS.EVENT_POS_NEWMARK_SHOP: {
	    					SetShopEventTexture(SharedData._dicEventDisplay[i].byDisplayType);
	    				}break;
	    			}
    			}
    		}
    	}
    }
    
    public void NoticeSystemBarSwitch(bool onOff)
    {
		_noticeSysTembar.SetActive(onOff);
    }

	public override void Request(int iRequestState, params object[] aParam)
	{
		base.Request(iRequestState, aParam);

		// 접속이 끊기면 전송 공유 통신 실패가 나오기에 체크.
		if (!BaseScene._loginNet._socket.IsConnected())
			return;
        
		AMisc.Progress(true, true);		// Progress는 대량의 자원 소모가 있을 시에만 진행한다.
		BaseScene._loginNet.SetScene(this);
		switch (_iRequestState)
		{
		// Flash Ending
		case (int)E_REQUEST.HOME:
			BaseScene._loginNet._kProxyCache.RequestWtInfo( Defines.E_SERVICE.CACHE );
			BaseScene._loginNet._kProxyCache.RequestWcContinentInfo( Defines.E_SERVICE.CACHE );	// 대륙 목록 수급
			BaseScene._loginNet._kProxyCache.RequestPlayersInfo( Defines.E_SERVICE.CACHE, 3, 0, 0 );
			BaseScene._loginNet._kProxyCache.RequestInven2( Defines.E_SERVICE.CACHE );
			BaseScene._loginNet._kProxyCache.RequestLeagueSchedule2( Defines.E_SERVICE.CACHE );
			BaseScene._loginNet._kProxyCache.RequestTeamBaseInfo2( Defines.E_SERVICE.CACHE );
			BaseScene._loginNet._kProxyCache.RequestEventInfo( Defines.E_SERVICE.CACHE );
			break;
		// 08.11.06 주석 : Home 2는 홈을 WC없이 들어갔다가 WC받은 후 돌아왔을 때만 사용한다.
		// 08.11.06 Home으로 진입시
		case (int)E_REQUEST.HOME2:
			BaseScene._loginNet._kProxyCache.RequestWcContinentInfo( Defines.E_SERVICE.CACHE );	// 대륙 목록 수급
			BaseScene._loginNet._kProxyCache.RequestWtInfo( Defines.E_SERVICE.CACHE );
			break;

		// 미션 완료 (전체/개별)
		case (int)E_REQUEST.REWARDMISSION:
			BaseScene._loginNet._kProxyCache.RequestRewardMission( Defines.E_SERVICE.CACHE,
				(int)aParam[0], // 미션 처리 카테고리
				(int)aParam[1]);				
			break;
		// 퀘스트/임무 예약
		case (int)E_REQUEST.RESERVEQUEST:
			BaseScene._loginNet._kProxyCache.RequestReserveQuest( Defines.E_SERVICE.CACHE,
				(int)aParam[0], // 미션 타입 (0:친구추가/선수스카우트/강화)
				(int)aParam[1]);				// 인덱스
			break;
		// 퀘스트/임무 보상 수령
		case (int)E_REQUEST.REWARDQUEST:
			BaseScene._loginNet._kProxyCache.RequestRewardQuest( Defines.E_SERVICE.CACHE,
				(int)aParam[0], // 퀘스트 처리 카테고리
				(int)aParam[1]);				
			break;
		case (int)E_REQUEST.PLAYERINFO:
			AMisc.Progress(false, true);
			BaseScene._loginNet._kProxyCache.RequestPlayersInfo( Defines.E_SERVICE.CACHE, 3, 0, 0 );
			break;

		// 친구 목록 수급
		case (int)E_REQUEST.LISTFRIEND:
			BaseScene._loginNet._kProxyCache.RequestListFriend( Defines.E_SERVICE.CACHE );
			break;
		case (int)E_REQUEST.LISTFRIEND_RECOMMAND:
			BaseScene._loginNet._kProxyCache.RequestListRFriend( Defines.E_SERVICE.CACHE );
			break;
		// 친구에게 경기를 신청
		case (int)E_REQUEST.MATCHFRIEND:
			BaseScene._loginNet._kProxyCache.RequestFriendMatch( Defines.E_SERVICE.CACHE,
				(int)aParam[0], // 친구 선수 ID
				SharedData.stTeamInfo.byFriendLineUp );
			_iRequestState = 0;
			break;
		// 친구 리스트에 친구를 삭제
		case (int)E_REQUEST.DELETEFRIEND:
			BaseScene._loginNet._kProxyCache.RequestDelFriend( Defines.E_SERVICE.CACHE,
				(int)aParam[0]); // 스누피 ID 
			_iRequestState = 0;
			break;
		// 친구 리스트에 친구를 추가
		case (int)E_REQUEST.ADDFRIEND:
			BaseScene._loginNet._kProxyCache.RequestAddFriend( Defines.E_SERVICE.CACHE,
				(int)aParam[0]); // 스누피 ID 
			_iRequestState = 0;
			break;

		// 친구리스트에 친구를 수락
		case (int)E_REQUEST.ACCEPTFRIEND:
			BaseScene._loginNet._kProxyCache.RequestAllowFriend( Defines.E_SERVICE.CACHE,
				(int)aParam[0]); // 스누피 ID 
			_iRequestState = 0;
			break;

		case (int)E_REQUEST.SEARCHFRIEND:
			BaseScene._loginNet._kProxyCache.RequestSearchFriend( Defines.E_SERVICE.CACHE, 
				(int)aParam[0], (byte [])aParam[1] );	// 팀 이름
			break;
			
		// 08.16.2013 / Add Send Friendly points
		case 25: // 친구 포인트 전송
			BaseScene._loginNet._kProxyCache.RequestSendFriendPoint( Defines.E_SERVICE.CACHE, (int)aParam[0] );
			_iRequestState = 0;
			break;
				
		// 쪽지 
		case (int)E_REQUEST.MESSAGE:
			BaseScene._loginNet._kProxyMessage.RequestGetInfoTeamLetterBox( Defines.E_SERVICE.MESSAGE );	
			break;
		case (int)E_REQUEST.MESSAGE_RECV:
			BaseScene._loginNet._kProxyMessage.RequestPopLetterTeamLetterBox( Defines.E_SERVICE.MESSAGE,
				(int)aParam[0], (byte[])aParam[1] ); // 스누피 ID 
			break;

		// 선수 방출
		case (int)E_REQUEST.RELEASEPLAYER:
			BaseScene._loginNet._kProxyCache.RequestReleasePlayer( Defines.E_SERVICE.CACHE, (long)aParam[0] );
			break;

		// 홈 전용 소모템 조회
		case (int)E_REQUEST.HOME_TICKET:
			{
				AMisc.Progress(false, true);
				int nCurTime = (int)aParam[0]; // 클라이언트 시간은 새로고침시 버그유발.
				BaseScene._loginNet._kProxyCache.RequestInvenTicketInfo2( Defines.E_SERVICE.CACHE, nCurTime );
			} break;
			
		// Inven2 소모템 조회
		case (int)E_REQUEST.INVEN2:
			{
				AMisc.Progress(false, true);
				BaseScene._loginNet._kProxyCache.RequestInven2( Defines.E_SERVICE.CACHE );
			} break;

		// 튜토리얼 미션 요청
		case (int)E_REQUEST.TUTORIAL:
		{
			int iMissionType = (int)aParam[0];
			BaseScene._loginNet._kProxyCache.RequestReserveTutorialQuest( Defines.E_SERVICE.CACHE, iMissionType );
		} break;

		// 튜토리얼 보상 요청
		case (int)E_REQUEST.TUTORIAL_REWARD:
		{
			BaseScene._loginNet._kProxyCache.RequestTutorialReward( Defines.E_SERVICE.CACHE, (int)aParam[0] );
		}
		break;
		
		// 튜토리얼 스킵 요청
		case (int)E_REQUEST.TUTORIAL_SKIP:
		{
			BaseScene._loginNet._kProxyCache.RequestTutorialSkip( Defines.E_SERVICE.CACHE, (int)aParam[0] );
		}
		break;

		case (int)E_REQUEST.BILLINGCHECK:
		{
			BaseScene._loginNet._kProxyCache.RequestBillingCheck( Defines.E_SERVICE.CACHE,
				(int)aParam[0], (byte)aParam[1] );
		}
		break;

		case (int)E_REQUEST.BILLINGCHARGE:
		{
			InappBilling.Instance.SendBillingCharge(ref BaseScene._loginNet,
				(string)aParam[0], (string)aParam[1], (string)aParam[2], (string)aParam[3]);
		}
		break;
		
		// 플랫폼 친구 목록 수급
		case (int)E_REQUEST.LISTFRIEND2:
			BaseScene._loginNet._kProxyCache.RequestListFriend2( Defines.E_SERVICE.CACHE );
			break;
				
		// 플랫폼 친구를 추가			
		case (int)E_REQUEST.ADDPLATFORMFRIEND:
			BaseScene._loginNet._kProxyCache.RequestAddPlatformFriend( Defines.E_SERVICE.CACHE,
				(int)aParam[0], (byte []) aParam[1]); // 스누피 ID 
			break;
				
		// 플랫폼 친구를 삭제			
		case (int)E_REQUEST.DELPLATFORMFRIEND:
			BaseScene._loginNet._kProxyCache.RequestDelPlatformFriend( Defines.E_SERVICE.CACHE,
				(int)aParam[0], (byte []) aParam[1]); // 스누피 ID 
			break;
				
		// 플랫폼 친구 초대 요청
		case (int)E_REQUEST.INVITETOFRIEND:
			BaseScene._loginNet._kProxyCache.RequestInviteToFriend( Defines.E_SERVICE.CACHE,
				(int)aParam[0], (byte []) aParam[1]); // 스누피 ID 
			break;
			
		// 선택한 플랫폼 친구와 경기 신청
		case (int)E_REQUEST.FRIENDMATCH2:
			BaseScene._loginNet._kProxyCache.RequestFriendMatch2( Defines.E_SERVICE.CACHE,
				(int)aParam[0], (byte []) aParam[1]); // 스누피 ID 
			break;
			
		// 선택한 플랫폼 친구에게 선물
		case (int)E_REQUEST.SENDPRESENTTOFRIEND:
			BaseScene._loginNet._kProxyCache.RequestSendPresentToFriend( Defines.E_SERVICE.CACHE,
				(int)aParam[0], (byte []) aParam[1] );
			break;

		case (int)E_REQUEST.OTHER_TEAMINFO:
		{
			BaseScene._loginNet._kProxyCache.RequestOtherTeamInfo(Defines.E_SERVICE.CACHE, (int)aParam[0],
				(int)aParam[1]);
		}
		break;

		default:
			AMisc.Progress(false, true);
			break;
		}
	}

	public void ResponseWtInfo(List<Defines.STWorldTour> listWorldTour)
	{
		if( 0 < listWorldTour.Count )
		{
			for(int i=0; i < listWorldTour.Count; i++) {
				if(listWorldTour[i].iWtInfo == 0 && listWorldTour[i].iDailyInfo == 0 && i < listWorldTour.Count-1) {
					// 월드투어 다음 스테이지 판단, 2013.05.15 크리티컬 수정.
					if(listWorldTour[i].iWtInfo == (int)Defines.E_WTINFO.CLEAR && listWorldTour[i].iDailyInfo == 0) {
						tourLand.SetNextTourVsTeam( listWorldTour[i + 1]._iWorldTourLevel + 1, 
								listWorldTour[i + 1]._strTeamName );
						SMainMenu._this.HomeTourLevel = listWorldTour[i + 1]._iWorldTourLevel + 1 ;
						SMainMenu._this.HomeTourNextStarge = listWorldTour[i + 1]._strTeamName;
					}
					else {
						tourLand.SetNextTourVsTeam( listWorldTour[i]._iWorldTourLevel + 1, 
								listWorldTour[i]._strTeamName );
						SMainMenu._this.HomeTourLevel = listWorldTour[i]._iWorldTourLevel + 1 ;
						SMainMenu._this.HomeTourNextStarge = listWorldTour[i]._strTeamName;
					}
					break;
				} else if(i == listWorldTour.Count-1) {
					SMainMenu._this.HomeTourLevel = 15;
					SMainMenu._this.HomeTourNextStarge = string.Empty;
				}
			}
		}
	}

	public void RequestPlayersInfo()
	{
		Request((int)E_REQUEST.PLAYERINFO);
	}
	
	private void RequestLetterBoxCount()
	{
		BaseScene._loginNet._kProxyMessage.RequestLetterBoxCount(Defines.E_SERVICE.MESSAGE);
	}

	/// <summary>플레이어 수급</summary>
	public void ResponsePlayersInfo()
	{
		// 리스트 UI 생성은 Home에서 처리한다. 
	}
	
	public void ResponseLeagueTable(bool bFirst = true)
	{
	}
	
	public void ResponseLeagueSchedule()
	{
		if(null != HomeFriends._this)
		{
			HomeFriends._this.ResponseLeagueSchedule();
		}
	}

	public void ResponseTeamBaseInfo()
	{
		_iRequestState = 0;

		// 홈 우측 상단 파탕 표기
		HomeSheet.Instance.Init();
		
		InitHome();

		// 튜토리얼을 해야 합니다.
		#region 튜토튠중 신규 유저 이벤트
		if( StartTutorial == false )
		{
			StartTutorial = true;
			if( SharedData.stTeamInfo.eGameType == Defines.E_GAMESTYPE.ROOKIELG
				&& SharedData.abitTutorial[0] == false )
			{
				popupTutorial = T3Popup.InstantiatePrefab(this.gameObject,
						T3Popup.E_TYPE.OK_CLOSE, "T3Popup", true);
				popupTutorial.SetText( StringData.dicTutorial[200001].GetDesc(), 
						StringData.dicTutorial[200010].GetDesc());
				popupTutorial.SetButtonTag(
						(int)GlobalTutorial.TUTORIAL_EVENT.CLICK_SKIP_TUTORIAL,
						(int)GlobalTutorial.TUTORIAL_EVENT.CLICK_START_TUTORIAL );
			}
		}
		#endregion // 튜토튠중 신규 유저 이벤트

		RequestLetterBoxCount();
		
		AMiscGame._iCompleteAsyncLoad++;							
		AMiscGame._iCompleteAsyncLoad = 0;
	}
	
	private void RequestInvenTicketInfo()
	{
		Request((int)E_REQUEST.HOME_TICKET, SharedData.iServerTimeSec );
	}
	
	/// <summary>미션 요청 결과 수령</summary>
	/// <param name="iIndex">미션 인덱스</param>
	public void ResponseRewardMission(int iIndex, int nTotalFund, int nTotalDPoint)
	{
		SharedData.stTeamInfo.iFPoint = nTotalFund;
		SharedData.stTeamInfo.iDPoint = nTotalDPoint;
		
		titleBarManager.SetDPCountNumber(SharedData.stTeamInfo.iDPoint);
		titleBarManager.SetGPCountNumber(SharedData.stTeamInfo.iGPoint);
		titleBarManager.SetFPCountNumber(SharedData.stTeamInfo.iFPoint);
		SMainMenu._this._scrStatusBar.SetAsset(SharedData.stTeamInfo.iGPoint, SharedData.stTeamInfo.iFPoint, SharedData.stTeamInfo.iDPoint,
			SharedData.stTeamInfo.iSocialPoint);	// top status bar에 최신 자산값으로 갱신
		
		if ( null != HomeAchievements._this )
		{
			HomeAchievements._this.ResponseRewardMission( iIndex, nTotalFund, nTotalDPoint );
		}
		RequestLetterBoxCount();
		AMisc.Progress(false, true);
	}

	/// <summary>퀘스트 수행 설정 결과 수령</summary>
	/// <param name="iIndex">인덱스</param>
	public void ResponseReserveQuest(int iIndex)
	{
		if(null != HomeMissions._this)
		{
			HomeMissions._this.ResponseReserveQuest(iIndex);
		}
		
		if((null != SMainMenu._this))
			SMainMenu._this.SetNoticeBadge();
		SetNewBadge();
		AMisc.Progress(false, true);
	}
	
	/// <summary>퀘스트 미션 요청 결과 수령</summary>
	/// <param name="iIndex">미션 인덱스</param>
	public void ResponseRewardQuest(int iIndex, int nTotalFund, int nTotalDPoint)
	{
		SharedData.stTeamInfo.iFPoint = nTotalFund;
		SharedData.stTeamInfo.iDPoint = nTotalDPoint;
		
		titleBarManager.SetDPCountNumber(SharedData.stTeamInfo.iDPoint);
		titleBarManager.SetGPCountNumber(SharedData.stTeamInfo.iGPoint);
		titleBarManager.SetFPCountNumber(SharedData.stTeamInfo.iFPoint);
		SMainMenu._this._scrStatusBar.SetAsset(SharedData.stTeamInfo.iGPoint, SharedData.stTeamInfo.iFPoint, SharedData.stTeamInfo.iDPoint,
			SharedData.stTeamInfo.iSocialPoint);	// top status bar에 최신 자산값으로 갱신

		if(null != HomeMissions._this)
		{
			HomeMissions._this.ResponseRewardQuest( iIndex, nTotalFund, nTotalDPoint );
		}	
		
		SMainMenu._this.SetNoticeBadge();
		SetNewBadge();
		AMisc.Progress(false, true);
	}
	
	/// <summary>선수 해고 요청</summary>
	public void RequestReleasePlayer(long ui64PlayerId)
	{
		Request((int)E_REQUEST.RELEASEPLAYER, ui64PlayerId); 
	}
	
	/// <summary>선수 방출 응답</summary>
	public void ResponseReleasePlayer(int lDpoint, long i64PlayerID)
	{
		SharedData.stTeamInfo.iDPoint = lDpoint;
		
		Defines.STPlayer kPlayer = SharedData.stTeamInfo.listPlayer.Find(
			(Defines.STPlayer element) => (long)element.ui64PlayerID == i64PlayerID
		);
		if(kPlayer != null)
			SharedData.stTeamInfo.listPlayer.Remove(kPlayer);
		
		titleBarManager.SetDPCountNumber(SharedData.stTeamInfo.iDPoint);
		titleBarManager.SetGPCountNumber(SharedData.stTeamInfo.iGPoint);
		titleBarManager.SetFPCountNumber(SharedData.stTeamInfo.iFPoint);
		SMainMenu._this._scrStatusBar.SetAsset(SharedData.stTeamInfo.iGPoint, SharedData.stTeamInfo.iFPoint, SharedData.stTeamInfo.iDPoint,
			SharedData.stTeamInfo.iSocialPoint);	// top status bar에 최신 자산값으로 갱신

		AMisc.Progress(false, true);
	}

	#region Message (스누피 쪽지)
	/// <summary>팀 쪽지 수령</summary>
	public void ResponseGetInfoTeamLetterBox(List<Defines.STMessage> listMessage)
	{
		SMainMenu.letterMessageCount = listMessage.Count;
		SMainMenu._this.SetNoticeBadge();
		SetNewBadge();
		
		try
		{
			if ( null != HomeMessages._this )
				HomeMessages._this.ResponseGetInfoTeamLetterBox( listMessage );
		}
		catch (System.Exception e)
		{
			Debug2.Log(">>>> ResponseGetInfoTeamLetterBox >> " + e.ToString());
		}
		
		if ( null != HomeMessages._this )
		{
			HomeMessages._this._iLoadDoneCount++;
			if(1<HomeMessages._this._iLoadDoneCount)
				AMisc.Progress(false, true);
		}
	}

	/// <summary>쪽지 열어서 보상 획득 결과 수령</summary>
	/// <param name="iErrorRet">처리 결과</param>
	/// <param name="iMessageIndex">쪽지 인덱스</param>
	/// <param name="iItemIndex">아이템 인덱스</param>
	/// <param name="nLenBuyInfo">구매 라인</param>
	public void ResponsePopLetterTeamLetterBox2(int iErrorRet, int iMessageIndex, int iItemIndex,
			int iFund, int iDPoint, int nLenBuyInfo, byte[] pchBuyInfo)
	{
		SharedData.stTeamInfo.iFPoint += iFund;
		SharedData.stTeamInfo.iDPoint += iDPoint;
		
		titleBarManager.SetDPCountNumber(SharedData.stTeamInfo.iDPoint);
		titleBarManager.SetGPCountNumber(SharedData.stTeamInfo.iGPoint);
		titleBarManager.SetFPCountNumber(SharedData.stTeamInfo.iFPoint);
		SMainMenu._this._scrStatusBar.SetAsset(SharedData.stTeamInfo.iGPoint, SharedData.stTeamInfo.iFPoint, SharedData.stTeamInfo.iDPoint,
			SharedData.stTeamInfo.iSocialPoint);	// top status bar에 최신 자산값으로 갱신

		playerManager.SetPlayerHasCard(SharedData.stTeamInfo.iMaxPlayerCount, SharedData.stTeamInfo.listPlayer.Count);
		if ( null != HomeMessages._this )
		HomeMessages._this.ResponsePopLetterTeamLetterBox2(iErrorRet, iMessageIndex, iItemIndex, iFund, iDPoint,
				nLenBuyInfo, pchBuyInfo);
		
		RequestLetterBoxCount();
		
		// 흡수한 티켓 개수 변경 갱신 응답
		CalcTicketCount();

		AMisc.Progress(false, true);
	}
	#endregion // Message (스누피 쪽지)
	
	// 아이템 구매 결과 수령
	public void ResponseBuyItem(LoginNet.DelegateRunResponseBuyItems delRunResponseBuyItems,
		List<object> listParam)
	{
		AMisc.Progress(false, true);
		
		Defines.E_ITEM_RESPONSE_TYPE eResponseType = (Defines.E_ITEM_RESPONSE_TYPE)listParam[0];
		
		switch(eResponseType) 
		{
		case Defines.E_ITEM_RESPONSE_TYPE.BUYITEMFLATITEM:
			Request((int)E_REQUEST.INVEN2);
			break;
			
		case Defines.E_ITEM_RESPONSE_TYPE.BUYITEMPLAYERCARDSLOT:
			playerManager.SetPlayerHasCard(SharedData.stTeamInfo.iMaxPlayerCount, SharedData.stTeamInfo.listPlayer.Count);
			break;
		}
		
		if ( null != HomeMessages._this )
			HomeMessages._this.ResponseBuyItem( delRunResponseBuyItems, listParam );
	}
	
	#region Response Invenlist after buy process.
	public void ResponseInven()
	{
		flatManager.Init();
		
		AMisc.Progress(false, true);
	}
	#endregion // Response Invenlist after buy process.

	public void BackActionShopPopup()
	{}
	
	// 빌링 차지 응답 (결제 완료)
	public void ResponseBillingCharge(int iStoreItemID, int iTotalGoldenBall)
	{
		Debug2.Log("GlobalHome ResponseBillingCharge : " + iStoreItemID);

		// 결제 후 총 골든볼 갱신 처리
		SharedData.stTeamInfo.iGPoint = iTotalGoldenBall;
		
		titleBarManager.SetDPCountNumber(SharedData.stTeamInfo.iDPoint);
		titleBarManager.SetGPCountNumber(SharedData.stTeamInfo.iGPoint);
		titleBarManager.SetFPCountNumber(SharedData.stTeamInfo.iFPoint);
		SMainMenu._this._scrStatusBar.SetAsset(SharedData.stTeamInfo.iGPoint, SharedData.stTeamInfo.iFPoint, SharedData.stTeamInfo.iDPoint,
			SharedData.stTeamInfo.iSocialPoint);	// top status bar에 최신 자산값으로 갱신

		GameObject goEvent2 = GameObject.Find("SRoot/EventShop2");
		if(goEvent2 != null) {
			PlayerPrefs.SetInt( "BOUGHT_EVENT_SHOP2", 1 );
			goEvent2.GetComponent<EventShop2>().ShowPopupMessage(
				StringData.GetStringFromGameText( T3Lua.GetString("SSHOP_POPUP", 1) ),
				T3Lua.GetString("SSHOP_POPUP", 2) );
		}
		
		// 인피니티 스킬 - 구매 완료후 구매결과 요청
		Defines.STItems gitem = SharedData.listItems.Find( (Defines.STItems element) => element._iItemID == iStoreItemID );
		if(gitem != null && gitem._iItemType == (int)Defines.E_ITEMTYPE.RP_SHOP_GGOLD_11)
		{
			COut cData = new COut(4);
			cData.AddInt(0);
			
			BaseScene._loginNet._kProxyCache.RequestBuyItem( Defines.E_SERVICE.CACHE, gitem._iItemID,
				cData.Length, cData.ToArray());
		}
	}

	/// <summary>스토어 검증 요청 응답 (사용가능여부)</summary>
	/// <param name="nStoreItemID">스토어 아이템 ID - [nAppStoreItemID]에 주입할 프로덕트ID 역 검색 준비</param>
	/// <param name="nAppStoreItemID">구글/애플 아이템 ID</param>
	/// <param name="strOderNum">결제 구분 문자열</param>
	public void ResponseBillingCheck(int nStoreItemID, int nAppStoreItemID, string strOderNum)
	{
#if UNITY_IPHONE
		Debug2.Log ("ResponseBillingCheck");
		IOSStoreBillingKit iosPurchase = IOSStoreBillingKit.instance;
		iosPurchase.PurcheaseProduct(nStoreItemID, nAppStoreItemID, strOderNum);
#elif UNITY_ANDROID
		InappBilling.Instance.PurchaseProduct(nStoreItemID, nAppStoreItemID, strOderNum);
#endif
	}
	
	/// <summary>게임 코인 충전 결과 요청</summary>
	/// <param name="strProductID">게임의 아이템 아이디 - 현재는 GP와 동일, 추후 다른 단위가 붙는다면 LUA를통해 25050gp (2.5만 골든볼) 같이 결과가 나옴</param>
	/// <param name="strPayload">구글/애플 아이템 아이디</param>
	/// <param name="strOderId">결제 구분 문자열</param>
	/// <param name="strToken">구글/애플 영수증</param>
	public void RequestBillingCharge(string strProductID,string strPayload,string strOderId,string strToken)
	{
		//.OderNum은 IMSG에서 처리함.
		Request((int)E_REQUEST.BILLINGCHARGE, strProductID, strPayload, strOderId, strToken);
	}
	
	/// <summary>스토어 검증 요청</summary>
	/// <param name="nStoreItemID">스토어 아이템 ID - [nAppStoreItemID]에 주입할 프로덕트ID 역 검색 준비</param>
	/// <param name="byAppStore">어플스토어 번호 -  LUA.AppStore에 정의</param>
	public void RequestBillingCheck(int nStoreItemID, byte byAppStore)
	{
		Request((int)E_REQUEST.BILLINGCHECK, nStoreItemID, byAppStore);
	}

	// 2단계 결제 후 처리 실패
	public void ResponseBillingPurchasingFailded(int nStoreItemID)
	{
		GameObject goEventShop = GameObject.Find("SRoot/EventShop2");
		if(goEventShop != null) {
			goEventShop.GetComponent<EventShop2>().ShowPopupMessage(
					StringData.GetStringFromGameText( T3Lua.GetString("SSHOP_POPUP", 5) ),
					T3Lua.GetString("SSHOP_POPUP", 6) );
		}
	}

	/// <summary>결제 실패</summary>
	public void ResponseBillingChargeError(int nStoreItemID, int enumResult)
	{
		// 퍼블리싱 요청으로인한 결제 에러 메세지 무시.
	}
	
	public void ShowBillingErrorPopupMessage(string strMessage)
	{
		GameObject goEventShop = GameObject.Find("SRoot/EventShop2");
		if(goEventShop != null) {
			goEventShop.GetComponent<EventShop2>().ShowPopupMessage( "", strMessage );
		}
	}
	#region 친구 기능
	public void ResponseOtherTeamInfo(Defines.STTeamInfo stOtherTeamInfo)
	{
		if ( null != HomeFriends._this )
		{
			HomeFriends._this.ResponseOtherTeamInfo(stOtherTeamInfo);
		}
	}
	#endregion // 친구 기능
}
