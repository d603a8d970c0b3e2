namespace Defines
{
	// Nation ids with a flag besides 1-6 and 9-11, as in AMiscGame.SetNation.
	public enum E_PLAYER_NATION
	{
		E_PLAYERNATION_WORLD_1 = 1001,
		E_PLAYERNATION_WORLD_2 = 1002,
	}
}
