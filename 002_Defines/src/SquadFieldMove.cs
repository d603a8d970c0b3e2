using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The free pitch cells a selected starter can move to, as SQUAD_MOVE_BTN buttons laid out on the
/// SquadFieldUtil grid (90 apart from x 180, 96 apart from y 240).
/// </summary>
public class SquadFieldMove : MonoBehaviour
{
	public List<SquadFieldMoveBtn>	_listMoveBtn	= new List<SquadFieldMoveBtn>();

	protected virtual int GetCellCount()		{ return 25; }
	protected virtual int GetCellIndex(int i)	{ return i; }

	protected virtual Vector3 GetCellPosition(int i)
	{
		return new Vector3(180f - 90f * (i % 5), 240f - 96f * (i / 5), -5f);
	}

	void Awake()
	{
		if (0 == _listMoveBtn.Count)
		{
			Object objBtn = Resources.Load("Prefab/Squad/SquadFieldMoveBtn");
			for (int i = 0; i < GetCellCount(); ++i)
			{
				GameObject go = (GameObject)Instantiate(objBtn);
				go.name = "Move" + i;
				T3BaseObject.SetParent(go, gameObject, GetCellPosition(i));
				SquadFieldMoveBtn scr = go.GetComponent<SquadFieldMoveBtn>();
				scr._iIndex = GetCellIndex(i);
				_listMoveBtn.Add(scr);
			}
		}

		for (int i = 0; i < _listMoveBtn.Count; ++i)
		{
			T3BaseButton button = _listMoveBtn[i].GetComponent<T3BaseButton>();
			button.iTag = (int)Defines.TOUCH_TAG.SQUAD_MOVE_BTN;
			button._obj = _listMoveBtn[i];
		}
		MoveOut();
	}

	protected virtual bool IsTarget(SquadFieldMoveBtn scrBtn, SquadField.STSquadFieldPlayer stSelect, List<SquadField.STSquadFieldPlayer> listPlayerField)
	{
		// Only an outfield starter moves, and only to a cell no starter stands on.
		if (11 <= stSelect._iTeamFormatIdx || 5 <= stSelect._iType2IndexY)
			return false;
		return null == listPlayerField.Find(row => row._iTeamFormatIdx < 11 && row._iType2Index == scrBtn._iIndex);
	}

	public void MoveIn(SquadField.STSquadFieldPlayer stSelect, List<SquadField.STSquadFieldPlayer> listPlayerField)
	{
		for (int i = 0; i < _listMoveBtn.Count; ++i)
			_listMoveBtn[i].gameObject.SetActive(IsTarget(_listMoveBtn[i], stSelect, listPlayerField));
	}

	public void MoveOut()
	{
		for (int i = 0; i < _listMoveBtn.Count; ++i)
			_listMoveBtn[i].gameObject.SetActive(false);
	}
}
