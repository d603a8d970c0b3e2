using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Home league panel: the league name and the team's rank, points and record in it.
/// </summary>
public class LeagueHome : MonoBehaviour
{
	public T3DynamicFont	_dfontLeague;
	public T3DynamicFont	_dfontRank;
	public T3DynamicFont	_dfontRecord;

	// Shows the regular-league entry, or the first one when there is none.
	public void SetLeagueMyRank(List<Defines.STLeagueResult> listLeagueResult)
	{
		Defines.STLeagueResult stResult = null;
		if (null != listLeagueResult && 0 < listLeagueResult.Count)
		{
			stResult = listLeagueResult.Find(row => row.eGameType == SharedData.stTeamInfo.eGameType);
			if (null == stResult)
				stResult = listLeagueResult[0];
		}

		if (null == stResult)
		{
			AMisc.SetTextDynamic(_dfontLeague, string.Empty);
			AMisc.SetTextDynamic(_dfontRank, "-");
			AMisc.SetTextDynamic(_dfontRecord, string.Empty);
			return;
		}

		AMisc.SetTextDynamic(_dfontLeague, AMiscGame.GetLeagueName(stResult.eGameType, stResult.iGameLevel));
		AMisc.SetTextDynamic(_dfontRank, stResult.sRank.ToString());
		AMisc.SetTextDynamic(_dfontRecord, string.Format("{0}W {1}D {2}L  {3}P", stResult.sWinCount, stResult.sDrawCount, stResult.sLoseCount, stResult.sPoint));
	}
}
