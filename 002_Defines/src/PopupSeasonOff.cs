/// <summary>
/// Shows a season-off notice whose title and text come from game text keyed by Lua entries, and
/// whose button returns to the intro while showing progress.
/// </summary>
public class	PopupSeasonOff : T3Popup
{
	public static T3Popup	InstantiatePrefab(UnityEngine.GameObject goParent, T3Popup.E_TYPE eType)
	{
		string	strTitle	= StringData.GetStringFromGameText(T3Lua.GetString("SEASON_OFF", 1));
		string	strMsg		= StringData.GetStringFromGameText(T3Lua.GetString("SEASON_OFF", 2));
		
		
		T3Popup	kPopup	= T3Popup.InstantiatePrefab(goParent, eType, "PopupSeasonOff", true);
		kPopup.SetText(strTitle, strMsg);
		kPopup.SetButtonTag(11301, 0);
		
		
		return	(kPopup);
	}
	
	
	public override void	OnTouchUp(T3BaseButton button, int iTouchIdx, UnityEngine.Vector2 vec2Hit)
	{
		switch (button.iTag)
		{
		case 11301:	// 확인 버튼
			#region	// exit
			SIntro.GoIntro();
			// The popup is not hidden here, only progress is shown.
			AMisc.Progress(true, true, -1);
			#endregion
			break;
		}
	}
}
