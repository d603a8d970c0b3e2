/*
 * Drives the five-page strategy menu of the squad screen: a row of tab buttons, each tied to a
 * page whose open coroutine and close method sit at the same index in two parallel delegate lists
 * (0 auto, 1 team strategy, 2 overlapping, 3 designation, 4 substitutes). Tab touches go through
 * ChangeMenu, which closes the current page, passing it the page being opened, and then starts the
 * new page's coroutine. The _bMove flag is set by ChangeMenu and cleared at the end of each open
 * coroutine, so further tab touches are ignored while a switch runs. The page work itself is done
 * through the SSquad singleton and the SquadStrategyAuto panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SquadStrategy : PopupScene
{
	/// <summary>
	/// Page open handler. It runs as a coroutine so it can wait out _fDelay and the 0.5 s settle
	/// time before releasing _bMove.
	/// </summary>
	public delegate IEnumerator MenuIn();

	/// <summary>
	/// Page close handler. The argument is the page about to open, which lets pages 1 and 2 keep
	/// their shared strategy view when switching between each other.
	/// </summary>
	public delegate void MenuOut(int iPage);

	public SquadTeamColor _scrSquadTeamColor;

	public SquadStrategyAuto _scrSquadStrategyAuto;

	public List<T3BaseButton> _listButtonMenu;

	public List<T3DynamicFont> _listFontMenu;

	private bool _bMove;

	public bool _bSquadStrategyTeam;

	public bool _bSquadOverlapping;

	public bool _bSquadSub;

	public bool _bSquadDesignation;

	public bool _bSquadAuto;

	private bool _bSquadSubInit;

	private bool _bSquadAutoInit;

	/// <summary>
	/// Index of the page currently open, or -1 when none. It also indexes _listButtonMenu,
	/// _listMenuIn and _listMenuOut.
	/// </summary>
	private int _iPreviousPage = -1;

	/// <summary>
	/// Built once in Awake. The order of entries defines the page numbers used by ChangeMenu and
	/// OnTouchUp.
	/// </summary>
	private List<MenuIn> _listMenuIn;

	private List<MenuOut> _listMenuOut;

	public static SquadStrategy _this;

	private static GameObject _goPrefab;

	/// <summary>
	/// Seconds each open coroutine waits before showing its page. It is zeroed in MenuMoveIn and by
	/// SquadStrategyAuto.MoveOut(0).
	/// </summary>
	public float _fDelay;

	/// <summary>
	/// Set true by SquadStrategyAuto.Apply and ClearData, and set back to false when their Complete
	/// or ClearComplete coroutines finish.
	/// </summary>
	public bool _bAutoChange;

	/// <summary>
	/// Clears both static references, so a later InstantiatePrefab reloads the prefab and _this no
	/// longer points at this instance.
	/// </summary>
	public void DeDestroy()
	{
		_this = null;
		_goPrefab = null;
	}

	/// <summary>
	/// Returns null while STour._this exists, or when a scene object named "SquadStrategy" is
	/// already found. Otherwise it adds the cached prefab as a sub-scene of goParent. aParam is not
	/// read.
	/// </summary>
	public static SquadStrategy InstantiatePrefab(GameObject goParent, params object[] aParam)
	{
		if (null != STour._this)
		{
			return null;
		}
		if (_goPrefab == null)
		{
			_goPrefab = (GameObject)Resources.Load("prefab/Squad/SquadStrategy");
		}
		GameObject gameObject = GameObject.Find("SquadStrategy");
		SquadStrategy squadStrategy = null;
		if (!gameObject)
		{
			squadStrategy = (SquadStrategy)SMainMenu._this.AddSubScene(goParent, _goPrefab);
		}
		return squadStrategy;
	}

	public override void Awake()
	{
		base.Awake();
		_iPreviousPage = -1;
		_this = this;
		// Labels are bound by position, so _listFontMenu needs at least five entries.
		AMiscGame.SetGameText(_listFontMenu[0], 408);
		AMiscGame.SetGameText(_listFontMenu[1], 434);
		AMiscGame.SetGameText(_listFontMenu[2], 407);
		AMiscGame.SetGameText(_listFontMenu[3], 410);
		AMiscGame.SetGameText(_listFontMenu[4], 1048);
		if (_listMenuIn == null)
		{
			_listMenuIn = new List<MenuIn>();
			_listMenuIn.Add(OpenAuto);
			_listMenuIn.Add(OpenStrategyTeam);
			_listMenuIn.Add(OpenOverlapping);
			_listMenuIn.Add(OpenDesignation);
			_listMenuIn.Add(OpenSub);
		}
		if (_listMenuOut == null)
		{
			_listMenuOut = new List<MenuOut>();
			_listMenuOut.Add(CloseAuto);
			_listMenuOut.Add(CloseStrategyTeam);
			_listMenuOut.Add(CloseOverlapping);
			_listMenuOut.Add(CloseDesignation);
			_listMenuOut.Add(CloseSub);
		}
	}

	/// <summary>
	/// Resets the tab row and slides each button from y 0 up to y 60. Start times are staggered by
	/// 0.1 s from 0.8 s, so button 0 starts at 0.8 s and button 3 at 1.1 s. It then opens the auto
	/// page through ChangeMenu(0).
	/// </summary>
	public void MenuMoveIn()
	{
		base.gameObject.transform.localScale = Vector3.one;
		_iPreviousPage = -1;
		_fDelay = 0f;
		float num = 0.8f;
		for (int i = 0; i < _listButtonMenu.Count; i++)
		{
			if (_iPreviousPage == i)
			{
				_listButtonMenu[i].SetChecked(true);
			}
			else
			{
				_listButtonMenu[i].SetChecked(false);
			}
			_listButtonMenu[i].transform.localPosition = new Vector3(_listButtonMenu[i].transform.localPosition.x, 0f, _listButtonMenu[i].transform.localPosition.z);
			iTween.MoveTo(_listButtonMenu[i].gameObject, iTween.Hash("y", 60f, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", num, "time", 0.4f));
			num += 0.1f;
		}
		AMisc.Progress(false, true);
		ChangeMenu(0);
	}

	/// <summary>
	/// Snaps all tab buttons back to y 0 and closes the open page. The close handler receives the
	/// page's own index, so the page-1/page-2 exception inside the handlers never applies here.
	/// </summary>
	public void MenuMoveOut()
	{
		for (int i = 0; i < _listButtonMenu.Count; i++)
		{
			iTween.Stop(_listButtonMenu[i].gameObject);
			_listButtonMenu[i].transform.localPosition = new Vector3(_listButtonMenu[i].transform.localPosition.x, 0f, _listButtonMenu[i].transform.localPosition.z);
		}
		if (_iPreviousPage != -1)
		{
			if (_iPreviousPage == 2 || _iPreviousPage == 1)
			{
				SSquad._this._scrSquadMenuStrategy.MoveOut();
			}
			_listMenuOut[_iPreviousPage](_iPreviousPage);
			_listButtonMenu[_iPreviousPage].SetChecked(false);
		}
	}

	/// <summary>
	/// Precondition: iPage is in 0..4. _iPreviousPage is updated right after the coroutine starts,
	/// so the next switch closes this page even while its open coroutine is still waiting.
	/// </summary>
	private void ChangeMenu(int iPage)
	{
		AMisc.Progress(true, true);
		_bMove = true;
		if (_iPreviousPage != -1)
		{
			_listMenuOut[_iPreviousPage](iPage);
			_listButtonMenu[_iPreviousPage].SetChecked(false);
		}
		_listButtonMenu[iPage].SetChecked(true);
		StartCoroutine(_listMenuIn[iPage]());
		_iPreviousPage = iPage;
	}

	/// <summary>
	/// Each tag maps to one page and is ignored when that page is already open, so re-tapping the
	/// current tab does nothing: 7202→0, 7201→1, 7200→2, 8791→3, 8708→4.
	/// </summary>
	public void OnTouchUp(T3BaseButton button)
	{
		if (_bMove)
		{
			return;
		}
		switch (button.iTag)
		{
		case 7200:
			if (!_bSquadOverlapping)
			{
				ChangeMenu(2);
			}
			break;
		case 7201:
			if (!_bSquadStrategyTeam)
			{
				ChangeMenu(1);
			}
			break;
		case 7202:
			if (!_bSquadAuto)
			{
				ChangeMenu(0);
			}
			break;
		case 8708:
			if (!_bSquadSub)
			{
				ChangeMenu(4);
			}
			break;
		case 8791:
			if (!_bSquadDesignation)
			{
				ChangeMenu(3);
			}
			break;
		}
	}

	private IEnumerator OpenStrategyTeam()
	{
		yield return new WaitForSeconds(_fDelay);
		_bSquadStrategyTeam = true;
		SSquad._this._scrSquadMenuStrategy.EnterStrategyTeam();
		yield return new WaitForSeconds(0.5f);
		_bMove = false;
		AMisc.Progress(false, true);
	}

	private void CloseStrategyTeam(int iPage)
	{
		_bSquadStrategyTeam = false;
		SSquad._this._scrSquadMenuStrategy.StrategyOut();
		// Page 2 uses the same strategy view, so its MoveOut is skipped when switching straight to
		// overlapping.
		if (iPage != 2)
		{
			SSquad._this._scrSquadMenuStrategy.MoveOut();
		}
	}

	private IEnumerator OpenOverlapping()
	{
		yield return new WaitForSeconds(_fDelay);
		_bSquadOverlapping = true;
		SSquad._this._scrSquadMenuStrategy.EnterOverlapping();
		yield return new WaitForSeconds(0.5f);
		_bMove = false;
		AMisc.Progress(false, true);
	}

	private void CloseOverlapping(int iPage)
	{
		_bSquadOverlapping = false;
		SSquad._this._scrSquadMenuStrategy.OverlappingOut();
		// Mirrors CloseStrategyTeam: the shared view is kept when switching straight to page 1.
		if (iPage != 1)
		{
			SSquad._this._scrSquadMenuStrategy.MoveOut();
		}
	}

	private IEnumerator OpenDesignation()
	{
		yield return new WaitForSeconds(_fDelay);
		_bSquadDesignation = true;
		// The designation view is initialised only the first time it is opened.
		// SquadStrategyAuto.Complete and ClearComplete share this same flag on SSquad.
		if (!SSquad._this._bSquadDesignationInit)
		{
			SSquad._this._bSquadDesignationInit = true;
			SSquad._this._scrSquadDesignation.Init(SSquad._this._bSquadDesignationInit);
		}
		SSquad._this.EnterDesignation();
		// While designation is open, the back action returns to the menu through BackDesignation.
		SMainMenu._this.SetBackAction(BackDesignation);
		// Tab buttons are parked at y 0 with their tweens stopped, and BackDesignation slides them
		// back up.
		for (int i = 0; i < _listButtonMenu.Count; i++)
		{
			iTween.Stop(_listButtonMenu[i].gameObject);
			_listButtonMenu[i].transform.localPosition = new Vector3(_listButtonMenu[i].transform.localPosition.x, 0f, _listButtonMenu[i].transform.localPosition.z);
		}
		yield return new WaitForSeconds(0.5f);
		_bMove = false;
		AMisc.Progress(false, true);
	}

	/// <summary>
	/// Replays the tab slide-in with no initial delay (0, 0.1, 0.2 s and so on). It then switches
	/// to the auto page, which runs CloseDesignation, restores SSquad's own back action and returns
	/// false.
	/// </summary>
	private bool BackDesignation()
	{
		float num = 0f;
		for (int i = 0; i < _listButtonMenu.Count; i++)
		{
			if (_iPreviousPage == i)
			{
				_listButtonMenu[i].SetChecked(true);
			}
			else
			{
				_listButtonMenu[i].SetChecked(false);
			}
			_listButtonMenu[i].transform.localPosition = new Vector3(_listButtonMenu[i].transform.localPosition.x, 0f, _listButtonMenu[i].transform.localPosition.z);
			iTween.MoveTo(_listButtonMenu[i].gameObject, iTween.Hash("y", 60f, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", num, "time", 0.4f));
			num += 0.1f;
		}
		ChangeMenu(0);
		SMainMenu._this.SetBackAction(SSquad._this.BackActionMenuStrategy);
		return false;
	}

	private void CloseDesignation(int iPage)
	{
		_bSquadDesignation = false;
		SSquad._this.BackActionDesignation();
		SSquad._this._scrSquadMenuStrategy.SetData(SSquad._this._scrSquadMenuStrategy._FmtFormation);
		SSquad._this._scrSquadDesignation.MoveOut();
	}

	private IEnumerator OpenSub()
	{
		yield return new WaitForSeconds(_fDelay);
		_bSquadSub = true;
		if (!_bSquadSubInit)
		{
			_bSquadSubInit = true;
			SSquad._this._scrSquadMenuSub.gameObject.SetActive(true);
		}
		// Loads the saved formation for the current line-up. Its first two auto-change sets fill
		// the two substitute panels.
		vsmMatchFormation.FmtFormation vsmFormation = SharedData.stTeamInfo.GetFmtFormation(SSquad._this._eLineUp);
		SSquad._this._scrSquadMenuSub._scrSquadMenuSub1.InitSquadMenuSubItem(1, vsmFormation.stAutoChange.astAutoChangeSet[0]);
		SSquad._this._scrSquadMenuSub._scrSquadMenuSub2.InitSquadMenuSubItem(2, vsmFormation.stAutoChange.astAutoChangeSet[1]);
		SSquad._this._scrSquadMenuSub.MoveIn();
		SSquad._this.EnterSub();
		yield return new WaitForSeconds(0.5f);
		_bMove = false;
		AMisc.Progress(false, true);
	}

	private void CloseSub(int iPage)
	{
		_bSquadSub = false;
		SSquad._this._scrSquadMenuSub.MoveOut();
	}

	private IEnumerator OpenAuto()
	{
		yield return new WaitForSeconds(_fDelay);
		_bSquadAuto = true;
		// The first open only activates the object, whose Start runs ListInit. Later opens call
		// ListInit directly, so the list is rebuilt on every open.
		if (!_bSquadAutoInit)
		{
			_bSquadAutoInit = true;
			_scrSquadStrategyAuto.gameObject.SetActive(true);
		}
		else
		{
			_scrSquadStrategyAuto.ListInit();
		}
		_scrSquadStrategyAuto.MoveIn(TWEEN_TIME);
		yield return new WaitForSeconds(0.5f);
		_bMove = false;
		AMisc.Progress(false, true);
	}

	private void CloseAuto(int iPage)
	{
		_bSquadAuto = false;
		_scrSquadStrategyAuto.MoveOut();
	}
}
