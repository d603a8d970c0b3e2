/// <summary>
/// Holds a single button tag, NOTI_BAR, fixed at the value 7511.
/// </summary>
public enum E_BUTTON_TAG
{
	NOTI_BAR = 7511,
}
