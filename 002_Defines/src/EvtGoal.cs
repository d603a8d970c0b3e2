/*
 * Plays this object's animation and passes the scorer, minute, emblem and side to the goal guide
 * panel.
 */
using UnityEngine;
using Defines;

public class EvtGoal : MonoBehaviour 
{
	public EvtGoalGuide	_stGuide		= null;

	void Start () {
	
	}

	public void	SetVisible(STPlayer stPlayer, int min, int iEmblem, bool bHome = false)
	{
		AMisc.PlayAni(gameObject);
		_stGuide.Show(stPlayer, min, iEmblem, bHome);
	}

}
