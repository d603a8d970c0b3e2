/// <summary>
/// Ids of the button captions in StringData.dicNetworkMsg (T3Popup).
/// </summary>
public enum E_CONNECT_RESULT
{
	OK = 47,
	CANCEL = 48,
}
