/*
 * Opens another team's schedule as a sub-scene. InstantiatePrefab adds the prefab under a parent,
 * stores the user number and team id, and starts the tween-in. When the tween-in completes, both
 * ids go to Request, and the reply's fixtures pass to the base ShowSchedule.
 */
using UnityEngine;

/// <summary>
/// Another team's league schedule, opened over a screen with the team's user number and id; the
/// reply comes through LoginNet.ResponseOtherLeagueSchedule2.
/// </summary>
public class SScheduleOther : SScheduleBase
{
	/// <summary>
	/// The prefab is loaded on first use and kept for all later instances.
	/// </summary>
	static GameObject	_goPrefab	= null;

	int					_iUserNumber;
	int					_iTeamID;

	public static SScheduleOther InstantiatePrefab(GameObject goParent, int iUserNumber, int iTeamID)
	{
		if (null == _goPrefab)
			_goPrefab = (GameObject)Resources.Load("prefab/Schedule/SScheduleOther");

		SScheduleOther scr = (SScheduleOther)SMainMenu._this.AddSubScene(goParent, _goPrefab);
		scr._iUserNumber = iUserNumber;
		scr._iTeamID = iTeamID;
		// The ids are set before TweenIn, because OnTweenInComplete sends them.
		scr.TweenIn(goParent);
		return scr;
	}

	public override void OnTweenInComplete(bool bChild)
	{
		base.OnTweenInComplete(bChild);
		if (bChild)
			Request(1, _iUserNumber, _iTeamID);
	}

	public override void Request(int iRequestState, params object[] aParam)
	{
		base.Request(iRequestState, aParam);
		if (!_loginNet._socket.IsConnected())
			return;

		AMisc.Progress(true, true);
		_loginNet.SetScene(this);
		// aParam must hold the user number, then the team id, both boxed ints; any other type
		// makes the unboxing cast throw.
		_loginNet._kProxyCache.RequestOtherLeagueSchedule2(Defines.E_SERVICE.CACHE, (int)aParam[0], (int)aParam[1]);
	}

	public void ResponseOtherLeagueSchedule(Defines.STOtherLeagueSchedule stOtherLeagueSchedule)
	{
		AMisc.SetTextDynamic(_dfontTitle, SharedData.strTeamName);
		ShowSchedule(stOtherLeagueSchedule.listSchedule);
		AMisc.Progress(false, true);
	}
}
