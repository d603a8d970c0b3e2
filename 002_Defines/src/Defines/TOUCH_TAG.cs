/*
 * Touch tags of the squad screen, numbered 1 to 4 in order.
 */
namespace Defines
{
	public enum TOUCH_TAG
	{
		SQUAD_LIST_PLAYER = 1,
		SQUAD_MOVE_BTN,
		SQUAD_BLANK,
		SQUAD_CHANGE_APPLY,
	}
}
