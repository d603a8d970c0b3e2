namespace Defines
{
	// Byte-backed: ScheduleResult unboxes it as byte; a home side is byHomeAway 0.
	public enum E_HOMEAWAY : byte
	{
		HOME = 0,
		AWAY = 1,
	}
}
