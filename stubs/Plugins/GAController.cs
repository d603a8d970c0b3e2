// Stand-in for the Google Analytics controller: records nothing, connects nowhere.
public class GAController
{
	static GAController _instance;

	public static GAController _Instance
	{
		get
		{
			if (_instance == null) _instance = new GAController();
			return _instance;
		}
	}

	public void StartSession()
	{
	}

	public void StopSession()
	{
	}

	public void DispatchHits()
	{
	}

	public void LogScreen(string strScreen)
	{
	}
}
