/*
 * Shows a one-button notice from the network message table. Pressing it while no loading runs
 * shows the progress indicator, returns to the intro and hides the popup.
 */
using UnityEngine;

public class PopupDropNoti : T3Popup
{
	public static T3Popup InstantiatePrefab(GameObject goParent, E_TYPE eType)
	{
		T3Popup popup = T3Popup.InstantiatePrefab(goParent, eType, "PopupDropNoti", true);
		popup.name = "PopupDropNoti";

		// Set Text..
		popup.SetText(string.Empty, StringData.dicNetworkMsg[34].GetDesc());
		popup.SetButtonTag(11301, 0);
		return popup;
	}

	public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
		if (T3Loading.IsRun()) return;
		
		int iTag = button.iTag;

		switch (iTag)
		{
			case 11301:
				AMisc.Progress(true, true, -1);
                SIntro.GoIntro();
				
				Invisible(null, string.Empty);
				break;

			default:
				break;
		}
	}
}
