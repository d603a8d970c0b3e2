/*
 * Passes the address unchanged to Unity's Application.OpenURL.
 */
using UnityEngine;

public static class T3Tools
{
	public static void goToURL(string strURL)
	{
		Application.OpenURL(strURL);
	}
}
