namespace Defines
{
	// STItems._iShopIndex, the shop tab; the same tabs are numbered 1 to 7 in ShopPopupBuy.
	public enum SHOP_ITEM_TYPE
	{
		DAYITEM = 1,
		PAGEITEM = 2,
		SLOTITEM = 3,
		SPITEM = 4,
		PREMIUMITEM = 5,
		CHPITEM = 6,
		TICKET = 7,
	}
}
