// Stand-in for the Google Mobile Ads SDK's AdFailedToLoadEventArgs: the reason an ad did not load.
using System;

namespace GoogleMobileAds.Api
{
	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message { get; set; }
	}
}
