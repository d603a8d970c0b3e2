/*
 * Shows a titled message popup. MoveIn places it at local y 0 and grows the inner panel from 0.2
 * scale with an overshoot ease. MoveOut shrinks it back, and when that finishes MoveOutTweenEnd
 * parks it at y 800 and clears the squad screen's touch lock.
 */
using UnityEngine;

public class SquadPopup : PopupScene
{
	public GameObject		_goPopup;
	public GameObject		_goPopup2;
	public T3DynamicFont	_dfontTitle;
	public T3DynamicFont	_dfontDescription;
	public T3DynamicFont	_dfontButtonFont;
	public GameObject		_goBack;

	/// <summary>
	/// Caches _goPopup2's scale on the first MoveIn, before it is set to 0.2. Later calls then grow
	/// back to that size and not to the shrunken scale that MoveOut leaves behind.
	/// </summary>
	Vector3 vecPopup;

	public void	MoveIn(string strTitle, string strDescription)
	{
		_goPopup.SetActive(true);
		_goBack.SetActive(true);

		_goPopup.transform.localPosition	= new Vector3(_goPopup.transform.localPosition.x, 0, _goPopup.transform.localPosition.z);

		if(vecPopup==Vector3.zero)
			vecPopup = _goPopup2.transform.localScale;
		Vector3 vec = vecPopup;
		_goPopup2.transform.localScale	= new Vector3(0.2f, 0.2f, 1.0f);
		iTween.ScaleTo(_goPopup2, iTween.Hash("x", vec.x, "y", vec.y, "easeType", iTween.EaseType.easeOutBack, "time", 0.4f));

		AMisc.SetTextDynamic(_dfontTitle, strTitle);
		AMisc.SetTextDynamic(_dfontDescription, strDescription);
		AMiscGame.SetGameText(_dfontButtonFont, 572);
	}

	public void	MoveOut()
	{
		iTween.ScaleTo(_goPopup2, iTween.Hash("x", 0.2f, "y", 0.2f, "easeType", iTween.EaseType.easeInBack, "time", 0.2f, "oncompletetarget", this.gameObject, "oncomplete", "MoveOutTweenEnd"));
	}

	public void	MoveOutTweenEnd()
	{
		_goPopup.transform.localPosition	= new Vector3(_goPopup.transform.localPosition.x, 800, _goPopup.transform.localPosition.z);

		SSquad._this._bTouchLock	= false;
	}
}
