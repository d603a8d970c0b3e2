/// <summary>
/// Button tags of the league and tour hubs and the dormant reward popup. A league list entry
/// takes the touch down as LIST_BOX and the release as LIST_BUTTON, so both are one tag.
/// </summary>
public enum E_BTN_TAG
{
	EXIT = 7501,
	LIST_BOX = 7502,
	LIST_BUTTON = LIST_BOX,
	FAME_BUTTON = 7503,
	WORLD_TOUR = 7504,
	CHALLENGE = 7505,
}
