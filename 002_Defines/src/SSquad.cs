/*
 * Edits one of three line-ups on a working copy of the stored formation, and writes SharedData
 * only when the server confirms a save. Any edit calls SquadChange, which marks the screen changed
 * and, in field mode, makes the back key prompt for a save. ShowSave snapshots the formation and
 * players. RequestSave sends one to three requests and counts them in _iResponseWait, and each
 * reply passes through ResponseSave, where only the last one unlocks touch and runs AfterSave.
 * Touches go to TouchField or TouchMenu by mode, and _bTouchLock holds them off during the save
 * popup and the auto-tactics animation.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Squad screen: the line-up on the pitch (players are swapped by tapping two, or moved to a free
/// cell), the strategy menu (SquadStrategy: auto tactics, team strategy, overlapping, designation,
/// substitutions) and saving. A save sends the formation and line-up, the key players and the
/// auto-change options of the line-up; the replies come back through LoginNet.
/// </summary>
public class SSquad : GameScene
{
	/// <summary>
	/// FIELD sends touches to TouchField; MENU, set while the strategy menu is open, sends them to
	/// TouchMenu.
	/// </summary>
	enum E_MODE
	{
		FIELD,
		MENU,
	}

	public const int	TAG_PLAYER			= 8702;
	public const int	TAG_MENU_STRATEGY	= 8701;
	public const int	TAG_SAVE			= 8703;
	public const int	TAG_ITEM			= 8704;
	public const int	TAG_LINEUP			= 8711;		// 8711..8713: line-up 1..3
	public const int	TAG_SAVE_OK			= 8721;
	public const int	TAG_SAVE_CANCEL		= 8722;
	public const int	TAG_ATTACK			= 7210;		// 7210..7215
	public const int	TAG_DEFENCE			= 7220;		// 7220..7225
	public const int	TAG_SUB_TIME		= 7230;		// 7230..7235
	public const int	TAG_SUB_HEALTH		= 7240;		// 7240..7244
	public const int	TAG_SUB_POS			= 7250;		// 7250..7254
	public const int	TAG_SUB_POSAB		= 7260;		// 7260..7264
	/// <summary>
	/// TouchMenu treats 7230..7270 as one range and tests the bases from the highest down, so these
	/// bases must keep rising in this order for each tag to reach its own group.
	/// </summary>
	public const int	TAG_SUB_USE			= 7270;
	public const int	TAG_TEAMCOLOR		= 7280;
	public const int	TEAM_COLOR_COUNT	= 4;		// Text.lua TEAMCOLOR
	public const int	TAG_AUTO_SELECT		= 10000;
	public const int	TAG_AUTO_APPLY		= 30000;
	public const int	TAG_AUTO_CLEAR		= 30001;
	public const int	TAG_ITEM_USE		= 8771;		// 8771..8773

	// Position-ability index of each pitch cell (line * 5 + seq), 25 being the keeper.
	static readonly int[]	s_aiPosAbIndex	= { 2,0,0,0,1, 5,3,3,3,4, 8,6,6,6,7, 11,9,9,9,10, 14,12,12,12,13, 15 };

	/// <summary>
	/// Set in Awake; OnDestroy clears it only while it still refers to the instance being
	/// destroyed.
	/// </summary>
	public static SSquad	_this	= null;

	public SquadField				_scrSquadField;
	public SquadFieldMove			_scrSquadFieldMove;
	public SquadFieldMoveSub		_scrSquadFieldMoveSub;
	public SquadMenuStrategy		_scrSquadMenuStrategy;
	public SquadMenuSub				_scrSquadMenuSub;
	public SquadDesignation			_scrSquadDesignation;
	public SquadMenuItem			_scrSquadMenuItem;
	public SquadPopupSave			_scrSquadPopupSave;
	public SquadPopupLineup			_scrSquadPopupLineup;
	public SelectLineUp				_scrSelectLineUp;
	public T3BaseButton				_btnStrategy;
	public T3BaseButton				_btnSave;
	public T3BaseButton				_btnItem;
	public T3BaseButton				_btnBlank;
	public T3BaseButton				_btnSaveOK;
	public T3BaseButton				_btnSaveCancel;

	[HideInInspector]
	public Defines.E_LINEUP			_eLineUp			= Defines.E_LINEUP.FIRST;
	// Auto-tactics preset chosen for each line-up, -1 for none.
	public Dictionary<Defines.E_LINEUP, int>	_dicAutoTacticsID	= new Dictionary<Defines.E_LINEUP, int>();
	[HideInInspector]
	public bool						_bDataSet;
	/// <summary>
	/// When true, a save also sends the key players; ErrorDesignation resets it to false.
	/// </summary>
	[HideInInspector]
	public bool						_bSquadDesignationInit;
	/// <summary>
	/// Set by ShowSave, OpenAutoTactics and OpenClearTactics; cleared by ResponseSave,
	/// DiscardChange, ErrorSave and by a save attempted without a connection.
	/// </summary>
	[HideInInspector]
	public bool						_bTouchLock;

	E_MODE							_eMode				= E_MODE.FIELD;
	/// <summary>
	/// The player tapped first, waiting for a second tap or a cell; null when no player is
	/// selected.
	/// </summary>
	SquadPlayer						_scrSelect;
	/// <summary>
	/// Unsaved edits exist; LoadLineUp and a completed save reset it to false.
	/// </summary>
	bool							_bChange;
	/// <summary>
	/// True once the substitution panel has been entered; from then on a save also sends the
	/// auto-change options, and IsSubUse reads the panel instead of the stored set.
	/// </summary>
	bool							_bSubInit;
	bool							_bLeaveAfterSave;
	/// <summary>
	/// The save popup is up; OnTouchUp then accepts only OK and Cancel.
	/// </summary>
	bool							_bSaveShow;
	/// <summary>
	/// Line-up to open once the save popup is answered; NONE when there is none.
	/// </summary>
	Defines.E_LINEUP				_eLineUpNext		= Defines.E_LINEUP.NONE;
	/// <summary>
	/// Snapshot taken in ShowSave. RequestSave sends it, and the reply copies it into SharedData,
	/// so pitch edits made after the popup cannot change what is saved.
	/// </summary>
	vsmMatchFormation.FmtFormation	_fmtSave;
	List<Defines.STPlayer>			_listPlayerSave;
	/// <summary>
	/// Save replies still outstanding.
	/// </summary>
	int								_iResponseWait;
	int								_iTeamColor;

	public static void DeDestroy()
	{
		_this = null;
	}

	public override void Awake()
	{
		_this = this;
		base.Awake();

		// The loop runs FIRST to THIRD and reads keys such as "AUTOTACTICS_FIRST"; a missing key
		// gives -1.
		for (Defines.E_LINEUP e = Defines.E_LINEUP.FIRST; e <= Defines.E_LINEUP.THIRD; ++e)
			_dicAutoTacticsID[e] = PlayerPrefs.GetInt("AUTOTACTICS_" + e.ToString(), -1);

		_btnStrategy.iTag = TAG_MENU_STRATEGY;
		_btnSave.iTag = TAG_SAVE;
		_btnItem.iTag = TAG_ITEM;
		_btnBlank.iTag = (int)Defines.TOUCH_TAG.SQUAD_BLANK;
		_btnSaveOK.iTag = TAG_SAVE_OK;
		_btnSaveCancel.iTag = TAG_SAVE_CANCEL;
	}

	public override void OnDestroy()
	{
		base.OnDestroy();
		if (this == _this)
			_this = null;
		// Hides the help button that Start turned on.
		if (null != SMainMenu._this)
			SMainMenu._this._scrStatusBar.SetVisibleHelp(false);
	}

	public override void Start()
	{
		base.Start();
		SRoot._this.SetBG("bg_green");

		// The buttons get 8711, 8712 and 8713 in list order. TouchField maps tag minus TAG_LINEUP
		// back to E_LINEUP, so the list order must match the enum: 8712 opens value 1.
		for (int i = 0; i < _scrSelectLineUp._list.Count; ++i)
			_scrSelectLineUp._list[i].iTag = TAG_LINEUP + i;

		// Loads _eLineUp, which is FIRST unless it was set before Start.
		LoadLineUp(_eLineUp);
		SMainMenu._this._scrStatusBar.SetVisibleHelp(true);
		AMisc.Progress(false, true);
	}

	public override void OnTweenInComplete(bool bChild)
	{
		base.OnTweenInComplete(bChild);
		AMisc.Progress(false, true);
	}

	#region line-up
	// Puts the line-up as SharedData holds it on the pitch and in the strategy panel.
	void LoadLineUp(Defines.E_LINEUP eLineUp)
	{
		_eLineUp = eLineUp;
		// Clearing the panel flags means the next save sends only the formation request, until the
		// designation or substitution panel is opened again.
		_bChange = false;
		_bSubInit = false;
		_bSquadDesignationInit = false;
		_bDataSet = false;
		// A line-up with no colour entry gets colour 0. For example, the third line-up (index 2)
		// with two stored colours falls back to 0.
		_iTeamColor = (int)_eLineUp < SharedData.stTeamInfo.listTeamColor.Count ? SharedData.stTeamInfo.GetTeamColor(_eLineUp) : 0;
		ClearSelect();

		// The pitch and the panel work on a copy, so SharedData does not change until a save is
		// confirmed.
		vsmMatchFormation.FmtFormation fmtFormation = AMiscGame.FmtFormationCopy(SharedData.stTeamInfo.GetFmtFormation(_eLineUp));
		_scrSquadField.SetField(_eLineUp, fmtFormation, SharedData.stTeamInfo.listPlayer);
		_scrSquadField.SetButton(TAG_PLAYER);
		_scrSquadField.MoveIn(0.2f);

		// The panel holds this same copy; MovePlayer clears overlaps in it and MakeFormation reads
		// it back.
		_scrSquadMenuStrategy._FmtFormation = fmtFormation;
		_scrSquadMenuStrategy.SetData(fmtFormation);

		_scrSelectLineUp.SetCheck((int)_eLineUp);
	}

	void ChangeLineUp(Defines.E_LINEUP eLineUp)
	{
		// The open line-up and line-ups whose abitFomation bit is off are ignored.
		if (eLineUp == _eLineUp || !SharedData.stTeamInfo.abitFomation[(int)eLineUp])
			return;

		// With unsaved edits, the target is remembered and the save popup opens without leaving;
		// AfterSave opens the target after a save or a discard.
		if (_bChange)
		{
			_eLineUpNext = eLineUp;
			ShowSave(false);
			return;
		}

		LoadLineUp(eLineUp);
		_scrSquadPopupLineup.MoveIn(eLineUp);
		_scrSquadPopupLineup.MoveOutTween();
	}

	public void SquadChange(bool bChange)
	{
		_bChange = bChange;
		// The back action is installed only in field mode, because in menu mode the menu's back
		// action holds; BackActionMenuStrategy installs BackActionSquad on return if the flag is
		// still set. Passing false leaves any installed back action in place.
		if (bChange && E_MODE.FIELD == _eMode)
			SMainMenu._this.SetBackAction(BackActionSquad);
	}
	#endregion

	#region touch
	public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
		if (T3Loading.IsRun())
			return;

		// While the popup shows, every other touch is swallowed. This check comes before the lock
		// test, because ShowSave also sets the lock, and OK and Cancel would otherwise be blocked.
		if (_bSaveShow)
		{
			if (TAG_SAVE_OK == button.iTag || TAG_SAVE_CANCEL == button.iTag)
			{
				_bSaveShow = false;
				_scrSquadPopupSave.MoveOut();
				if (TAG_SAVE_OK == button.iTag)
					RequestSave();
				else
					DiscardChange();
			}
			return;
		}

		if (_bTouchLock)
			return;

		if (E_MODE.MENU == _eMode)
			TouchMenu(button);
		else
			TouchField(button);
	}

	void TouchField(T3BaseButton button)
	{
		switch (button.iTag)
		{
		case TAG_PLAYER:
			// The cast gives null for a button whose object is not a SquadPlayer, and SelectPlayer
			// ignores null.
			SelectPlayer(button._obj as SquadPlayer);
			break;
		case (int)Defines.TOUCH_TAG.SQUAD_MOVE_BTN:
			MovePlayer(button._obj as SquadFieldMoveBtn);
			break;
		case (int)Defines.TOUCH_TAG.SQUAD_BLANK:
			ClearSelect();
			break;
		case TAG_MENU_STRATEGY:
			OpenMenuStrategy();
			break;
		case TAG_SAVE:
			// With nothing changed, the save button does nothing.
			if (_bChange)
				ShowSave(false);
			break;
		case TAG_ITEM:
			_scrSquadMenuItem.MoveIn();
			break;
		case TAG_ITEM_USE:
		case TAG_ITEM_USE + 1:
		case TAG_ITEM_USE + 2:
			// All three use buttons send the same request; the item comes from the item panel's
			// selected group, not from which button was hit.
			RequestUseItem();
			break;
		case TAG_LINEUP:
		case TAG_LINEUP + 1:
		case TAG_LINEUP + 2:
			// For example, tag 8713 gives 8713 - 8711 = 2, the third line-up.
			ChangeLineUp((Defines.E_LINEUP)(button.iTag - TAG_LINEUP));
			break;
		}
	}

	void TouchMenu(T3BaseButton button)
	{
		// Without a strategy menu instance, menu touches are dropped.
		if (null == SquadStrategy._this)
			return;

		int iTag = button.iTag;
		switch (iTag)
		{
		case 7200:
		case 7201:
		case 7202:
		case 8708:
		case 8791:
			// These fixed tags go unchanged to SquadStrategy.
			SquadStrategy._this.OnTouchUp(button);
			return;
		case TAG_PLAYER:
			// Player taps count in menu mode only while the overlapping editor is open.
			if (SquadStrategy._this._bSquadOverlapping)
				_scrSquadMenuStrategy.OnTouchUp(button);
			return;
		case TAG_AUTO_SELECT:
			SquadStrategyAuto._this.SelectData(button);
			return;
		case TAG_AUTO_APPLY:
			SquadStrategyAuto._this.Apply();
			return;
		case TAG_AUTO_CLEAR:
			SquadStrategyAuto._this.ClearData();
			return;
		case TAG_TEAMCOLOR:
			// The colour cycles 0, 1, 2, 3, 0: from 3, (3 + 1) % 4 gives 0.
			_iTeamColor = (_iTeamColor + 1) % TEAM_COLOR_COUNT;
			SquadStrategy._this._scrSquadTeamColor.SetTeamColor(_iTeamColor);
			SquadChange(true);
			return;
		}

		// While designation is open, only tags from BTN_SQUAD to BTN_AUTODESIGNATION reach it, and
		// every other tag, attack and defence included, is dropped.
		if (SquadStrategy._this._bSquadDesignation)
		{
			if ((int)DEFINE.BUTTON.BTN_SQUAD <= iTag && iTag <= (int)DEFINE.BUTTON.BTN_AUTODESIGNATION)
				_scrSquadDesignation.OnTouchUp(button);
			return;
		}

		// Six buttons per side: tag 7213 sets attack option 3, and tag 7221 sets defence option 1.
		if (TAG_ATTACK <= iTag && iTag < TAG_ATTACK + 6)
		{
			_scrSquadMenuStrategy.ChangeAttack(iTag - TAG_ATTACK);
			SquadChange(true);
		}
		else if (TAG_DEFENCE <= iTag && iTag < TAG_DEFENCE + 6)
		{
			_scrSquadMenuStrategy.ChangeDefence(iTag - TAG_DEFENCE);
			SquadChange(true);
		}
		else if (TAG_SUB_TIME <= iTag && iTag <= TAG_SUB_USE)
		{
			// Both substitution items share the same tags, so the item is taken from the button's
			// object; a tag without one is ignored and no change is recorded. Example: 7242 is
			// below 7250 and at least 7240, so it gives SetHealthIndex(2).
			SquadMenuSubItem scrItem = button._obj as SquadMenuSubItem;
			if (null == scrItem)
				return;
			if (TAG_SUB_USE == iTag)				scrItem.SetUse();
			else if (TAG_SUB_POSAB <= iTag)		scrItem.SetPosABIndex(iTag - TAG_SUB_POSAB);
			else if (TAG_SUB_POS <= iTag)			scrItem.SetPosIndex(iTag - TAG_SUB_POS);
			else if (TAG_SUB_HEALTH <= iTag)		scrItem.SetHealthIndex(iTag - TAG_SUB_HEALTH);
			else									scrItem.SetTimeIndex(iTag - TAG_SUB_TIME);
			SquadChange(true);
		}
	}
	#endregion

	#region field
	void SelectPlayer(SquadPlayer scrPlayer)
	{
		// Cells without field-player data are ignored.
		if (null == scrPlayer || null == scrPlayer._stSquadFieldPlayer)
			return;

		if (null == _scrSelect)
		{
			_scrSelect = scrPlayer;
			_scrSelect.SelectSquadPlayer(2);
			// Both move panels open for the selected player against the current field list.
			_scrSquadFieldMove.MoveIn(_scrSelect._stSquadFieldPlayer, _scrSquadField._listPlayerField);
			_scrSquadFieldMoveSub.MoveIn(_scrSelect._stSquadFieldPlayer, _scrSquadField._listPlayerField);
		}
		else if (_scrSelect == scrPlayer)
		{
			// A second tap on the selected player deselects it; a tap on another player swaps the
			// two.
			ClearSelect();
		}
		else
		{
			SwapPlayer(_scrSelect, scrPlayer);
		}
	}

	// The two players change places; each place keeps its formation slot.
	void SwapPlayer(SquadPlayer scrPlayer1, SquadPlayer scrPlayer2)
	{
		SquadField.STSquadFieldPlayer st1 = scrPlayer1._stSquadFieldPlayer;
		SquadField.STSquadFieldPlayer st2 = scrPlayer2._stSquadFieldPlayer;
		Defines.STPlayer stPlayer = st1._stPlayer;
		// Only the player references trade places; the slot indices and positions stay with the
		// cells, and SetSquadPlayer redraws both cells with their new players.
		st1._stPlayer = st2._stPlayer;
		st2._stPlayer = stPlayer;

		scrPlayer1.SetSquadPlayer(string.Empty, st1, _eLineUp);
		scrPlayer2.SetSquadPlayer(string.Empty, st2, _eLineUp);
		ClearSelect();
		SquadChange(true);
	}

	void MovePlayer(SquadFieldMoveBtn scrBtn)
	{
		// An index of -1 gives the button no target cell, so the tap only deselects.
		if (null == _scrSelect || null == scrBtn || -1 == scrBtn._iIndex)
		{
			ClearSelect();
			return;
		}

		SquadField.STSquadFieldPlayer st = _scrSelect._stSquadFieldPlayer;
		// A cell index is line * 5 + seq. For cell 12: X = 2, Y = 2, the ability index is
		// s_aiPosAbIndex[12] = 6, x = 180 - 180 = 0 and y = 240 - 192 = 48.
		st._iType2Index = scrBtn._iIndex;
		st._iType2IndexX = st._iType2Index % 5;
		st._iType2IndexY = st._iType2Index / 5;
		st._iType1Index = s_aiPosAbIndex[st._iType2Index];
		st._iType2X = 180 - 90 * st._iType2IndexX;
		st._iType2Y = 240 - 96 * st._iType2IndexY;
		st._vecTargetPosition = new Vector3(st._iType2X, st._iType2Y, st._go.transform.localPosition.z);
		// Called after the indices change, so it works from the new cell.
		_scrSelect.SetPosAB();

		// A player moved by hand loses the overlap set for his slot.
		_scrSquadMenuStrategy._FmtFormation.overlap[st._iTeamFormatIdx].ovrType = vsmMatchFormation.EFmtOverlapType.eFmtOvrTypeNone;

		// The cell moves in 0.4 s to the new local x and y, and its z is kept.
		iTween.MoveTo(st._go, iTween.Hash("x", st._vecTargetPosition.x, "y", st._vecTargetPosition.y, "islocal", true,
			"easeType", iTween.EaseType.easeOutQuart, "time", 0.4f));
		ClearSelect();
		SquadChange(true);
	}

	void ClearSelect()
	{
		if (null != _scrSelect)
		{
			_scrSelect.SelectSquadPlayer(0);
			_scrSelect = null;
		}
		// Both move panels close even when nothing was selected.
		_scrSquadFieldMove.MoveOut();
		_scrSquadFieldMoveSub.MoveOut();
	}
	#endregion

	#region strategy menu
	void OpenMenuStrategy()
	{
		// Deselecting first ensures a half-made swap does not carry into the menu.
		ClearSelect();
		SquadStrategy scrStrategy = SquadStrategy.InstantiatePrefab(gameObject);
		// If no menu is created, the screen stays in field mode.
		if (null == scrStrategy)
			return;

		_eMode = E_MODE.MENU;
		// The attack and defence buttons are tagged again each time the menu opens, matching the
		// ranges TouchMenu tests.
		for (int i = 0; i < _scrSquadMenuStrategy._listButtonAttack.Count; ++i)
			_scrSquadMenuStrategy._listButtonAttack[i].iTag = TAG_ATTACK + i;
		for (int i = 0; i < _scrSquadMenuStrategy._listButtonDefence.Count; ++i)
			_scrSquadMenuStrategy._listButtonDefence[i].iTag = TAG_DEFENCE + i;
		_scrSquadMenuStrategy.InitOverlapping();

		scrStrategy._scrSquadTeamColor._btnTeamColor.iTag = TAG_TEAMCOLOR;
		// The button shows the screen's working colour, which may differ from the stored colour.
		scrStrategy._scrSquadTeamColor.SetTeamColor(GetTeamColor());
		scrStrategy.MenuMoveIn();
		SMainMenu._this.SetBackAction(BackActionMenuStrategy);
	}

	// Back from the strategy menu: the menu closes and the pitch takes touches again.
	public bool BackActionMenuStrategy()
	{
		if (null != SquadStrategy._this)
		{
			SquadStrategy._this.MenuMoveOut();
			// The game object is taken before DeDestroy, and SquadStrategy._this is not read after
			// it.
			GameObject goStrategy = SquadStrategy._this.gameObject;
			SquadStrategy._this.DeDestroy();
			SMainMenu._this.ClearLastSubScene();
			Destroy(goStrategy);
		}

		_eMode = E_MODE.FIELD;
		_scrSquadField.SetFieldPosition();
		// With unsaved edits, back goes on to prompt for a save; without them, the back action is
		// removed.
		SMainMenu._this.SetBackAction(_bChange ? BackActionSquad : (SMainMenu.BackAction)null);
		return false;
	}

	public void EnterDesignation()
	{
		// Only the first 11 field entries at most, the starters, get the designation tag.
		for (int i = 0; i < 11 && i < _scrSquadField._listFieldScr.Count; ++i)
			_scrSquadField._listFieldScr[i].SetButton((int)DEFINE.BUTTON.BTN_SQUAD);
		_scrSquadDesignation.SetEnable();
	}

	public bool BackActionDesignation()
	{
		// Restores the field tag and unmarks every cell that designation may have marked.
		_scrSquadField.SetButton(TAG_PLAYER);
		for (int i = 0; i < _scrSquadField._listFieldScr.Count; ++i)
			_scrSquadField._listFieldScr[i].SelectSquadPlayer(0);
		return true;
	}

	public void EnterSub()
	{
		// From here on, a save includes the auto-change request.
		_bSubInit = true;
		SetSubTag(_scrSquadMenuSub._scrSquadMenuSub1);
		SetSubTag(_scrSquadMenuSub._scrSquadMenuSub2);
	}

	void SetSubTag(SquadMenuSubItem scrItem)
	{
		// Both items get identical tags; TouchMenu tells them apart through the button's object.
		for (int i = 0; i < scrItem._listTime.Count; ++i)		scrItem._listTime[i].iTag = TAG_SUB_TIME + i;
		for (int i = 0; i < scrItem._listHealth.Count; ++i)		scrItem._listHealth[i].iTag = TAG_SUB_HEALTH + i;
		for (int i = 0; i < scrItem._listPos.Count; ++i)		scrItem._listPos[i].iTag = TAG_SUB_POS + i;
		for (int i = 0; i < scrItem._listPosAB.Count; ++i)		scrItem._listPosAB[i].iTag = TAG_SUB_POSAB + i;
		scrItem._btnUse.iTag = TAG_SUB_USE;
	}

	// Auto-tactics preset iIndex (0-9 attack, 10-19 defence): the starters take one of the
	// SquadFieldUtil formations, the overlaps are cleared and the preset sets the attack or the
	// defence strategy.
	public vsmMatchFormation.FmtFormation GetFmtFormation(int iIndex)
	{
		// The preset picks a field formation by iIndex % 12 and, below 10, sets the attack option
		// iIndex % 6, otherwise the defence option (iIndex - 10) % 6. For example, preset 15 gives
		// formation 3 and defence 5, and preset 7 gives formation 7 and attack 1.
		_scrSquadField.SetFieldFormation(iIndex % 12, _eLineUp);

		vsmMatchFormation.FmtFormation fmtFormation = AMiscGame.FmtFormationCopy(SharedData.stTeamInfo.GetFmtFormation(_eLineUp));
		fmtFormation.iAtkSimpleStrategyOption = _scrSquadMenuStrategy._FmtFormation.iAtkSimpleStrategyOption;
		fmtFormation.iDefSimpleStrategyOption = _scrSquadMenuStrategy._FmtFormation.iDefSimpleStrategyOption;
		// The panel's strategy options are copied in first, so the preset overrides only one of
		// the two.
		SetLocation(fmtFormation);
		for (int i = 0; i < fmtFormation.overlap.Length; ++i)
			fmtFormation.overlap[i].ovrType = vsmMatchFormation.EFmtOverlapType.eFmtOvrTypeNone;

		if (iIndex < 10)
			fmtFormation.iAtkSimpleStrategyOption = iIndex % 6;
		else
			fmtFormation.iDefSimpleStrategyOption = (iIndex - 10) % 6;
		return fmtFormation;
	}

	// After a preset is applied (SquadStrategyAuto.Apply): the pitch moves to the new places; the
	// panel's Complete unlocks touch.
	public void OpenAutoTactics()
	{
		_bTouchLock = true;
		_scrSquadField.MoveIn(0f);
		StartCoroutine(SquadStrategyAuto._this.Complete());
		SquadChange(true);
	}

	// After a preset is cleared (SquadStrategyAuto.ClearData): the places from before it return.
	public void OpenClearTactics()
	{
		_bTouchLock = true;
		// Redraws the pitch from the panel's formation and the players of the line-up currently on
		// the pitch.
		_scrSquadField.SetField(_eLineUp, _scrSquadMenuStrategy._FmtFormation, _scrSquadField.GetLineUpPlayers(_eLineUp));
		_scrSquadField.SetButton(TAG_PLAYER);
		_scrSquadField.MoveIn(0f);
		StartCoroutine(SquadStrategyAuto._this.ClearComplete());
		SquadChange(true);
	}
	#endregion

	#region save
	// Back with unsaved changes asks to save first; back again while asked drops them.
	bool BackActionSquad()
	{
		if (_bSaveShow)
		{
			_bSaveShow = false;
			_scrSquadPopupSave.MoveOut();
			DiscardChange();
			return false;
		}
		if (!_bChange)
			return true;
		ShowSave(true);
		return false;
	}

	void ShowSave(bool bLeave)
	{
		ClearSelect();
		_bLeaveAfterSave = bLeave;
		// Touch stays locked until OK or Cancel is chosen.
		_bTouchLock = true;
		_bSaveShow = true;

		_fmtSave = MakeFormation();
		_listPlayerSave = _scrSquadField.GetLineUpPlayers(_eLineUp);

		// fPrev is the strength of the stored line-up and fNext that of the snapshot; the colour
		// bonus comes from the screen's working colour.
		float fPrev = AMiscGame.GetFormationStrength(_eLineUp, SharedData.stTeamInfo.listPlayer);
		float fNext = AMiscGame.GetPlayFormationStrength(_eLineUp, _listPlayerSave, _fmtSave);
		int iTeamColor = GetTeamColor();
		float fPlus = AMiscGame.GetStrengthPlus(AMiscGame.GetTeamColorEffect(iTeamColor));
		_scrSquadPopupSave.MoveIn(_eLineUp, StringData.GetStringFromGameText(T3Lua.GetString("SSQUAD_POPUPSAVE", 1)), string.Empty,
			fPrev, fNext, fPlus, fPlus, _scrSquadMenuStrategy.GetAttackString(), _scrSquadMenuStrategy.GetDefenceString(),
			SquadTeamColor.GetTeamColorName(iTeamColor), IsSubUse(_scrSquadMenuSub._scrSquadMenuSub1), IsSubUse(_scrSquadMenuSub._scrSquadMenuSub2));
	}

	bool IsSubUse(SquadMenuSubItem scrItem)
	{
		// Before the panel is opened, the stored set is read, and only an enable value of 1 counts
		// as in use.
		if (_bSubInit)
			return !scrItem._bNotUse;
		vsmMatchFormation.PLAYER_AUTO_CHANGE_SET stSet = SharedData.stTeamInfo.GetFmtFormation(_eLineUp).stAutoChange.astAutoChangeSet[scrItem == _scrSquadMenuSub._scrSquadMenuSub1 ? 0 : 1];
		return null != stSet && 1 == stSet.iChangeSetEnabled;
	}

	// The line-up's team colour on this screen, saved with the line-up.
	int GetTeamColor()
	{
		return _iTeamColor;
	}

	// The stored formation with the pitch positions, overlaps and simple strategies of this screen.
	vsmMatchFormation.FmtFormation MakeFormation()
	{
		vsmMatchFormation.FmtFormation fmtPanel = _scrSquadMenuStrategy._FmtFormation;
		vsmMatchFormation.FmtFormation fmtFormation = AMiscGame.FmtFormationCopy(SharedData.stTeamInfo.GetFmtFormation(_eLineUp));
		// Both formations are copies of the stored one, so their overlap arrays have the same
		// length.
		for (int i = 0; i < fmtFormation.overlap.Length; ++i)
		{
			fmtFormation.overlap[i].ovrType = fmtPanel.overlap[i].ovrType;
			fmtFormation.overlap[i].ovrLoc.line = fmtPanel.overlap[i].ovrLoc.line;
			fmtFormation.overlap[i].ovrLoc.seq = fmtPanel.overlap[i].ovrLoc.seq;
		}
		fmtFormation.iAtkSimpleStrategyOption = fmtPanel.iAtkSimpleStrategyOption;
		fmtFormation.iDefSimpleStrategyOption = fmtPanel.iDefSimpleStrategyOption;
		SetLocation(fmtFormation);
		return fmtFormation;
	}

	void SetLocation(vsmMatchFormation.FmtFormation fmtFormation)
	{
		foreach (SquadField.STSquadFieldPlayer st in _scrSquadField._listPlayerField.Where(row => row._iTeamFormatIdx < 11))
		{
			vsmMatchFormation.FmtLocation stLoc = new vsmMatchFormation.FmtLocation();
			stLoc.line = (vsmMatchFormation.EFmtLocVertical)st._iType2IndexY;
			stLoc.seq = (vsmMatchFormation.EFmtLocHorizontal)st._iType2IndexX;
			fmtFormation.loc_normal[st._iTeamFormatIdx] = stLoc;
		}
	}

	void RequestSave()
	{
		// Without a connection, only the lock is released; _bChange stays true, so the edits
		// remain and can be saved later.
		if (!_loginNet._socket.IsConnected())
		{
			_bTouchLock = false;
			return;
		}

		AMisc.Progress(true, true);
		_loginNet.SetScene(this);
		// The count starts at 1 for the formation request and grows by one for each extra request;
		// each reply lowers it in ResponseSave.
		_iResponseWait = 1;

		byte[] abyFormation = AMiscGame.FmtEncodeFormation(_fmtSave);
		COut cLineUp = new COut();
		// The line-up goes as 8-byte player ids in the snapshot's order.
		for (int i = 0; i < _listPlayerSave.Count; ++i)
			cLineUp.AddUint64(_listPlayerSave[i].ui64PlayerID);
		byte[] abyLineUp = cLineUp.ToArray();
		_loginNet._kProxyCache.RequestTeamTacticAndPositionAndTeamColor(Defines.E_SERVICE.CACHE, (byte)_eLineUp,
			abyFormation.Length, abyFormation, abyLineUp.Length, abyLineUp, GetTeamColor());

		// Key players are sent only if the designation panel was initialised.
		if (_bSquadDesignationInit)
		{
			byte[] abyKeyPlayer = MakeKeyPlayer();
			++_iResponseWait;
			_loginNet._kProxyCache.RequestFixKeyPlayer(Defines.E_SERVICE.CACHE, (byte)_eLineUp, abyKeyPlayer.Length, abyKeyPlayer);
		}

		if (_bSubInit)
		{
			byte[] abyChange = MakeAutoChange();
			++_iResponseWait;
			_loginNet._kProxyCache.RequestTacticAutoChangeOption(Defines.E_SERVICE.CACHE, (byte)_eLineUp, abyChange.Length, abyChange);
		}
	}

	// One byte a key-player kind: the formation slot of the designated starter, or the "none" slot.
	byte[] MakeKeyPlayer()
	{
		// One byte per key-player kind, all set to none first. Designation i fills kind i with the
		// formation slot of that player; a player not on the pitch, or in slot 11 or above, stays
		// none. Example: designation 0 held by the player in slot 9 gives byte 0 = 9.
		byte[] aby = new byte[(int)vsmDetailTactics.KeyPlayer.eKeyPlayerKickerKind_Total];
		for (int i = 0; i < aby.Length; ++i)
			aby[i] = (byte)vsmDetailTactics.KeyPlayerIndex.eKeyPlayerIndex_None;

		for (int i = 0; i < _scrSquadDesignation._listSquadDesignation.Count && i < aby.Length; ++i)
		{
			Defines.STPlayer stPlayer = _scrSquadDesignation._listSquadDesignation[i]._stPlayer;
			SquadField.STSquadFieldPlayer st = null == stPlayer ? null : _scrSquadField.Find(stPlayer.ui64PlayerID);
			if (null != st && st._iTeamFormatIdx < 11)
				aby[i] = (byte)st._iTeamFormatIdx;
		}
		return aby;
	}

	// As LoginNet.ResponseTacticAutoChangeOption reads it: the all-enable byte, then per set its
	// enable byte and four option bytes. The screen edits the first two sets.
	byte[] MakeAutoChange()
	{
		vsmMatchFormation.PLAYER_AUTO_CHANGE stAutoChange = SharedData.stTeamInfo.GetFmtFormation(_eLineUp).stAutoChange;
		SquadMenuSubItem[] ascrItem = { _scrSquadMenuSub._scrSquadMenuSub1, _scrSquadMenuSub._scrSquadMenuSub2 };

		COut cOut = new COut();
		// If either panel set is in use, the all-enable byte is 1; otherwise the stored value is
		// kept.
		cOut.AddByte((byte)(ascrItem.Any(row => !row._bNotUse) ? 1 : stAutoChange.iIsAllOptionEnable));
		// The result is 1 + 5 × CHANGE_SET_MAX_IND bytes; the sets after the first two are copied
		// from the stored formation.
		for (int i = 0; i < (int)vsmMatchFormation.TACTIC_AUTO_CHANGE_CONST.CHANGE_SET_MAX_IND; ++i)
		{
			if (i < ascrItem.Length)
			{
				cOut.AddByte((byte)(ascrItem[i]._bNotUse ? 0 : 1));
				cOut.AddByte((byte)ascrItem[i]._iTimeIndex);
				cOut.AddByte((byte)ascrItem[i]._iHealthIndex);
				cOut.AddByte((byte)ascrItem[i]._iPosIndex);
				cOut.AddByte((byte)ascrItem[i]._iPosABIndex);
			}
			else
			{
				vsmMatchFormation.PLAYER_AUTO_CHANGE_SET stSet = stAutoChange.astAutoChangeSet[i];
				cOut.AddByte((byte)(null == stSet ? 0 : stSet.iChangeSetEnabled));
				// Only the first four options of a stored set are written.
				for (int j = 0; j < 4; ++j)
					cOut.AddByte((byte)(null == stSet ? 0 : stSet.iChangeOption[j]));
			}
		}
		return cOut.ToArray();
	}

	public void ResponseTeamTacticAndPositionAndTeamColor()
	{
		if (null != _fmtSave)
		{
			// The stored formation becomes a copy of the snapshot, so later edits to the snapshot
			// cannot change it.
			SharedData.stTeamInfo.listFmtFormation[(int)_eLineUp] = AMiscGame.FmtFormationCopy(_fmtSave);
			SharedData.stTeamInfo.SetTeamColor(_eLineUp, _iTeamColor);
			for (int i = 0; i < SharedData.stTeamInfo.listPlayer.Count; ++i)
			{
				Defines.STPlayer stPlayer = SharedData.stTeamInfo.listPlayer[i];
				Defines.STPlayer stSave = _listPlayerSave.Find(row => row.ui64PlayerID == stPlayer.ui64PlayerID);
				// Players not in the snapshot get formation index 100 for this line-up; the others
				// take their index from the snapshot.
				stPlayer.SetTeamFormation(_eLineUp, null == stSave ? 100 : stSave.GetTeamFormationIdx(_eLineUp));
			}
			// The preset id is saved to PlayerPrefs only after the server confirms.
			PlayerPrefs.SetInt("AUTOTACTICS_" + _eLineUp.ToString(), _dicAutoTacticsID[_eLineUp]);
		}
		ResponseSave();
	}

	public void ResponseFixKeyPlayer(byte byLineUp, int nLenKeyPlayerFormations, byte[] pchKeyPlayerFormations)
	{
		// The line-up comes from the reply, not from _eLineUp, and copying stops at the shorter of
		// the two lengths.
		vsmMatchFormation.FmtFormation fmtFormation = SharedData.stTeamInfo.GetFmtFormation((Defines.E_LINEUP)byLineUp);
		for (int i = 0; i < nLenKeyPlayerFormations && i < fmtFormation.iKeyPlayerUniqueIndex.Length; ++i)
			fmtFormation.iKeyPlayerUniqueIndex[i] = pchKeyPlayerFormations[i];
		ResponseSave();
	}

	public void ResponseTacticAutoChangeOption(Defines.STTacticAutoChangeOptions stData)
	{
		// Written into the open line-up (_eLineUp).
		vsmMatchFormation.PLAYER_AUTO_CHANGE stAutoChange = SharedData.stTeamInfo.GetFmtFormation(_eLineUp).stAutoChange;
		stAutoChange.iIsAllOptionEnable = stData._iIsAllOptionEnable;
		// The reply holds four of a set's six options: they go into the stored set, which keeps all six.
		for (int i = 0; i < stData._listChangeSet.Count && i < stAutoChange.astAutoChangeSet.Length; ++i)
		{
			stAutoChange.astAutoChangeSet[i].iChangeSetEnabled = stData._listChangeSet[i].iChangeSetEnabled;
			System.Array.Copy(stData._listChangeSet[i].iChangeOption, stAutoChange.astAutoChangeSet[i].iChangeOption, stData._listChangeSet[i].iChangeOption.Length);
		}
		ResponseSave();
	}

	// Each reply of a save lands here; the last one ends the save.
	void ResponseSave()
	{
		// Pre-decrement: with three requests the count goes 3, 2, 1, 0, and only the third reply
		// ends the save.
		if (0 < --_iResponseWait)
			return;

		// A reply that arrives when the count is already 0 (it drops below zero) also ends the
		// save, and the count is set back to 0.
		_iResponseWait = 0;
		AMisc.Progress(false, true);
		_bTouchLock = false;
		_bChange = false;
		AfterSave();
	}

	void DiscardChange()
	{
		_bTouchLock = false;
		// LoadLineUp reloads the stored line-up and clears _bChange; AfterSave then leaves the
		// scene or opens the pending line-up.
		LoadLineUp(_eLineUp);
		AfterSave();
	}

	void AfterSave()
	{
		if (_bLeaveAfterSave)
		{
			_bLeaveAfterSave = false;
			// The back action is removed before BackScene.
			SMainMenu._this.SetBackAction(null);
			SMainMenu._this.BackScene();
			return;
		}

		SMainMenu._this.SetBackAction(null);
		if (Defines.E_LINEUP.NONE != _eLineUpNext)
		{
			Defines.E_LINEUP eLineUp = _eLineUpNext;
			// The pending line-up is cleared before ChangeLineUp, and with _bChange now false,
			// ChangeLineUp loads it directly.
			_eLineUpNext = Defines.E_LINEUP.NONE;
			ChangeLineUp(eLineUp);
		}
	}

	// The server refused the team colour or the key players: the save stops and the screen shows
	// the stored line-up again.
	public void ErrorTeamColor()
	{
		ErrorSave();
	}

	public void ErrorDesignation()
	{
		_bSquadDesignationInit = false;
		ErrorSave();
	}

	void ErrorSave()
	{
		_iResponseWait = 0;
		_bTouchLock = false;
		// A pending leave or line-up change is cancelled, so the user stays on the current
		// line-up.
		_bLeaveAfterSave = false;
		_eLineUpNext = Defines.E_LINEUP.NONE;
		AMisc.Progress(false, true);
		// LoadLineUp drops the edits and clears _bChange.
		LoadLineUp(_eLineUp);
	}
	#endregion

	#region other replies
	// The server checked a line-up (after a card left it, for example): it is shown again as stored.
	public void ResponseLineUpCheck(byte byLineUp)
	{
		Defines.E_LINEUP eLineUp = (Defines.E_LINEUP)byLineUp;
		// The current line-up is reloaded only when it has no unsaved edits; the popup shows in
		// either case.
		if (eLineUp == _eLineUp && !_bChange)
			LoadLineUp(eLineUp);
		_scrSquadPopupLineup.MoveIn(eLineUp);
		_scrSquadPopupLineup.MoveOutTween();
	}

	public void ResponseReleasePlayer(int lDpoint, long i64PlayerID)
	{
		SharedData.stTeamInfo.iDPoint = lDpoint;
		// The card whose id matches is removed, and the line-up is rebuilt without it.
		SharedData.stTeamInfo.listPlayer.RemoveAll(row => (long)row.ui64PlayerID == i64PlayerID);
		LoadLineUp(_eLineUp);
		AMisc.Progress(false, true);
	}

	public void ResponseBuyItem(LoginNet.DelegateRunResponseBuyItems delRunResponseBuyItems, List<object> listParam)
	{
		_scrSquadMenuItem.Response();
		AMisc.Progress(false, true);
		// The caller's delegate runs after the panel is refreshed and the progress indicator is
		// closed.
		delRunResponseBuyItems();
	}

	// Item kind 21 on the selected player: his condition rises.
	void RequestUseItem()
	{
		Defines.STItemGroupList stGroup = _scrSquadMenuItem._stItemGroupListSelect;
		// A selected player and a group with at least one inventory row are needed; the first
		// row's slot is used.
		if (null == _scrSelect || null == stGroup || 0 == stGroup._listInven.Count || !_loginNet._socket.IsConnected())
			return;

		COut cOut = new COut();
		cOut.AddUint64(_scrSelect._stSquadFieldPlayer._stPlayer.ui64PlayerID);
		byte[] abyUse = cOut.ToArray();
		AMisc.Progress(true, true);
		_loginNet.SetScene(this);
		_loginNet._kProxyCache.RequestUseItem(Defines.E_SERVICE.CACHE, stGroup._listInven[0].sInvenSlotID, abyUse.Length, abyUse);
	}

	public void ResponseUseItemPlayerItem21(ulong ui64PlayerID, byte byABCondition, short sInvenSlotID, short sItemCount)
	{
		Defines.STPlayer stPlayer = SharedData.stTeamInfo.listPlayer.Find(row => row.ui64PlayerID == ui64PlayerID);
		if (null != stPlayer)
			stPlayer.iHealth = byABCondition;

		SquadField.STSquadFieldPlayer st = _scrSquadField.Find(ui64PlayerID);
		if (null != st)
		{
			// The old health is read before it is overwritten, so UpdateSquadPlayerHealth gets the
			// previous value.
			int iPrev = st._stPlayer.iHealth;
			st._stPlayer.iHealth = byABCondition;
			st._go.GetComponent<SquadPlayer>().UpdateSquadPlayerHealth(iPrev);
		}

		Defines.STInven stInven = SharedData.listInven.Find(row => row.sInvenSlotID == sInvenSlotID);
		if (null != stInven)
		{
			// A count of zero or below removes the inventory row.
			if (0 < sItemCount)
				stInven.sItemCount = sItemCount;
			else
				SharedData.listInven.Remove(stInven);
		}

		_scrSquadMenuItem.Response();
		AMisc.Progress(false, true);
	}
	#endregion
}
