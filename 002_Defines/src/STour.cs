/*
 * Drives a world tour map of 15 stops. Start binds each stop to its scene button and line, then
 * asks the server for tour info, and ResponseWtInfo copies the reply into the stops, derives each
 * stop's state and repaints through DrawMap. Tapping a stop opens TourPopup for it. The start tag
 * flies the airplane to that stop, may show an interstitial ad, and requests a match. The match
 * reply adds a schedule entry and asks for inventory, and MoveSchedule opens the schedule scene
 * once it has been called both after the flight or ad and after the inventory reply.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public class STour : GameScene
{
	/// <summary>
	/// Request codes passed to Request; values start at 1 and each selects one server call in its
	/// switch.
	/// </summary>
	private enum E_REQUEST_TYPE
	{
		E_REQUEST_WT_INFO = 1,
		E_REQUEST_WT_MATCHING,
		E_REQUEST_WT_INVEN,
	}
	
	/// <summary>
	/// Per-stop state. ResponseWtInfo turns NONE stops into OPEN, CLOSE or COMPLETE and may raise
	/// them to READY or PLAY; DrawMap and TourPopup pick images, button enablement and labels from
	/// it.
	/// </summary>
	public enum E_TOUR_TYPE
	{
		E_TOUR_NONE = 0,
		E_TOUR_OPEN,
		E_TOUR_CLOSE,
		E_TOUR_READY,
		E_TOUR_PLAY,
		E_TOUR_COMPLETE,
		E_TOUR_COMPLETE_OPEN,
		E_TOUR_COMPLETE_PLAY
	}
	
	/// <summary>
	/// One map stop: its 1-based step, its scene objects, the server tour data and its current
	/// state. The button's _obj points back at this instance so OnTouchUp can recover it.
	/// </summary>
	new public class STTour
	{
		public int _iStep;
		public string _strGameObjectName;
		public GameObject _go;
		public T3BaseButton _btn;
		public Vector3 _vec;
		public Defines.STWorldTour _stWorldTour;
		public GameObject _goLine;
		public E_TOUR_TYPE _eTourType;
		
		public STTour()
		{
			
		}
		
		/// <summary>
		/// Finds the stop's objects by path, e.g. step 3 uses btnTour3 and Line03; only steps 1 to
		/// 14 get a line, so step 15 keeps _goLine null. The button object must exist in the scene,
		/// since _go is used right away.
		/// </summary>
		public STTour(int iStep)
		{
			_iStep = iStep;
			_strGameObjectName = string.Format("STour/Tour/btn/btnTour{0}", _iStep);
			_go = GameObject.Find(_strGameObjectName);
			_btn = _go.GetComponent<T3BaseButton>();
			_vec = _go.transform.localPosition;
			
			if (15 > _iStep)
				_goLine = GameObject.Find(string.Format("STour/Tour/Line/Line{0:00}", _iStep));
		}
	}
	
	/// <summary>
	/// Singleton set in Awake and cleared by DeDestroy; InstantiatePrefab refuses a second scene
	/// while it is set, and TourPopup uses it to clear _stTour.
	/// </summary>
	public static STour _this;
	static GameObject _goPrefab;
	public HomeTopTicket _scrHomeTopTicket;
	public T3DynamicFont _dfontTeamName;
	public SelectLineUp _scrLineUp;
	public GameObject _goAirplane;

	/// <summary>
	/// Stop whose popup is open; OnTouchUp compares against it to avoid reopening the same stop,
	/// and it is cleared when the popup finishes closing and after a match reply.
	/// </summary>
	public STTour _stTour;
	List<STTour> _listTour;
	List<Defines.STWorldTour> _listWorldTour;
	/// <summary>
	/// Local position the next flight starts from: stop 4 in Start, stop 1 after each DrawMap, and
	/// the landing point after each flight.
	/// </summary>
	Vector3 _vecAirplane;
	/// <summary>
	/// True while the airplane flies; OnTouchUp ignores all taps meanwhile.
	/// </summary>
	bool _bTouchLock;
	/// <summary>
	/// The loading indicator is hidden only once both the map is drawn and the entry tween is done,
	/// whichever finishes last.
	/// </summary>
	bool _bMapDrawEnd;
	bool _bTweenInEnd;
	/// <summary>
	/// Zero-based tour levels that may show an interstitial before matching, i.e. the stops
	/// labelled 3, 6, 9, 12 and 15.
	/// </summary>
	int[] arADTourList = new int[] {2, 5, 8, 11, 14 };
	/// <summary>
	/// Set by the ad load callback and cleared on load failure.
	/// </summary>
	bool bAdRequestSuccess;
	/// <summary>
	/// Level whose match request waits for the ad to close, or -1 when the request was already
	/// sent.
	/// </summary>
	int iTourLevel = -1;
	
	public static void DeDestroy()
	{
		STour._this = null;
		STour._goPrefab = null;
	}
	
	/// <summary>
	/// Returns null if a tour scene already exists; the prefab asset is loaded once and kept in the
	/// static field until DeDestroy.
	/// </summary>
	public static STour InstantiatePrefab(GameObject goParent, params object[] aParam)
	{
		Debug2.Log(">>>> STour.InstantiatePrefab >> ");
		
		if (null != STour._this)
			return null;
		
		if (STour._goPrefab == null)
			STour._goPrefab = (GameObject)Resources.Load("prefab/Tour/STour");
		
		STour scrChild = (STour)SMainMenu._this.AddSubScene(goParent, STour._goPrefab, null);
		scrChild.SetPreStartParams(aParam);
		
		return scrChild;
	}
	
	protected override void PreStart(params object[] aoParam)
	{
		base.PreStart(aoParam);
		
		TweenIn(this.gameObject.transform.parent.gameObject);
	}
	
    public override void OnTweenInComplete(bool bChild)
    {
        if (SMainMenu._this != null)
            SMainMenu._this._scrStatusBar.Down();

		_bTweenInEnd = true;
		
		if (_bTweenInEnd && _bMapDrawEnd)
			AMisc.Progress(false);
        
        SMainMenu._this._scrStatusBar.Up();
        SMainMenu._this._scrStatusBar.SetVisibleHelp(true);

        // Registers the three ad callbacks and asks for an interstitial each time the scene
        // finishes tweening in.
        Admob._Instance.RequestInterstitial(HandleInterstitialLoaded, HandleInterstitialFailedToLoad, HandleInterstitialClosed);

        base.OnTweenInComplete(bChild);
    }
	
	public override void TweenOut(GameObject goParent, bool bDestroy = true) 
	{ 
		base.TweenOut(goParent, bDestroy);
		
		SMainMenu._this._scrStatusBar.SetVisibleHelp(false);
	}
	
	public override void OnTweenOutComplete(bool bDestroy)
	{ 
        base.OnTweenOutComplete(bDestroy);

        SMainMenu._this._scrStatusBar.Up();
	}
	
	public override void Awake()
	{
		base.Awake();
		_this = this;
	}
	
	public override void Start()
	{
		base.Start();
		SRoot._this.SetBG("bg_green");
		
		_listTour = new List<STTour>();
		
		for (int i = 1; i <= 15; i++)
			_listTour.Add(new STTour(i));
		
		// Start point used only until DrawMap resets it to the first stop.
		_vecAirplane = _listTour[3]._go.transform.localPosition;
	
		// Restores the saved line-up choice before tour info is requested.
		_scrLineUp.SetCheck(SharedData.stTeamInfo.byWTLineUp);
		
		Request((int)E_REQUEST_TYPE.E_REQUEST_WT_INFO);
	}
	
	/// <summary>
	/// Coming back refetches tour info; states already set are kept, because ResponseWtInfo only
	/// derives state for stops still at NONE.
	/// </summary>
	public override void BackStart()
	{
		Request((int)E_REQUEST_TYPE.E_REQUEST_WT_INFO);
	}
	
	public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
		// Two locks: the base scene's touch lock and the flight lock.
		if (_bLockTouch == true)
			return;
		
		if (_bTouchLock == true)
			return;
		
		switch (button.iTag)
		{
		case 9700:
			// _obj holds the STTour linked to this button in ResponseWtInfo.
			STTour stTour = (STTour)button._obj;
				if (stTour != null)
				{
					// Tapping the stop whose popup is already open does nothing.
					if (_stTour == null || _stTour._iStep != stTour._iStep)
					{
						_stTour = stTour;
						TourPopup.InstantiatePrefab(this.gameObject, _stTour);
					}
				}
			break;
		case 9701:
			SMainMenu._this.BackScene(true, false);
			break;
		case 9702:
                // Start from the popup. The stop is copied first because the popup's close path
                // clears _stTour. If an ad has loaded and is due for this level, the match request
                // waits in iTourLevel for HandleInterstitialClosed; otherwise it is sent now. The
                // airplane flies in both cases.
                if (_stTour != null)
                {
                    STTour stTour2 = _stTour;
                    SMainMenu._this.BackScene(true, false);

                    if (bAdRequestSuccess && IsShowAD(stTour2._stWorldTour._iWorldTourLevel))
                    {
                        iTourLevel = stTour2._stWorldTour._iWorldTourLevel;
                    }
                    else
                    {
                        iTourLevel = -1;
                        Request((int)E_REQUEST_TYPE.E_REQUEST_WT_MATCHING, stTour2._stWorldTour._iWorldTourLevel);
                    }
                    AirplaneTweenStart(stTour2);
                }         
			break;
		// Copies the player's own team into the SharedData fields, then opens the squad scene as a
		// sub-scene with the loading indicator on.
		case 1101:
			SMainMenu._this.BackScene(true, false);
			
			SharedData.strTeamName = SharedData.stTeamInfo.strTeamName;
			SharedData.strEmblem 	= string.Format("emb{0}", SharedData.stTeamInfo.iEmblem);
			SharedData.iUserNumber = SharedData.stTeamInfo.iUserNumber;
			SharedData.iTeamID = SharedData.stTeamInfo.iTeamID;
			
			BaseScene objScene = SMainMenu._this.AddSubScene(this.gameObject, "prefab/Squad/SSquad", null);					
			objScene.TweenIn(this.gameObject);
			SMainMenu._this._scrStatusBar.Down();

			AMisc.Progress(true);
			break;
		case 1102:
		case 1103:
		case 1104:
			// Maps tags 1102 to 1104 onto line-up 0 to 2, e.g. 1103 gives 1; the value is sent
			// with the next match request.
			_scrLineUp.SetCheck(button);
			SharedData.stTeamInfo.byWTLineUp = (byte)(button.iTag - 1102);
			break;
			
		case 2104:
			SMainMenu._this.ChangeScene("SShop", false);
			SShop.SetType(SShop.E_TYPE.TICKET);
			break;
		}
	}
	
	/// <summary>
	/// Puts the airplane at its last position, turns it toward the stop and tweens it there over 3
	/// seconds with touch locked until AirplaneTweenEnd.
	/// </summary>
	void AirplaneTweenStart(STTour _Tour)
	{
		_goAirplane.transform.localPosition = new Vector3(_vecAirplane.x, _vecAirplane.y, -30f);
		
		float fX = _goAirplane.transform.localPosition.x - _Tour._go.transform.localPosition.x;
		fX = fX * fX;
		
		float fY = _goAirplane.transform.localPosition.y - _Tour._go.transform.localPosition.y;
		fY = fY * fY;

		float timer = 3.0f;


		if (0.1f < timer)
		{
			// With y negated, Atan2(dx, startY - targetY) plus 180 degrees gives the z rotation: a
			// stop straight above gives 180 + 180 = 360, no turn, and one straight to the right
			// gives 90 + 180 = 270.
			fX = _Tour._go.transform.localPosition.x - _goAirplane.transform.localPosition.x;
			fY = (-_Tour._go.transform.localPosition.y) - (-_goAirplane.transform.localPosition.y);
			
		    double d = System.Math.Atan2(fX,fY);
		    float degree = (float)(d * (180 / System.Math.PI));

			// Rotation is reset first because Rotate is relative, so turns do not build up across
			// flights.
			_goAirplane.transform.localRotation = Quaternion.Euler(0,0,0);
			_goAirplane.transform.Rotate(0, 0, degree + 180);			
			
			iTween.MoveTo(_goAirplane, iTween.Hash("x", _Tour._go.transform.localPosition.x,
													"y", _Tour._go.transform.localPosition.y,
													"islocal", true,
													"easeType", iTween.EaseType.easeOutCubic,
													"time", timer,
													"oncompletetarget", this.gameObject,
													"oncomplete", "AirplaneTweenEnd"));
			_bTouchLock = true;
			ASound.PlayAirplane(null);
		}
		else
		{
			AirplaneTweenEnd();
		}
	}
	
	/// <summary>
	/// Hides a Help object if present, records where the plane landed, parks it off screen and
	/// unlocks touch.
	/// </summary>
	void AirplaneTweenEnd()
	{	
		GameObject goHelp = GameObject.Find("Help");
		if (null != goHelp)
		{
			Help scr = goHelp.GetComponent<Help>();
			scr.Invisible(null);
		}
		
		_vecAirplane = _goAirplane.transform.localPosition;
		_goAirplane.transform.localPosition = new Vector3(1000, 1000, -30f);
		_bTouchLock = false;

        // Without a loaded ad pending for this level the flight counts as one of the two steps
        // MoveSchedule waits for. With an ad, that step comes when the ad closes.
        if (bAdRequestSuccess && iTourLevel != -1)
        {
            Admob._Instance.ShowInterstitial();           
        }
        else
        {
            MoveSchedule();
        }
	}

	/// <summary>
	/// Repaints every stop: its state picks the button image, the label shows level + 1, and its
	/// line drops to 20% alpha when the stop's iWtInfo is 0. COMPLETE_OPEN and COMPLETE_PLAY leave
	/// the image unchanged.
	/// </summary>
	void DrawMap()
	{
		AMisc.SetTextDynamic(_dfontTeamName, string.Format(StringData.GetStringFromGameText(T3Lua.GetString("STOUR", 1)), SharedData.stTeamInfo.strTeamName)); 

		for (int i = 0; i < _listTour.Count; i++)
		{
			switch (_listTour[i]._eTourType)
			{
			case E_TOUR_TYPE.E_TOUR_NONE:
			case E_TOUR_TYPE.E_TOUR_CLOSE:
				_listTour[i]._btn.SetImage("Images/Tour/tour_level_m", "Images/Tour/tour_level_m", "");
				break;
			case E_TOUR_TYPE.E_TOUR_OPEN:
			case E_TOUR_TYPE.E_TOUR_READY:
			case E_TOUR_TYPE.E_TOUR_PLAY:
				_listTour[i]._btn.SetImage("Images/Tour/tour_level_n", "Images/Tour/tour_level_n", "");
				break;
			case E_TOUR_TYPE.E_TOUR_COMPLETE:
				_listTour[i]._btn.SetImage("Images/Tour/tour_level_p", "Images/Tour/tour_level_p", "");
				break;
			}
			
			AMisc.SetTextDynamic(_listTour[i]._strGameObjectName + "/dfontLevel", (_listTour[i]._stWorldTour._iWorldTourLevel + 1).ToString());

			if (null != _listTour[i]._goLine)
			{
				float fAlpha = 1.0f;
				
				if (_listTour[i]._stWorldTour.iWtInfo == 0)
					fAlpha = 0.2f;
				
				exSprite scr = _listTour[i]._goLine.GetComponent<exSprite>();
				scr.color = new Color(scr.color.r, scr.color.g, scr.color.b, fAlpha);
				scr.Commit();
			}
		}

		// Every redraw moves the next flight's start back to the first stop.
		_vecAirplane = _listTour[0]._go.transform.localPosition;
	} 

    /// <summary>
    /// Level 0 clears the shown flags of every ad level and returns false, so starting the first
    /// stop again rearms them. Other levels show an ad only if listed in arADTourList and their
    /// stored flag is not 1; e.g. level 5 with no saved key reads 0 and returns true. Flags are
    /// kept per team name and level.
    /// </summary>
    bool IsShowAD(int level)
    {
        if (level == 0)
        {
            for (int i = 0; i < arADTourList.Length; i++)
            {
                string key = Admob._Instance.GetADKey(SharedData.stTeamInfo.strTeamName, arADTourList[i]);
                PlayerPrefs.DeleteKey(key);
            }
            return false;
        }

        bool bShowAD = false;

        if (arADTourList.Contains(level))
        {
            string strKey = Admob._Instance.GetADKey(SharedData.stTeamInfo.strTeamName, level);
            int iADState = PlayerPrefs.GetInt(strKey, 0);

            if (iADState != 1)
            {
                bShowAD = true;
            }
        }      
        
        return bShowAD;
    }

    public void HandleInterstitialLoaded(object sender, EventArgs args)
    {
        print("HandleInterstitialLoaded event received.");
        bAdRequestSuccess = true;
    }

    void HandleInterstitialFailedToLoad(object sender, GoogleMobileAds.Api.AdFailedToLoadEventArgs args)
    {
        print("HandleInterstitialFailedToLoad event received with message: " + args.Message);

        bAdRequestSuccess = false;
    }

    /// <summary>
    /// Marks this level's ad as shown, sends the match request held back in OnTouchUp, and counts
    /// the flight step for MoveSchedule.
    /// </summary>
    void HandleInterstitialClosed(object sender, EventArgs args)
    {
        string strKey = Admob._Instance.GetADKey(SharedData.stTeamInfo.strTeamName, iTourLevel);
        PlayerPrefs.SetInt(strKey, 1);

        Request((int)E_REQUEST_TYPE.E_REQUEST_WT_MATCHING, iTourLevel);
        MoveSchedule();
    }

    /// <summary>
    /// Nothing is sent, and no loading indicator appears, while the socket is down. A match request
    /// needs the level as an int in aParam[0] and sends the stored line-up; the inventory request
    /// hides the indicator instead of showing it.
    /// </summary>
    public override void Request(int iRequestState, params object[] aParam)
	{
		Debug2.Log(">>>> STour.Request >> " + (E_REQUEST_TYPE)iRequestState);
		
		base.Request(iRequestState, aParam);
		
		if (false == _loginNet._socket.IsConnected())
			return;

		_loginNet.SetScene(this);
		
		switch (_iRequestState)
		{
		case (int)E_REQUEST_TYPE.E_REQUEST_WT_INFO:
			AMisc.Progress(true);
			_loginNet._kProxyCache.RequestWtInfo(Defines.E_SERVICE.CACHE);
			break;

		case (int)E_REQUEST_TYPE.E_REQUEST_WT_MATCHING:
			AMisc.Progress(true);
			_loginNet._kProxyCache.RequestWtMatching(Defines.E_SERVICE.CACHE, (int)aParam[0], SharedData.stTeamInfo.byWTLineUp);
			break;

		case (int)E_REQUEST_TYPE.E_REQUEST_WT_INVEN:
			AMisc.Progress(false);
			_loginNet._kProxyCache.RequestInven2(Defines.E_SERVICE.CACHE);
			break;

		default:
			AMisc.Progress(false);
			break;
		}
	}

	/// <summary>
	/// An empty reply skips the update and redraw but still marks the map as drawn so loading can
	/// end.
	/// </summary>
	public void ResponseWtInfo(List<Defines.STWorldTour> listWorldTour)
	{
		if (0 < listWorldTour.Count)
		{
			_listWorldTour = listWorldTour;
			
			// Entries map by index to stops, so the reply must hold one per stop in step order.
			for (int i = 0; i < _listWorldTour.Count; i++)
			{
				_listTour[i]._stWorldTour = _listWorldTour[i];
				_listTour[i]._btn._obj = _listTour[i];
			}
			
			// Only NONE stops are derived. Stop 1 is OPEN until its daily flag is set. A later
			// stop with iWtInfo 0 is OPEN only if the previous stop has iWtInfo 1, e.g. step 4
			// checks index 2, else CLOSE. A stop with iWtInfo set is OPEN or COMPLETE by its daily
			// flag.
			for (int i = 0; i < _listTour.Count; i++)
			{
				if (_listTour[i]._eTourType == E_TOUR_TYPE.E_TOUR_NONE)
				{
					if (_listTour[i]._iStep == 1)
					{
						if (_listTour[i]._stWorldTour.iDailyInfo == 0)
							_listTour[i]._eTourType = E_TOUR_TYPE.E_TOUR_OPEN;
						else
							_listTour[i]._eTourType = E_TOUR_TYPE.E_TOUR_COMPLETE;
					}
					else
					{
						if (_listTour[i]._stWorldTour.iWtInfo == 0)
						{
							if (_listTour[_listTour[i]._iStep - 2]._stWorldTour.iWtInfo == 1)
								_listTour[i]._eTourType = E_TOUR_TYPE.E_TOUR_OPEN;
							else
								_listTour[i]._eTourType = E_TOUR_TYPE.E_TOUR_CLOSE;
						}
						else
						{
							if (_listTour[i]._stWorldTour.iDailyInfo == 0)
								_listTour[i]._eTourType = E_TOUR_TYPE.E_TOUR_OPEN;
							else
								_listTour[i]._eTourType = E_TOUR_TYPE.E_TOUR_COMPLETE;
						}
					}					
				}
			}
			
			// A pending world tour match, one whose result is not RESULT, marks the opponent's
			// stop READY or PLAY, matched by team ID.
			bool bFind = false;
            Defines.STSchedule stSchedule = SharedData.listSchedule.Find((Defines.STSchedule element) =>
			{
				return element.eGameType == Defines.E_GAMESTYPE.WORLDTOUR && element.eResult != Defines.E_RESULT.RESULT;
			});
			
			if (stSchedule != null)
			{
				STTour stTour = _listTour.Find((STTour element) =>
				{
					return element._stWorldTour._iTeamID == (int)stSchedule.uiTeamID;
				});
				
				if (stTour != null)
				{
					if (stSchedule.eResult == Defines.E_RESULT.READY)
						stTour._eTourType = E_TOUR_TYPE.E_TOUR_READY;
					else if (stSchedule.eResult == Defines.E_RESULT.PLAY)
						stTour._eTourType = E_TOUR_TYPE.E_TOUR_PLAY;
						
					bFind = true;	
				}
			}
			
			// While such a match exists, every OPEN stop becomes PLAY, which disables its start
			// button in TourPopup.
			if (bFind)
			{
				for (int i = 0; i < _listTour.Count; i++)
				{
					if (_listTour[i]._eTourType == E_TOUR_TYPE.E_TOUR_OPEN)
						_listTour[i]._eTourType = E_TOUR_TYPE.E_TOUR_PLAY;
				}
			}
			
			DrawMap();
		}
		
		_bMapDrawEnd = true;
		
		if (_bTweenInEnd && _bMapDrawEnd)
			AMisc.Progress(false);
	}
	
	/// <summary>
	/// The stop for the matched level (step = level + 1) goes from OPEN to READY, and the other
	/// OPEN stops become PLAY as in ResponseWtInfo.
	/// </summary>
	public void ResponseWorldTourMatch(int nTeamId1, int nTeamId2, int nWorldTourLevel, int nGamesId, int nScheduleId, int nGamesType, int nTime)
	{
		bool bFind = false;
        STTour stTour = _listTour.Find((STTour element) =>
		{
			return element._iStep == (nWorldTourLevel + 1);
		});
		
		if (stTour != null)
		{
			if (stTour._eTourType == E_TOUR_TYPE.E_TOUR_OPEN)
			{
				stTour._eTourType = E_TOUR_TYPE.E_TOUR_READY;	
				bFind = true;
			}
		}
		
		if (bFind)
		{
			for (int i = 0; i < _listTour.Count; i++)
			{
				if (_listTour[i]._eTourType == E_TOUR_TYPE.E_TOUR_OPEN)
					_listTour[i]._eTourType = E_TOUR_TYPE.E_TOUR_PLAY;
			}
		}
			
		// If no schedule has this schedule and game ID, an away entry is built from the stop's
		// opponent data and the list is re-sorted by time; the level must match one of the 15
		// stops, since that stop's data fills the entry.
		Defines.STSchedule stSchedule = SharedData.listSchedule.Find((Defines.STSchedule element) =>
		{
			return element.iScheduleID == nScheduleId && element.iGameID == nGamesId;
		});
		
		if (stSchedule == null)
		{
			stSchedule = new Defines.STSchedule();
			stSchedule.iGameID = nGamesId;
			stSchedule.iScheduleID = nScheduleId;
			stSchedule.eGameType = (Defines.E_GAMESTYPE)nGamesType;
			stSchedule.eHomeAway = Defines.E_HOMEAWAY.AWAY;
			stSchedule.byLineUp2 = SharedData.stTeamInfo.byWTLineUp;
			stSchedule.iEmblem = stTour._stWorldTour._iEmblem;
			stSchedule.strTeamName = stTour._stWorldTour._strTeamName;
			stSchedule.uiTeamID = (uint)stTour._stWorldTour._iTeamID;
			stSchedule.iUserNumber = stTour._stWorldTour._iUserNumber;
			stSchedule.eResult = Defines.E_RESULT.NONE;
			stSchedule.lTime = nTime;
			stSchedule.time = new T3Time(stSchedule.lTime);
			stSchedule.eReward = Defines.E_REWARD_ICON.HIDE;
			if (_stTour != null)
				stSchedule.iGameLevel  = _stTour._stWorldTour._iWorldTourLevel+1;
			
			SharedData.listSchedule.Add(stSchedule);
			SharedData.listSchedule.Sort((Defines.STSchedule a, Defines.STSchedule b) => {return a.lTime.CompareTo(b.lTime);});
		}

        _stTour = null;
        DrawMap();// the response may arrive late, so the map is drawn here
        
		// Asks for inventory; its reply calls MoveSchedule, supplying the other of its two steps.
		Request((int)E_REQUEST_TYPE.E_REQUEST_WT_INVEN);
		_loginNet._kProxyCache.RequestInvenTicketInfo2(Defines.E_SERVICE.CACHE, SharedData.iServerTimeSec);
	}
	
	/// <summary>
	/// Refreshes ticket info and drops the loading indicator on every pause or resume.
	/// </summary>
	public override void OnApplicationPause(bool bPause)
	{
		base.OnApplicationPause(bPause);

		_loginNet._kProxyCache.RequestInvenTicketInfo2(Defines.E_SERVICE.CACHE, SharedData.iServerTimeSec);
		AMisc.Progress(false);
	}

	public void ResponseInven()
	{
		MoveSchedule();
	}
	
	public void NotifyMatchStart(int nTeamId1, int nTeamId2, int nGamesId, int nScheduleId, int nGamesType, int nTime)
	{
	}
	
	/// <summary>
	/// Counts steps toward leaving for the schedule; nothing here resets it, so the move happens at
	/// most once per scene instance.
	/// </summary>
	int _iMoveSchedule;
	
	/// <summary>
	/// Continues only on the call that brings the counter to exactly 2 while no iTween runs on this
	/// object, then clears sub-scenes and opens the schedule sorted by time.
	/// </summary>
	void MoveSchedule()
	{
		_iMoveSchedule++;
		if (_iMoveSchedule != 2)
			return;
		
        if (true == iTween.IsPlaying(this.gameObject))
            return;
		
		AMisc.Progress(true);
		
        SMainMenu._this.ClearAllSubScene();
        SMainMenu._this.ClearLastScene();
        SSchedule.SetSortType((int)E_SCHEDULE_TYPE.E_ST_TIME, -1);
        SMainMenu._this.ChangeScene("SSchedule", false);
        SMainMenu._this._scrStatusBar.Down();
	}
}
