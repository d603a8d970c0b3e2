namespace Defines
{
	// STWorldTour.iWtInfo: 1 is a cleared stage (SChallengeNation, TourPopup).
	public enum E_WTINFO
	{
		CLEAR = 1,
	}
}
