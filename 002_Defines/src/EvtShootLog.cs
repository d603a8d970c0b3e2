/*
 * Shows a shot-count panel with two text bars. Awake looks up the labels and bars by scene path
 * and hides the panel. SetVisible does nothing while the panel is shown, and otherwise runs only
 * in the first ten seconds of minutes 10, 30, 55 or 75. It writes four counts, plays the animation
 * and slides the bars in to x -412 and 414, scaled by game width. After 2 s both bars slide out to
 * ±670, and the left bar's tween hides the panel.
 */
using UnityEngine;

public class EvtShootLog : MonoBehaviour 
{
	private GameObject	_goFontL1		= null;
	private GameObject	_goFontL2		= null;
	private GameObject	_goFontR1		= null;
	private GameObject	_goFontR2		= null;
	private GameObject	_goTextbar01	= null;
	private GameObject	_goTextbar02	= null;

	// Use this for initialization
	void Awake() {

		// These lookups must come before the SetActive(false) below, because GameObject.Find skips
		// inactive objects.
		_goFontL1	= GameObject.Find("textbar01/font1");
		_goFontL2	= GameObject.Find("textbar01/font2");
		_goFontR1	= GameObject.Find("textbar02/font1");
		_goFontR2	= GameObject.Find("textbar02/font2");

		GameObject goPrt01	= GameObject.Find("particle_01");
		GameObject goPrt02	= GameObject.Find("particle_02");
		
		_goTextbar01 = GameObject.Find("textbar01");
		_goTextbar02 = GameObject.Find("textbar02");
		
		GameObject goGlow01	= GameObject.Find("textbarglow01");
		GameObject goGlow02	= GameObject.Find("textbarglow02");

		goPrt01.transform.localPosition	= new Vector3(goPrt01.transform.localPosition.x, goPrt01.transform.localPosition.y, goPrt01.transform.localPosition.z);
		goPrt02.transform.localPosition	= new Vector3(goPrt02.transform.localPosition.x, goPrt02.transform.localPosition.y, goPrt02.transform.localPosition.z);
		_goTextbar01.transform.localPosition = new Vector3(_goTextbar01.transform.localPosition.x, _goTextbar01.transform.localPosition.y, _goTextbar01.transform.localPosition.z);
		_goTextbar02.transform.localPosition = new Vector3(_goTextbar02.transform.localPosition.x, _goTextbar02.transform.localPosition.y, _goTextbar02.transform.localPosition.z);
		goGlow01.transform.localPosition = new Vector3(goGlow01.transform.localPosition.x, goGlow01.transform.localPosition.y, goGlow01.transform.localPosition.z);
		goGlow02.transform.localPosition = new Vector3(goGlow02.transform.localPosition.x, goGlow02.transform.localPosition.y, goGlow02.transform.localPosition.z);
		
		// The panel stays hidden until a qualifying SetVisible call.
		gameObject.SetActive (false);
	}
	
	public void SetVisible(int iMin, int iSec, int iL1, int iL2, int iR1, int iR2)
	{
		if (true == gameObject.activeSelf)
			return;

		// For example, minute 30 at second 8 shows the panel, while second 11, or minute 31,
		// returns.
		switch (iMin)
		{
		case 10:	case 30:	case 55:	case 75:
			if (10 < iSec)
				return;
			break;
		default:
			return;
		}

		gameObject.SetActive(true);
		AMisc.SetTextDynamic(_goFontL1, iL1.ToString());
		AMisc.SetTextDynamic(_goFontL2, iL2.ToString());
		AMisc.SetTextDynamic(_goFontR1, iR1.ToString());
		AMisc.SetTextDynamic(_goFontR2, iR2.ToString());

		AMisc.PlayAni(gameObject);

		// Bar targets scale with the game width; at a scale of 1.0 the left bar rests at -412 and
		// the right at 414.
		iTween.MoveTo(_goTextbar01, iTween.Hash("x", -412 * SRoot._fGameScaleWidth, "time", 0.3f, "islocal", true));
		// Only the left bar's exit tween reports completion, and it targets this panel rather than
		// the bar, so OnComplete runs once.
		iTween.MoveTo(_goTextbar01, iTween.Hash("x", -670 * SRoot._fGameScaleWidth, "time", 0.3f, "islocal", true, 
			"delay", 2.0f, "oncomplete", "OnComplete", "oncompletetarget", gameObject));

		iTween.MoveTo(_goTextbar02, iTween.Hash("x", 414 * SRoot._fGameScaleWidth, "time", 0.3f, "islocal", true));
		iTween.MoveTo(_goTextbar02, iTween.Hash("x", 670 * SRoot._fGameScaleWidth, "time", 0.3f, "delay", 2.0f, "islocal", true));
	
	}

	/// <summary>
	/// Hides the panel so the next qualifying SetVisible call can show it again.
	/// </summary>
	void OnComplete()
	{
		gameObject.SetActive(false);
	}
}
