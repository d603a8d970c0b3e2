/*
 * Controls the main menu, reachable through the static _this from Awake until OnDestroy. It keeps
 * a stack of top-level scenes, a stack of sub scenes tied to parent objects, a popup stack and a
 * single back action. BackScene unwinds these in order: loading check, chat box, popup, back
 * action, sub scene, then the scene stack, falling back to SGlobalHome when only one scene is
 * left. ChangeScene pushes and loads scenes and slides the bottom menu. Update pulses the schedule
 * reward badge, and SetNoticeBadge recomputes the badge flags from shared data.
 */
using System;
using System.Linq;
using UnityEngine;
using System.Collections.Generic;

using Defines;

public class SMainMenu : PopupScene 
{
	/// <summary>
	/// HELP equals 8000, the tag that OnTouchUp routes to BackScene.
	/// </summary>
	public enum E_TAG { HELP = 8000 }
	public GameObject _goButtonBack;
	public MainMenuStatusBar _scrStatusBar;
	public exSprite _sprScheduleReward;			// 스케줄 메뉴 위 보상버튼 - 보상이 있을 경우만 활성화
	public int HomeTourLevel;
	public string HomeTourNextStarge;

	public class STScene
	{
		public string name;
		public string path;
		public bool bPrefab;
		/// <summary>
		/// For prefab scenes the name is the text after the last '/'. For example,
		/// "Prefab/Menu/SCard" gives the name "SCard" while path keeps the full string. Without a
		/// '/', LastIndexOf returns -1 and the whole string is kept. For level scenes, name and
		/// path are both the input.
		/// </summary>
		public STScene(string strName, bool bPrefab)
		{
			if (bPrefab)
			{
				int index = strName.LastIndexOf("/");
				name = strName.Substring(index+1);
			}
			else
			{
				name = strName;
			}
			this.bPrefab = bPrefab;
			path = strName;
		}
	};

	public class STSubScene
	{
		public GameObject goParent;
		public GameObject goSub;
	};

	/// <summary>
	/// Returning true means the action is finished and BackScene clears it; returning false keeps
	/// it for the next back press.
	/// </summary>
	public delegate bool BackAction();
	
	public List<STScene> _listScene;
	private List<STSubScene> _listSubScene;
	private List<T3Popup> _listPopup;
	/// <summary>
	/// 내가 이벤트 참여중인 이벤트 리스트에 선언한다.
	/// </summary>
	public List<exSprite> _listEventDisplay;

	/// <summary>
	/// Indexed by AMischar.E_NOTICE_BADGE_TYPE values, with five slots.
	/// </summary>
	public bool[] NoticeBadge		= new bool[5];

	private GameObject _goMainMenuHelper;
	private BackAction _backAction;

	public static SMainMenu _this = null;

	/// <summary>
	/// Clears the static reference without destroying the object.
	/// </summary>
	public static void DeDestroy()
	{
		_this = null;
	}

	public override void OnDestroy() 
	{
		base.OnDestroy ();

		if (null != _goMainMenuHelper)
		{
			GameObject.Destroy(_goMainMenuHelper);
			_goMainMenuHelper = null;
		}

		_this = null;
	}

	/// <summary>
	/// The lists are created here, so Init, ChangeScene and the sub-scene methods need Awake to
	/// have run first.
	/// </summary>
	public override void Awake()
	{
		base.Awake();
		
		_this = this;

		_listScene = new List<STScene>();
		_listSubScene = new List<STSubScene>();
		_listPopup = new List<T3Popup>();
	}

	// Use this for initialization
	public override void Start () 
	{
		base.Start();

		// Registers the "Fore Camera" with the button manager on SRoot; both objects must exist at
		// Start.
		SRoot._this.GetComponent<T3ButtonManager>().AddCamera(GameObject.Find("Fore Camera").GetComponent<Camera>());
		_scrStatusBar.SetVisibleHelp(false);
	}
	
	/// <summary>
	/// Resets the scene stack to a single non-prefab SGlobalHome entry.
	/// </summary>
	public void Init()
	{
		_listScene.Clear();

		STScene stHomeScene = new STScene("SGlobalHome", false);
		_listScene.Add(stHomeScene);
	}

