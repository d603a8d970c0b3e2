/*
 * Shop touch tags numbered upward from 5501, ending at 5505.
 */
namespace Defines
{
	public enum Tag
	{
		SHOP_ITEM = 5501,
		SHOP_LIST_BUY,
		SHOP_POP_ITEM,
		SHOP_POP_BUY,
		SHOP_POP_CLOSE,
	}
}
