/// <summary>
/// Slots of SMainMenu.NoticeBadge (five slots); GlobalHome reads 0 letter, 1 achievement, 2 mission, 3 schedule.
/// </summary>
public static class AMischar
{
	public enum E_NOTICE_BADGE_TYPE
	{
		LETTER = 0,
		ACHIEVEMENT,
		MISSION,
		SCHEDULE,
	}
}
