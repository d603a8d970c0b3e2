/*
 * Shows added time. Start finds the label and hides the object. SetVisible does nothing while the
 * banner is already showing. Otherwise it writes, for example, 3 as "+03 Min" and slides the
 * banner to local y 160. After 3 s it slides the banner to 220 and hides it again.
 */
using UnityEngine;

public class EvtInjuryTime : MonoBehaviour 
{

	private GameObject		_goFont		= null;
	
	// Use this for initialization
	void Start () 
	{
		// The lookup runs before the object is hidden, since GameObject.Find only returns active
		// objects.
		_goFont		= GameObject.Find("evtInjuryTime/font");
		
		gameObject.SetActive (false);
	}

	public void SetVisible(int iMin)
	{
		if (true == gameObject.activeSelf)
			return;

		gameObject.SetActive(true);
		
		AMisc.SetTextDynamic(_goFont, string.Format("+{0:00} Min", iMin));
		
		iTween.MoveTo(gameObject, iTween.Hash("y", 160, "z", 10, "islocal", true, 
			"easeType", iTween.EaseType.easeOutQuad, "time", 0.2f));
		
		iTween.MoveTo(gameObject, iTween.Hash("y", 220, "z", 10, "islocal", true, 
			"easeType", iTween.EaseType.easeOutQuad, "delay", 3.0f,
			"time", 0.2f,"oncomplete", "OnComplete"));	
	}
	

	private void	OnComplete()
	{
		gameObject.SetActive(false);
	}

}
