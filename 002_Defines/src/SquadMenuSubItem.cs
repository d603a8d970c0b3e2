/*
 * Drives one row of a squad auto-change settings popup. InitSquadMenuSubItem fills the labels,
 * reads a PLAYER_AUTO_CHANGE_SET and passes its four option values to the setters. Each setter
 * stores its index, derives a display string, checks only the matching button in its group, and
 * rebuilds the description from all four strings. Init must run first: it activates the message
 * objects, points every button's _obj at this popup, and fills the static position-name cache if
 * it is still null.
 */
using UnityEngine;
using System.Collections.Generic;

public class SquadMenuSubItem : PopupScene {

	// resource
	public GameObject	_goSquadMenuSubItem;

	// font
	public T3DynamicFont _dfontNotUse;
	public List<T3DynamicFont>	_listTitleFont;
	public List<T3DynamicFont>	_listTimeFont;
	public T3DynamicFont _dfontTitle;
	
	// button
	public T3BaseButton _btnUse;		// 사용 멈춤
	public List<T3BaseButton>	_listTime = new List<T3BaseButton>();
	public List<T3BaseButton>	_listHealth = new List<T3BaseButton>();
	public List<T3BaseButton>	_listPos = new List<T3BaseButton>();
	public List<T3BaseButton>	_listPosAB = new List<T3BaseButton>();

	// member
	int 	_iSquadMenuSubIndex;
	/// <summary>
	/// True when the set is disabled. It is mirrored on _btnUse, so a checked button means the set
	/// is not used.
	/// </summary>
	public bool _bNotUse;
	public int _iTimeIndex;
	private string _strTime = string.Empty;
	public int _iHealthIndex;
	private string _strHealth = string.Empty;
	public int _iPosIndex;
	private string _strPos = string.Empty;
	public int _iPosABIndex;
	private string _strPosAB = string.Empty;

	// msg
	public GameObject _goBG;
	public GameObject _goMent;
	public GameObject _goFont;
	public GameObject _goTitle;
	public GameObject _goPos;
	public GameObject _goPosAB;
	public GameObject _goTime;
	public GameObject _goHealth;
	public T3DynamicFont _dfontMent;
	public T3DynamicFont _dfontIndex;
	public GameObject _goSelect;

	/// <summary>
	/// A static cache shared by all instances, filled from SSQUAD_MENUSUBITEM entries 1 to 5.
	/// SetPosIndex also fills it, so it can be called before Init.
	/// </summary>
	private static string[] _strPosName = null;

	void Init()
	{
		if( _strPosName == null)
		{
			_strPosName = new string[5];
			for( int i = 0 ; i < 5 ; i++)
				_strPosName[i]	= StringData.GetStringFromGameText(T3Lua.GetString("SSQUAD_MENUSUBITEM", i + 1));
		}

		_goBG.SetActive(true);
		_goMent.SetActive(true);
		_goFont.SetActive(true);
		_goTitle.SetActive(true);
		_goPos.SetActive(true);
		_goPosAB.SetActive(true);
		_goTime.SetActive(true);
		_goHealth.SetActive(true);
		
		for( int i = 0 ; i < _listTime.Count ; i++)	_listTime[i]._obj = this as PopupScene;
		for( int i = 0 ; i < _listHealth.Count ; i++)	_listHealth[i]._obj = this as PopupScene;
		for( int i = 0 ; i < _listPos.Count ; i++)	_listPos[i]._obj = this as PopupScene;
		for( int i = 0 ; i < _listPosAB.Count ; i++) _listPosAB[i]._obj = this as PopupScene;

		_btnUse._obj = this as PopupScene;
	}
	
