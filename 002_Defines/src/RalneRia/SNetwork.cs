/*
 * Enums for network events and connection state. Their members count up from 0 in order, so
 * reordering them changes their values.
 */
using System.Net.Sockets;



namespace RalneRia
{
	// Network event type
	public enum NetworkEventType
	{
		START_SERVER,
		COMPLETE_ACCEPT_CLIENT,
		DISCONNECT_CLIENT,
		SHOUT_DOWN_SERVER,
		START_CONNECT_SERVER,
		COMPLETE_CONNECT_SERVER,
		DISCONNECT_SERVER,
		PLAY_LOCAL,
	}

	// Network state type
	public enum NetworkStateType
	{
		START,
		CONNECTED,
		END
	}
}
