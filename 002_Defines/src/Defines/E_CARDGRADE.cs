namespace Defines
{
	// Card grade byte; 0 is a normal card.
	public enum E_CARDGRADE
	{
		E_CARDGRADE_RARE = 1,
		E_CARDGRADE_STARPLAYER,
		E_CARDGRADE_STARPLAYER_RARE,
	}
}
