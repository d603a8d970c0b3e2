// Stand-in for the game's AdMob wrapper: no ad network; an interstitial request answers that no ad loaded.
using System;
using GoogleMobileAds.Api;

public class Admob
{
	static Admob _instance;

	public static Admob _Instance
	{
		get
		{
			if (_instance == null) _instance = new Admob();
			return _instance;
		}
	}

	public void RequestInterstitial(EventHandler onLoaded, EventHandler<AdFailedToLoadEventArgs> onFailedToLoad, EventHandler onClosed)
	{
		if (onFailedToLoad != null) onFailedToLoad(this, new AdFailedToLoadEventArgs { Message = "not connected" });
	}

	public void ShowInterstitial()
	{
	}

	// The PlayerPrefs key that marks a tour level's ad as shown for a team.
	public string GetADKey(string strTeamName, int iLevel)
	{
		return "AD_" + strTeamName + "_" + iLevel;
	}
}