	public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
		// Touches are ignored while T3Loading runs.
		if (T3Loading.IsRun())
		{
			return;
		}
		
		switch (button.iTag)
		{
		case 8000:
			BackScene();
			break;
		case 8001:
			ChangeSceneHome();
			break;
		case 8601:
			ChangeScene("SCard");
			break;
		case 8602:
			ChangeScene("SSquad");
			break;
		case 8603:
			ChangeScene("SSchedule");
			// The sort type and season day are set on SSchedule after ChangeScene has been called.
			SSchedule.SetSortType(0);
			SSchedule.SetDayOfSeason(SharedData.stTeamInfo.iDayOfSeason);
			break;
		case 8604:
			ChangeScene("SGlobalLeague");
			break;
		case 8606:
			ChangeScene("SClubInfo");
			break;
		case 8607:
			ChangeScene("SSetting");
			break;
		case 8700:
			Help.InstantiatePrefab(SRoot._this.gameObject);
			break;
	   }
	}
	
    public void ClearLastScene()
    {
        if (0 < _listScene.Count)
        {
            _listScene.RemoveAt(_listScene.Count - 1);
        }
	}
	
    public void ClearLastSubScene()
    {
        if (0 < _listSubScene.Count)
        {
            _listSubScene.RemoveAt(_listSubScene.Count - 1);
        }
	}

    /// <summary>
    /// Empties both stacks without reactivating parents or destroying sub objects, unlike
    /// ClearAllSubScene.
    /// </summary>
    public void ClerAllScene()
    {
		_listSubScene.Clear();
        _listScene.Clear();
	}

	public void AddPopup(T3Popup popup)
	{
		_listPopup.Add(popup);
	}

	public void ClearPopup()
	{
		_listPopup.Clear();
	}

	/// <summary>
	/// Drops the back action, sub scenes and scene stack. ChangeScene then leaves SGlobalHome as
	/// the only entry; the bottom menu slides up and the status bar moves down.
	/// </summary>
	public void ChangeSceneHome()
	{
		_backAction = null;

		ClearAllSubScene();

		_listScene.Clear();
		ChangeScene("SGlobalHome");
		
		BottomMenuUp();

		_scrStatusBar.Down();
	}

	/// <summary>
	/// Shows progress and drops sub scenes and the back action. Nothing is pushed or loaded if
	/// "SRoot/&lt;name&gt;" already exists. With bBackScene true nothing is pushed and bCahnged
	/// stays false, so no load happens. Trace: with [SGlobalHome, SCard], asking for "SSquad"
	/// appends it and loads it; asking again matches the top entry, so nothing is appended but the
	/// load repeats.
	/// </summary>
	public void ChangeScene(string strSceneName, bool bBackScene = false, bool bPrefab = false, object[] objParam = null)
    {
        AMisc.Progress(true, true);

        // S상태창에 있는 서브 씬 모두 삭제
		ClearAllSubScene();

		_backAction = null;

		if (null == GameObject.Find("SRoot/" + strSceneName))
		{
			STScene stScene = new STScene(strSceneName, bPrefab);
			bool bCahnged = false;
			if (false == bBackScene)
			{
				// Opening home empties the stack first, so home is the bottom entry.
				if (0 == stScene.name.CompareTo("SGlobalHome"))
				{
					_listScene.Clear();
				}

				if (1 <= _listScene.Count)
				{
					int iIndex = _listScene.Count - 1;
					if (0 != _listScene[iIndex].name.CompareTo(stScene.name))
					{
						_listScene.Add(stScene);
						bCahnged = true;
					}
					else
					{
						bCahnged = true;
					}
				}
				else
				{
					_listScene.Add(stScene);
					bCahnged = true;
				}
			}

			if (bCahnged)
			{
	            if (bPrefab)
	            {
	                // For prefabs, the short name goes to LoadLevelRemoveCurrentScene and the
	                // prefab is loaded from the full path. objParam is handed over before the
	                // scene starts.
	                AMisc.LoadLevelRemoveCurrentScene(stScene.name);
					GameScene gameScene = ((GameObject)Instantiate(Resources.Load(strSceneName))).GetComponent<GameScene>();
					gameScene.SetPreStartParams(objParam);
				}
				else
				{
	                AMisc.LoadLevelChange(stScene.name);
	            }
			}
			
			// Any scene other than home hides the bottom menu.
			if (0 != stScene.name.CompareTo("SGlobalHome"))
			{
				BottomMenuDown();
			}
		}

		BaseScene.ToastHide();

		// Makes sure the stack is never left empty; the home entry takes this call's bPrefab flag.
		if (0 >= _listScene.Count)
		{
			_listScene.Add(new STScene("SGlobalHome", bPrefab));
		}
	}
	
	/// <summary>
	/// Returns true when the press was handled. With bCheckLoading false, a running loader does not
	/// stop the back action.
	/// </summary>
	public bool BackScene(bool bCheckLoading = true, bool bHardBackButton = false)
	{
		if (T3Loading.IsRun() || PlayLoading.IsRun())
		{
			if (bCheckLoading)
			{
				return true;
			}
		}

		if (Chatting._this.IsOpenChatBox())
		{
			Chatting._this.pChatBox.SetActive(false);
			return true;
		}

		// 팝업이 있으면 해지.
		if (0 != _listPopup.Count)
		{
			// Only the newest popup is closed per press: Back is called on it, then it is removed.
			int iPopupIndex = _listPopup.Count - 1;
			T3Popup popup = _listPopup[iPopupIndex];
			popup.Back();
			_listPopup.RemoveAt(iPopupIndex);
			return true;
		}

		// back 액션 함수 콜
		if (null != _backAction)
		{
			if(_backAction())
			{
				_backAction = null;
			}

			return true;
		}

		// sub scene 먼저 삭제
		if (0 != _listSubScene.Count)
		{
			// The newest sub scene is told OnPreDestroy with its parent. The parent is reactivated
			// if hidden and gets BackStart, then the entry is popped.
			int iSubIndex = _listSubScene.Count - 1;
			STSubScene stSubSceneDelete = _listSubScene[iSubIndex];

			if (null != stSubSceneDelete.goSub)
			{
				stSubSceneDelete.goSub.GetComponent<BaseScene>().OnPreDestroy(stSubSceneDelete.goParent);
			}

			if (false == stSubSceneDelete.goParent.activeInHierarchy)
			{
				stSubSceneDelete.goParent.SetActive(true);
			}

			stSubSceneDelete.goParent.GetComponent<BaseScene>().BackStart();

			_listSubScene.RemoveAt(iSubIndex);
			return true;
		}

		
		// loading 중이면 뒤로가기 무시처리
		if (false == AMisc._syncScene.isDone)
		{
			return false;
		}

		// Needs at least two entries, so with only home left this returns false. Trace: [Home,
		// SCard, SSquad] pops SSquad and loads SCard; [Home, SCard] pops SCard, resets to home,
		// loads SGlobalHome and raises the menu.
		int iIndex = _listScene.Count-1;
		if (0 < iIndex)
		{
			STScene stScene = _listScene[iIndex];
			if (stScene.bPrefab)
			{
				GameObject.DestroyImmediate(GameObject.Find(stScene.name));
			}
			_listScene.Remove(stScene);

			if (1 < _listScene.Count)
			{
				iIndex = _listScene.Count-1;
				stScene = _listScene[iIndex];
				
				if (stScene.bPrefab)
				{
					AMisc.LoadLevelRemoveCurrentScene(stScene.name);
					Instantiate(Resources.Load(stScene.path));
				}
				else
				{
					AMisc.LoadLevelChange(stScene.name);
				}
			}
			else
			{
				_listScene.Clear();
				_listScene.Add (new STScene("SGlobalHome", false));

				AMisc.LoadLevelChange("SGlobalHome");
				
				BottomMenuUp();

				_scrStatusBar.Down();
			}
			
			return true;
		}
		
		return false;
	}

	public BackAction GetBackAction()
	{
		return _backAction;
	}

	/// <summary>
	/// Setting an action discards all tracked popups without calling Back on them.
	/// </summary>
	public void SetBackAction(BackAction backAction)
	{
		_backAction = backAction;
		_listPopup.Clear();
	}

	/// <summary>
	/// The count is captured once and index 0 is taken on each pass, so entries are handled oldest
	/// first. Each parent is reactivated and each sub object is destroyed immediately.
	/// </summary>
	public void ClearAllSubScene()
	{
		for (int i=0, cnt=_listSubScene.Count; i<cnt; ++i)
		{
			STSubScene stSub = _listSubScene[0];

			if (null != stSub.goParent)
			{
				if (false == stSub.goParent.activeInHierarchy)
				{
					stSub.goParent.SetActive(true);
				}
			}

			if (null != stSub.goSub)
			{
				GameObject.DestroyImmediate(stSub.goSub);
			}

			_listSubScene.RemoveAt(0);
		}
	}

	/// <summary>
	/// Records an existing object as a sub scene without instantiating or parenting it; objParam is
	/// not read.
	/// </summary>
	public void SetSubScene(GameObject goParent, GameObject goPrefab, object[] objParam = null)
	{
		STSubScene stSubScene = new STSubScene();
		stSubScene.goParent = goParent;
		stSubScene.goSub = goPrefab;
		
		_listSubScene.Add(stSubScene);
	}

	public BaseScene AddSubScene(GameObject goParent, string strPfPath, params object[] objParam)
	{
		return AddSubScene(goParent, (GameObject)Resources.Load(strPfPath), objParam);
	}

	/// <summary>
	/// The prefab's root needs a BaseScene. Parameters are set before parenting so they are in
	/// place when the instance starts.
	/// </summary>
	public BaseScene AddSubScene( GameObject goParent, GameObject goPrefab, object[] objParam = null )
	{
		GameObject go = (GameObject)GameObject.Instantiate(goPrefab);
		BaseScene baseScene = go.GetComponent<BaseScene>();
		if (null != objParam)
		{
			baseScene.SetPreStartParams(objParam);
		}
		SetParent(baseScene.gameObject, goParent);

		STSubScene stSubScene = new STSubScene();
		stSubScene.goParent = goParent;
		stSubScene.goSub = baseScene.gameObject;

		_listSubScene.Add(stSubScene);

		return baseScene;
	}

	public void AddSubSceneForList(GameObject goParent, GameObject go)
	{
		STSubScene stSubScene = new STSubScene();
		stSubScene.goParent = goParent;
		stSubScene.goSub = go;
		
		_listSubScene.Add(stSubScene);
	}

	#region MainMenu
	/// <summary>
	/// Hides the option line, shows the schedule reward marker, and tweens the bottom menu to local
	/// x -600 over 0.4 s after fDelay.
	/// </summary>
	public void BottomMenuUp(float fDelay = 0.2f)
	{
		SetLineOption(false);

		GameObject goReward = GameObject.Find("btnSchedule/Reward");
		if (goReward)
		{
			AMisc.SetVisible(goReward.name, true);
		}

		iTween.MoveTo(_goButtonBack, iTween.Hash("x", -600f, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", fDelay, "time", 0.4f));
	}
	
	public void BottomMenuDown()
	{
		// Stops a running slide so it cannot override the snap to x -477 below.
		if (iTween.IsPlaying(_goButtonBack))
		{
			iTween.Stop(_goButtonBack);
		}

		SetLineOption(false);

		GameObject goReward = GameObject.Find("btnSchedule/Reward");
		if (goReward)
		{
			AMisc.SetVisible(goReward.name, false);
		}

		_goButtonBack.transform.localPosition = new Vector3(-477, _goButtonBack.transform.localPosition.y, _goButtonBack.transform.localPosition.z);
	}

	/// <summary>
	/// A non-null schedule shows the reward image and restarts the pulse timer; null shows the
	/// transparent texture and stops the pulse.
	/// </summary>
	public void SetScheduleBadge(STSchedule stSchedule)
	{
		if (stSchedule != null)
		{
			AMisc.SetImage(_sprScheduleReward, "Images/Schedule/schedule_reward");

			_bScheduleBadge = true;
			_fTimeTick = 0;
		}
		else
		{
			AMisc.SetImage(_sprScheduleReward, AMiscGame._texTrans);
			_bScheduleBadge = false;
			_fTimeTick = 0;
		}
	}

	private bool	_bScheduleBadge;
	private float	_fTimeTick;
	/// <summary>
	/// Animation phase 0 to 3, advanced by Update every 0.5 s.
	/// </summary>
	private int		_iBadgeType;

	// Update is called once per frame
	public override void Update()
	{
		// The phase steps 0→1→2→3→0 every 0.5 s. Scale is written only in phases 0 and 1, so the
		// badge pulses for 1 s and then holds its last scale for 1 s. The scale is 1 minus the
		// distance between the tick and TWEEN_DELAY.
		if (_bScheduleBadge)
		{
			_fTimeTick += Time.deltaTime;

			if (0.5f <= _fTimeTick)
			{
				_fTimeTick -= 0.5f;
				_iBadgeType++;
				if (3 < _iBadgeType)
					_iBadgeType = 0;
			}
			switch (_iBadgeType)
			{
			case 0:
			case 1:
				float fDiff = 1.0f - Mathf.Abs(_fTimeTick - TWEEN_DELAY);
				_sprScheduleReward.gameObject.transform.localScale = new Vector3(fDiff, fDiff, 1);
				break;
			}
		}
	}
	
	public GameObject		_goOption;
	public List<T3BaseButton> _listOptionButton;

	private bool	_bLineOption;
	/// <summary>
	/// Acts only when the state changes. Enabling activates _goOption and leaves every button at
	/// local y -2; disabling moves them to y -60 and then deactivates _goOption.
	/// </summary>
	public void SetLineOption(bool bEnable)
	{
		if(_bLineOption != bEnable)
		{
			_bLineOption = bEnable;

			if(_bLineOption)
			{
				_goOption.SetActive(true);

				float waitTime = 0.5f;

				int idx = 0;
				while (idx < _listOptionButton.Count)
				{
					_listOptionButton[idx].gameObject.transform.localPosition = new Vector3(_listOptionButton[idx].gameObject.transform.localPosition.x, -60f, _listOptionButton[idx].gameObject.transform.localPosition.z);
					_listOptionButton[idx].gameObject.transform.localPosition = new Vector3(_listOptionButton[idx].gameObject.transform.localPosition.x, -2f, _listOptionButton[idx].gameObject.transform.localPosition.z);
					
					idx++;
					waitTime += 0.1f;
				}
			}
			else
			{
				for (int idx = 0; idx < _listOptionButton.Count; idx++)
				{
					_listOptionButton[idx].gameObject.transform.localPosition = new Vector3(_listOptionButton[idx].gameObject.transform.localPosition.x, -60f, _listOptionButton[idx].gameObject.transform.localPosition.z);
				}
				
				_goOption.SetActive(false);
			}
		}
	}
	#endregion

	// 메일 뱃지
	public static int letterMessageCount = 0;
	/// <summary>
	/// Recomputes all badge flags. The mail flag is true exactly when letterMessageCount is above
	/// zero.
	/// </summary>
	public void SetNoticeBadge()
	{
		if(SMainMenu.letterMessageCount > 0)
		{
			NoticeBadge[(int)AMischar.E_NOTICE_BADGE_TYPE.LETTER] = true;
		}
		else
		{
			NoticeBadge[(int)AMischar.E_NOTICE_BADGE_TYPE.LETTER] = false;
		}

		#region check achievement

		// True when any achievement is earned but not yet rewarded. If either list is null the
		// flag keeps its previous value, and an empty sheet list also leaves it unchanged.
		if(HomeSheet.Instance.listAchievementSheet != null && SharedData.abitAchievement != null)
		{
			for (int i = 0; i < HomeSheet.Instance.listAchievementSheet.Count; i++)
			{
				if(SharedData.abitAchievement[HomeSheet.Instance.listAchievementSheet[i].iIndex] == true
					&& SharedData.abitAchievementReward[HomeSheet.Instance.listAchievementSheet[i].iIndex] == false)
				{
					NoticeBadge[(int)AMischar.E_NOTICE_BADGE_TYPE.ACHIEVEMENT] = true;
					break;
				}
				else
				{
					NoticeBadge[(int)AMischar.E_NOTICE_BADGE_TYPE.ACHIEVEMENT] = false;
				}
			}
		}
		#endregion

		#region check mission
		NoticeBadge[(int)AMischar.E_NOTICE_BADGE_TYPE.MISSION] = false;

		if(HomeSheet.Instance.listMissionSheet != null)
		{
			List<int> listMissionAlreadyReward = new List<int>();

			// Only missions matching the team's game type and level, and set for today's season
			// day, are considered.
			List<STMissionSheet>	listMissionSheet = HomeSheet.Instance.listMissionSheet.Where(row => { return (SharedData.stTeamInfo.eGameType == row.eGameType && row.iGameLevel == SharedData.stTeamInfo.iGameLevel ); }).ToList();
			for (int i=0; i<listMissionSheet.Count; ++i)
			{
				// 오늘 날짜의 미션에 대해서만 계산한다.
				if (listMissionSheet[i].iMissionDay != SharedData.stTeamInfo.iDayOfSeason)
				{
					continue;
				}

				// 해당 레벨의 미션 중 이미 보상이 있다면 계산하지 않는다.
				int iCheckAlreadyReward = listMissionAlreadyReward.Find(element => { return element == listMissionSheet[i].iMissionLevel; });
				int iMissionIndex		= listMissionSheet[i].iIndex;
				if (0 == iCheckAlreadyReward)
				{
					if (false == SharedData.abitMissionReward[iMissionIndex])
					{
						listMissionAlreadyReward.Add(listMissionSheet[i].iMissionLevel);
					}
				}

				else
				{
					continue;
				}

				// 기존 예약 미션 처리
				// 예약된 미션이고, 미션 달성했고, 보상이 없는 경우
				if (false == SharedData.abitMissionReserve[iMissionIndex] ||
				    (true == SharedData.abitMissionReserve[iMissionIndex] &&
				     true == SharedData.abitMission[iMissionIndex] &&
				     false == SharedData.abitMissionReward[iMissionIndex]))
				{
					NoticeBadge[(int)AMischar.E_NOTICE_BADGE_TYPE.MISSION] = true;
					break;
				}
			}

			// 홈 투어 배지
			bool bCheck = false;
			// Home tour missions use ALLGAME with level 9999 and day BAT_GROUND. They are checked
			// only if no regular mission set the badge, and bCheck limits the check to the first
			// unrewarded one.
			List<STMissionSheet>	listMissionHomeTourSheet = HomeSheet.Instance.listMissionSheet.Where(row => { return (row.eGameType == E_GAMESTYPE.ALLGAME && row.iGameLevel == 9999 ); }).ToList();
			if (false == NoticeBadge[(int)AMischar.E_NOTICE_BADGE_TYPE.MISSION])
			{
				for (int i=0; i<listMissionHomeTourSheet.Count; ++i)
				{
					// 홈 투어 미션 중 오늘 날짜의 미션에 대해서만 계산한다.
					if (listMissionHomeTourSheet[i].iMissionDay != (int)E_DAY_OF_SEASON.BAT_GROUND)
					{
						continue;
					}
					int iMissionIndex		= listMissionHomeTourSheet[i].iIndex;
					if (SharedData.abitMissionReward[iMissionIndex] || bCheck)
					{
						continue;
					}
					
					bCheck = true;

					// 기존 예약 미션 처리
					// 예약된 미션이고, 미션 달성했고, 보상이 없는 경우
					if (false == SharedData.abitMissionReserve[iMissionIndex] ||
					    (true == SharedData.abitMissionReserve[iMissionIndex] &&
					     true == SharedData.abitMission[iMissionIndex] &&
					     false == SharedData.abitMissionReward[iMissionIndex]))
					{
						NoticeBadge[(int)AMischar.E_NOTICE_BADGE_TYPE.MISSION] = true;
						break;
					}
				}
			}
		}
		#endregion

		#region check schedule
		
		// The schedule flag is true if any schedule has nonzero game and schedule IDs and its
		// reward icon set to SHOW.
		STSchedule stScheduleReward = SharedData.listSchedule.Find(element => { return element.iGameID != 0 && element.iScheduleID != 0 && E_REWARD_ICON.SHOW == element.eReward; });
		NoticeBadge[(int)AMischar.E_NOTICE_BADGE_TYPE.SCHEDULE] = false;
		if (null != stScheduleReward)
		{
			NoticeBadge[(int)AMischar.E_NOTICE_BADGE_TYPE.SCHEDULE] = true;
		}

		#endregion
	}
}
