namespace Defines
{
	// Product id of ResponseUpdateTeamName.
	public enum E_ITEM
	{
		Change_Team_Name = 31,
	}
}
