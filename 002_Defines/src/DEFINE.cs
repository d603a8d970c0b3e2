public static class DEFINE
{
	// Button tags of the designation screen (SquadDesignation).
	public enum BUTTON
	{
		BTN_SQUAD = 1,
		BTN_DESIGNATION,
		BTN_AUTODESIGNATION,
	}
}
