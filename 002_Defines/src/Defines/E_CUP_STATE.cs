namespace Defines
{
	// Cup state byte; 0 is a cup whose bracket is not made yet (CupToday).
	public enum E_CUP_STATE
	{
		WAIT = 0,
		REGISTRATION,
		INPLAY,
		END,
	}
}
