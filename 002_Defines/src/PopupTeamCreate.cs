/// <summary>
/// Shows a team name notice whose text comes from game text keyed by Lua entries, and whose button
/// destroys the popup's GameObject at once.
/// </summary>
public class	PopupTeamCreate : T3Popup
{
	public static T3Popup	InstantiatePrefab(UnityEngine.GameObject goParent, T3Popup.E_TYPE eType)
	{
		string	strTitle	= StringData.GetStringFromGameText(T3Lua.GetString("TEAMNAME_OVER", 1));
		string	strMsg		= StringData.GetStringFromGameText(T3Lua.GetString("TEAMNAME_OVER", 2));
		
		
		T3Popup	kPopup	= T3Popup.InstantiatePrefab(goParent, eType, "PopupTeamCreate", true);
		kPopup.SetText(strTitle, strMsg);
		// Both tags are 9991, the value that OnTouchUp matches to destroy the popup.
		kPopup.SetButtonTag(9991, 9991);
		
		
		return	(kPopup);
	}
	
	
	public override void	OnTouchUp(T3BaseButton button, int iTouchIdx, UnityEngine.Vector2 vec2Hit)
	{
		switch (button.iTag)
		{
		case 9991:	// hide
			UnityEngine.Object.DestroyImmediate(gameObject);	// immediate를 쓰면 확실히 지워진다.
			break;
		}
	}
}
