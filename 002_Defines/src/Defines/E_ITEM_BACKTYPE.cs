/*
 * Item back type conditions: CONDITION_NONE is 0, CONDITION_SHOPBACK is 1.
 */
namespace Defines
{
	public enum E_ITEM_BACKTYPE
	{
		CONDITION_NONE = 0,
		CONDITION_SHOPBACK,
	}
}
