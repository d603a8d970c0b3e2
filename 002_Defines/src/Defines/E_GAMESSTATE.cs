namespace Defines
{
	// Game state byte of a cup record; END and AGGREGATE carry a score block like E_RESULT RESULT and PLAY.
	public enum E_GAMESSTATE
	{
		END = 1,
		AGGREGATE = 2,
	}
}
