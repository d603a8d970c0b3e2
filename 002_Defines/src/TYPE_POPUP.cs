/// <summary>
/// ChangeTeamNamePopup types, as SClubInfo passes them: 1 confirm using a ticket, 2 enter the
/// name, 3 no ticket, 4 name error.
/// </summary>
public enum TYPE_POPUP
{
	TYPE_CHEERLEADER = 1,
	TYPE_TEAMNAME = 2,
	TYPE_CAPTAIN = 3,
	TYPE_TEAMNAME_ERROR = 4,
}
