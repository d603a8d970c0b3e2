/// <summary>
/// Game text ids (StringData.dicGameText) named in code. TEXT_HALF is followed by the second half.
/// </summary>
public enum GAME_TEXT
{
	CUP_UNEARNEDWIN_STRING = 9101,
	NATION_PROCESS_STRING = 9102,
	TEXT_EXIST = 9103,
	TEXT_TIME = 9104,
	TEXT_PHYSICAL_STRENGTH = 9105,
	TEXT_LOCATION = 9106,
	TEXT_AUTO_CHANGE_AB = 9107,
	TEXT_HALF = 9108,
}
