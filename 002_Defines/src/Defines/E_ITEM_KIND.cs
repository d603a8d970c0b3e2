/*
 * Item kind values; only EK_NONE, numbered 0, is declared.
 */
namespace Defines
{
	public enum E_ITEM_KIND
	{
		EK_NONE = 0,
	}
}
