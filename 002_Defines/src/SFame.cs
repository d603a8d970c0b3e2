/*
 * Shows one season-top result per cup and day. Start fetches cup records, then ranking records,
 * from the cache service, and joins them into one list before the cup list is built. Tapping a cup
 * or a day arrow searches that list and hands the matching record, or null, to SeasonTop. Touch
 * stays locked until SeasonTop unlocks it. SeasonTop also sets iwinner and iloser, which the two
 * lineup buttons use to request a team's info and open its lineup view.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class SFame : GameScene
{
	/// <summary>
	/// Single live instance. Awake sets it and DeDestroy clears it, and while it is set
	/// InstantiatePrefab refuses to build another.
	/// </summary>
	public static SFame _this;

	/// <summary>
	/// Loaded from Resources on first use and reused until DeDestroy.
	/// </summary>
	private static GameObject _goPrefab;

	public T3DynamicFont _fontTop;
	public T3DynamicFont _font1st;
	public T3DynamicFont _font2nd;
	public T3BaseButton _buttonLineupL;
	public T3BaseButton _buttonLineupR;

	public SeasonTop _scrSeasonTop;

	// Season Top Data
	private List<Defines.STTopRecord> _listSTCupSeasonTopRecord;

	public T3ListViewShuttleVertical _list;

	public T3DynamicFont _fontselec = null;

	private Defines.STTopRecord	_stRecord;
	private int _iGameType;
	private int _iGameLevel;
	/// <summary>
	/// Season day of the team when the scene started. Every cup click resets the selected day to
	/// this value.
	/// </summary>
	private int _iCurDay;
	private int _iSelDay;

	// adapter data
	private EfficientAdapter _adapter = new EfficientAdapter();


	/// <summary>
	/// Indices 0 or 1 into the shown record's arrays. SeasonTop.setContent sets them, and they stay
	/// -1 until a record has been shown.
	/// </summary>
	public int iwinner = -1;
	public int iloser = -1;


	public static void DeDestroy()
	{
		_this = null;
		_goPrefab = null;
	}


	public static SFame InstantiatePrefab(GameObject goParent, params object[] aParam)
	{
		Debug2.Log(">>>> SFame.InstantiatePrefab >> ");

		// already instantiated
		if(null != _this)
		{
			return	null;
		}

		if(null == _goPrefab)
		{
			_goPrefab = Resources.Load("prefab/League/SFame") as GameObject;
		}
		// The parameters passed to SetPreStartParams are the ones PreStart receives.
		SFame	scene = SMainMenu._this.AddSubScene(goParent, _goPrefab) as SFame;
		scene.SetPreStartParams(aParam);

		return	scene;
	}

	//---------------------------------------------------------------------
	//	method
	//
	public override void Awake()
	{
		base.Awake();
		
		_this = this;
	}

	/* virtual */ protected override void PreStart(object[] aoParam)
	{
		base.PreStart(aoParam);
		
		TweenIn(gameObject.transform.parent.gameObject);
	}
	

	//---------------------------------------------------------------------
	//	Unity event handler
	//
	public override void Start()
	{
		base.Start();

		//리스트 하이드 먼저 하고 그 다음 리스트를 세팅 한다
		_scrSeasonTop.gameObject.SetActive(false);
		_iCurDay = SharedData.stTeamInfo.iDayOfSeason;
		// First of two chained requests. ResponseCupTopRecord then asks for ranking records, and
		// ResponseRankTopRecord builds the list.
		_loginNet._kProxyCache.RequestCupSeasonTopRecord(Defines.E_SERVICE.CACHE);

		AMiscGame.SetGameText(_fontTop, 665);
		AMiscGame.SetGameText(_fontselec, 666);
		AMiscGame.SetGameText(_font1st, 599);
		AMiscGame.SetGameText(_font2nd, 600);
		_buttonLineupL.SetText("dfont", AMiscGame.GetGameText(1007));
		_buttonLineupR.SetText("dfont", AMiscGame.GetGameText(1007));
	}

	public void ResponseCupTopRecord(List<Defines.STTopRecord> listRecord)
	{
		// Keeps this list object itself, and the ranking records are appended into it later. The
		// ranking response must therefore come after this one.
		_listSTCupSeasonTopRecord = listRecord;

		_loginNet._kProxyCache.RequestRankingSeasonTopRecord(Defines.E_SERVICE.CACHE);
	}

	public void ResponseRankTopRecord(List<Defines.STTopRecord> listRecord)
	{
		_listSTCupSeasonTopRecord.AddRange(listRecord);

		init();
	}

	private void init()
	{
		// The adapter is attached only once both record sets are merged, so cup taps cannot search
		// a partial list.
		_list.SetAdapter(_adapter);
		_adapter.notifyDataSetChanged();

		AMisc.Progress(false);
	}

	/* virtual */ public override void OnTweenOutComplete(bool bDestroy)
	{
		base.OnTweenOutComplete(bDestroy);
	}

	/// <summary>
	/// Marks the button whose iTag matches: its first child is shown and its sprite is fully
	/// opaque. All other buttons are dimmed to alpha 0.6 and their first child is hidden.
	/// </summary>
	private void ListButtonCheck(int tag)
	{
		List<T3BaseButton>	listButton = _adapter.getListButton();

		for(int i=0; i<listButton.Count; i++)
		{
			GameObject _goIndicator = listButton[i].transform.GetChild(0).gameObject;
			exSprite spr = listButton[i].GetComponent<exSprite>();

			int iTag = listButton[i].iTag;

			if(iTag == tag)
			{
				_goIndicator.SetActive(true);
				spr.color = new Color(1, 1, 1 ,1);
			}
			else
			{
				_goIndicator.SetActive(false);
				spr.color = new Color(1, 1, 1, 0.6f);
			} 
		}
	}
	

	/* virtual */ public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
		// Touch stays locked from FindGame until SeasonTop finishes showing a result.
		if(_bLockTouch)
		{
			return;
		}
		
		// Tags 4201 to 4204 come from the adapter cells and carry their game type in _obj. Those
		// four use level 0, while 4205 to 4207 map to levels 1 to 3.
		switch(button.iTag)
		{
		case 4102:
			DirClick(true);
			break;
		case 4103:
			DirClick(false);
			break;
		case 4104:
		{
			LineUp(_this.iwinner);
			break;
		}
		case 4105:
		{
			LineUp(_this.iloser);
			break;
		}
		case 4201:
		case 4202:			
		case 4203:
		case 4204:
			CupClick(button.iTag, (int)button._obj, 0);
			break;
		case 4205:
			CupClick(button.iTag, (int)button._obj, 1);
			break;
		case 4206:
			CupClick(button.iTag, (int)button._obj, 2);
			break;
		case 4207:
			CupClick(button.iTag, (int)button._obj, 3);
			break;
		}
	}

	/// <summary>
	/// A new cup always starts from the current season day, not the day last browsed.
	/// </summary>
	private void CupClick(int tag,int eGameType, int iGameLevel)
	{
		_iGameType = eGameType;
		_iGameLevel = iGameLevel;
		_iSelDay = _iCurDay;

		ListButtonCheck(tag);
		FindGame(eGameType, iGameLevel, _iCurDay);
	}

	private void	DirClick(bool left)
	{
		if(left)
		{
			// The decrement happens before the clamp, so the day stays within 1 to 7: day 1 goes
			// to 0 and is clamped back to 1.
			_iSelDay = Mathf.Clamp(_iSelDay-=1, 1, 7);
		}
		else
		{
			_iSelDay = Mathf.Clamp(_iSelDay+=1, 1, 7);

		}

		FindGame(_iGameType, _iGameLevel, _iSelDay);
	}
	
	/// <summary>
	/// Shows a spinner and locks touch. Then it does a linear search and keeps the first record
	/// whose type and season day match. SeasonTop.setContent turns the spinner off and releases the
	/// lock.
	/// </summary>
	private void	FindGame(int iGameType, int iGameLevel, int iday)
	{
		AMisc.Progress(true);
		_bLockTouch = true;
		_fontselec.gameObject.SetActive(false);
		_stRecord = null;

		for(int i=0; i<_listSTCupSeasonTopRecord.Count; i++)
		{
			int iMyDay = GetSeasonDay(_listSTCupSeasonTopRecord[i].iTime);

			// Daily ranking records must also match the level. Cup records match on type and day
			// only.
			if (_listSTCupSeasonTopRecord[i].iGAMESTYPE == (int)Defines.E_GAMESTYPE.DAILYRANKING)
			{
				if (iGameType == _listSTCupSeasonTopRecord[i].iGAMESTYPE
					&& iday == iMyDay)
				{
					if (_listSTCupSeasonTopRecord[i].iGAMESLEVEL == iGameLevel)
					{
						_stRecord = _listSTCupSeasonTopRecord[i];
						break;
					}

				}
			}
			else
			{
				if(iGameType == _listSTCupSeasonTopRecord[i].iGAMESTYPE
					&& iday == iMyDay )
				{
					_stRecord = _listSTCupSeasonTopRecord[i];
					break;
				}
			}
		}

		// SeasonTop is shown even when no record matched, so it can show the empty-state text and
		// release the touch lock.
		_scrSeasonTop.gameObject.SetActive(true);
		_scrSeasonTop.setContent(iGameType, iGameLevel, iday, _stRecord);
	}
	
	private void LineUp(int index)
	{
		// Uses the record found by the last FindGame, with the winner or loser slot set when it
		// was shown.
		_loginNet._kProxyCache.RequestOtherTeamInfo(Defines.E_SERVICE.CACHE, _stRecord.aiUSERNUM[index], _stRecord.aiTEAMID[index]);
	}


	public void ResponseOtherTeamInfo(Defines.STTeamInfo stOtherTeamInfo)
	{
		string	strEmblem = string.Format("emb{0}", stOtherTeamInfo.iEmblem);
		Defines.E_LINEUP eLineUP = (Defines.E_LINEUP)stOtherTeamInfo.byRankLineUp;

		// Keeps only players whose formation index under the team's ranking lineup is below 11,
		// that is slots 0 to 10.
		List<Defines.STPlayer> list = new List<Defines.STPlayer>(stOtherTeamInfo.listPlayer.Where(row=>{return  row.GetTeamFormationIdx(eLineUP) < 11;}));

		List<Defines.STLeagueMatch.STMatchPlayer> listMatchPlayer = new List<Defines.STLeagueMatch.STMatchPlayer>();

		for(int i=0; i<list.Count; i++)
		{
			Defines.STLeagueMatch.STMatchPlayer stMatchPlayer = new Defines.STLeagueMatch.STMatchPlayer();
			stMatchPlayer.stPlayer = list[i];
			listMatchPlayer.Add(stMatchPlayer);
		}

		// Opens the lineup view using the game type of the last cup selected.
		MP2R.InstantiatePrefab(gameObject, (Defines.E_GAMESTYPE)_iGameType, Defines.E_RESULT.NONE, 
		                       stOtherTeamInfo.strTeamName, strEmblem, stOtherTeamInfo.GetFmtFormation(eLineUP), listMatchPlayer,
		                       false, Defines.E_MP_RES.OTHER_TEAMINFO, eLineUP);

	}

	/// <summary>
	/// Counts whole days from the season start, with the start itself as day 1. For example, if the
	/// start is total day 100 and the record is total day 102, the result is 102 - 100 + 1 = 3.
	/// </summary>
	private int GetSeasonDay(int Time)
	{
		T3Time t3time = new T3Time(Time - SharedData.stTeamInfo.iDayOfSeasonStart);

		int iTime = new T3Time(Time).GetTotalDay;
		int iStart = new T3Time(SharedData.stTeamInfo.iDayOfSeasonStart).GetTotalDay;

		int iSeasonDay = iTime - iStart + 1;

		return iSeasonDay;
	}

	/// <summary>
	/// Supplies the four cup cells for the list. The image names and game types are parallel arrays
	/// read by the same cell index.
	/// </summary>
	public class EfficientAdapter : T3BaseShuttleAdapter
	{
		private string[] _arrImgRes = { "cup_free",  "cup_silver", "cup_gold", "cup_champion" };


		private Defines.E_GAMESTYPE[] _arrGameType = { Defines.E_GAMESTYPE.FREECUP,  Defines.E_GAMESTYPE.SILVERCUP, Defines.E_GAMESTYPE.GOLDCUP, Defines.E_GAMESTYPE.CHAMPIONCUP };


		private List<T3BaseButton> _listButton = new List<T3BaseButton>();

		public List<T3BaseButton> getListButton()
		{
			return _listButton;
		}

		public override int getCount()
		{
			return _arrImgRes.Length;
		}

		public override int getShuttleCount()
		{
			return 9;
		}

		public override int getShuttleSeekJump()
		{
			return 1;
		}

		public override int getShuttleWidth()
		{
			return 200;
		}


		public override GameObject getShuttleView(ref GameObject goProto, int iShuttleIdx)
		{
			// clone
			if(null == goProto )
			{
				goProto = Resources.Load("prefab/League/BtnCup") as GameObject; // not null supporse
			}
			GameObject	goCell = Object.Instantiate(goProto) as GameObject;
			goCell.name = string.Format("Cup_{0}", iShuttleIdx);
			return	goCell;
		}


		public override IEnumerator getShuttleIn(exSprite spriteParent, int iShuttleIdx, int iPosition)
		{
			SetCell(spriteParent, iShuttleIdx);
			yield return	null;
		}


		private void SetCell(exSpriteBase spriteCell, int iShuttleIdx)
		{
			T3SpriteButton buttonCup = spriteCell.GetComponent<T3SpriteButton>();
			if(null != buttonCup )
			{
				// Cell index 0 to 3 becomes tag 4201 to 4204, and each of those tags takes level 0
				// in OnTouchUp.
				buttonCup.iTag = 4201 + iShuttleIdx;
				buttonCup._obj = _arrGameType[iShuttleIdx];

				// Cells can be set more than once, so the check keeps each button listed only once
				// for ListButtonCheck.
				if(false == _listButton.Contains(buttonCup) )
				{
					_listButton.Add(buttonCup);
				}
			}

			string strImageIndex = "Images/Cup/" + _arrImgRes[iShuttleIdx];

			buttonCup.SetImage(strImageIndex, strImageIndex, string.Empty, string.Empty);
		}
	}
}
