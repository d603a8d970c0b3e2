public static class SLeague
{
	// League list entries; 0 to 2 are the tabs of ListButtonManager (regular, system cup, weekly rank).
	public enum E_SCENE_TYPE
	{
		REGULAR = 0,
		FA_CHAMP,
		LEAGUE_RANK,
		DAILY_RANK,
		FA_SYSTEM,
	}
}
