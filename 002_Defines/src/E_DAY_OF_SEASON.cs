// Mission day of the home tour missions (HomeMissions reads day 8).
public enum E_DAY_OF_SEASON
{
	BAT_GROUND = 8,
}
