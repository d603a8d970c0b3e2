// Stand-in for the Google Play Games plug-in: connects nowhere; callers read back "not connected".
using System;

public static class GooglePlay
{
	public static event Action<string, string> onConnectedEvent;
	public static event Action<string> onConnectionFailedEvent;

	public static void Init(string strObjectName)
	{
	}

	public static void Init2(string strObjectName)
	{
	}

	public static void SignIn()
	{
	}

	public static bool IsConnected()
	{
		return false;
	}

	public static string GetAccountName()
	{
		return string.Empty;
	}

	public static string GetAccessToken()
	{
		return string.Empty;
	}

	public static void ShowAchievements()
	{
	}

	public static void UnlockAchievement(string strAchievementID)
	{
	}
}
