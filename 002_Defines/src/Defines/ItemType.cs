namespace Defines
{
	// STItems._iItemType of shop entries; Purchase is the store-bought GP (E_ITEMTYPE.SHOP_ONLY_GP).
	public enum ItemType
	{
		FriendPoint_Index = 80,
		Purchase = 81,
		oneTimeEvent = 88,
		FreeResource_Index = 89,
	}
}
