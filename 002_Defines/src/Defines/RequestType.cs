namespace Defines
{
	// GlobalHome request states: E_REQUEST.MESSAGE and MESSAGE_RECV.
	public enum RequestType
	{
		GETINFOTEAMLETTERBOX = 41,
		POPLETTERTEAMLETTERBOX = 42,
	}
}
