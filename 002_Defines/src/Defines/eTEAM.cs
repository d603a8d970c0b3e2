namespace Defines
{
	// Team number of the match engine, as TReferee.
	public enum eTEAM
	{
		HOME = 0,
		AWAY = 1,
	}
}
