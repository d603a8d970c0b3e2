// SSchedule sort type 0: all games by time.
public enum E_SCHEDULE_TYPE
{
	E_ST_TIME = 0,
}
