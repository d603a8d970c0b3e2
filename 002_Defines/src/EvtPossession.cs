/*
 * Shows a possession bar at set match minutes. Start finds both labels, records the original scale
 * and hides the object. SetVisible does nothing while the bar is showing, and otherwise runs only
 * in the first ten seconds of minutes 22, 44, 67 or 88. It sets the gauge and percentages, grows
 * the bar to its width-scaled size, then shrinks it after 3 s and hides it.
 */
using UnityEngine;

public class EvtPossession : MonoBehaviour 
{
	private GameObject	_goFontLeft		= null;
	private GameObject	_goFontRight	= null;
	private Vector3		vecOriScale		= Vector3.one;

	// Use this for initialization
	void Start () 
	{
		_goFontLeft		= GameObject.Find("fontPossLeft");
		_goFontRight	= GameObject.Find("fontPossRight");
		vecOriScale		= gameObject.transform.localScale;
		gameObject.SetActive (false);
	}

	public bool	IsActive()			{return gameObject.activeSelf;}

	//iMin	: 경기시간,, iSec : 해당시간에서 더 해진 초
	public void SetVisible(int iMin, int iSec, float fBluePoss)
	{
		if (true == gameObject.activeSelf)
			return;

		// For example, minute 44 at second 8 shows the bar, while minute 44 at second 11, or
		// minute 45, returns.
		switch (iMin)
		{
		case 22:	case 44:	case 67:	case 88:
			if (10 < iSec)
				return;
			break;
		default:
			return;
		}

		gameObject.SetActive(true);
		AMisc.SetGauge("evtPossession/left", (int)(960 * fBluePoss));

		// Example: a blue share of 0.625 gives gauge 600, 62% on the left and 38% on the right.
		// The right side is the remainder, so the two always sum to 100.
		int iPercLeft = (int)(fBluePoss * 100);
		int iPercRight = (100 - iPercLeft);
		AMisc.SetTextDynamic(_goFontLeft, iPercLeft + "%");
		AMisc.SetTextDynamic(_goFontRight, iPercRight + "%");

		// The target width is the recorded original x scale times the game width scale.
		float fWidth = vecOriScale.x * SRoot._fGameScaleWidth;
		gameObject.transform.localScale = new Vector3(0.1f, 0.1f, 1.0f);
		
		iTween.ScaleTo(gameObject, iTween.Hash("x", fWidth, "y", 1.0f, "time", 0.3f));
		
		iTween.ScaleTo(gameObject, iTween.Hash("x", 0.1f, "y", 0.1f, "time", 0.3f, "delay", 3.0f,
			"oncomplete", "OnComplete"));	
	}

	private void	OnComplete()
	{
		gameObject.SetActive(false);
	}

}
