/*
 * Fills the home club panel: the club name (empty text for a null name), the emblem fetched by web
 * as "emb" plus the team's emblem number, and the first line-up's strength as a whole number.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Home club panel: club name, emblem and the power of the first line-up.
/// </summary>
public class ClubLand : MonoBehaviour
{
	public T3DynamicFont	_dfontClubName;
	public T3DynamicFont	_dfontTeamPower;
	public exSprite			_sprEmblem;

	public void SetTeamPower(List<Defines.STPlayer> listPlayer)
	{
		float fPower = 0f;
		// With no player list or no formations the power stays 0; a strength of 87.9 shows as 87,
		// since the int cast truncates.
		if (null != listPlayer && 0 < SharedData.stTeamInfo.listFmtFormation.Count)
			fPower = AMiscGame.GetFormationStrength(Defines.E_LINEUP.FIRST, listPlayer);
		AMisc.SetTextDynamic(_dfontTeamPower, ((int)fPower).ToString());
	}

	public void SetClubName(string strTeamName)
	{
		AMisc.SetTextDynamic(_dfontClubName, null == strTeamName ? string.Empty : strTeamName);
	}

	public void SetClubNameAndEmblem(Defines.STTeamInfo stTeamInfo)
	{
		SetClubName(stTeamInfo.strTeamName);
		AMisc.SetImageByWeb(_sprEmblem.gameObject, string.Format("emb{0}", stTeamInfo.iEmblem), "emblem");
	}
}
