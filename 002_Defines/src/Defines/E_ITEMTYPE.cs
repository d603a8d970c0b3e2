namespace Defines
{
	// Item type numbers; the tens digit is the category and 91-93 are category 9 options 1-3 (STItems).
	public enum E_ITEMTYPE
	{
		ITEM = 0,
		PLAYERCARD = 10,
		SHOP_ONLY_GP = 81,
		SHOP_ONLY_FP = 82,
		SCOUT_POINT = 83,
		SHOP_ONLY_SP = 85,
		POINT = 86,
		RP_SHOP_GGOLD_11 = 87,
		GOLDENBALL = 91,
		GAMEMONEY = 92,
		TICKET = 93,
	}
}
