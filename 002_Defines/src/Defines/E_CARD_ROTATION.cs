/*
 * Card rotation states in declaration order: FRONT 0, REAR 1, STAT 2.
 */
namespace Defines
{
	public enum E_CARD_ROTATION
	{
		FRONT = 0,
		REAR,
		STAT,
	}
}
