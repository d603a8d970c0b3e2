// Stand-in for the game's push message wrapper: registers nowhere; there is no push id.
public static class T3PushMessage
{
	public delegate void _onRegister();

	public static void Init()
	{
	}

	public static void Register(_onRegister onRegister)
	{
	}

	public static void UnRegister()
	{
	}

	public static string GetID()
	{
		return string.Empty;
	}
}
