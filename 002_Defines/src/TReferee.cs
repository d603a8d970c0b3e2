public static class TReferee
{
	// Team numbers of the match engine: index 0 is the home side (left list, left of the score and shot logs).
	public const int HOME = 0;
	public const int AWAY = 1;
}
