/// <summary>
/// Request numbers passed to a scene's Request(int, ...) from outside that scene.
/// </summary>
public static class SERVICE
{
	/// <summary>
	/// The lucky draw's second pick: SShop.E_REQUEST_TYPE.GACHAITEM2, the gacha request whose
	/// reply (ResponseBuyGachaItem2) carries the drawn item.
	/// </summary>
	public const int REQUEST_RANDOM_GACHA = 12;
}
