// Stand-in for the AppsFlyer analytics SDK: records nothing, connects nowhere.
using System.Collections.Generic;

public static class AppsFlyer
{
	public static void setAppsFlyerKey(string strKey)
	{
	}

	public static void trackEvent(string strEventName, string strEventValue)
	{
	}

	public static void trackRichEvent(string strEventName, Dictionary<string, string> dicEventValues)
	{
	}
}
