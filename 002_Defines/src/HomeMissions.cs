/*
 * Shows a popup listing the missions for the team's current season day, with one main mission at
 * the top and a header bar showing the completion percentage. Init builds _listMission from
 * HomeSheet rows and the SharedData mission bit arrays, then hands the same list to
 * EfficientAdapter, which fills six recycled cells through SetCell. A cell button press (tag 341)
 * updates the local flags and SharedData, remembers the mission in _stMission, and sends a reserve
 * or reward request through GlobalHome. The Response methods then act on _stMission, rebuild the
 * list and refresh the adapter.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class HomeMissions : PopupScene
{
	/// <summary>
	/// Set in Awake; InstantiatePrefab returns null while it is non-null.
	/// </summary>
	public static HomeMissions		_this;
	/// <summary>
	/// Loaded on first use and kept for later instances.
	/// </summary>
	public static GameObject		_goPrefab;

	public T3DynamicFont			_dfontTopTeamName;
	public exSprite					_sprTopPerBar;
	public T3DynamicFont			_dfontTopPer;

	public T3ListViewShuttleVertical	_listView;
	EfficientAdapter					_adapter;
	/// <summary>
	/// Shared by reference with the adapter; MakeMission clears and refills it in place, so the
	/// adapter always reads the current contents.
	/// </summary>
	List<STMission>						_listMission;

	/// <summary>
	/// The mission whose button was pressed last; every Response method works on this object, so a
	/// response is applied to the most recent tap.
	/// </summary>
	STMission							_stMission;

	T3Popup								_popupTutorial;

	/// <summary>
	/// SetCell uses the normal background only for NORMAL; MakeMission creates NORMAL rows and
	/// MakeTutorial creates MAIN rows.
	/// </summary>
	public enum E_MISSION_TYPE
	{	
		TUTORIAL,
		MAIN,
		NORMAL
	}

	/// <summary>
	/// One list row; the flags are copied from the SharedData arrays at build time, and SetCell
	/// reads them in the order _bTry, _bProgress, _bReward.
	/// </summary>
	public class STMission
	{
		public int						_iIndex;			// MissionIndex

		public Defines.STMissionSheet	_stMissionSheet;
		public bool						_bProgress;			// 완료여부
		public bool						_bReward;			// 보상여부
		public bool						_bTry;				// 진행여부
		public Defines.E_MISSION_STATE	_eState;			// 진행여부
		public E_MISSION_TYPE			_eType;				// 미션타입

		/// <summary>
		/// Hidden so every row is built with all its flags.
		/// </summary>
		private STMission()	{}
		public STMission(int iIndex, E_MISSION_TYPE eType, Defines.STMissionSheet stMissionSheet, bool bTry, bool bProgress, bool bReward)
		{
			_iIndex			= iIndex;
			_stMissionSheet	= stMissionSheet;
			_eType			= eType;
			_bTry			= bTry;
			_bProgress		= bProgress;
			_bReward		= bReward;
		}
	}

	/// <summary>
	/// Recycling list adapter: six cells, 200 wide, scrolling one at a time, each refilled from
	/// _listData when it comes into view.
	/// </summary>
	public class EfficientAdapter : T3BaseShuttleAdapter 
	{
		List<HomeMissions.STMission>		_listData;

		/// <summary>
		/// _listData is the popup's _listMission itself, so clearing it here also empties that
		/// list.
		/// </summary>
		public void OnDestroy()
		{
			_listData.Clear();
		}

		public void SetData(List<HomeMissions.STMission> listData)
		{
			_listData	= listData;
		}

		public List<HomeMissions.STMission> GetData()
		{
			return _listData;
		}

		// 항목 갯수
		public override int getCount() 
		{
			// SetData must run before the list view asks for the count; Init does this after
			// SetAdapter.
			return _listData.Count;
		}

		// 셔틀 갯수 (화면에 보여질 실제 갯수)
		public override int getShuttleCount()
		{
			return 6;
		}

		// 한번에 이동하는 셔틀 갯수  
		public override int getShuttleSeekJump()
		{
			return 1;
		}

		// 셔틀의 폭
		public override int getShuttleWidth()
		{
			return 200;
		}
		// 셔틀 생성 합수.
		public override GameObject getShuttleView(ref GameObject goProto, int iShuttleIdx)
		{	
			// 프로토가 없으면 로딩한다.
			if( goProto == null )
				goProto = (GameObject)Resources.Load("prefab/Home/HomeMission");
					
			// 화면에 보여질 셔틀 생성.
			GameObject goShttle = (GameObject)GameObject.Instantiate(goProto);
			// SetCell finds child objects by path through this name, so each cell gets its own
			// index suffix, such as homemission0 to homemission5.
			goShttle.name = "homemission" + iShuttleIdx;		

			return goShttle;
		}
	
		// 다음 셔틀이 화면에 등장할때 처리
		public override IEnumerator getShuttleIn(exSprite spriteParent, int iShuttleIdx, int iPosition) 
		{
			// A cell may still show an earlier mission, so SetCell has to set every part of it on
			// each call.
			SetCell(spriteParent, _listData[iPosition], iShuttleIdx);
			yield return null;
		}
		
		// 다음 셔틀이 화면에서 퇴장할때 처리
		public override IEnumerator getShuttleOut(exSprite spriteParent, int iShuttleIdx, int iPosition) 
		{
			// Nothing to clear; the next getShuttleIn overwrites the cell.
			yield return null;
		}
	
		/// <summary>
		/// Fills one cell: the text, the reward image and count, the background, and the button
		/// state.
		/// </summary>
		void SetCell(exSpriteBase spriteCell, HomeMissions.STMission stData, int iShuttleIdx)
		{
			AMisc.SetTextDynamic(string.Format("{0}/dfont", spriteCell.name), string.Format("{0}\n{1}", stData._stMissionSheet.strTitle, stData._stMissionSheet.strDesc));
			
			GameObject	goReward	= spriteCell.transform.Find("sprReward").gameObject;
			exSprite	spriteReward = goReward.GetComponent<exSprite>();

			// Letter-box group rewards show the row's own item image and no count. Coin and point
			// rewards use fixed item images and show "X n". Each image branch applies the same
			// texture crop.
			if (stData._stMissionSheet.eRewardType == Defines.E_QUEST_REWARD.LETTER_BOX_GROUP_ID)
			{
				GameObject goTemp = GameObject.Find(string.Format("{0}/dfont2", spriteCell.name));
				AMisc.SetTextDynamic(goTemp, stData._stMissionSheet.strDesc2);
				AMisc.SetTextDynamic(string.Format("{0}/dfontRewardCnt", spriteCell.name), string.Empty);
				AMisc.SetImageByWeb(goReward, string.Format("item{0}", stData._stMissionSheet.iResImageID), "item");
				spriteReward.renderer.material.mainTextureScale = new Vector2(1.06383f, 0.6679389f);
				spriteReward.renderer.material.mainTextureOffset = new Vector2(-0.03191489f, 0.25f);
			}
			else
			{
				GameObject goTemp = GameObject.Find(string.Format("{0}/dfont2", spriteCell.name));
				AMisc.SetTextDynamic(goTemp, stData._stMissionSheet.strDesc2);

				if (stData._stMissionSheet.eRewardType == Defines.E_QUEST_REWARD.COIN)
				{
					AMisc.SetImageByWeb(goReward, string.Format("item{0}", "92101"), "item");
					spriteReward.renderer.material.mainTextureScale = new Vector2(1.06383f, 0.6679389f);
					spriteReward.renderer.material.mainTextureOffset = new Vector2(-0.03191489f, 0.25f);
					AMisc.SetTextDynamic(string.Format("{0}/dfontRewardCnt", spriteCell.name), string.Format("X {0}", stData._stMissionSheet.iReward));
				}
				else if (stData._stMissionSheet.eRewardType == Defines.E_QUEST_REWARD.POINT)
				{
					AMisc.SetImageByWeb(goReward, string.Format("item{0}", "31101"), "item");
					spriteReward.renderer.material.mainTextureScale = new Vector2(1.06383f, 0.6679389f);
					spriteReward.renderer.material.mainTextureOffset = new Vector2(-0.03191489f, 0.25f);
					AMisc.SetTextDynamic(string.Format("{0}/dfontRewardCnt", spriteCell.name), string.Format("X {0}", stData._stMissionSheet.iReward));
				}
			}
				
			// The button carries its mission so OnTouchUp can read it back.
			T3BaseButton btn 	= GameObject.Find(spriteCell.name + "/btnAction").GetComponent<T3BaseButton>(); 
			btn._obj			= stData;	

			if (stData._eType == E_MISSION_TYPE.NORMAL)
				AMisc.SetImage(spriteCell.name, "Images/GlobalMission/mission_bg1", false);	// bg1
			else
				AMisc.SetImage(spriteCell.name, "Images/GlobalMission/mainmission_bg1", false);	// bg1

			// Button states in order: not tried gives an active OK button; tried but not complete
			// gives a disabled progress button; complete but not rewarded gives an active reward
			// button; rewarded gives an invisible, disabled button.
			if (stData._bTry == false)
			{
				AMisc.SetImage(GameObject.Find(spriteCell.name + "/sprRewardBack"), "Images/GlobalMission/mission_rewardbg_ok", false);
				btn.SetImage("Images/GlobalMission/mission_btn_ok");	// mission_btn_ok
				btn.SetCollide(true);
				T3DynamicFont dfont = AMisc.SetTextDynamic(string.Format("{0}/btnAction/dfont", spriteCell.name), AMiscGame.GetGameText(559), Color.white);
				dfont._EffectColor	= AMisc.GetColor(202, 143, 13, 255);
				dfont.Commit();
			}
			else if (stData._bProgress == false)
			{
				AMisc.SetImage(GameObject.Find(spriteCell.name + "/sprRewardBack"), "Images/GlobalMission/mission_rewardbg_progress", false);
				btn.SetImage("Images/GlobalMission/mission_btn_progress");
				btn.SetCollide(false);
				T3DynamicFont dfont = AMisc.SetTextDynamic(string.Format("{0}/btnAction/dfont", spriteCell.name), AMiscGame.GetGameText(560), AMisc.GetColor(38, 38, 38, 255));
				dfont._EffectColor	= AMisc.GetColor(127, 127, 127, 255);
				dfont.Commit();
			}
			else if (stData._bReward == false)
			{
				AMisc.SetImage(GameObject.Find(spriteCell.name + "/sprRewardBack"), "Images/GlobalMission/mission_rewardbg_reward", false);
				btn.SetImage("Images/GlobalMission/mission_btn_reward");
				btn.SetCollide(true);
				T3DynamicFont dfont = AMisc.SetTextDynamic(string.Format("{0}/btnAction/dfont", spriteCell.name), AMiscGame.GetGameText(561), Color.white);
				dfont._EffectColor	= AMisc.GetColor(202, 143, 13, 255);
				dfont.Commit();

			}
			else
			{
				AMisc.SetImage(GameObject.Find(spriteCell.name + "/sprRewardBack"), "Images/GlobalMission/mission_rewardbg_progress", false);
				btn.SetImage("Images/Common/transparence");				// 보상받은것은 버튼이 안보이게..
				btn.SetText("dfont", string.Empty);
				btn.SetCollide(false);
			}
		}
	}

	#region Prefab Instantiate
	/// <summary>
	/// Adds the popup as a sub-scene of SMainMenu and stores aParam for PreStart.
	/// </summary>
	public static HomeMissions InstantiatePrefab(GameObject goParent, params object[] aParam)
	{
		if (null != _this)
		{
			return null;
		}

		if (null == _goPrefab)
		{
			_goPrefab = (GameObject)Resources.Load("Prefab/Home/HomeMissions");
		}

		HomeMissions pfb = (HomeMissions)SMainMenu._this.AddSubScene(goParent, _goPrefab);

		// PreStart
		pfb.SetPreStartParams(aParam);

		return pfb;
	}
	#endregion // Prefab Instantiate

	public override void Awake()
	{
		base.Awake();
		// This progress indicator is hidden again in OnTweenInComplete.
		AMisc.Progress(true, true, -1);
		_this		= this;

		_listMission	= new List<STMission>();
		_adapter = new EfficientAdapter();
		// The adapter is bound here, before Init gives it data.
		_listView.SetAdapter(_adapter);
	}

	public override void Start()
	{
		base.Start();

		SMainMenu._this._scrStatusBar.SetVisibleHelp(false);
	}

	protected override void PreStart(params object[] aoParam)
	{
		base.PreStart(aoParam);

		// Init runs before the tween-in, so the list is filled when the popup appears.
		Init();

		gameObject.transform.localScale = Vector3.one;
		TweenIn(gameObject.transform.parent.gameObject);
	}

	public override void TweenIn(GameObject goParent)
	{
		base.TweenIn (goParent);

		if (null != GlobalHome._this)
		{
			// Tells the home screen that an option popup is opening; TweenOut undoes this with
			// ComeBackHome before the base tween-out.
			GlobalHome._this.ClickHomeOption();
		}
	}

	public override void OnTweenInComplete(bool bChild)
	{
		base.OnTweenInComplete(bChild);
		AMisc.Progress(false, true, -1);
		SMainMenu._this._scrStatusBar.Up();
	}

	public override void TweenOut(GameObject goParent, bool bDestroy = true)
	{
		if (null != GlobalHome._this)
		{
			GlobalHome._this.ComeBackHome();
		}
		base.TweenOut(goParent, bDestroy);
	}

	public void Init()
	{
		// MakeMission has to run first: it clears the list, and MakeTutorial then puts the main
		// mission at its front.
		MakeMission(SharedData.stTeamInfo.iDayOfSeason);
		MakeTutorial();
		_adapter.SetData(_listMission);
		_adapter.notifyDataSetChanged(true);

		string strTeamName = SharedData.stTeamInfo.strTeamName;
		// Game text 617 is appended to the team name only when it exists.
		if (StringData.dicGameText.ContainsKey(617))
			strTeamName += StringData.dicGameText[617].GetDesc();
		AMisc.SetTextDynamic(_dfontTopTeamName, strTeamName);


		int nTotalCnt	= _listMission.Count();
		// Only _bProgress counts as complete. Integer division rounds down: 2 of 3 gives 66; an
		// empty list stays at 0.
		int nCompCnt	= _listMission.Where(row => row._bProgress == true).Count();
		int nPer		= 0;
		if (nTotalCnt != 0)
			nPer = nCompCnt * 100 / nTotalCnt;
		// nPer is passed as the clip's horizontal value out of 100.
		AMisc.SetClip(_sprTopPerBar, new Vector2(278.0f, 33.0f), new Vector2((float)nPer, 100), false);
		AMisc.SetTextDynamic(_dfontTopPer, string.Format("{0} of {1} ({2}%)", nCompCnt, nTotalCnt, nPer));
	}

	/// <summary>
	/// Keeps rows for the team's game type and level whose mission day equals iDay, at most one per
	/// mission level, and skips missions already rewarded.
	/// </summary>
	private void MakeMission(int iDay)
	{
		Debug2.Log(">>>> MakeMission >> iDay : " + iDay + ", " + SharedData.stTeamInfo.eGameType + ", " + SharedData.stTeamInfo.iGameLevel);
		_listMission.Clear();

		List<Defines.STMissionSheet>			listMissionSheet;
		listMissionSheet	= HomeSheet.Instance.listMissionSheet.Where(row => row.eGameType == SharedData.stTeamInfo.eGameType && row.iGameLevel == SharedData.stTeamInfo.iGameLevel).ToList();
		for(int i = 0; i < listMissionSheet.Count; ++i)
		{
			if (iDay == listMissionSheet[i].iMissionDay)
			{
				// Duplicate check by mission level. A rewarded row is not added, so a later row
				// with the same level can still take its place.
				STMission stNormalMission	= _listMission.Find(delegate (STMission element)
				{
					return element._stMissionSheet.iMissionLevel == listMissionSheet[i].iMissionLevel;
				});

				if (null == stNormalMission)
				{
					int iIndex = listMissionSheet[i].iIndex;
					// The SharedData arrays are indexed by the sheet's iIndex.
					if (SharedData.abitMissionReward[iIndex] == false)
						_listMission.Add(new STMission(iIndex, E_MISSION_TYPE.NORMAL, listMissionSheet[i], SharedData.abitMissionReserve[iIndex], SharedData.abitMission[iIndex], SharedData.abitMissionReward[iIndex]));
				}
			}
		}
	
	}

	private void MakeTutorial()
	{
		// A front row with mission level 0 is dropped before the main mission is inserted.
		// ResponseTutorialReward calls this without MakeMission, so the earlier front row is still
		// in the list.
		if (0 < _listMission.Count && _listMission[0]._stMissionSheet.iMissionLevel == 0)
			_listMission.RemoveAt(0);

		List<Defines.STMissionSheet>			listTutorial;
		// Main missions are rows for all game types at game level 9999, and only mission day 8 is
		// used.
		listTutorial		= HomeSheet.Instance.listMissionSheet.Where(row => row.eGameType == Defines.E_GAMESTYPE.ALLGAME && row.iGameLevel == 9999).ToList();
		for(int i = 0; i < listTutorial.Count; ++i)
		{
			if (listTutorial[i].iMissionDay == 8)
			{
				int iIndex = listTutorial[i].iIndex;

				if (SharedData.abitMissionReward[iIndex] == false)
				{
					_listMission.Insert(0, new STMission(iIndex, E_MISSION_TYPE.MAIN, listTutorial[i], SharedData.abitMissionReserve[iIndex], SharedData.abitMission[iIndex], SharedData.abitMissionReward[iIndex]));
					// Only the first unrewarded match is inserted, so there is at most one main
					// mission.
					break;
				}
			}
		}
	}

	public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
		int					iTag	= button.iTag;
		switch(iTag)
		{
		// 버튼
		case 341 :
			_stMission	= (STMission)button._obj;

			// The first press reserves the mission; a later press on an enabled button claims the
			// reward. The button is disabled at once so a second press cannot send a request
			// twice.
			if (_stMission._bTry == false)
			{
				_stMission._bTry	= true;
				SharedData.abitMissionReserve[_stMission._iIndex]	= _stMission._bTry;
				SharedData.abitMission[_stMission._iIndex]			= _stMission._bProgress;
				SharedData.abitMissionReward[_stMission._iIndex]	= _stMission._bReward;
				button.SetImage("Images/GlobalMission/mission_btn_progress");	// mission_btn_progress
				button.SetCollide(false);

				GlobalHome._this.Request(GlobalHome.E_REQ_TYPE.RESERVE_QUEST, _stMission._stMissionSheet.iIndex, _stMission._stMissionSheet.iMissionID);
			}
			else
			{
				// The reward flag is set locally and in SharedData before the server answers, so a
				// rebuild drops this row.
				_stMission._bReward	= true;
				SharedData.abitMissionReserve[_stMission._iIndex]	= _stMission._bTry;
				SharedData.abitMission[_stMission._iIndex]			= _stMission._bProgress;
				SharedData.abitMissionReward[_stMission._iIndex]	= _stMission._bReward;
				button.SetImage("Images/Common/transparence");				// mission_btn_transparence
				button.SetCollide(false);
				GlobalHome._this.Request(GlobalHome.E_REQ_TYPE.REWARD_QUEST, _stMission._stMissionSheet.iIndex, _stMission._stMissionSheet.iMissionID);
			}
			break;
		}
	}

	/// <summary>
	/// Applies the reserve result to the remembered mission and refreshes the cells without
	/// rebuilding the list.
	/// </summary>
	public void ResponseReserveQuest(int iIndex)
	{
		Debug2.Log(">>>> ResponseReserveQuest >> " + iIndex);

		if (_stMission != null)
		{
			_stMission._bTry	= true;
			SharedData.abitMissionReserve[_stMission._iIndex]	= _stMission._bTry;
			SharedData.abitMission[_stMission._iIndex]			= _stMission._bProgress;
			SharedData.abitMissionReward[_stMission._iIndex]	= _stMission._bReward;
			_adapter.SetData(_listMission);
			_adapter.notifyDataSetChanged(false);
		}
	}

	/// <summary>
	/// Shows the reward popup, marks the mission rewarded, and rebuilds; MakeMission and
	/// MakeTutorial skip rewarded indices, so the row disappears.
	/// </summary>
	public void ResponseRewardQuest(int iIndex, int nTotalFund, int nTotalDPoint)
	{
		Debug2.Log(">>>> ResponseRewardQuest >> " + iIndex);

		if (_stMission != null)
		{
			PopupReward.InstantiatePrefab(gameObject, T3Popup.E_TYPE.OK, _stMission);

			_stMission._bReward	= true;

			// Also marks the list row with the same index.
			STMission stNormalMission	= _listMission.Find(delegate (STMission element)
			{
				return element._iIndex == _stMission._iIndex;
			});

			if (stNormalMission != null)
			{
				stNormalMission._bReward	= true;
			}

			MakeMission(SharedData.stTeamInfo.iDayOfSeason);
			MakeTutorial();
			_adapter.SetData(_listMission);
			_adapter.notifyDataSetChanged(false);

			// Hides the progress indicator; the show call is not in this class.
			AMisc.Progress(false, true, -1);
		}
	}

	public void ResponseReserveTutorialQuest(int iIndex)
	{
		Debug2.Log(">>>> ResponseReserveTutorialQuest >> " + iIndex);

		AMisc.Progress(false, true, -1);
	}

	/// <summary>
	/// Tutorial reward: shows the popup, refreshes the letter count, sets the tutorial bits,
	/// rebuilds only the main-mission slot, and updates the notice badges.
	/// </summary>
	public void ResponseTutorialReward(int iIndex)
	{
		Debug2.Log(">>>> ResponseTutorialReward >> " + iIndex);
		PopupReward.InstantiatePrefab(gameObject, T3Popup.E_TYPE.OK, _stMission);
		BaseScene._loginNet._kProxyMessage.RequestLetterBoxCount(Defines.E_SERVICE.MESSAGE);

		_stMission._bReward	= true;

		STMission stTutorialMission	= _listMission.Find(delegate (STMission element)
		{
			return element._iIndex == _stMission._iIndex;
		});

		if (stTutorialMission != null)
		{
			stTutorialMission._bReward	= true;
			SharedData.abitTutorial[_stMission._iIndex]			= true;
			SharedData.abitTutorialReward[_stMission._iIndex]	= true;
		}

		MakeTutorial();
		_adapter.SetData(_listMission);
		_adapter.notifyDataSetChanged(false);

		if (null != SMainMenu._this)
		{
			SMainMenu._this.SetNoticeBadge();
		}

		if (null != GlobalHome._this)
		{
			GlobalHome._this.SetNewBadge();
		}

		AMisc.Progress(false, true, -1);
	}
}
