namespace Defines
{
	// STItems._iCurrencyType: 1 fp, 2 dp, 3 gb, 4 sp (ShopListPopup, ChangeEmblems.STEmblem).
	public enum E_BADGE_CURRENCY
	{
		FP = 1,
		DP = 2,
		GB = 3,
		SP = 4,
	}
}
