/*
 * Warns about guest play. The popup text comes from the GUEST_WARNING Lua entries, looked up in
 * the game text table. One button returns the intro to the login state, and the other starts guest
 * login and saves GUEST_FIRST as 1.
 */
using UnityEngine;

public class PopupGuestWarning : T3Popup
{
	/// <summary>
	/// Holds the last popup created. The 1122 button hides the popup through this reference and
	/// then clears it.
	/// </summary>
	private static T3Popup _popup = null;
	public T3DynamicFont _dfontCommit;

	public override void Start()
	{
		base.Start();

		_dfontCommit = GameObject.Find("bg/btnOK/dfont").GetComponent<T3DynamicFont>();
		AMiscGame.SetGameText(_dfontCommit, 572);
	}
	public static T3Popup InstantiatePrefab(GameObject goParent, E_TYPE eType)
	{
		_popup = T3Popup.InstantiatePrefab(goParent, eType, "PopupGuestWarning", true);
		_popup.SetButtonTag(1123, 1122);

		string s1 = StringData.GetStringFromGameText(T3Lua.GetString("GUEST_WARNING", 1));
		string s2 = StringData.GetStringFromGameText(T3Lua.GetString("GUEST_WARNING", 2));
		_popup.SetText(s1, s2);

		return _popup;
	}

	public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
		switch (button.iTag)
		{
		case 1122:
			_popup.Invisible(null, string.Empty);
			_popup = null;
			SIntro._this.SetState(SIntro.E_STATE.S50_LOGIN);
			break;
		case 1123:
			AMisc.Progress(true, true,-1);
			Intro52LoginGuest.Visible(SIntro._this);
			PlayerPrefs.SetInt("GUEST_FIRST", 1);
			break;
		default:
			break;
		}
	}
}
