/*
 * Base for tabbed card popups with up to three tab buttons and three panels, switched and animated
 * by setting localPosition x directly. MoveIn opens the popup on tab 1 for a player and calls the
 * SetItemGroupList hook, and 0.2 seconds later MoveIn2 places the tab buttons at x 210, panel 1 at
 * -1020 and the other panels at 1300. ChangeTab moves the chosen panel into place, and MoveOut
 * slides the buttons to -700 and the panels to 1300 before MoveOutTweenEnd hides the object unless
 * _bMoveIn has been set again. The third tab and panel are optional and null-checked in most
 * places; SetItemGroupList, Response, Error, Action and End are empty hooks for subclasses.
 */
using System;
using UnityEngine;


public class CardMenu : PopupScene
{
	/// <summary>
	/// The tab buttons; _btnTab3 may be null when a menu has only two tabs.
	/// </summary>
	public T3BaseButton _btnTab1;				public T3BaseButton _btnTab2;				public T3BaseButton _btnTab3;				
	public T3DynamicFont _dfontTab1;
	public T3DynamicFont _dfontTab2;
	public T3DynamicFont _dfontTab3;
	
	public GameObject _goPenel1;				public GameObject _goPenel2;				public GameObject _goPenel3;				
	/// <summary>
	/// _bMoveIn is true from MoveIn until MoveOut and guards MoveOutTweenEnd; _iSelectType is the
	/// current tab, 1 to 3.
	/// </summary>
	protected Defines.STPlayer _stPlayer;					protected bool _bMoveIn = false;		protected int _iSelectType = 1;		
	public virtual void MoveIn(Defines.STPlayer stPlayer)
	{
		// The status-bar help button stays hidden while this menu is open; MoveOut shows it again.
		SMainMenu._this._scrStatusBar._btnHelp.gameObject.SetActive(false);
		_bMoveIn = true;
		gameObject.SetActive(true);
		_stPlayer = stPlayer;
		// Reset to tab 1 before the hook runs, so a reopened menu never starts on the tab left
		// from last time.
		_iSelectType = 1;
		SetItemGroupList();
		_btnTab1.SetChecked(true);
		_btnTab2.SetChecked(false);
		if(null != _btnTab3)
			_btnTab3.SetChecked(false);
		
		// Panel 2 is pushed to 1300 straight away and again in MoveIn2, so it stays at that x
		// during the 0.2 second delay.
		_goPenel2.transform.localPosition = new Vector3(1300, _goPenel2.transform.localPosition.y, _goPenel2.transform.localPosition.z);
		// Invoke looks the method up by name, so renaming MoveIn2 would stop the delayed layout
		// from running.
		Invoke("MoveIn2", 0.2f);
	}
	void MoveIn2()
	{
		if(null != _goPenel2)
			_goPenel2.transform.localPosition = new Vector3(1300, _goPenel2.transform.localPosition.y, _goPenel2.transform.localPosition.z);
		if(null != _goPenel3)
			_goPenel3.transform.localPosition = new Vector3(1300, _goPenel3.transform.localPosition.y, _goPenel3.transform.localPosition.z);
		
		_goPenel1.transform.localPosition = new Vector3(-1020, _goPenel1.transform.localPosition.y, _goPenel1.transform.localPosition.z);
		_btnTab1.gameObject.transform.localPosition = new Vector3(210, _btnTab1.gameObject.transform.localPosition.y, _btnTab1.gameObject.transform.localPosition.z);
		_btnTab2.gameObject.transform.localPosition = new Vector3(210, _btnTab2.gameObject.transform.localPosition.y, _btnTab2.gameObject.transform.localPosition.z);
		
		if(null != _btnTab3)
			_btnTab3.gameObject.transform.localPosition = new Vector3(210, _btnTab3.gameObject.transform.localPosition.y, _btnTab3.gameObject.transform.localPosition.z);
		
	}
	
