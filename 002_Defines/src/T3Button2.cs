/// <summary>
/// Tags shared by common buttons.
/// </summary>
public static class T3Button2
{
	public const int COMMON_OK_BUTTON_TAG = 9000;
}
