using UnityEngine;

/// <summary>
/// Home tour panel: the next world-tour opponent, the next world-challenge nation and the clock
/// until the daily tour reset.
/// </summary>
public class TourLand : MonoBehaviour
{
	public T3DynamicFont	_dfontTourLevel;
	public T3DynamicFont	_dfontTourTeam;
	public T3DynamicFont	_dfontChallengeStage;
	public T3DynamicFont	_dfontTourTime;

	public void SetNextTourVsTeam(int iTourLevel, string strTeamName)
	{
		AMisc.SetTextDynamic(_dfontTourLevel, 0 < iTourLevel ? iTourLevel.ToString() : string.Empty);
		AMisc.SetTextDynamic(_dfontTourTeam, null == strTeamName ? string.Empty : strTeamName);
	}

	public void SetNextChallengeStage(string strStage)
	{
		AMisc.SetTextDynamic(_dfontChallengeStage, null == strStage ? string.Empty : strStage);
	}

	// The code is a nation id of the challenge order; 0 means none reached yet.
	public void SetNextChallengeStage(int iNationCode)
	{
		if (0 == iNationCode)
			SetNextChallengeStage(string.Empty);
		else
			SetNextChallengeStage(((Defines.STChallengeNation.CHALLENGE_NATION_ORDER)iNationCode).ToString());
	}

	public void SetTourTime(string strTime)
	{
		AMisc.SetTextDynamic(_dfontTourTime, strTime);
	}
}