	public void InitSquadMenuSubItem( int iSquadMenuSubIndex, vsmMatchFormation.PLAYER_AUTO_CHANGE_SET Set)
	{
		Init();

		_iSquadMenuSubIndex = iSquadMenuSubIndex;

		// The title is game text 10 followed by the index; for example, index 3 gives "<text> 3".
		AMisc.SetTextDynamic( _dfontTitle, string.Format("{0} {1}", StringData.GetStringFromGameText(T3Lua.GetString("SSQUAD_MENUSUBITEM", 10)), _iSquadMenuSubIndex));
		AMisc.SetTextDynamic( _dfontIndex, _iSquadMenuSubIndex.ToString());

		AMiscGame.SetGameText(_dfontNotUse, (int)GAME_TEXT.TEXT_EXIST);
		AMiscGame.SetGameText(_listTitleFont[0], (int)GAME_TEXT.TEXT_TIME);
		AMiscGame.SetGameText(_listTitleFont[1], (int)GAME_TEXT.TEXT_PHYSICAL_STRENGTH);
		AMiscGame.SetGameText(_listTitleFont[2], (int)GAME_TEXT.TEXT_LOCATION);
		AMiscGame.SetGameText(_listTitleFont[3], (int)GAME_TEXT.TEXT_AUTO_CHANGE_AB);
		// Time labels take consecutive game text ids, so label i uses TEXT_HALF + i.
		for( int i = 0 ; i < _listTimeFont.Count ; i++)
			AMiscGame.SetGameText(_listTimeFont[i], (int)GAME_TEXT.TEXT_HALF + i);

		// Only a value of exactly 1 counts as enabled; any other value marks the row as not used.
		if( Set.iChangeSetEnabled == 1)
			_bNotUse = false;
		else
			_bNotUse = true;

		_btnUse.SetChecked(_bNotUse);

		// The option order is time, health, position, then A/B. Each setter rebuilds the
		// description, so the earlier calls format with strings that are not yet updated.
		SetTimeIndex(Set.iChangeOption[0]);
		SetHealthIndex(Set.iChangeOption[1]);
		SetPosIndex(Set.iChangeOption[2]);
		SetPosABIndex(Set.iChangeOption[3]);
	}

	public void SetTimeIndex( int iTimeIndex)
	{
		_iTimeIndex = iTimeIndex;
		// The index picks a fixed value; index 3 gives "55". An index outside 0 to 5 throws
		// IndexOutOfRangeException.
		int[] iTimeList = {10, 20, 30, 55, 65, 75};
		_strTime = string.Format("{0}", iTimeList[_iTimeIndex]);
		
		for( int i = 0 ; i < _listTime.Count ; i++)
		{
			if( i == _iTimeIndex)
				_listTime[i].SetChecked(true);
			else
				_listTime[i].SetChecked(false);
		}

		SetDescrition();
	}

	public void SetHealthIndex( int iHealthIndex)
	{
		_iHealthIndex = iHealthIndex;
		// Index 0 gives "90%" and index 4 gives "50%". An index outside 0 to 4 throws.
		int[] iPercentList = {90, 80, 70, 60, 50};
		_strHealth = string.Format("{0}%", iPercentList[_iHealthIndex]);
		
		for( int i = 0 ; i < _listHealth.Count ; i++)
		{
			if( i == _iHealthIndex)
				_listHealth[i].SetChecked(true);
			else
				_listHealth[i].SetChecked(false);
		}

		SetDescrition();
	}
	
	public void SetPosIndex( int iPosIndex)
	{
		if( _strPosName == null)
		{
			_strPosName = new string[5];
			for( int i = 0 ; i < 5 ; i++)
				_strPosName[i]	= StringData.GetStringFromGameText(T3Lua.GetString("SSQUAD_MENUSUBITEM", i + 1));
		}

		_iPosIndex = iPosIndex;

		// The index must be in the range 0 to 4, the size of the cache.
		_strPos = _strPosName[_iPosIndex];
		
		for( int i = 0 ; i < _listPos.Count ; i++)
		{
			if( i == _iPosIndex)
				_listPos[i].SetChecked(true);
			else
				_listPos[i].SetChecked(false);
		}

		SetDescrition();
	}

	public void SetPosABIndex( int iPosABIndex)
	{
		_iPosABIndex = iPosABIndex;
		// Adds the index to the character 'A', so 0 gives "A" and 1 gives "B".
		_strPosAB = string.Format("{0}", (char)('A' + _iPosABIndex));
		
		for( int i = 0 ; i < _listPosAB.Count ; i++)
		{
			if( i == _iPosABIndex)
				_listPosAB[i].SetChecked(true);
			else
				_listPosAB[i].SetChecked(false);
		}

		SetDescrition();
	}

	public void SetUse()
	{
		// 현재상태의 반대 상태로 만든다.
		_bNotUse = !_bNotUse;
		_btnUse.SetChecked(_bNotUse);
	}

	void SetDescrition()
	{
		// Game text 9 is used as a format string whose arguments 0 to 3 are the time, health,
		// position and A/B strings.
		AMisc.SetTextDynamic(_dfontMent, 
			string.Format(StringData.GetStringFromGameText(T3Lua.GetString("SSQUAD_MENUSUBITEM", 9)), _strTime, _strHealth, _strPos, _strPosAB));
	}
}
