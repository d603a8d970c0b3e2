namespace Defines
{
	// Currency byte, numbered as E_BADGE_CURRENCY (1 fp, 2 dp, 3 gb, 4 sp); CASH is last.
	public enum E_CURRENCY
	{
		GAMEMONEY = 1,
		DPOINT = 2,
		GOLDENBALL = 3,
		SOCIALPOINT = 4,
		CASH = 5,
	}
}
