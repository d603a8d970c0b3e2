/// <summary>
/// Button tags of the world challenge screens. The stage, back and matching tags are those of
/// the world tour (STour), whose TourPopup both screens open; the line-ups are consecutive.
/// </summary>
public enum BUTTON
{
	TOUR = 9700,
	BACK = 9701,
	MATCHING = 9702,
	COUNTRY = 9803,
	LINEUP1 = 1102,
	LINEUP2 = 1103,
	LINEUP3 = 1104,
}
