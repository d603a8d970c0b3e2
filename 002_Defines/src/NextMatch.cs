using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Home next-match panel: opponent emblem and name, league and kick-off time of the next fixture.
/// </summary>
public class NextMatch : MonoBehaviour
{
	public exSprite			_sprEmblem;
	public T3DynamicFont	_dfontTeamName;
	public T3DynamicFont	_dfontLeague;
	public T3DynamicFont	_dfontTime;

	Defines.STSchedule		_stSchedule;

	// The next fixture is the last one still READY or PLAYing, as HomeNextMatch picks it.
	public void SetNextMatch(List<Defines.STSchedule> listSchedule)
	{
		_stSchedule = null;
		if (null != listSchedule)
		{
			for (int i = listSchedule.Count - 1; 0 <= i; --i)
			{
				if (listSchedule[i].eResult == Defines.E_RESULT.READY || listSchedule[i].eResult == Defines.E_RESULT.PLAY)
				{
					_stSchedule = listSchedule[i];
					break;
				}
			}
		}

		if (null != _stSchedule)
		{
			AMisc.SetImageByWeb(_sprEmblem.gameObject, string.Format("emb{0}", _stSchedule.iEmblem), "emblem");
			AMisc.SetTextDynamic(_dfontTeamName, _stSchedule.strTeamName);
			AMisc.SetTextDynamic(_dfontLeague, AMiscGame.GetLeagueName(_stSchedule.eGameType, _stSchedule.iGameLevel));
			AMisc.SetTextDynamic(_dfontTime, null == _stSchedule.time ? string.Empty : _stSchedule.time.GetDate(true).ToString("MM/dd HH:mm"));
		}
		else
		{
			AMisc.SetImage(_sprEmblem, AMiscGame._texTrans);
			AMisc.SetTextDynamic(_dfontTeamName, StringData.GetStringFromGameText(T3Lua.GetString("SHOME", 1)));
			AMisc.SetTextDynamic(_dfontLeague, string.Empty);
			AMisc.SetTextDynamic(_dfontTime, string.Empty);
		}
	}

	public Defines.STSchedule GetSchedule()
	{
		return _stSchedule;
	}
}
