/*
 * Shows the auto-tactics picker: twenty preset strategies split into an attack list (indexes 0–9)
 * and a defence list (10–19), each fed by its own EfficientAdapter into a shuttle list view.
 * Selecting a cell checks it, unchecks the previous pick, and shows the pick's description with a
 * setup button whose tag depends on whether it is the preset already applied. Apply stores the
 * chosen preset's formation and index on the SSquad singleton, while ClearData rebuilds a
 * formation from positions snapshotted in Init. Both slide the panel out and hand over to SSquad.
 * Complete and ClearComplete then refresh the strategy views and release the touch lock after 0.6
 * s.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SquadStrategyAuto : PopupScene
{
	/// <summary>
	/// Adapter for one side's shuttle list. _iSide 1 is attack and 2 is defence, and the side
	/// changes how cells number their images and labels.
	/// </summary>
	public class EfficientAdapter : T3BaseShuttleAdapter
	{
		private List<Defines.STAutoStrategy> _listData;

		private int _iSide;

		/// <summary>
		/// Every view created by getShuttleView. They are kept so SetData can uncheck them and
		/// SelectData can find the button holding a given strategy.
		/// </summary>
		private List<GameObject> _listGo = new List<GameObject>();

		public void OnDestroy()
		{
			_listData.Clear();
		}

		/// <summary>
		/// Unchecks and forgets all views made so far before swapping in the new data and side.
		/// </summary>
		public void SetData(List<Defines.STAutoStrategy> listData, int side)
		{
			for (int i = 0; i < _listGo.Count; i++)
			{
				_listGo[i].GetComponent<T3BaseButton>().SetChecked(false);
			}
			_listGo.Clear();
			_listData = listData;
			_iSide = side;
		}

		public List<Defines.STAutoStrategy> GetData()
		{
			return _listData;
		}

		public List<GameObject> GetListGo()
		{
			return _listGo;
		}

		public override int getCount()
		{
			return _listData.Count;
		}

		public override int getShuttleCount()
		{
			return 10;
		}

		public override int getShuttleSeekJump()
		{
			return 1;
		}

		public override int getShuttleWidth()
		{
			return 200;
		}

		/// <summary>
		/// The prototype is loaded once into the caller's ref slot and reused. Each copy is named
		/// from side and shuttle index, for example "AutoStrategy13" for side 1, shuttle 3.
		/// </summary>
		public override GameObject getShuttleView(ref GameObject goProto, int iShuttleIdx)
		{
			if (null == goProto)
			{
				goProto = (GameObject)Resources.Load("prefab/Squad/SquadAutoStrategy");
			}
			GameObject gameObject = UnityEngine.Object.Instantiate(goProto) as GameObject;
			gameObject.name = $"AutoStrategy{_iSide}{iShuttleIdx}";
			_listGo.Add(gameObject);
			return gameObject;
		}

		/// <summary>
		/// Binds the row at iPosition to the view in slot iShuttleIdx, then yields one frame.
		/// </summary>
		public override IEnumerator getShuttleIn(exSprite spriteParent, int iShuttleIdx, int iPosition)
		{
			SetCell(spriteParent, _listData[iPosition], iShuttleIdx);
			yield return null;
		}

		/// <summary>
		/// Ties the strategy to the cell's button, derives its per-side _iID, picks images and
		/// label, and restores the checked and applied state.
		/// </summary>
		private void SetCell(exSpriteBase spriteCell, Defines.STAutoStrategy stData, int iShuttleIdx)
		{
			T3SpriteButton component = spriteCell.GetComponent<T3SpriteButton>();
			if (null != component)
			{
				component._obj = stData;
				component.iTag = 10000;
			}
			// _iID runs 0–9 on both sides; for example, index 13 on the defence side gives ID 3.
			if (_iSide == 1)
			{
				stData._iID = stData._iIndex;
			}
			else if (_iSide == 2)
			{
				stData._iID = stData._iIndex - 10;
			}
			// ID 3 gives the image number "04" through the D2 format.
			string arg = $"Images/Squad/squad_bt_auto{stData._iID + 1:D2}_n";
			string arg2 = $"Images/Squad/squad_bt_auto{stData._iID + 1:D2}_b";
			string arg3 = $"Images/Squad/squad_bt_auto{stData._iID + 1:D2}_r";
			// Side 1 uses the _r images and side 2 the _b images for the second and third states.
			if (_iSide == 1)
			{
				component.SetImage(arg, arg3, arg3, string.Empty);
			}
			else if (_iSide == 2)
			{
				component.SetImage(arg, arg2, arg2, string.Empty);
			}
			component.SetChecked(stData._bCheck);
			// The cell holding the applied preset is reselected when it is bound, which checks it
			// and shows its description.
			if (SquadStrategyAuto._this._iSaveAutoIndex != -1 && SquadStrategyAuto._this._iSaveAutoIndex == stData._iIndex)
			{
				SquadStrategyAuto._this.SelectData(component);
			}
			// Labels come from text 1053 + ID, so attack and defence cells with the same ID (for
			// example indexes 3 and 13) both show text 1056.
			AMisc.SetTextDynamic($"{spriteCell.name}/font", AMiscGame.GetGameText(1053 + stData._iID));
		}
	}

	public GameObject _goBG;

	public List<Defines.STAutoStrategy> _listAutoStrategy;

	public T3ListViewShuttleVertical _listViewAttack;

	public T3ListViewShuttleVertical _listViewDefence;

	public T3BaseButton _buttonSteup;

	public T3BaseButton _buttonSteupNone;

	public GameObject _goAttack;

	public GameObject _goDefence;

	public T3BaseButton _fontAttackTitle;

	public T3BaseButton _fontDefenceTitle;

	public T3DynamicFont _fontDocTitle;

	public T3DynamicFont _fontDocContent;

	/// <summary>
	/// Set true when a preset other than the applied one is picked.
	/// </summary>
	public bool _bDataIn;

	private EfficientAdapter _adapterAttack = new EfficientAdapter();

	private EfficientAdapter _adapterDefence = new EfficientAdapter();

	/// <summary>
	/// Strategy currently picked. _btnSelectData holds its button when that reference is still
	/// known.
	/// </summary>
	private Defines.STAutoStrategy _stSelectData;

	public T3BaseButton _btnSelectData;

	/// <summary>
	/// Index of the preset applied for this line-up, or -1 when none. It is read from SSquad in
	/// Init and updated by Apply and ClearData.
	/// </summary>
	private int _iSaveAutoIndex = -1;

	public static SquadStrategyAuto _this = null;

	/// <summary>
	/// Grid positions of the 11 field players captured by tmpLocSetting. ClearData uses them to
	/// rebuild a formation without the preset.
	/// </summary>
	public vsmMatchFormation.FmtLocation[] tmpBeforeLoc = new vsmMatchFormation.FmtLocation[11];

	private vsmMatchFormation.FmtFormation tmpBeforeFormation;

	public override void Awake()
	{
		_this = this;
	}

	public override void Start()
	{
		ListInit();
	}

	/// <summary>
	/// Rebuilds all twenty entries from scratch, so earlier check states are dropped. Indexes below
	/// 10 go to the attack adapter as side 1, and the rest go to defence as side 2.
	/// </summary>
	public void ListInit()
	{
		_stSelectData = null;
		_btnSelectData = null;
		if (_listAutoStrategy != null)
		{
			_listAutoStrategy.Clear();
		}
		_listAutoStrategy = new List<Defines.STAutoStrategy>();
		_listViewAttack.SetAdapter(_adapterAttack);
		_listViewDefence.SetAdapter(_adapterDefence);
		if (_listAutoStrategy.Count == 0)
		{
			for (int i = 0; i < 20; i++)
			{
				_listAutoStrategy.Add(new Defines.STAutoStrategy(i));
			}
			_adapterAttack.SetData((from row in _listAutoStrategy
				where 10 > row._iIndex
				select row).ToList(), 1);
			_adapterDefence.SetData((from row in _listAutoStrategy
				where 10 <= row._iIndex
				select row).ToList(), 2);
			_adapterAttack.notifyDataSetChanged(true);
			_adapterDefence.notifyDataSetChanged(true);
		}
		Init();
	}

	/// <summary>
	/// The description falls back to text entry 1000 until something is picked. The setup button
	/// stays hidden while SSquad has no data set, and player positions are re-snapshotted on every
	/// call.
	/// </summary>
	public void Init()
	{
		_fontAttackTitle.SetText("font", AMiscGame.GetGameText(1049));
		_fontDefenceTitle.SetText("font", AMiscGame.GetGameText(1050));
		_buttonSteup.SetText("font", AMiscGame.GetGameText(1051));
		_buttonSteupNone.SetText("font", AMiscGame.GetGameText(1051));
		AMisc.SetTextDynamic(_fontDocTitle, StringData.dicAutoStrategyText[1000].GetName());
		AMisc.SetTextDynamic(_fontDocContent, StringData.dicAutoStrategyText[1000].GetDescription());
		// When the dictionary has no entry for the line-up, the previous _iSaveAutoIndex is kept.
		if (SSquad._this._dicAutoTacticsID.ContainsKey(SSquad._this._eLineUp))
		{
			_iSaveAutoIndex = SSquad._this._dicAutoTacticsID[SSquad._this._eLineUp];
		}
		if (!SSquad._this._bDataSet)
		{
			_buttonSteup.gameObject.SetActive(false);
		}
		tmpLocSetting();
	}

	public void MoveIn(float fDelay)
	{
		ListIn(fDelay);
		BgIn(fDelay);
	}

	private void ListIn(float fDelay)
	{
		iTween.MoveTo(_goAttack, iTween.Hash("x", 0, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", fDelay, "time", 0.4f));
		iTween.MoveTo(_goDefence, iTween.Hash("x", 0, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", fDelay, "time", 0.4f));
	}

	private void BgIn(float fDelay)
	{
		iTween.MoveTo(_goBG, iTween.Hash("y", 0, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", fDelay, "time", 0.4f));
	}

	/// <summary>
	/// Slides the lists out sideways (±350) and the background down to −700. Setting 0 is a plain
	/// close that clears the pick. Setting 1 follows Apply and setting 2 follows ClearData, each
	/// handing over to SSquad through Invoke.
	/// </summary>
	public void MoveOut(int setting = 0)
	{
		iTween.MoveTo(_goAttack, iTween.Hash("x", -350, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "time", 0.4f));
		iTween.MoveTo(_goDefence, iTween.Hash("x", 350, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "time", 0.4f));
		iTween.MoveTo(_goBG, iTween.Hash("y", -700, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "time", 0.4f));
		if (setting == 0)
		{
			if (_stSelectData != null)
			{
				_stSelectData._bCheck = false;
			}
			if (_btnSelectData != null)
			{
				_btnSelectData.SetChecked(false);
				_btnSelectData = null;
			}
			// The tween has only just started, so y is still −700 only when the background was
			// already down before this call.
			if (_goBG.transform.localPosition.y == -700f)
			{
				SSquad._this._scrSquadMenuStrategy.sprArrowClean();
				SSquad._this._scrSquadMenuStrategy.OverlappingOut();
				SSquad._this._scrSquadMenuStrategy.FieldBGout();
			}
			SquadStrategy._this._fDelay = 0f;
		}
		else if (setting == 1)
		{
			// Invoke with 0 delay defers the SSquad call instead of running it inside MoveOut.
			Invoke("OpenMenuAuto", 0f);
		}
		else if (setting == 2)
		{
			Invoke("OpenMenuClear", 0f);
		}
	}

	private void OpenMenuAuto()
	{
		SSquad._this.OpenAutoTactics();
	}

	private void OpenMenuClear()
	{
		SSquad._this.OpenClearTactics();
	}

	/// <summary>
	/// Brings the background back if it was down, marks the pick, and shows its text from key index
	/// + 1 (index 0 → key 1).
	/// </summary>
	private void ChangeDoc(Defines.STAutoStrategy stData)
	{
		if (_goBG.transform.localPosition.y == -700f)
		{
			SSquad._this._scrSquadMenuStrategy.sprArrowClean();
			SSquad._this._scrSquadMenuStrategy.OverlappingOut();
			SSquad._this._scrSquadMenuStrategy.FieldBGout();
			BgIn(0f);
		}
		_stSelectData = stData;
		_stSelectData._bCheck = true;
		AMisc.SetTextDynamic(_fontDocTitle, StringData.dicAutoStrategyText[stData._iIndex + 1].GetName());
		AMisc.SetTextDynamic(_fontDocContent, StringData.dicAutoStrategyText[stData._iIndex + 1].GetDescription());
		// A new choice gets tag 30000 with text 1051. When the pick is already the applied preset,
		// it gets tag 30001 with text 1052.
		if (_iSaveAutoIndex != stData._iIndex)
		{
			_bDataIn = true;
			_buttonSteup.gameObject.SetActive(true);
			_buttonSteup.SetChecked(false);
			_buttonSteup.SetText("font", AMiscGame.GetGameText(1051));
			_buttonSteup.iTag = 30000;
		}
		else
		{
			_buttonSteup.SetChecked(false);
			_buttonSteup.SetText("font", AMiscGame.GetGameText(1052));
			_buttonSteup.iTag = 30001;
		}
	}

	private void CheckButton(T3BaseButton button)
	{
		_btnSelectData = button;
		_btnSelectData.SetChecked(true);
	}

	/// <summary>
	/// A different strategy may have been picked earlier but its button reference dropped, as
	/// MoveOut(0) does. In that case the button is found by scanning both adapters' views for the
	/// matching index.
	/// </summary>
	public void SelectData(T3BaseButton button)
	{
		Defines.STAutoStrategy stAutoStrategy = (Defines.STAutoStrategy)button._obj;
		if (_stSelectData != null && _stSelectData._iIndex != stAutoStrategy._iIndex)
		{
			if (null != _btnSelectData)
			{
				_stSelectData._bCheck = false;
				_btnSelectData.SetChecked(false);
			}
			else
			{
				List<GameObject> listGo = _adapterAttack.GetListGo();
				List<GameObject> listGo2 = _adapterDefence.GetListGo();
				for (int i = 0; i < listGo.Count; i++)
				{
					T3BaseButton component = listGo[i].GetComponent<T3BaseButton>();
					Defines.STAutoStrategy stAutoStrategy2 = (Defines.STAutoStrategy)component._obj;
					if (_stSelectData._iIndex == stAutoStrategy2._iIndex)
					{
						_btnSelectData = component;
						_btnSelectData.SetChecked(false);
						_stSelectData._bCheck = false;
						break;
					}
				}
				// Attack and defence indexes do not overlap, so at most one of the two scans finds
				// a match.
				for (int j = 0; j < listGo2.Count; j++)
				{
					T3BaseButton component2 = listGo2[j].GetComponent<T3BaseButton>();
					Defines.STAutoStrategy stAutoStrategy3 = (Defines.STAutoStrategy)component2._obj;
					if (_stSelectData._iIndex == stAutoStrategy3._iIndex)
					{
						_btnSelectData = component2;
						_btnSelectData._bChecked = false;
						_stSelectData._bCheck = false;
						break;
					}
				}
			}
		}
		CheckButton(button);
		ChangeDoc(stAutoStrategy);
	}

	/// <summary>
	/// Does nothing while no preset is applied.
	/// </summary>
	public void ClearData()
	{
		if (_iSaveAutoIndex == -1)
		{
			return;
		}
		SSquad._this._scrSquadMenuStrategy.ClearOverlapping();
		vsmMatchFormation.FmtFormation fmtFormation = new vsmMatchFormation.FmtFormation();
		// Each saved position goes to the slot given by that field player's _iTeamFormatIdx, and
		// all 11 overlap entries are reset to type none.
		for (int i = 0; i < 11; i++)
		{
			fmtFormation.loc_normal[SSquad._this._scrSquadField._listPlayerField[i]._iTeamFormatIdx] = tmpBeforeLoc[i];
			fmtFormation.overlap[i] = new vsmMatchFormation.FmtOverlapping();
			fmtFormation.overlap[i].ovrLoc.line = vsmMatchFormation.EFmtLocVertical.eFmtLocVerticalFW;
			fmtFormation.overlap[i].ovrLoc.seq = vsmMatchFormation.EFmtLocHorizontal.eFmtLocLeft;
			fmtFormation.overlap[i].ovrType = vsmMatchFormation.EFmtOverlapType.eFmtOvrTypeNone;
		}
		SSquad._this._scrSquadMenuStrategy._FmtFormation = fmtFormation;
		// Marks the line-up as having no auto tactics: FIRST writes AUTOTACTICS_LEAGUE and SECOND
		// writes AUTOTACTICS_FREE.
		if (SSquad._this._eLineUp == Defines.E_LINEUP.FIRST)
		{
			PlayerPrefs.SetInt("AUTOTACTICS_LEAGUE", -1);
		}
		else if (SSquad._this._eLineUp == Defines.E_LINEUP.SECOND)
		{
			PlayerPrefs.SetInt("AUTOTACTICS_FREE", -1);
		}
		// The dictionary entry is then reread from the key "AUTOTACTICS_" plus the line-up enum
		// name, giving -1 when that key is absent.
		if (SSquad._this._dicAutoTacticsID.ContainsKey(SSquad._this._eLineUp))
		{
			SSquad._this._dicAutoTacticsID[SSquad._this._eLineUp] = PlayerPrefs.GetInt("AUTOTACTICS_" + SSquad._this._eLineUp.ToString(), -1);
			_iSaveAutoIndex = SSquad._this._dicAutoTacticsID[SSquad._this._eLineUp];
		}
		SquadStrategy._this._bAutoChange = true;
		MoveOut(2);
	}

	/// <summary>
	/// Copies each field player's grid X and Y into seq and line of a fresh location.
	/// </summary>
	private void tmpLocSetting()
	{
		for (int i = 0; i < 11; i++)
		{
			tmpBeforeLoc[i] = new vsmMatchFormation.FmtLocation();
			tmpBeforeLoc[i].seq = (vsmMatchFormation.EFmtLocHorizontal)SSquad._this._scrSquadField._listPlayerField[i]._iType2IndexX;
			tmpBeforeLoc[i].line = (vsmMatchFormation.EFmtLocVertical)SSquad._this._scrSquadField._listPlayerField[i]._iType2IndexY;
		}
	}

	/// <summary>
	/// Precondition: a strategy has been picked, so _stSelectData is not null.
	/// </summary>
	public void Apply()
	{
		int iIndex = _stSelectData._iIndex;
		SSquad._this._scrSquadMenuStrategy._FmtFormation = SSquad._this.GetFmtFormation(iIndex);
		_iSaveAutoIndex = _stSelectData._iIndex;
		if (SSquad._this._dicAutoTacticsID.ContainsKey(SSquad._this._eLineUp))
		{
			SSquad._this._dicAutoTacticsID[SSquad._this._eLineUp] = _iSaveAutoIndex;
		}
		SquadStrategy._this._bAutoChange = true;
		SSquad._this._bDataSet = true;
		MoveOut(1);
	}

	/// <summary>
	/// Runs after auto tactics are applied. Designation is initialised on first use and re-enabled
	/// otherwise, then auto-designation runs and the strategy view is refreshed from the new
	/// formation. The touch lock and _bAutoChange are released after 0.6 s.
	/// </summary>
	public IEnumerator Complete()
	{
		if (!SSquad._this._bSquadDesignationInit)
		{
			SSquad._this._bSquadDesignationInit = true;
			SSquad._this._scrSquadDesignation.Init(SSquad._this._bSquadDesignationInit);
		}
		else
		{
			SSquad._this._scrSquadDesignation.SetEnable();
		}
		SSquad._this._scrSquadDesignation.doAutoDesignation(true);
		SSquad._this._scrSquadMenuStrategy.SetData(SSquad._this._scrSquadMenuStrategy._FmtFormation);
		SSquad._this._scrSquadMenuStrategy.InitOverlapping();
		SSquad._this._scrSquadMenuStrategy.OverlappingIn();
		SSquad._this._scrSquadMenuStrategy.sprArrowIn();
		SSquad._this._scrSquadMenuStrategy.FieldBGIn();
		ListIn(0f);
		yield return new WaitForSeconds(0.6f);
		SSquad._this._bTouchLock = false;
		SquadStrategy._this._bAutoChange = false;
	}

	/// <summary>
	/// Counterpart for clearing. It resets player selection, refreshes the strategy view, then
	/// rebuilds the list through ListInit, which also re-snapshots positions and rereads the saved
	/// index, and slides the list in at once.
	/// </summary>
	public IEnumerator ClearComplete()
	{
		if (!SSquad._this._bSquadDesignationInit)
		{
			SSquad._this._bSquadDesignationInit = true;
			SSquad._this._scrSquadDesignation.Init(SSquad._this._bSquadDesignationInit);
		}
		else
		{
			SSquad._this._scrSquadDesignation.SetEnable();
		}
		SSquad._this._scrSquadDesignation.SquadPlayerSelectInit();
		SSquad._this._scrSquadMenuStrategy.SetData(SSquad._this._scrSquadMenuStrategy._FmtFormation);
		SSquad._this._scrSquadMenuStrategy.InitOverlapping();
		ListInit();
		MoveIn(0f);
		yield return new WaitForSeconds(0.6f);
		SSquad._this._bTouchLock = false;
		SquadStrategy._this._bAutoChange = false;
	}
}
