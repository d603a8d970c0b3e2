/*
 * Shows a notice for the first, second or third lineup and then slides it off screen. MoveIn
 * activates the parts, sets the image and text for the lineup and places the popup at local (240,
 * 160). MoveOutTween waits 1.7 seconds, slides it to x 540 over 0.3 seconds and then calls
 * MoveOut, which parks it at (540, 460) and deactivates it.
 */
using UnityEngine;

public class SquadPopupLineup : MonoBehaviour
{
	public GameObject		_goSquadPopupLineup;
	public exSprite			_sprLineup;
	public T3DynamicFont	_dfontTitle;
	public T3DynamicFont	_dfontDescription;

	public GameObject		_goBG;
	public GameObject		_goTitle;
	public GameObject		_goLineup;
	public GameObject		_goDescription;

	public void	MoveIn(Defines.E_LINEUP eLineup)
	{
		_goBG.SetActive(true);
		_goTitle.SetActive(true);
		_goLineup.SetActive(true);
		_goDescription.SetActive(true);

		_goSquadPopupLineup.SetActive(true);

		if (eLineup == Defines.E_LINEUP.FIRST)
		{
			AMisc.SetImage(_sprLineup, "Images/Squad/squad_lineup_1b", false);
			AMisc.SetTextDynamic(_dfontTitle, StringData.GetStringFromGameText(T3Lua.GetString("SSQUAD_POPUPLINEUP", 1)));
			// Only the first lineup's description is formatted with an argument, the value 0.
			AMisc.SetTextDynamic(_dfontDescription, string.Format(StringData.GetStringFromGameText(T3Lua.GetString("SSQUAD_POPUPLINEUP", 2)), 0));
		}
		else if (eLineup == Defines.E_LINEUP.SECOND)
		{
			AMisc.SetImage(_sprLineup, "Images/Squad/squad_lineup_2b", false);
			AMisc.SetTextDynamic(_dfontTitle, StringData.GetStringFromGameText(T3Lua.GetString("SSQUAD_POPUPLINEUP", 3)));
			AMisc.SetTextDynamic(_dfontDescription, string.Format(StringData.GetStringFromGameText(T3Lua.GetString("SSQUAD_POPUPLINEUP", 4))));
		}
		else if (eLineup == Defines.E_LINEUP.THIRD)
		{
			AMisc.SetImage(_sprLineup, "Images/Squad/squad_lineup_3b", false);
			AMisc.SetTextDynamic(_dfontTitle, StringData.GetStringFromGameText(215));
			// The third lineup takes its title from text id 215 and reuses the second lineup's
			// description.
			AMisc.SetTextDynamic(_dfontDescription, string.Format(StringData.GetStringFromGameText(T3Lua.GetString("SSQUAD_POPUPLINEUP", 4))));
		}
		else
			Debug2.Log("LIENUP : " + eLineup);

		// Runs for every lineup value, so an unrecognised lineup is still shown, with whatever
		// image and text were set before.
		_goSquadPopupLineup.transform.localPosition	= new Vector3(240, 160, _goSquadPopupLineup.transform.localPosition.z);
	}

	public void	MoveOutTween()
	{
		iTween.MoveTo(_goSquadPopupLineup, iTween.Hash("x", 540.0f, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", 1.7f, "time", 0.3f, "oncompletetarget", this.gameObject, "oncomplete", "MoveOut"));
	}

	public void	MoveOut()
	{
		_goSquadPopupLineup.transform.localPosition	= new Vector3(540, 460, _goSquadPopupLineup.transform.localPosition.z);
		_goSquadPopupLineup.SetActive(false);
	}
}
