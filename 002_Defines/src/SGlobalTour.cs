/*
 * Runs the world tour hub, with two buttons that open the world tour and challenge sub-scenes.
 * PreStart starts a server chain: the continent response asks for nation data, and the nation
 * response fills the next challenge level and name. Update redraws a countdown to the reset and a
 * gauge about once a second. Awake caches the child controls and sets the initial label texts. A
 * first-visit tutorial popup uses button tags 5529 and 5530.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// World Tour, FA Champion씬을 관리, 대륙, 테스트 정보도 관리한다.
/// </summary>
public class SGlobalTour : GameScene {
	public static SGlobalTour Instance;
	private T3DynamicFont titleText;
	private T3DynamicFont tourTitleText;
	private T3DynamicFont challengeTitleText;
	private T3DynamicFont tourClubText;
	private T3DynamicFont challengeClubText;
	private T3DynamicFont nextWorldLevel;
	private T3DynamicFont nextWorldClub;
	private T3DynamicFont nextChallengeClub;
	private T3DynamicFont nextChallengeLevel;
	private T3DynamicFont tourTimetitle;
	private T3DynamicFont remainResetTime;
	private exSprite lifeGauge;

	private float accTime;
	/// <summary>
	/// This is the gauge sprite's width at load time, captured before it is set to 0. The countdown
	/// gauge scales against it.
	/// </summary>
	private float lifefullSize;


	/// <summary>
	/// This is non-null once the challenge sub-scene is opened. ResponseWcNationInfo then leaves
	/// the labels alone.
	/// </summary>
	private SChallenge challengePrefab;
	protected override void PreStart(object[] aoParam)
	{
		// This is reset so nation responses for this screen update the challenge labels again.
		challengePrefab = null;
        if (SharedData.abitTutorialReward[(int)GlobalTutorial.TUTORIAL_INDEX.WORLD] == false)
        {
            T3Popup popup = T3Popup.InstantiatePrefab(base.gameObject, T3Popup.E_TYPE.OK_CLOSE, typeof(T3Popup).Name);
            popup.SetText(StringData.dicTutorial[200001].GetDesc(), StringData.dicTutorial[200040].GetDesc());
            popup.SetButtonTag(5529, 5530);
        }

        // The chain starts with continent info. The answer comes to ResponseWcContinentInfo, which
        // asks for one continent's nations.
        _loginNet._kProxyCache.RequestWcContinentInfo(Defines.E_SERVICE.CACHE);
		SRoot._this.SetBG("bg_green");
		SMainMenu._this._scrStatusBar.SetVisibleHelp(false);
	}
	// 클릭이 벤 후
	public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
		// Touches are ignored while a loading screen is running.
		if (T3Loading.IsRun())
			return;

		switch (button.iTag)
		{
			// 월드투어일 경우
			case (int)E_BTN_TAG.WORLD_TOUR:
				AMisc.Progress(true, true, -1);
				STour.InstantiatePrefab(gameObject);
				break;

			// 팬과했을 경우
			case (int)E_BTN_TAG.CHALLENGE:
				AMisc.Progress(true, true, -1);
				// Keeping this reference makes later nation responses return early.
				challengePrefab = SChallenge.InstatiatePrefab(gameObject);
				break; 
		// This is the OK tag of the tutorial popup from PreStart. It opens the tutorial, requests
		// the reward, and sets the flag that stops the popup from showing again.
		case 5529:
            SMainMenu._this.BackScene();
            GlobalTutorial.InstantiatePrefab(gameObject, GlobalTutorial.TUTORIAL_INDEX.WORLD);
            GlobalHome._this.Request((int)GlobalHome.E_Type.REQ_SET_TUTORIAL_REWARD, (int)E_WORLD_RANK_ITEM.WORLDTOUR);
            SharedData.abitTutorialReward[(int)GlobalTutorial.TUTORIAL_INDEX.WORLD] = true;
				break;
		// This is the close tag. It sends a skip request and sets the same flag.
		case 5530:
            SMainMenu._this.BackScene();
            GlobalHome._this.Request((int)GlobalHome.E_Type.REQ_SKIP_TUTORIAL_REWARD, (int)E_WORLD_RANK_ITEM.WORLDTOUR);
            SharedData.abitTutorialReward[(int)GlobalTutorial.TUTORIAL_INDEX.WORLD] = true;
			break;
		}
	}

	// 월드투어 정보 응답
	public void ResponseWcContinentInfo(List<Defines.STWCContinent> list)
	{
		bool isNationClear = true;
		// Nation info is requested for the first continent not yet cleared, numbered from 1. For
		// example, if index 2 is the first uncleared one, continent 3 is requested.
		for (int i = 0; i < list.Count; ++i)
		{
			if (list[i].bClear == false)
			{
				isNationClear = false;
				_loginNet._kProxyCache.RequestWcNationInfo(Defines.E_SERVICE.CACHE, i + 1);
				break;
			}
		}
		if (isNationClear)
		{
			// If every continent is cleared, the last one, list.Count, is requested, and an empty
			// list asks for 0. Only here is the progress indicator turned off before the nation
			// response.
			_loginNet._kProxyCache.RequestWcNationInfo(Defines.E_SERVICE.CACHE, list.Count);
			AMisc.Progress(false, true, -1);
		}
	}

	// 챌린지 정보 응답
	public void ResponseWcNationInfo(Dictionary<int, Defines.STWCNation> dic)
	{
		/// 챌린지 프리팹이 있을 경우에는 더이상 처리해 줄 필요가 없다.
		if (null != challengePrefab)
		{
			return;
		}

		string nation_level = null;
		string nation_Name = null;
		// This dictionary is read by loop index, so its keys must run from 0 to Count-1.
		Dictionary<int, Defines.STChallengeNation.CHALLENGE_NATION_ORDER> nation_order = SharedData.stNationOrder.ChallengeNationOrder;
		bool isInfo = false;
		bool isFinalTime = false;
		// The loop walks nations in challenge order and stops at the first one whose iClearCount
		// is below iTotalCount. For example, 2 of 5 cleared gives "LV 3" and the nation's enum
		// name. If every nation is cleared, it shows the completion text with an empty level. If
		// nothing matches, both values stay null.
		for (int i = 0; i < nation_order.Count; ++i)
		{
			foreach (var element in dic)
			{
				// 정렬을 해놨으므로 같은 국가가 나올 때 까지 찾으면 됨.
				if ((int)nation_order[i] == element.Value.iNationIndex)
				{
					if (element.Value.iClearCount == element.Value.iTotalCount)
					{
						// 마지막 나라가 아니면
						if (i + 1 < nation_order.Count)
						{
							isFinalTime = true;
							// This continue moves to the next dictionary entry. The outer loop
							// goes on to the next nation once the inner loop ends without isInfo.
							continue;
						}
						// 마지막 나라까지 클리어 했으면
						else
						{
							nation_Name = StringData.GetStringFromGameText((int)GameStringType.eGST_UserCollect_Complete);
							nation_level = string.Empty;
							isInfo = true;
							break;
						}
					}
					else
					{
						// 마지막 나라가 아니고
						if (false == isFinalTime)
						{
							int level = element.Value.iClearCount + 1;
							nation_level = "LV " + level;
							nation_Name = nation_order[i].ToString();
							isInfo = true;
							break;
						}
						// 마지막 나라이면
						else
						{
							// 클리어 정보가 없으면
							if (element.Value.iClearCount == element.Value.iTotalCount)
							{
								continue;
							}
							// 클리어 정보가 있으면
							else
							{
								int level = element.Value.iClearCount + 1;
								nation_level = "LV " + level;
								nation_Name = nation_order[i].ToString();
								isInfo = true;
								break;
							}
						}
					}
				}
			}
			// The inner break only leaves the inner loop, so this check ends the outer search.
			if (isInfo)
				break;
		}
		SetNextWorldChallangeLevel(nation_level);
		SetNextWorldChallangeName(nation_Name);
		AMisc.Progress(false, true, -1);
	}
	public override void Awake()	
	{
		base.Awake();
		Instance = this;
		GetChildControlComponents();
	}

	public override void Start()
	{
		base.Start();
		// The countdown is drawn right away instead of waiting for the first Update tick.
		showCurrentTimeClock();

		SMainMenu._this._scrStatusBar.Up();
	}
	private void Update()
	{
		accTime += Time.deltaTime;
		// Ticks once a second. showCurrentTimeClock subtracts the second it has shown, so any
		// leftover time carries into the next tick.
		if (1.0f <= accTime)
		{
			showCurrentTimeClock();
		}
	}	

	public static void DeDestroy()
	{
		Instance = null;
	}	

	/** 시간 계산 후 남은시간 탐*/
	private void showCurrentTimeClock()
	{
		accTime -= 1;
		T3Time time = new T3Time(SharedData.iServerTimeSec);
	    // Takes the time left until the end of the UTC day. For example, 13:20:15 gives 10:39:45.
	    // A seconds value of 0 gives 60, which is then shown as 0.
	    int hour = 23 - time.HourUTC;
	    int minute = 59 - time.MinuteUTC;
	    int second = 60 - time.SecondUTC;
		if(second == 60)
		    second = 0;
		// From April to October one hour is taken off. If that makes it negative, it wraps to 23.
		if(time.MonthUTC >= 4 && time.MonthUTC <= 10)
		{
		    hour--;
		    if (hour < 0)
		        hour = 23;
		}
	    if (hour <= 0) hour = 0;

	    // 게이지 컨트롤
		setRemainTimeGauge(hour);
        SetWorldResetTime(string.Format("{0:00}:{1:00}:{2:00}", hour, minute, second));
	}
	private void setRemainTimeGauge(int hour)
	{
		if (0 == hour)
		{
			lifeGauge.width = 0;
		}
		else
		{
			// The gauge shrinks with the hours left. For example, 12 hours gives half of
			// lifefullSize.
			lifeGauge.width = lifefullSize * (hour / 24f);
		}
	}

	private void GetChildControlComponents()
	{
		titleText = transform.Find("dfontTourTitle").GetComponent<T3DynamicFont>();
		tourTitleText = transform.Find("btnWorldTour/dfontTour").GetComponent<T3DynamicFont>();
		challengeTitleText = transform.Find("btnChallenge/dfontChallenge").GetComponent<T3DynamicFont>();
		tourClubText = transform.Find("btnWorldTour/dfontClub").GetComponent<T3DynamicFont>();
		challengeClubText = transform.Find("btnChallenge/dfontClub").GetComponent<T3DynamicFont>();
		nextWorldLevel = transform.Find("btnWorldTour/dfontWorldevel").GetComponent<T3DynamicFont>();
		nextWorldClub = transform.Find("btnWorldTour/dfontNextWorldClub").GetComponent<T3DynamicFont>();
		nextChallengeClub = transform.Find("btnChallenge/dfontNextChallange").GetComponent<T3DynamicFont>();
		nextChallengeLevel = transform.Find("btnChallenge/dfontChallangeLevel").GetComponent<T3DynamicFont>();
		tourTimetitle = transform.Find("btnWorldTour/dfontWorldTimet").GetComponent<T3DynamicFont>();
		remainResetTime = transform.Find("btnWorldTour/dfontWorldTime").GetComponent<T3DynamicFont>();
		lifeGauge = transform.Find("btnWorldTour/sprGauge").GetComponent<exSprite>();
		// The full width must be read before it is zeroed. Swapping these two lines would make
		// lifefullSize 0.
		lifefullSize = lifeGauge.width;
		lifeGauge.width = 0;

		AMiscGame.SetGameText(titleText, 10002);
		AMiscGame.SetGameText(tourTitleText, 10028);
		AMiscGame.SetGameText(challengeTitleText, 10030);
		AMiscGame.SetGameText(tourClubText, 10038);
		AMiscGame.SetGameText(challengeClubText, 10038);
        SetNextWorldClubLevel(SMainMenu._this.HomeTourLevel.ToString());
        SetNextWorldClubName(SMainMenu._this.HomeTourNextStarge);
		// This text stays until ResponseWcNationInfo sets the real name.
		SetNextWorldChallangeName("1234");
	}
	
	public void SetNextWorldClubLevel(string level)
	{
		nextWorldLevel.text = "LV. " + level;
		nextWorldLevel.Commit();
	}
	public void SetNextWorldClubName(string text)
	{
		nextWorldClub.text = text;
		nextWorldClub.Commit();
		// A non-empty name puts the club label 10 units to the right of the name's last glyph, at
		// the name's height. An empty name shows the completion text instead and moves the club
		// label to (3000, 0, 0).
		if (string.Empty != text)
		{
			Vector3 vec = nextWorldClub.GetLastFontWorldPos() + (Vector3.right * 10);
			vec.y = nextWorldClub.transform.position.y;
			tourClubText.transform.position = vec;
		}
		else
		{
			AMisc.SetTextDynamic(nextWorldClub, AMiscGame.GetGameText(GameStringType.eGST_UserCollect_Complete));
			tourClubText.transform.position = new Vector3(3000,0,0);
		}
	}
	public void SetNextWorldChallangeLevel(string text)
	{
		nextChallengeLevel.text = text;
		nextChallengeLevel.Commit();
	}
	public void SetNextWorldChallangeName(string text)
	{
        nextChallengeClub.text = text;
        nextChallengeClub.Commit();
        // The challenge club label follows the end of the challenge name, 10 units to the right.
        Vector3 vec = nextChallengeClub.GetLastFontWorldPos() + (Vector3.right * 10);
        vec.y = nextChallengeClub.transform.position.y;
        challengeClubText.transform.position = vec;
	}
    public void SetWorldResetTime(string text)
    {
        remainResetTime.text = text;
        remainResetTime.Commit();
    }
	public void SetGauge(float val)
	{
		// The width is 240 times val. For example, 0.5 gives 120.
		lifeGauge.width = 240 * val;
		lifeGauge.Commit();
	}

	/// <summary>
	/// 정보를 초기화 하기 위해 만든 STWCContinent 클래스. Defines.STWCContinent를 대체한다.
	/// </summary>
	public class STContinent : Defines.STWCContinent
	{ 
		/// <summary>
		/// 챌린지 대륙 프리팹
		/// </summary>
		public SChallengeContinent pContinet = null;

		/// <summary>
		/// 리스트 인덱스
		/// </summary>
		public int iListIndex = -1;

		public STContinent()
		{
			
		}

		/// <summary>
		/// 서버 데이터 셋팅 
		/// </summary>
		/// <param name="Data">데이터.</param>
		public void SetServerData(Defines.STWCContinent Data)
		{
			iContinentNum = Data.iContinentNum;		// 대륙 번호 (1~7. 8은 A팀으로 고정시킨다)
			iRewardItemID = Data.iRewardItemID;		// 보상 아이템 아이디
			// Only these three fields are copied from the server data. pContinet and iListIndex
			// keep their own values.
			bClear = Data.bClear;			// 대륙 완전 득파 여부
		}
	}
}
