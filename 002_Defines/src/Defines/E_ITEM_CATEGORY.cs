namespace Defines
{
	// STItems._iItemCategory, the tens digit of the item type (9x are finance items, e.g. 91 golden ball).
	public enum E_ITEM_CATEGORY
	{
		IC_NORMAL = 2,
		IC_FINANCE_GP = 9,
	}
}