	public virtual void MoveOut()
	{
		SMainMenu._this._scrStatusBar._btnHelp.gameObject.SetActive(true);
		_bMoveIn = false;
		// All three cases apply the same -700 offset, so the selected tab does not change where
		// the buttons go.
		switch(_iSelectType)
		{
		case 1:
			_btnTab1.gameObject.transform.localPosition = new Vector3(-700, _btnTab1.gameObject.transform.localPosition.y, _btnTab1.gameObject.transform.localPosition.z);
			_btnTab2.gameObject.transform.localPosition = new Vector3(-700, _btnTab2.gameObject.transform.localPosition.y, _btnTab2.gameObject.transform.localPosition.z);
			if(null != _btnTab3)
				_btnTab3.gameObject.transform.localPosition = new Vector3(-700, _btnTab3.gameObject.transform.localPosition.y, _btnTab3.gameObject.transform.localPosition.z);
			
			break;
		case 2:
			_btnTab1.gameObject.transform.localPosition = new Vector3(-700, _btnTab1.gameObject.transform.localPosition.y, _btnTab1.gameObject.transform.localPosition.z);
			_btnTab2.gameObject.transform.localPosition = new Vector3(-700, _btnTab2.gameObject.transform.localPosition.y, _btnTab2.gameObject.transform.localPosition.z);
			if(null != _btnTab3)
				_btnTab3.gameObject.transform.localPosition = new Vector3(-700, _btnTab3.gameObject.transform.localPosition.y, _btnTab3.gameObject.transform.localPosition.z);
			break;
		case 3:
			_btnTab1.gameObject.transform.localPosition = new Vector3(-700, _btnTab1.gameObject.transform.localPosition.y, _btnTab1.gameObject.transform.localPosition.z);
			_btnTab2.gameObject.transform.localPosition = new Vector3(-700, _btnTab2.gameObject.transform.localPosition.y, _btnTab2.gameObject.transform.localPosition.z);
			if(null != _btnTab3)
				_btnTab3.gameObject.transform.localPosition = new Vector3(-700, _btnTab3.gameObject.transform.localPosition.y, _btnTab3.gameObject.transform.localPosition.z);
			break;
		}
		_goPenel1.gameObject.transform.localPosition = new Vector3(1300, _goPenel1.gameObject.transform.localPosition.y, _goPenel1.gameObject.transform.localPosition.z);
		_goPenel2.gameObject.transform.localPosition = new Vector3(1300, _goPenel2.gameObject.transform.localPosition.y, _goPenel2.gameObject.transform.localPosition.z);
		if(null != _btnTab3)
			_goPenel3.gameObject.transform.localPosition = new Vector3(1300, _goPenel3.gameObject.transform.localPosition.y, _goPenel3.gameObject.transform.localPosition.z);
		
		// _bMoveIn was just cleared, so this call deactivates the object immediately.
		MoveOutTweenEnd();
	}
	
	public virtual void MoveOutTweenEnd()
	{
		// Skips hiding when MoveIn has run again since MoveOut, so a late call cannot close a menu
		// that was reopened.
		if(true == _bMoveIn)
			return;

		gameObject.SetActive(false);
	}
	
	protected void ChangeTab(int iSelectType)
	{
		// Selecting the tab already shown does nothing.
		if(_iSelectType != iSelectType)
		{
			_iSelectType = iSelectType;
			// From tab 1 the other panels go to 1300; from tabs 2 and 3 they go to 0, and the
			// chosen panel sits at -1025.
			switch(_iSelectType)
			{
			case 1:
				_btnTab1.SetChecked(true);
				_btnTab2.SetChecked(false);
				if(null != _btnTab3)
					_btnTab3.SetChecked(false);
				_goPenel1.transform.localPosition = new Vector3(-1020, _goPenel1.transform.localPosition.y, _goPenel1.transform.localPosition.z);
				_goPenel2.transform.localPosition = new Vector3(1300, _goPenel2.transform.localPosition.y, _goPenel2.transform.localPosition.z);
				if(null != _goPenel3)
					_goPenel3.transform.localPosition = new Vector3(1300, _goPenel3.transform.localPosition.y, _goPenel3.transform.localPosition.z);
				break;
			case 2:
				_btnTab1.SetChecked(false);
				_btnTab2.SetChecked(true);
				if(null != _btnTab3)
					_btnTab3.SetChecked(false);
				_goPenel1.transform.localPosition = new Vector3(0, _goPenel1.transform.localPosition.y, _goPenel1.transform.localPosition.z);
				_goPenel2.transform.localPosition = new Vector3(-1025, _goPenel2.transform.localPosition.y, _goPenel2.transform.localPosition.z);
				if(null != _goPenel3)
					_goPenel3.transform.localPosition = new Vector3(0, _goPenel3.transform.localPosition.y, _goPenel3.transform.localPosition.z);
				break;
			case 3:
				_btnTab1.SetChecked(false);
				_btnTab2.SetChecked(false);
				if(null != _btnTab3)
					_btnTab3.SetChecked(true);
				_goPenel1.transform.localPosition = new Vector3(0, _goPenel1.transform.localPosition.y, _goPenel1.transform.localPosition.z);
				_goPenel2.transform.localPosition = new Vector3(0, _goPenel2.transform.localPosition.y, _goPenel2.transform.localPosition.z);
				if(null != _goPenel3)
					_goPenel3.transform.localPosition = new Vector3(-1025, _goPenel3.transform.localPosition.y, _goPenel3.transform.localPosition.z);
				
				break;
			}
			
			
		}
	}
	
	/// <summary>
	/// Called by MoveIn after the player and tab are set; empty here for subclasses to fill.
	/// </summary>
	public virtual void SetItemGroupList()
	{
	}
	
	public virtual void Response()
	{
	}
	
	public virtual void Error(int iError)
	{
	}
	
	public virtual void Action()
	{
	}
	
	public virtual void End(bool bBackAction)
	{
	}
}
