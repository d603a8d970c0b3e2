namespace Defines
{
	// Team formation index of a player outside the formation (STPlayer.listTeamFormatIdx).
	public enum DEF_PLAYER_TYPE2
	{
		NONE = 100,
	}
}
