using System.Collections.Generic;

/// <summary>
/// Keeps the open ClientSockets by name. Check, called each frame on the main thread, runs every
/// socket's callbacks there, so the game's handlers never run on a network thread.
/// </summary>
public static class ClientSocketManager
{
	private static List<ClientSocket> _listSocket = new List<ClientSocket>();

	public static ClientSocket Connect(string strName, string strIP, int iPort
		, ClientSocket._delegateConnected delConnected
		, ClientSocket._delegateDisconnected delDisconnected
		, ClientSocket._delegateReceive delReceive)
	{
		ClientSocket cs = new ClientSocket(strName);
		cs._delConnected = delConnected;
		cs._delDisconnected = delDisconnected;
		cs._delReceive = delReceive;
		_listSocket.Add(cs);
		cs.Connect(strIP, iPort);
		return cs;
	}

	public static void Check()
	{
		foreach (ClientSocket cs in _listSocket.ToArray())
		{
			// A socket DisconnectAll already dropped (from inside its own callback) is not reported again.
			if (cs.Process() && _listSocket.Remove(cs))
				cs.FireDisconnected();
		}
	}

	/// <summary>
	/// Closes every socket now and fires each one's disconnect delegate before returning, so what
	/// the caller shows next (a sign-in failure) is not covered by the disconnect's own message.
	/// </summary>
	public static void DisconnectAll()
	{
		ClientSocket[] acs = _listSocket.ToArray();
		_listSocket.Clear();
		foreach (ClientSocket cs in acs)
		{
			cs.Disconnect(6);
			cs.OnDisconnect();
		}
		foreach (ClientSocket cs in acs)
			cs.FireDisconnected();
	}

	public static void RemoveDelegate(string strName
		, ClientSocket._delegateConnected delConnected
		, ClientSocket._delegateDisconnected delDisconnected
		, ClientSocket._delegateReceive delReceive)
	{
		foreach (ClientSocket cs in _listSocket)
		{
			if (cs.Name != strName)
				continue;
			cs._delConnected -= delConnected;
			cs._delDisconnected -= delDisconnected;
			cs._delReceive -= delReceive;
		}
	}
}
