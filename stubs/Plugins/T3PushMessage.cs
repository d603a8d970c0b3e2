// Stand-in for the game's push message wrapper: registers on this device at once (no push service); a registration
// gets a registration id, kept until it is unregistered.
public static class T3PushMessage
{
	public delegate void _onRegister();

	static string _strID = string.Empty;

	public static void Init()
	{
	}

	public static void Register(_onRegister onRegister)
	{
		if (_strID.Length == 0) _strID = "push" + System.Guid.NewGuid().ToString("N");
		onRegister();
	}

	public static void UnRegister()
	{
		_strID = string.Empty;
	}

	public static string GetID()
	{
		return _strID;
	}
}
