/// <summary>
/// Game text ids (StringData.dicGameText) used as plain ints.
/// </summary>
public static class GameStringType
{
	public const int eGST_UserCollect_Complete = 9120;
}
