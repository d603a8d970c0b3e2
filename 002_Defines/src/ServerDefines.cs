/// <summary>
/// Values the server defines for the client.
/// </summary>
public static class ServerDefines
{
	/// <summary>
	/// Store number sent with RequestBillingCheck: 29 for Google Play, 30 for the App Store, the
	/// same numbers EventShop2 passes and LoginNet.GetOS returns.
	/// </summary>
	public enum ServerPurchaseType
	{
		googlePlay	= 29,
		appStore	= 30,
	}
}
