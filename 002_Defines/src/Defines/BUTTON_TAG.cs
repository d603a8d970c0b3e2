namespace Defines
{
	// The four filter tags stay consecutive from E_TAG_FLITER_ALL (ShopUseItemPlayerCard indexes by the offset).
	public enum BUTTON_TAG
	{
		E_TAG_CARD_BOARD = 1,
		E_TAG_CARD_BUTTON,
		E_TAG_CARD_BUTTONTRADE,
		E_TAG_CARD_BUTTONNEXT,
		E_TAG_CARD_REMOVEOK,
		E_TAG_CARD_REMOVECANCEL,
		E_TAG_FLITER_ALL,
		E_TAG_FLITER_LVM,
		E_TAG_FLITER_LV8,
		E_TAG_FLITER_LV9,
	}
}
