using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sort bar of the player lists (SCard, CardMenuSelect, InTrade): a toggle opens the sort buttons
/// (tags 3101-3110, the orders of PlayerListSort); a pick is handed to the owner's sort callback.
/// </summary>
public class MemberSorts : PopupScene
{
	public delegate void MemberSort(int iSort);
	public delegate List<Defines.STPlayer> GetPlayer();

	public const int		TAG_SORT_TOGGLE	= 3100;
	public const int		SORT_FIRST		= 3101;
	public const int		SORT_LAST		= 3110;

	public GameObject		_goSortPanel;
	public T3DynamicFont	_dfontSort;
	public T3DynamicFont	_dfontCount;

	[HideInInspector]
	public int				_iSort			= SORT_FIRST;

	MemberSort				_delSort;
	GetPlayer				_delGetPlayer;
	bool					_bMoveIn;

	public void Init(MemberSort delSort, GetPlayer delGetPlayer)
	{
		_delSort = delSort;
		_delGetPlayer = delGetPlayer;
		MoveOut();
		ShowSort();
	}

	public void SetActive()
	{
		gameObject.SetActive(true);
	}

	public void MoveIn()
	{
		_bMoveIn = true;
		_goSortPanel.SetActive(true);
		iTween.MoveTo(_goSortPanel, iTween.Hash("y", 0f, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "time", TWEEN_TIME));
	}

	public void MoveOut()
	{
		if (!_bMoveIn)
			return;
		_bMoveIn = false;
		iTween.MoveTo(_goSortPanel, iTween.Hash("y", -600f, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "time", TWEEN_TIME));
	}

	public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
		if (null == _delSort)
			return;

		if (TAG_SORT_TOGGLE == button.iTag)
		{
			if (_bMoveIn)
				MoveOut();
			else
				MoveIn();
		}
		else if (SORT_FIRST <= button.iTag && button.iTag <= SORT_LAST)
		{
			_iSort = button.iTag;
			_delSort(_iSort);
			MoveOut();
			ShowSort();
		}
	}

	// The sort name is the game text of the sort's tag; the count is the owner's list size.
	void ShowSort()
	{
		AMisc.SetTextDynamic(_dfontSort, StringData.GetStringFromGameText(T3Lua.GetString("MEMBER_SORT", _iSort - SORT_FIRST + 1)));
		if (null != _delGetPlayer)
		{
			List<Defines.STPlayer> listPlayer = _delGetPlayer();
			AMisc.SetTextDynamic(_dfontCount, null == listPlayer ? string.Empty : listPlayer.Count.ToString());
		}
	}
}
