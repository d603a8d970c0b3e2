namespace Defines
{
	// Daily rank info key (game level); 1 is the total, as SDailyRank.E_GAME_LEVEL.ALL.
	public enum E_RANK_TYPE
	{
		TOTAL = 1,
	}
}
