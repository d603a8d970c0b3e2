using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Home squad panel: photos of the starting eleven of the first (league) line-up.
/// </summary>
public class Squadland : MonoBehaviour
{
	public List<exSprite>	_listPlayerPhoto;

	// Re-reads the line-up from SharedData, so changes made on the card or squad screens show.
	public void GetLeaguePlayerSquadList()
	{
		List<Defines.STPlayer> listStarting = SharedData.stTeamInfo.listPlayer.Where(row => row.GetTeamFormationIdx(Defines.E_LINEUP.FIRST) < 11).ToList();
		listStarting.Sort((a, b) => a.GetTeamFormationIdx(Defines.E_LINEUP.FIRST).CompareTo(b.GetTeamFormationIdx(Defines.E_LINEUP.FIRST)));
		for (int i = 0; i < _listPlayerPhoto.Count; ++i)
		{
			if (i < listStarting.Count)
			{
				_listPlayerPhoto[i].gameObject.SetActive(true);
				AMisc.SetPhotoByWeb(_listPlayerPhoto[i].gameObject, "rs" + listStarting[i].iResID);
			}
			else
			{
				_listPlayerPhoto[i].gameObject.SetActive(false);
			}
		}
	}
}
