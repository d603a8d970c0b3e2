/*
 * Plays the kickoff animation and deactivates the object three seconds later.
 */
using UnityEngine;
using Defines;
using Random = UnityEngine.Random;
public class EvtKickoff : MonoBehaviour 
{
	public void Play()
	{
		AMisc.PlayAni(gameObject);
		Invoke("EndEffect", 3.0f);
	}

	void EndEffect () 
	{
		gameObject.SetActive(false);
	}
}
