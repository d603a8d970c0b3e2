public class vsmPlayer
{
	// Revision type of RequestPlayersInfo; every other caller sends 3 for a full refresh.
	public enum DBAGENT_PLAYERS_INFO
	{
		PLAYER_INFO_REFRESH = 3,
	}
}
