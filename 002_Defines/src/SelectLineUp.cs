using System.Collections.Generic;
using UnityEngine;
using ProtoBuf;

public class SelectLineUp : MonoBehaviour {
	
	/// <summary>
	/// T3DynamicFont
	/// </summary>
	public List<T3DynamicFont> _listFont;

	/// <summary>
	/// Locks
	/// </summary>
	public List<exSprite> _listLock;


	/// <summary>
	/// Collider Button
	/// </summary>
	private List<bool> _listCollider;

	/// <summary>
	/// List .. list of buttons
	/// </summary>
	public List<T3BaseButton> _list = new List<T3BaseButton>();


	/// <summary>
	/// Selected Button
	/// </summary>
	private T3BaseButton _btnChecked;
	


	// Use this for initialization
	void Start ()
	{
		// The three slots are created lazily here and in SetCheckCollider, so whichever runs first
		// sets them up.
		if (null == _listCollider)
		{
			_listCollider = new List<bool>();
			_listCollider.Add(false);
			_listCollider.Add(false);
			_listCollider.Add(false);
		}
		
		// Indexes _listCollider, _listLock and _list by the font index, so each of them needs at
		// least as many entries as _listFont.
		for (int i = 0; i < _listFont.Count; ++i)
		{
			SetCheckLineUp(i, _listCollider[i]);
		}
	}

	/// <summary>
	/// Sets the collider for line up.
	/// </summary>
	/// <param name='LineUp'>
	/// Active
	/// </param>
	public void SetCheckCollider(int LineUp, bool bCollider)
	{
		if (null == _listCollider)
		{
			_listCollider = new List<bool>();
			_listCollider.Add(false);
			_listCollider.Add(false);
			_listCollider.Add(false);
		}
		
		_listCollider[LineUp] = bCollider;
		SetCheckLineUp(LineUp, bCollider);
	}

	public void SetCheckLineUp(int LineUp, bool bCollider = false)
	{
		// An unlocked formation always gets a collider and its name text; a locked one shows the
		// lock and takes its collider from bCollider.
		if (SharedData.stTeamInfo.abitFomation[LineUp])
		{
			_listLock[LineUp].enabled = false;
			_list[LineUp].SetCollide(true);
			// Text ids run in slot order, so slot 2 reads id 675.
			AMiscGame.SetGameText(_listFont[LineUp], 673 + LineUp);
		}
		else
		{
			_listLock[LineUp].enabled = true;
			_list[LineUp].SetCollide(bCollider);
			AMisc.SetTextDynamic(_listFont[LineUp], string.Empty);
		}
	}

	/// <summary>
	/// index
	/// </summary>
	public void SetCheck(int iIndex)
	{
		// Negative indexes are not filtered and would throw.
		if (iIndex >= _list.Count)
		{
			return;
		}
		
		SetCheck (_list[iIndex]);
	}

	/// <summary>
	/// Select T3BaseButton
	/// </summary>
	public void SetCheck(T3BaseButton btn)
	{
		// _checked
		if (null != _btnChecked)
		{
			// identify
			if (btn == _btnChecked)
			{
				return;
			}
			
			_btnChecked.SetChecked (false);	
			_btnChecked = null;
		}
		
		if (null == btn)
		{
			return;
		}
		
		_btnChecked = btn;
		_btnChecked.SetChecked (true);
	}
	
	
}
