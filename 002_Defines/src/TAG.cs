/// <summary>
/// Team creation page tags; L0_CANCEL is the back button the other pages read as 8001.
/// </summary>
public enum TAG
{
	L0_CANCEL = 8001,
}
