using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Home menu buttons (letters, quests, missions, schedule, shop) and their "new" marks.
/// </summary>
public class EtcButtonCase : MonoBehaviour
{
	public enum MAIN_NEW
	{
		LETTER = 0,
		QUEST,
		MISSION,
		SCHEDULE,
		SHOP,
	}

	// One mark per MAIN_NEW value, in its order.
	public List<GameObject>	_listNewMark;

	// The marks start hidden, as the prefab holds them.
	void Awake()
	{
		if (0 == _listNewMark.Count)
		{
			foreach (MAIN_NEW e in Enum.GetValues(typeof(MAIN_NEW)))
				_listNewMark.Add(transform.Find("New" + e).gameObject);
		}
		foreach (GameObject go in _listNewMark) go.SetActive(false);
	}

	public void AlarmNewHomeButton(MAIN_NEW eNew)
	{
		_listNewMark[(int)eNew].SetActive(true);
	}

	public void OffNewHomeButton(MAIN_NEW eNew)
	{
		_listNewMark[(int)eNew].SetActive(false);
	}
}
